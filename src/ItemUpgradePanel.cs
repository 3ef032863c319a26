/*
 * Sends pending item upgrades through ItemUpgradeManager behind a wait screen, then refreshes the
 * store's gun stats and cash display. The callback passed in is stored so Retry, offered by the
 * error screen when no response arrives, can resend with it, and Reset can call it after
 * discarding the pending upgrades.
 */
using UnityEngine;

public class ItemUpgradePanel : MonoBehaviour
{

    /// <summary>
    /// Set only when an upgrade is pending; Retry and Reset reuse it.
    /// </summary>
    System.Action onComplete;

    public AnimateTweenUsingPositionArray WaitScreen;
    public ErrorScreenHandler RetryScreen;
    public NewStoreScript store;

	// Use this for initialization
	void Start () {

        SendItemsUpgradeRequest(() => { });
	}

    public void SendItemsUpgradeRequest(System.Action onComplete)
    {
        // With nothing pending, the callback runs at once and neither the wait screen nor the
        // store refresh is touched.
        if (!ItemUpgradeManager.getIsUpgradePending())
        {
            onComplete();
            return;
        }

        this.onComplete = onComplete;
        // The response handler moves the wait screen back to position 1 whatever code comes back.
        WaitScreen.MoveToPostion(0);

        ItemUpgradeManager.UpgradeItems(this, (code, msg) =>
        {
            WaitScreen.MoveToPostion(1);

            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    onComplete();
                    Tank3DMenuTutorialManager.SetPostPlayTutorialDone(Tank3DMenuTutorialManager.PlayStep.COIN_UPGRADE);
                    break;

                // Cash or gold shortfalls and failed updates all drop the pending upgrades before
                // completing.
                case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
                case ServerConstants.ResponceStatusCodes.FailToupdate:
                    ItemUpgradeManager.Reset();
                    onComplete();
                    break;

                case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                    ItemUpgradeManager.Reset();
                    onComplete();
                    break;

                // With no response the callback is not run; the error screen's Retry resends with
                // the stored callback.
                case ServerConstants.ResponceStatusCodes.NoResponce:
                    RetryScreen.ShowErrorScreen(msg, Retry);
                    break;

            }

            // Runs for every code, including no response; the stored selected gun is shifted down
            // by one before indexing the store's stats.
            int gun = PreferenceManager.getSelectedGun() - 1;
            store.UpdateGunsStats(gun);
            store.updateCashCoin();
        });
    }

    public void Retry()
    {
        SendItemsUpgradeRequest(onComplete);
    }

    public void Reset()
    {
        ItemUpgradeManager.Reset();
        onComplete();
        int gun = PreferenceManager.getSelectedGun() - 1;
        store.UpdateGunsStats(gun);
    }
}
