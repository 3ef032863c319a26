using System;
using UnityEngine;

public static class PreferenceManager
{
    public const int XP_PER_LEVEL = 100;

    static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
    static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

    public static int getLevelNumber() { return PlayerPrefs.GetInt("LevelNumber", 1); }
    public static void setLevelNumber(int level) { PlayerPrefs.SetInt("LevelNumber", level); }

    #region XP
    public static int getXP() { return ServerPreference.GetXP(); }

    // Every level needs XP_PER_LEVEL experience points.
    public static int getXP_LEVEL() { return getXP() / XP_PER_LEVEL + 1; }

    public static int getXP_LEVEL(ref int xpInLevel, ref int xpLevelNeeds)
    {
        xpInLevel = getXP() % XP_PER_LEVEL;
        xpLevelNeeds = XP_PER_LEVEL;
        return getXP_LEVEL();
    }
    #endregion

    #region Tanks
    public static int getSelectedGun() { return PlayerPrefs.GetInt("SelectedGun", 1); }
    public static void setSelectedGun(int gun) { PlayerPrefs.SetInt("SelectedGun", gun); }
    public static void ResetGunSelection() { setSelectedGun(1); }

    public static float getAirGunDamage(int index) { return PlayerPrefs.GetFloat("AirGunDamage" + index, STATCONSTANTS.GunMinDamage[index]); }
    public static void setAirGunDamage(int index, float damage) { PlayerPrefs.SetFloat("AirGunDamage" + index, damage); }
    public static void upgradeAirGunDamage(int index, float step)
    {
        setAirGunDamage(index, Mathf.Clamp(getAirGunDamage(index) + step, STATCONSTANTS.GunMinDamage[index], STATCONSTANTS.GunMaxDamage[index]));
    }

    public static float getAirGunStability(int index) { return PlayerPrefs.GetFloat("AirGunStability" + index, STATCONSTANTS.GunMinArmor[index]); }
    public static void setAirGunStability(int index, float stability) { PlayerPrefs.SetFloat("AirGunStability" + index, stability); }
    public static void upgradeAirGunStability(int index, float step)
    {
        setAirGunStability(index, Mathf.Clamp(getAirGunStability(index) + step, STATCONSTANTS.GunMinArmor[index], STATCONSTANTS.GunMaxArmor[index]));
    }

    // The barrel's reload time: an upgrade lowers it.
    public static float getAirGunZoom(int index) { return PlayerPrefs.GetFloat("AirGunZoom" + index, STATCONSTANTS.GunMaxBarrel[index]); }
    public static void setAirGunZoom(int index, float zoom) { PlayerPrefs.SetFloat("AirGunZoom" + index, zoom); }
    public static void upgradeAirGunZoom(int index, float step)
    {
        setAirGunZoom(index, Mathf.Clamp(getAirGunZoom(index) - step, STATCONSTANTS.GunMinBarrel[index], STATCONSTANTS.GunMaxBarrel[index]));
    }

    public static float getAirGunCapacity(int index) { return PlayerPrefs.GetFloat("AirGunCapacity" + index, STATCONSTANTS.GunMinEngine[index]); }
    public static void setAirGunCapacity(int index, float capacity) { PlayerPrefs.SetFloat("AirGunCapacity" + index, capacity); }
    public static void upgradeAirGunCapacity(int index, float step)
    {
        setAirGunCapacity(index, Mathf.Clamp(getAirGunCapacity(index) + step, STATCONSTANTS.GunMinEngine[index], STATCONSTANTS.GunMaxEngine[index]));
    }

    public static int getAirGunDamageLevel(int index) { return PlayerPrefs.GetInt("AirGunDamageLevel" + index, 0); }
    public static void setAirGunDamageLevel(int index, int level) { PlayerPrefs.SetInt("AirGunDamageLevel" + index, level); }
    public static void upgradeAirGunDamageLevel(int index, int levels) { setAirGunDamageLevel(index, getAirGunDamageLevel(index) + levels); }

    public static int getAirGunStabilityLevel(int index) { return PlayerPrefs.GetInt("AirGunStabilityLevel" + index, 0); }
    public static void setAirGunStabilityLevel(int index, int level) { PlayerPrefs.SetInt("AirGunStabilityLevel" + index, level); }
    public static void upgradeAirGunStabilityLevel(int index, int levels) { setAirGunStabilityLevel(index, getAirGunStabilityLevel(index) + levels); }

