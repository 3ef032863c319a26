using UnityEngine;

// The offline server's wallet and records.
public static class ServerPreference
{
    public static int GetGold() { return PlayerPrefs.GetInt("SP_Gold", 0); }
    public static void AddGold(int gold) { PlayerPrefs.SetInt("SP_Gold", GetGold() + gold); }

    public static int GetCash() { return PlayerPrefs.GetInt("SP_Cash", 0); }
    public static void AddCash(int cash) { PlayerPrefs.SetInt("SP_Cash", GetCash() + cash); }

    public static int GetXP() { return PlayerPrefs.GetInt("SP_XP", 0); }
    public static void AddXP(int xp) { PlayerPrefs.SetInt("SP_XP", GetXP() + xp); }

    public static int GetKP() { return PlayerPrefs.GetInt("SP_KP", 0); }
    public static void AddKP(int kp) { PlayerPrefs.SetInt("SP_KP", GetKP() + kp); }

    public static bool GetIsWeaponPurchased(int id)
    {
        return id == 1 || PlayerPrefs.GetInt("SP_Weapon" + id, 0) == 1;
    }

    public static void SetIsWeaponPurchased(int id, bool purchased)
    {
        PlayerPrefs.SetInt("SP_Weapon" + id, purchased ? 1 : 0);
    }
}
