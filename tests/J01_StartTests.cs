using UnityEngine;
using Xunit;

public class J01_StartTests : GameTest
{
    [Fact]
    public void J01_Start()
    {
        Start();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("HYDRUS", STATCONSTANTS.gunNames[0]);
        Assert.True(AdManager.interstitial.IsLoaded());
        foreach (var (name, text) in new[] { ("coinCurrency", "0"), ("cashCurrency", "0"), ("levelNumber", "1"), ("killCount", "0"),
            ("soundLabel", "Sounds / On"), ("musicLabel", "Music / On"), ("notificationLabel", "Notification / On") })
            Assert.Equal(text, Text(name));
        Assert.Equal(0f, Find<MainMenu>().levelBar.localScale.x);
        Assert.True(Find<MainMenu>().BG.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Host.Errors);
    }

    // A returning player: the saved wallet, XP and settings show; a second start keeps the one in-app handler.
    [Fact]
    public void StartShowsSavedPlayer()
    {
        ServerPreference.AddGold(25);
        ServerPreference.AddCash(1500);
        ServerPreference.AddXP(250);
        ServerPreference.AddKP(19);
        PreferenceManager.setSoundStatus(false);
        PreferenceManager.setMusicStatus(false);
        PreferenceManager.setNotificationStatus(false);
        Start();
        foreach (var (name, text) in new[] { ("coinCurrency", "25"), ("cashCurrency", "1500"), ("levelNumber", "3"), ("killCount", "19"),
            ("soundLabel", "Sounds / Off"), ("musicLabel", "Music / Off"), ("notificationLabel", "Notification / Off") })
            Assert.Equal(text, Text(name));
        Assert.Equal(0.5f, Find<MainMenu>().levelBar.localScale.x, 3);
        Assert.False(Find<MainMenu>().BG.GetComponent<AudioSource>().isPlaying);

        Start();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(InAppHandler)));
        Assert.Empty(Host.Errors);
    }
}
