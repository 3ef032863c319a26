using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    static NewStoreScript Store => Find<NewStoreScript>();
    static IAPScreenManager Iap => Find<IAPScreenManager>();
    static bool Shown(Component c) => c.transform.localPosition == c.GetComponent<AnimateTweenUsingPositionArray>().positionTarget[0];
    static bool Logged(string e) => GA.API.Design.Events.Contains(e);
    static float Bar(StatsPanel p, int i) => p.attributeStatsFiller[i].transform.localScale.x;
    static float NextBar(StatsPanel p, int i) => p.attributeStatsFiller[i].UpgradeNextValueBar.transform.localScale.x;

    static void Wallet(int gold, int cash)
    {
        ServerPreference.AddGold(gold);
        ServerPreference.AddCash(cash);
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        PreferenceManager.setGameTutorialShown();
        Start();
    }

    [Fact]
    public void J11_TankUpgrades()
    {
        Wallet(10, 1000);
        Run("send MainMenu OnPlayButtonPressed", "send MainMenu OnUpgradePressed", "send Store OnDamage");
        Assert.Equal("100", Text("txtGunUpgradeCostCash"));
        Assert.Equal("1", Text("txtGunUpgradeCostCoins"));
        Assert.True(Store.upgradeMenuStats.attributeStatsFiller[0].UpgradeNextValueBar.activeSelf);
        Assert.False(Store.upgradeMenuStats.attributeStatsFiller[2].UpgradeNextValueBar.activeSelf);

        Run("send Store OnUpgradeWithCash", "wait 1");
        Assert.True(Shown(Store.UpgradeConfirmation));
        Run("send Store OnUpgradeConfirmationYes", "wait 1.5");
        Assert.Equal("22", Text("DamageText1"));
        Assert.Equal(1, PreferenceManager.getAirGunDamageLevel(0));
        Assert.Equal("200", Text("txtGunUpgradeCostCash"));
        Assert.Equal(900, ServerPreference.GetCash());
        Assert.Equal("900", Find<MainMenu>().cashCurrency.text);
        Assert.Equal("900", Text("txtPlayerCash"));
        Assert.False(Shown(Store.UpgradeConfirmation));
        Assert.Equal(1 / 9f, Bar(Store.upgradeMenuStats, 0), 3);
        Assert.Equal(2 / 9f, NextBar(Store.upgradeMenuStats, 0), 3);
        Assert.Equal(1 / 9f, Bar(Store.PurchaseMenuStats, 0), 3);

        Run("send Store OnZoom", "send Store OnUpgradeWithCoins", "send Store OnUpgradeConfirmationYes", "wait 1.5");
        Assert.Equal("2.80", Text("ZoomText1"));
        Assert.Equal(1 / 9f, Bar(Store.upgradeMenuStats, 1), 3);
        Assert.Equal(2 / 9f, NextBar(Store.upgradeMenuStats, 1), 3);
        Assert.Equal(9, ServerPreference.GetGold());
        Assert.Equal("9", Find<MainMenu>().coinCurrency.text);
        Assert.Equal("9", Text("txtPlayerCoins"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UpgradeRefusedByServerIsRestoredAndRefunded()
    {
        Wallet(0, 0);
        Constants.setPlayerCoins(5); // the screen wallet holds coins the server never gave
        Run("send MainMenu OnPlayButtonPressed", "send MainMenu OnUpgradePressed", "send Store OnStability",
            "send Store OnUpgradeWithCoins", "send Store OnUpgradeConfirmationYes", "wait 1.5");
        Assert.Equal("100.00%", Text("StabilityText1"));
        Assert.Equal(0, PreferenceManager.getAirGunStabilityLevel(0));
        Assert.Equal(5, Constants.getPlayerCoins());
        Assert.Equal(0, ServerPreference.GetGold());
        Assert.False(ItemUpgradeManager.getIsUpgradePending());

        Run("send Store OnClipSize", "send Store OnUpgradeWithCash", "wait 2");
        Assert.True(Find<MainMenu>().isIAPView);
        Assert.True(Shown(Iap.IAPScreen));
        Assert.True(Shown(Iap.CashPanel));
        Assert.False(Shown(Iap.CoinsPanel));
        Assert.False(Shown(Store.UpgradeConfirmation));
        Assert.Equal("TankArea:Upgrades:Engine:CashUpgrade:UpgradeFail:IAPScreen", Constants.IAPEventFlowString);

        // An upgrade left pending by the last run, in coins and cash, settles at the next start: too little cash keeps the coins.
        ServerPreference.AddGold(1);
        ItemUpgradeManager.setIsUpgradePending(1);
        ItemUpgradeManager.setGoldDelta(1);
        ItemUpgradeManager.setCashDelta(100);
        Start();
        Assert.Equal(1, ServerPreference.GetGold());
        Assert.False(ItemUpgradeManager.getIsUpgradePending());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UpgradesStopAtTopLevelWithStatsAtMax()
    {
        Wallet(100, 0);
        Run("send MainMenu OnPlayButtonPressed", "send MainMenu OnUpgradePressed");
        for (int i = 0; i < 10; i++)
            Run("send Store OnDamage", "send Store OnUpgradeWithCoins", "send Store OnUpgradeConfirmationYes");
        Run("wait 1.5");
        Assert.Equal(10, PreferenceManager.getAirGunDamageLevel(0));
        Assert.Equal(STATCONSTANTS.GunMaxDamage[0], PreferenceManager.getAirGunDamage(0));
        Assert.Equal("38", Text("DamageText1"));
        Assert.False(Store.upgradeButtons.activeSelf);
        Assert.Equal(100 - 55, ServerPreference.GetGold());
        Run("send Store OnStability");
        Assert.True(Store.upgradeButtons.activeSelf);
        Assert.Equal("1", Text("txtGunUpgradeCostCoins"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J12_Tanks()
    {
        Wallet(300, 0);
        Constants.isComingFromTutorial = true; // the store's visit after the tutorial mission gives 50 coins
        Run("send MainMenu OnPlayButtonPressed", "send Store OnRifle", "send Store Rifle2", "wait 1");
        Assert.Equal("250", Text("GunPrice"));
        Assert.Equal(new[] { "AK 47", "Auto Rifle" }, new[] { STATCONSTANTS.gunNames[5], STATCONSTANTS.gunNames[25] });
        Assert.True(Store.ButtonBuyGun.activeSelf);
        Assert.True(Store.ButtonBuyGun.transform.Find("Coins").gameObject.activeSelf);
        Assert.False(Store.ButtonquipGun.activeSelf);
        Assert.True(Store.Guns[1].activeSelf);
        Assert.False(Store.Guns[0].activeSelf);

        Run("send Store OnBuyGun");
        Assert.True(Store.gunBuySound.isPlaying);
        Assert.True(Constants.getIsGunUnLocked(2));
        Assert.Equal(100, ServerPreference.GetGold());
        Assert.False(Store.ButtonBuyGun.activeSelf);
        Assert.True(Store.ButtonquipGun.activeSelf);

        Run("send Store OnSelectGun", "wait 1");
        Assert.Equal(2, PreferenceManager.getSelectedGun());
        Assert.Equal("100", Text("txtPlayerCoins"));
        Assert.Equal(MainMenu.View.START2, Find<MainMenu>().currentView);
        Assert.True(Store.Guns[1].activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TankTooDearOpensOfferAndPromoSellsAtDiscount()
    {
        Wallet(100, 0);
        Run("send MainMenu OnPlayButtonPressed", "send Store OnRifle", "send Store Rifle3", "send Store OnBuyGun", "wait 2");
        Assert.True(Logged("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank3:Buy:BuyGold520:Fail"));
        Assert.False(Constants.CashSelected);
        Assert.True(Shown(Iap.IAPScreen));
        Assert.True(Shown(Iap.CoinsPanel));
        Assert.False(Constants.getIsGunUnLocked(3));
        Assert.Equal(100, ServerPreference.GetGold());
        Run("send Store OnSelectGun");
        Assert.Equal(1, PreferenceManager.getSelectedGun());

        PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddHours(1).Ticks.ToString());
        Run("send Store Rifle2");
        Assert.Equal("50", Text("GunPrice"));
        Run("send Store OnBuyGun", "wait 1");
        Assert.True(Constants.getIsGunUnLocked(2));
        Assert.Equal(50, ServerPreference.GetGold());
        Assert.Equal("50", Text("txtPlayerCoins"));
        Assert.True(Store.ButtonquipGun.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J13_InAppPurchases()
    {
        Wallet(0, 0);
        Run("send MainMenu OnAdCashPressed", "wait 2");
        Assert.True(Shown(Iap.IAPScreen));
        Assert.True(Shown(Iap.CashPanel));
        Assert.False(Shown(Iap.CoinsPanel));
        Run("send IAPScreen Offer7Selected", "wait 0.1");
        Assert.True(Logged("IAPScreen:AddCash:BuyCash3750:Fail"));
        Run("send IAPScreen onBACK", "wait 1");
        Assert.False(Shown(Iap.CashPanel));
        Run("send IAPScreen onBACK", "wait 1");
        Assert.False(Shown(Iap.IAPScreen));
        Assert.False(Find<MainMenu>().isIAPView);

        Run("send MainMenu OnAdCoinsPressed", "wait 2");
        Assert.True(Shown(Iap.CoinsPanel));
        var offers = new[] { "1", "2", "3", "4", "5", "6", "6a", "7", "8", "9", "10", "11", "12", "12a" };
        foreach (var o in offers) Run("send IAPScreen Offer" + o + "Selected");
        Run("send IAPScreen removeAdsSelected", "send MainMenu OnRemoveAdsPressed", "send MainMenu OnRestorePressed", "wait 0.1");
        // every offer failed, as the first cash offer did
        Assert.Equal(offers.Length + 1, GA.API.Design.Events.Count(e => e.EndsWith(":Fail")));

        var screen = Find<InAppScreenHandler>();
        Assert.True(screen.CoinsPanel.activeSelf);
        Run("send InAppScreen Offer5Selected", "send InAppScreen OnClosePressed");
        Assert.False(screen.gameObject.activeSelf);
        Constants.CashSelected = true;
        screen.gameObject.SetActive(true);
        Assert.True(screen.CashPanel.activeSelf);
        Assert.False(screen.CoinsPanel.activeSelf);

        Host.Run(0.5f);
        Assert.False(PreferenceManager.AdsRemoved);
        Assert.Equal(0, ServerPreference.GetGold() + ServerPreference.GetCash() + Constants.getPlayerCoins() + Constants.getPlayerCash());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PaidAnswerIsStillVerifiedAndRefused()
    {
        Wallet(0, 0);
        Run("send MainMenu OnAdCashPressed", "wait 2", "send IAPScreen Offer8Selected");
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent("{\"productId\":\"tt0009\",\"orderId\":\"1\",\"purchaseState\":0}", "sig");
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent("not json", "sig");
        GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase> { new GooglePurchase { productId = "tt0010", originalJson = "{}", signature = "s" } }, new List<GoogleSkuInfo>());
        Host.Run(1);
        Assert.Equal(0, ServerPreference.GetCash());
        Assert.Equal("0", Find<MainMenu>().cashCurrency.text);
        Assert.False(PreferenceManager.AdsRemoved);
        Assert.Empty(Host.Errors);
    }

    static MoPubAndroidManager.INTERSTITIAL_STATES MoPub => MoPubAndroidManager.INTERSTITIAL_AD_STATE;

    static void Level()
    {
        SwitchScreenScript.Target = "LevelScene2";
        Host.LoadScene("LoadingScene");
        Run("wait 1");
    }

    // A mission from its start to its end and back to the menu.
    static void Mission()
    {
        Level();
        Run("send Hud lvlComplete", "wait 1", "send LevelWinFail OnMainMenu", "wait 1");
    }

    [Fact]
    public void J14_Ads()
    {
        Wallet(0, 0);
        Assert.True(AdManager.interstitial.IsLoaded());
        Run("send MainMenu OnPlayButtonPressed", "send Store OnRifle", "send MainMenu OnAdCoinsPressed");
        Assert.Equal(new[] { "main_menu", "store_open", "iap_open" }, UpsightAdmanager.Placements);
        AdManager.ShowAdmobInterstitial(); // as LevelCompleteFailScript does at a shooter level's end
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.ShowCount);
        Assert.True(AdManager.interstitial.IsLoaded());

        Mission();
        Assert.Equal(1, AdManager.AD_COUNT);
        Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.NOT_LOADED, MoPub);
        Assert.Equal(new[] { "level_complete", "main_menu" }, UpsightAdmanager.Placements.Skip(3));
        Level();
        Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.LOADED, MoPub);
        Run("send Hud lvlComplete", "wait 1", "send LevelWinFail OnMainMenu", "wait 1");
        Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.SHOWN, MoPub);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoAdsOnceRemoved()
    {
        Wallet(0, 0);
        Run("send MainMenu OnRestorePressed");
        GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase> { new GooglePurchase { productId = InAppHandler.InAppID_AdRemoval } }, new List<GoogleSkuInfo>());
        Assert.True(PreferenceManager.AdsRemoved);
        UpsightAdmanager.Placements.Clear();
        Run("send MainMenu OnPlayButtonPressed", "send Store OnRifle", "send MainMenu OnAdCoinsPressed");
        AdManager.ShowAdmobInterstitial();
        Mission();
        Mission();
        Assert.Empty(UpsightAdmanager.Placements);
        Assert.Equal(0, GoogleMobileAds.Api.InterstitialAd.ShowCount);
        Assert.Equal(MoPubAndroidManager.INTERSTITIAL_STATES.NOT_LOADED, MoPub);
        Assert.Empty(Host.Errors);
    }
}
