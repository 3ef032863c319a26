/*
 * Builds the level result panel each time it is enabled. It silences enemy audio, starts LeanTween
 * entrance animations and grades the run into a medal from the player's stopped timer. It then
 * clears the shared enemy counters, requests ads and fills in texts, showing the win or the fail
 * layout according to Constants.isGameOver. The button handlers slide the panel pieces back out.
 * They then either load another scene or hand control back to gameplay through the static
 * OnContinuePressed event. Most state shared with other scripts lives in static Constants fields.
 */
using UnityEngine;

public class LevelCompleteFailScript : MonoBehaviour {
    //	rating
    public RateUsScript  rateUs;
	public HudScript hud;
	public PlayerScript player;
	
	//	values
	bool IslevelFail = true;
	int Cash = 200;
	int Coins = 3;
	int PlayerHealth = 100;
	
	int EnemyScore = 20;
	int TankScore = 3;
	int HelicopterScore = 2;
	//	sounds
	public AudioSource failSound;
	public AudioSource completeSound;
	//	spawn manager
	private EnemySpawnManager spawnManager;
	//	text mesh 
	public TextMesh CashText;
	public TextMesh CoinsText;
	public TextMesh PlayerHealthText;
	public TextMesh Plane1KillCount;
	public TextMesh Plane2KillCount;
	public TextMesh Plane3KillCount;
	public TextMesh Plane4KillCount;
	public TextMesh Plane5KillCount;
	public TextMesh Plane6KillCount;
	//	GUI
	public GameObject WinText;
	public GameObject btnRetry;
	public GameObject btnContinue;
	
	public GameObject MedalsRoot;
	public GameObject GoldMedal;
	public GameObject SilverMedal;
	public GameObject BrawnsMedal;
	
	/// <summary>
	/// Assigned in OnEnable before setValues runs, because setValues reads it to choose the medal
	/// object to show.
	/// </summary>
	Constants.Medals MEDAL = Constants.Medals.BRONZE;
	
	/// <summary>
	/// Index of the next stat section whose scale-up has finished. OnEnable resets it to 0 so each
	/// showing starts from the first section.
	/// </summary>
	int counter =0 ;
	
	public tk2dCamera CameraLevelWinFail;
	public GameObject medalParent;
	
	public GameObject LevelSelectionPanel; 
	public GameObject OtherRoot; 
	
	public GameObject[] DestroySections;
	public GameObject[] DestroyText;
	
	public GameObject Home_Btn; 
	public GameObject Continue_Btn; 
	public GameObject Retry_Button; 
	
	
	public float tweenTime = 0.5f;
	
    public GameObject FailText;
    
    /// <summary>
    /// Raised by OnNext only when there is at least one subscriber. Subscribers resume play in the
    /// current scene instead of loading a new one.
    /// </summary>
    public static event System.Action OnContinuePressed;
    
    // used for initialization
	void Start () {	
	}
	
	void OnEnable () {
        Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        stopAllEnemySounds();
		// Must be reset before animateStats starts the tweens whose completion callbacks index
		// with it.
		counter=0;
		animateStats(); 
		// The medal has to be computed while Constants.totalEnemies still holds this level's
		// count. With the next line first, maxTime would be 0, both thresholds 0, and any positive
		// time would grade BRONZE.
		MEDAL = calculateMedals(player.timer.stopTime());
		Constants.totalEnemies=0;
		Constants.totalSpawn = 0;
		
		AdManager.ShowPHContent("level_complete");
		AdManager.ShowAdmobInterstitial();
		
        setValues();
        
        // The rating prompt appears on every SHOW_RATEUS_VALUE-th showing while the player has not
        // rated. If that value were 3, it would appear on the 3rd, 6th and 9th showing.
        if(!PreferenceManager.HasRatedUs)
        {
            Constants.RATEUS_COUNTER++;
            if(Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0) rateUs.gameObject.SetActive(true);
        }
	}
	
	/// <summary>
	/// The thresholds are fractions of the expected time, rounded up. With 10 enemies and
	/// TIME_PER_KILL 6, maxTime is 60: gold for up to 30, silver for up to 48, bronze above. With a
	/// maxTime of 25, gold is ceil(12.5) = 13 and silver is 20.
	/// </summary>
	Constants.Medals calculateMedals(float levelTime) {
		float maxTime = Constants.totalEnemies * Constants.TIME_PER_KILL;
		float goldSurvive = Mathf.Ceil(maxTime * 0.5f);
		float silverSurvive = Mathf.Ceil(maxTime * 0.8f);
		if(levelTime <= goldSurvive) {
			return Constants.Medals.GOLD;
		}
		if(levelTime <= silverSurvive) {
			return Constants.Medals.SILVER;
		}
		return Constants.Medals.BRONZE;
	}
	
