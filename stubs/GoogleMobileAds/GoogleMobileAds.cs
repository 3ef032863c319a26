// Stand-in for Google Mobile Ads (AdMob): an interstitial loads at once; showing a loaded one logs it, then closes it (AdClosed)
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
    }

    public class InterstitialAd
    {
        public static int ShowCount;    // interstitials shown since the last Host.Reset
        static InterstitialAd() { Host.OnReset += () => ShowCount = 0; }

        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Destroy() { loaded = false; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            ShowCount++;
            Debug.Log("AdMob interstitial shown: " + adUnitId);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
