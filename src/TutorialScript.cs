/*
 * Runs the in-game tutorial as a chain of dialogs: each Continue handler hides its dialog, resumes
 * or pauses the HUD and schedules the next step with Invoke by method name. Steps that wait for
 * player input arm one of the CanCheck flags, and Update polls the matching static flag in
 * Constants, clears both and moves on. Shield and refill button events from HudScript, subscribed
 * while the object is enabled, drive the airstrike and refill steps.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public PlayerScript player;
    public HudScript hud;
    public TextMesh WelcomeText;
    public GameObject bg;
    public AnimateTweenUsingPositionArray welcomeDialog;
    public GameObject moveDialog;
    public GameObject airstrikeDialog;
    public GameObject refillDialog;
    public GameObject tutorialCompleteDialog;
    public GameObject navigationDialogue;
    public GameObject airstrikeArrow;
    public GameObject refillArrow;
    public GameObject instructionArrow;
    public GameObject AimTexture;

    /// <summary>
    /// Each flag arms one polling block in Update; a block disarms itself as soon as its condition
    /// fires, so each step advances once.
    /// </summary>
    private bool CanCHeckFingerUp = false;
    private bool CanCheckZoom = false;
    private bool CanCheckZoomController = false;
    private bool CanCheckFire = false;
    private bool CanCheckDive = false;

    public AnimateTweenUsingPositionArray FireButton;
    public AnimateTweenUsingPositionArray ZoomButton;
    public AnimateTweenUsingPositionArray Fire2;
    public AnimateTweenUsingPositionArray WarningDialogue;
    public AnimateTweenUsingPositionArray AttackDialogue;
    public AnimateTweenUsingPositionArray WarningFire;
    public AnimateTweenUsingPositionArray AttackFire;
    public GameObject Arrow1;
    public GameObject Arrow2;
    public GameObject ArrowZoom;
    public GameObject ArrowZoomOut;
    public GameObject ArrowFire;
    public GameObject btnAirstrike;
    public GameObject btnInVul;
    public GameObject btnMines;
    public GameObject btnHealthUp;
    public GameObject btnPowerUp;
    public GameObject ZoomDialogue;
    public GameObject ZoomInOutDialogue;
    public GameObject FireDialogue;
    public GameObject tutorial2Dialog;
    public GameObject ShootAgainDialogue;

	// Use this for initialization
	void Awake ()
    {
        // Starts inactive, so Update and the HUD subscriptions in OnEnable wait until it is
        // activated.
        gameObject.SetActive(false);
	}
    void Update() 
    {
        // The navigation step ends on the first left-button release after its dialog appears.
        if (CanCHeckFingerUp)
        {
            if (Input.GetMouseButtonUp(0))
            {
                CanCHeckFingerUp = false;
                navigationDialogue.SetActive(false);
                Invoke("showZoomDialogue", 1.5f);
            }
        }

        if (CanCheckZoom)
        {
            // The static flag is cleared as it is consumed, so one press advances this step only
            // once.
            if (Constants.ZoomPressed == true)
            {
                CanCheckZoom = false;
                // The zoom button moves back to position 1 as its dialog hides.
                ZoomButton.MoveToPostion(1, false, 0.0f);
                Constants.ZoomPressed = false;
                ZoomDialogue.SetActive(false);
                Invoke("ShowZoomInOutDialogue", 0.5f);
            }
        }
        if (CanCheckZoomController)
        {
            if (Constants.ZoomControllerPressed == true)
            {
                CanCheckZoomController = false;
                Constants.ZoomControllerPressed = false;
                ZoomInOutDialogue.SetActive(false);
                Invoke("ShowFireDialogue", 1.0f);
            }
        }
        if (CanCheckFire)
        {
            if (Constants.PlayerHasFired == true)
            {
                CanCheckFire = false;
                Constants.PlayerHasFired = false;
                FireDialogue.SetActive(false);
                Invoke("ShowFireAgainDialogue", 0.5f);
            }
        }
        // Both dive checks share CanCheckDive, so whichever attack flag is seen first ends the
        // wait and the second block skips; hud.OnPausePressed is passed to MoveToPostion as its
        // completion callback.
        if (CanCheckDive)
        {
            if (Constants.FlyingDragonAttackStart == true)
            {
                CanCheckDive = false;
                Constants.FlyingDragonAttackStart = false;

                AttackDialogue.MoveToPostion(0, false, 0.0f, hud.OnPausePressed);
            }
        }
        if (CanCheckDive)
        {
            if (Constants.FireDragonAttackStart == true)
            {
                CanCheckDive = false;
                Constants.FireDragonAttackStart = false;

                AttackFire.MoveToPostion(0, false, 0.0f, hud.OnPausePressed);
            }
        }
    }
    void OnEnable() 
    {
        // Handlers are removed in OnDisable so the static HUD events stop calling this tutorial
        // once it is disabled.
        HudScript.OnShieldPressed += OnAirStrikePressed;
        HudScript.OnRefillBtnPressed += OnRefillPressed;
    }
    void OnDisable()
    {
        HudScript.OnShieldPressed -= OnAirStrikePressed;
        HudScript.OnRefillBtnPressed -= OnRefillPressed;
    }

    void showTutorialTwo()
    {
        tutorial2Dialog.SetActive(true);
    }

    /// <summary>
    /// Re-enables the button colliders, resumes play and hides the overlay.
    /// </summary>
    void onTutorial2DialogPressed()
    {
        enableAllBtns();
        tutorial2Dialog.SetActive(false);
        hud.OnResumePressed();
        bg.SetActive(false);
    }

    void ShowWelcome()
    {
        bg.SetActive(true);
        welcomeDialog.MoveToPostion(0, false, 0.0f, PauseHud);
    }
    void ShowWelcome1()
    {
        bg.SetActive(true);
        WarningDialogue.MoveToPostion(0, false, 0.0f, hud.OnPausePressed);
    }
    void ShowWelcome2()
    {
        bg.SetActive(true);
        WarningFire.MoveToPostion(0, false, 0.0f, hud.OnPausePressed);
    }
    void PauseHud()
    {
        hud.OnPausePressed();
    }

    /// <summary>
    /// Resumes, slides the welcome dialog to position 1 and shows the movement dialog 2 seconds
    /// later.
    /// </summary>
    public void OnWelcomeContinuePressed()
    {
        hud.OnResumePressed();
        welcomeDialog.MoveToPostion(1, false, 0.0f);
        bg.SetActive(false);
        hud.onStoreClosed();
        disableAllBtns();

        // Invoke finds methods by name, so renaming any invoked method breaks the chain without a
        // compile error.
        Invoke("showMovementDialog", 2.0f);
    }

    public void showMovementDialog()
    {
        bg.SetActive(true);
        moveDialog.SetActive(true);
        hud.OnPausePressed();
    }

    public void OnTouchContinuePressed()
    {
        bg.SetActive(false);
        moveDialog.SetActive(false);
        // Unblocks player movement; the navigation dialog and the look-at-enemy step both follow 2
        // seconds later.
        player.controlScript.isMovementDisabled = false;
        hud.OnResumePressed();
        Invoke("showNavigationDialogue", 2.0f);
        Invoke("seeAtEnemy", 2.0f);
    }

    public void showNavigationDialogue()
    {
        navigationDialogue.SetActive(true);
        CanCHeckFingerUp = true;
        // Arrows bob 50 units left and back every 0.2 seconds without end.
        LeanTween.moveX(Arrow1, Arrow1.transform.position.x - 50.0f, 0.2f).setLoopPingPong();
        LeanTween.moveX(Arrow2, Arrow2.transform.position.x - 50.0f, 0.2f).setLoopPingPong();
    }

    public void showZoomDialogue()
    {
        // Arms the zoom poll in Update and brings the zoom button to position 0.
        CanCheckZoom = true;
        ZoomDialogue.SetActive(true);
        ZoomButton.MoveToPostion(0, false, 0.0f);
        LeanTween.moveX(ArrowZoom, ArrowZoom.transform.position.x - 30.0f, 0.5f).setLoopPingPong();
    }

    public void ShowZoomInOutDialogue()
    {
        // Arms the zoom-control poll; its arrow bobs 5 units vertically.
        CanCheckZoomController = true;
        ZoomInOutDialogue.SetActive(true);
        LeanTween.moveY(ArrowZoomOut, ArrowZoomOut.transform.position.y - 5.0f, 0.5f).setLoopPingPong();
    }

    public void ShowFireDialogue()
    {
        // Arms the fire poll and brings Fire2 to position 0.
        CanCheckFire = true;
        FireDialogue.SetActive(true);
        Fire2.MoveToPostion(0, false, 0.0f);
        LeanTween.moveX(ArrowFire, ArrowFire.transform.position.x - 30.0f, 0.5f).setLoopPingPong();
    }

    public void ShowFireAgainDialogue()
    {
        ShootAgainDialogue.SetActive(true);
        // Pauses after the first shot; onShootAgainPressed leaves the pause through hud.onPauseNo.
        hud.OnPausePressed();
    }

    public void onShootAgainPressed()
    {
        hud.onPauseNo();
        ShootAgainDialogue.SetActive(false);
    }
    /// <summary>
    /// Level 3 and level 5 handlers mirror each other: hide the overlay, arm CanCheckDive, resume
    /// through Methods.resumeGame, slide the warning away and record in PreferenceManager that it
    /// was shown.
    /// </summary>
    public void OnLevel3WarningPressed()
    {
        bg.SetActive(false);
        CanCheckDive = true;
        Methods.resumeGame();
        WarningDialogue.MoveToPostion(1, false, 0.0f);
        PreferenceManager.setLevel3TutorialShown();
    }
    /// <summary>
    /// Dismisses the attack dialog that Update brought in when the dive started.
    /// </summary>
    public void OnLevel3AttackPressed()
    {
        Methods.resumeGame();
        AttackDialogue.MoveToPostion(1, false, 0.0f);
    }

    public void OnLevel5WarningPressed()
    {
        bg.SetActive(false);
        CanCheckDive = true;
        Methods.resumeGame();
        WarningFire.MoveToPostion(1, false, 0.0f);
        PreferenceManager.setLevel5TutorialShown();
    }
    public void OnLevel5AttackPressed()
    {
        Methods.resumeGame();
        AttackFire.MoveToPostion(1, false, 0.0f);
    }

    void seeAtEnemy()
    {
        player.seeAtEnemy();
    }

    public void spawnEnemiesForTutorial()
    {
        // The airstrike step starts 5 seconds after this call.
        Invoke("useAirStrike", 5.0f);
    }

    public void useAirStrike()
    {
        bg.SetActive(true);
        hud.OnPausePressed();
        airstrikeDialog.SetActive(true);
    }

    public void OnAirstrikeContinuePressed()
    {
        
        // Turns on btnInVul's collider so it can be pressed.
        enableCollider(btnInVul, true);
        bg.SetActive(false);
        airstrikeDialog.SetActive(false);
        airstrikeArrow.SetActive(true);
        // setUseEstimatedTime keeps these tweens on real time; the HUD is still paused from
        // useAirStrike at this point.
        LeanTween.scale(btnInVul, new Vector3(1.2f, 1.2f, 1.2f), 0.2f).setLoopPingPong().setUseEstimatedTime(true);
        LeanTween.moveX(airstrikeArrow, 145.0f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
    }

    /// <summary>
    /// Reached through HudScript.OnShieldPressed; resumes play and schedules the refill step 8
    /// seconds later.
    /// </summary>
    public void OnAirStrikePressed()
    {
        hud.OnResumePressed();
        airstrikeArrow.SetActive(false);
        Invoke("showRefillDialog", 8.0f);
        enableCollider(btnInVul, false);
        // Cancelling the pulse alone would leave the button at its mid-tween size, so the scale is
        // reset too.
        btnInVul.transform.localScale = Vector3.one;
        LeanTween.cancel(btnInVul);
    }
    public void showRefillDialog()
    {
        bg.SetActive(true);
        hud.OnPausePressed();
        refillDialog.SetActive(true);
        enableCollider(btnPowerUp, true);
    }

    public void OnRefillContinuePressed()
    {
        // The refill step repeats the airstrike pattern with btnPowerUp and refillArrow.
        enableCollider(btnPowerUp, true);
        bg.SetActive(false);
        refillDialog.SetActive(false);
        refillArrow.SetActive(true);
        LeanTween.scale(btnPowerUp, new Vector3(1.2f, 1.2f, 1.2f), 0.2f).setLoopPingPong().setUseEstimatedTime(true);
        LeanTween.moveX(refillArrow, 225.0f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
    }

    /// <summary>
    /// Reached through HudScript.OnRefillBtnPressed; the instruction arrow follows 10 seconds
    /// later.
    /// </summary>
    public void OnRefillPressed()
    {
        LeanTween.cancel(btnPowerUp);
        btnPowerUp.transform.localScale = Vector3.one;
        enableCollider(btnPowerUp, false);
        hud.OnResumePressed();
        refillArrow.SetActive(false);
        Invoke("showInsctructionDialog", 10.0f);
    }
    public void showInsctructionDialog()
    {
        EnemySpawnManager spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
        instructionArrow.SetActive(true);
        LeanTween.moveX(instructionArrow, -100.0f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
        hud.OnPausePressed();
    }

    /// <summary>
    /// Resumes after the instruction; the completion dialog follows 3 seconds later.
    /// </summary>
    public void OnRojerThat()
    {
        hud.OnResumePressed();
        instructionArrow.SetActive(false);
        Invoke("showTutorialCompleteDialog", 3.0f);
    }
    public void showTutorialCompleteDialog()
    {
        bg.SetActive(true);
        // The tutorial is marked shown when the completion dialog appears, before the player
        // presses continue.
        PreferenceManager.setGameTutorialShown();
        hud.OnPausePressed();       
        tutorialCompleteDialog.SetActive(true);
    }

    public void onTutorialContinuePressed()
    {
        bg.SetActive(false);
        hud.OnResumePressed();
        tutorialCompleteDialog.SetActive(false);
        // Deactivating runs OnDisable, which removes the HUD event handlers.
        gameObject.SetActive(false);
        enableAllBtns();
    }
    void disableAllBtns()
    {

    }
    /// <summary>
    /// Restores colliders on the shield, health and power-up buttons; btnAirstrike and btnMines are
    /// not touched.
    /// </summary>
    public void enableAllBtns()
    {
        enableCollider(btnInVul, true);
        enableCollider(btnHealthUp, true);
        enableCollider(btnPowerUp, true);
    }
    void enableCollider(GameObject btn, bool isEnabled)
    {
        // Each button passed here needs a Collider component.
        btn.collider.enabled = isEnabled;
    }
}