	void animateStats(){		
		// Section j starts after j * 0.5 s, so three sections begin at 0, 0.5 and 1.0 s. Estimated
		// time makes the tweens advance regardless of Time.timeScale.
		for(int j=0; j<DestroySections.Length; j++){
			LeanTween.scale(DestroySections[j].gameObject, new Vector3(1.2f,1.2f,1f), 0.3f).setUseEstimatedTime(true).setDelay(j * 0.5f).setOnComplete(animDone);
		}
		
		
		// Buttons slide in to local X 109 and -222. OnRetry and onLevelSelection send them back
		// out to 525 and -570.
		LeanTween.moveLocalX(Continue_Btn, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);		
		LeanTween.moveLocalX(Retry_Button, 109, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);	
		LeanTween.moveLocalX(Home_Btn, -222, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		
	}
	
	/// <summary>
	/// Every section tween lasts 0.3 s and they start in index order, so completions arrive in
	/// order and counter matches the section that finished. DestroyText needs at least as many
	/// entries as DestroySections.
	/// </summary>
	void animDone() {
		
		DestroyText[counter].SetActive(true);
		LeanTween.scale(DestroySections[counter].gameObject, new Vector3(1f, 1f, 1f), 0.1f).setUseEstimatedTime(true);
		counter ++;
	}
    //test method
	void ShowMopub(){
        Debug.Log("****************Mopub");
    }
	//	set Values for win fail screen
	void setValues() {
		float playerHealth_f = player.getHealth();
		// Needs an object tagged SpawnManager in the scene. FindGameObjectWithTag returns null
		// otherwise, and the GetComponent call then throws.
		spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
		// Both amounts start at zero and are written to the texts before either branch runs.
		int cash_i = 0;
		int coins_i= 0;
		
		CashText.text= cash_i.ToString ();
		CoinsText.text= coins_i.ToString ();
		//player health calculations
		if(playerHealth_f < 0 ) playerHealth_f = 0;
		
		//for lose
		if(Constants.isGameOver) {
			coins_i = 0;
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
			btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			WinText.gameObject.SetActive(false);
			CoinsText.text = coins_i.ToString();
			
		}
		//for win
		else {
			WinText.gameObject.SetActive(true);
			FailText.gameObject.SetActive(false);
			btnRetry.SetActive(false);
			btnContinue.SetActive(true);
			MedalsRoot.gameObject.SetActive(true);
		

			// Exactly one of the three medal objects ends up active, picked from MEDAL computed in
			// OnEnable.
			if(MEDAL == Constants.Medals.BRONZE) {
				BrawnsMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if(MEDAL == Constants.Medals.GOLD) {
				GoldMedal.gameObject.SetActive(true);
				BrawnsMedal.gameObject.SetActive(false);
				SilverMedal.gameObject.SetActive(false);
			}
			else if(MEDAL == Constants.Medals.SILVER) {
				SilverMedal.gameObject.SetActive(true);
				GoldMedal.gameObject.SetActive(false);
				BrawnsMedal.gameObject.SetActive(false);
			}	
			
			// Medals drop to Y -70 after a 1 s delay. OnRetry, OnHome and OnNext move them back up
			// to 240.
			LeanTween.moveY(medalParent, -70f, 1f).setEase(LeanTweenType.easeInBack).setDelay(1f).setUseEstimatedTime(true);
		}
		
		
		//Incrementing Coins and cash
		Constants.incrementPlayerCoins(coins_i);
		Constants.incrementPlayerCash(cash_i);
		//set Values of the killcount
		Plane1KillCount.text = Constants.kill_count_classic1.ToString();
		Plane2KillCount.text = Constants.kill_count_classic2.ToString();
		Plane3KillCount.text = Constants.kill_count_planeMg.ToString();
		Plane4KillCount.text = Constants.kill_count_planeRocket.ToString();
		Plane5KillCount.text = Constants.kill_count_copter.ToString();
		Plane6KillCount.text = Constants.kill_count_bomberMirage.ToString();
	}
	
	/// <summary>
	/// Shared static state is reset and the game resumed before the scene changes, so the loading
	/// scene starts unpaused with fresh counters.
	/// </summary>
	public void OnRetry(){
		LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);	
		LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
		Constants.isGotHit = false;
        Constants.reset();
        Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel("LoadingScene");
	}
	
	public void OnHome(){
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
        Constants.isGotHit = false;
        Methods.resumeGame();
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Application.LoadLevel("Menu");
	}
	
	public void onLevelSelection(){
		LeanTween.moveLocalX(Continue_Btn, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		LeanTween.moveLocalX(Retry_Button, 525, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);	
		LeanTween.moveLocalX(Home_Btn, -570, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		
		// Tells LevelSelection it was opened from this panel. That changes where it slides to and
		// what its level button does.
		Constants.LevelSwitchFromMenu = false;
		LevelSelectionPanel.SetActive(true);
		OtherRoot.SetActive(false);
		
	}
	
	/// <summary>
	/// The null check avoids an exception with no subscriber. The scene is marked GAMEPLAY only
	/// when a subscriber will resume play. Deactivating this object ends the panel until its next
	/// OnEnable.
	/// </summary>
	public void OnNext(){
		LeanTween.moveY(medalParent, 240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
		Constants.isGotHit = false;
			
		if(OnContinuePressed != null) {
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		    OnContinuePressed();
		}
		Methods.stopSound(completeSound);
		this.gameObject.SetActive (false);
	}
	
	// animate given textmesh
	void animateText(TextMesh txt, float val) {
		// Counts from 0 to val over 2 s after a 1 s delay. txt travels as the update parameter so
		// valueChanged knows which text to write.
		LeanTween.value(this.gameObject, valueChanged, 0f, val, 2f).setUseEstimatedTime(true).setOnUpdateParam(txt).setDelay(1f);
	}
	
	// listener to animate txt
	void valueChanged(float val, object obj) {
		TextMesh txt = (TextMesh)obj;
		// The cast truncates toward zero, so 149.7 is shown as "149".
		txt.text = ((int) val).ToString();
	} 
	
    private void stopAllEnemySounds() {
        // Only AudioSources on the tagged objects themselves are stopped, not those on their
        // children.
        GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("enemy");
        for (int i = 0; i < all_enemies.Length; ++i) {
            AudioSource[] sounds = all_enemies[i].GetComponents<AudioSource>();
            for (int j = 0; j < sounds.Length; ++j) {
                Methods.stopSound(sounds[j]);
            }
        }
    }
}