    public static int getAirGunZoomLevel(int index) { return PlayerPrefs.GetInt("AirGunZoomLevel" + index, 0); }
    public static void setAirGunZoomLevel(int index, int level) { PlayerPrefs.SetInt("AirGunZoomLevel" + index, level); }
    public static void upgradeAirGunZoomLevel(int index, int levels) { setAirGunZoomLevel(index, getAirGunZoomLevel(index) + levels); }

    public static int getAirGunCapacityLevel(int index) { return PlayerPrefs.GetInt("AirGunCapacityLevel" + index, 0); }
    public static void setAirGunCapacityLevel(int index, int level) { PlayerPrefs.SetInt("AirGunCapacityLevel" + index, level); }
    public static void upgradeAirGunCapacityLevel(int index, int levels) { setAirGunCapacityLevel(index, getAirGunCapacityLevel(index) + levels); }

    public static void setGunUpgrading(int index, int upgrading) { PlayerPrefs.SetInt("GunUpgrading" + index, upgrading); }

    public static int getAirGunRate1() { return PlayerPrefs.GetInt("AirGunRate1", 0); }
    public static int getAirGunRate2() { return PlayerPrefs.GetInt("AirGunRate2", 0); }
    public static int getAirGunRate3() { return PlayerPrefs.GetInt("AirGunRate3", 0); }
    public static int getAirGunRate4() { return PlayerPrefs.GetInt("AirGunRate4", 0); }
    #endregion

    #region Settings
    public static bool getSoundStatus() { return GetBool("Sound", true); }
    public static void setSoundStatus(bool on) { SetBool("Sound", on); }
    public static bool getMusicStatus() { return GetBool("Music", true); }
    public static void setMusicStatus(bool on) { SetBool("Music", on); }
    public static bool getNotificationStatus() { return GetBool("Notification", true); }
    public static void setNotificationStatus(bool on) { SetBool("Notification", on); }

    public static bool AdsRemoved { get { return GetBool("AdsRemoved", false); } set { SetBool("AdsRemoved", value); } }
    public static bool HasLogIn { get { return GetBool("HasLogIn", false); } set { SetBool("HasLogIn", value); } }
    public static bool HasRatedUs { get { return GetBool("HasRatedUs", false); } set { SetBool("HasRatedUs", value); } }
    public static int NumberOfTimesGameIsPlayed
    {
        get { return PlayerPrefs.GetInt("TimesGameIsPlayed", 0); }
        set { PlayerPrefs.SetInt("TimesGameIsPlayed", value); }
    }
    #endregion

    #region Tutorials and promo
    public static bool getGameTutorialShowin() { return GetBool("GameTutorial", false); }
    public static void setGameTutorialShown() { SetBool("GameTutorial", true); }
    public static bool getLevel3TutorialShowin() { return GetBool("Level3Tutorial", false); }
    public static void setLevel3TutorialShown() { SetBool("Level3Tutorial", true); }
    public static bool getLevel5TutorialShowin() { return GetBool("Level5Tutorial", false); }
    public static void setLevel5TutorialShown() { SetBool("Level5Tutorial", true); }
    public static bool getStoreTutorialShown() { return GetBool("StoreTutorial", false); }

    public static bool getIsPromoShown() { return GetBool("PromoShown", false); }
    public static DateTime getPromoTimer()
    {
        return new DateTime(long.Parse(PlayerPrefs.GetString("PromoTimer", DateTime.MinValue.Ticks.ToString())));
    }
    #endregion

    #region Records
    public static void HasPlayedLevel(int level) { SetBool("PlayedLevel" + level, true); }
    public static bool HasPlayedLevelAlready(int level) { return GetBool("PlayedLevel" + level, false); }

    public static int getHuntsNumber() { return PlayerPrefs.GetInt("HuntsNumber", 0); }
    public static void setHuntsNumber(int hunts) { PlayerPrefs.SetInt("HuntsNumber", hunts); }
    public static int getKillShots() { return PlayerPrefs.GetInt("KillShots", 0); }
    public static int getRandomLevelNumber() { return PlayerPrefs.GetInt("RandomLevelNumber", 1); }
    #endregion

    #region Power-ups
    public static int getPlayePower() { return PlayerPrefs.GetInt("PlayerPower", 100); }
    public static int getPlayeHealth() { return PlayerPrefs.GetInt("PlayerHealth", 100); }
    public static int getAirStrikeLevel() { return PlayerPrefs.GetInt("AirStrikeLevel", 0); }
    public static int getInvisiabilityLevel() { return PlayerPrefs.GetInt("InvisiabilityLevel", 0); }
    public static int getMinesLevel() { return PlayerPrefs.GetInt("MinesLevel", 0); }
    #endregion
}
