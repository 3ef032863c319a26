/*
 * Holds ad-network identifiers and placement tags, and offers static helpers that load and show
 * full-screen ads. Every helper does nothing when PreferenceManager.AdsRemoved is set. The AdMob
 * path keeps a single interstitial in a static field: RequestAdMobInterstitial replaces and loads
 * it, and ShowAdmobInterstitial shows it or requests another. The MoPub path keeps no state here
 * and instead reads and writes MoPubAndroidManager.INTERSTITIAL_AD_STATE, so loads and shows are
 * gated by that shared value. LoadMopub keeps a count in PlayerPrefs that survives restarts and
 * uses it to choose between a video and an interstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdManager
{
	public const String AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
	/// <summary>
	/// LoadMopub loads nothing until the incremented AD_COUNT is above this value, so with 1 the
	/// first call after a fresh install is skipped.
	/// </summary>
	public const int SKIP_AD_TILL = 1;
	
	/// <summary>
	/// Every get and set goes straight to PlayerPrefs, so AD_COUNT++ is a read followed by a write.
	/// A missing key reads as 0.
	/// </summary>
	public static int AD_COUNT
	{
		get
		{
			return PlayerPrefs.GetInt(AD_COUNT_PREFERENCE, 0);
		}
		
		set
		{
			PlayerPrefs.SetInt(AD_COUNT_PREFERENCE, value);
		}
	}
	

	//tapjoy static variables
	public static bool TAPJOY_INIT = false;
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";
	
	//chartboost static variables
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	
	/// <summary>
	/// Placement tags that callers pass to ShowPHContent, which forwards them unchanged to
	/// SendContentRequest.
	/// </summary>
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMELAUNCH_ADS = "ads_game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public const string PH_MOPUB = "mopub_ads";
	public const string PH_MOREGAMES = "more_games";
	public const string PH_GANGWARSPROMO = "gangwars_promo";
	public const string PH_GANGWARSLEADERBOARDPROMO = "gangwars_leaderboard_promo";
	public const string PH_INAPPOPEN = "iap_open";
	
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	
	public const int PLATFORM = P_ANDROID;
	
	
	//MOPUB ADS
	
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	
	
	//Admob Ads varialbes
	public static BannerView bannerView;
	/// <summary>
	/// Replaced on each RequestAdMobInterstitial call. ShowAdmobInterstitial dereferences it
	/// directly, so a request must come before the first show.
	/// </summary>
	public static InterstitialAd interstitial;
	private static EventHandler<EventArgs> amr;
	
	
	//Admob requests add to interstitial
	public static void RequestAdMobInterstitial()
	{
		if (!PreferenceManager.AdsRemoved)
		{
			// The previous instance is destroyed before it is replaced, so only one AdMob
			// interstitial is held at a time.
			if (interstitial != null)
				interstitial.Destroy();
			interstitial = new InterstitialAd (AdManager.AdMob_AllInterstitial);
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
			Debug.Log ("RequestAdMobInterstitial");
		}
	}

	public static void ShowAdmobInterstitial()
	{
		if (!PreferenceManager.AdsRemoved)
		{
			// When the ad is loaded, a handler is attached that requests the next ad once this one
			// closes, so a later show has a fresh ad. When it is not loaded, this call only starts
			// a request and shows nothing.
			if (AdManager.interstitial.IsLoaded())
			{
				AdManager.interstitial.AdClosed += delegate(object sender, EventArgs e) 
				{
					RequestAdMobInterstitial();
				};
				AdManager.interstitial.Show();
				Debug.Log ("ShowAdmonInterstitial");
			}
			else
			{
				RequestAdMobInterstitial();
			}
		}
	}

	/// <summary>
	/// These instance handlers only write to the log, and none of the static methods shown here
	/// subscribe them.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: "
		          + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log ("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log ("HandleAdClosed event received");
	} 
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log ("HandleAdLeftApplication event received");
	}

	#region For Interstitial
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		          + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialClosed event received");
	} 
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log ("HandleInterstitialLeftApplication event received");
	}
	#endregion
	
	public static UpsightAdmanager upSightAdmanager
	{
		get
		{
			// The scene is searched by tag on every access, so a GameObject tagged
			// "UpsightManager" that carries an UpsightAdmanager must exist whenever ShowPHContent
			// runs.
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}
	
	public static void ShowPHContent(string tag)
	{
		if (!PreferenceManager.AdsRemoved)
			upSightAdmanager.SendContentRequest(tag);
	}	
	
	public static void LoadMopubInterstitial()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubInterstitial");
		if (!PreferenceManager.AdsRemoved)
		{	
			// A request is skipped while an ad is LOADED or LOADING. The state is set to LOADING
			// right after requesting, so repeated calls don't issue duplicate requests.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
			}
			else
			{
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}
	
	public static void LoadMopubVideo()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopubVideo");
		if (!PreferenceManager.AdsRemoved)
		{
			// This uses the same gate and the same shared state as LoadMopubInterstitial but
			// requests the MP_VIDEO unit. A loaded video therefore blocks an interstitial load,
			// and a loaded interstitial blocks a video load.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADED && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log("AD_LOG: Loading Interstitial. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitalAd(MP_VIDEO);
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.LOADING;
			}
			else
			{
				Debug.Log("AD_LOG: Interstitial is already laoded. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}
	public static void ShowMopubContent()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopubContent");
		if (!PreferenceManager.AdsRemoved)
		{
			Debug.Log("AD_LOG: Mopub full show");
			// The ad is shown only in the LOADED state. Marking it SHOWN lets the next load call
			// request again, because SHOWN is neither LOADED nor LOADING.
			if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.LOADED)
			{
				MoPubAndroid.showInterstitalAd();
				MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.SHOWN;
			}
			else
			{
				Debug.Log("AD_LOG: Ad is not ready. Ad State: "+MoPubAndroidManager.INTERSTITIAL_AD_STATE);
			}
		}
	}
	
	public static void ShowMopub()
	{
		Debug.Log("AD_LOG: ADManager.ShowMopub");
		ShowMopubContent();
	}
	
	public static void LoadMopub()
	{
		Debug.Log("AD_LOG: ADManager.LoadMopub");
		// The counter rises even when ads are removed, because AdsRemoved is checked only inside
		// the load methods.
		AD_COUNT++;
		
		if (AD_COUNT > SKIP_AD_TILL)
		{
			// Trace with SKIP_AD_TILL 1: a count of 1 is skipped, 2 loads an interstitial, 3 a
			// video, 4 and 5 interstitials, and 6 a video.
			if (AD_COUNT % 3 == 0)
			{
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
				LoadMopubVideo();
			}
			else
			{
				Debug.Log("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
				LoadMopubInterstitial();
			}
		}
	}
}
