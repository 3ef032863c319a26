/*
 * Drives the end-of-mission result screen. On enable it resumes the game, counts another hunt,
 * hides HUD and game items and fills the texts through SetValues; on a loss it also plays the bite
 * or blood overlays. SetValues computes rewards and starts ServerCallMissionComplete, which waits,
 * moves the loading screen and sends the results through ServerCallHandler. On success it shows
 * the totals and animates them; on an error it offers a retry that repeats the same call. Retry
 * goes through an energy check and a mission-start sync, while menu and next clear shared counters
 * and load the menu via LoadingScene.
 */
using UnityEngine;
using System.Collections;

public class LevelWinFail : MonoBehaviour {

    public AnimateTweenUsingPositionArray MainScreen;
    public AnimateTweenUsingPositionArray BottomArea;
    public AnimateTweenUsingPositionArray loadingScreen;

    public ErrorScreenHandler errorScreen;

    public TextMesh CashReward;
    public TextMesh HeadShots;
    public TextMesh WingShots;
    public TextMesh TotalReward;
    public TextMesh Message;
    public TextMesh totalKP;
    public TextMesh earnedKP;
    public GameObject WinTitle;
    public GameObject LoseTitle;
    public GameObject MenuButton;
    public GameObject RetryButton;

    public GameObject HudItems;
    public GameObject GameItems;
    
    public MouseLook ControlScript;
	
    public AnimateTweenUsingPositionArray BiteMark;
    public AnimateTweenUsingPositionArray BloodShed;
    
