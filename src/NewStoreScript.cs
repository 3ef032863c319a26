/*
 * Runs the store screen where the player picks a gun by category, sees its stats and price, buys
 * or equips it, and pays cash or coins to upgrade one of four stats. Category handlers tween the
 * menus and call a per-gun selector, which sets the shared gunMoveCounter index, refreshes the
 * stat labels and, once the model tween finishes, swaps the visible model in ChangeGun. Upgrade
 * selectors record UpdateId and the price to charge; the OnUpgradeWith handlers check the balance
 * and open either the confirmation panel or the purchase screen; OnUpgradeConfirmationYes then
 * applies the step, raises the level, charges the player and reports the result. Balances live in
 * Constants and saved stats and levels in PreferenceManager; gun ids are 1-based, while arrays and
 * gunMoveCounter are 0-based.
 */
using UnityEngine;
using System.Collections;

public class NewStoreScript : MonoBehaviour {
    /// <summary>
    /// These three events start with an empty delegate, so Invoke and direct calls work with no
    /// subscribers attached; the events declared further down have no initializer and are
    /// null-checked before they are raised.
    /// </summary>
    public static event System.Action OnDamageEvent = delegate { };
    public static event System.Action OnClipSizeEvent = delegate {};
    public static event System.Action UpgradeWithCashEvent = delegate { };

    public TextMesh txtPlayerCash;
    public TextMesh txtPlayerCoins;

    public TextMesh txtGunUpgradeCost;
    public TextMesh txtGunPrice;
    public TextMesh txtGunTitle; 

    public GameObject selectedSprite;
    public GameObject lockSprite;
    public GameObject gunUpgradeBarSprite;
    public GameObject GunUpgradePanel;
    public GameObject GunBuyPanel;
    public GameObject GunsModelParent;

    public GameObject[] GunsModelArray;

    public GameObject CoinBuyPanel;

    public GameObject[] DownSprites;
    public GameObject[] DownSpritesUpgrade;
    public GameObject[] DownSpritesRifle;
    public GameObject[] DownSpritesSniper;
    public GameObject[] DownSpritesSpecial;
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray MainScreenBottomBar;
    public AnimateTweenUsingPositionArray CategoryScreenUpgrdaesection;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray MainScreenTitle;
    public AnimateTweenUsingPositionArray MainScreenOffersButton;
    public AnimateTweenUsingPositionArray UpgradeConfirmation;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public TextMesh UpGradeConfirmationText;
    public TextMesh UpGradeArriveText;
    public GameObject[] Guns;
    public TextMesh[] GunNames;
    /// <summary>
    /// Zero-based gun index into Guns, GunLevelPrice and the STATCONSTANTS arrays; the matching gun
    /// id is gunMoveCounter + 1. Within a category the values are not contiguous: the rifle row
    /// uses 0–4, then 17, 18, 19 and 24.
    /// </summary>
    private int gunMoveCounter = 0;
    public MainMenu MenuScript;

    public GameObject ButtonBuyGun;
    public GameObject ButtonquipGun;
    public TextMesh DamageText;
    public TextMesh DamageText1;
    public TextMesh StabilityText;
    public TextMesh StabilityText1;
    public TextMesh ZoomText;
    public TextMesh ZoomText1;
    public TextMesh ClipSize;
    public TextMesh ClipSize1;
    public TextMesh GunPrice;
    public TextMesh txtGunUpgradeCostCoins;
    public TextMesh txtGunUpgradeCostCash;
    /// <summary>
    /// Set only in Awake, so the first UpdateGunsStats call is the one that toggles the gun models;
    /// UpdateGunsStats clears it again.
    /// </summary>
    private bool isFromAwake = false;

    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow3;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    public AnimateTweenUsingPositionArray IAPScreen;

    public UpgradePrices[] GunLevelPrice;
    public AnimateTweenUsingPositionArray UgrdaeSpeedUp;
    public GameObject flareobject;

    /// <summary>
    /// Amounts charged when an upgrade is confirmed. The four stat selectors set them, and
    /// CashUpgrade decides which of the two is deducted.
    /// </summary>
    private int RequiredCoins = 0;
    private int RquiredCash = 0;

    /// <summary>
    /// True only between a confirmed upgrade and the selector call that follows it. In that window
    /// the selectors price the level that was just bought (lvl - 1) instead of the next one.
    /// </summary>
    private bool IsFromUpdate = false;

    /// <summary>
    /// DelayedUpdateId is read by waittimer as 1 to 4, for damage, stability, zoom and capacity.
    /// This is offset by one from UpdateId, which runs 0 to 3.
    /// </summary>
    int DelayedUpdateId = 0;
    int DelayedGunId = 0;

    public StatsPanel PurchaseMenuStats;
    public StatsPanel upgradeMenuStats;
    public GameObject upgradeButtons;
    public AudioSource gunBuySound;

    public ItemUpgradePanel UpgradePanel;

    /// <summary>
    /// Which stat is selected for upgrade: 0 turret/damage, 1 armor/stability, 2 barrel/zoom, 3
    /// engine/capacity. It is set by the four selectors and read by the upgrade and confirmation
    /// handlers.
    /// </summary>
    private int UpdateId;
    /// <summary>
    /// Set true by the cash path and false by the coin path just before the confirmation panel
    /// opens, so the Yes handler knows which balance to charge.
    /// </summary>
    private bool CashUpgrade = true;

    public static event System.Action OnStorePlayPressed;
    public static event System.Action OnGunUpgraded;
    public static event System.Action OnShieldUpgraded;

