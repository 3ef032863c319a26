/*
 * Drives the in-app purchase screen: it slides the coin and cash panels and their buttons in and
 * out, and builds an analytics event path for each purchase. Opening a panel appends a step to the
 * shared Constants.IAPEventFlowString and logs it once per step. Each offer method then extends
 * that path with the offer, logs it, subscribes result handlers and starts the matching
 * InAppHandler purchase. The Scene field decides whether onBACK closes the open panel or the whole
 * screen.
 */
using UnityEngine;
using System;

public class IAPScreenManager : MonoBehaviour {
	
	/// <summary>
	/// In this file a panel goes to position 0 when it is opened and to 1 when back closes it,
	/// while the two buttons take the opposite pair.
	/// </summary>
	public AnimateTweenUsingPositionArray CoinsPanel;
	public AnimateTweenUsingPositionArray CashPanel;
	public AnimateTweenUsingPositionArray CoinsButton;
	public AnimateTweenUsingPositionArray CashButton;
	
	/// <summary>
	/// Only ever moved to position 1 here, when back is pressed on the top view.
	/// </summary>
	public AnimateTweenUsingPositionArray IAPScreen;
	
	/// <summary>
	/// Starts at 0 by default; each of the four panel-opening methods sets it to 1 and onBACK
	/// returns it to 0.
	/// </summary>
	int Scene;	//0 top; 1 coins or cash
	
	/// <summary>
	/// May be left unassigned; onBACK checks for null before clearing its isIAPView flag.
	/// </summary>
	public MainMenu MenuScript;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Opens the coin panel, moves both buttons out and records the AddGold step.
	/// </summary>
	void onGetCoins(){
		Scene = 1;
		CoinsPanel.MoveToPostion(0,false,.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0);
		// The step is appended and logged only the first time, so reopening the panel does not
		// repeat it. For example, a flow of "X" becomes "X:AddGold", and a later onGetCash turns
		// it into "X:AddGold:AddCash".
		if(!Constants.IAPEventFlowString.Contains("AddGold"))
		{
			Constants.IAPEventFlowString +=":AddGold";
			GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		}
	}
	
	void onGetCash(){
		
		Scene = 1;
		CashPanel.MoveToPostion(0,false,.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0);
		if(!Constants.IAPEventFlowString.Contains("AddCash"))
		{
			Constants.IAPEventFlowString +=":AddCash";
			GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		}
	}
	
	/// <summary>
	/// Same animations as onGetCoins, but it leaves the flow string untouched and logs nothing.
	/// </summary>
	void onGetCoinsNoGa()
	{
		Scene = 1;
		CoinsPanel.MoveToPostion(0,false,.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0);
	}
	
	void onGetCashNoGa()
	{
		Scene = 1;
		CashPanel.MoveToPostion(0,false,.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0);
	}
	
	/// <summary>
	/// Works in two levels: from a panel view it returns to the button view, and from the button
	/// view it closes the whole screen.
	/// </summary>
	void onBACK(){
		if(Scene == 0){
			
			if(MenuScript!=null) MenuScript.isIAPView = false;
			IAPScreen.MoveToPostion(1, false, 0);
			CoinsButton.MoveToPostion(0,false,2);
			CashButton.MoveToPostion(0,false,2);
		}else{
			Scene = 0;
			CoinsButton.MoveToPostion(0,false,0.5f);
			CashButton.MoveToPostion(0,false,0.5f);
			// Both panels are sent to position 1 whichever one was open, so this branch needs no
			// record of which panel is showing.
			CoinsPanel.MoveToPostion(1,false,0);
			CashPanel.MoveToPostion(1,false,0);
		}
	}
	
	/// <summary>
	/// Every offer method follows the same pattern and differs only in its label and purchase call.
	/// "BuyGold"+15 joins with no separator, so a flow of "X:AddGold" gives "X:AddGold:BuyGold15".
	/// Later outcomes log that string with ":Fail" or ":Success" appended.
	/// </summary>
	void Offer1Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+15;
		GAManager.LogDesignEvent(gaString);
		// Handlers are subscribed before the purchase starts, so an outcome raised during the
		// purchase call is still logged. Each delegate captures its own gaString.
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		
		InAppHandler.Purchase_Coins1();
	}
	
	void Offer2Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+30;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Coins2();
	}
	
	void Offer3Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+80;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Coins3();
	}
	
	void Offer4Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+165;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Coins4();
	}
	
	void Offer5Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+250;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		
		InAppHandler.Purchase_Coins5();
	}
	
	void Offer6Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+520;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Coins6();
	}
	
	void Offer6aSelected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyGold"+900;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Coins7();
	}
	void Offer6bSelected()
	{
		
	}
	
	
	/// <summary>
	/// Cash offers follow the same pattern with a "BuyCash" label, e.g. "X:AddCash:BuyCash3750".
	/// </summary>
	void Offer7Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+3750;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash1();
	}
	
	void Offer8Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+7500;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash2();
	}
	
	void Offer9Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+20000;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash3();
	}
	
	void Offer10Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+41250;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash4();
	}
	
	void Offer11Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+62500;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash5();
	}
	
	void Offer12Selected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+130000;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash6();
	}
	
	void Offer12aSelected ()
	{
		string gaString = Constants.IAPEventFlowString + ":BuyCash"+225000;
		GAManager.LogDesignEvent(gaString);
		InAppHandler.InAppCanceled += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Fail");
		};
		InAppHandler.InAppCompleted += delegate() 
		{
			GAManager.LogDesignEvent(gaString + ":Success");
		};
		InAppHandler.Purchase_Cash7();
	}
	void Offer12bSelected()
	{
		
	}
	
	/// <summary>
	/// Unlike the offers, this path logs through GA.API directly and does not use the flow string.
	/// </summary>
	void removeAdsSelected()
	{
		InAppHandler.Purchase_AdRemoval();
		// Level 7, for example, produces "Level7:Store:RemoveAds".
		GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");
	}
	
}
