using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests : GameTest
{
    Scenes.Shooter s;

    // A shooter level of our own: mission type, then soldier, commando, HUMV, copter, tank counts; one unit a second.
    void Level(LevelData.MissionType type, int position, params int[] counts)
    {
        var d = new LevelData { missionType = type, SADLevelPosition = position, PABLevelPosition = position, PABEscapeCount = 2, enemyCount = counts, startDelay = 1 };
        d.levelTime = Methods.calculateSum(counts);
        Host.Build(() => s = Scenes.BuildShooter(d, 5));
        s.Switcher.lvlData = new LevelData(); // the scene's own test-mode data, not the level played
        Host.Step();
    }

    static bool On(GameObject o) => o.activeInHierarchy;

    [Fact]
    public void J24_SniperControl()
    {
        PreferenceManager.setAirGunCapacity(0, 2);
        PreferenceManager.setAirGunZoom(0, 2);
        Level(LevelData.MissionType.StandAndDeliver, 1, 1, 0, 0, 0, 0);
        var look = s.Look;
        Assert.Equal(new Vector3(100, 0, 0), s.Player.transform.position);
        Assert.Equal("1", look.beginScreenObjective.text);
        Assert.Equal("2", look.gunBullets.text);

        Run("drag 500 1000");
        Assert.True(Vector3.Distance(look.transform.forward, Quaternion.Euler(-60, 100, 0) * Vector3.forward) < 0.01f);
        Run("drag -500 -300");
        Assert.True(Vector3.Distance(look.transform.forward, Vector3.forward) < 0.01f);

        Run("send SniperCamera ToggleZoom");
        Assert.True(On(s.Hud.zoomScope));
        Assert.Equal(28.92f, look.camera.fieldOfView, 2);
        look.isZoomSlider = true;
        Run("drag 0 225");
        Assert.Equal(29.4f, look.camera.fieldOfView, 2);
        Run("send SniperCamera ToggleZoom");
        Assert.Equal(60f, look.camera.fieldOfView);
        Assert.False(On(s.Hud.zoomScope));

        Run("key Space", "wait 0.3", "key Space", "wait 0.3");
        Assert.Equal("0", look.gunBullets.text);
        Run("key Space", "wait 1");
        Assert.Equal("0", look.gunBullets.text);
        Run("wait 1.5");
        Assert.Equal("2", look.gunBullets.text);

        Run("send SniperCamera OnBeginPressed", "wait 1");
        Assert.False(On(look.beginScreen));
        var soldier = GameObject.FindGameObjectWithTag("enemy");
        Assert.Equal(new Vector3(100, 0, 20), soldier.transform.position);
        Run("key Space");
        Assert.False(On(soldier));
        Assert.True(On(s.Hud.headShot));
        Assert.True(On(look.killShotBullet));
        Assert.Equal(0.01f, Time.timeScale);
        Run("wait 10");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(On(s.Result.WinText));
        Assert.False(On(look.Guns));
        Assert.Equal(5, PreferenceManager.getLevelNumber());
        Assert.Empty(Host.Errors);
    }

    static int Pooled(string kind) => Host.Objects.Count(o => o.name == kind + "(Clone)" && !o.activeSelf);

    [Fact]
    public void J25_EnemyWaves()
    {
        Level(LevelData.MissionType.StandAndDeliver, 0, 2, 0, 1, 0, 0);
        Assert.Equal(2, Pooled("EnemySoldierScript"));
        Assert.Equal(1, Pooled("EnemyHUMVScript"));
        Assert.Equal(Vector3.zero, s.Player.transform.position);
        Run("send SniperCamera OnBeginPressed", "wait 1.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
        Run("wait 1");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy").Length);
        Run("wait 1");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy").Length);
        Assert.Equal("0/5", s.Hud.txtEnemyCount.text);
        Run("send Hud OnAirStrikePressed", "wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemy"));
        Assert.Equal("5/5", s.Hud.txtEnemyCount.text);
        Assert.False(On(s.Result.gameObject));
        for (int i = 0; i < 250 && !On(s.Result.gameObject); i++) Host.Step();
        Assert.True(On(s.Result.WinText));
        Assert.True(On(s.Result.GoldMedal));
        Assert.False(s.Look.enabled);
        Assert.Equal(5, PreferenceManager.getLevelNumber());
        Run("send LevelCompleteFail OnNext", "wait 3");
        Assert.False(On(s.Result.gameObject)); // the level completes once
        Assert.True(s.Look.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EscapesKillThePlayer()
    {
        Level(LevelData.MissionType.PointAtoB, 1, 1, 2, 0, 0, 0);
        Assert.Equal(new Vector3(100, 0, -100), s.Player.transform.position);
        Run("send SniperCamera OnBeginPressed", "wait 5");
        Assert.Equal(new[] { 1, 2 }, new[] { "EnemySoldierScript", "EnemyCommandoScript" }.Select(k => Host.Objects.Count(o => o.name == k + "(Clone)" && o.activeSelf)));
        Run("wait 1.1");
        Assert.Equal("Escaped(1/2)", s.Hud.txtEscapeCount.text);
        Assert.False(s.Player.isPlayerDead());
        Run("wait 1");
        Assert.Equal(0f, s.Player.getHealth());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(On(s.Result.FailText));
        Assert.True(On(s.Result.btnRetry));
        Run("send LevelCompleteFail OnRetry");
        Assert.Equal("Shooter5", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelManagerByLevel()
    {
        var first = new LevelManager(1);
        Assert.Equal(26, first.getEnemySoldierCount());
        Assert.Equal(0, first.getEnemyTankCount());
        Assert.Equal(10.1f, first.getEnemyHealth(1), 3);
        Assert.Equal(2, first.calculateStagebonus(50));
        Assert.Equal(4, first.calculateStagebonus(70));
        Assert.Equal(0, first.calculateStageCompletionCash());
        Constants.kill_count_soldier = 10;
        Assert.InRange(first.calculateStageCompletionCash(), 50, 71);
        Constants.kill_count_soldier = 0;
        Constants.kill_count_tank = 10;
        Assert.InRange(first.calculateStageCompletionCash(), 500, 700);
        Constants.kill_count_tank = 0;
        var boss = new LevelManager(20);
        Assert.Equal(9, boss.getEnemyTankCount());
        Assert.Equal(5, boss.getEnemyCommandoCount());
        Assert.Equal(600, boss.getEnemyHealth(5));
        Assert.Equal(8, boss.calculateStagebonus(70));
        Assert.Equal((int)boss.getEnemyHealth(5), boss.calculateStageCompletionCash());
    }

    [Fact]
    public void J26_ShooterHudAndResult()
    {
        HealthManager.HealthValue = 40;
        Constants.setPlayerCoins(2);
        Level(LevelData.MissionType.StandAndDeliver, 0, 2, 0, 0, 0, 0);
        Run("send SniperCamera OnBeginPressed");
        Assert.Equal(0.4f, s.Hud.HealthBar.transform.localScale.x, 3);
        Assert.Equal(Color.yellow, s.Hud.hBarSprite.color);
        Run("send Hud OnHealthBtnPressed");
        Assert.Equal(1f, s.Hud.HealthBar.transform.localScale.x);
        Assert.Equal("1", s.Hud.txtCoin.text);
        Run("send Hud OnInvulPressed", "send Hud OnMinesPressed", "wait 1.1");
        Assert.True(On(s.Player.shield));
        Assert.False(On(Obj("Mine0")));
        Assert.True(On(Obj("Mine1")));
        Assert.Equal("1/2", s.Hud.txtEnemyCount.text);
        Run("wait 1", "send Hud OnAirStrikePressed");
        Assert.True(On(s.Hud.airstrike.gameObject));
        Run("wait 3");
        Assert.False(On(s.Hud.airstrike.gameObject));
        Assert.True(On(s.Result.WinText));
        Assert.True(On(s.Result.GoldMedal));
        Assert.Equal("0", s.Result.CashText.text);
        Assert.False(On(s.Result.rateUs.gameObject));

        Run("send LevelCompleteFail onLevelSelection");
        Assert.False(On(s.Result.OtherRoot));
        var grid = s.Selection.levels;
        Assert.Equal("5", grid[4].GetComponentInChildren<TextMesh>().text);
        Assert.True(grid[4].collider.enabled);
        Assert.Equal(new[] { 2, 0, 5 }, new[] { 3, 4, 5 }.Select(i => grid[i].GetComponent<tk2dSprite>().spriteId));
        Assert.False(grid[5].collider.enabled);
        Run("send LevelSelection onLevelButton");
        Assert.False(On(s.Selection.gameObject));
        Assert.False(On(s.Result.gameObject));
        Assert.True(s.Result.OtherRoot.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HealNeedsACoinLateWinIsBronzeAndAsksRating()
    {
        Constants.RATEUS_COUNTER = 2;
        Level(LevelData.MissionType.StandAndDeliver, 0, 1, 0, 0, 0, 0);
        Run("send SniperCamera OnBeginPressed", "wait 8", "send Hud OnHealthBtnPressed");
        Assert.Equal(96f, s.Player.getHealth());
        Run("send Hud OnAirStrikePressed", "wait 3");
        Assert.True(On(s.Result.BrawnsMedal));
        Assert.True(On(s.Result.rateUs.gameObject));
        Run("send rateUs OnRateNowPressed");
        Assert.False(On(s.Result.rateUs.gameObject));
        Assert.True(PreferenceManager.HasRatedUs);
        Run("send LevelCompleteFail OnHome");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }
}
