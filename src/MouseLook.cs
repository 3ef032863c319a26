using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

    public RotationAxes axes = RotationAxes.MouseXAndY;

    public float noZoomSensitivity;
    public float zoomSensitivity;
    private float currentSensitivity;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float smoothing = 3f;
    float rotationY = 0F;

    private bool isTouchOver = true;
    public Bullet bulletPrefab;
    private bool isDown;
    private bool SwitchMuzzle = true;
    public bool canFire = false;
    private bool HitYes = false;
    public GameObject Player;
    public Canon Gun;
    private float FIRE_RATE;
    private int mGrenadeLauncherReLoadingTime;
    private int mGrenadeLauncherTotalDelay;
    FingerGestures.SwipeDirection direction;
    float rotationX = 0F;
    float tempX, tempY;

    private Animator Left;
    private Animator Right;
    public GameObject[] GunsSection;
    public Animator[] GunsAnimators;
    private RaycastHit hit;
    private RaycastHit hit1;
    private RaycastHit hit2;
    private RaycastHit hit3;
    private RaycastHit hit4;

    public Transform bulletCastPoint;
    public Transform bulletCastPointLeft;
    public Transform bulletCastPointRight;
    public Transform bulletCastPointUp;
    public Transform bulletCastPointDown;
    private float mBulletDamage;

    private Vector2 pos = new Vector2(20, 40);
    private Vector2 size = new Vector2(96, 96);

    public GameObject Gun1MuzzleLeft;
    public GameObject Gun1MuzzleRight;
    public GameObject Gun2MuzzleLeft;
    public GameObject Gun2MuzzleRight;
    public GameObject Gun3MuzzleLeft;
    public GameObject Gun3MuzzleRight;
    public GameObject Gun4MuzzleLeft;
    public GameObject Gun4MuzzleRight;
    public GameObject Gun5MuzzleLeft;
    public GameObject Gun5MuzzleRight;
    public GameObject BloodSplat;

    float b2width = 80;
    float b2height = 40;

    public DragRecognizer drag;

    private Vector3 MuzzleScale;
    private Vector3 MuzzleScale1;
    private Vector3 MuzzleScale2;
    private Vector3 MuzzleScale3;
    private Vector3 MuzzleScale4;
    private Vector3 MuzzleScale5;

    public bool isEnabled = false;

    private int CurrentGun;

    public bool isMovementDisabled = false;
    public float minFOV = 10f;
    public float maxFOV = 45f;

    [Range(0f, 1f)]
    public float zoomLevel = 0.1f;

    public float defaultFOV = 60f;

    [Range(0f, 1f)]
    public float Stability = 0.5f;

    public float maxStabilityOffset = 5f;
    public bool isZoomSlider = false;

    public AudioSource[] gunSounds;
    private AudioSource cg1Sound;
    private AudioSource cg2Sound;
    public AudioSource shellSound;

    private HudScript hud;
    private float AirGunCapacity;
    private float AirGunReloadtime;
    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;
    private int Count;
    private float progress;
    private bool loading;
    public GameObject[] bullets;
    public LevelSwitchHandler LevelSwitcher;
    public GameObject Guns;
    public Texture FrontBlue, SideBlue, FrontGreen, SideGreen, FrontRed, SideRed, FrontViolet, SideViolet, FrontFire, SideFire;
    public GameObject MuzzleFront, MuzzleSide, MuzzleSide2;
    bool isPressed;
    public tk2dSprite[] FireButton;
    public GameObject reloadText;
    private Rect box2;
    private Vector3 GunPosition = new Vector3(0, 0, -0.96f);
    private bool waiting = true;
    private GameObject[] gos;
    private AudioSource emptyGunSound;

    public Transform[] firePoints;
    private int firePtIndex;
    private int fireMaterialId;

    public bool isZoomed = false;
    public float minStabilityOffset = 0f;

    public GameObject CameraParent;
    private bool isTweening;

    public ScopeZoomScript scopeSlider;
    public DragonsSceneBehaviour dragonsController;
    public GameObject beginScreen;
    public GameObject beginScreenCamera;
    public TextMesh beginScreenObjective;

    public AnimateTweenUsingPositionArray Fire1;
    public AnimateTweenUsingPositionArray Fire2;
    public AnimateTweenUsingPositionArray ZoomButton;

    public TextMesh gunCapacity;
    public TextMesh gunBullets;

    public SpecialGunAnimScript[] SGAnimation;
    public TextMesh d2txt;

    private int totalEnemyCount;

    public Transform shellTransform;

    public GameObject[] MuzzleFlash;
    private GameObject currentMuzzle;

    public GameObject[] fireEffectTransform;

    public GameObject killshotShell;
    public GameObject killshotParticle;

    public GameObject promoPanel;

    private int GunSelected;

    private bool fDown;
    private bool found;

    public GameObject killShotBullet;

    PoolingSystem poolingSystem;
    GameObject currentGunSound;

    void Start()
    {
        totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
        LevelSwitcher.setStartingPosition();

        if (LMC.currentLevelData != null)
        {
            beginScreenObjective.text = LMC.calculateKp(LMC.currentLevelData) + "";
            if (LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
                d2txt.text = "KILL POINTS. Don't let " + LMC.currentLevelData.PABEscapeCount + " units escape";
            else
                d2txt.text = "KILL POINTS. Don't let the cops kill you";
        }

        GunPosition = Guns.transform.localPosition;
        box2 = new Rect(Screen.width / 2 - b2width / 2, Screen.height / 2 - b2height / 2, b2width, b2height);
        Debug.Log("Gun Selected : " + PreferenceManager.getSelectedGun());
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();

        setGunsFiringRate();
        if (rigidbody)
            rigidbody.freezeRotation = true;

        Left = GunsAnimators[0];

        AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);

        for (int i = 0; i < 5; i++)
        {
            bullets[i].SetActive(false);
        }

        currentSensitivity = noZoomSensitivity;

        updateGun();
        gunCapacity.text = "/" + AirGunCapacity;
        gunBullets.text = AirGunCapacity + "";
    }

    void spawnFireEffect()
    {
    }

    void CalculateZoomMin(int Gun)
    {
        float defFov = 60f;
        float separationDistance = 30f;
        float zoomRange = PreferenceManager.getAirGunZoom(Gun);
        float percentageDivision = defFov * (zoomRange / 100.0f);
        minFOV = defFov - (percentageDivision + separationDistance);
        maxFOV = defFov - separationDistance;
    }

    void updateGun()
    {
        if (Constants.discountedWeaponInfo != null && Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo)
        {
            GunSelected = Constants.discountedWeaponInfo.id - 1;
            promoPanel.SetActive(true);
        }
        else
        {
            GunSelected = PreferenceManager.getSelectedGun() - 1;
            promoPanel.SetActive(false);
        }

        CurrentGun = GunSelected + 1;

        Invoke("loadGunSound", 1.0f);
        AirGunCapacity = PreferenceManager.getAirGunCapacity(GunSelected);
        AirGunReloadtime = 2f;
        fireMaterialId = GunSelected + 1;
        mBulletDamage = PreferenceManager.getAirGunDamage(GunSelected);
        maxStabilityOffset = 5f * (1 - (PreferenceManager.getAirGunStability(GunSelected) / 100f));
        CalculateZoomMin(GunSelected);

        for (int i = 0; i < 24; i++)
        {
            if (i == GunSelected)
            {
                GunsSection[i].SetActive(true);


                if (!isSpecialGun(i))
                    Left = GunsAnimators[i];

            }
            else
            {
                GunsSection[i].SetActive(false);
            }
        }

        if (MuzzleFlash[GunSelected] != null)
        {
            currentMuzzle = MuzzleFlash[GunSelected];
        }

        setGunsFiringRate();
    }

    IEnumerator animateMuzzle()
    {
        currentMuzzle.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        currentMuzzle.SetActive(false);
    }

    public void updateGunAndRate()
    {
    }

    void OnEnable() { canFire = true; drag.OnGesture += OnDrag; }

    void OnDisable() { drag.OnGesture -= OnDrag; }

    void ShakeZoom()
    {
        isTweening = true;
        LeanTween.rotateLocal(CameraParent, new Vector2(Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset + Stability, maxStabilityOffset - Stability), Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset, maxStabilityOffset)), 5f).setOnComplete(ShakeDone).setEase(LeanTweenType.easeInOutCubic);
    }
    void ShakeDone()
    {
        isTweening = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            onDown();
            fDown = true;
        }

        if (fDown && Input.GetKeyUp(KeyCode.Space))
        {
            onUp();
            fDown = false;
        }

        if (isZoomed)
        {
            camera.fieldOfView = (maxFOV - minFOV) * zoomLevel + minFOV;
        }

        if (isZoomed && !isTweening)
        {
            ShakeZoom();
        }
        else if (!isZoomed && isTweening)
        {
            LeanTween.cancel(CameraParent);
            isTweening = false;
        }

        if (isPressed)
        {
            if (Methods.isPaused())
                return;

            if (isMovementDisabled)
                return;

            OnTap();
        }

        if (Input.GetMouseButtonUp(0))
        {
        }
    }

    void ToggleZoom()
    {
        if (isZoomed)
        {
            LeanTween.moveLocalY(Guns, 0f, 0.01f);
            currentSensitivity = noZoomSensitivity;
            isZoomed = false;
            camera.fieldOfView = defaultFOV;

            hud.aim.SetActive(true);
            hud.zoomScope.SetActive(false);
        }
        else
        {
            LeanTween.moveLocalY(Guns, -40f, 0.1f);
            currentSensitivity = zoomSensitivity;
            isZoomed = true;
            Constants.ZoomPressed = true;

            camera.fieldOfView = (maxFOV - minFOV) * (1f - zoomLevel) + minFOV;

            hud.aim.SetActive(false);
            hud.zoomScope.SetActive(true);
        }
    }

    public void SlowThenStopGuns()
    {
    }

    public void onDown()
    {
        isPressed = true;

        if (isSpecialGun(GunSelected))
        {
            if (!loading)
            {
                specialGunAnimationPlay(GunSelected);
            }
        }
        else
        {
            if (Left.GetBool("FireUP"))
            {
                Left.SetBool("FireUP", false);
            }

            Left.SetBool("FireDown", true);

            PoolHandler.Instance.spawnShell(shellTransform.position);
        }

        FireButton[0].SetSprite(17);
        FireButton[1].SetSprite(17);
    }

    public void onUp()
    {
        if (isSpecialGun(GunSelected))
        {
            if (!loading)
            {
                specialGunAnimationStop(GunSelected);
            }
        }
        else
        {
            Left.SetBool("FireUP", true);
            Left.SetBool("FireDown", false);
        }


        FireButton[0].SetSprite(18);
        FireButton[1].SetSprite(18);
        isTouchOver = true;
        isPressed = false;
    }

    void specialGunAnimationPlay(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }
        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Fire);
    }
    void specialGunAnimationStop(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }
        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Stop);
    }
    void specialGunAnimationReload(int id)
    {
        int i = 0;
        switch (id)
        {
            case 8:
                i = 0;
                break;
            case 9:
                i = 1;
                break;
            case 10:
                i = 2;
                break;
            case 11:
                i = 3;
                break;
            case 20:
                i = 4;
                break;
            case 21:
                i = 5;
                break;
            case 22:
                i = 6;
                break;
            case 23:
                i = 7;
                break;
        }

        SGAnimation[i].playAnim(SpecialGunAnimScript.GunState.Reload);
    }

    void setGunsFiringRate()
    {
        float rate = getAirgunRate(CurrentGun);

        if (rate < 90)
            FIRE_RATE = (1f - (float)(rate * 0.01));
        else
            FIRE_RATE = 0.1f;
        FIRE_RATE = .2f;
    }

    IEnumerator enableFire()
    {
        yield return new WaitForSeconds(10.6f);
        canFire = true;
    }

    IEnumerator drawNow()
    {
        for (int i = 0; i < 5; i++)
            bullets[i].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        while (Count < 5)
        {
            bullets[Count++].gameObject.SetActive(false);
            if (Count == 5)
                yield return true;
            yield return new WaitForSeconds(AirGunReloadtime / 5);
        }
    }

    IEnumerator reloadEffectRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            reloadText.SetActive(!reloadText.activeSelf);
        }
    }

    IEnumerator reloadBullets()
    {
        Methods.playSound(shellSound);
        StartCoroutine("reloadEffectRoutine");
        loading = true;
        yield return new WaitForSeconds(AirGunReloadtime);
        Constants.Bullet_Fired = 0;
        loading = false;
        Count = 0;
        StopCoroutine("reloadEffectRoutine");
        reloadText.SetActive(false);
        Left.SetBool("Reload", false);
        Left.SetBool("IsReloaded", true);

        gunCapacity.text = "/" + AirGunCapacity;
        gunBullets.text = AirGunCapacity + "";
    }

    void playReloadSound()
    {
        if ((CurrentGun >= 0 && CurrentGun <= 3) || (CurrentGun >= 12 && CurrentGun <= 15))
        {
            Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
        }
        else if ((CurrentGun >= 4 && CurrentGun <= 7) || (CurrentGun >= 16 && CurrentGun <= 19))
        {
            Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
        }
        else if ((CurrentGun >= 8 && CurrentGun <= 11) || (CurrentGun >= 20 && CurrentGun <= 23))
        {
            Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
        }
    }

    public void OnTap()
    {
        if (AirGunCapacity > Constants.Bullet_Fired)
        {
            if (canFire)
            {
                isDown = true;
                canFire = false;
                Invoke("enableFireControl", FIRE_RATE);
                Constants.Bullet_Fired++;
                Constants.PlayerHasFired = true;

                if (currentMuzzle != null)
                {
                    StartCoroutine(animateMuzzle());
                }

                if (fireEffectTransform[GunSelected] != null)
                {
                    PoolHandler.Instance.spawnFireEffect(fireEffectTransform[GunSelected].transform.position, fireEffectTransform[GunSelected].transform.eulerAngles, GunSelected % 4);
                }

                Methods.playPoolSound(currentGunSound);

                gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired) + "";

                if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit))
                {
                    if (hit.collider.gameObject.name.Equals("Head"))
                    {
                        Constants.HeadShots++;
                        hud.ShowHeadShot();
                        EnemyScript tempEnemyScript = hit.transform.GetComponent<EnemyScript>();
                        if (tempEnemyScript.setDamage(30))
                        {
                            if (tempEnemyScript.isSoldier)
                                PlayKillShot(hit);
                        }
                        else
                        {
                            animateBloodSplat(hit.point, tempEnemyScript.isSoldier);
                        }

                    }
                    if (hit.transform.tag.Equals("enemy"))
                    {
                        EnemyScript tempEnemyScript = hit.transform.GetComponent<EnemyScript>();
                        if (tempEnemyScript.setDamage(mBulletDamage))
                        {
                            if (tempEnemyScript.isSoldier)
                                PlayKillShot(hit);
                        }
                        else
                        {
                            animateBloodSplat(hit.point, tempEnemyScript.isSoldier);
                        }
                    }
                }
            }
        }
        else
        {
            if (!loading)
            {
                StartCoroutine(drawNow());
                StartCoroutine("reloadBullets");
                playReloadSound();
                if (isZoomed && Constants.Selected_Level != 1)
                    ToggleZoom();
                if (isSpecialGun(GunSelected))
                {
                    specialGunAnimationReload(GunSelected);
                }
                else
                {
                    Left.SetBool("Reload", true);
                    if (Left.GetBool("IsReloaded"))
                    {
                        Left.SetBool("IsReloaded", false);
                    }
                }
            }
        }
    }
    public void showGuns()
    {
        Guns.SetActive(true);
    }

    private void animateBloodSplat(Vector3 pos, bool isSoldier)
    {
        if (isSoldier)
            PoolHandler.Instance.showSplat(pos);
    }
    IEnumerator disableBloodSplat()
    {
        yield return new WaitForSeconds(0.2f);
        BloodSplat.SetActive(false);
    }

    IEnumerator StopBarrel()
    {
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator SlowBarrel()
    {
        yield return new WaitForSeconds(0.2f);
    }

    void OnDrag(DragGesture gesture)
    {
        if (Methods.isPaused())
            return;

        if (isMovementDisabled)
            return;

        isTouchOver = false;
        if (axes == RotationAxes.MouseXAndY)
        {
            if (isZoomSlider)
            {
                tempY = gesture.DeltaMove.y * (Time.deltaTime * scopeSlider.rotTol);
                float tempEulerAngle = scopeSlider.transform.localRotation.eulerAngles.z + tempY;
                tempEulerAngle = Mathf.Clamp(tempEulerAngle, scopeSlider.lowZRot, scopeSlider.topZRot);
                scopeSlider.transform.localRotation = Quaternion.Euler(0, 0, tempEulerAngle);
                scopeSlider.UpdateZoomLevel();
            }
            else
            {
                tempX = gesture.DeltaMove.x * (Time.deltaTime * currentSensitivity);
                tempY = gesture.DeltaMove.y * (Time.deltaTime * currentSensitivity);

                rotationX += tempX;
                rotationY += tempY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                Vector3 rotate = new Vector3(-rotationY, rotationX, 0);
                transform.localEulerAngles = rotate;
            }
        }
    }
    public void disableFireControl()
    {
        canFire = false;
    }
    public void enableFireControl()
    {
        canFire = true;
    }

    public int getAirgunRate(int id)
    {
        if (id == 1)
        {
            return PreferenceManager.getAirGunRate1();
        }
        else if (id == 2)
            return PreferenceManager.getAirGunRate2();
        else if (id == 3)
            return PreferenceManager.getAirGunRate3();
        else if (id == 4)
            return PreferenceManager.getAirGunRate4();

        return -1;
    }

    public void resetRotations()
    {
        rotationX = rotationY = 0;
    }

    public void setSound(int selectedGun)
    {
        selectedGun--;
        cg1Sound = gunSounds[selectedGun * 2];
        cg2Sound = gunSounds[(selectedGun * 2) + 1];
    }

    public void PlayKillShot(RaycastHit hit)
    {
        if (LMC.g_enemyUnitsRemaining < 1)
        {
            if (isZoomed)
            {
                ToggleZoom();
            }
            hud.gameItems.SetActive(false);
            hud.hudItems.SetActive(false);
            StartCoroutine(killShot(hit));

            hud.hudItems.SetActive(false);
        }
    }

    IEnumerator killShot(RaycastHit hit)
    {
        Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
        Vector3 origPos = killShotBullet.transform.position;
        killShotBullet.SetActive(true);

        Time.timeScale = 0.01f;

        LeanTween.move(killShotBullet, pos, 0.08f).setOnComplete(killShotAnimFinish);

        while (Vector3.Distance(killShotBullet.transform.position, pos) > 3f)
            yield return null;

        PoolHandler.Instance.showSplat(pos);

        killshotShell.gameObject.renderer.enabled = false;
        killshotParticle.gameObject.SetActive(false);

        Time.timeScale = 1f;
    }

    void killShotAnimFinish()
    {
        waiting = false;
    }

    public void OnBeginPressed()
    {
        Constants.BeginPressed = false;
        Constants.BeginPressed = true;
        LevelSwitcher.startMovement();

        isMovementDisabled = false;

        if (PreferenceManager.getStoreTutorialShown() && Constants.Selected_Level == 1)     // Game level 1 tutorial
        {

        }

        if (!PreferenceManager.getStoreTutorialShown()
            || !PreferenceManager.getLevel5TutorialShowin()
            || !PreferenceManager.getLevel3TutorialShowin())
        { hud.TutorialPanel.SetActive(true); }
        else
        { hud.TutorialPanel.SetActive(false); }

        beginScreen.SetActive(false);
        hud.updateHUD();
    }
    public bool isSpecialGun(int gunId)
    {
        return gunId == 8 || gunId == 9 || gunId == 10 || gunId == 11 || gunId == 20 || gunId == 21 || gunId == 22 || gunId == 23;
    }

    private void loadGunSound()
    {
        poolingSystem = PoolingSystem.Instance;
        currentGunSound = poolingSystem.InstantiateAPS("Gun" + CurrentGun);
    }
}
