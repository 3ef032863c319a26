using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    MainMenu m;

    // A returning player, past the menu tutorials, in the menu.
    void Menu()
    {
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
        Start();
        m = Find<MainMenu>();
    }

    // Sends each message and lets the screens slide.
    static void Press(string obj, params string[] messages)
    {
        foreach (var message in messages)
        {
            Run("send " + obj + " " + message);
            Host.Run(1.5f);
        }
    }

    static bool Shown(AnimateTweenUsingPositionArray screen) => screen.transform.localPosition == Vector3.zero;

    static GameObject State(string mission, string state) => Obj(mission).transform.FindChild(state).gameObject;

    [Fact]
    public void J02_Options()
    {
        Menu();
        var music = m.BG.GetComponent<AudioSource>();
        Press("OptionsButton", "OnClick");
        Assert.True(Shown(m.OptionsMenu));
        Assert.False(Shown(m.MainMenuBottomBar));

        Press("MainMenu", "OnSoundsPressed", "OnMusicPressed", "OnNotificationPressed");
        Assert.Equal(new[] { "Sounds / Off", "Music / Off", "Notification / Off" }, new[] { Text("soundLabel"), Text("musicLabel"), Text("notificationLabel") });
        Assert.False(PreferenceManager.getSoundStatus() || PreferenceManager.getMusicStatus() || PreferenceManager.getNotificationStatus());
        Assert.False(music.isPlaying);

        Press("MainMenu", "OnSoundsPressed", "OnMusicPressed", "OnNotificationPressed");
        Assert.Equal(new[] { "Sounds / On", "Music / On", "Notification / On" }, new[] { Text("soundLabel"), Text("musicLabel"), Text("notificationLabel") });
        Assert.True(PreferenceManager.getSoundStatus() && PreferenceManager.getMusicStatus() && PreferenceManager.getNotificationStatus());
        Assert.True(music.isPlaying);

        Press("MainMenu", "OnBackButtonPressed");
        Assert.False(Shown(m.OptionsMenu));
        Assert.True(Shown(m.MainMenuBottomBar));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J03_Navigation()
    {
        ServerPreference.AddXP(600);
        Menu();
        Press("MainMenu", "OnPlayButtonPressed");
        Assert.True(Shown(m.Main2) && Shown(m.BackButton));
        Assert.False(Shown(m.MainMenuBottomBar));
        Press("MainMenu", "OnPlayButtonPressed");
        Assert.True(Shown(m.LevelsMain));
        Assert.False(Shown(m.Main2));

        Run("key Escape");
        Host.Run(1.5f);
        Assert.True(Shown(m.Main2));
        Assert.False(Shown(m.LevelsMain));

        Press("MainMenu", "OnPlayButtonPressed", "OnSerialHuntPressed3");
        Assert.Equal(3, Constants.CURRENT_EPISODE);
        Assert.False(Shown(m.LevelsMain));
        Press("MainMenu", "OnBackButtonPressed");
        Assert.True(Shown(m.MainMenuBottomBar));
        Assert.False(Shown(m.BackButton));

        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed", "OnRandomHuntPressed");
        Assert.Equal(-1, Constants.Selected_Level);
        Assert.True(Shown(m.Main2));
        Assert.False(Shown(m.LevelsMain));
        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed");
        Host.Run(5);
        Assert.Equal("LevelScene1", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    // Back and Escape do nothing while back is not allowed (as during a tutorial).
    [Fact]
    public void BackRefusedWhileNotAllowed()
    {
        Menu();
        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed");
        Constants.IsBackAllowed = false;
        Run("key Escape");
        Press("MainMenu", "OnBackButtonPressed");
        Assert.True(Shown(m.LevelsMain));
        Constants.IsBackAllowed = true;
        Press("MainMenu", "OnBackButtonPressed");
        Assert.False(Shown(m.LevelsMain));
    }

    [Fact]
    public void J04_MissionList()
    {
        ServerPreference.AddXP(100);
        Menu();
        Assert.True(State("5", "SerialCurrent").activeSelf);
        Assert.False(State("5", "SerialNew").activeSelf);
        Assert.False(State("6", "SerialCurrent").activeSelf);
        Assert.True(State("6", "SerialNew").activeSelf);
        Assert.Equal("27", Obj("5").GetComponent<LevelButtonController>().KPCount[0].text);
        Assert.Equal("97", Obj("16").GetComponent<LevelButtonController>().KPCount[0].text);

        var open = Find<EpisodeButtonScript>();
        var shut = Obj("Episode2").GetComponent<EpisodeButtonScript>();
        Assert.False(open.lockSprite.activeSelf);
        Assert.True(open.collider.enabled);
        Assert.True(shut.lockSprite.activeSelf);
        Assert.False(shut.collider.enabled);
        Assert.Equal("UNLOCK AT LEVEL 4", shut.text.text);

        // Taps on a locked episode or mission do nothing.
        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed", "OnSerialHuntPressed2");
        Run("send Episode2", "send 6 OnSerialHuntPressed");
        Assert.True(Shown(m.LevelsMain) && Constants.CURRENT_EPISODE == 1);
        Assert.Equal(0, Constants.CashReward);

        Run("send Episode1", "send 3 OnSerialHuntPressed");
        Assert.Equal(300, Constants.CashReward);
        Assert.Equal("Destroy every enemy tank.", Constants.Level_Message);
        Assert.Equal(15, Constants.Level_XP);
        Assert.Equal(15, LMC.calculateKp(LMC.currentLevelData));
        Host.Run(6);
        Assert.Equal("LevelScene3", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J05_LaunchMission()
    {
        ServerPreference.AddXP(30);
        Menu();
        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed");
        Run("send 3 OnSerialHuntPressed");
        Host.Run(1);
        Assert.True(Find<Tank3DSoundManager>().Garage.isPlaying);
        Assert.False(Shown(m.LevelsMain));
        Assert.Equal(10, EnergyManager.EnergyValue);
        Host.Run(5);
        Assert.Equal("LevelScene3", Application.loadedLevelName);
        Assert.Equal(9, EnergyManager.EnergyValue);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoEnergyOpensEnergyPanel()
    {
        for (int i = 0; i < 10; i++) EnergyManager.UseEnergy();
        Menu();
        Press("MainMenu", "OnPlayButtonPressed", "OnPlayButtonPressed");
        Press("1", "OnSerialHuntPressed");
        Assert.True(Shown(m.Energy));
        Host.Run(6);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, EnergyManager.EnergyValue);
        Assert.Equal(0, m.energyBars.Count(b => b.activeSelf));
    }
}
