using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterExtraTests : GameTest
{
    Turret turret;
    NavMeshAgent agent;
    EnemyScript enemy;

    // A camera 20 up looking down, a turret and an NPC 1 up on a ground whose top is at 0, an enemy 10 to the turret's right (holding fire).
    void TurretScene()
    {
        Host.Build(() =>
        {
            Kit.Make("Main Camera", null, "MainCamera", typeof(Camera)).At(0, 20, 0).transform.eulerAngles = new Vector3(90, 0, 0);
            Kit.Make("Ground", null, null, typeof(BoxCollider)).At(0, -0.5f, 0).transform.localScale = new Vector3(100, 1, 100);
            turret = Kit.Add<Turret>("Turret");
            turret.gameObject.At(0, 1, 0);
            turret.gun = Kit.Make("gun", turret).At(0, 0, 1).transform;
            turret.bulletPrefab = Kit.Add<Bullet>("Bullet");
            turret.bulletPrefab.explosionPrefab = Host.Prefab(Kit.Make("Explosion"));
            Host.Prefab(turret.bulletPrefab.gameObject);
            agent = Kit.Make("NPC", null, null, typeof(MyNPCScript), typeof(NavMeshAgent)).At(0, 1, -5).GetComponent<NavMeshAgent>();
            Kit.Add<PlayerScript>("Player").gameObject.At(0, 1, -30);
            enemy = Kit.Make("Enemy", null, "enemy", typeof(BoxCollider), typeof(EnemySoldierScript)).At(10, 1, 0).GetComponent<EnemyScript>();
            enemy.transform.localScale = new Vector3(2, 2, 2);
            enemy.fireInterval = 100;
        });
        ((EnemySoldierScript)enemy).onSoldierSpawnSAD(new SADLevelManager.EnemyData { unit = LMC.ENEMY_UNIT.Soldier, health = 10, damage = 1 });
        Host.Step();
    }

    // Screen point over the world point (x, y, z) seen by the camera above.
    static void Mouse(float x, float y, float z)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));
    }

    static void Click(float seconds = 0.04f)
    {
        Input.SetMouseButton(0, true);
        Host.Step();
        Input.SetMouseButton(0, false);
        Host.Run(seconds);
    }

    static GameObject[] Live(string name) => Host.Objects.Where(o => o.name.StartsWith(name) && o.activeInHierarchy).ToArray();

    [Fact]
    public void J28_TurretAndNPC()
    {
        TurretScene();
        Mouse(10, 1, 0);
        Host.Run(1);
        Assert.Equal(90, turret.transform.eulerAngles.y, 1);
        Click(0.5f);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(1, Constants.kill_count_soldier);
        var boom = Assert.Single(Live("Explosion"));
        Assert.InRange(boom.transform.position.x, 8.5f, 9.5f);
        Assert.Empty(Live("Bullet"));

        Mouse(3, 0, 4);
        Click();
        Assert.True(Vector3.Distance(new Vector3(3, 0, 4), agent.destination) < 0.01f);
        Assert.Empty(Host.Errors);
    }

    Scenes.Shooter s;
    TutorialScript t;

    // The shooter level with the tutorial on the HUD's tutorial panel, its dialogs hidden; the panel starts active
    // so the tutorial's Awake hides it, and it is shown as MouseLook.OnBeginPressed shows it to a new player.
    void Tutorial()
    {
        Host.Build(() =>
        {
            s = Scenes.BuildShooter(LevelDataLoader.Instance.getLevelData(1, 0));
            s.Hud.TutorialPanel.SetActive(true);
            t = (TutorialScript)Kit.AddTo(s.Hud.TutorialPanel, typeof(TutorialScript));
            t.player = s.Player;
            t.hud = s.Hud;
            Kit.Fill(t, 2);
            foreach (var f in typeof(TutorialScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                if (f.Name.StartsWith("btn")) Kit.AddTo((GameObject)f.GetValue(t), typeof(BoxCollider));
                else ((GameObject)f.GetValue(t)).SetActive(false);
        });
        Host.Step();
        s.Hud.TutorialPanel.SetActive(true);
    }

    void Send(string message, float seconds = 0.1f)
    {
        t.SendMessage(message);
        Wait(seconds);
    }

    static void Wait(float seconds) => Host.Run(seconds, 0.1f);

    static void Hud(string message) => Object.FindObjectOfType<HudScript>().SendMessage(message);

    static bool Paused => Time.timeScale == 0;

    [Fact]
    public void J27_ShooterTutorial()
    {
        Tutorial();
        Constants.setPlayerCoins(1);
        Send("ShowWelcome", 1);
        Assert.True(Paused);
        Send("OnWelcomeContinuePressed", 2.1f);
        Assert.True(t.moveDialog.activeSelf && Paused);
        Send("OnTouchContinuePressed", 5);
        Assert.True(t.navigationDialogue.activeSelf && !Paused);
        Click(1.6f);
        Assert.False(t.navigationDialogue.activeSelf);
        Assert.True(t.ZoomDialogue.activeSelf);
        Wait(3);
        Assert.True(t.ZoomDialogue.activeSelf);

        s.Look.SendMessage("ToggleZoom");
        Host.Run(0.6f);
        Assert.True(t.ZoomInOutDialogue.activeSelf && !t.ZoomDialogue.activeSelf);
        s.Look.isZoomSlider = true;
        FingerGestures.Drag(new Vector2(0, 50));
        Host.Run(1.1f);
        Assert.True(t.FireDialogue.activeSelf && !t.ZoomInOutDialogue.activeSelf);
        Assert.True(s.Look.zoomLevel > 0.1f);
        Input.SetKey(KeyCode.Space, true);
        Host.Step();
        Input.SetKey(KeyCode.Space, false);
        Host.Run(0.6f);
        Assert.Equal(1, Constants.Bullet_Fired);
        Assert.True(t.ShootAgainDialogue.activeSelf && !t.FireDialogue.activeSelf && Paused);
        Send("onShootAgainPressed");
        Assert.False(t.ShootAgainDialogue.activeSelf || Paused);

        Send("spawnEnemiesForTutorial", 5.1f);
        Assert.True(t.airstrikeDialog.activeSelf && Paused);
        Send("OnAirstrikeContinuePressed");
        Assert.True(t.airstrikeArrow.activeSelf && !t.airstrikeDialog.activeSelf);
        Hud("OnInvulPressed");
        Wait(8.1f);
        Assert.True(s.Player.isShieldOn && !t.airstrikeArrow.activeSelf);
        Assert.True(t.refillDialog.activeSelf && Paused);
        Send("OnRefillContinuePressed");
        Hud("OnPowerUpBtnPressed");
        Wait(10.1f);
        Assert.Equal(0, Constants.getPlayerCoins());
        Assert.True(t.instructionArrow.activeSelf && Paused);
        Send("OnRojerThat", 3.1f);
        Assert.True(t.tutorialCompleteDialog.activeSelf && Paused);
        Assert.True(PreferenceManager.getGameTutorialShowin());
        Send("onTutorialContinuePressed");
        Assert.False(s.Hud.TutorialPanel.activeSelf || Paused);
        Assert.True(t.btnInVul.collider.enabled && t.btnPowerUp.collider.enabled);
        Assert.Empty(Host.Errors);
    }

    // A click whose ray meets neither the turret's plane nor the ground.
    [Fact]
    public void SkyClickNeitherFiresNorMoves()
    {
        TurretScene();
        Camera.main.transform.eulerAngles = Vector3.zero;
        Input.mousePosition = new Vector3(640, 600, 0);
        Host.Run(3);
        float yaw = turret.transform.eulerAngles.y;
        var to = agent.destination;
        Click(1);
        Assert.Equal(yaw, turret.transform.eulerAngles.y);
        Assert.Equal(to, agent.destination);
        Assert.Empty(Live("Bullet"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TutorialRefillNeedsACoinAndWarningsSaveTheirFlags()
    {
        Tutorial();
        Hud("OnInvulPressed");
        Wait(8.1f);
        Assert.True(t.refillDialog.activeSelf && Paused);
        Send("OnRefillContinuePressed");
        Hud("OnPowerUpBtnPressed");
        Host.Run(1);
        Assert.True(t.refillArrow.activeSelf && Paused);
        Constants.setPlayerCoins(1);
        Hud("OnPowerUpBtnPressed");
        Host.Run(1);
        Assert.False(t.refillArrow.activeSelf || Paused);
        Assert.Equal(0, Constants.getPlayerCoins());

        Send("ShowWelcome1", 1);
        Assert.True(Paused);
        Send("OnLevel3WarningPressed");
        Send("ShowWelcome2", 1);
        Assert.True(Paused);
        Send("OnLevel5WarningPressed");
        Assert.False(Paused);
        Assert.True(PreferenceManager.getLevel3TutorialShowin() && PreferenceManager.getLevel5TutorialShowin());
        Assert.False(PreferenceManager.getGameTutorialShowin());
        Assert.Empty(Host.Errors);
    }
}
