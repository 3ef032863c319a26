/*
 * Drives the in-game HUD for a tank level: it turns button presses into spending power or coins on
 * shield, air strike, mines, health and power refills, and redraws the health bar and kill count.
 * Power costs are fixed once in Start from upgrade levels. The shield and air-strike flags block
 * repeat use until static events from the player and air strike clear them. It subscribes to those
 * events in OnEnable and removes them in OnDisable. Game over, level complete, pause and store
 * calls swap which panels and the aim are active, and pause or resume the game through Methods.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	public tk2dCamera hudCamera;
	public Transform PauseButton ;
	public PlayerScript player;							// Ref of Player Script

	public AirStrikeScript airstrike;					// AirStrike to launch on player command. Efficient to keep gameOnject disables till used

	public PowerMineScript mine;						// Mine to dreploy on player command.

	public GameObject distaceShot;
	public GameObject headShot;							// Texts on HUD
	public GameObject wingShot;
	public TextMesh txtCash;							// HUD Cash Text
	public TextMesh txtCoin;							// HUD Coin Text
	public TextMesh txtLvl;
	public TextMesh txtEnemyCount;						// Display Kill Count
	public TextMesh txtEscapeCount;						// Display Enemy Escaped Count

	public GameObject HealthBar;						// Health bar of player
	public GameObject PowerBar;							// Power bar of player
	public tk2dSprite hBarSprite;						// Reference of SpriteRender of HealthBar

	public GameObject levelFailComplete;				// For Level Win Lose menu
	public NewStoreScript store;
	public GameObject hudItems;
	public GameObject gameItems;
	public GameObject aim;						
	public GameObject TutorialPanel;
	public GameObject pausePanel;
	public GameObject zoomScope;

	/// <summary>
	/// Set when a shield or strike is bought and cleared only by onShieldDisabled,
	/// OnAirStrikeComplete or resetPowers; while set, the matching button does nothing.
	/// </summary>
	bool isShieldOn;
	bool isAirstrikeOn;

	/// <summary>
	/// Loaded from PreferenceManager in updatePowerCapacity; purchases lower only this local copy,
	/// and OnPowerUpBtnPressed raises it to 100.
	/// </summary>
	float currentPower;									// Current Power of player

	int pAirstrikePower;								// Power cost of air strike
	int pMinesPower;									// For obstacle
	int pInvulPower;									// For shield 

	public AudioSource plusBtnSound;
	public AudioSource airstrikeLaunchSound;
	public AudioSource minePlotSound;
	
	public GameObject enemiesKilledBar;
	
	public GameObject promoPanel;
	public GameObject promoPanel2;
	
	public static event System.Action OnShieldPressed;
	public static event System.Action OnRefillBtnPressed;
	
	/// <summary>
	/// When true, Update skips the back-key check entirely, so Escape and F1 cannot open the pause
	/// panel.
	/// </summary>
	bool IgnoreInput = false;
	
	public void SetIgnoreInput(bool flag)
	{
		IgnoreInput = flag;
	}

	private void Update()
	{
		if(IgnoreInput)
			return;
		
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.F1))
		{
			// The pause button is hidden during the first pre-play tutorial run, so the back key
			// only pauses when the button is showing.
			if(PauseButton.gameObject.activeSelf)
					onBackPause();
		}
	}
	void OnEnable()
	{
		// These are static events, so each subscription here is removed in OnDisable; otherwise a
		// disabled HUD would still receive them.
		PlayerScript.OnShieldDisaled+= onShieldDisabled;
		PlayerScript.OnGameOver += gameOver;
		AirStrikeScript.OnAirstrikeComplete += OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled += OnEnemyKilled;
		NewStoreScript.OnStorePlayPressed += onStoreClosed;
     }

	void OnDisable()
	{
		PlayerScript.OnShieldDisaled -= onShieldDisabled;
		PlayerScript.OnGameOver -= gameOver;
		AirStrikeScript.OnAirstrikeComplete -= OnAirStrikeComplete;
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
		NewStoreScript.OnStorePlayPressed -= onStoreClosed;
	}

	// Use this for initialization
	void Start () {
		// Costs must be set before any power button is used, and the stored power is read so the
		// first purchase is checked against it.
		setPowerValues();
		updatePowerCapacity();
			AdManager.LoadMopub();
		

		if(PreferenceManager.getMusicStatus()) {
			GameObject.Find("AudioSource").gameObject.audio.Play();
		}
		// On the first play the pause button is hidden and the tutorial flag is set, so later runs
		// take the other branch, show the button and deactivate any gameplay tutorial object.
		if(Tank3DMenuTutorialManager.IsPrePlayTutorialDone())
		{
			PauseButton.gameObject.SetActive(true);	
			Tank3DGamePlayTutorial instance = FindObjectOfType<Tank3DGamePlayTutorial>(); 
			if(instance != null)
			{
				instance.gameObject.SetActive(false);
			}
		}
		else
		{
			PauseButton.gameObject.SetActive(false);	
			Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
		}
		
	}

	void setCurrentSceneValue()
	{
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
	}

	public void onStoreClosed()
	{
		Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		// Leaving the store clears the air-strike flag and reloads player details and stored
		// power, since purchases there may have changed them.
		resetPowers();
		player.updatePlayerDetails();
		updatePowerCapacity();
	}

	public void updateHUD()
	{
		UpdateEnemyCountAndBar();
		updateHealthBar();	
	}

	void updatePowerCapacity()
	{
		currentPower = PreferenceManager.getPlayePower();
		updatePowerBar();
	}


	public void OnPausePressed()
	{
		Methods.pauseGame();
	}

	public void OnResumePressed()
	{
		Methods.resumeGame();
	}

	public void OnInvulPressed()
	{
		// Example: with 100 power and a cost of 33, power drops to 67, and a second press is
		// ignored until onShieldDisabled clears isShieldOn. OnShieldPressed fires only while the
		// game tutorial flag reads false.
		if(currentPower >= pInvulPower && !isShieldOn)
		{
			currentPower -= pInvulPower;
			updatePowerBar();
			player.enableShield();
			isShieldOn = true;
			Methods.playSound(plusBtnSound);
			if(!PreferenceManager.getGameTutorialShowin())
			{
				if(OnShieldPressed != null)
					OnShieldPressed();
			}
		}
	}

	public void OnAirStrikePressed()
	{
		if(currentPower >= pAirstrikePower && !isAirstrikeOn)
		{
			currentPower -= pAirstrikePower;
			updatePowerBar();
			airstrike.launchStrike();
			isAirstrikeOn = true;
			Methods.playSound(airstrikeLaunchSound);
		}
	}

	public void OnMinesPressed()
	{
		// Unlike shield and air strike there is no active flag, so mines can be deployed again
		// whenever power covers the cost.
		if(currentPower >= pMinesPower)
		{
			currentPower -= pMinesPower;
			updatePowerBar();
			mine.deployMines();
			Methods.playSound(minePlotSound);
		}
	}

	public void On3()
	{

	}

	public void OnHealthBtnPressed()
	{
	   // One coin restores full health and is taken both from the local count and through
	   // ServerPreference; nothing happens if health is already 100.
	   if(Constants.getPlayerCoins() >= 1 && player. getHealth() < 100f)
		{
			Constants.decrementPlayerCoins(1);
			ServerPreference.AddGold(-1);
			player.setHealth(100f);
			UpdateCoin();
			Methods.playSound(plusBtnSound);
		}
		
	}

	public void OnPowerUpBtnPressed()
	{
		Debug.Log("Pressed");
	   // Only when power is below 100, one coin refills it to 100 however low it was.
	   if(Constants.getPlayerCoins() >= 1 && currentPower < 100f)
		{
			currentPower = 100f;
			Constants.decrementPlayerCoins(1);
			ServerPreference.AddGold(-1);
			updatePowerBar();
			UpdateCoin();
			Methods.playSound(plusBtnSound);
			
			if(!PreferenceManager.getGameTutorialShowin())
			{
				if(OnRefillBtnPressed != null)
					OnRefillBtnPressed();
			}
		}
	}

	void OnEnemyKilled()
	{
		UpdateEnemyCountAndBar();
	}

	void  UpdateEnemyCountAndBar()
	{
		float barValue = 0;
		// The bar width is the kill ratio; for example 3 of 10 kills scales the bar to 0.3 on x.
		// Only PointAtoB missions show the escaped counter, as escaped over the level's allowed
		// count.
		int totalKp=LMC.calculateKp(LMC.currentLevelData);
		int levelKp=Constants.getLevelKP();


		if(LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
		{
			txtEnemyCount.text = levelKp+"/"+totalKp;
			txtEscapeCount.gameObject.SetActive(true);
			txtEscapeCount.text = "Escaped("+LMC.g_enemiesEscaped + "/" +LMC.currentLevelData.PABEscapeCount+")";
		}
		else
		{
			txtEnemyCount.text = levelKp+"/"+totalKp;
		}

		
		barValue = (float)levelKp/totalKp;
		enemiesKilledBar.transform.localScale = new Vector3(barValue,1,1);
	}

	/// <summary>
	/// Same display as the parameterless overload, but the caller supplies the counts and the
	/// escape counter is not touched.
	/// </summary>
	public void UpdateEnemyCountAndBar(int currentKP, int totalKP)
	{
		float barValue = 0;
		txtEnemyCount.text = currentKP+"/"+totalKP;
		barValue = (float)currentKP/totalKP;
		enemiesKilledBar.transform.localScale = new Vector3(barValue,1,1);

	}

	void UpdateCoin()
	{
		Methods.UpdateText(txtCoin,Constants.getPlayerCoins().ToString());
	}

	void UpdateCash()
	{
		Methods.UpdateText(txtCash,Constants.getPlayerCash().ToString());
	}

	void OnAirStrikeComplete()
	{
		isAirstrikeOn = false;
	}

	void onShieldDisabled()
	{
		isShieldOn = false;
	}

	void updatePowerBar()
	{

	}

	public void updateHealthBar()
	{
		float healthPercent = HealthManager.HealthPercentage ;
		HealthBar.transform.localScale = new Vector3(healthPercent,1,1);	

		// Yellow covers above 0.3 and below 0.6, red 0.25 or less, and white 0.6 or more; a value
		// above 0.25 up to 0.3 matches no branch and keeps the previous color.
		if(healthPercent < 0.6f && healthPercent > 0.3f)
		{
			hBarSprite.color = Color.yellow;
		}	
		else if(healthPercent <= 0.25f)
		{
			hBarSprite.color = Color.red;
		}
		else if(healthPercent >= 0.6f)
		{
			hBarSprite.color = Color.white;
		}
	}

	/// <summary>
	/// Same coloring as updateHealthBar, but the fraction is passed in rather than read from
	/// HealthManager.
	/// </summary>
	public void updateHealthBar(float hp)
	{
		HealthBar.transform.localScale = new Vector3(hp,1,1);	

		if(hp < 0.6f && hp > 0.3f)
		{
			hBarSprite.color = Color.yellow;
		}	
		else if(hp <= 0.25f)
		{
			hBarSprite.color = Color.red;
		}
		else if(hp >= 0.6f)
		{
			hBarSprite.color = Color.white;
		}
	}

	void setPowerValues()
	{
		// Each upgrade level maps to a cost band: above 12 costs 99, 7 to 12 costs 66, and 6 or
		// less costs 33; for example level 9 gives 66.
		if(PreferenceManager.getAirStrikeLevel() > 12)
		{
			pAirstrikePower = 99;
		}
		else if (PreferenceManager.getAirStrikeLevel() > 6)
		{
			pAirstrikePower = 66;
		}
		else
		{
			pAirstrikePower = 33;
		}

		if(PreferenceManager.getInvisiabilityLevel() > 12)
		{
			pInvulPower = 99;
		}
		else if (PreferenceManager.getInvisiabilityLevel() > 6)
		{
			pInvulPower = 66;
		}
		else
		{
			pInvulPower = 33;
		}

		if(PreferenceManager.getMinesLevel() > 12)
		{
			pMinesPower = 99;
		}
		else if (PreferenceManager.getMinesLevel() > 6)
		{
			pMinesPower = 66;
		}
		else
		{
			pMinesPower = 33;
		}
	}

	public void resetPowers()
	{
		isAirstrikeOn = false;
	}

	/// <summary>
	/// Sets the shared game-over flag and replaces the HUD and aim with the level-end panel;
	/// lvlComplete does the same with the flag false.
	/// </summary>
	public void gameOver()
	{
		Methods.pauseGame();
		Constants.isGameOver = true;
		hudItems.SetActive(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);
		
		// The promo panel appears only when the tutorial track is at 6, 12 or 16, the promo weapon
		// is enabled and not yet played, and the promo has not been shown before.
		int[] levels = new int[3] {6, 12, 16};
		int currTutLevel = Tank3DMenuTutorialManager.GetTutorialLevelTrack();
		
		bool shouldContinue = false;
		foreach(int level in levels)
		{
			if(level == currTutLevel)
			{
				shouldContinue = true;
				break;
			}
		}
		if(Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && shouldContinue && PreferenceManager.getIsPromoShown() == false)
		{
			GAManager.LogDesignEvent("Promo");
			promoPanel.SetActive(true);
		}
	}

	
	private void onPromoRetryPressed()
	{
		Constants.IAPEventFlowString = "Promo:TryNow";
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		
		// Sets the flag the retry reads, then reuses the level-end panel's retry path.
		Constants.retryWithPromoTank = true;
		levelFailComplete.GetComponent<LevelWinFail>().OnRetry();
	}
	
	public void lvlComplete()
	{
		Constants.isGameOver = false;
		hudItems.SetActive(false);
		aim.SetActive(false);
		levelFailComplete.gameObject.SetActive(true);
	}

	public void disableLvlComplete()
	{
		levelFailComplete.gameObject.SetActive(false);
	}

	/// <summary>
	/// Marks the store as opened from gameplay; onStoreClosed, raised by the store's play event,
	/// sets the scene back and resumes.
	/// </summary>
	public void showStore()
	{
		Constants.StoreFromMenu = false;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		aim.SetActive(false);
		store.gameObject.SetActive(true);
	}

	public void ShowDistanceShot()
	{
		
	}

	public void ShowHeadShot()
	{
		 headShot.SetActive(true);	
		 // Grows the text to 1.2 over half a second; the completion callback starts the shrink
		 // back to 1 and hides the text in the same call.
		 LeanTween.scale(headShot, new Vector2(1.2f,1.2f),0.5f).setOnComplete(onHeadTextShowComplete);
	}

	public void ShowWingShot()
	{
		wingShot.SetActive(true);	
		LeanTween.scale(wingShot,new Vector2(1.2f,1.2f),0.5f).setOnComplete(onWingTextShowComplete);
	}

	void onDistanceTextShowComplete()
	{
		LeanTween.scale(distaceShot,new Vector2(1f,1f),0.4f);
		distaceShot.SetActive(false);
	}

	void onHeadTextShowComplete()
	{

		LeanTween.scale(headShot,new Vector2(1f,1f),0.4f);
		headShot.SetActive(false);
	}

	void onWingTextShowComplete()
	{

		LeanTween.scale(wingShot,new Vector2(1f,1f),0.4f);
		wingShot.SetActive(false);
	}

	public void onBackPause()
	{
		aim.SetActive(false);
		Methods.pauseGame();
		hudItems.SetActive(false);
		pausePanel.SetActive(true);
	}

	public void onPauseYes()
	{
		// The promo counts as played only if this run was a promo retry. The game is resumed
		// before the loading scene is loaded, with the menu as its target.
		ShowAdd();
		if(Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank)
		{
			Constants.hasPlayedWithPromo = true;
		}
		Constants.isComingFromGameplay = true;
		Methods.resumeGame();
		SwitchScreenScript.Target = "Menu";
		Application.LoadLevel("LoadingScene");
	}
	
	private void ShowAdd()
	{
		AdManager.ShowMopub();
	}

	public void onPauseNo()
	{
		Methods.resumeGame();
		disableEnableHudCamera();
		hudItems.SetActive(true);
		pausePanel.SetActive(false);
	}

	public void disableEnableHudCamera()
	{
		// The camera is switched off and on, then the HUDLayer bit is OR-ed into the culling mask,
		// which leaves other layers as they were and changes nothing on repeat calls.
		hudCamera.enabled = false;
		hudCamera.enabled = true;
		hudCamera.camera.cullingMask |= 1 << LayerMask.NameToLayer("HUDLayer");
	}

}
