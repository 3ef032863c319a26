/*
 * Keeps a PlayerPrefs backup of air gun stats so that upgrades can be tried and then either paid
 * for or rolled back. LoadBackup copies the current PreferenceManager stats into keys with a "bkp"
 * prefix, sets a pending flag and zeroes two stored cost totals. itemUpgraded adds each upgrade's
 * cost to those totals. UpgradeItems then charges the totals to ServerPreference and clears the
 * pending state. Reset instead writes the backup back, adds the totals to the Constants coin and
 * cash balances and clears the same state.
 */
using UnityEngine;
using System;

public class ItemUpgradeManager {
	
	/// <summary>
	/// These are PlayerPrefs key names for the running cost totals and the pending flag; the stat
	/// keys are built from backUp instead.
	/// </summary>
	public static string Key_cashDelta = "CashDelta";
	public static string Key_goldDelta = "GoldDelta";
	/// <summary>
	/// The prefix keeps backup keys apart from live stats. For example, the zoom of item 2 is
	/// stored under "bkpAirGunZoom2".
	/// </summary>
	public static string backUp = "bkp";
	/// <summary>
	/// Each backup loop covers indexes 0 to itemsListLength-1. The stat getters also index
	/// STATCONSTANTS arrays with these values.
	/// </summary>
	public static int itemsListLength = 4;
	public static string KEY_IS_UPGRADE_PENDING = "IsUpgradePending";
	
	
	/// <summary>
	/// Adds to the stored totals instead of replacing them, so costs from several upgrades build up
	/// until they are charged or reset.
	/// </summary>
	public static void itemUpgraded(int pCashDelta, int pGoldDelta)
	{
		
		setCashDelta(getCashDelta()+pCashDelta);
		setGoldDelta(getGoldDelta()+pGoldDelta);
		
	}
	
	/// <summary>
	/// Takes a snapshot only when no upgrade is pending. A second call before UpgradeItems or Reset
	/// keeps the first snapshot and the totals built up since then.
	/// </summary>
	public static void LoadBackup()
	{
		if(!getIsUpgradePending())
		{
			
			loadBackupOfItemUpgradeValues();
			
			setIsUpgradePending(1);
			setCashDelta(0);
			setGoldDelta(0);
		}
	}
	
	
	/// <summary>
	/// The order matters: the stats are restored and the totals refunded before the totals are
	/// zeroed. For example, totals of gold 40 and cash 100 add 40 coins and 100 cash.
	/// </summary>
	public static void Reset(){
				
		resetUpgradeItemsValues();
		
		setIsUpgradePending(0);

		Constants.setPlayerCoins(Constants.getPlayerCoins() + getGoldDelta());
		Constants.setPlayerCash(Constants.getPlayerCash() + getCashDelta());
		
		
		setCashDelta(0);
		setGoldDelta(0);
	}
	
	/// <summary>
	/// Charges whatever totals are currently stored.
	/// </summary>
	public static void UpgradeItems(MonoBehaviour obj,Action<ServerConstants.ResponceStatusCodes,string> upgradeItemsStatusCallback){
		
		UpgradeItems(obj,getCashDelta(),getGoldDelta(),upgradeItemsStatusCallback);
	}
	
	public static void UpgradeItems(MonoBehaviour obj,int pCashDelta,int pGoldDelta,Action<ServerConstants.ResponceStatusCodes,string> upgradeItemsStatusCallback)
	{
		try {
			// Gold is checked before cash, so when both are short only the gold error is reported.
			// Nothing is deducted unless both checks pass; with 50 gold and a cost of 60, 50-60 =
			// -10 fails.
			if(ServerPreference.GetGold()-pGoldDelta < 0){
				upgradeItemsStatusCallback(ServerConstants.ResponceStatusCodes.StoreNotEnoughGold,"NOT ENOUGH GOLD");
				return ;
			}
			if(ServerPreference.GetCash()-pCashDelta < 0){
				upgradeItemsStatusCallback(ServerConstants.ResponceStatusCodes.StoreNotEnoughCash,"NOT ENOUGH CASH");
				return ;
			}
			ServerPreference.AddGold(-pGoldDelta);
			ServerPreference.AddCash(-pCashDelta);
			
			// After a successful charge the pending state is cleared, so the next LoadBackup takes
			// a fresh snapshot.
			setIsUpgradePending(0);
			setCashDelta(0);
			setGoldDelta(0);
			
			upgradeItemsStatusCallback(ServerConstants.ResponceStatusCodes.Success,"Success");

		} catch (Exception e) {
			Debug.LogError(e.ToString());
			upgradeItemsStatusCallback(ServerConstants.ResponceStatusCodes.NoResponce, "An Error occurred. Please retry.");
		}
		
		
		
	}
	
	/// <summary>
	/// Copies live stats into the backup keys; resetUpgradeItemsValues copies them the other way.
	/// </summary>
	public static void loadBackupOfItemUpgradeValues()
	{
		for(int i=0;i<itemsListLength;i++)
		{
			setAirGunDamage(i,PreferenceManager.getAirGunDamage(i));
			setAirGunDamageLevel(i,PreferenceManager.getAirGunDamageLevel(i));
			setAirGunZoom(i,PreferenceManager.getAirGunZoom(i));
			setAirGunZoomLevel(i,PreferenceManager.getAirGunZoomLevel(i));
			setAirGunCapacity(i,PreferenceManager.getAirGunCapacity(i));	
			setAirGunCapacityLevel(i,PreferenceManager.getAirGunCapacityLevel(i));
			setAirGunStability(i,PreferenceManager.getAirGunStability(i));
			setAirGunStabilityLevel(i,PreferenceManager.getAirGunStabilityLevel(i));
		}
	}
	
	
	public static void resetUpgradeItemsValues()
	{
		for(int i=0;i<itemsListLength;i++)
		{
			PreferenceManager.setAirGunDamage(i,getAirGunDamage(i));
			PreferenceManager.setAirGunDamageLevel(i,getAirGunDamageLevel(i));
			PreferenceManager.setAirGunZoom(i,getAirGunZoom(i));
			PreferenceManager.setAirGunZoomLevel(i,getAirGunZoomLevel(i));
			PreferenceManager.setAirGunCapacity(i	,getAirGunCapacity(i));
			PreferenceManager.setAirGunCapacityLevel(i,getAirGunCapacityLevel(i));
			PreferenceManager.setAirGunStability(i,getAirGunStability(i));
			PreferenceManager.setAirGunStabilityLevel(i,getAirGunStabilityLevel(i));
		}
	}
	
