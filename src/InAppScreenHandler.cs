/*
 * Drives the store screen. When enabled, it shows either the cash or the coins panel according to
 * Constants.CashSelected, slides into view and listens to InAppHandler's events. The balances
 * shown are refreshed from Constants after every reported purchase. The offer handlers start the
 * matching InAppHandler cash purchase and log an analytics design event tagged with the current
 * level.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour 
{
	public TextMesh coinCurrency;
	public TextMesh cashCurrency;

	public GameObject CoinsPanel;
	public GameObject CashPanel;

	// Use this for initialization
	void Start () 
	{
		InAppHandler.initialize();
		reloadCash();
	}

	/// <summary>
	/// Subscribes here and unsubscribes in OnDisable, so a hidden screen never updates its TextMesh
	/// fields.
	/// </summary>
	void OnEnable()
	{
		Debug.Log(Constants.CashSelected);

		if(Constants.CashSelected)
		{
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}else
		{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}
		LeanTween.moveLocalY(gameObject, 20f, 1f).setEase(LeanTweenType.easeInBack);
		InAppHandler.AdStatusRecieved+=AdStatus;
		InAppHandler.CashPurchased+=updateCash;
	}
	void OnDisable()
	{
		InAppHandler.AdStatusRecieved-=AdStatus;
		InAppHandler.CashPurchased-=updateCash;
	}

	/// <summary>
	/// The amount is only printed. The shown balances come from reloadCash reading Constants, not
	/// from adding the amount.
	/// </summary>
	void updateCash(int amount)
	{
		print("Coins bought"+amount);
		reloadCash();
	}

	void reloadCash()
	{
		coinCurrency.text=string.Empty+Constants.getPlayerCoins();
		cashCurrency.text=string.Empty+Constants.getPlayerCash();
	}

	 /// <summary>
	 /// Only a true status is written to PreferenceManager. A false status leaves an earlier
	 /// AdsRemoved value as it was.
	 /// </summary>
	 private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
		if(status) 
			PreferenceManager.AdsRemoved=true;
    }

	void Offer1Selected()
	{
		InAppHandler.Purchase_Cash1();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins25");

	}

	void Offer2Selected()
	{
		InAppHandler.Purchase_Cash2();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins75");
		
	}
	
	void Offer3Selected()
	{
		InAppHandler.Purchase_Cash3();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins150");
		
	}	
	void Offer4Selected()
	{
		InAppHandler.Purchase_Cash4();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins275");
		
	}	
	
	void Offer5Selected()
	{
		InAppHandler.Purchase_Cash5();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Cash50000");
		
	}


	public void OnClosePressed()
	{
		LeanTween.moveLocalY(gameObject, 500f, 1f).setEase(LeanTweenType.easeSpring);
		gameObject.SetActive(false);
	}

}
