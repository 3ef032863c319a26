/*
 * Routes the game's account, store, mission and leaderboard operations through static methods that
 * report results to callbacks supplied by the caller. Login, registration and mission completion
 * deserialize an embedded gang JSON into a gangBO, replace its currency and progress fields with
 * values held by ServerPreference, and publish them through Constants. Store purchases and refills
 * check and debit those same local balances. Only VerifyInappPurchase and LoadLeaderboard reach
 * the network; they go through SendCallToServer, which posts a form to CONTROLLER_URL and runs a
 * coroutine on the caller's MonoBehaviour. Login must run before mission completion, which writes
 * into the cached gang object, and GetWeapons must run before BuyWeapon, which reads the price
 * tables that GetWeapons builds.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using SampleServerCommunicationClient.Bo;

/// <summary>
/// Unity component whose only instance behaviour is Awake, which resolves a device identifier on
/// Android; every other member is static and needs no instance, though the network calls need some
/// active MonoBehaviour to host their coroutine.
/// </summary>
public class ServerCallHandler : MonoBehaviour
{
    public const string VerificationKeyAlias = "VerificationKey";
    public const string SessionIDAlias = "deviceid";

    /// <summary>
    /// Endpoint for the network calls: the CONTROLLER_URL environment variable is used whenever it
    /// is defined, and the live constant applies only when the variable is absent.
    /// </summary>
    public static string CONTROLLER_URL
    {
        get { return Environment.GetEnvironmentVariable("CONTROLLER_URL") ?? _CONTROLLER_URL_LIVE; }
    }

    private const string _CONTROLLER_URL = "http://192.168.0.36:904/client/controllerPage.aspx";
    private const string _CONTROLLER_URL_TEST = "http://203.0.113.10:900/client/controllerPage.aspx";
    private const string _CONTROLLER_URL_LIVE = "https://203.0.113.10:9090/client/controllerPage.aspx";

    /// <summary>
    /// Runs when the component loads and fills ServerConstants.IMEI_VALUE only on Android; on other
    /// platforms the value is left as it was.
    /// </summary>
    void Awake()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            try
            {
            // Any exception from the Java bridge is caught and turned into null, so a failed
            // lookup falls through to the Android ID path below instead of aborting Awake.
            AndroidJavaObject tm = new AndroidJavaObject("android.telephony.TelephonyManager");
            ServerConstants.IMEI_VALUE = tm.Call<string>("getDeviceId");
            } catch (Exception)
            {
                ServerConstants.IMEI_VALUE = null;
            }

            // Null covers both a lookup that threw and a device id call that returned nothing; in
            // either case the secure Android ID is read instead.
            if (ServerConstants.IMEI_VALUE == null)
            {
                PrintMessageInLog("*IMEI* Not found, getting android id");

                // The Android ID is read through the current Unity activity's ContentResolver,
                // because Settings.Secure.getString takes a resolver as its first argument.
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                ServerConstants.IMEI_VALUE = secure.CallStatic<string>("getString", contentResolver, "android_id");
            }

            PrintMessageInLog("*IMEI* is " + ServerConstants.IMEI_VALUE);
        }
    }

    public static void PrintMessageInLog(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Sends paramsVal as the single form field callParams to url, with the verification key and
    /// current session id as headers, then hands the request to WaitForRequest. The method returns
    /// at once; onComplete fires later, from the coroutine, once the request finishes.
    /// </summary>
    public static WWW SendCallToServer(MonoBehaviour obj, string url, string paramsVal, Action<bool, string> onComplete)
    {
        WWWForm form = new WWWForm();
        form.AddField("callParams", paramsVal);

        // Header values are read at call time, so ServerConstants.SessionID must already be set
        // (LoadUserDataFromLoginBO sets it) for a request to carry the logged-in session.
        Hashtable htable = new Hashtable();        
        htable.Add("Content-Type", "application/x-www-form-urlencoded");
        htable.Add(VerificationKeyAlias, "VERIFICATION_KEY_PLACEHOLDER");
        htable.Add(SessionIDAlias, ServerConstants.SessionID);

        // Supplying form data makes WWW send a POST; the explicit Content-Type header matches the
        // form encoding.
        WWW www = new WWW(url, form.data, htable);

        // The coroutine belongs to obj: if that object is disabled or destroyed before the
        // response arrives, Unity stops the coroutine and onComplete is never called. The returned
        // WWW lets the caller inspect the request.
        obj.StartCoroutine(WaitForRequest(www, onComplete));
        return www;
    }

    /// <summary>
    /// Yielding a WWW suspends the coroutine until the download ends. A null error means the body
    /// goes through ServerConstants.GetDecryptedText before reaching onComplete(true, ...);
    /// otherwise onComplete(false, ...) receives the error text, not a body.
    /// </summary>
    private static IEnumerator WaitForRequest(WWW www, Action<bool, string> onComplete)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            onComplete(true, ServerConstants.GetDecryptedText(www.text));
        }
        else
        {
            onComplete(false, www.error);
        }
    }

    /// <summary>
    /// Signs the player in by deserializing the embedded gang JSON and passing it through
    /// LoadUserDataFromLoginBO, so the local balances replace its currency fields. The callback
    /// always receives Success, and it runs synchronously before LoginIMEI returns.
    /// </summary>
    public static void LoginIMEI(MonoBehaviour obj, Action<ServerConstants.ResponceStatusCodes, string> loginStatusCallback)
    {
        string reqJson = ServerConstants.GetJSONFromObject(RequestBuilder.GetLoginRequestObject());

        string ActualResponceJSON = "{\"name\":\"Guest_38291\",\"imei\":null,\"Fetch_cashInHand\":false,\"Fetch_currentEnergy\":false,\"Fetch_currentHealth\":false,\"Fetch_currentStamina\":false,\"Fetch_maxEnergy\":false,\"Fetch_maxHealth\":false,\"Fetch_maxStamina\":false,\"Fetch_healthCounter\":false,\"Fetch_energyCounter\":false,\"Fetch_staminaCounter\":false,\"Fetch_healthInterval\":false,\"Fetch_staminaInterval\":false,\"Fetch_energyInterval\":false,\"HealthCounter\":0.0,\"EnergyCounter\":65.843154499999969,\"StaminaCounter\":0.0,\"CurrentEnergy\":9,\"CurrentHealth\":100,\"CurrentStamina\":10,\"MaxEnergy\":10,\"MaxHealth\":100,\"MaxStamina\":10,\"healthInterval\":12,\"staminaInterval\":120,\"energyInterval\":240,\"Fetch_name\":false,\"Fetch_gangId\":false,\"GangId\":38291,\"AppType\":2600,\"getByemail\":false,\"Fetch_email\":false,\"Fetch_password\":false,\"Email\":\"Auto_Registation_ on_login_38291\",\"Passwrod\":\"Auto_Registation_on_login_38291\",\"LastRequestedTime\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_energy\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_stamina\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_health\":\"2015-03-20T10:35:08\",\"Fetch_lastRequestedTime\":false,\"Fetch_appType\":false,\"Fetch_buildType\":false,\"BuildType\":1,\"CashInHand\":98550.0,\"killPoints\":19,\"Fetch_killPoints\":false,\"Sessionid\":\"AEBDC38B\",\"gold\":990,\"Fetch_gold\":false,\"experiencePoints\":11,\"Fetch_experiencePoints\":false,\"getByImei\":false,\"isLevelup\":false,\"discount_weapon_shown\":0,\"Fetch_discount_weapon_shown\":false,\"avail_discount_weapon_shown\":0,\"Fetch_avail_discount_weapon_shown\":false,\"selectedchracterId\":0,\"selectedcharactername\":null,\"Fetch_selectedchracterId\":false,\"Level\":0,\"slotsList\":[],\"ispvpactive\":0,\"Fetch_ispvpactive\":false,\"Fetch_registrationId\":false,\"registrationId\":null,\"Fetch_userType\":false,\"userType\":0,\"warwons\":0,\"Fetch_warwons\":false,\"warlost\":0,\"Fetch_warlost\":false,\"fbid\":null,\"countryid\":0,\"Fetch_countryid\":false}";
        gangBO gang = ServerConstants.GetValueFromJSON<gangBO>(ActualResponceJSON);
        
        AppInfo respInfo = new AppInfo();

        // This call sets Constants.CachedServerData_GangBO and ServerConstants.SessionID, and
        // later calls such as SyncMissionComplete and SendCallToServer rely on both.
        LoadUserDataFromLoginBO(gang, respInfo);
        loginStatusCallback(ServerConstants.ResponceStatusCodes.Success, "success");
    }

    /// <summary>
    /// Follows the same path as LoginIMEI, producing the same cached gang state, and reports
    /// Success synchronously.
    /// </summary>
    public static void RegisterUser(MonoBehaviour obj, string email, string gangName, Action<ServerConstants.ResponceStatusCodes, string> registerStatusCallback)
    {
        string ActualResponceJSON = "{\"name\":\"Guest_38291\",\"imei\":null,\"Fetch_cashInHand\":false,\"Fetch_currentEnergy\":false,\"Fetch_currentHealth\":false,\"Fetch_currentStamina\":false,\"Fetch_maxEnergy\":false,\"Fetch_maxHealth\":false,\"Fetch_maxStamina\":false,\"Fetch_healthCounter\":false,\"Fetch_energyCounter\":false,\"Fetch_staminaCounter\":false,\"Fetch_healthInterval\":false,\"Fetch_staminaInterval\":false,\"Fetch_energyInterval\":false,\"HealthCounter\":0.0,\"EnergyCounter\":65.843154499999969,\"StaminaCounter\":0.0,\"CurrentEnergy\":9,\"CurrentHealth\":100,\"CurrentStamina\":10,\"MaxEnergy\":10,\"MaxHealth\":100,\"MaxStamina\":10,\"healthInterval\":12,\"staminaInterval\":120,\"energyInterval\":240,\"Fetch_name\":false,\"Fetch_gangId\":false,\"GangId\":38291,\"AppType\":2600,\"getByemail\":false,\"Fetch_email\":false,\"Fetch_password\":false,\"Email\":\"Auto_Registation_ on_login_38291\",\"Passwrod\":\"Auto_Registation_on_login_38291\",\"LastRequestedTime\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_energy\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_stamina\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_health\":\"2015-03-20T10:35:08\",\"Fetch_lastRequestedTime\":false,\"Fetch_appType\":false,\"Fetch_buildType\":false,\"BuildType\":1,\"CashInHand\":98550.0,\"killPoints\":19,\"Fetch_killPoints\":false,\"Sessionid\":\"AEBDC38B\",\"gold\":990,\"Fetch_gold\":false,\"experiencePoints\":11,\"Fetch_experiencePoints\":false,\"getByImei\":false,\"isLevelup\":false,\"discount_weapon_shown\":0,\"Fetch_discount_weapon_shown\":false,\"avail_discount_weapon_shown\":0,\"Fetch_avail_discount_weapon_shown\":false,\"selectedchracterId\":0,\"selectedcharactername\":null,\"Fetch_selectedchracterId\":false,\"Level\":0,\"slotsList\":[],\"ispvpactive\":0,\"Fetch_ispvpactive\":false,\"Fetch_registrationId\":false,\"registrationId\":null,\"Fetch_userType\":false,\"userType\":0,\"warwons\":0,\"Fetch_warwons\":false,\"warlost\":0,\"Fetch_warlost\":false,\"fbid\":null,\"countryid\":0,\"Fetch_countryid\":false}";
        gangBO gang = ServerConstants.GetValueFromJSON<gangBO>(ActualResponceJSON);
        AppInfo respInfo = new AppInfo();
        LoadUserDataFromLoginBO(gang, respInfo);
        registerStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success");
    }


    /// <summary>
    /// Deserializes the embedded weapon catalogue, caches its "weapons" list, and rebuilds the
    /// price, currency and name tables for each weapon before reporting Success synchronously.
    /// </summary>
    public static void GetWeapons(MonoBehaviour obj, Action<ServerConstants.ResponceStatusCodes, string> weaponsLoadedStatusCallback)
    {
        string ActualResponceJSON = "{\"weaponList\":{\"weapons\":[{\"id\":1,\"name\":\"HYDRUS\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":0.0,\"discount\":0,\"discountedbuyingAmount\":0.0,\"rname\":\"HYDRUS\",\"damage\":0,\"stability\":0,\"zoom\":0.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[1,2,3,4],\"paylineDamage\":[5,6,7,8]},{\"id\":2,\"name\":\"DRACO\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":250.0,\"discount\":80,\"discountedbuyingAmount\":50.0,\"rname\":\"DRACO\",\"damage\":0,\"stability\":0,\"zoom\":0.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":3,\"name\":\"DORADO\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":500.0,\"discount\":0,\"discountedbuyingAmount\":500.0,\"rname\":\"DORADO\",\"damage\":0,\"stability\":0,\"zoom\":0.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":4,\"name\":\"KAZUYA\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":750.0,\"discount\":0,\"discountedbuyingAmount\":750.0,\"rname\":\"KAZUYA\",\"damage\":0,\"stability\":0,\"zoom\":0.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":5,\"name\":\"TAGO\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":1000.0,\"discount\":0,\"discountedbuyingAmount\":1000.0,\"rname\":\"TAGO\",\"damage\":0,\"stability\":0,\"zoom\":0.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":6,\"name\":\"AK 47\",\"count\":0.0,\"type\":1,\"cash_god\":1,\"buyingAmount\":1000.0,\"discount\":0,\"discountedbuyingAmount\":1000.0,\"rname\":\"AK 47\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":26,\"name\":\"Auto Rifle\",\"count\":0.0,\"type\":1,\"cash_god\":1,\"buyingAmount\":2500.0,\"discount\":0,\"discountedbuyingAmount\":2500.0,\"rname\":\"Auto Rifle\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":7,\"name\":\"ACWR Rifle\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":130.0,\"discount\":0,\"discountedbuyingAmount\":130.0,\"rname\":\"ACWR Rifle\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":8,\"name\":\"MOHM 249\",\"count\":0.0,\"type\":1,\"cash_god\":1,\"buyingAmount\":10000.0,\"discount\":0,\"discountedbuyingAmount\":10000.0,\"rname\":\"MOHM 249\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":9,\"name\":\"Giant Killer\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":500.0,\"discount\":0,\"discountedbuyingAmount\":500.0,\"rname\":\"Giant Killer\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":10,\"name\":\"Dragon Fire\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":1250.0,\"discount\":0,\"discountedbuyingAmount\":1250.0,\"rname\":\"Dragon Fire\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":11,\"name\":\"Volley Gun\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":2000.0,\"discount\":0,\"discountedbuyingAmount\":2000.0,\"rname\":\"Volley Gun\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":12,\"name\":\"Minigun\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":2700.0,\"discount\":0,\"discountedbuyingAmount\":2700.0,\"rname\":\"Minigun\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":13,\"name\":\"Scoped UMP\",\"count\":0.0,\"type\":3,\"cash_god\":1,\"buyingAmount\":7500.0,\"discount\":0,\"discountedbuyingAmount\":7500.0,\"rname\":\"Scoped UMP\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":14,\"name\":\"Scoped M1\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":80.0,\"discount\":0,\"discountedbuyingAmount\":80.0,\"rname\":\"Scoped M1\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":15,\"name\":\"Hunting Rifle\",\"count\":0.0,\"type\":3,\"cash_god\":1,\"buyingAmount\":18750.0,\"discount\":0,\"discountedbuyingAmount\":18750.0,\"rname\":\"Hunting Rifle\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":16,\"name\":\"Barrett M82\",\"count\":0.0,\"type\":3,\"cash_god\":2,\"buyingAmount\":350.0,\"discount\":0,\"discountedbuyingAmount\":350.0,\"rname\":\"Barrett M82\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":17,\"name\":\"Mp5k\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":1000.0,\"discount\":0,\"discountedbuyingAmount\":1000.0,\"rname\":\"Mp5k\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":18,\"name\":\"UMP-45\",\"count\":0.0,\"type\":1,\"cash_god\":1,\"buyingAmount\":100000.0,\"discount\":0,\"discountedbuyingAmount\":100000.0,\"rname\":\"UMP-45\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":19,\"name\":\"ACR\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":2500.0,\"discount\":0,\"discountedbuyingAmount\":2500.0,\"rname\":\"ACR\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":20,\"name\":\"CM901\",\"count\":0.0,\"type\":1,\"cash_god\":2,\"buyingAmount\":5000.0,\"discount\":0,\"discountedbuyingAmount\":5000.0,\"rname\":\"CM901\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":21,\"name\":\"Widow Maker\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":3400.0,\"discount\":0,\"discountedbuyingAmount\":3400.0,\"rname\":\"Widow Maker\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":22,\"name\":\"Bone Shredder\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":4000.0,\"discount\":0,\"discountedbuyingAmount\":4000.0,\"rname\":\"Bone Shredder\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":23,\"name\":\"Dual Minigun\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":4800.0,\"discount\":0,\"discountedbuyingAmount\":4800.0,\"rname\":\"Dual Minigun\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":24,\"name\":\"BFG\",\"count\":0.0,\"type\":2,\"cash_god\":2,\"buyingAmount\":5500.0,\"discount\":0,\"discountedbuyingAmount\":5500.0,\"rname\":\"BFG\",\"damage\":0,\"stability\":0,\"zoom\":2.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]},{\"id\":25,\"name\":\"MOHM Elite\",\"count\":0.0,\"type\":1,\"cash_god\":1,\"buyingAmount\":250000.0,\"discount\":0,\"discountedbuyingAmount\":250000.0,\"rname\":\"MOHM Elite\",\"damage\":0,\"stability\":0,\"zoom\":1.0,\"clip_size\":0,\"energyConsumption\":0,\"paylinequantity\":[],\"paylineDamage\":[]}]},\"slotsList\":{}}";
        WeaponCategory weaponCategory = ServerConstants.GetValueFromJSON<WeaponCategory>(ActualResponceJSON);
        // The list held in Constants.CachedServerData_Weapons is the same one passed to
        // LoadWeaponsInfoFromBO, so the count values that method sets on each entry are visible
        // through this cache.
        Constants.CachedServerData_Weapons = weaponCategory.weaponList["weapons"];

        LoadWeaponsInfoFromBO(Constants.CachedServerData_Weapons);
        weaponsLoadedStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success");
    }

    /// <summary>
    /// Full-price purchase: a discount flag of 0 means the catalogue price is used.
    /// </summary>
    public static void BuyWeapon(MonoBehaviour obj, int itemID, Action<ServerConstants.ResponceStatusCodes, string, int> weaponsPurchaseStatusCallback)
    {
        BuyWeapon(obj, itemID, 0, weaponsPurchaseStatusCallback);
    }

    /// <summary>
    /// Buys weapon itemID against local balances. The price type table chooses the currency: type 2
    /// debits gold and any other value debits cash. A discount flag of 1 replaces the catalogue
    /// price with the discounted amount of Constants.discountedWeaponInfo. On success the weapon is
    /// marked purchased and the callback receives Success with itemID; otherwise it receives the
    /// matching not-enough status and no balance changes.
    /// </summary>
    public static void BuyWeapon(MonoBehaviour obj, int itemID, int discounted, Action<ServerConstants.ResponceStatusCodes, string, int> weaponsPurchaseStatusCallback)
    {
        string reqJson = ServerConstants.GetJSONFromObject(RequestBuilder.GetWeaponsPurchaseRequestObject(itemID, discounted));

        // itemID is 1-based, so weapon 1 reads index 0. The tables come from
        // LoadWeaponsInfoFromBO, so GetWeapons must have run, and an id outside 1 to table length
        // throws IndexOutOfRangeException. A true value here (price type 2) leads to the gold
        // checks below.
        bool isWeaponPuchasedFromCash = (STATCONSTANTS.gunPurchasePriceType[itemID - 1] == 2) ? true : false;

        if (isWeaponPuchasedFromCash)
        {
            double gunprice = STATCONSTANTS.gunCashGoldPrice[itemID - 1];

            // The discounted price comes from whichever weapon LoadWeaponsInfoFromBO last recorded
            // as discounted, not from itemID; a catalogue entry priced 250 with a discounted
            // amount of 50 costs 50 here.
            if (discounted == 1)
            {
                gunprice = Constants.discountedWeaponInfo.discountedbuyingAmount;
            }

            // Equality is enough: with 50 gold and a price of 50 the purchase succeeds and gold
            // drops to 0.
            if (ServerPreference.GetGold() >= gunprice)
            {
                // Negating the price and casting to int turns it into a debit; for example 130.0
                // becomes AddGold(-130). Constants is then refreshed from the stored balance, so
                // it mirrors the new total.
                ServerPreference.AddGold((int)-gunprice);
                Constants.setPlayerCoins(ServerPreference.GetGold());

                ServerPreference.SetIsWeaponPurchased(itemID, true);
                weaponsPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success", itemID);
            }
            else
            {
                weaponsPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.StoreNotEnoughGold, "Not Enough Gold", itemID);
            }
        } else
        {
            // The cash branch mirrors the gold branch, with the same price and discount rules, but
            // uses the cash balance and the StoreNotEnoughCash status.
            double gunprice = STATCONSTANTS.gunCashGoldPrice[itemID - 1];

            if (discounted == 1)
            {
                gunprice = Constants.discountedWeaponInfo.discountedbuyingAmount;
            }

            if (ServerPreference.GetCash() >= gunprice)
            {
                ServerPreference.AddCash((int)-gunprice);
                Constants.setPlayerCash(ServerPreference.GetCash());

                ServerPreference.SetIsWeaponPurchased(itemID, true);
                weaponsPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success", itemID);
            } else
            {
                weaponsPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.StoreNotEnoughCash, "Not Enough Cash", itemID);
            }
        }
    }

    /// <summary>
    /// Every refill costs a flat 10 gold whatever refillType is; refillType is handed back in the
    /// callback. With 25 gold the refill succeeds and leaves 15; with 9 it reports
    /// StoreNotEnoughGold and changes nothing.
    /// </summary>
    public static void BuyRefill(MonoBehaviour obj, int refillType, Action<ServerConstants.ResponceStatusCodes, string, int> refillPurchaseStatusCallback)
    {
        string reqJson = ServerConstants.GetJSONFromObject(RequestBuilder.GetRefillPurchaseRequestObject(refillType));

        if (ServerPreference.GetGold() >= 10)
        {
            ServerPreference.AddGold(-10);
            Constants.setPlayerCoins(ServerPreference.GetGold());
            refillPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success", refillType);
        } else
        {
            refillPurchaseStatusCallback(ServerConstants.ResponceStatusCodes.StoreNotEnoughGold, "Not Enough Gold", refillType);
        }
    }

    /// <summary>
    /// Mathf.FloorToInt rounds the stats down for the request object, so 9.7 energy becomes 9. The
    /// outcome depends only on EnergyManager.HasEnoughEnergyToPlay: Success or NotEnoughEnergy,
    /// delivered synchronously.
    /// </summary>
    public static void SyncMissionStart(MonoBehaviour obj, float energy, float health, float stamina, int missionType, int missionID, Action<ServerConstants.ResponceStatusCodes, string> missionStartStatusCallback)
    {
        string reqJson = ServerConstants.GetJSONFromObject(RequestBuilder.GetMissionStartRequestObject(Mathf.FloorToInt(energy), Mathf.FloorToInt(health), Mathf.FloorToInt(stamina), missionType, missionID));

        if (EnergyManager.HasEnoughEnergyToPlay())
        {
            missionStartStatusCallback(ServerConstants.ResponceStatusCodes.Success, "SUCCESS");
        }
        else
        {
            missionStartStatusCallback(ServerConstants.ResponceStatusCodes.NotEnoughEnergy, "Not Enough Energy");
        }
    }

    /// <summary>
    /// Applies mission rewards to local balances, detects a level change and republishes totals
    /// through Constants. It writes into Constants.CachedServerData_GangBO, so LoginIMEI or
    /// RegisterUser must have run first or a NullReferenceException follows. The callback always
    /// receives Success.
    /// </summary>
    public static void SyncMissionComplete(MonoBehaviour obj, float energy, float health, float stamina, int killPoints, int xp, int gold, int cash, int missionType, int missionID, Action<ServerConstants.ResponceStatusCodes, string> missionStartStatusCallback)
    {
        string ActualResponceJSON = "{\"name\":\"Guest_38291\",\"imei\":null,\"Fetch_cashInHand\":false,\"Fetch_currentEnergy\":false,\"Fetch_currentHealth\":false,\"Fetch_currentStamina\":false,\"Fetch_maxEnergy\":false,\"Fetch_maxHealth\":false,\"Fetch_maxStamina\":false,\"Fetch_healthCounter\":false,\"Fetch_energyCounter\":false,\"Fetch_staminaCounter\":false,\"Fetch_healthInterval\":false,\"Fetch_staminaInterval\":false,\"Fetch_energyInterval\":false,\"HealthCounter\":0.0,\"EnergyCounter\":65.843154499999969,\"StaminaCounter\":0.0,\"CurrentEnergy\":9,\"CurrentHealth\":100,\"CurrentStamina\":10,\"MaxEnergy\":10,\"MaxHealth\":100,\"MaxStamina\":10,\"healthInterval\":12,\"staminaInterval\":120,\"energyInterval\":240,\"Fetch_name\":false,\"Fetch_gangId\":false,\"GangId\":38291,\"AppType\":2600,\"getByemail\":false,\"Fetch_email\":false,\"Fetch_password\":false,\"Email\":\"Auto_Registation_ on_login_38291\",\"Passwrod\":\"Auto_Registation_on_login_38291\",\"LastRequestedTime\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_energy\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_stamina\":\"2015-03-20T10:37:32.8431545+00:00\",\"Last_requestedtime_health\":\"2015-03-20T10:35:08\",\"Fetch_lastRequestedTime\":false,\"Fetch_appType\":false,\"Fetch_buildType\":false,\"BuildType\":1,\"CashInHand\":98550.0,\"killPoints\":19,\"Fetch_killPoints\":false,\"Sessionid\":\"AEBDC38B\",\"gold\":990,\"Fetch_gold\":false,\"experiencePoints\":11,\"Fetch_experiencePoints\":false,\"getByImei\":false,\"isLevelup\":false,\"discount_weapon_shown\":0,\"Fetch_discount_weapon_shown\":false,\"avail_discount_weapon_shown\":0,\"Fetch_avail_discount_weapon_shown\":false,\"selectedchracterId\":0,\"selectedcharactername\":null,\"Fetch_selectedchracterId\":false,\"Level\":0,\"slotsList\":[],\"ispvpactive\":0,\"Fetch_ispvpactive\":false,\"Fetch_registrationId\":false,\"registrationId\":null,\"Fetch_userType\":false,\"userType\":0,\"warwons\":0,\"Fetch_warwons\":false,\"warlost\":0,\"Fetch_warlost\":false,\"fbid\":null,\"countryid\":0,\"Fetch_countryid\":false}";
        gangBO gang = ServerConstants.GetValueFromJSON<gangBO>(ActualResponceJSON);
        // Rewards are added exactly as given, so negative arguments reduce the stored balances.
        ServerPreference.AddCash(cash);
        ServerPreference.AddGold(gold);
        ServerPreference.AddKP(killPoints);

        // The level is read before and after AddXP, and any difference sets isLevelup on the
        // parsed gang; without a difference it keeps the value parsed from the embedded JSON.
        int xp_level_before = PreferenceManager.getXP_LEVEL();

        Constants.CachedServerData_GangBO.experiencePoints = ServerPreference.GetXP();
        ServerPreference.AddXP(xp);
        Constants.CachedServerData_GangBO.experiencePoints = ServerPreference.GetXP();

        int xp_level_after = PreferenceManager.getXP_LEVEL();

        if (xp_level_before != xp_level_after)
        {
            gang.isLevelup = true;
        }

        // The gang fields are rebuilt from stored totals rather than from the arguments; for
        // example, 100 stored gold plus a 20 gold reward gives gang.gold 120.
        gang.CashInHand = ServerPreference.GetCash();
        gang.gold = ServerPreference.GetGold();
        gang.experiencePoints = ServerPreference.GetXP();
        gang.killPoints = ServerPreference.GetKP();
        // These are the same fixed id and session values that LoadUserDataFromLoginBO assigns.
        gang.GangId = 1;
        gang.Sessionid = "1";

        // Only kill points and XP are copied into the cached gang; coins and cash go out through
        // the Constants setters instead.
        Constants.setPlayerCoins(gang.gold);
        Constants.setPlayerCash((int)gang.CashInHand);
        Constants.CachedServerData_GangBO.killPoints = gang.killPoints;
        Constants.CachedServerData_GangBO.experiencePoints = gang.experiencePoints;

        // The 1720 XP threshold is shared with LoadUserDataFromLoginBO: once it is reached while
        // the promo has not been shown, the promo weapon flag is switched off, and nothing here
        // switches it back on.
        if (gang.experiencePoints >= 1720 && !PreferenceManager.getIsPromoShown())
        {
            Constants.shouldShowPromoWeapon = false;
        }
        // Assigned on every completion, so a mission with no level change clears a flag left by an
        // earlier one.
        Constants.ShouldShowLevelUp = gang.isLevelup;

        missionStartStatusCallback(ServerConstants.ResponceStatusCodes.Success, "SUCCESS");
    }

    /// <summary>
    /// Parses the store's purchase JSON locally, then asks the server to verify it and passes back
    /// the server's message with the product id. Purchase data that cannot be parsed gives
    /// NoResponce with an empty sku, and no request is sent. A server status holding the Success
    /// code gives Success with that code's text. Any other answer, a parse failure or a network
    /// error gives NoResponce with a retry or connection message.
    /// </summary>
    public static void VerifyInappPurchase(MonoBehaviour obj, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> inAppVerifyCallback)
    {
        string purchaseToken = string.Empty;
        int purchaseState = 0;
        bool isError = false;
        string sku = string.Empty;

        // The order id is sent as the purchase token. If parsing fails, sku stays empty, and that
        // empty value is what the error callback receives.
        try
        {
            Purchase purchaseInfo = ServerConstants.GetValueFromJSON<Purchase>(purchaseData);
            purchaseState = purchaseInfo.purchaseState;
            purchaseToken = purchaseInfo.orderId;
            sku = purchaseInfo.productId;
        }
        catch (Exception)
        {
            inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, "Invalid responce from Google.", sku);
            isError = true;
        }

        // The flag stops the request from being sent after the error callback has already fired.
        if (isError)
        {
            return;
        }

        string cmd = ServerConstants.GetJSONFromObject(RequestBuilder.GetInAppVerifyRequestObject(purchaseState, purchaseData, signature, purchaseToken));

        // Everything inside this delegate runs later, in the coroutine hosted by obj;
        // VerifyInappPurchase itself returns before the server answers.
        SendCallToServer(obj, CONTROLLER_URL, cmd, delegate (bool success, string responce)
        {
            if (success)
            {
                try
                {
                    PrintMessageInLog("Done_VerifyInappPurchase: " + responce);

                    // The response has two levels: Response["ResponseStatus"] holds a JSON string
                    // that is parsed again into ResponseStatus, whose info maps numeric status
                    // codes to messages.
                    FinalServerResponse finalResult = ServerConstants.GetValueFromJSON<FinalServerResponse>(responce);
                    PrintMessageInLog("ResponseStatus: " + finalResult.ServerResponse.Response["ResponseStatus"]);


                    ResponseStatus respInfo = ServerConstants.GetValueFromJSON<ResponseStatus>(finalResult.ServerResponse.Response["ResponseStatus"]);
                    ServerConstants.ResponceStatusCodes code = ServerConstants.ResponceStatusCodes.Success;
                    
                    // Success depends only on whether the Success code is present as a key in
                    // info; the text stored under that key becomes the callback message.
                    if (respInfo.info.ContainsKey((int)code))
                    {
                        inAppVerifyCallback(code, respInfo.info[(int)code], sku);
                    } else
                    {
                        PrintMessageInLog("VerifyInappPurchase Failed.");
                        inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, "An Error occurred. Please retry.", sku);
                    }
                    
                    
                }
                catch (Exception e)
                {
                    // Any failure while reading the response, including a missing key, is logged
                    // and reported as a retryable NoResponce.
                    Debug.LogError(e.ToString());

                    PrintMessageInLog("VerifyInappPurchase Failed.");
                    inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, "An Error occurred. Please retry.", sku);
                }

            }
            else
            {
                PrintMessageInLog("VerifyInappPurchase Failed.");
                inAppVerifyCallback(ServerConstants.ResponceStatusCodes.NoResponce, "Please connect to internet.", sku);
            }
        });
    }

    /// <summary>
    /// Requests the leaderboard of the given type and returns the parsed board and news list
    /// through the callback, which always fires once the coroutine completes.
    /// </summary>
    public static void LoadLeaderboard(MonoBehaviour obj, int leaderboardType, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, System.Collections.Generic.List<LeaderBoardNewsBo>> leaderboardLoadedStatusCallback)
    {
        string cmd = ServerConstants.GetJSONFromObject(RequestBuilder.GetLeaderboardRequestObject(leaderboardType));
        SendCallToServer(obj, CONTROLLER_URL, cmd, delegate (bool success, string responce)
        {
            LeaderBoard board = null;
            System.Collections.Generic.List<LeaderBoardNewsBo> news = null;
            try
            {
                // Parsing is attempted even when the request failed; the exception that follows,
                // like any missing entry, is caught by the empty handler below and leaves board
                // null.
                var resp = ServerConstants.GetValueFromJSON<FinalServerResponse>(responce).ServerResponse.Response;
                if (success && ServerConstants.GetValueFromJSON<ResponseStatus>(resp["ResponseStatus"]).info.ContainsKey((int)ServerConstants.ResponceStatusCodes.Success))
                {
                    board = ServerConstants.GetValueFromJSON<LeaderBoard>(resp["LeaderBoard"]);
                    news = ServerConstants.GetValueFromJSON<System.Collections.Generic.List<LeaderBoardNewsBo>>(resp["News"]);
                }
            }
            catch (Exception) { }
            // board alone decides the outcome, so if the board parsed but News then failed,
            // Success is still reported with a null news list. On a network failure the message is
            // the WWW error text; on a failure reported by the server it is a generic retry
            // message.
            if (board != null)
                leaderboardLoadedStatusCallback(ServerConstants.ResponceStatusCodes.Success, "Success", board, news);
            else
                leaderboardLoadedStatusCallback(ServerConstants.ResponceStatusCodes.NoResponce, success ? "An Error occurred. Please retry." : responce, null, null);
        });
    }

    /// <summary>
    /// Makes a freshly parsed gang the cached session state: it stores the gang in
    /// Constants.CachedServerData_GangBO, publishes coins, cash and gang name, and sets
    /// ServerConstants.SessionID, which SendCallToServer sends as a header.
    /// </summary>
    public static void LoadUserDataFromLoginBO(gangBO gang, AppInfo resp)
    {
        // The values in gang are replaced by ServerPreference values, so local storage decides
        // cash, gold, XP and kill points.
        gang.CashInHand = ServerPreference.GetCash();
        gang.gold = ServerPreference.GetGold();
        gang.experiencePoints = ServerPreference.GetXP();
        gang.killPoints = ServerPreference.GetKP();
        gang.GangId = 1;
        gang.Sessionid = "1";

        Constants.CachedServerData_GangBO = gang;
        Constants.setPlayerCoins(gang.gold);
        // Any fractional part of CashInHand is dropped by the int cast, so 1250.75 is published as
        // 1250.
        Constants.setPlayerCash((int)gang.CashInHand);
        Constants.GangName = gang.name;

        ServerConstants.SessionID = gang.Sessionid;

        // The same 1720 XP promo rule as in SyncMissionComplete, applied here at login as well.
        if (gang.experiencePoints >= 1720 && !PreferenceManager.getIsPromoShown())
        {
            Constants.shouldShowPromoWeapon = false;
        }
    }

    /// <summary>
    /// Rebuilds the 0-based price, currency and name tables from the catalogue, marks owned
    /// weapons, records the discounted weapon, and resets the gun selection when the saved gun is
    /// not unlocked.
    /// </summary>
    public static void LoadWeaponsInfoFromBO(System.Collections.Generic.List<WeaponInfo> list)
    {
        // The tables are replaced wholesale and sized to the list length, so ids must run from 1
        // to list.Count. The 26 embedded entries, ids 1 through 26, fill indexes 0 through 25 even
        // though id 26 appears seventh in the list; a gap or a larger id throws
        // IndexOutOfRangeException.
        STATCONSTANTS.gunCashGoldPrice = new int[list.Count];
        STATCONSTANTS.gunPurchasePriceType = new int[list.Count];
        STATCONSTANTS.gunNames = new string[list.Count];

        for (int i = 0; i < list.Count; i++)
        {
            STATCONSTANTS.gunCashGoldPrice[list[i].id-1] = (int)list[i].buyingAmount;
            STATCONSTANTS.gunPurchasePriceType[list[i].id-1] = list[i].cash_god;
            STATCONSTANTS.gunNames[list[i].id-1] = list[i].name;

            // count becomes a 0 or 1 ownership flag taken from local storage, overwriting whatever
            // the catalogue supplied.
            if (ServerPreference.GetIsWeaponPurchased((int)list[i].id))
            {
                list[i].count = 1;
            } else
            {
                list[i].count = 0;
            }

            // Any positive discount marks the weapon as the discounted one. With several, the last
            // in list order wins; with none, the earlier value in Constants is kept.
            if (list[i].discount > 0)
            {
                Constants.discountedWeaponInfo = list[i];

                PrintMessageInLog("*/*/**/*/*/*/*/*/*/*/*/*/*/*/*/*/*/*");
                PrintMessageInLog("Found discounted weapon: " + list[i].name);
                PrintMessageInLog("*/*/**/*/*/*/*/*/*/*/*/*/*/*/*/*/*/*");
            }
        }

        // Checked once, after the loop: if the saved gun does not pass the unlocked check, the
        // selection is reset.
        if (!Constants.getIsGunUnLocked(PreferenceManager.getSelectedGun()))
        {
            PreferenceManager.ResetGunSelection();
        }
    }
}
