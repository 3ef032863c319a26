using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SampleServerCommunicationClient.Bo;

public static class Constants
{
    public enum Android_Scene { LOADING, MENU, STORE, GAMEPLAY, LEVELFAILCOMPLETE }
    public enum Medals { GOLD, SILVER, BRONZE }

    public const string T_ENV_LOCATOR = "EnvironmentLocator";
    public const float TIME_PER_KILL = 10f;
    public const int SHOW_RATEUS_VALUE = 3;

    public static Android_Scene Current_Scene = Android_Scene.LOADING;

    // Server data
    public static gangBO CachedServerData_GangBO = new gangBO();
    public static List<WeaponInfo> CachedServerData_Weapons;
    public static WeaponInfo discountedWeaponInfo;
    public static string GangName = "";

    // Mission choice
    public static int CURRENT_EPISODE = 1;
    public static int Selected_Level = 1;
    public static int CashReward;
    public static string Level_Message = "";
    public static int Level_XP;
    public static bool CurrentLevelRequiresSniper;
    public static int currentCoin;

    // Flow between screens
    public static bool IsBackAllowed = true;
    public static string IAPEventFlowString = "";
    public static bool CashSelected;
    public static bool StoreFromMenu = true;
    public static bool FromNextOrMenu;
    public static bool LevelSwitchFromMenu;
    public static bool isComingFromGameplay;
    public static bool isComingFromTutorial;
    public static bool ShouldShowLevelUp;
    public static bool shouldShowPromoWeapon = true; // the login only ever turns it off
    public static bool hasPlayedWithPromo;
    public static bool retryWithPromoTank;
    public static int RATEUS_COUNTER;

    // Per-level run state, cleared by reset()
    public static bool isGameOver, isGotHit, isDeadByBite, BeginPressed, PlayerHasFired;
    public static bool ZoomPressed, ZoomControllerPressed, FlyingDragonAttackStart, FireDragonAttackStart;
    public static int Bullet_Fired, HeadShots, WingShots, totalEnemies, totalSpawn, Total_Dragons, KIll_count_dragons;
    public static int kill_count_soldier, kill_count_commando, kill_count_humv, kill_count_copter, kill_count_tank;
    public static int kill_count_classic1, kill_count_classic2, kill_count_planeMg, kill_count_planeRocket, kill_count_bomberMirage;

    public static void reset()
    {
        isGameOver = isGotHit = isDeadByBite = BeginPressed = PlayerHasFired = false;
        ZoomPressed = ZoomControllerPressed = FlyingDragonAttackStart = FireDragonAttackStart = false;
        Bullet_Fired = HeadShots = WingShots = totalEnemies = totalSpawn = Total_Dragons = KIll_count_dragons = 0;
        kill_count_soldier = kill_count_commando = kill_count_humv = kill_count_copter = kill_count_tank = 0;
        kill_count_classic1 = kill_count_classic2 = kill_count_planeMg = kill_count_planeRocket = kill_count_bomberMirage = 0;
    }

    // The units killed in this level, counted by LMC.ENEMY_UNIT order.
    public static int[] getKillCounts()
    {
        return new int[] { kill_count_soldier, kill_count_commando, kill_count_humv, kill_count_copter, kill_count_tank };
    }

    // Kill points of the units killed in this level.
    public static int getLevelKP()
    {
        LevelData killed = new LevelData();
        killed.enemyCount = getKillCounts();
        return LMC.calculateKp(killed);
    }

    #region Wallet shown on screens
    public static int getPlayerCoins() { return PlayerPrefs.GetInt("PlayerCoins", 0); }
    public static void setPlayerCoins(int coins) { PlayerPrefs.SetInt("PlayerCoins", coins); }
    public static void incrementPlayerCoins(int coins) { setPlayerCoins(getPlayerCoins() + coins); }
    public static void decrementPlayerCoins(int coins) { setPlayerCoins(getPlayerCoins() - coins); }

    public static int getPlayerCash() { return PlayerPrefs.GetInt("PlayerCash", 0); }
    public static void setPlayerCash(int cash) { PlayerPrefs.SetInt("PlayerCash", cash); }
    public static void incrementPlayerCash(int cash) { setPlayerCash(getPlayerCash() + cash); }
    public static void decrementPlayerCash(int cash) { setPlayerCash(getPlayerCash() - cash); }
    #endregion

    public static int getPlayerXp() { return ServerPreference.GetXP(); }

    public static bool getIsGunUnLocked(int id) { return id == 1 || PlayerPrefs.GetInt("GunUnLocked" + id, 0) == 1; }
    public static void setIsGunUnLocked(int id, bool unlocked) { PlayerPrefs.SetInt("GunUnLocked" + id, unlocked ? 1 : 0); }

    // The AudioSource on the child called name of the scene's sound container.
    public static AudioSource getAudioFromContainer(string name)
    {
        GameObject container = GameObject.Find("AudioSource");
        Transform sound = container == null ? null : container.transform.FindChild(name);
        return sound == null ? null : sound.GetComponent<AudioSource>();
    }

    // Wraps the words of text into lines of at most width characters (a longer word keeps a line to itself).
    public static string ResolveTextSize(string text, int width)
    {
        string result = "", line = "";
        foreach (string word in (text ?? "").Split(' '))
        {
            if (line.Length > 0 && line.Length + 1 + word.Length > width)
            {
                result += line + "\n";
                line = word;
            }
            else
                line = line.Length > 0 ? line + " " + word : word;
        }
        return result + line;
    }

    public static void AnimateText(MonoBehaviour host, TextMesh text, int from, int to, float seconds)
    {
        host.StartCoroutine(CountText(text, from, to, seconds));
    }

    static IEnumerator CountText(TextMesh text, int from, int to, float seconds)
    {
        for (float t = 0f; t < seconds; t += Time.deltaTime)
        {
            text.text = Mathf.RoundToInt(Mathf.Lerp(from, to, t / seconds)).ToString();
            yield return null;
        }
        text.text = to.ToString();
    }
}
