using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void Menu()
    {
        Kit.Fill(Kit.Add<Tank3DSoundManager>("SoundManager"));
        Kit.Make("Main Camera", Kit.Make("CameraRig").transform, "MainCamera", typeof(Camera));
        Kit.Make("Scenery", Kit.Add<EnvironmentManager>("Environment", null, Constants.T_ENV_LOCATOR));

        var shop = Kit.Add<WorkshopTouchHandler>("Workshop");
        // The tank turns by drags only in the store (NewStoreScript enables the handler and frees the body).
        var body = shop.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.angularDrag = 5;
        shop.enabled = false;
        shop.transform.localEulerAngles = new Vector3(0, -33.6f, 0);
        shop.workShopCam = Kit.Fill(Kit.Add<AnimateTweenUsingPositionRotationArray>("WorkshopCam"), 6).gameObject;
        Kit.Fill(shop);
        Kit.Make("PlayerTank", shop, null, typeof(Animation), typeof(MenuTankTrackScript));

        var menu = Kit.Add<MainMenu>("MainMenu");
        var store = Kit.Add<NewStoreScript>("Store");
        var panel = Kit.Add<ItemUpgradePanel>("UpgradePanel");
        menu.StorePrefab = store.gameObject;
        store.MenuScript = menu;
        panel.store = store;
        menu.UpgradePanel = panel;
        menu.workshopTouchHandler = shop;
        var iap = Kit.Add<IAPScreenManager>("IAPScreen");
        iap.MenuScript = menu;
        menu.IAPScreen = iap.IAPScreen = Kit.Fill(iap.gameObject.AddComponent<AnimateTweenUsingPositionArray>(), 6);
        Kit.Fill(iap);
        Kit.Fill(menu, 10);
        menu.mEnergyBar.max = 10;
        foreach (var bar in menu.energyBars) Kit.Make("Blip", bar.transform).Off();
        foreach (var f in new Component[] { menu.tutorialFlow1, menu.tutorialFlow4, menu.tutorialFlow5, menu.sparks.transform, menu.errorScreen }) f.gameObject.SetActive(false);
        menu.BG.gameObject.AddComponent<AudioSource>();
        Kit.Fill(menu.Leaderboard.gameObject.AddComponent<LeaderboardViewHandler>());
        menu.RateUs.gameObject.AddComponent<RateUsScript>();
        panel.RetryScreen = menu.errorScreen;
        Kit.Fill(panel);

        Kit.Share(menu, store, "RifleBottomBar", "MachineBottomBar", "SpecialBottomBar", "GunsModel", "ButtonsCategorySection",
            "tutorialFlow2", "tutorialFlow4", "IAPScreen", "UpgradePanel");
        Kit.Set(store, "MainScreenBottomBar", menu.StoreCategoryBottom, "MainScreenTitle", menu.StoreTitle,
            "MainScreenOffersButton", menu.OffersButtons, "CategoryScreenUpgrdaesection", menu.CategoryUpgradeSection);
        store.Guns = Each(4, i => Kit.Make("Tank" + (i + 1), store));
        store.GunNames = Each(4, i => Kit.Add<TextMesh>("TankName" + (i + 1), store));
        store.GunLevelPrice = Each(4, i => Prices(i + 1, store));
        store.PurchaseMenuStats = Stats("PurchaseStats", store);
        store.upgradeMenuStats = Stats("UpgradeStats", store);
        Kit.Fill(store, 9);
        store.txtPlayerCoins.text = store.txtPlayerCash.text = "0";
        store.tutorialFlow3.gameObject.SetActive(false);
        Kit.Make("Message1", store.tutorialFlow3);
        Kit.Make("Message2", store.tutorialFlow3).Off();
        Kit.Make("Btn_CashUpdate", store.upgradeButtons.transform);
        Kit.Make("Coins", store.ButtonBuyGun.transform);
        Kit.Make("Cash", store.ButtonBuyGun.transform);
        store.flareobject.SetActive(false);
        var texts = new[] { store.DamageText, store.StabilityText, store.ZoomText, store.ClipSize };
        var texts1 = new[] { store.DamageText1, store.StabilityText1, store.ZoomText1, store.ClipSize1 };
        foreach (var t in texts.Concat(texts1)) t.gameObject.AddComponent<ScaleAnimation>().enabled = false;
        foreach (var stats in new[] { store.PurchaseMenuStats, store.upgradeMenuStats })
            foreach (var bar in stats.attributeStatsFiller)
                bar.valueText = (stats == store.PurchaseMenuStats ? texts : texts1)[Stat(bar.attribute)];

        Kit.Fill(Kit.Add<InAppScreenHandler>("InAppScreen"));
        Kit.Add<PromoScreenScript>("PromoScreen");

        for (int e = 1; e <= 4; e++)
        {
            var episode = Kit.Add<EpisodeButtonScript>("Episode" + e);
            episode.gameObject.AddComponent<BoxCollider>();
            episode.unlockLevel = 1 + (e - 1) * 3;
            var open = episode.gameObject.AddComponent<NGUIButtonOnClickFire>();
            open.target = menu.gameObject;
            open.message = "OnSerialHuntPressed" + e;
            Kit.Fill(episode).lockSprite.SetActive(false);
            var list = Kit.Add<LevelButtonsInitializer>("Missions" + e);
            list.scroll = Kit.Add<tk2dUIScrollableArea>("Scroll" + e);
            list.content = Kit.Make("Content" + e).transform;
            foreach (int m in MissionsOf(e))
            {
                var b = Kit.Add<LevelButtonController>(m.ToString(), list);
                b.Episode = e;
                b.level = m;
                b.unlockXP = 5 * m * (m - 1);
                b.reward = 100 * m;
                b.message = "Destroy every enemy tank.";
                // The current and played states take the tap for the button, the locked one doesn't; nothing shows the played state.
                Kit.Make("SerialNew", b);
                foreach (var state in new[] { "SerialCurrent", "SerialOld" })
                {
                    var tap = Kit.Make(state, b, null, typeof(BoxCollider), typeof(NGUIButtonOnClickFire)).GetComponent<NGUIButtonOnClickFire>();
                    tap.target = b.gameObject;
                    tap.message = "OnSerialHuntPressed";
                    tap.gameObject.SetActive(state == "SerialCurrent");
                }
                Kit.Fill(b, 1, null, "currentState", "lockedState", "previosState");
            }
        }

        var tutorials = Kit.Add<Tank3DMenuTutorialManager>("MenuTutorial");
        tutorials.PrePlayTutorial = Kit.Add<Tank3DBeforePlayTutorial>("BeforePlayTutorial", tutorials);
        var options = Kit.Add<NGUIButtonOnClickFire>("OptionsButton");
        options.target = menu.gameObject;
        options.message = "OnOptionsPressed";
        tutorials.PrePlayTutorial.OptionsButton = options.transform;
        tutorials.PostPlayTutorial = Kit.Add<Tank3DPostPlayTutorial>("PostPlayTutorial", tutorials);
        foreach (Component t in new Component[] { tutorials.PrePlayTutorial, tutorials.PostPlayTutorial })
        {
            Kit.Fill(t);
            foreach (var child in t.GetComponentsInChildren<Transform>(true).Where(c => c.name.EndsWith("Enforcer")).ToList())
            {
                child.gameObject.SetActive(false);
                Kit.Add<TextMesh>("Text", child);
            }
            t.gameObject.SetActive(false);
        }

        var play = Kit.Add<MenuDoorOpenPlayButtonHook>("PlayButton");
        play.target = menu.gameObject;
        play.message = "OnPlayButtonPressed";
        Kit.Fill(play);
        Kit.Fill(Kit.Add<LightIntensityAnimator>("Lights"), 2);
        Kit.Add<UIRotate>("Spinner");
        var offers = Kit.Add<NGUIButtonOnClickFire>("OffersButton");
        offers.target = menu.gameObject;
        offers.message = "OnOffersPressed";
        var env = Kit.Fill(Kit.Add<TempEnvColor>("EnvColorButton"));
        env.matSkybox = Kit.Material("Skybox");
        var colors = Kit.Fill(Kit.Add<ChangeTankScript>("TankColorButton"), 2);
        colors.colors = new[] { Color.green, Color.red };
        var textures = Kit.Fill(Kit.Add<ChangeTextureScript>("TextureButton"));
        textures.one = Kit.Material("Texture1");
        textures.two = Kit.Material("Texture2");
        textures.three = Kit.Material("Texture3");

        // Screens slide between on screen (positionTarget 0) and off screen (1), where they start.
        foreach (var t in Host.Objects.SelectMany(o => o.GetComponents<AnimateTweenUsingPositionArray>()))
            if (t.GetType() == typeof(AnimateTweenUsingPositionArray) && t.positionTarget.All(p => p == Vector3.zero))
                t.transform.localPosition = t.positionTarget[1] = new Vector3(0, -20, 0);
    }

    static int Stat(STATCONSTANTS.TANK_UPGRADES a)
    {
        return a == STATCONSTANTS.TANK_UPGRADES.TURRET ? 0 : a == STATCONSTANTS.TANK_UPGRADES.ARMOR ? 1 : a == STATCONSTANTS.TANK_UPGRADES.BARREL ? 2 : 3;
    }

    static StatsPanel Stats(string name, Component parent)
    {
        var stats = Kit.Add<StatsPanel>(name, parent);
        stats.attributeStatsFiller = Each(4, i =>
        {
            var bar = Kit.Add<TankUpgradesFillerBar>(((STATCONSTANTS.TANK_UPGRADES)i).ToString(), stats);
            bar.attribute = (STATCONSTANTS.TANK_UPGRADES)i;
            return Kit.Fill(bar, 1, null, "valueText");
        });
        return stats;
    }

    // Ten levels of cash and gold prices rising with the tank and the level.
    static UpgradePrices Prices(int tank, Component parent)
    {
        var p = Kit.Add<UpgradePrices>("Prices" + tank, parent);
        int[] cash = Each(10, l => 100 * tank * (l + 1)), gold = Each(10, l => tank * (l + 1));
        p.GunDamageCashCost = p.GunStabilityCashCost = p.GunZoomCashCost = p.GunClipSizeCashCost = cash;
        p.GunDamageGoldCost = p.GunStabilityGoldCost = p.GunZoomGoldCost = p.GunClipSizeGoldCost = gold;
        return p;
    }
}
