using System.Linq;
using UnityEngine;
using Xunit;

public class TankLevelTests : GameTest
{
    // Mission n as the menu launches it, past the tutorial.
    static void Level(int n = 2)
    {
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetTutorialLevelTrack(n);
        Constants.Selected_Level = n;
        SwitchScreenScript.Target = "LevelScene" + n;
        Start();
    }

    static GameObject Tank => GameObject.FindGameObjectWithTag("PlayerTank");
    static TankController Tracks => Tank.GetComponent<TankController>();
    static float[] Torque => new[] { Tracks.leftFront.motorTorque, Tracks.rightBack.motorTorque }.Select(t => Mathf.Round(t * 10) / 10).ToArray();
    static float Health(string name) => Obj(name).GetComponent<HealthController>().health;
    static Vector3 Marker => Obj("AimMarker").transform.localPosition;

    [Fact]
    public void J15_LevelLoad()
    {
        Constants.setIsGunUnLocked(2, true);
        PreferenceManager.setSelectedGun(2);
        PreferenceManager.upgradeAirGunStability(1, 10);
        PreferenceManager.upgradeAirGunDamage(1, 5);
        PreferenceManager.upgradeAirGunZoom(1, 0.5f);
        PreferenceManager.upgradeAirGunCapacity(1, 5);
        Level();
        var tanks = Find<PlayerAttributesLoader>().tanks;
        Assert.Equal(new[] { false, true, false, false }, tanks.Select(t => t.activeSelf));
        Assert.Equal(135, Health("PlayerTank"));
        Assert.Equal(2.4f, Obj("HUDCamera").GetComponent<tempEvent>().rateOfFire, 3);
        Run("key UpArrow");
        Assert.Equal(new[] { 65f, 65f }, Torque);
        Run("key Space");
        Assert.Equal(70, Health("EnemyTank1"));

        tanks[1].transform.position = new Vector3(20, 0, 0);
        Host.Run(3);
        Assert.True(Vector3.Distance(new Vector3(20, 7.5f, -14), Obj("Main Camera").transform.position) < 0.1f);

        Assert.True(Obj("SingleJoystick").activeSelf);
        Assert.False(Obj("DoubleJoystick").activeSelf);
        Run("send JoystickButton", "stick 0 1", "wait 0.02");
        Assert.False(Obj("SingleJoystick").activeSelf);
        Assert.True(Obj("DoubleJoystick").activeSelf);
        Assert.Equal(new[] { 65f, 65f }, Torque);
        Run("lift", "send JoystickButton");
        Assert.True(Obj("SingleJoystick").activeSelf);
        Assert.Equal(new[] { 0f, 0f }, Torque);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J16_Drive()
    {
        Level();
        Run("key UpArrow");
        Assert.Equal(new[] { 55f, 55f }, Torque);
        Run("key DownArrow");
        Assert.Equal(-36.7f, Torque[0]);
        Run("key RightArrow");
        Assert.Equal(new[] { 69.3f, -66f }, Torque);
        Run("key LeftArrow");
        Assert.Equal(new[] { -66f, 76.2f }, Torque);
        Run("wait 0.1");
        Assert.Equal(new[] { 0f, 0f }, Torque);

        var move = Obj("TankMove").GetComponent<AudioSource>();
        var turret = Tracks.TankTurret.transform;
        Run("stick 0 1", "wait 0.02");
        Assert.Equal(new[] { 55f, 55f }, Torque);
        Assert.True(move.isPlaying);
        Run("stick 1 0", "wait 1");
        Assert.Equal(15.6f, turret.eulerAngles.y, 1);
        Run("stick 0 1", "wait 0.02");
        Assert.Equal(new[] { 69.3f, -66f }, Torque);
        Run("lift", "wait 0.1");
        Assert.False(move.isPlaying);
        Assert.Equal(new[] { 0f, 0f }, Torque);
        Assert.Equal(15.6f, turret.eulerAngles.y, 1);

        Run("send JoystickButton", "key A 1");
        Assert.Equal(5.6f, turret.eulerAngles.y, 1);
        Run("stick 1 0 TurretStick", "wait 1");
        Assert.Equal(16, turret.eulerAngles.y, 1);
        Assert.Empty(Host.Errors);
    }

    // Speed cap, reverse steering and self-righting.
    [Fact]
    public void TankControllerRules()
    {
        Level();
        Tracks.rightMiddle.rpm = 80;
        Input.SetKey(KeyCode.UpArrow, true);
        Run("wait 0.1");
        Assert.Equal(new[] { 27.5f, 27.5f }, Torque);

        Tracks.rightMiddle.rpm = Tracks.leftMiddle.rpm = -10;
        Run("key LeftArrow");
        Assert.Equal(new[] { 66f, -76.2f }, Torque);
        Input.SetKey(KeyCode.UpArrow, false);

        foreach (var w in Tank.GetComponentsInChildren<WheelCollider>()) w.isGrounded = false;
        Tank.transform.rotation = Quaternion.Euler(0, 30, 180);
        Run("wait 4.9");
        Assert.Equal(0, Tank.transform.position.y);
        Run("wait 0.2");
        Assert.Equal(1, Tank.transform.position.y, 3);
        Assert.Equal(1, Tank.transform.up.y, 3);
        Assert.Equal(30, Tank.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void J17_FireAndZoom()
    {
        Level();
        var bar = Obj("ReloadBar").GetComponent<UISprite>();
        var cam = Obj("Main Camera").transform;
        Run("send HUDCamera fireButton");
        Assert.Equal(80, Health("EnemyTank1"));
        Assert.NotEqual(Vector3.zero, cam.localEulerAngles);
        Run("wait 1.5", "send HUDCamera fireButton");
        Assert.Equal(80, Health("EnemyTank1"));
        Assert.Equal(0.5f, bar.fillAmount, 1);
        Run("wait 1.5");
        Assert.Equal(1, bar.fillAmount);
        Assert.Equal(Vector3.zero, cam.localEulerAngles);
        Run("send HUDCamera fireButton");
        Assert.Equal(60, Health("EnemyTank1"));
        Assert.Equal(0, bar.fillAmount, 1);

        Run("send ZoomButton");
        Assert.Equal(30, cam.GetComponent<Camera>().fieldOfView);
        Run("send ZoomButton");
        Assert.Equal(60, cam.GetComponent<Camera>().fieldOfView);

        Run("send ResetButton");
        Assert.Equal("LevelScene2", Application.loadedLevelName);
        Assert.Equal(100, Health("EnemyTank1"));
        Run("key Space", "send HUDCamera reset");
        Assert.Equal(100, Health("EnemyTank1"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J18_AimMarker()
    {
        Level();
        Run("wait 3");
        var cam = Obj("Main Camera").GetComponent<Camera>();
        var enemy = cam.WorldToScreenPoint(Obj("EnemyTank1").transform.position);
        Assert.Equal(new Vector3(enemy.x, enemy.y, 0), Marker);
        Tank.transform.rotation = Quaternion.Euler(20, 0, 0);
        Run("wait 0.1");
        Assert.Equal(new Vector3(enemy.x, enemy.y, 0), Marker);
        Run("wait 0.2");
        Assert.Equal(new Vector3(-200, 0, 0), Marker);
        Tank.transform.rotation = Quaternion.identity;
        Run("wait 0.1");
        Assert.NotEqual(new Vector3(-200, 0, 0), Marker);
        Run("stick 1 0", "wait 2", "lift", "wait 0.3"); // the turret turns away; its ray ends on a wall
        Assert.Equal(new Vector3(-200, 0, 0), Marker);

        Tank.transform.position = new Vector3(0, 0, 50);
        Run("wait 3");
        var sam = cam.WorldToScreenPoint(Obj("SAM").transform.position);
        Assert.Equal(new Vector3(sam.x, sam.y, 0), Marker);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J19_LevelProgressAndHud()
    {
        Level();
        var count = Obj("txtEnemyCount").GetComponent<TextMesh>();
        var bar = Obj("enemiesKilledBar").transform;
        Assert.Equal("0/2", count.text);
        for (int i = 0; i < 5; i++) Run("key Space");
        Assert.Null(Obj("EnemyTank1"));
        Assert.Equal("1/2", count.text);
        Assert.Equal(0.5f, bar.localScale.x);

        var health = Tank.GetComponent<HealthController>();
        var hbar = Obj("HealthBar").transform;
        health.setDamage(50);
        Run("wait 0.1");
        Assert.Equal(0.5f, hbar.localScale.x);
        Assert.Equal(Color.yellow, Obj("hBarSprite").GetComponent<tk2dSprite>().color);
        health.setDamage(30);
        Run("wait 0.1");
        Assert.Equal(Color.red, Obj("hBarSprite").GetComponent<tk2dSprite>().color);

        Run("key Escape");
        Assert.True(Obj("pausePanel").activeSelf);
        Assert.False(Obj("AimMarker").activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        Run("send Hud onPauseNo");
        Assert.False(Obj("pausePanel").activeSelf);
        Assert.True(Obj("AimMarker").activeInHierarchy);
        Assert.Equal(1, Time.timeScale);

        for (int i = 0; i < 5; i++) Run("key Space");
        Assert.Equal("2/2", count.text);
        Assert.True(Obj("LevelWinFail").activeSelf);
        Assert.False(Constants.isGameOver);
        Assert.False(Obj("AimMarker").activeInHierarchy);
        Assert.Empty(Host.Errors);
    }

    // The player's death loses the mission; the promo shows on missions 6, 12 and 16 only, once.
    [Fact]
    public void LostMissionAndPromo()
    {
        foreach (var (n, promo) in new[] { (5, false), (6, true) })
        {
            Level(n);
            Tank.GetComponent<HealthController>().setDamage(1000);
            Run("wait 0.1");
            Assert.True(Obj("LevelWinFail").activeSelf);
            Assert.True(Constants.isGameOver);
            Assert.Equal(promo, Obj("promoPanel").activeSelf);
        }
        Run("send Hud onPromoRetryPressed", "send JoystickButton");
        Assert.Equal(1, Find<PlayerAttributesLoader>().tanks.ToList().IndexOf(Tank));
        Assert.True(Tank.GetComponent<DoubleJoyStickController>().enabled);
        Tank.GetComponent<HealthController>().setDamage(1000);
        Run("wait 0.1");
        Assert.False(Obj("promoPanel").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseQuitToMenu()
    {
        Level();
        Run("key Escape", "send Hud onPauseYes");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    // Power-ups cost 33 of 100 power (66 from level 7); a coin refills it, not without coins.
    [Fact]
    public void PowerUpsAndRefill()
    {
        ServerPreference.AddGold(1);
        Level();
        var strike = Obj("Airstrike");
        Run("send Hud OnMinesPressed", "send Hud OnInvulPressed");
        Assert.True(Obj("Shield").activeSelf);
        Run("send Hud OnAirStrikePressed");
        Assert.True(strike.activeSelf);
        Run("wait 2.1", "send Hud OnAirStrikePressed");
        Assert.False(strike.activeSelf);
        Run("send Hud OnPowerUpBtnPressed", "send Hud OnAirStrikePressed");
        Assert.True(strike.activeSelf);
        Assert.Equal("0", Obj("txtCoin").GetComponent<TextMesh>().text);
        Assert.Equal(0, ServerPreference.GetGold());
        Run("wait 2.1", "send Hud OnMinesPressed", "send Hud OnMinesPressed", "send Hud OnAirStrikePressed", "send Hud OnPowerUpBtnPressed", "send Hud OnAirStrikePressed");
        Assert.False(strike.activeSelf);

        // From power-up level 7 an air strike costs 66: after the mines (33) there is power for one, not two.
        PlayerPrefs.SetInt("AirStrikeLevel", 7);
        Level();
        Run("send Hud OnMinesPressed", "send Hud OnAirStrikePressed");
        Assert.True(Obj("Airstrike").activeSelf);
        Run("wait 2.1", "send Hud OnAirStrikePressed");
        Assert.False(Obj("Airstrike").activeSelf);
        Assert.Empty(Host.Errors);
    }
}
