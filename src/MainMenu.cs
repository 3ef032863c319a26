/*
 * Drives the main-menu scene: it restores the right panel layout when the scene opens, moves
 * between menu views with a `currentView` state machine, and keeps the energy, health, currency,
 * XP and leaderboard readouts in step with the managers that own them. Panels are
 * `AnimateTweenUsingPositionArray` objects, and the code always sends position 0 when a panel
 * enters and position 1 when it leaves. Server calls for leaderboard, mission start and refills
 * return through callbacks that move the UI on, show an error screen with a retry, or open the
 * energy panel. `ignoreInput`, `isOnConnectingScreen` and the per-panel flags decide which of
 * back, Escape and P acts. Starting a level first syncs with the server, then plays the energy
 * animation, then loads the loading scene five seconds later.
 */
using System;
using System.Collections;
using System.Linq;
using RestKit.Common;
using SampleServerCommunicationClient;
using SampleServerCommunicationClient.Api;
using SampleServerCommunicationClient.Bo;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Menu's choice of level kind. `OnRandomHuntPressed` sets RANDOM and the serial-episode
    /// handlers set SERIAL; SPECIAL is never assigned in this class.
    /// </summary>
    public enum LevelType
    {
        SERIAL,
        RANDOM,
        SPECIAL
    }

    /// <summary>
    /// Screens the menu can be on. `OnBackButtonPressed` and `OnPlayButtonPressed` branch on this
    /// value to choose which panels to tween and which view comes next.
    /// </summary>
    public enum View
    {
        OPTIONS,
        START,
        START2,
        LEVELSMAIN,
        LEVELSSERIAL,
        UPGRADE,
        STOREMAIN,
        StoreCategory
    }

    public GameObject StorePrefab;
    public GameObject SigIn_Btn;
    public GameObject LevelSelectScreen;
    public AnimateTweenUsingPositionArray MainMenuBottomBar;
    public AnimateTweenUsingPositionArray StoreCategoryBottom;

    public Transform environmentCamera;
    public Animator anim;
    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray OptionsMenu;

    public AnimateTweenUsingPositionArray BG;
    public AnimateTweenUsingPositionArray Main2;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Health;
    public AnimateTweenUsingPositionArray Leaderboard;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray StoreTitle;
    public AnimateTweenUsingPositionArray OffersButtons;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray CategoryUpgradeSection;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionUpgradePanel;
    public AnimateTweenUsingPositionArray UpgradeSectionTimer;
    public AnimateTweenUsingPositionArray UpgradeSectionButtons;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public AnimateTweenUsingPositionArray IAPScreen;
    public AnimateTweenUsingPositionArray SniperAlertText;
    public AnimateTweenUsingPositionArray ConnectingScreen;
    public ErrorScreenHandler errorScreen;
    public TextMesh connectingScreenTxt;

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public TextMesh levelNumber;
    public Transform levelBar;

    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;

    public TextMesh soundLabel;
    public TextMesh musicLabel;
    public TextMesh notificationLabel;
    public TextMesh energyTime;
    public TextMesh healthTime;

    public GameObject[] energyBars;

    public GameObject[] healthBars;

    public float cameraRotSpeed = 10;


    public GameObject SwapOutBtn;

    public GameObject sparks;

    
    public ParticleEmitter[] fire;

    /// <summary>
    /// Current screen. START is the default on a fresh scene, and `Start` switches it to START2
    /// when returning from gameplay.
    /// </summary>
    public View currentView = View.START;

    public AnimateTweenUsingPositionArray tutorialFlow1;
    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    public AnimateTweenUsingPositionArray tutorialFlow5;

    public LevelType selectedLevelType = LevelType.SERIAL;

    /// <summary>
    /// Static, so it keeps its value across scene loads. `Start` sets it from
    /// `Constants.FromNextOrMenu`, and pressing play from START turns it on.
    /// </summary>
    public static bool IsTutorialAllowed = false;
    private bool isEnergyView;
    private bool isHealthView;
    private bool isLeaderboardView;
    public bool isIAPView;
    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;

    public TextMesh position;
    public TextMesh killCount;
    /// <summary>
    /// Leaderboard request state: 0 while the request is pending, 1 after success, -1 after
    /// failure. `OnLeaderboardPressed` reads it to decide between the connecting screen, a monthly
    /// refresh, or nothing.
    /// </summary>
    private int leaderboardStatus = 0;
    private LevelData data;

    /// <summary>
    /// Static events start with an empty delegate so they can be raised without a null check even
    /// when nothing subscribes.
    /// </summary>
    public static event Action OnPlayPressed = delegate { };
    public static event Action OnLevel1Pressed = delegate { };

    public static event Action OnUpgradePressedEvent = delegate { };

    public static event Action OnBackPressed = delegate { };
    public static event Action OnBackButtonRevoke = delegate { };
    /// <summary>
    /// While true, Escape, P and the back button are ignored. `ItemSelected` sets it for 0.9
    /// seconds, and the level-up and rate-us screens hold it until dismissed.
    /// </summary>
    private bool ignoreInput;
    private bool isOnConnectingScreen;

    public WorkshopTouchHandler workshopTouchHandler;

    public EnergyBar mEnergyBar;
    public ItemUpgradePanel UpgradePanel;
    /// <summary>
    /// Set when the leaderboard panel opened before the request finished, so the request callback
    /// knows to hide the connecting screen it caused.
    /// </summary>
    private bool isShowingConnectingForLeaderboard;
    /// <summary>
    /// True from a successful mission start until the delayed scene load runs. It stops a second
    /// play press in the level views from starting another load.
    /// </summary>
    private bool loadingEnergy;
    /// <summary>
    /// Read by `LoadingAnim` on every step, so a new message from `ShowConnectingScreen` shows up
    /// at the next dot change.
    /// </summary>
    private string messageToShowOnConnectionScreen = "Connecting";

    /// <summary>
    /// Local Y angle the workshop object is tweened back to when leaving the store-category view.
    /// </summary>
    private float workshopObjectBaseRotation = -33.60001f;
    /// <summary>
    /// While true, `EnergyBarUpdater` leaves the bar alone so the lowered value drawn by
    /// `ReduceEnergyWithAnim` is not overwritten with the energy still held before `UseEnergy`
    /// runs.
    /// </summary>
    private bool IsAnimatingBar;

    public void SetIgnoreInput(bool flag)
    {
        ignoreInput = flag;
    }

    /// <summary>
    /// Scene entry. The environment is turned off, audio labels are restored from saved
    /// preferences, and then one of three layouts is picked: return from gameplay goes straight to
    /// the workshop view, return from the tutorial shows the first tutorial step and returns early,
    /// and otherwise the bottom bar enters. Only the non-tutorial paths go on to set up the XP bar,
    /// IAP, sign-in, the level-up check, the leaderboard request and the kill count.
    /// </summary>
    void Start()
    {
        //Performing Intial Menu Tween Anim and Setup while landing on the Main Menu
        GameObject.FindGameObjectWithTag(Constants.T_ENV_LOCATOR).GetComponent<EnvironmentManager>()
            .SetEnvironmentActive(false);
        if (Constants.FromNextOrMenu)
        {
            IsTutorialAllowed = true;
        }
        else
        {
            IsTutorialAllowed = false;
        }

        // Unity clamps listener volume to the 0 to 1 range, so this turns audio up to full.
        AudioListener.volume = 100;
        GAManager.LogDesignEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen");
        // Reset runs before the coroutines and labels below, so anything they read from
        // `Constants` reflects the reset state.
        Constants.reset();

        data = Methods.loadAndGetLevelData(1, 1);

        // Both coroutines loop for the life of this object; they are started once here and never
        // stopped in this class.
        StartCoroutine(LoadingAnim());
        StartCoroutine(EnergyBarUpdater());
        
#region Setting Labels
        if (PreferenceManager.getSoundStatus())
        {
            soundLabel.text = "Sounds / On";
            Methods.isSoundEnabled = true;
        }
        else
        {
            soundLabel.text = "Sounds / Off";
            Methods.isSoundEnabled = false;
        }

        if (PreferenceManager.getMusicStatus())
        {
            musicLabel.text = "Music / On";
            Methods.isMusicEnabled = true;
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            musicLabel.text = "Music / Off";
            Methods.isMusicEnabled = false;
        }

        if (PreferenceManager.getNotificationStatus())
        {
            notificationLabel.text = "Notification / On";
        }
        else
        {
            notificationLabel.text = "Notification / Off";
        }

        #endregion

        // Returning from gameplay skips the intro tweens. The flag is cleared first so a later
        // menu load uses the normal path, and the workshop camera is snapped to its first stored
        // pose instead of animated there.
        if (Constants.isComingFromGameplay)
        {
            Constants.isComingFromGameplay = false;
            currentView = View.START2;
            MainMenuBottomBar.MoveToPostion(1, false, 0);
            BackButton.MoveToPostion(0, false, 1f);
            Main2.MoveToPostion(0, false, 0.25f);
            GunsModel.MoveToPostion(0, false, .5f);
            CategoryUpgradeSection.MoveToPostion(0, false, .7f);
            workshopTouchHandler.enableTouchHandler();
            var workshopCamTween = FindObjectOfType(typeof(AnimateTweenUsingPositionRotationArray)) as AnimateTweenUsingPositionRotationArray;
            workshopCamTween.transform.localPosition = workshopCamTween.positionTarget[0];
            workshopCamTween.transform.localRotation = Quaternion.Euler(workshopCamTween.rotationTarget[0]);
            // Marks the menu door's play sequence as already done, since the player is placed
            // directly in the workshop view.
            FindObjectOfType<MenuDoorOpenPlayButtonHook>().ForceSetHasPlayed();
            MenuTankTrackScript.ShakeEnabled = true;
        }
        else
        {
            // Tutorial return shows the workshop panels and the first tutorial step. The
            // environment camera is turned off once the background tween completes. The early
            // return means `Current_Scene`, the XP bar, IAP initialisation, sign-in and the
            // leaderboard load are all skipped on this path.
            if (Constants.isComingFromTutorial)
            {
                Main2.MoveToPostion(0);
                GunsModel.MoveToPostion(0);
                CategoryUpgradeSection.MoveToPostion(0);
                tutorialFlow1.gameObject.SetActive(true);
                tutorialFlow1.MoveToPostion(0);
                BG.MoveToPostion(0, false, 0, () => environmentCamera.gameObject.SetActive(false));
                BackButton.MoveToPostion(0, false, 1f);
                reloadCash();
                return;
            }
            // Fire particles are enabled only after the bottom bar finishes entering, through the
            // tween completion callback.
            MainMenuBottomBar.MoveToPostion(0, false, 0, () => enableFire());
        }
        Constants.Current_Scene = Constants.Android_Scene.MENU;

        var xpInLevel = 1;
        var xpLevelNeeds = 1;
        // Fills the two ref values with XP earned in the current level and XP that level needs,
        // and returns the level number.
        var level = PreferenceManager.getXP_LEVEL(ref xpInLevel, ref xpLevelNeeds);

        levelNumber.text = "" + level;
        // Bar width is the fraction of the level completed, computed in floating point. For
        // example, 30 of 120 XP gives an X scale of 0.25.
        levelBar.localScale = new Vector3(
            (float) xpInLevel /
            (float) xpLevelNeeds,
            1,
            1);

        InAppHandler.initialize();

        reloadCash();
        AdManager.ShowPHContent("main_menu");
        // Silent re-authentication only happens for players who signed in before; the sign-in
        // button stays visible until `OnAuthCB` reports success.
        if (PreferenceManager.HasLogIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }

        // Started after the XP read so the level-up screen gets the current level number.
        StartCoroutine(ShowLevelUpAfterWait(level));

        LoadLeaderboard();

        killCount.text = Constants.CachedServerData_GangBO.killPoints.ToString();
    }

    #region NewInit

    /// <summary>
    /// Waits two physics steps before the level-up screen may appear. The one-shot
    /// `ShouldShowLevelUp` flag is cleared before showing, so the screen appears only once per
    /// level-up.
    /// </summary>
    private IEnumerator ShowLevelUpAfterWait(int lvlNum)
    {
        // Wait two fixed updates to make sure that the UI has been setup properly
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        if (Constants.ShouldShowLevelUp)
        {
            Constants.ShouldShowLevelUp = false;
            ShowLevelUpScreen(lvlNum);
        }
    }

    /// <summary>
    /// Requests the leaderboard and records the outcome in `leaderboardStatus`. If the player
    /// opened the leaderboard panel while this was pending, the callback also hides the connecting
    /// screen. On failure it asks the leaderboard view for its monthly data.
    /// </summary>
    private void LoadLeaderboard()
    {
        // Marks the request as pending, so an early open of the leaderboard panel shows the
        // connecting screen.
        leaderboardStatus = 0;
        
        ServerCallHandler.LoadLeaderboard(this, 3, (code, message, leaderBoard, news) =>
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
                    leaderboardStatus = 1;
                    LoadValuesFromLeaderboard(leaderBoard, news);
                    if (isShowingConnectingForLeaderboard)
                    {
                        isShowingConnectingForLeaderboard = false;
                        HideConnectingScreen();
                    }
                    // `return` and `break` both leave the callback here, since nothing follows the
                    // switch.
                    return;
                default:
                    ServerCallHandler.PrintMessageInLog("Network error: " + message);
                    leaderboardStatus = -1;
                    if (isShowingConnectingForLeaderboard)
                    {
                        isShowingConnectingForLeaderboard = false;
                        HideConnectingScreen();
                        Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
                    }
                    break;
            }
        });
    }


    //Load values from leaderboard call
    public void LoadValuesFromLeaderboard(LeaderBoard board,
        System.Collections.Generic.List<LeaderBoardNewsBo> news)
    {
        // Top-bar percentile text is set before the full leaderboard view is filled from the same
        // board.
        SetupTopBarLeaderboardPosition(board);
        Leaderboard.GetComponent<LeaderboardViewHandler>().SetupLeaderboard(board, board.MonthlyRemainingSeconds,
            board.MonthlyRewardLeaderBoard, 3, news);
    }

    //Used to set position text in top bar after a leaderboard call
    public void SetupTopBarLeaderboardPosition(LeaderBoard board)
    {
        // Thresholds are tested in order 1%, 5%, 20%, 50%, and the first one `count` reaches wins.
        // For example, with Top1Percent 500, Top5Percent 200 and count 300, the text is "TOP 5%".
        // A count of zero or less gives "TOP 100%".
        if (board.count > 0)
        {
            if (board.count >= board.Top1Percent)
            {
                position.text = "TOP\n1%";
            }
            else if (board.count >= board.Top5Percent)
            {
                position.text = "TOP\n5%";
            }
            else if (board.count >= board.Top20Percent)
            {
                position.text = "TOP\n20%";
            }
            else if (board.count >= board.Top50Percent)
            {
                position.text = "TOP\n50%";
            }
            else
            {
                position.text = "TOP\n100%";
            }
        }
        else
        {
            position.text = "TOP\n100%";
        }
    }

    #endregion

    /// <summary>
    /// Blocks input for 0.9 seconds, long enough for a selection animation. The invoked method
    /// clears the flag by name, so renaming `SelectionAnimationEnded` would leave input blocked.
    /// </summary>
    public void ItemSelected()
    {
        ignoreInput = true;
        Invoke("SelectionAnimationEnded", .9f);
    }

    private void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    /// <summary>
    /// Refreshes the energy bar once a second from `EnergyManager`, except while the consume
    /// animation owns it.
    /// </summary>
    private IEnumerator EnergyBarUpdater()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!IsAnimatingBar)
            {
                mEnergyBar.updateBar(EnergyManager.EnergyValue);
            }
        }
    }

    /// <summary>
    /// Cycles the connecting text through one, two and three dots, one second each. When the text
    /// mesh is missing it waits a single frame per step instead of a second.
    /// </summary>
    private IEnumerator LoadingAnim()
    {
        while (true)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return null;
            }

            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return null;
            }

            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Shows the connecting panel and sets `isOnConnectingScreen`, which makes Update ignore Escape
    /// and P until `HideConnectingScreen` runs.
    /// </summary>
    public void ShowConnectingScreen(string mesage)
    {
        messageToShowOnConnectionScreen = mesage;
        ConnectingScreen.MoveToPostion(0);
        isOnConnectingScreen = true;
    }

    public void HideConnectingScreen()
    {
        ConnectingScreen.MoveToPostion(1);
        isOnConnectingScreen = false;
    }

    /// <summary>
    /// Toggles emission on every fire emitter. Menu views that hide the environment turn it off,
    /// and returning to the start bar turns it back on.
    /// </summary>
    private void enableFire()
    {
        for (int i = 0; i < fire.Length; i++)
        {
            fire[i].emit = true;
        }
    }

    private void disableFire()
    {
        for (int i = 0; i < fire.Length; i++)
        {
            fire[i].emit = false;
        }
    }

    /// <summary>
    /// Subscriptions are paired with the removals in OnDisable, so a disabled or destroyed menu
    /// gets no purchase or ad callbacks.
    /// </summary>
    void OnEnable()
    {
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    // Update is called once per frame
    void Update()
    {
        // Spins the environment camera at `cameraRotSpeed` degrees per second, independent of
        // frame rate.
        environmentCamera.Rotate(0, cameraRotSpeed * Time.deltaTime, 0);

        // Exact float comparison: any value below a full 1 shows a countdown.
        if (EnergyManager.EnergyPercentage == 1f)
        {
            energyTime.text = "is currently full";
        }
        else
        {
            // Rounds the wait up to whole minutes: 125 seconds gives 2 + 1 = 3 minutes, and 60
            // seconds gives 2 minutes.
            energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60f) + 1) + " minutes";
        }
        for (int i = 0; i < energyBars.Length; i++)
        {
            // Bar i is lit when i + 1 is no more than the energy value. For example, energy 3
            // lights bars 0 to 2.
            if (i + 1 <= EnergyManager.EnergyValue)
            {
                energyBars[i].SetActive(true);
            }
            else
            {
                energyBars[i].SetActive(false);
            }
        }

        for (int i = 0; i < healthBars.Length; i++)
        {
            // Health is scaled to ten steps. A percentage of 0.45 becomes 4.5, which lights bars 0
            // to 3.
            if (i + 1 <= (HealthManager.HealthPercentage * 10))
            {
                healthBars[i].SetActive(true);
            }
            else
            {
                healthBars[i].SetActive(false);
            }
        }


        // Escape or P closes the topmost overlay in a fixed order: energy, health, leaderboard,
        // then the IAP screen. Only when none is open does it act as the menu back button. Nothing
        // happens while connecting or while input is blocked.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
        {
            if (isOnConnectingScreen || ignoreInput)
            {
                return;
            }
            print("isIAp==" + isIAPView);
            if (isEnergyView)
            {
                isEnergyView = false;
                OnEnergyRefillCanceled();
            }
            else if (isHealthView)
            {
                isHealthView = false;
                OnHealthRefillCanceled();
            }
            else if (isLeaderboardView)
            {
                isLeaderboardView = false;
                OnLeaderboardBack();
            }
            else if (isIAPView)
            {
                isIAPView = false;
                IAPScreen.MoveToPostion(1);
            }
            else
            {
                OnBackButtonPressed();
            }
        }
    }


    /// <summary>
    /// Redraws both currency labels from the values held in `Constants`. It is called after any
    /// purchase, refill or reward.
    /// </summary>
    public void reloadCash()
    {
        coinCurrency.text = string.Empty + Constants.getPlayerCoins();
        cashCurrency.text = string.Empty + Constants.getPlayerCash();
    }


    /// <summary>
    /// Only a true status is stored; a false status leaves the saved ad-removal flag as it was.
    /// </summary>
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
        }
    }

    void updateCash(int amount)
    {
        print("Coins bought" + amount);
        reloadCash();
    }


    /// <summary>
    /// Hides the workshop panels and turns fire off. This method does not change `currentView`.
    /// </summary>
    public void OnStoreButtonPressed()
    {
        AdManager.ShowPHContent("store_open");
        SniperAlertText.MoveToPostion(1);
        disableFire();
        Main2.MoveToPostion(1);
        GunsModel.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
    }

    /// <summary>
    /// Enters the UPGRADE view. The store opens on the damage upgrade once the post-play tutorial
    /// is done, and on stability before that. Back from this view goes through `UpgradePanel`'s
    /// request before `backFromUpgradeMenu` runs.
    /// </summary>
    private void OnUpgradePressed()
    {
        GAManager.LogDesignEvent("TankArea:Upgrades");
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        currentView = View.UPGRADE;
        disableFire();
        Main2.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
        UpgradeSectionBottomBar.MoveToPostion(0);
        UpgradeSectionUpgradePanel.MoveToPostion(0, false, .5f);
        UpgradeSectionTimer.MoveToPostion(0, false, .5f);
        UpgradeSectionButtons.MoveToPostion(0, false, .5f);
        if (Tank3DMenuTutorialManager.IsPostPlayTutorialDone())
        {
            StorePrefab.GetComponent<NewStoreScript>().OnDamage(true);
        }
        else
        {
            StorePrefab.GetComponent<NewStoreScript>().OnStability(true);
        }
        OnUpgradePressedEvent();
    }

    /// <summary>
    /// Explicit sign-in. On success it saves the login, so later menu loads re-authenticate in
    /// `Start`, and it hides the sign-in button. Failure only logs.
    /// </summary>
    public void OnLoginPressed()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Log In successfull with google play games");
                PreferenceManager.HasLogIn = true;
                Social.LoadAchievements(OnLoadAC);

                SigIn_Btn.SetActive(false);
            }
            else
            {
                Debug.Log("Failed to sign in with Google Play Games.");
            }
        });
    }

    public void OnAchievementsPressed()
    {
        PlayServicesManager.ShowAchievement();
    }

    /// <summary>
    /// Callback for the automatic sign-in in `Start`; on success it does the same work as a manual
    /// sign-in.
    /// </summary>
    void OnAuthCB(bool result)
    {
        // callback
        Debug.Log("GPGUI: Got Login Response: " + result);

        if (result == true)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            SigIn_Btn.SetActive(false);
        }
    }

    public void OnLoadAC(IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }

    /// <summary>
    /// Loops while running, every 5 to 10 seconds firing GroundIdle1 for about 30% of rolls above
    /// 70 and GroundIdle2 otherwise. Nothing in this class starts it.
    /// </summary>
    IEnumerator idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));

            if (UnityEngine.Random.Range(0f, 100f) > 70)
            {
                anim.SetTrigger("GroundIdle1");
            }
            else
            {
                anim.SetTrigger("GroundIdle2");
            }
        }
    }

    void OnMoreGamePressed()
    {
        AdManager.ShowPHContent("more_games");
    }


    /// <summary>
    /// Play advances one step per press. START opens the workshop view (START2). START2 goes to the
    /// level list, or straight to level 1 when the pre-play tutorial asks for gameplay. From the
    /// level views it starts the level if energy allows, otherwise it opens the energy panel.
    /// </summary>
    public void OnPlayButtonPressed()
    {
        // Blocks input for 0.9 seconds so a double press cannot skip through two views.
        ItemSelected();
        if (currentView == View.START)
        {
            Constants.LevelSwitchFromMenu = true;
            MenuTankTrackScript.ShakeEnabled = true;
            OnPlayPressed();
            IsTutorialAllowed = true;
            FindObjectOfType<Tank3DMenuTutorialManager>().RunTutorialAfterCheck();
            currentView = View.START2;
            MainMenuBottomBar.MoveToPostion(1);
            BackButton.MoveToPostion(0, false, 1f);
            Main2.MoveToPostion(0, false, .25f);

            GunsModel.MoveToPostion(0, false, .5f);
            CategoryUpgradeSection.MoveToPostion(0, false, .7f);

            workshopTouchHandler.enableTouchHandler();
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu");
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea");
        }
        else if (currentView == View.LEVELSMAIN || currentView == View.LEVELSSERIAL)
        {
            // Ignores the press while a level load is already pending.
            if (loadingEnergy)
            {
                return;
            }
            // First real level after the tutorial: the tutorial is recorded as shown and its
            // achievement is unlocked, once, because the flag is cleared.
            if (Constants.isComingFromTutorial)
            {
                Constants.isComingFromTutorial = false;
                PreferenceManager.setGameTutorialShown();
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
            }
            if (EnergyManager.HasEnoughEnergyToPlay())
            {
                Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());
                LoadGameAfterAllChecks();
            }
            else
            {
                OnEnergyPressed();
            }
        }
        else if (currentView == View.START2)
        {
	        OnPlayPressed();
            // Set by the pre-play tutorial. It sends the player straight into level 1 and is
            // cleared so only one press takes this path. This path calls `LoadGameAfterAllChecks`
            // without the local energy check the level views use.
            if (Tank3DBeforePlayTutorial.GoToGameplay)
            {
                Tank3DBeforePlayTutorial.GoToGameplay = false;
                Constants.Selected_Level = 1;
                OnLevel1Pressed();
                LoadGameAfterAllChecks();
                CategoryUpgradeSection.MoveToPostion(1);
            }
            else
            {
                currentView = View.LEVELSMAIN;
                Main2.MoveToPostion(1);
                LevelsMain.MoveToPostion(0, false, 0.5f);
                CategoryUpgradeSection.MoveToPostion(1);
                BG.MoveToPostion(1, false, 0.25f);

                GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle");
                GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen");
            }
        }
    }

    /// <summary>
    /// Tells the server a mission is starting, with the current energy and health. Success begins
    /// the load sequence, a server-side energy shortage opens the energy panel, and any other code
    /// shows the error screen whose retry calls this method again.
    /// </summary>
    private void LoadGameAfterAllChecks()
    {
        ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3, 1,
            Constants.Selected_Level,
            (code, msg) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        AllChecksSuccessfullLoadGameplay();
                        break;

                    case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                        OnEnergyPressed();
                        break;

                    default:
                        errorScreen.ShowErrorScreen(msg, () => { LoadGameAfterAllChecks(); });
                        break;
                }
            });
    }

    /// <summary>
    /// Start of the load sequence: plays the consume sound, animates one energy bar away, hides the
    /// menu panels, and moves the workshop camera to pose 5, which starts the tank animation and
    /// tracks once the move ends. The scene load is delayed five seconds so these effects can play.
    /// </summary>
    private void AllChecksSuccessfullLoadGameplay()
    {
        Methods.playSound(energyConsumedSound);
        ReduceEnergyWithAnim();
        Invoke("loadGameplayScene", 5);
        loadingEnergy = true;
        Main2.MoveToPostion(1);
        LevelsMain.MoveToPostion(1);
        BG.MoveToPostion(1);
        FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.Garage);
        workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(5, false,
            0, () =>
            {
                // Relies on a scene object named exactly "PlayerTank"; if it is missing, `Find`
                // returns null.
                GameObject Tank = GameObject.Find("PlayerTank");
                Tank.animation.Play();
                Tank.GetComponent<MenuTankTrackScript>().started = true;
            });
    }

    /// <summary>
    /// Draws the bar one unit lower and flashes the blip on the last lit bar. For example, energy 3
    /// gives index 2. This assumes `EnergyValue` is at least 1. Energy itself is not spent until
    /// `loadGameplayScene`.
    /// </summary>
    private void ReduceEnergyWithAnim()
    {
        IsAnimatingBar = true;
        mEnergyBar.updateBar(EnergyManager.EnergyValue - 1f);
        GameObject blip = energyBars[(int) EnergyManager.EnergyValue - 1].transform.GetChild(0).gameObject;
        blip.SetActive(true);
        sparks.SetActive(true);
        Invoke("MakeEnergyBarDisappear", 1);
    }

    /// <summary>
    /// Runs one second after the blip. It shrinks the same bar, because energy has not been spent
    /// yet and the index is unchanged.
    /// </summary>
    private void MakeEnergyBarDisappear()
    {
        sparks.SetActive(false);
        iTween.ScaleTo(energyBars[(int) EnergyManager.EnergyValue - 1], new Vector3(0, 0, 1), 1f);
    }

    /// <summary>
    /// Spends the energy, clears the pending-load flag, logs the level or contract event, and loads
    /// the shared loading scene, which reads `SwitchScreenScript.Target`.
    /// </summary>
    private void loadGameplayScene()
    {
        EnergyManager.UseEnergy();
        loadingEnergy = false;

        // Negative `Selected_Level` marks a contract or random hunt, as set by
        // `OnRandomHuntPressed`.
        if (Constants.Selected_Level < 0)
        {
            GA.API.Design.NewEvent("Contract" + PreferenceManager.getRandomLevelNumber().ToString());
            SwitchScreenScript.Target = "DragonSceneContracts";
        }
        else
        {
            GA.API.Design.NewEvent("Level" + Constants.Selected_Level.ToString());
            SwitchScreenScript.Target = "DragonScene" + Constants.Selected_Level.ToString();
        }

        // Target ends up as "LevelScene" plus a number: the stored random level number for a
        // negative selection, otherwise the level itself. For example, `Selected_Level` 4 gives
        // LevelScene4.
        SwitchScreenScript.Target = "LevelScene" + (Constants.Selected_Level < 0 ? PreferenceManager.getRandomLevelNumber() : Constants.Selected_Level);
        Constants.Bullet_Fired = 0;
        Application.LoadLevel("LoadingScene");
    }


    /// <summary>
    /// Options view hides the environment. The environment camera is turned off only after the
    /// background tween completes, and the Options branch of back turns it on again.
    /// </summary>
    void OnOptionsPressed()
    {
        ItemSelected();
        currentView = View.OPTIONS;
        disableFire();
        MainMenuBottomBar.MoveToPostion(1);
        BackButton.MoveToPostion(0, false, 1f);
        OptionsMenu.MoveToPostion(0, false, .5f);
        BG.MoveToPostion(0, false, .25f, () => environmentCamera.gameObject.SetActive(false));
    }

    void OnOffersPressed()
    {
        ItemSelected();
        OnAdCoinsPressed();
    }

    /// <summary>
    /// The three IAP openers differ only in the message sent to the IAP screen after it arrives:
    /// coins tab, cash tab, or none. `isIAPView` lets Escape close it.
    /// </summary>
    void OnAdCoinsPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () => { IAPScreen.SendMessage("onGetCoins"); });
        AdManager.ShowPHContent("iap_open");
    }

    void OnAdCashPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () => { IAPScreen.SendMessage("onGetCash"); });
        AdManager.ShowPHContent("iap_open");
    }

    void OnInApPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () => { });
        AdManager.ShowPHContent("iap_open");
    }

    void OnStarterPressed()
    {
    }

    /// <summary>
    /// Back handler for every view. `Constants.IsBackAllowed` and `ignoreInput` can both veto it.
    /// From START it quits the app; from other views it tweens back to START or START2, mirroring
    /// the forward transitions.
    /// </summary>
    public void OnBackButtonPressed()
    {
        if (!Constants.IsBackAllowed)
        {
            return;
        }
        if (ignoreInput)
        {
            return;
        }
        if (currentView == View.START)
        {
            Application.Quit();
        }
        else if (currentView == View.OPTIONS)
        {
            ItemSelected();
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, .5f, () => enableFire());
            BackButton.MoveToPostion(1);
            OptionsMenu.MoveToPostion(1);
            BG.MoveToPostion(1, false, .125f);
            environmentCamera.gameObject.SetActive(true);
        }
        else if (currentView == View.START2)
        {
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, .5f);
            BackButton.MoveToPostion(1);
            Main2.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
        }
        else if (currentView == View.LEVELSMAIN)
        {
            // The level list returns to the workshop view, not the start bar.
            currentView = View.START2;
            BG.MoveToPostion(1, false, .125f);
            Main2.MoveToPostion(0);
            LevelsMain.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(0);
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            // The serial level list returns all the way to START and re-enables the environment
            // camera and fire.
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, .5f, () => enableFire());
            BackButton.MoveToPostion(1);
            BG.MoveToPostion(1, false, .125f);
            environmentCamera.gameObject.SetActive(true);
            LevelsMain.MoveToPostion(1);
        }
        else if (currentView == View.UPGRADE)
        {
            // Leaving upgrades waits for the upgrade request; `backFromUpgradeMenu` runs as its
            // callback, so the view stays UPGRADE until then.
            UpgradePanel.SendItemsUpgradeRequest(backFromUpgradeMenu);
        }
        else if (currentView == View.STOREMAIN)
        {
            currentView = View.START2;
            StoreCategoryBottom.MoveToPostion(1);
            StoreTitle.MoveToPostion(1);
            OffersButtons.MoveToPostion(1);
            Main2.MoveToPostion(0, false, .5f, () => enableFire());
            var store = StorePrefab.GetComponent<NewStoreScript>();
            // Resets the displayed gun to the saved selection, so a gun browsed in the store but
            // not chosen is not left on show.
            store.ChangeGun(PreferenceManager.getSelectedGun());

            CategoryUpgradeSection.MoveToPostion(0, false, .6f);
            // During the tutorial, leaving the store moves it from step 4 to step 5.
            if (Constants.isComingFromTutorial)
            {
                tutorialFlow4.MoveToPostion(1, true, .5f);
                tutorialFlow5.gameObject.SetActive(true);
                tutorialFlow5.MoveToPostion(0, false, .9f);
            }
            print("BackPressed From Sotre");
        }
        else if (currentView == View.StoreCategory)
        {
            currentView = View.START2;
            ButtonsCategorySection.MoveToPostion(1, false, .5f);
            RifleBottomBar.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
            GunsModel.MoveToPostion(1);
            Main2.MoveToPostion(0, false, .5f, () => enableFire());
            var store = StorePrefab.GetComponent<NewStoreScript>();
            store.ChangeGun(PreferenceManager.getSelectedGun());

            CategoryUpgradeSection.MoveToPostion(0, false, .6f);

            // Physics and touch are turned off before the rotation tween, so the tween alone
            // brings the workshop object back to its base angle.
            workshopTouchHandler.rigidbody.isKinematic = true;
            workshopTouchHandler.enabled = false;
            LeanTween.rotateLocal(workshopTouchHandler.gameObject,
                new Vector3(0, workshopObjectBaseRotation, 0), 1).setEase(LeanTweenType.easeOutSine);
        }
    }

    /// <summary>
    /// Completion of the upgrade back action: raises `OnBackButtonRevoke`, restores the workshop
    /// panels, and raises `OnBackPressed` after the main panel finishes entering. It also refreshes
    /// currency, which the upgrade may have spent, and returns the workshop camera to pose 0.
    /// </summary>
    private void backFromUpgradeMenu()
    {
        OnBackButtonRevoke();
        currentView = View.START2;
        UpgradeSectionBottomBar.MoveToPostion(1);
        UpgradeSectionUpgradePanel.MoveToPostion(1, false, .5f);
        UpgradeSectionTimer.MoveToPostion(1, false, .5f);
        UpgradeSectionButtons.MoveToPostion(1, false, .5f);
        CategoryUpgradeSection.MoveToPostion(0, false, .7f);

        Main2.MoveToPostion(0, false, .7f, OnBackPressed);
        reloadCash();
        workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(0);
    }

    /// <summary>
    /// Each of the three toggles flips the saved preference, the runtime flag and the label
    /// together. Music also starts or stops the background source at once.
    /// </summary>
    void OnSoundsPressed()
    {
        if (PreferenceManager.getSoundStatus())
        {
            PreferenceManager.setSoundStatus(false);
            Methods.isSoundEnabled = false;
            soundLabel.text = "Sounds / Off";
        }
        else
        {
            PreferenceManager.setSoundStatus(true);
            Methods.isSoundEnabled = true;
            soundLabel.text = "Sounds / On";
        }
    }

    void OnMusicPressed()
    {
        if (PreferenceManager.getMusicStatus())
        {
            PreferenceManager.setMusicStatus(false);
            Methods.isMusicEnabled = false;
            musicLabel.text = "Music / Off";
            Methods.stopMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            PreferenceManager.setMusicStatus(true);
            Methods.isMusicEnabled = true;
            musicLabel.text = "Music / On";
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
    }


    void OnNotificationPressed()
    {
        if (PreferenceManager.getNotificationStatus())
        {
            PreferenceManager.setNotificationStatus(false);
            notificationLabel.text = "Notification / Off";
        }
        else
        {
            PreferenceManager.setNotificationStatus(true);
            notificationLabel.text = "Notification / On";
        }
    }

    void OnRemoveAdsPressed()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    void OnFBLikePressed()
    {
        Application.OpenURL("https://www.facebook.com/examplepublisher?fref=ts");
    }

    void OnRestorePressed()
    {
        InAppHandler.RestorePurchases();
    }

    void OnEnergyPressed()
    {
        ItemSelected();
        isEnergyView = true;
        Energy.MoveToPostion(0);
    }

    void OnHealthPressed()
    {
        ItemSelected();
        isHealthView = true;
        Health.MoveToPostion(0);
    }

    /// <summary>
    /// Opens the leaderboard at once. A still-pending request shows the connecting screen until its
    /// callback hides it, a failed request triggers a monthly refresh, and a loaded board is shown
    /// as is.
    /// </summary>
    void OnLeaderboardPressed()
    {
        ItemSelected();
        isLeaderboardView = true;
        Leaderboard.MoveToPostion(0);
        if (leaderboardStatus == 0)
        {
            ShowConnectingScreen("Loading");
            isShowingConnectingForLeaderboard = true;
        }
        else if (leaderboardStatus < 0)
        {
            Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
        }
        AdManager.ShowPHContent("gangwars_leaderboard_promo");
    }

    /// <summary>
    /// The refill costs at least 10 coins and is only requested when energy is below full. With
    /// enough coins and full energy the press does nothing. With fewer than 10 coins the in-app
    /// panel opens instead. A failed request offers a retry that calls this method again.
    /// </summary>
    void OnEnergyRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1f)
        {
            ServerCallHandler.BuyRefill(this, 2, (code, msg, itemID) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        EnergyManager.FillEnergy();
                        reloadCash();
                        OnEnergyRefillCanceled();
                        Methods.playSound(energyRefillSound);
                        return;

                    default:
                        errorScreen.ShowErrorScreen(msg, () => { OnEnergyRefillPressed(); });
                        break;
                }
            });
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnEnergyRefillCanceled();
        }
    }

    /// <summary>
    /// Same rules as the energy refill, but a connecting screen covers the request and the callback
    /// hides it on success and on failure.
    /// </summary>
    void OnHealthRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && HealthManager.HealthPercentage < 1f)
        {
            ServerCallHandler.BuyRefill(this, 1, (code, msg, itemID) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        HealthManager.FillHealth();
                        reloadCash();
                        OnHealthRefillCanceled();
                        break;

                    default:
                        errorScreen.ShowErrorScreen(msg, () => { OnHealthRefillPressed(); });
                        break;
                }
                HideConnectingScreen();
            });
            // Shown after the call is started; this depends on the callback running later rather
            // than during `BuyRefill`, or the screen would stay up.
            ShowConnectingScreen("Refilling");
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnHealthRefillCanceled();
        }
    }

    void OnEnergyRefillCanceled()
    {
        isEnergyView = false;
        Energy.MoveToPostion(1);
    }

    void OnHealthRefillCanceled()
    {
        isHealthView = false;
        Health.MoveToPostion(1);
    }

    void OnLeaderboardBack()
    {
        isLeaderboardView = false;
        Leaderboard.MoveToPostion(1);
    }

    /// <summary>
    /// Picks a random contract: level -1 tells `loadGameplayScene` to use the stored random level
    /// number, and the menu returns to the workshop view.
    /// </summary>
    void OnRandomHuntPressed()
    {
        selectedLevelType = LevelType.RANDOM;
        LevelsMain.MoveToPostion(1);
        Constants.Selected_Level = -1;
        currentView = View.START2;
        Main2.MoveToPostion(0, false, .25f, () => enableFire());
        GunsModel.MoveToPostion(0, false, .5f);
        CategoryUpgradeSection.MoveToPostion(0, false, .7f);
    }

    /// <summary>
    /// Zero-based episode index, one less than the one-based `Constants.CURRENT_EPISODE` set beside
    /// it.
    /// </summary>
    int SelectedEpisode;

    /// <summary>
    /// The four serial handlers differ only in episode number: each stores it one-based in
    /// `Constants` and zero-based here, then enters LEVELSSERIAL.
    /// </summary>
    void OnSerialHuntPressed1()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 1;
        SelectedEpisode = 0;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed2()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 2;
        SelectedEpisode = 1;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed3()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 3;
        SelectedEpisode = 2;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed4()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 4;
        SelectedEpisode = 3;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSpecialHuntPressed()
    {
    }

    /// <summary>
    /// Level-up reward: one gold on the server and locally, plus a full energy refill. When the
    /// screen has left, players at XP level 3 or higher who have not rated see the rate-us panel,
    /// with input blocked again.
    /// </summary>
    void OnLevelUpContinuePressed()
    {
        SetIgnoreInput(false);
        ServerPreference.AddGold(1);
        Constants.incrementPlayerCoins(1);
        reloadCash();
        EnergyManager.FillEnergy();
        LevelUp.MoveToPostion(1, false, 0, () =>
        {
            if (!PreferenceManager.HasRatedUs && PreferenceManager.getXP_LEVEL() >= 3)
            {
                RateUs.MoveToPostion(0);
                SetIgnoreInput(true);
            }
        });
    }

    /// <summary>
    /// Blocks input until continue is pressed. Only the coin label is refreshed here because the
    /// reward is added on continue.
    /// </summary>
    void ShowLevelUpScreen(int level)
    {
        SetIgnoreInput(true);
        levelUpScreenVal.text = level.ToString();
        levelUpScreenReward.text = "1";
        coinCurrency.text = string.Empty + Constants.getPlayerCoins();
        LevelUp.MoveToPostion(0);
        Methods.playSound(levelUpSound);
    }
}
