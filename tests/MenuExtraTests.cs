using System;
using UnityEngine;
using Xunit;

public class MenuExtraTests : GameTest
{
    // A menu screen is on screen at its tween target 0.
    static bool Shown(string name) => Obj(name).transform.localPosition == Obj(name).GetComponent<AnimateTweenUsingPositionArray>().positionTarget[0];

    // A player past the first-run tutorial, with this wallet and XP on the server.
    static void Returning(int gold, int cash = 0, int xp = 0)
    {
        ServerPreference.AddGold(gold);
        ServerPreference.AddCash(cash);
        ServerPreference.AddXP(xp);
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
    }

    static void EnergyTimeBack(int intervals) =>
        PlayerPrefs.SetString("EnergyTime", (long.Parse(PlayerPrefs.GetString("EnergyTime")) - TimeSpan.FromSeconds(240 * intervals).Ticks).ToString());

    [Fact]
    public void J06_EnergyAndHealth()
    {
        Returning(30);
        Start();
        EnergyManager.UseEnergy();
        EnergyManager.UseEnergy();
        HealthManager.HealthValue = 50;
        Host.Run(2.5f);
        Assert.Equal(0.8f, Obj("mEnergyBar").transform.localScale.x, 1);
        Assert.False(Obj("energyBars8").activeSelf);
        Assert.Equal("will increase in 4 minutes", Text("energyTime"));
        Assert.False(Obj("healthBars5").activeSelf);

        EnergyTimeBack(1);
        Host.Run(1.5f);
        Assert.True(Obj("energyBars8").activeSelf);
        Assert.False(Obj("energyBars9").activeSelf);

        Run("send MainMenu OnEnergyPressed", "wait 1");
        Assert.True(Shown("Energy"));
        Run("send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.Equal(10f, EnergyManager.EnergyValue);
        Assert.Equal("is currently full", Text("energyTime"));
        Assert.False(Shown("Energy"));
        Assert.Equal(20, ServerPreference.GetGold());
        Assert.Equal("20", Text("coinCurrency"));

        Run("send MainMenu OnHealthPressed", "wait 1", "send MainMenu OnHealthRefillPressed", "wait 1");
        Assert.Equal(100f, HealthManager.HealthValue);
        Assert.True(Obj("healthBars9").activeSelf);
        Assert.False(Shown("Health"));
        Assert.Equal(10, ServerPreference.GetGold());
        Assert.Equal("10", Text("coinCurrency"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnergyRefillsAndRefusals()
    {
        Returning(15);
        Start();
        for (int i = 0; i < 6; i++) EnergyManager.UseEnergy();
        EnergyTimeBack(20);
        Assert.Equal(10f, EnergyManager.EnergyValue);
        Run("send MainMenu OnEnergyPressed", "wait 1", "send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.Equal(15, ServerPreference.GetGold());
        Assert.False(Shown("IAPScreen"));

        EnergyManager.UseEnergy();
        Run("send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.Equal(5, ServerPreference.GetGold());
        EnergyManager.UseEnergy();
        Run("send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.Equal(9f, EnergyManager.EnergyValue);
        Assert.Equal(5, ServerPreference.GetGold());
        Assert.True(Shown("IAPScreen"));
        Assert.False(Shown("Energy"));
        Assert.Empty(Host.Errors);
    }

    // Plays mission 2 from the menu and wins it (every enemy destroyed), back to the menu.
    static void WinMission2()
    {
        Run("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnPlayButtonPressed", "wait 1", "send 2 OnSerialHuntPressed", "wait 6");
        Assert.Equal("LevelScene2", Application.loadedLevelName);
        foreach (var tag in new[] { "EnemyTank", "SAM" })
            foreach (var t in GameObject.FindGameObjectsWithTag(tag)) t.GetComponent<HealthController>().setDamage(1000);
        Run("wait 3", "send LevelWinFail OnMainMenu", "wait 1");
    }

    [Fact]
    public void J07_LevelUp()
    {
        Returning(0, 0, 190);
        PreferenceManager.setGameTutorialShown();
        Start();
        WinMission2();
        Assert.True(Shown("LevelUp"));
        Assert.Equal("3", Text("levelUpScreenVal"));
        Run("send MainMenu OnLevelUpContinuePressed", "wait 1");
        Assert.False(Shown("LevelUp"));
        Assert.Equal(1, ServerPreference.GetGold());
        Assert.Equal("1", Text("coinCurrency"));
        Assert.Equal(10f, EnergyManager.EnergyValue);
        Assert.True(Shown("RateUs"));
        Run("send RateUs OnRateLaterPressed", "wait 1");
        Assert.False(Shown("RateUs"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoRatingPromptBelowLevel3()
    {
        Returning(0, 0, 90);
        PreferenceManager.setGameTutorialShown();
        Start();
        WinMission2();
        Assert.True(Shown("LevelUp"));
        Run("send MainMenu OnLevelUpContinuePressed", "wait 1");
        Assert.False(Shown("RateUs"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J08_LeaderboardAndSignIn()
    {
        ServerPreference.AddKP(1000000);
        Server.SetScore("Rival", 999999);
        Start();
        Assert.Equal("TOP\n1%", Text("position"));
        Run("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.True(Shown("Leaderboard"));
        Assert.Equal("1. Guest_38291  1000000", Text("rows0"));
        Assert.Equal("2. Rival  999999", Text("rows1"));
        Assert.Equal("Guest_38291 leads this month with 1000000 kill points", Text("newsText"));
        Run("key Escape", "wait 1");
        Assert.False(Shown("Leaderboard"));

        Assert.True(Obj("SigIn_Btn").activeSelf);
        Run("send MainMenu OnLoginPressed");
        Assert.False(Obj("SigIn_Btn").activeSelf);
        Start();
        Assert.False(Obj("SigIn_Btn").activeSelf);
        var log = new System.IO.StringWriter();
        var output = Console.Out;
        Console.SetOut(log);
        Run("send MainMenu OnAchievementsPressed");
        Console.SetOut(output);
        Assert.Contains("Social.ShowAchievementsUI", log.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LeaderboardWithoutServer()
    {
        Environment.SetEnvironmentVariable("CONTROLLER_URL", new GameServer(0).Url);
        Start();
        Run("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.True(Shown("Leaderboard"));
        Assert.Equal("Leaderboard not available", Text("rows0"));
        Run("key Escape", "wait 1");
        Assert.False(Shown("Leaderboard"));

        // Opened while the board is still loading: the loading screen goes when the load fails.
        Host.LoadScene("Menu");
        Host.Step();
        Run("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.False(Shown("ConnectingScreen"));
        Assert.Equal("Leaderboard not available", Text("rows0"));
        Run("key Escape", "wait 1");
        Assert.False(Shown("Leaderboard"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J09_MenuTutorials()
    {
        Start();
        Assert.True(Obj("BeforePlayTutorial").activeSelf);
        Run("send PlayButton OnPlayHook");
        Assert.Equal("L", Text("Text"));
        Run("wait 1", "key Escape", "wait 1");
        Assert.Equal("Lets get familiar with what we have!", Text("Text"));
        Assert.True(Shown("Main2"));
        Run("send MainMenu OnPlayButtonPressed");
        Assert.False(Obj("PlayEnforcer").activeSelf);
        Host.Run(6);
        Assert.Equal("LevelScene1", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PostPlayTutorialAfterMission3()
    {
        Returning(0, 1000);
        Tank3DMenuTutorialManager.SetTutorialLevelTrack(3);
        Constants.FromNextOrMenu = Constants.isComingFromGameplay = true;
        Start();
        Assert.True(Obj("PostPlayTutorial").activeSelf);
        Host.Run(2);
        Run("send MainMenu OnUpgradePressed", "wait 2");
        Assert.False(Obj("StoreEnforcer").activeSelf);
        Assert.True(Obj("TurretEnforcer").activeSelf);
        Assert.Equal("Select Turret for upgrades", Obj("TurretEnforcer").GetComponentInChildren<TextMesh>().text);
        Run("send Store OnDamage", "wait 2", "send MainMenu OnBackButtonPressed", "wait 1");
        Assert.True(Obj("UpgradeEnforcer").activeSelf);
        Assert.True(Shown("UpgradeSectionBottomBar"));
        Run("send Store OnUpgradeWithCash", "send Store OnUpgradeConfirmationYes", "wait 2");
        Assert.True(Obj("BackEnforcer").activeSelf);
        Run("send MainMenu OnBackButtonPressed", "wait 2");
        Assert.True(Obj("LevelsEnforcer").activeSelf);
        Run("send MainMenu OnPlayButtonPressed", "wait 2");
        Assert.False(Obj("LevelsEnforcer").activeSelf);
        Assert.True(Shown("LevelsMain"));
        Start();
        Assert.False(Obj("PostPlayTutorial").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J10_MenuScenery()
    {
        Returning(0);
        Start();
        var door = Find<MenuDoorOpenPlayButtonHook>().cameraAnim;
        Run("send PlayButton OnPlayHook", "wait 1");
        Assert.Equal("MenuStartCameraAnimation", door.playing);
        Assert.True(Shown("GunsModel"));
        door.Stop();
        Run("send PlayButton OnPlayHook", "wait 1");
        Assert.Null(door.playing);
        Assert.True(Shown("LevelsMain"));

        var tank = Obj("PlayerTank");
        tank.SetActive(false);
        tank.SetActive(true);
        Assert.Equal(7f, tank.transform.position.y, 3);
        Host.Run(0.3f);
        Assert.Equal(0f, tank.transform.position.y, 3);
        Assert.NotEqual(Vector3.zero, Obj("CameraRig").transform.localEulerAngles);
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, Obj("CameraRig").transform.localEulerAngles);

        var light = Find<LightIntensityAnimator>().lights[1];
        float z = Obj("Spinner").transform.localEulerAngles.z, a = light.intensity;
        Host.Run(0.5f);
        Assert.Equal(z + 5, Obj("Spinner").transform.localEulerAngles.z, 2);
        Assert.NotEqual(a, light.intensity);
        Assert.InRange(light.intensity, 0.5f, 5f);

        Run("send OffersButton", "wait 1");
        Assert.True(Shown("IAPScreen"));

        var env = Find<TempEnvColor>();
        Run("send EnvColorButton");
        Assert.Equal(180 / 255f, env.matSkybox.GetColor("_Tint").r, 3);
        Assert.Equal(100 / 255f, env.matOcean.material.GetColor("_Color").b, 3);
        Run("send TankColorButton ChangeTank");
        Assert.Equal(Color.red, Find<ChangeTankScript>().tank[1].material.color);
        var texture = Find<ChangeTextureScript>();
        Run("send TextureButton ChangeTexture");
        Assert.Same(texture.two, texture.render.material);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WorkshopDragTurnsTankInStoreOnly()
    {
        Returning(0);
        Start();
        var shop = Obj("Workshop").transform;
        Run("send MainMenu OnPlayButtonPressed", "wait 1", "drag 100 0", "wait 1");
        Assert.Equal(-33.6f, shop.localEulerAngles.y - 360, 2);
        Run("send Store OnRifle", "wait 1");
        for (int i = 0; i < 10; i++) Run("drag 100 0");
        Host.Run(2);
        float turned = shop.localEulerAngles.y;
        Assert.True(turned > 340);
        Methods.pauseGame();
        for (int i = 0; i < 10; i++) Run("drag 100 0");
        Methods.resumeGame();
        Host.Run(1);
        Assert.Equal(turned, shop.localEulerAngles.y, 2);
        Run("key Escape", "wait 2");
        Assert.Equal(-33.6f, shop.localEulerAngles.y - 360, 2);
        Run("drag 100 0", "wait 1");
        Assert.Equal(-33.6f, shop.localEulerAngles.y - 360, 2);
        Assert.Empty(Host.Errors);
    }
}
