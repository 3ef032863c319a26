using System.Linq;
using UnityEngine;

// The shooter's level, which no menu path loads ("load Shooter<n>", or tests inside Host.Build): the player with the
// sniper look on its camera, the HUD and its power-ups, the tutorial, a turret and an NPC, the spawner with its two spawn
// layouts, the result screens.
public static partial class Scenes
{
    public class Shooter
    {
        public PlayerScript Player;
        public MouseLook Look;
        public HudScript Hud;
        public EnemySpawnManager Spawner;
        public LevelSwitchHandler Switcher;
        public LevelCompleteFailScript Result;
        public LevelSelection Selection;
    }

    // Start position p of a mission type: SAD (100p, 0, 0), PAB (100p, 0, -100), facing +z. Enemies spawn ahead:
    // soldiers at z+20 (PAB: walking x-10 → x+10), vehicles at (x+10, z+40), copters at (x-10, z+40) (PAB: to the other side).
    public static Shooter BuildShooter(LevelData data, int mission = 1)
    {
        LMC.currentLevelData = data;
        Constants.Selected_Level = mission;
        SwitchScreenScript.Target = "Shooter" + mission;
        // What the game's first start (LoadingScene) leaves for every level.
        if (GameObject.FindGameObjectWithTag("UpsightManager") == null) Object.DontDestroyOnLoad(Kit.Make("UpsightManager", null, "UpsightManager", typeof(UpsightAdmanager)));
        if (AdManager.interstitial == null) AdManager.RequestAdMobInterstitial();
        Sounds();
        var s = new Shooter();
        var prefabs = Kit.Make("Prefabs");
        Kit.Fill(Kit.Add<PoolHandler>("PoolHandler"), 4, prefabs.transform);
        Kit.Add<PoolingSystem>("PoolingSystem").prefabs = Each(4, i => Kit.Make("Gun" + (i + 1), prefabs, null, typeof(AudioSource)));

        s.Player = Kit.Add<PlayerScript>("Player");
        s.Look = Kit.Add<MouseLook>("SniperCamera", s.Player, "MainCamera");
        Kit.AddTo(s.Look.gameObject, typeof(Camera));
        s.Hud = Kit.Add<HudScript>("Hud", null, "Hud");
        s.Switcher = Kit.Add<LevelSwitchHandler>("LevelSwitchHandler");
        s.Spawner = Kit.Add<EnemySpawnManager>("SpawnManager", null, "SpawnManager");
        s.Result = Kit.Add<LevelCompleteFailScript>("LevelCompleteFail", s.Hud);
        s.Selection = Kit.Add<LevelSelection>("LevelSelection", s.Result);

        s.Player.controlScript = s.Look;
        s.Player.hud = s.Hud;
        Kit.Fill(s.Player).shield.SetActive(false);

        var look = s.Look;
        look.noZoomSensitivity = look.zoomSensitivity = 10;
        look.LevelSwitcher = s.Switcher;
        look.Player = s.Player.gameObject;
        look.bulletPrefab = Kit.Add<Bullet>("Bullet", prefabs);
        look.bulletPrefab.explosionPrefab = Kit.Make("Explosion", prefabs, null, typeof(DestroyScript));
        look.scopeSlider = Kit.Add<ScopeZoomScript>("ScopeSlider", look);
        look.scopeSlider.mouseLook = look;
        Kit.Fill(look, 24).gameObject.At(0, 1.5f, 0);
        Kit.AddTo(look.killshotShell, typeof(Renderer));
        look.killShotBullet.SetActive(false);
        // The begin screen's button starts the level; for a new player it then starts the tutorial (below).
        var begin = Kit.Make("Begin", look.beginScreen, null, typeof(BoxCollider));
        Kit.Set(begin.AddComponent<NGUIButtonOnClickFire>(), "target", look.gameObject, "message", "OnBeginPressed");

        s.Hud.player = s.Player;
        s.Hud.levelFailComplete = s.Result.gameObject;
        s.Hud.airstrike = Kit.Add<AirStrikeScript>("AirStrike");
        s.Hud.airstrike.gameObject.SetActive(false);
        s.Hud.mine = Kit.Add<PowerMineScript>("Mines");
        Each(2, i => Kit.Make("Mine" + i, s.Hud.mine).At(0, 0, 20 + 20 * i).Off());
        s.Hud.mine.gameObject.SetActive(false);
        Kit.Fill(s.Hud, 2, null, "store");
        Kit.AddTo(s.Hud.hudCamera.gameObject, typeof(Camera));
        foreach (var o in new[] { s.Hud.pausePanel, s.Hud.promoPanel, s.Hud.promoPanel2, s.Hud.headShot, s.Hud.wingShot, s.Hud.distaceShot, s.Hud.zoomScope, s.Hud.TutorialPanel }) o.SetActive(false);
        // A player who hasn't finished the tutorial finds it on the tutorial panel, which starts active so the tutorial's
        // Awake hides it until MouseLook.OnBeginPressed shows it. Its dialogs and arrows start hidden and show their names;
        // the power-up buttons it watches are the HUD's, with colliders.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            s.Hud.TutorialPanel.SetActive(true);
            var tut = s.Hud.TutorialPanel.AddComponent<TutorialScript>();
            tut.player = s.Player;
            tut.hud = s.Hud;
            Kit.Set(begin.AddComponent<NGUIButtonOnClickFire>(), "target", s.Hud.TutorialPanel, "message", "ShowWelcome");
            Kit.Fill(tut, 2);
            foreach (var f in typeof(TutorialScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                var o = (GameObject)f.GetValue(tut);
                if (f.Name.StartsWith("btn")) Kit.AddTo(o, typeof(BoxCollider)).transform.parent = s.Hud.transform;
                else ((TextMesh)Kit.AddTo(o.Off(), typeof(TextMesh))).text = f.Name;
            }
        }

        // Beside the player, on ground whose top is at 0: a turret that turns to the mouse point and fires the sniper's
        // pooled bullets on a click, and an NPC sent to the clicked point.
        Kit.Make("Ground", null, null, typeof(BoxCollider)).At(100, -0.5f, -50).transform.localScale = new Vector3(400, 1, 400);
        var turret = Kit.Add<Turret>("Turret", s.Player);
        turret.gameObject.At(2, 0.5f, 0);
        turret.gun = Kit.Make("Barrel", turret).At(0, 0, 1).transform;
        turret.bulletPrefab = look.bulletPrefab;
        Kit.Make("NPC", s.Player, null, typeof(MyNPCScript), typeof(NavMeshAgent)).At(-2, 0, 0);

        s.Switcher.player = s.Player;
        s.Switcher.hud = s.Hud;
        s.Switcher.levelSpawnManager = s.Spawner;
        s.Switcher.lvlData = data;
        s.Switcher.SADstartingPos = Each(2, p => Kit.Make("SADStart" + p, s.Switcher).At(100 * p, 0, 0).transform);
        s.Switcher.PABstartingPos = Each(2, p => Kit.Make("PABStart" + p, s.Switcher).At(100 * p, 0, -100).transform);

        var sp = s.Spawner;
        sp.player = s.Player;
        sp.hud = s.Hud;
        sp.levelCompleteOrBossShowDelay = 1;
        sp.simpleSoldierPrefab = Enemy<EnemySoldierScript>(prefabs);
        sp.commandoPrefab = Enemy<EnemyCommandoScript>(prefabs);
        sp.humVPrefab = Enemy<EnemyHUMVScript>(prefabs);
        sp.tankPrefab = Enemy<EnemyTankScript>(prefabs);
        sp.helicopterPrefab = Enemy<EnemyCopterScript>(prefabs);
        sp.SADlevelPositionData = Each(2, p => Layout(sp, "SAD" + p, 100 * p, 0, false));
        sp.PABlevelPositionData = Each(2, p => Layout(sp, "PAB" + p, 100 * p, -100, true));

        var r = s.Result;
        r.hud = s.Hud;
        r.player = s.Player;
        r.LevelSelectionPanel = s.Selection.gameObject;
        Kit.Fill(r, 6);
        r.rateUs.gameObject.SetActive(false);
        s.Selection.LevelScript = r;
        s.Selection.tweenTime = 0.3f;
        s.Selection.levels = Each(12, i =>
        {
            var b = Kit.Make("Level" + (i + 1), s.Selection, null, typeof(BoxCollider), typeof(tk2dSprite));
            Kit.Add<TextMesh>("Number", b);
            return b;
        });
        s.Selection.gameObject.SetActive(false);
        r.gameObject.SetActive(false);
        Host.Prefab(prefabs);
        return s;
    }

