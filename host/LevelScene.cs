using UnityEngine;

public static partial class Scenes
{
    // Mission n: the player tanks at the origin facing +z, enemies ahead; mission 1 is the tutorial.
    static void Level(int n)
    {
        Sounds();
        Kit.Fill(Kit.Add<Tank3DSoundManager>("SoundManager"));
        Box(Kit.Make("Ground"), new Vector3(1000, 1, 1000), -0.5f);
        // Walls round the arena, at turret height: an aim ray turned away from the enemies ends on one.
        foreach (var (x, z) in new[] { (0, 200), (0, -200), (200, 0), (-200, 0) })
            Box(Kit.Make("Wall").At(x, 0, z), new Vector3(x == 0 ? 400 : 1, 10, z == 0 ? 400 : 1), 5);
        Kit.Make("Main Camera", Kit.Add<SmoothFollow>("CameraRig"), "MainCamera", typeof(Camera), typeof(CameraEffects));

        var hudCam = Kit.Make("HUDCamera", null, null, typeof(Camera), typeof(tk2dCamera), typeof(tempEvent)).transform;
        var reload = Kit.Add<UISprite>("ReloadBar", hudCam);
        Kit.Set(hudCam.GetComponent<tempEvent>(), "reloadBar", reload);
        foreach (var b in new[] { "fireBTN", "ZoomButton", "ResetButton" }) Kit.Set(Kit.Add<tempEvent>(b, hudCam), "reloadBar", reload);
        foreach (var b in new[] { "incD", "decD", "incH", "decH" }) Kit.Add<TempCamEventList>(b, hudCam);
        var labels = Kit.Fill(Kit.Add<tmpCamControl>("CamLabels", hudCam));
        Kit.AddTo(labels.heightLabel, typeof(UILabel));
        Kit.AddTo(labels.distanceLabel, typeof(UILabel));
        var stick = Kit.Add<CNJoystick>("SingleJoystick", hudCam);
        var sticks = Kit.Make("DoubleJoystick", hudCam);
        var move = Kit.Add<CNJoystick>("MoveStick", sticks.transform);
        var aim = Kit.Add<CNJoystick>("TurretStick", sticks.transform);

        var hud = Kit.Add<HudScript>("Hud", hudCam, "Hud");
        hud.hudCamera = hudCam.GetComponent<tk2dCamera>();
        hud.PauseButton = Kit.Make("PauseButton", hudCam).transform;
        Kit.Fill(hud, 2, null, "player", "airstrike", "mine", "store", "levelFailComplete");
        foreach (var o in new[] { hud.pausePanel, hud.promoPanel, hud.promoPanel2, hud.headShot, hud.wingShot, hud.distaceShot }) o.SetActive(false);
        // The power-up buttons act on a plain player (shield, health) and an airstrike and mines kept off until used.
        hud.player = Kit.Add<PlayerScript>("Player", hudCam);
        hud.player.hud = hud;
        hud.player.shield = Kit.Make("Shield", hud.player).Off();
        hud.airstrike = Kit.Add<AirStrikeScript>("Airstrike");
        hud.mine = Kit.Add<PowerMineScript>("Mines");
        hud.airstrike.gameObject.SetActive(false);
        hud.mine.gameObject.SetActive(false);
        var result = Kit.Add<LevelWinFail>("LevelWinFail", hudCam);
        hud.levelFailComplete = result.gameObject;
        result.HudItems = hud.hudItems;
        result.GameItems = hud.gameItems;
        Kit.Fill(result, 2, null, "ControlScript");
        foreach (var o in new[] { result.WinTitle, result.MenuButton, result.errorScreen.gameObject, result.gameObject }) o.SetActive(false);
        Kit.Set(Kit.Add<Tank3DLevelController>("LevelController"), "hudscript", hud);

        var loader = Kit.Add<PlayerAttributesLoader>("PlayerAttributesLoader");
        loader.SingleJoystick = stick.gameObject;
        loader.DoubleJoystick = sticks;
        var marker = Kit.Make("AimMarker", hud.hudItems); // hidden with the HUD items, back on resume
        loader.tanks = Each(4, i => PlayerTank(loader, stick, move, aim, marker));
        var toggle = Kit.Add<TmpJoyControl>("JoystickButton", hudCam);
        bool promo = Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null; // the loader's choice
        toggle.tank = loader.tanks[Mathf.Clamp((promo ? Constants.discountedWeaponInfo.id : PreferenceManager.getSelectedGun()) - 1, 0, 3)];
        toggle.SingleJoystick = loader.SingleJoystick;
        toggle.DoubleJoystick = sticks;

        if (n == 1)
        {
            Tutorial(hud, hudCam);
            return;
        }
        int count = Mathf.Min(1 + n / 4, 4);
        for (int i = 0; i < count; i++) Enemy("EnemyTank" + (i + 1), "EnemyTank", (i - (count - 1) / 2f) * 8, 40);
        Sam(100);
    }

