using UnityEngine;

// The discounted tank offer.
public class PromoScreenScript : MonoBehaviour
{
	// Buys Constants.discountedWeaponInfo at its discounted price and updates the store.
	public void OnBuyPressed_Old()
	{
		ServerCallHandler.BuyWeapon(this, Constants.discountedWeaponInfo.id, 1, (code, msg, itemID) =>
		{
			NewStoreScript store = FindObjectOfType<NewStoreScript>();
			if (code != ServerConstants.ResponceStatusCodes.Success)
			{
				store.ShowInAppPanel(true);
				return;
			}
			Constants.setIsGunUnLocked(itemID, true);
			GAManager.LogDesignEvent("Promo:Buy:Success");
			store.SendMessage("CheckGunStatus", itemID);
			store.updateCashCoin();
			store.PlayGunBuySound();
		});
	}
}
