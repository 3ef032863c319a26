using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TankMissionTests : GameTest
{
    static GameObject Tank => GameObject.FindGameObjectWithTag("PlayerTank");
    static float Health => Tank.GetComponent<HealthController>().health;
    static Tank3DSAMCannon Cannon(int i) => Obj("Cannon" + i).GetComponent<Tank3DSAMCannon>();

    // Mission n from the menu's mission list, as the player launches it (missions past the tutorial).
    static void Launch(int n, int xp = 0)
    {
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        ServerPreference.AddXP(xp);
        Start();
        Run("send MainMenu OnPlayButtonPressed", "send MainMenu OnPlayButtonPressed", "send " + n + " OnSerialHuntPressed");
    }

    // Mission n loaded the way every caller loads a scene: SwitchScreenScript.Target, then LoadingScene.
    static void Level(int n)
    {
        SwitchScreenScript.Target = "LevelScene" + n;
        Start();
    }

    static void MoveTo(float x, float z)
    {
        Tank.transform.position = new Vector3(x, 0, z);
        Host.Run(0.1f);
    }

    static void Fire(int shots)
    {
        for (int i = 0; i < shots; i++) Run("send fireBTN");
    }

    static void Until(Func<bool> done, float seconds = 60)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f) Host.Step();
        Assert.True(done());
    }

    static void Die()
    {
        Host.Run(1);
        Tank.GetComponent<HealthController>().setDamage(1000);
        Host.Run(3);
    }

    [Fact]
    public void J20_SamSites()
    {
        Level(2);
        Assert.False(Cannon(1).enabled);
        MoveTo(3, 80);
        Assert.True(Cannon(1).enabled);
        var rocket = Obj("Rocket(Clone)");
        var disc = Cannon(1).WarningDisc;
        Until(() => disc.gameObject.activeSelf);
        Assert.True(rocket.transform.position.y > 18);
        Assert.Equal(new Vector3(3, 80, 0), new Vector3(disc.position.x, disc.position.z, 0));
        bool shown = false, hidden = false;
        while (rocket != null)
        {
            Host.Step();
            shown |= disc.renderer.enabled;
            hidden |= !disc.renderer.enabled;
        }
        Assert.True(shown && hidden);
        Host.Step();
        Assert.Equal(90, Health);
        Assert.Equal(0.9f, Obj("HealthBar").transform.localScale.x, 3);
        Assert.False(disc.gameObject.activeSelf);
        Host.Run(2.1f);
        Assert.True(Cannon(2).enabled);
        Assert.False(Cannon(1).enabled);
        Until(() => Cannon(1).enabled, 5);
        Assert.Equal(80, Health);
        MoveTo(3, 20);
        Assert.False(Cannon(1).enabled);

        // Back in while its rocket flies: no second rocket; out again: the rocket ends and no other cannon takes over.
        MoveTo(3, 80);
        Assert.True(Cannon(1).enabled);
        Assert.Single(Host.Objects, o => o.name == "Rocket(Clone)");
        MoveTo(3, 20);
        Host.Run(8);
        Assert.False(Cannon(1).enabled || Cannon(2).enabled);
        Assert.Null(Obj("Rocket(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SamSiteKilledMidShotGoesAfterItsRocket()
    {
        Level(2);
        Fire(5);
        Assert.Equal("1/2", Text("txtEnemyCount"));
        MoveTo(0, 80);
        Fire(5);
        Assert.Equal("2/2", Text("txtEnemyCount"));
        Host.Run(0.5f);
        Assert.NotNull(Obj("SAM"));
        Until(() => Obj("SAM") == null, 5);
        Assert.Null(Obj("Rocket(Clone)"));
        Assert.True(Obj("WinTitle").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J21_GameplayTutorial()
    {
        Level(1);
        Host.Run(2);
        Assert.Equal("Use Joystick to maneuvre\ntank along the arrow trail", Text("TutorialText"));
        Assert.False(Obj("fireBTN").activeSelf);
        Assert.True(Obj("Tank1").activeSelf);
        Assert.Equal("0/3", Text("txtEnemyCount"));
        Assert.True(Obj("Arrow0").activeSelf);

        MoveTo(0, 10);
        Assert.StartsWith("Mo", Text("TutorialText"));
        Assert.NotEqual("Move the joystick leftwards\nto rotate turret to its left", Text("TutorialText"));
        Host.Run(3);
        Assert.Equal("Move the joystick leftwards\nto rotate turret to its left", Text("TutorialText"));
        Assert.True(Obj("Left").activeSelf);
        Run("stick -1 0", "wait 1.5", "lift", "wait 3");
        Assert.Equal("Move the joystick rightwards\nto rotate turret to its\nright", Text("TutorialText"));
        Assert.True(Obj("Right").activeSelf);
        Assert.False(Obj("fireBTN").activeSelf);
        Run("stick 1 0", "wait 1.4", "lift", "wait 3");
        Assert.Equal("Aim and hit fire button to\neliminate enemy", Text("TutorialText"));
        Assert.True(Obj("Tank1").activeSelf && Obj("fireBTN").activeSelf);
        Fire(5);
        Host.Run(3);
        Assert.Equal("Good Job! Continue following\nthe arrow trail", Text("TutorialText"));
        Assert.Equal("1/3", Text("txtEnemyCount"));

        MoveTo(0, 50);
        Host.Run(2);
        Assert.Equal("Hit Zoom button to target\nfarther enemies", Text("TutorialText"));
        Assert.True(Obj("ZoomButton").activeSelf);
        Run("send ZoomButton", "wait 3");
        Assert.Equal("While in zoom, aim and press\nfire button to eliminate\nenemy threat", Text("TutorialText"));
        Fire(5);
        Host.Run(4);
        Assert.Equal("Eliminate the incoming tank\nas well", Text("TutorialText"));
        Assert.Equal("2/3", Text("txtEnemyCount"));

        MoveTo(15, 20);
        Fire(5);
        Host.Run(3);
        Assert.Equal("3/3", Text("txtEnemyCount"));
        Assert.False(Obj("TutorialText").activeInHierarchy);
        Assert.True(Obj("WinTitle").activeInHierarchy);
        Assert.Empty(Host.Errors);
    }

    // Driving on to the first tank before the turret lesson skips the lesson; the tank is there to be shot.
    [Fact]
    public void TutorialBypassesTurretLesson()
    {
        Level(1);
        MoveTo(0, 10);
        Host.Run(3);
        MoveTo(0, 26);
        Host.Run(3);
        Assert.Equal("Aim and hit fire button to\neliminate enemy", Text("TutorialText"));
        Assert.False(Obj("Left").activeSelf);
        Fire(5);
        Host.Run(3);
        Assert.Equal("Good Job! Continue following\nthe arrow trail", Text("TutorialText"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J22_MissionResult()
    {
        PreferenceManager.setGameTutorialShown();
        Launch(1, 95);
        Run("wait 6");
        Assert.Equal("LevelScene1", Application.loadedLevelName);
        Assert.Equal(9, EnergyManager.EnergyValue);
        var log = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(log);
        try
        {
            Fire(10);
            MoveTo(15, 20);
            Fire(5);
            Host.Run(3);
        }
        finally { Console.SetOut(stdout); }
        Assert.True(Obj("WinTitle").activeInHierarchy && Obj("MenuButton").activeInHierarchy);
        Assert.False(Obj("RetryButton").activeSelf);
        Assert.Equal("100", Text("CashReward"));
        Assert.Equal("+3", Text("earnedKP"));
        Assert.Equal("3", Text("totalKP"));
        Assert.Equal("Destroy every enemy tank.", Text("Message"));
        Assert.Equal(100, Constants.getPlayerCash());
        Assert.Equal(105, PreferenceManager.getXP());
        Assert.Contains("Social.ReportScore 95 " + PlayServicesManager.LEADERBOARD_XP, log.ToString());
        Assert.Contains("Social.ReportScore 1 " + PlayServicesManager.LEADERBOARD_HUNTS, log.ToString());

        Run("send LevelWinFail OnMainMenu", "wait 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("100", Text("cashCurrency"));
        Assert.Equal("2", Text("levelNumber"));
        Assert.Equal("2", Text("levelUpScreenVal"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MissionLostPaysNothingAndRetryNeedsEnergy()
    {
        Launch(2, 10);
        Run("wait 6");
        Fire(5);
        Die();
        Assert.False(Obj("WinTitle").activeSelf);
        Assert.True(Obj("LoseTitle").activeInHierarchy && Obj("RetryButton").activeInHierarchy);
        Assert.Equal("0", Text("CashReward"));
        Assert.Equal("+1", Text("earnedKP"));
        Assert.Equal("1", Text("totalKP"));
        Assert.Equal(0, Constants.getPlayerCash());
        Assert.Equal(10, PreferenceManager.getXP());

        Run("send LevelWinFail OnRetry");
        Assert.Equal("LevelScene2", Application.loadedLevelName);
        Assert.Equal(8, EnergyManager.EnergyValue);
        Assert.False(Obj("LevelWinFail").activeSelf);

        for (int i = 0; i < 8; i++) EnergyManager.UseEnergy();
        Die();
        Run("send LevelWinFail OnRetry");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J23_EffectsAndTuning()
    {
        Launch(2, 10);
        var garage = Find<Tank3DSoundManager>().Garage;
        Host.Run(1);
        Assert.True(garage.isPlaying);
        Host.Run(1.5f);
        Assert.False(garage.isPlaying);
        Host.Run(1.5f);
        Assert.True(garage.isPlaying);
        Run("wait 2");
        Assert.Equal("LevelScene2", Application.loadedLevelName);

        var sparks = Obj("EnemyTank1").GetComponent<TankParticleEffectsController>()._ParticleSystem;
        Assert.False(sparks.isPlaying);
        Fire(1);
        Assert.True(sparks.isPlaying);
        Assert.True(Find<Tank3DSoundManager>().TankFire.isPlaying);

        Run("send incD", "send incD", "send decH", "wait 3");
        Assert.Equal("dist: 8.2", Obj("distanceLabel").GetComponent<UILabel>().text);
        Assert.Equal("height: 2.9", Obj("heightLabel").GetComponent<UILabel>().text);
        Assert.True(Vector3.Distance(new Vector3(0, 7.4f, -14.2f), Find<SmoothFollow>().transform.position) < 0.01f);

        MoveTo(3, 80);
        Assert.NotNull(Obj("FireEffect(Clone)"));
        Host.Run(1);
        Assert.Null(Obj("FireEffect(Clone)"));

        PreferenceManager.setSoundStatus(false);
        Fire(1);
        Assert.False(Find<Tank3DSoundManager>().TankFire.isPlaying);
        Assert.False(Find<Tank3DSoundManager>().HitExplosion.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