	/// <summary>
	/// Writes explicit zeros, so afterwards the getters return 0 rather than their STATCONSTANTS
	/// defaults.
	/// </summary>
	public static void clearBackupData()
	{
		for (int i = 0; i<itemsListLength; i++) {
			setAirGunDamage(i,0.0f);
			setAirGunDamageLevel(i,0);
			
			setAirGunZoom(i,0.0f);
			setAirGunZoomLevel(i,0);
			
			setAirGunCapacity(i,0.0f);
			setAirGunCapacityLevel(i,0);
			
			setAirGunStability(i,0.0f);
			setAirGunStabilityLevel(i,0);
		}
	}
	
	
	#region All getters
	
	/// <summary>
	/// Level getters default to 0, while value getters default to STATCONSTANTS entries for the
	/// same index.
	/// </summary>
	public static int getAirGunZoomLevel(int index){
		return PlayerPrefs.GetInt(backUp+"AirGunZoomLevel"+index,0);
	}
	
	
	public static float getAirGunZoom(int index)
	{
		return PlayerPrefs.GetFloat(backUp+"AirGunZoom"+index,STATCONSTANTS.GunMaxBarrel[index]);
	}
	
	

	
	
	public static int getAirGunCapacityLevel(int index){
		return PlayerPrefs.GetInt(backUp+"AirGunCapacityLevel"+index,0);
	}
	
	public static float getAirGunCapacity(int index)
	{
		return PlayerPrefs.GetFloat(backUp+"AirGunCapacity"+index,STATCONSTANTS.GunMinEngine[index]);
	}

	public static float getAirGunStability(int index){
		return PlayerPrefs.GetFloat(backUp+"AirGunStability"+index,STATCONSTANTS.GunMinArmor[index]);
	}
	
	public static int getAirGunStabilityLevel(int index){
		return PlayerPrefs.GetInt(backUp+"AirGunStabilityLevel"+index,0);
	}
	
	public static float getAirGunDamage(int index){
		return PlayerPrefs.GetFloat(backUp+"AirGunDamage"+index,STATCONSTANTS.GunMinDamage[index]);
	}
	
	public static int getAirGunDamageLevel(int index){
		return PlayerPrefs.GetInt(backUp+"AirGunDamageLevel"+index,0);
	}
	
	#endregion
	
	#region All setters
	
	public static void setAirGunDamageLevel(int index,int pLevel){
		PlayerPrefs.SetInt(backUp+"AirGunDamageLevel"+index,pLevel);
	}
	
	public static void setAirGunDamage(int index, float pDamage)
	{
		PlayerPrefs.SetFloat(backUp+"AirGunDamage"+index,pDamage);
	}
	
	public static void setAirGunStabilityLevel(int index,int pLevel)
	{
		PlayerPrefs.SetInt(backUp+"AirGunStabilityLevel"+index,pLevel);
	}

	public static void setAirGunStability(int index,float pStability)
	{
		PlayerPrefs.SetFloat(backUp+"AirGunStability"+index,pStability);
	}
	
	
	public static void setAirGunZoomLevel(int index,int pLevel){
		PlayerPrefs.SetInt(backUp+"AirGunZoomLevel"+index,pLevel);
	}
	
	public static void setAirGunZoom(int index,float pZoom)
	{
		PlayerPrefs.SetFloat(backUp+"AirGunZoom"+index,pZoom);
	}
	
	
	
	public static void setAirGunCapacityLevel(int index,int pLevel){
		PlayerPrefs.SetInt(backUp+"AirGunCapacityLevel"+index,pLevel);
	}
	
	public static void setAirGunCapacity(int index, float pCapacity)
	{
		PlayerPrefs.SetFloat(backUp+"AirGunCapacity"+index,pCapacity);
	}

	#endregion
	
	
		public static void setIsUpgradePending(int value)
		{
			PlayerPrefs.SetInt(KEY_IS_UPGRADE_PENDING,value);
		}
		
		/// <summary>
		/// Only a stored value of exactly 1 counts as pending; any other value reads as false.
		/// </summary>
		public static bool getIsUpgradePending()
		{
			return PlayerPrefs.GetInt(KEY_IS_UPGRADE_PENDING,0)==1;
		}
	
	
	
		/// <summary>
		/// Both totals default to 0 when no value has been stored.
		/// </summary>
		public static void setCashDelta(int value)
		{
			PlayerPrefs.SetInt(Key_cashDelta,value);
		}
		
		public static int getCashDelta()
		{
			return PlayerPrefs.GetInt(Key_cashDelta,0);
		}
		
		public static void setGoldDelta(int value)
		{
			PlayerPrefs.SetInt(Key_goldDelta,value);
		}
		
		public static int getGoldDelta()
		{
			return PlayerPrefs.GetInt(Key_goldDelta,0);
		}	
}