    static GameObject PlayerTank(Component parent, CNJoystick stick, CNJoystick move, CNJoystick turn, GameObject aim)
    {
        var go = Kit.Make("PlayerTank", parent, "PlayerTank", typeof(Rigidbody), typeof(HealthController), typeof(TankParticleEffectsController));
        Box(go, new Vector3(3, 2, 6), 1);
        Kit.Fill(go.GetComponent<TankParticleEffectsController>());
        var turret = Kit.Make("TankTurret", go, null, typeof(RocketController), typeof(TurretAimScript)).At(0, 2.5f, 0);
        turret.GetComponent<TurretAimScript>().AimSprite = aim;
        Kit.Make("CameraRotation", turret, null, typeof(CameraRotation)).At(0, 2, -6);
        var tank = go.AddComponent<TankController>();
        tank.TankTurret = turret;
        tank.rocketController = turret.GetComponent<RocketController>();
        Kit.Fill(tank, 3, null, "leftChain", "rightChain");
        var single = go.AddComponent<SingleJoyStickController>();
        single.joystick = stick;
        single.Tank = tank;
        single.TankBody = go;
        var both = go.AddComponent<DoubleJoyStickController>();
        both.moveJoystick = move;
        both.turretJoystick = turn;
        both.Tank = tank;
        go.AddComponent<KeyBoardController>().Tank = tank;
        return go.Off();
    }

    static GameObject Enemy(string name, string tag, float x, float z)
    {
        var go = Kit.Make(name, null, tag, typeof(HealthController), typeof(TankParticleEffectsController)).At(x, 0, z);
        Box(go, new Vector3(3, 3, 6), 1.5f);
        Kit.Fill(go.GetComponent<TankParticleEffectsController>());
        go.GetComponent<HealthController>().health = 100;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, float y = 0, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, y, 0);
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // A SAM site: its body and the zone that arms the two cannons, which take turns.
    static void Sam(float z)
    {
        var sam = Kit.Make("SAM", null, "SAM", typeof(HealthController), typeof(Tank3DSAMController)).At(0, 0, z);
        Box(sam, new Vector3(4, 4, 4), 2);
        Box(sam, new Vector3(60, 10, 60), 0, true);
        var rocket = Kit.Make("Rocket", null, null, typeof(Rigidbody), typeof(RocketScript));
        Box(rocket, Vector3.one, 0, true);
        var fire = Kit.Make("FireEffect", null, null, typeof(ParticleSystem), typeof(DestroyScript));
        Host.Prefab(rocket);
        Host.Prefab(fire);
        for (int i = 0; i < 2; i++)
        {
            var c = Kit.Add<Tank3DSAMCannon>("Cannon" + (i + 1), sam);
            c.gameObject.At(i * 8 - 4, 1, 0);
            c.BulletPrefab = rocket;
            c.FireEffect = fire;
            c.ShootHeight = 20;
            c.TimeBetweenFire = 2;
            c.LaunchSpeed = 20;
            c.StrikeSpeed = 30;
            c.Barrel = Kit.Make("Barrel", c);
            c.WarningDisc = Kit.Make("WarningDisc", c, null, typeof(Renderer), typeof(BlinkScript)).Off().transform;
            c.WarningDisc.GetComponent<BlinkScript>().BlinkTime = 0.2f;
            c.enabled = false;
        }
    }

    // Mission 1's tutorial (its encounters and arrows go off with it); once it has been played the three tanks are plain enemies.
    static void Tutorial(HudScript hud, Transform hudCam)
    {
        bool done = Tank3DMenuTutorialManager.IsPrePlayTutorialDone();
        var tut = Kit.Add<Tank3DGamePlayTutorial>("GameplayTutorial");
        tut.ButtonFire = hudCam.FindChild("fireBTN");
        tut.ButtonZoom = hudCam.FindChild("ZoomButton");
        tut.ButtonPause = hud.PauseButton;
        string tag = done ? "EnemyTank" : null;
        tut.Tank1 = Enemy("Tank1", tag, 0, 30).transform;
        tut.Tank2 = Enemy("Tank2", tag, 0, 90).transform;
        tut.Tank3 = Enemy("Tank3", tag, 15, 40).transform;
        if (!done) tut.Tank3.gameObject.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            var e = Kit.Add<Tank3DEncounter>("TankEncounter" + i, tut);
            e.Id = i;
            Box(e.gameObject.At(0, 0, 10 + 20 * i), new Vector3(20, 6, 4), 0, true);
            e.gameObject.SetActive(i == 0);
            Kit.Set(tut, "TankEncounter" + i, e.transform);
        }
        var arrows = Kit.Add<Tank3DAnimator>("ArrowTrail", tut);
        arrows.ArrowsPerSecond = 4;
        arrows.Arrows = Each(8, i => Kit.Make("Arrow" + i, arrows).At(0, 0, 5 * i).transform);
        tut.ArrowAnimator = arrows.transform;
        tut.TurretMonitor = Kit.Add<Tank3DTurretRotationMonitor>("TurretMonitor");
        tut.TurretMonitor.gameObject.SetActive(false);
        tut.TutorialText = Kit.Add<TextMesh>("TutorialText", hud.TutorialPanel.transform);
        tut.FireButton = Kit.Make("FirePointer", hudCam).transform;
        tut.ZoomButton = Kit.Make("ZoomPointer", hudCam).transform;
        Kit.Fill(tut, 1, hudCam);
        foreach (var o in new[] { tut.Left, tut.Right, tut.ZoomArrow }) o.gameObject.SetActive(false);
        var pointer = tut.ZoomButton.gameObject.AddComponent<Tank3DTutorialPointerAnimation>();
        pointer.IsTranslationAnimation = true;
        pointer.TranslationVector = new Vector3(0, 20, 0);
    }
}