	int reward;
	int xp;
	// Use this for initialization
	void Start () {
	    
	    // Start runs after the first OnEnable, so the server sync may already be scheduled when
	    // HUD input is blocked.
	    FindObjectOfType<HudScript>().SetIgnoreInput(true);
		StartCoroutine(LoadingAnim());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public TextMesh connectingScreenTxt;
    /// <summary>
    /// Seconds until the loss overlay finishes and until the server sync is sent on a loss.
    /// OnEnable sets it to 4 for bite deaths and 2 otherwise.
    /// </summary>
    private float waitTime = 4;
    /// <summary>
    /// Prefix for the dot animation; OnRetry switches it to "Loading".
    /// </summary>
    private string messageToShowOnConnectionScreen = "Saving";
    /// <summary>
    /// Cycles the text through one, two and three dots, one second each, without end. While the
    /// text is null each step waits a single frame instead.
    /// </summary>
    IEnumerator LoadingAnim () {
        while (true) {
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds (1);
            } else {
                yield return null;
            }
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen +"..";
                yield return new WaitForSeconds (1);
            } else {
                yield return null;
            }
            if (connectingScreenTxt != null) {
                connectingScreenTxt.text = messageToShowOnConnectionScreen +"...";
                yield return new WaitForSeconds (1);
            } else {
                yield return null;
            }
        }
     }
     
	void OnEnable() {
	
	    Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        
        // Marks the promo as played once, when it was shown, not yet played, and the
        // retry-with-promo flag is set.
        if(Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank == true) {
            Constants.hasPlayedWithPromo = true;
        }
        else 
        {
            
        }
        Methods.resumeGame();
        
        // The hunt count grows on every enable and is submitted to the leaderboard at the end of
        // SetValues.
        PreferenceManager.setHuntsNumber(PreferenceManager.getHuntsNumber() + 1);
        
        HudItems.SetActive(false);
        GameItems.SetActive(false);
        
        Constants.BeginPressed = false;
        // SetValues starts the server coroutine, which first waits 1 s on a loss before reading
        // waitTime. The waitTime assigned below is therefore already in place when it is read.
        SetValues();
       
        if(Constants.isGameOver)
        {
            if(Constants.isDeadByBite)
            {
                // Cleared so the next death starts without the bite flag.
                Constants.isDeadByBite = false;
                BiteMark.MoveToPostion(0, false);
                BloodShed.MoveToPostion(0, false, .5f);
                waitTime = 4;
            }
            else
            {
                BloodShed.MoveToPostion(0, false);
                waitTime = 2;
            }
            // Invoke calls the method by its name string, so renaming ShowLevelWinFail would
            // silently stop it from running.
            Invoke("ShowLevelWinFail", waitTime);
        }
        else
        {
            
        }
        AdManager.ShowPHContent("level_complete");
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Result");
    }
    
    void ShowLevelWinFail()
    {
        BloodShed.MoveToPostion(1, false);
    }
    
    void ShowAdd() {
        
        // Every ad request also counts one more play.
        PreferenceManager.NumberOfTimesGameIsPlayed++;
        AdManager.ShowMopub();
        
    }
	
	void OnMainMenu(){
        
        
        ShowAdd();
        Constants.FromNextOrMenu = true;
        
  		Constants.reset();
        // Clears the shared kill and shot counters so the next session starts at zero.
        Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
        
        if(!PreferenceManager.getGameTutorialShowin()) {
            Constants.isComingFromTutorial = true;
        }
        else {
            Constants.isComingFromGameplay = true;
        }
       
       GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Result:Menu");
        
       SwitchScreenScript.Target = "Menu";
       Application.LoadLevel("LoadingScene");
	}
	
	/// <summary>
	/// With enough energy, the retry first syncs the mission start. On success it spends energy and
	/// reloads the current scene through LoadingScene. NotEnoughEnergy falls back to OnNext, which
	/// goes to the menu. Any other code shows an error whose retry calls OnRetry again, resetting
	/// state and rechecking energy.
	/// </summary>
	public void OnRetry()
	{
        
        Constants.reset();
        
        Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
        
        if(EnergyManager.HasEnoughEnergyToPlay())
        {
            messageToShowOnConnectionScreen = "Loading";
            ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level, delegate (ServerConstants.ResponceStatusCodes code, string msg)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ShowAdd();
                        EnergyManager.UseEnergy();

                        Constants.Bullet_Fired = 0;
                        SwitchScreenScript.Target = Application.loadedLevelName;
                        Application.LoadLevel("LoadingScene");
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                        OnNext();
                        break;
                    default:
                        errorScreen.ShowErrorScreen(msg, delegate()
                        {
                            OnRetry();
                        });
                        break;
                }
            });
        }
        else
        {
            OnNext();
        }
    }
    
    void OnMoreGames()
    {
        AdManager.ShowPHContent("more_games");
    }
    
	/// <summary>
	/// Despite the name, it loads the menu, not another level.
	/// </summary>
	void OnNext(){
        ShowAdd();
        Constants.FromNextOrMenu = true;
        
        Constants.reset();
        Constants.Total_Dragons = Constants.KIll_count_dragons = Constants.WingShots = Constants.HeadShots = 0;
        
        if(!PreferenceManager.getGameTutorialShowin()) {
            Constants.isComingFromTutorial = true;
        }
        else {
            Constants.isComingFromGameplay = true;
        }
       
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Result:Menu");
        SwitchScreenScript.Target = "Menu";
        Application.LoadLevel("LoadingScene");
	}
	
	private void SetValues()
	{
		
		//	check if level win or fail
		if( Constants.isGameOver == true) 
        {
            //	level
            if(Constants.Selected_Level < 0)
            {
                GA.API.Design.NewEvent("Contract"+ PreferenceManager.getRandomLevelNumber().ToString() +":Failure");
            }
            else
            {
                GA.API.Design.NewEvent("Level"+ Constants.Selected_Level.ToString()+":Failure");
            }
		}
		else 
        { 
            //	GA logging: Defines the end of a level (success/failed)
            if(Constants.Selected_Level < 0)
            {
                GA.API.Design.NewEvent("Contract"+ PreferenceManager.getRandomLevelNumber().ToString() +":Success");
            }
            else
            {
                GA.API.Design.NewEvent("Level"+ Constants.Selected_Level.ToString()+":Success");
            }
            
            WinTitle.SetActive (true);
            MenuButton.SetActive (true);
            RetryButton.SetActive (false);
        }

        Tank3DLevelController levelController = FindObjectOfType<Tank3DLevelController>();
        // Cash is 0 on a loss. XP is 10% of cash, truncated: 250 gives 25, and a loss gives 0.
        int cashReward = Constants.isGameOver ? 0 : Constants.CashReward;
        int cashGold   = Constants.currentCoin;
        
        // Requires a Tank3DLevelController in the scene; FindObjectOfType returns null otherwise.
        int killPoints = levelController.EnemiesEliminated;
        
        int xpReward = (int)(cashReward * 0.1f);
        
        
        reward = cashReward;
        
        Constants.Level_XP = xpReward;
        
        Debug.Log("Cash : " + cashReward);
        Debug.Log("Gold : " + cashGold);
        Debug.Log("KillPoints : " + killPoints);
        
        // The flow string is extended and logged when it contains "Promo".
        if(Constants.IAPEventFlowString.Contains("Promo")) 
        {
            Constants.IAPEventFlowString += ":Result";
            GAManager.LogDesignEvent(Constants.IAPEventFlowString); 
        }
        if (Constants.isGameOver)
        {
            CashReward.text = cashReward.ToString();
            HeadShots.text = "0";
            TotalReward.text = cashGold.ToString();
            Message.text = Constants.Level_Message;
            earnedKP.text= "+" + killPoints;
            
            xpReward = 0;
            
            Constants.IsBackAllowed = true;
            
            
        }
        else
        {
            CashReward.text = cashReward.ToString();
            // Head shots are shown times 10, so 3 shows as "30".
            HeadShots.text = (Constants.HeadShots * 10).ToString();
            TotalReward.text = cashGold.ToString();
            Message.text = Constants.Level_Message;
            earnedKP.text= "+" + killPoints;
            Tank3DMenuTutorialManager.IsGameplayDone = true;

            Constants.IsBackAllowed = true;
        }
        
        
        //replay check
        int[] levelTrack = new int[]{6, 12, 16};
        int trackNum = Tank3DMenuTutorialManager.GetTutorialLevelTrack();
        bool replayCheck = false;
        
        foreach(int i in levelTrack) {
            if(i == trackNum) {
                replayCheck = true;
                break;
            }
        }
        
        if(replayCheck && PreferenceManager.HasPlayedLevelAlready(trackNum)) {
            cashGold = 0;
            TotalReward.text = "0";
        }
        else
        {
            PreferenceManager.HasPlayedLevel(trackNum);
        }
        
        // Receives cashGold after the replay check, so replays send 0 gold.
        StartCoroutine(ServerCallMissionComplete(cashReward, cashGold,killPoints, xpReward));
        
        PlayServicesManager.SubmitScoreXP(PreferenceManager.getXP());
        PlayServicesManager.SubmitScoreKILLS(PreferenceManager.getKillShots());
        PlayServicesManager.SubmitScoreHUNTS(PreferenceManager.getHuntsNumber());
	}
	
    void AnimationCall()
    {
        StartCoroutine(AnimateValues());
    }
    
    /// <summary>
    /// Each pulse lasts 0.4 s (0.2 s up and 0.2 s back), and the 0.4 s waits make the four texts
    /// pulse one after another.
    /// </summary>
    IEnumerator AnimateValues()
    {
        LeanTween.scale(earnedKP.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        
        yield return new WaitForSeconds(.4f);
        
        LeanTween.scale(totalKP.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        
        yield return new WaitForSeconds(.4f);
        
        LeanTween.scale(CashReward.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
        
        yield return new WaitForSeconds(.4f);
        
        LeanTween.scale(TotalReward.gameObject, Vector2.one * 1.3f, 0.2f).setLoopPingPong().setLoopCount(2);
    }
    
    IEnumerator ServerCallMissionComplete(int cashToGive, int goldToGive, int killPointsToGive, int xpToGive)
    {
        // A loss waits 1 s plus waitTime - 1, so waitTime in total: 4 s after a bite, letting the
        // overlays play first. A win waits one frame.
        if(Constants.isGameOver)
        {
            yield return new WaitForSeconds(1.0f);
            
           
            yield return new WaitForSeconds(waitTime - 1.0f);
        }
        else
        {

            yield return null;
        }
        ServerCallHandler.SyncMissionComplete(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, killPointsToGive, xpToGive, goldToGive, cashToGive, 1, Constants.Selected_Level, delegate (ServerConstants.ResponceStatusCodes code, string msg)
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    // The total comes from the server-side cache, not from local counters.
                    totalKP.text = Constants.CachedServerData_GangBO.killPoints.ToString();

                    BottomArea.MoveToPostion(0, false, .2f);
                    MainScreen.MoveToPostion(0, false, .6f, AnimationCall);
                    break;
                default:
                    errorScreen.ShowErrorScreen(msg, delegate()
                    {
                        // Restarts the whole coroutine with the same values, including the loss
                        // delay.
                        StartCoroutine(ServerCallMissionComplete(cashToGive, goldToGive, killPointsToGive, xpToGive));
                    });
                    break;
            }
            loadingScreen.MoveToPostion(1);
        });
        
        // Runs right after the request is issued. The callback moves the loading screen to
        // position 1.
        loadingScreen.MoveToPostion(0);
    }
	
}