    // An enemy kind: tagged "enemy", a body box with a Rigidbody and a "Head" box above it (head shots).
    static T Enemy<T>(GameObject prefabs) where T : EnemyScript
    {
        var e = Kit.Add<T>(typeof(T).Name, prefabs, "enemy");
        e.gameObject.AddComponent<Rigidbody>();
        e.gameObject.AddComponent<AudioSource>();
        e.animScript = e.gameObject.AddComponent<EnemyAnimScript>();
        Box(e.gameObject, new Vector3(1, 1, 1), 0.5f);
        Box(Kit.Make("Head", e).At(0, 1.5f, 0), new Vector3(0.6f, 0.6f, 0.6f));
        return e;
    }

    // The spawn points of one layout: SAD points directly under the parents, PAB pairs Start/s0 → Exit/e0.
    static LevelPositionData Layout(Component parent, string name, float x, float z, bool pab)
    {
        var l = Kit.Add<LevelPositionData>(name, parent);
        l.SoldierSpawnPointParent = Points("Soldiers", l, x, z + 20, pab);
        l.TankSpawnPointParent = Points("Tanks", l, x + 10, z + 40, pab);
        l.CopterSpawnPointParent = Points("Copters", l, x - 10, z + 40, pab);
        return l;
    }

    static GameObject Points(string name, Component parent, float x, float z, bool pab)
    {
        var p = Kit.Make(name, parent);
        if (!pab) Kit.Make("Point", p).At(x, 0, z);
        else
        {
            Kit.Make("s0", Kit.Make("Start", p)).At(x - 10, 0, z);
            Kit.Make("e0", Kit.Make("Exit", p)).At(x + 10, 0, z);
        }
        return p;
    }
}
