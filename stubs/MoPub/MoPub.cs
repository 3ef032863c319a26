// Stand-in for the MoPub Android plug-in: a requested interstitial is LOADED by the next frame; showing it logs
using UnityEngine;

public static class MoPubAndroid
{
    static bool requested;

    static MoPubAndroid()
    {
        Host.OnFrame += dt => { if (requested) { requested = false; MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADED; } };
        Host.OnReset += () => requested = false;
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("MoPub interstitial requested: " + adUnitId);
        requested = true;
    }

    public static void showInterstitalAd() { Debug.Log("MoPub interstitial shown"); }
}

public static class MoPubAndroidManager
{
    public enum INTERSTITIAL_STATES { NOT_LOADED, LOADING, LOADED, SHOWN }

    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;

    static MoPubAndroidManager() { Host.OnReset += () => INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NOT_LOADED; }
}
