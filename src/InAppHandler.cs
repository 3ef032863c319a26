/*
 * Runs Google Play in-app billing for ad removal and for seven coin and seven cash packs, and
 * reports the results through static events. A persistent instance subscribes to the
 * GoogleIABManager callbacks while enabled, and the static Purchase_ methods start store
 * purchases. Completed or already-owned purchases are sent to the game server for receipt
 * verification. A verified SKU is consumed, its amount is credited through ServerPreference, and
 * CashPurchased is raised. A failed purchase either re-queries inventory so owned items are
 * verified again, or fires InAppCanceled once.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class InAppHandler : MonoBehaviour	
{
	/// <summary>
	/// These three events and InAppCompleted start with an empty delegate, so raising them never
	/// needs a null check even when no screen is listening.
	/// </summary>
	public static event System.Action<bool> AdStatusRecieved = delegate {};
	public static event System.Action<int> CashPurchased = delegate {};
	public static event System.Action InAppCanceled = delegate {};
	public static event System.Action InAppCompleted = delegate {};
	public static event System.Action ContinuePurchased;
	public static event System.Action AirstrikePurchased;
	public static bool ShouldQueryInventory = false;

	public const string InAppID_AdRemoval="tsb.noads";
	/// <summary>
	/// Each coin SKU pairs by its digit with the Coins constant of the same digit, so tt0001 grants
	/// Coins1 = 15 and tt0007 grants Coins7 = 900.
	/// </summary>
	public const string InAppID_Coins1 = "tt0001";
	public const string InAppID_Coins2 = "tt0002";
	public const string InAppID_Coins3 = "tt0003";
	public const string InAppID_Coins4="tt0004";
	public const string InAppID_Coins5="tt0005";
	public const string InAppID_Coins6="tt0006";
	public const string InAppID_Coins7="tt0007";
	
	/// <summary>
	/// The cash SKUs continue the numbering and pair with the Cash constants, so tt0008 grants
	/// Cash1 = 3750 and tt0014 grants Cash7 = 225000.
	/// </summary>
	public const string InAppID_Cash1 = "tt0008";
	public const string InAppID_Cash2 = "tt0009";
	public const string InAppID_Cash3 = "tt0010";
	public const string InAppID_Cash4="tt0011";
	public const string InAppID_Cash5="tt0012";
	public const string InAppID_Cash6="tt0013";
	public const string InAppID_Cash7="tt0014";

	public const int Coins1 = 15;
	public const int Coins2 = 30;
	public const int Coins3 = 80;
	public const int Coins4 = 165;
	public const int Coins5 = 250;
	public const int Coins6 = 520;
	public const int Coins7 = 900;

	public const int Cash1 = 3750;
	public const int Cash2 = 7500;
	public const int Cash3 = 20000;
	public const int Cash4 =41250;
	public const int Cash5 =62500;
	public const int Cash6 =130000;
	public const int Cash7 =225000;
	
	private bool doneInit;
	private bool shownOnce;
	/// <summary>
	/// Static, so it holds across scenes and instances. The inventory and verification paths set it
	/// true, and this class never clears it.
	/// </summary>
	public static bool areAdsDisabled=false;
	/// <summary>
	/// Guards GoogleIAB.init, so the plugin is initialised only once per process, whichever caller
	/// reaches initialize first.
	/// </summary>
	private static bool initialized=false;
	public static string packageId;

	// Use this for initialization
	public void Start () 
	{
		// Keeps this object alive across scene loads, so its billing subscriptions survive when
		// the menu scene changes.
		DontDestroyOnLoad(this);
		initialize();	
	}
	
	/// <summary>
	/// Both this component's Start and InAppScreenHandler.Start call this. Any later call only
	/// logs.
	/// </summary>
	public static  void  initialize()
	{
		if(!initialized)
		{
			var key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			GoogleIAB.init(key);
			
			Debug.Log("after init");
			initialized=true;
		}
		else
		{
			Debug.Log("InApp Already initialized.");
		}
	}

	/// <summary>
	/// Each += here has a matching -= in OnDisable. Keep the two lists in step, or a disabled or
	/// destroyed handler would still receive plugin callbacks.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	 private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
    }
			
	void OnDisable()
	{
				
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

		
	void OnDestroy()
	{
				
	}

	void itemDataRequestFailedEvent()
	{
		Debug.Log( "itemDataRequestFailedEvent" );
	}
		
	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "purchaseUpdatesRequestFailedEvent" );
	}
	
	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
	}
	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}

	#region Google in-app billing handler (observes GoogleIABManager)


	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		ShouldQueryInventory=true;
		
		// Asks for all fourteen coin and cash SKUs, so that any owned but unconsumed pack comes
		// back through queryInventorySucceededEvent and is verified and consumed there.
		GoogleIAB.queryInventory(new string[]{ InAppID_Coins1,InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7 ,
		 InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7});
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}
	/// <summary>
	/// Walks every owned purchase. An ad-removal purchase sets the flag directly, and every other
	/// purchase goes through server verification, which consumes and credits it on success.
	/// AdStatusRecieved(false) is raised only when no ad-removal purchase was seen, and only if the
	/// flag was not already set earlier in the process.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log ( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);
		
		for(var i=0;i<purchases.Count;i++)
		{
			var item=purchases[i];
			if(item.productId.Equals(InAppID_AdRemoval))
			{
				AdStatusRecieved(true);
				areAdsDisabled=true;
			}
			else
				verifyReceiptForAndroid(item.originalJson, item.signature);
		}
		
		if(!areAdsDisabled)
			AdStatusRecieved(false);	
	}

	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}

	/// <summary>
	/// The plugin raises this after a completed purchase, and it is the path by which a new
	/// purchase reaches the server check and the crediting.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		verifyReceiptForAndroid(purchaseData,signature);
	    }
	
	/// <summary>
	/// Verification is asynchronous. The lambda runs when the server replies, with a status code, a
	/// message and the verified SKU. Only the Success code continues into updateDataOnInAppSuccess.
	/// Any other code only logs, so nothing is credited or consumed, and the SKU stays unconsumed
	/// for the next inventory query.
	/// </summary>
	public void verifyReceiptForAndroid(string purchaseData, string signature)
	{
		Debug.Log("verifyReceiptForAndroid. purchaseData: " + purchaseData + ", signature: " + signature );
		ServerCallHandler.VerifyInappPurchase(this,purchaseData,signature, (code, msg, sku)=>{
			switch (code) {
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Verification Success: "+msg);
				Debug.Log("Purchase successful with Product_id: " + sku );
				updateDataOnInAppSuccess(sku);
				break;
				
			default:
				ServerCallHandler.PrintMessageInLog("Verification Failed: "+msg);
				break;
			}
		});
	}
	
	/// <summary>
	/// Dispatches on the verified SKU string. Each pack branch consumes the product, adds its
	/// amount to the server-side balance, and raises CashPurchased with that amount. For example,
	/// "tt0010" matches Cash3, so AddCash(20000) and CashPurchased(20000) run. An unmatched SKU
	/// credits nothing. CashPurchased carries the same int for coins and for cash, so a listener
	/// can't tell the currency from the amount alone.
	/// </summary>
	private void updateDataOnInAppSuccess(string purchase)
	{
		string level=PreferenceManager.getLevelNumber().ToString();
		Debug.Log ("purchaseSucceededEvent: " + purchase);
		AdStatusRecieved(true);
		areAdsDisabled=true;
		
		if(purchase.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved(true);
			areAdsDisabled=true;
		}		
		else if(purchase.Equals(InAppID_Coins1))
		{
			GoogleIAB.consumeProduct(InAppID_Coins1);
			ServerPreference.AddGold(Coins1);
			CashPurchased(Coins1);
		}
		else if(purchase.Equals(InAppID_Coins2))
		{
			GoogleIAB.consumeProduct(InAppID_Coins2);
			ServerPreference.AddGold(Coins2);
			CashPurchased(Coins2);
		}		
		else if(purchase.Equals(InAppID_Coins3))
		{
			GoogleIAB.consumeProduct(InAppID_Coins3);
			ServerPreference.AddGold(Coins3);
			CashPurchased(Coins3);
		}		
		else if(purchase.Equals(InAppID_Coins4))
		{
			GoogleIAB.consumeProduct(InAppID_Coins4);
			ServerPreference.AddGold(Coins4);
			CashPurchased(Coins4);
		}		
		else if(purchase.Equals(InAppID_Coins5))
		{
			GoogleIAB.consumeProduct(InAppID_Coins5);
			ServerPreference.AddGold(Coins5);
			CashPurchased(Coins5);
		}		
		else if(purchase.Equals(InAppID_Coins6))
		{
			GoogleIAB.consumeProduct(InAppID_Coins6);
			ServerPreference.AddGold(Coins6);
			CashPurchased(Coins6);
		}		
		else if(purchase.Equals(InAppID_Coins7))
		{
			GoogleIAB.consumeProduct(InAppID_Coins7);
			ServerPreference.AddGold(Coins7);
			CashPurchased(Coins7);
		}		
		
		else if(purchase.Equals(InAppID_Cash1))
		{
			GoogleIAB.consumeProduct(InAppID_Cash1);
			ServerPreference.AddCash(Cash1);
			CashPurchased(Cash1);
		}		
		else if(purchase.Equals(InAppID_Cash2))
		{
			GoogleIAB.consumeProduct(InAppID_Cash2);
			ServerPreference.AddCash(Cash2);
			CashPurchased(Cash2);
		}		
		
		else if(purchase.Equals(InAppID_Cash3))
		{
			GoogleIAB.consumeProduct(InAppID_Cash3);
			ServerPreference.AddCash(Cash3);
			CashPurchased(Cash3);
		}		
		else if(purchase.Equals(InAppID_Cash4))
		{
			GoogleIAB.consumeProduct(InAppID_Cash4);
			ServerPreference.AddCash(Cash4);
			CashPurchased(Cash4);
		}		
		else if(purchase.Equals(InAppID_Cash5))
		{
			GoogleIAB.consumeProduct(InAppID_Cash5);
			ServerPreference.AddCash(Cash5);
			CashPurchased(Cash5);
		}		
		else if(purchase.Equals(InAppID_Cash6))
		{
			GoogleIAB.consumeProduct(InAppID_Cash6);
			ServerPreference.AddCash(Cash6);
			CashPurchased(Cash6);
		}		
		else if(purchase.Equals(InAppID_Cash7))
		{
			GoogleIAB.consumeProduct(InAppID_Cash7);
			ServerPreference.AddCash(Cash7);
			CashPurchased(Cash7);
		}		
		
	}

	/// <summary>
	/// A failure whose text contains "Item Already Owned" means an earlier purchase of that SKU was
	/// never consumed. The inventory query lets queryInventorySucceededEvent verify it, credit it
	/// and consume it, so the pack can be bought again.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		//Android.consume and error is Item Already Owned
		if(error.Contains("Item Already Owned"))
		{
			Debug.Log("Item Already Owned, now querying");
			GoogleIAB.queryInventory(new string[]{ InAppID_Coins1,InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7 ,InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7});
		}
		else
		{
			// After firing, every subscriber is replaced with an empty delegate, so each listener
			// hears at most one cancel and must subscribe again before the next purchase.
			InAppCanceled();
			InAppCanceled=()=>{};
		}
	}


	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}


	/// <summary>
	/// Each Purchase_ method records the SKU in packageId and starts the store flow. The outcome
	/// arrives later through the GoogleIABManager events handled above, not as a return value.
	/// </summary>
	public static void Purchase_AdRemoval()
	{
		packageId=InAppID_AdRemoval;
		Debug.Log("Purchasing ad removal");
		GoogleIAB.purchaseProduct(InAppID_AdRemoval);
	}

	public static void Purchase_Cash1()
	{
		packageId=InAppID_Cash1;
		GoogleIAB.purchaseProduct(InAppID_Cash1);
	}

	public static void Purchase_Cash2()
	{
		packageId=InAppID_Cash2;
		GoogleIAB.purchaseProduct(InAppID_Cash2);
	}
	
	public static void Purchase_Cash3()
	{
		packageId=InAppID_Cash3;
		GoogleIAB.purchaseProduct(InAppID_Cash3);
	}
	public static void Purchase_Cash4()
	{
		packageId=InAppID_Cash4;
		GoogleIAB.purchaseProduct(InAppID_Cash4);
	}
	
	public static void Purchase_Cash5()
	{
		packageId=InAppID_Cash5;
		GoogleIAB.purchaseProduct(InAppID_Cash5);
	}
	
	public static void Purchase_Cash6()
	{
		packageId=InAppID_Cash6;
		GoogleIAB.purchaseProduct(InAppID_Cash6);
	}
	public static void Purchase_Cash7()
	{
		packageId=InAppID_Cash7;
		GoogleIAB.purchaseProduct(InAppID_Cash7);
	}
	
	public static void Purchase_Coins1()
	{
		packageId=InAppID_Coins1;
		GoogleIAB.purchaseProduct(InAppID_Coins1);
	}

	public static void Purchase_Coins2()
	{
		packageId=InAppID_Coins2;
		GoogleIAB.purchaseProduct(InAppID_Coins2);
	}
	
	public static void Purchase_Coins3()
	{
		packageId=InAppID_Coins3;
		GoogleIAB.purchaseProduct(InAppID_Coins3);
	}
	public static void Purchase_Coins4()
	{
		packageId=InAppID_Coins4;
		GoogleIAB.purchaseProduct(InAppID_Coins4);
	}
	
	public static void Purchase_Coins5()
	{
		packageId=InAppID_Coins5;
		GoogleIAB.purchaseProduct(InAppID_Coins5);
	}
	
	public static void Purchase_Coins6()
	{
		packageId=InAppID_Coins6;
		GoogleIAB.purchaseProduct(InAppID_Coins6);
	}
	public static void Purchase_Coins7()
	{
		packageId=InAppID_Coins7;
		GoogleIAB.purchaseProduct(InAppID_Coins7);
	}

	 /// <summary>
	 /// Runs the same fourteen-SKU query as billingSupportedEvent. Any owned unconsumed pack is
	 /// therefore re-verified and credited through queryInventorySucceededEvent.
	 /// </summary>
	 public static void RestorePurchases()
    {
		GoogleIAB.queryInventory(new string[]{ InAppID_Coins1,InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7 ,InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7});
    }	
	
	#endregion

	
#region IOS UNUSED
	      private void purchaseSuccessfulEvent_iOS(string productID)
    {  
		Debug.Log("*****purchaseSuccessfulEvent: " + productID);
		if(productID.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved(true);
			areAdsDisabled=true;
		}
		else if(productID.Equals(InAppID_Coins1))
		{
			CashPurchased(Coins1);
		}
		else if(productID.Equals(InAppID_Coins2))
		{
			CashPurchased(Coins2);
		}
		else if(productID.Equals(InAppID_Coins3))
		{
			CashPurchased(Coins3);
		}
		else if(productID.Equals(InAppID_Coins4))
		{
			CashPurchased(Coins4);
		}
		
		else if(productID.Equals(InAppID_Cash1))
		{
			CashPurchased(Cash1);
		}
		else if(productID.Equals(InAppID_Cash2))
		{
			CashPurchased(Cash2);
		}
		else if(productID.Equals(InAppID_Cash3))
		{
			CashPurchased(Cash3);
		}
		else if(productID.Equals(InAppID_Cash4))
		{
			CashPurchased(Cash4);
		}
    }

    private void purchaseFailureEvent_iOS(string productID)
    { 
		Debug.Log("IOS: ******Store purchase fail");
    }	
#endregion
}