    void Awake()
    {
        isFromAwake = true;
        // getSelectedGun is 1-based, hence the -1. Because isFromAwake is true, this call also
        // shows only the selected gun's model. OnDamage(false) then opens the turret upgrade tab
        // without moving the workshop camera.
        UpdateGunsStats(PreferenceManager.getSelectedGun() - 1);
        OnDamage(false);

        // GunNames and STATCONSTANTS.gunNames are matched by index, so gunNames needs at least as
        // many entries as there are labels.
        for (int i = 0; i < GunNames.Length; i++)
        {
            GunNames[i].text = Constants.ResolveTextSize(STATCONSTANTS.gunNames[i],11);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Takes a zero-based gun index and writes each stat into both of its labels. "N2" gives two
    /// decimals with group separators according to the current culture, so 1234.5 becomes
    /// "1,234.50" under en-US.
    /// </summary>
    public void UpdateGunsStats(int index)
    {
        StabilityText.text = PreferenceManager.getAirGunStability(index).ToString("N2") + "%";
        StabilityText1.text = PreferenceManager.getAirGunStability(index).ToString("N2") + "%";
        ZoomText.text = PreferenceManager.getAirGunZoom(index).ToString("N2");
        ZoomText1.text = PreferenceManager.getAirGunZoom(index).ToString("N2");
        
        // Mathf.RoundToInt sends .5 values to the even neighbour, so a damage of 12.5 shows as 12
        // and 13.5 shows as 14.
        DamageText.text = Mathf.RoundToInt(PreferenceManager.getAirGunDamage(index)).ToString();
        Debug.Log("DamageFromPref"+ PreferenceManager.getAirGunDamage(index));
        DamageText1.text = Mathf.RoundToInt(PreferenceManager.getAirGunDamage(index)).ToString();
        ClipSize.text = PreferenceManager.getAirGunCapacity(index).ToString("N2");
        ClipSize1.text = PreferenceManager.getAirGunCapacity(index).ToString("N2");

        // Both stat panels rescale their fill bars for the same index, keeping the purchase and
        // upgrade views in step with the text.
        PurchaseMenuStats.updateFillerScales(index);
        upgradeMenuStats.updateFillerScales(index);

        // Only the call made from Awake toggles the models, showing Guns[index] and hiding the
        // rest. Later selections swap models through ChangeGun instead, once the model tween ends.
        if (isFromAwake)
        {
            for (int i = 0; i < Guns.Length; i++)
            {
                if (index == i)
                {
                    Guns[i].gameObject.SetActive(true);
                }
                else
                {
                    Guns[i].gameObject.SetActive(false);
                }
            }
            isFromAwake = false;
        }
    }
    /// <summary>
    /// Sends the three main-screen pieces to tween position 1 with no delay. The category handlers
    /// call this before bringing in their own bars, which run on delays of 0.5 to 0.7 seconds.
    /// </summary>
    private void MoveMainScreenItems()
    {
        MainScreenBottomBar.MoveToPostion(1,false, 0.0f);
        MainScreenOffersButton.MoveToPostion(1,false, 0.000f);
        MainScreenTitle.MoveToPostion(1, false, 0.000f);
    }
    /// <summary>
    /// Parameterless entry to the rifle category, which opens on the first rifle. CheckGunStatus(1)
    /// runs before gunMoveCounter is reset, so its buy-icon type uses the previous index. Rifle1
    /// later sets the counter to 0 and checks again, so the buttons end up matching gun 1.
    /// </summary>
    public void OnRifle()
    {
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank");
        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
        gunMoveCounter = 0;
        MoveMainScreenItems();
        // The staggered delays (0.5, 0.65, 0.7) bring the rifle bar, the category buttons and the
        // upgrade section in one after another.
        RifleBottomBar.MoveToPostion(0,false, 0.5f);
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0,false, 0.7f);
        Rifle1();
        // Tutorial path: flow step 2 is dismissed and step 3 is shown. The price label is
        // rewritten for gun index 0, and 50 coins are granted both locally and through
        // ServerPreference before the balance labels are animated.
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString(); 
            Constants.incrementPlayerCoins(50);
            ServerPreference.AddGold(50);
            updateCashCoin();
        }
        // The workshop touch handler's rigidbody is made non-kinematic and the handler is
        // re-enabled, so the model can be touched again. The workshop camera then returns to pose
        // 0.
        MenuScript.workshopTouchHandler.GetComponent<Rigidbody>().isKinematic = false;
        MenuScript.workshopTouchHandler.enabled = true;
        MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(0);
    }

