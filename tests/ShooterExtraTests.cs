using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterExtraTests : GameTest
{
    Turret turret;
    NavMeshAgent agent;

    // A shooter level with one soldier, spawned at (0, 0, 20) ahead of the player at the origin (the sniper camera 1.5 up,
    // looking along z); the turret 0.5 up, 2 to the player's right; the NPC on the ground whose top is at 0.
    void TurretScene()
    {
        var d = new LevelData { enemyCount = new[] { 1, 0, 0, 0, 0 }, levelTime = 1, startDelay = 1 };
        Host.Build(() => Scenes.BuildShooter(d));
        Host.Step();
        turret = Find<Turret>();
        agent = Find<NavMeshAgent>();
    }

    // The typed pointer over the world point (x, y, z) as the camera sees it, with a click when asked.
    static void Mouse(float x, float y, float z, string click = "")
    {
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));
        Run(System.FormattableString.Invariant($"mouse {p.x} {p.y} {click}"));
    }

    static GameObject[] Live(string name) => Host.Objects.Where(o => o.name.StartsWith(name) && o.activeInHierarchy).ToArray();

    [Fact]
    public void J28_TurretAndNPC()
    {
        TurretScene();
        Run("send SniperCamera OnBeginPressed", "wait 1.1");
        var soldier = GameObject.FindGameObjectWithTag("enemy");
        Mouse(0, 0.5f, 20);
        Run("wait 1");
        Assert.Equal(354.3f, turret.transform.eulerAngles.y, 1);
        Mouse(0, 0.5f, 20, "click");
        Run("wait 0.5");
        Assert.False(soldier.activeSelf);
        Assert.Equal("1/1", Find<HudScript>().txtEnemyCount.text);
        var boom = Assert.Single(Live("Explosion"));
        Assert.InRange(boom.transform.position.z, 19, 20);
        Assert.Empty(Live("Bullet"));

        Mouse(3, 0, 10, "click");
        Assert.True(Vector3.Distance(new Vector3(3, 0, 10), agent.destination) < 0.01f);
        Assert.Empty(Host.Errors);
    }

    Scenes.Shooter s;
    TutorialScript t;

    // The shooter level, its tutorial shown as MouseLook.OnBeginPressed shows it to a new player.
    void Tutorial()
    {
        Host.Build(() => s = Scenes.BuildShooter(LevelDataLoader.Instance.getLevelData(1, 0)));
        Host.Step();
        s.Hud.TutorialPanel.SetActive(true);
        t = s.Hud.TutorialPanel.GetComponent<TutorialScript>();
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
        Run("send Begin", "wait 1");
        Assert.True(Paused && Constants.BeginPressed && !s.Look.beginScreen.activeSelf);
        Send("OnWelcomeContinuePressed", 2.1f);
        Assert.True(t.moveDialog.activeSelf && Paused);
        Send("OnTouchContinuePressed", 5);
        Assert.True(t.navigationDialogue.activeSelf && !Paused);
        Run("mouse 640 360 click", "wait 1.6");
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
        Run("load Shooter1", "send Begin");
        Assert.False(Paused);
        Assert.Null(Find<TutorialScript>());
        Assert.Empty(Host.Errors);
    }

    // A click whose ray meets neither the turret's plane nor the ground.
    [Fact]
    public void SkyClickNeitherFiresNorMoves()
    {
        TurretScene();
        Run("mouse 640 600", "wait 3");
        float yaw = turret.transform.eulerAngles.y;
        var to = agent.destination;
        Run("mouse 640 600 click", "wait 1");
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