    /// <summary>
    /// Same flow as the parameterless overload, but id picks the rifle and no category analytics
    /// event is logged. With the switch below, id 0 opens Rifle1, 1 opens Rifle2, 2 opens Rifle3,
    /// and any other value, 3 and 4 included, opens Rifle4.
    /// </summary>
    public void OnRifle(int id)
    {
        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
        gunMoveCounter = 0;
        MoveMainScreenItems();
        RifleBottomBar.MoveToPostion(0,false, 0.5f);
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0,false, 0.7f);
        switch (id)
        {
            case 0: Rifle1();
                break;
            case 1: Rifle2();
                break;
            case 2: Rifle3();
                break;
            case 4: Rifle4();
                break;
            default: Rifle4();
                break;
        }
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            Constants.incrementPlayerCoins(50);
            ServerPreference.AddGold(50);
            updateCashCoin();
        }
        MenuScript.workshopTouchHandler.GetComponent<Rigidbody>().isKinematic = false;
        MenuScript.workshopTouchHandler.enabled = true;
        MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(0);
    }

    /// <summary>
    /// Opens the second category, where selection lives in the sniper row. The sniper highlight is
    /// first set to slot 0 and then moved to slot 1 by Sniper2, which is the gun this category
    /// opens on.
    /// </summary>
    void OnMachineGun()
    {
        MenuScript.ItemSelected();
        setDownSpriteSniper(0);
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("MachineGun");
        setDownSprite(1);
        MoveMainScreenItems();
        MachineBottomBar.MoveToPostion(0,false, 0.5f);
        gunMoveCounter = 0;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0,false, 0.7f);
        Sniper2();
    }
    /// <summary>
    /// Opens the special category on gun index 8. The price label is written here and written again
    /// by Special1, which also sets the buy and equip buttons through CheckGunStatus.
    /// </summary>
    void OnSpecial()
    {
        MenuScript.ItemSelected();
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Specials");
        setDownSprite(2);
        setDownSpriteSpecial(0);
        MoveMainScreenItems();
        SpecialBottomBar.MoveToPostion(0,false, 0.5f);
        gunMoveCounter = 8;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0,false, 0.7f);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();  
        Special1();
    }

    /// <summary>
    /// The parameterless form always animates the camera to the turret pose. Awake instead calls
    /// the bool overload with false.
    /// </summary>
    void OnDamage()
    {
        OnDamage(true);
    }

    /// <summary>
    /// Selects the turret/damage upgrade for the currently equipped gun, not for gunMoveCounter. It
    /// also refreshes the cost labels, the required amounts, the tab highlight and the stat panel,
    /// and moves the camera only when animate is true.
    /// </summary>
    public void OnDamage(bool animate)        
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        int lvl = PreferenceManager.getAirGunDamageLevel(gun);
        // The upgrade buttons stay visible while the level is below 10. The cash button shows only
        // below level 6, so levels 6 to 9 can be bought with coins alone. A child named
        // Btn_CashUpdate must exist or FindChild returns null.
        upgradeButtons.SetActive(lvl < 10);
        if (lvl < 6)
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(true);
        else
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(false);
        OnDamageEvent.Invoke();
        if (lvl < 10)
        {
            // The labels show the price of the next step at the current level. At level 10 and
            // above this block is skipped and the labels and required amounts keep their old
            // values.
            txtGunUpgradeCostCoins.text = GunLevelPrice[gun].GetDamageCostGold(lvl).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[gun].GetDamageCost(lvl).ToString();

            // After a confirmed upgrade, the level has already been incremented, so lvl - 1 is the
            // level just bought. For example, buying at level 3 leaves lvl at 4: the labels show
            // the cost for level 4, while RequiredCoins and RquiredCash hold the cost for level 3,
            // which OnUpgradeConfirmationYes then deducts.
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[gun].GetDamageCostGold(lvl - 1);
                RquiredCash = GunLevelPrice[gun].GetDamageCost(lvl - 1);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[gun].GetDamageCostGold(lvl);
                RquiredCash = GunLevelPrice[gun].GetDamageCost(lvl);
            }
        }
        GAManager.LogDesignEvent("TankArea:Upgrades:Turret");
        UpGradeConfirmationText.text = "UPGRADE TURRET?";
        // UpdateId 0 tells the purchase handlers and the confirmation handler that the
        // turret/damage stat is the one being bought.
        UpdateId = 0;
        setDownSpriteUpgrade(0);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.TURRET);
        // Camera pose 1 frames the turret. The other stats use poses 3 (armor), 2 (barrel) and 4
        // (engine).
        if (animate)
            MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(1);
    }

    /// <summary>
    /// Passes false, so this path does toggle the cash button.
    /// </summary>
    void OnStability()
    {
        OnStability(false);
    }

    /// <summary>
    /// dontTouchButtons skips only the cash-button toggle; the whole button group still follows lvl
    /// &lt; 10. The pricing and IsFromUpdate logic match OnDamage, with UpdateId 1 and camera pose
    /// 3.
    /// </summary>
    public void OnStability(bool dontTouchButtons)
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        int lvl = PreferenceManager.getAirGunStabilityLevel(gun);
        upgradeButtons.SetActive(lvl < 10);

        if(!dontTouchButtons)
        {
            if (lvl < 6)
                upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(true);
            else
                upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(false);
        }
            
        if (lvl < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[gun].GetStabilityCostGold(lvl).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[gun].GetStabilityCost(lvl).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[gun].GetStabilityCostGold(lvl - 1);
                RquiredCash = GunLevelPrice[gun].GetStabilityCost(lvl - 1);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[gun].GetStabilityCostGold(lvl);
                RquiredCash = GunLevelPrice[gun].GetStabilityCost(lvl);
            }
        }
        GAManager.LogDesignEvent("TankArea:Upgrades:Armor");
        UpGradeConfirmationText.text = "UPGRADE ARMOR?";
        UpdateId = 1;
        setDownSpriteUpgrade(1);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ARMOR);
        MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(3);
    }

    /// <summary>
    /// Barrel/zoom selector, built the same way as OnDamage: it sets the button visibility, the
    /// next-level labels and the charge amounts (the bought level's price when IsFromUpdate is
    /// set), then UpdateId 2 and camera pose 2.
    /// </summary>
    void OnZoom()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        int lvl = PreferenceManager.getAirGunZoomLevel(gun);
        upgradeButtons.SetActive(lvl < 10);
        if (lvl < 6)
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(true);
        else
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(false);
        if (lvl < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[gun].GetZoomCostGold(lvl).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[gun].GetZoomCost(lvl).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[gun].GetZoomCostGold(lvl - 1);
                RquiredCash = GunLevelPrice[gun].GetZoomCost(lvl - 1);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[gun].GetZoomCostGold(lvl);
                RquiredCash = GunLevelPrice[gun].GetZoomCost(lvl);
            }
        }
        GAManager.LogDesignEvent("TankArea:Upgrades:Barrel");
        UpGradeConfirmationText.text = "UPGRADE BARREL?";
        UpdateId = 2;
        setDownSpriteUpgrade(2);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.BARREL);
        MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(2);
    }

    /// <summary>
    /// Engine/capacity selector. OnClipSizeEvent is raised before any level is read. UpdateId
    /// becomes 3 and the camera moves to pose 4.
    /// </summary>
    void OnClipSize()
    {
        OnClipSizeEvent.Invoke();
        int gun = PreferenceManager.getSelectedGun() - 1;
        int lvl = PreferenceManager.getAirGunCapacityLevel(gun);
        upgradeButtons.SetActive(lvl < 10);
        if (lvl < 6)
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(true);
        else
            upgradeButtons.transform.FindChild("Btn_CashUpdate").gameObject.SetActive(false);
        if (lvl < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[gun].GetClipSizeCostGold(lvl).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[gun].GetClipSizeCost(lvl).ToString();

            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[gun].GetClipSizeCostGold(lvl - 1);
                RquiredCash = GunLevelPrice[gun].GetClipSizeCost(lvl - 1);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[gun].GetClipSizeCostGold(lvl);
                RquiredCash = GunLevelPrice[gun].GetClipSizeCost(lvl);
            }
        }
        GAManager.LogDesignEvent("TankArea:Upgrades:Engine");
        UpGradeConfirmationText.text = "UPGRADE ENGINE?";
        UpdateId = 3;
        setDownSpriteUpgrade(3);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ENGINE);
        MenuScript.workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(4);
    }

    /// <summary>
    /// The event path gets a stat name only for UpdateId 0 to 3; any other value leaves
    /// "TankArea:Upgrades:GoldUpgrade". A balance equal to RequiredCoins is enough to proceed.
    /// CashUpgrade = false makes the Yes handler deduct coins.
    /// </summary>
    void OnUpgradeWithCoins()
    {
        string EventString = "TankArea:Upgrades";
        switch (UpdateId)
        {
            case 0:
                EventString += ":Turret";
                break;

            case 1:
                EventString += ":Armor";
                break;

            case 2:
                EventString += ":Barrel";
                break;

            case 3:
                EventString += ":Engine";
                break;
        }
        EventString += ":GoldUpgrade";
        GAManager.LogDesignEvent(EventString);
        if (Constants.getPlayerCoins() >= RequiredCoins)
        {
            UpgradeConfirmation.MoveToPostion(0, false, 0.0f);
            CashUpgrade = false;
        }
        else
        {
            // Not enough coins: the purchase view flag is set, the ad content is shown, and the
            // purchase screen tweens in after 0.2 seconds, receiving onGetCoinsNoGa once the tween
            // completes.
            EventString += ":UpgradeFail";
            GAManager.LogDesignEvent(EventString);
            // Open Coins IAP
            MenuScript.isIAPView = true;
            AdManager.ShowPHContent("iap_open");

            Constants.IAPEventFlowString = EventString + ":IAPScreen";
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);
            IAPScreen.MoveToPostion(0, false, 0.2f, new System.Action(() =>
            {
                IAPScreen.SendMessage("onGetCoinsNoGa");
            }));
        }
    }
    /// <summary>
    /// Cash twin of OnUpgradeWithCoins: it compares against RquiredCash and sets CashUpgrade =
    /// true. On failure the purchase screen is sent onGetCashNoGa after its tween.
    /// </summary>
    void OnUpgradeWithCash()
    {
        string EventString = "TankArea:Upgrades";
        switch (UpdateId)
        {
            case 0:
                EventString += ":Turret";
                break;

            case 1:
                EventString += ":Armor";
                break;

            case 2:
                EventString += ":Barrel";
                break;

            case 3:
                EventString += ":Engine";
                break;
        }
        EventString += ":CashUpgrade";
        GAManager.LogDesignEvent(EventString);
        if (Constants.getPlayerCash() >= RquiredCash)
        {
            UpgradeConfirmation.MoveToPostion(0, false, 0.0f);
            CashUpgrade = true;
        }
        else
        {
            EventString += ":UpgradeFail";
            GAManager.LogDesignEvent(EventString);
            // Open Cash IAP
            MenuScript.isIAPView = true;
            AdManager.ShowPHContent("iap_open");

            Constants.IAPEventFlowString = EventString + ":IAPScreen";
            IAPScreen.MoveToPostion(0, false, 0.2f, new System.Action(() =>
            {
                IAPScreen.SendMessage("onGetCashNoGa");
            }));
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        }
    }

    /// <summary>
    /// Size of one damage step: the gun's damage range split into 9 steps, so levels 0 to 9 cover
    /// min to max. For example, min 20 and max 65 give (65 - 20) / 9 = 5 per upgrade. Dividing by
    /// 9.0f keeps the result fractional when the range is not a multiple of 9.
    /// </summary>
    float StepCountDamage()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log ("DamageCalculated=" + ((STATCONSTANTS.GunMaxDamage[gun] - STATCONSTANTS.GunMinDamage[gun]) / 9.0f));
        return ((STATCONSTANTS.GunMaxDamage[gun] - STATCONSTANTS.GunMinDamage[gun]) / 9.0f);
    }

    /// <summary>
    /// Stability step, taken from the armor range in the same 9-step way.
    /// </summary>
    float StepCountStability()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log("StaabilityCalculated=" + ((STATCONSTANTS.GunMaxArmor[gun] - STATCONSTANTS.GunMinArmor[gun]) / 9.0f));
        return ((STATCONSTANTS.GunMaxArmor[gun] - STATCONSTANTS.GunMinArmor[gun]) / 9.0f);
    }
    /// <summary>
    /// Zoom step, taken from the barrel range in the same 9-step way.
    /// </summary>
    float StepCountZoom()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        Debug.Log("ZoomCalculated=" + ((STATCONSTANTS.GunMaxBarrel[gun] - STATCONSTANTS.GunMinBarrel[gun]) / 9.0f));
        return ((STATCONSTANTS.GunMaxBarrel[gun] - STATCONSTANTS.GunMinBarrel[gun]) / 9.0f);
    }
    /// <summary>
    /// Capacity step, taken from the engine range in the same 9-step way.
    /// </summary>
    float StepCountClipSize()
    {
        int gun = PreferenceManager.getSelectedGun() - 1;
        return ((STATCONSTANTS.GunMaxEngine[gun] - STATCONSTANTS.GunMinEngine[gun]) / 9.0f);
    }
    /// <summary>
    /// Coroutine that yields one frame at a time until the timer reaches zero. It then applies one
    /// stat step to DelayedGunId and clears that gun's upgrading flag. DelayedUpdateId selects the
    /// stat (1 to 4); any other value changes nothing. The step size comes from the StepCount
    /// methods, which read the currently selected gun.
    /// </summary>
    private IEnumerator waittimer(GenericTimer tim)
    {
        while (tim.RemainingSeconds > 0.0f)
        {
            yield return null;
        }
        switch (DelayedUpdateId)
        {
            case 1:
                PreferenceManager.upgradeAirGunDamage(DelayedGunId, StepCountDamage());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;

            case 2:
                PreferenceManager.upgradeAirGunStability(DelayedGunId, StepCountStability());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;

            case 3:
                PreferenceManager.upgradeAirGunZoom(DelayedGunId, StepCountZoom());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 4:
                PreferenceManager.upgradeAirGunCapacity(DelayedGunId, StepCountClipSize());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
        }
    }
    /// <summary>
    /// Completes an upgrade for the selected gun and the stat in UpdateId. In order, it raises the
    /// stat and level, re-runs the stat's selector to reprice, charges the chosen currency, checks
    /// achievements, refreshes the UI and sends the upgrade to the server.
    /// </summary>
    void OnUpgradeConfirmationYes()
    {
        // UpgradeWithCashEvent is raised for both cash and coin confirmations.
        UpgradeWithCashEvent();
        int GunIndex = PreferenceManager.getSelectedGun() - 1;
        int IsSpeedUp = 0;
        Debug.Log("GunIs" +GunIndex + " and Index" + UpdateId );

        ItemUpgradeManager.LoadBackup();

        string EventString = "TankArea:Upgrades";

        FindObjectOfType<Tank3DSoundManager> ().Play (Tank3DSoundManager.Sound.Purchase);
        // Each case adds one stat step, starts the label's scale animation, raises the level by
        // one, and sets IsFromUpdate. The selector call that follows therefore leaves the charge
        // amount at the price of the level just bought.
        switch (UpdateId)
        {
            case 0:
                if (IsSpeedUp == 0)
                {
                    PreferenceManager.upgradeAirGunDamage(GunIndex, StepCountDamage());
                    DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                EventString += ":Turret";
                PreferenceManager.upgradeAirGunDamageLevel(GunIndex, 1);
                IsFromUpdate = true;
                OnDamage();
                break;

            case 1:
                if (IsSpeedUp == 0)
                {
                    PreferenceManager.upgradeAirGunStability(GunIndex, StepCountStability());
                    StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                PreferenceManager.upgradeAirGunStabilityLevel(GunIndex, 1);
                IsFromUpdate = true;
                EventString += ":Armor";
                OnStability();
                break;

            case 2:
                if (IsSpeedUp == 0)
                {
                    PreferenceManager.upgradeAirGunZoom(GunIndex, StepCountZoom());
                    ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                PreferenceManager.upgradeAirGunZoomLevel(GunIndex, 1);
                IsFromUpdate = true;
                EventString += ":Barrel";
                OnZoom();
                break;

            case 3:
                if (IsSpeedUp == 0)
                {
                    PreferenceManager.upgradeAirGunCapacity(GunIndex, StepCountClipSize());
                    ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = true;
                }
                PreferenceManager.upgradeAirGunCapacityLevel(GunIndex, 1);
                IsFromUpdate = true;
                EventString += ":Engine";
                OnClipSize();
                break;
        }
        // This is cleared here as well, because a selector skips its own reset when the new level
        // is 10 or more.
        IsFromUpdate = false;
        // The level array is ordered damage, stability, zoom, capacity to match UpdateId 0 to 3.
        // It is read after the increment, so it holds the level just reached.
        int upgradedLevel = new[] { PreferenceManager.getAirGunDamageLevel(GunIndex), PreferenceManager.getAirGunStabilityLevel(GunIndex),
            PreferenceManager.getAirGunZoomLevel(GunIndex), PreferenceManager.getAirGunCapacityLevel(GunIndex) }[UpdateId];
        // Charges the amount the selector just computed. Reaching level 9 in the upgraded stat
        // unlocks the max-level achievement for either currency.
        if (CashUpgrade)
        {
            Constants.decrementPlayerCash(RquiredCash);
            flareobject.SetActive(true);
            if (upgradedLevel == 9)
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_MAX");
            ItemUpgradeManager.itemUpgraded(RquiredCash, 0);
            EventString += ":CashUpgrade";
        }
        else
        {
            Constants.decrementPlayerCoins(RequiredCoins);
            if (upgradedLevel == 9)
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_MAX");
            flareobject.SetActive(true);
            ItemUpgradeManager.itemUpgraded(0, RequiredCoins);
            EventString += ":GoldUpgrade";
        }
        EventString += ":UpgradeSuccess";

        // checkUpgradeAchievements needs all four stats at level 9 for this gun. The loop then
        // checks gun indices 0 to 11; && short-circuits, so checking stops at the first gun that
        // is not fully upgraded.
        if (checkUpgradeAchievements(GunIndex))
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UPGRADE_MASTER");

        bool allMaxed = true;
        for (int i = 0; i < 12; i++)
        {		    
			allMaxed = allMaxed && checkUpgradeAchievements (i);
        }

        if(allMaxed)
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_UPGRADE_CHAMP");

        // The balances are animated and the stats re-read before the confirmation panel closes.
        // setOffFlare is started by name and turns off the flare and scale animations 1.5 seconds
        // later.
        updateCashCoin();
        UpdateGunsStats(GunIndex);
        UpgradeConfirmation.MoveToPostion(1, false, 0.0f);
        GAManager.LogDesignEvent(EventString);
        StartCoroutine("setOffFlare");

        // After the server request completes, the callback finds the MainMenu and reloads its cash
        // display.
        UpgradePanel.SendItemsUpgradeRequest(new System.Action(() =>
            {
                FindObjectOfType<MainMenu>().reloadCash();
            }));
    }

    /// <summary>
    /// True only when capacity, damage, zoom and stability are all exactly level 9 for the given
    /// zero-based gun index.
    /// </summary>
    bool checkUpgradeAchievements(int index)
    {
        if (PreferenceManager.getAirGunCapacityLevel(index) == 9 && 
			PreferenceManager.getAirGunDamageLevel(index) == 9 && 
			PreferenceManager.getAirGunZoomLevel(index) == 9 && 
			PreferenceManager.getAirGunStabilityLevel(index) == 9)
            return true;

        return false;
    }

    /// <summary>
    /// Waits 1.5 seconds, then hides the flare and stops the scale animation on all eight stat
    /// labels, including ones the upgrade did not animate.
    /// </summary>
    IEnumerator setOffFlare()
    {
        yield return new WaitForSeconds(1.5f);
        flareobject.SetActive(false);

        StabilityText.gameObject.GetComponent<ScaleAnimation>().enabled = false ;
        StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = false ;

        ClipSize.gameObject.GetComponent<ScaleAnimation>().enabled = false ;
        ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = false ;

        ZoomText.gameObject.GetComponent<ScaleAnimation>().enabled = false ;
        ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = false ;

        DamageText.gameObject.GetComponent<ScaleAnimation>().enabled = false ;
        DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = false ;
    }
    /// <summary>
    /// Closes the confirmation panel without charging anything or changing any level.
    /// </summary>
    void OnUpgradeConfirmationNo()
    {
        UpgradeConfirmation.MoveToPostion(1, false, 0.0f);
    }

    /// <summary>
    /// Shows the highlight at ActiveIndex and hides the other three, stepping round with % 4. For
    /// example, ActiveIndex 2 hides 3, 0 and 1. ActiveIndex must be 0 to 3, and the array needs
    /// four entries.
    /// </summary>
    void setDownSpriteUpgrade(int ActiveIndex)
    {
        DownSpritesUpgrade[ActiveIndex].SetActive(true);
        DownSpritesUpgrade[(ActiveIndex + 1) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 2) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 3) % 4].SetActive(false);
    }
    
    /// <summary>
    /// The same rotation over the three category highlights, so ActiveIndex must be 0 to 2.
    /// </summary>
    void setDownSprite(int ActiveIndex)
    {
        DownSprites[ActiveIndex].SetActive(true);
        DownSprites[(ActiveIndex + 1) % 3].SetActive(false);
        DownSprites[(ActiveIndex + 2) % 3].SetActive(false);
    }
    /// <summary>
    /// Shows only Guns[gunMoveCounter] and tweens the model holder back to position 0. The
    /// selectors pass this as the completion callback after tweening the holder to position 1, so
    /// the model swaps while it is out of view.
    /// </summary>
    private void ChangeGun()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            if (gunMoveCounter == i)
            {
                Guns[i].gameObject.SetActive(true);
            }
            else
            {
                Guns[i].gameObject.SetActive(false);
            }
        }
        GunsModel.MoveToPostion(0,false, 0.0f);
    }

    /// <summary>
    /// Takes a 1-based gun id, so an id of 3 shows Guns[2] and loads that gun's stats.
    /// </summary>
    public void ChangeGun(int selectedGun)
    {
        gunMoveCounter = selectedGun - 1;
        ChangeGun();
        UpdateGunsStats(gunMoveCounter);
    }
    /// <summary>
    /// Rotating highlight over nine rifle slots; ActiveIndex must be 0 to 8.
    /// </summary>
    void setDownSpriteRifle(int ActiveIndex)
    {
        DownSpritesRifle[ActiveIndex].SetActive(true);
        DownSpritesRifle[(ActiveIndex + 1) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 2) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 3) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 4) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 5) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 6) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 7) % 9].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 8) % 9].SetActive(false);
    }
    /// <summary>
    /// Rotating highlight over eight special slots; ActiveIndex must be 0 to 7.
    /// </summary>
    void setDownSpriteSpecial(int ActiveIndex)
    {
        DownSpritesSpecial[ActiveIndex].SetActive(true);
        DownSpritesSpecial[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 7) % 8].SetActive(false);
    }
    /// <summary>
    /// index is a 1-based gun id used for the unlock check, while the coin-or-cash icon is chosen
    /// from gunMoveCounter, so callers set the counter first. Price type 2 shows the coin icon and
    /// any other value shows the cash icon. Child objects named Coins and Cash must exist under the
    /// buy button.
    /// </summary>
    void CheckGunStatus(int index)
    {
        if (Constants.getIsGunUnLocked(index))
        {
            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);
        }
        else
        {
            ButtonquipGun.gameObject.SetActive(false);
            ButtonBuyGun.gameObject.SetActive(true);
            if (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2)
            {
                // Gold purchase
                ButtonBuyGun.transform.FindChild("Coins").gameObject.SetActive(true);
                ButtonBuyGun.transform.FindChild("Cash").gameObject.SetActive(false);
            }
            else
            {
                // cash purchase
                ButtonBuyGun.transform.FindChild("Coins").gameObject.SetActive(false);
                ButtonBuyGun.transform.FindChild("Cash").gameObject.SetActive(true);
            }
        }
    }
	/// <summary>
	/// Maps names to gunMoveCounter values. Sniper1–4 and Auto1–4 share 0 to 3, and Auto5 is 4
	/// while Auto6–8 are 17 to 19. These match the counters the Rifle, Sniper and Special selectors
	/// assign.
	/// </summary>
	public static class GunIDForGunMoveCounter
	{
		public const int Sniper1 = 0; 
		public const int Sniper2 = 1; 
		public const int Sniper3 = 2; 
		public const int Sniper4 = 3; 

		public const int Auto1 = 0; 
		public const int Auto2 = 1; 
		public const int Auto3 = 2; 
		public const int Auto4 = 3; 

		public const int Special1 = 8; 
		public const int Special2 = 9; 
		public const int Special3 = 10; 
		public const int Special4 = 11; 

		public const int Sniper5 = 12; 
		public const int Sniper6 = 13; 
		public const int Sniper7 = 14; 
		public const int Sniper8 = 15;
		public const int Auto5 = 4; 
		public const int Auto6 = 17; 
		public const int Auto7 = 18; 
		public const int Auto8 = 19; 

		public const int Special5 = 20; 
		public const int Special6 = 21; 
		public const int Special7 = 22; 
		public const int Special8 = 23; 

		public const int Auto9 = 24;
	}
    /// <summary>
    /// Each selector follows the same order: set the counter, set the buy/equip buttons, load the
    /// stats, move the highlight, tween the model out with ChangeGun as its callback, write the
    /// price, and for rifles log the tank number as gunMoveCounter + 1.
    /// </summary>
    void Rifle1()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 0;
        CheckGunStatus(1);
        UpdateGunsStats(gunMoveCounter);
        setDownSpriteRifle(0);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle2()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(2);
        setDownSpriteRifle(1);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        // Seconds left on the promo timer, truncated to int. A positive value means the promo is
        // still running.
        int currentSecondsFactor = (int) (PreferenceManager.getPromoTimer () - System.DateTime.Now).TotalSeconds;

		// The discounted amount is shown whenever promo info exists and time remains, without
		// checking which gun the discount is for.
		if (Constants.discountedWeaponInfo != null && currentSecondsFactor > 0)
			GunPrice.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString ();
		else 
			GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();		

        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle3()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 2;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(3);
        setDownSpriteRifle(2);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle4()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 3;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(4);
        setDownSpriteRifle(3);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    /// <summary>
    /// Rifle5 to Rifle9 use gun indices 4, 17, 18, 19 and 24, but highlight slots 4 to 8. From
    /// Rifle6 on, the unlock check is given gunMoveCounter + 1, for example 18 for index 17.
    /// </summary>
    void Rifle5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 4;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(5);
        setDownSpriteRifle(4);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 17;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(5);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 18;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(6);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 19;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(7);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }
    void Rifle9()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 24;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(8);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString());        
    }

    void setDownSpriteSniper(int ActiveIndex)
    {
        DownSpritesSniper[ActiveIndex].SetActive(true);
        DownSpritesSniper[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 7) % 8].SetActive(false);
    }
    /// <summary>
    /// Sniper selectors follow the rifle pattern without an analytics event. Sniper5 to Sniper8 use
    /// gun indices 12 to 15 with highlight slots 4 to 7.
    /// </summary>
    void Sniper1()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 0;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(1);
        setDownSpriteSniper(0);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper2()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(2);
        setDownSpriteSniper(1);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper3()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 2;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(3);
        setDownSpriteSniper(2);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper4()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 3;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(4);
        setDownSpriteSniper(3);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 12;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(4);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 13;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(5);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 14;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(6);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Sniper8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 15;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSniper(7);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }

    /// <summary>
    /// Special1 to Special4 use gun indices 8 to 11 and Special5 to Special8 use 20 to 23, each
    /// with highlight slots 0 to 7.
    /// </summary>
    void Special1()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 8;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(0);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special2()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 9;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(1);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special3()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 10;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(2);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special4()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 11;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(3);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 20;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(4);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 21;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(5);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 22;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(6);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }
    void Special8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = 23;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteSpecial(7);
        GunsModel.MoveToPostion(1,false, 0.0f, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();         
    }

    void OnOffersSelected()
    {
    }
    /// <summary>
    /// The store is deactivated before OnStorePlayPressed is raised. If the store was opened from
    /// the menu, the loading scene is loaded; otherwise only the current-scene marker changes to
    /// gameplay.
    /// </summary>
    void onPlayPressed()
    {
        gameObject.SetActive(false);
        if (OnStorePlayPressed != null)
        {
            OnStorePlayPressed();
        }
        if (Constants.StoreFromMenu)
        {
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            Debug.Log("Scene name changed");
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        }
    }

    /// <summary>
    /// Hides the store and loads the Menu scene by name, which requires "Menu" to be in the build's
    /// scene list.
    /// </summary>
    void onBackPressed()
    {
        gameObject.SetActive(false);

        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Application.LoadLevel("Menu");
    }
    /// <summary>
    /// Equips the shown gun only if it is unlocked, storing the 1-based id and going back. The
    /// tutorial hand-off from step 3 to step 4 runs whether or not the gun was equipped.
    /// </summary>
    void OnSelectGun()
    {
        if (Constants.getIsGunUnLocked(gunMoveCounter + 1))
        {
            PreferenceManager.setSelectedGun(gunMoveCounter + 1);

            MenuScript.OnBackButtonPressed();
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Equip");
        }
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow3.MoveToPostion(1, true, 0.0f);
            tutorialFlow4.gameObject.SetActive(true);
            tutorialFlow4.MoveToPostion(0, false, 0.3f);
        }
    }
    /// <summary>
    /// Charges the reload-upgrade price computed for the shown gun. OnGunUpgraded fires only while
    /// the store tutorial has not been shown. If there is not enough cash, it only sets
    /// CashSelected.
    /// </summary>
    void onUpgradeGunPressed()
    {
        int reqCash = getNewGunUpgradePrice(gunMoveCounter + 1);
        if (Constants.getPlayerCash() >= reqCash)
        {
            if (!PreferenceManager.getStoreTutorialShown())
            {
                if (OnGunUpgraded != null)
                {
                    OnGunUpgraded();
                }
            }
            Constants.decrementPlayerCash(reqCash);
            upgradeReloadTime(gunMoveCounter + 1);
            GA.API.Design.NewEvent(
                                          "Level" + PreferenceManager.getLevelNumber().ToString() +
                ":Upgrade:Gun" + (gunMoveCounter + 1).ToString());
            updateCashCoin();
            updateReloadProgressBar(gunMoveCounter + 1);
            gunFullyUpgraded(gunMoveCounter + 1);
        }
        else
        {
            Constants.CashSelected = true;
        }
    }
    /// <summary>
    /// Builds an analytics label from the price type and price; for example, type 2 with a price of
    /// 150 gives "GoldGun150".
    /// </summary>
    string getGunSelectGAEventString()
    {
        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2);
        if (GunIsGoldPurchase)
        {
            return "GoldGun" + STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
        }
        else
        {
            return "CashGun" + STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
        }
    }
    /// <summary>
    /// Buy flow for the shown gun. It checks the balance in the gun's currency, or in coins against
    /// the promo price, then either calls the server or opens the purchase screen with an offer
    /// preselected.
    /// </summary>
    void OnBuyGun()
    {
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Buy");

        if (Constants.isComingFromTutorial)
        {
            tutorialFlow3.transform.FindChild("Message1").gameObject.SetActive(false);
            tutorialFlow3.transform.FindChild("Message2").gameObject.SetActive(true);
        }
        // A price type of 2 means the gun is bought with coins; any other value means cash.
        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2);

        bool enough = false;

        if (GunIsGoldPurchase)
        {
            enough = (Constants.getPlayerCoins() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
        }
        else
        {
            enough = (Constants.getPlayerCash() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
        }

        int currentSecondsFactor = (int) (PreferenceManager.getPromoTimer () - System.DateTime.Now).TotalSeconds;

		// The promo applies only when the discount is for this gun, a promo end time has been
		// stored, and seconds remain. In that case the coin balance is checked against the
		// discounted amount. If it is enough, PromoScreenScript completes the purchase and this
		// method returns. If not, enough stays false and the purchase screen opens, even if the
		// regular price would be affordable.
		if(Constants.discountedWeaponInfo != null && Constants.discountedWeaponInfo.id == gunMoveCounter + 1 && (PreferenceManager.getPromoTimer() != System.DateTime.MinValue) && currentSecondsFactor > 0)
        {
            enough = Constants.getPlayerCoins() >= Constants.discountedWeaponInfo.discountedbuyingAmount;
            if(enough)
            {
                FindObjectOfType<PromoScreenScript>().OnBuyPressed_Old();
                return;
            }
        }

        if (enough)
        {
            // The server decides the outcome. Only a Success code unlocks the gun locally,
            // switches Buy to Equip and plays the sound. The two shortage codes open the purchase
            // screen in the matching currency.
            ServerCallHandler.BuyWeapon(this, gunMoveCounter + 1,
            (ServerConstants.ResponceStatusCodes code, string msg, int itemID) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        {
                            ButtonBuyGun.SetActive(false);
                            ButtonquipGun.SetActive(true);
                            Constants.setIsGunUnLocked(gunMoveCounter + 1, true);
                            ButtonBuyGun.SetActive(false);
                            ButtonquipGun.SetActive(true);

                            updateCashCoin();
							PlayGunBuySound ();
                            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Buy:Success");
                            break;
                        }
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
                        {
                            MenuScript.isIAPView = true;
                            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Buy:Fail");
                            Constants.CashSelected = true;
                            AdManager.ShowPHContent("iap_open");
                            IAPScreen.MoveToPostion(0, false, 0.0f);
                            break;
                        }
                    case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                        {
                            MenuScript.isIAPView = true;
                            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Buy:Fail");
                            Constants.CashSelected = false;
                            AdManager.ShowPHContent("iap_open");
                            IAPScreen.MoveToPostion(0, false, 0.0f);
                            break;
                        }
                }
            });


            // These achievement checks are not inside the server callback, so they read whatever
            // unlock flags are set when BuyWeapon returns. The groups are guns 2–4, 6–8, 9–12, and
            // all ten together.
            if (
                 Constants.getIsGunUnLocked(2) &&
                 Constants.getIsGunUnLocked(3) &&
                 Constants.getIsGunUnLocked(4))
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SNIPER_PRO");

            if (
                  Constants.getIsGunUnLocked(6) &&
                  Constants.getIsGunUnLocked(7) &&
                  Constants.getIsGunUnLocked(8))
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ROCKET_STRIKE");


            if (
                  Constants.getIsGunUnLocked(9) &&
                  Constants.getIsGunUnLocked(10) &&
                  Constants.getIsGunUnLocked(11) &&
                  Constants.getIsGunUnLocked(12)
               )
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_LOVE_SPECIALS");

            if (
                 Constants.getIsGunUnLocked(2) &&
                 Constants.getIsGunUnLocked(3) &&
                 Constants.getIsGunUnLocked(4) &&

                 Constants.getIsGunUnLocked(6) &&
                 Constants.getIsGunUnLocked(7) &&
                 Constants.getIsGunUnLocked(8) &&

                 Constants.getIsGunUnLocked(9) &&
                 Constants.getIsGunUnLocked(10) &&
                 Constants.getIsGunUnLocked(11) &&
                 Constants.getIsGunUnLocked(12)
                )
                PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_COMPLETE_COLLECTOR");

            // Logs the level, currency, 1-based gun id and price. This is logged once the purchase
            // is requested, before the server reply is handled.
            if (GunIsGoldPurchase)
            {
                GA.API.Design.NewEvent(
                    "Level" + PreferenceManager.getLevelNumber().ToString() +
                    ":Buy:GoldGun:" + (gunMoveCounter + 1).ToString() + "Gun" +
                    STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
            }
            else
            {
                GA.API.Design.NewEvent(
                    "Level" + PreferenceManager.getLevelNumber().ToString() +
                    ":Buy:CashGun:" + (gunMoveCounter + 1).ToString() + "Gun" +
                    STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
            }
        }
        else
        {
            // Not enough funds: the event flow string is recorded for the purchase screen, which
            // is told which offer to preselect.
            Constants.IAPEventFlowString = "MainMenuScreen:PlayButtonMainMenu:TankArea:ChangeTank:Tank" + (gunMoveCounter + 1).ToString() + ":Buy";
            // Show IAP screen
            MenuScript.isIAPView = true;
            int cost = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
            if (GunIsGoldPurchase)
            {
                Constants.CashSelected = false;

                // Picks the first tier whose added amount covers the shortfall. For example, with
                // 100 coins and a cost of 120, 100 + 15 falls short but 100 + 30 reaches 120, so
                // Offer2 is selected. Costs beyond the +900 tier fall to Offer6b.
                if (Constants.getPlayerCoins() + 15 >= cost)
                {
                    IAPScreen.SendMessage("Offer1Selected");
                }
                else if (Constants.getPlayerCoins() + 30 >= cost)
                {
                    IAPScreen.SendMessage("Offer2Selected");
                }
                else if (Constants.getPlayerCoins() + 80 >= cost)
                {
                    IAPScreen.SendMessage("Offer3Selected");
                }
                else if (Constants.getPlayerCoins() + 165 >= cost)
                {
                    IAPScreen.SendMessage("Offer4Selected");
                }
                else if (Constants.getPlayerCoins() + 250 >= cost)
                {
                    IAPScreen.SendMessage("Offer5Selected");
                }
                else if (Constants.getPlayerCoins() + 520 >= cost)
                {
                    IAPScreen.SendMessage("Offer6Selected");
                }
                else if (Constants.getPlayerCoins() + 900 >= cost)
                {
                    IAPScreen.SendMessage("Offer6aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer6bSelected");
                }
            }
            else
            {
                Constants.CashSelected = true;

                // Same tiering for cash. For example, with 1000 cash and a cost of 6000, 1000 +
                // 3750 = 4750 falls short, while 1000 + 7500 = 8500 covers it, so Offer8 is
                // selected.
                if (Constants.getPlayerCash() + 3750 >= cost)
                {
                    IAPScreen.SendMessage("Offer7Selected");
                }
                else if (Constants.getPlayerCash() + 7500 >= cost)
                {
                    IAPScreen.SendMessage("Offer8Selected");
                }
                else if (Constants.getPlayerCash() + 20000 >= cost)
                {
                    IAPScreen.SendMessage("Offer9Selected");
                }
                else if (Constants.getPlayerCash() + 41250 >= cost)
                {
                    IAPScreen.SendMessage("Offer10Selected");
                }
                else if (Constants.getPlayerCash() + 62500 >= cost)
                {
                    IAPScreen.SendMessage("Offer11Selected");
                }
                else if (Constants.getPlayerCash() + 130000 >= cost)
                {
                    IAPScreen.SendMessage("Offer12Selected");
                }
                else if (Constants.getPlayerCash() + 225000 >= cost)
                {
                    IAPScreen.SendMessage("Offer12aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer12bSelected");
                }
            }
            AdManager.ShowPHContent("iap_open");

            // When a purchase is canceled, the purchase screen tweens in and is sent onGetCoins or
            // onGetCash, depending on the gun's currency captured in GunIsGoldPurchase.
            InAppHandler.InAppCanceled += () =>
            {
                IAPScreen.MoveToPostion(0, false, 0.0f, new System.Action(()
                            =>
                {
                    if (GunIsGoldPurchase)
                    {
                        IAPScreen.SendMessage("onGetCoins");
                    }
                    else
                    {
                        IAPScreen.SendMessage("onGetCash");
                    }
                }));
            };
        }
    }

	public void PlayGunBuySound()
	{
		Methods.playSound (gunBuySound);
	}

    /// <summary>
    /// Opens the purchase screen for gold (gold true) or cash (gold false). It sets CashSelected to
    /// match and sends onGetCoins or onGetCash once the tween ends.
    /// </summary>
    public void ShowInAppPanel(bool gold)
    {
        MenuScript.isIAPView = true;
        if (gold)
        {
            Constants.CashSelected = false;
        }
        else
        {
            Constants.CashSelected = true;
        }
        IAPScreen.MoveToPostion(0, false, 0.0f, new System.Action(()
             =>
        {

            if (gold)
            {
                IAPScreen.SendMessage("onGetCoins");
            }
            else
            {
                IAPScreen.SendMessage("onGetCash");
            }
        }));
    }

    /// <summary>
    /// Stored balances below zero are reset to zero before display. Each label animates from the
    /// number it currently shows to the stored value, so both labels must hold plain integer text
    /// for Convert.ToInt32 to parse.
    /// </summary>
    public void updateCashCoin()
    {
        int coins = Constants.getPlayerCoins();
        int cash = Constants.getPlayerCash();
        if (coins < 0)
        {
            Constants.setPlayerCoins(0);
        }
        if (cash < 0)
        {
            Constants.setPlayerCash(0);
        }

        Constants.AnimateText(this, txtPlayerCoins, System.Convert.ToInt32(txtPlayerCoins.text), Constants.getPlayerCoins(), 1);
        Constants.AnimateText(this, txtPlayerCash, System.Convert.ToInt32(txtPlayerCash.text), Constants.getPlayerCash(), 1);
    }
    public void updateHealthShieldText()
    {
    }
    /// <summary>
    /// The lock, buy panel or upgrade panel is shown according to whether the shown gun is
    /// unlocked. The selected marker appears only when the shown gun's 1-based id equals the
    /// equipped gun.
    /// </summary>
    public void checkGunsUnlocked()
    {
        if (Constants.getIsGunUnLocked(gunMoveCounter + 1))
        {
            lockSprite.SetActive(false);
            GunBuyPanel.SetActive(false);
            GunUpgradePanel.SetActive(true);
        }
        else
        {
            txtGunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            lockSprite.SetActive(true);
            GunBuyPanel.SetActive(true);
            GunUpgradePanel.SetActive(false);
        }
        if (gunMoveCounter + 1 == PreferenceManager.getSelectedGun())
        {
            selectedSprite.SetActive(true);
        }
        else
        {
            selectedSprite.SetActive(false);
        }

        updateReloadProgressBar(gunMoveCounter + 1);
    }
    /// <summary>
    /// Integer arithmetic: every full 10 points of health above 100 adds 700. For example, health
    /// 130 gives 700 + 3 × 700 = 2800, and health 135 gives the same 2800.
    /// </summary>
    public int getHealthCost()
    {
        return (700 + ((PreferenceManager.getPlayeHealth() - 100) / 10) * (700));
    }
    /// <summary>
    /// Base 11 plus level times a step that rises with the level. For example, level 7 uses step 3,
    /// giving 11 + 7 × 3 = 32.
    /// </summary>
    public int getInvulCost()
    {
        return (11 + (PreferenceManager.getInvisiabilityLevel()) * (getPowerCoinStep(PreferenceManager.getInvisiabilityLevel())));
    }
    /// <summary>
    /// The step is 2 below level 6, 3 for levels 6 to 11, and 4 from level 12 up.
    /// </summary>
    int getPowerCoinStep(int powerLevel)
    {
        if (powerLevel >= 12)
        {
            return 4;
        }
        else if (powerLevel >= 6)
        {
            return 3;
        }
        else
        {
            return 2;
        }
    }
    /// <summary>
    /// Returns 1.0 for every id; the reload bar and the reload prices below are all derived from
    /// this value.
    /// </summary>
    public float getReloadTime(int id)
    {
        return 1.0f;
    }
    public void upgradeReloadTime(int id)
    {
    }
    /// <summary>
    /// Bar scale is 1 - (min - current) / (min - max), giving 1 at the min reload time and 0 at the
    /// max. For example, min 0.5, max 2 and current 1 give 1 - 0.333 = about 0.67. min and max must
    /// differ. The upgrade-cost label is refreshed from getNewGunUpgradePrice as well.
    /// </summary>
    public void updateReloadProgressBar(int id)
    {
        float minValue = STATCONSTANTS.GunMinReloadTime[id - 1];
        float maxValue = STATCONSTANTS.GunMaxReloadTime[id - 1];

        float scale = 1.0f - (minValue - getReloadTime(id)) / (minValue - maxValue);
        gunUpgradeBarSprite.transform.localScale = new Vector3(scale, 1.0f, 1.0f);

        Debug.Log("Upgrade price : " + getReloadTime(id));

        txtGunUpgradeCost.text = getNewGunUpgradePrice(id).ToString();
    }
    /// <summary>
    /// Base price plus step times the distance from the max reload time; the cast to int truncates
    /// any fraction.
    /// </summary>
    public int getGunUpgradePrice(int id)
    {
        return (int)(STATCONSTANTS.GunRateBasePrice[id - 1] + ((STATCONSTANTS.GunMaxReloadTime[id - 1] - getReloadTime(id)) * STATCONSTANTS.GunRatePriceStep[id - 1]));
    }
    /// <summary>
    /// The percentage from Methods.getPercentage is scaled by 100, multiplied by the price step,
    /// added to the base price, and rounded up with Mathf.Ceil before the int cast.
    /// </summary>
    public int getNewGunUpgradePrice(int id)
    {
        float maxReloadTime = STATCONSTANTS.GunMaxReloadTime[id - 1];
        float minReloadTime = STATCONSTANTS.GunMinReloadTime[id - 1];
        float currReloadTime = getReloadTime(id);

        float percentage = 100.0f * Methods.getPercentage(minReloadTime, maxReloadTime, currReloadTime);
        float returnValue = Mathf.Ceil(STATCONSTANTS.GunRateBasePrice[id - 1] + (percentage * STATCONSTANTS.GunRatePriceStep[id - 1]));

        return (int)returnValue;
    }
    /// <summary>
    /// Hides the upgrade panel once the reload time is at or below the gun's minimum; otherwise the
    /// panel is left as it is.
    /// </summary>
    void gunFullyUpgraded(int id)
    {
        if (getReloadTime(id) <= STATCONSTANTS.GunMinReloadTime[id - 1])
        {
            GunUpgradePanel.SetActive(false);
        }
        else
        {
        }
    }

}
