/*
 * Holds cash and gold upgrade price tables for four gun attributes, damage, stability, zoom and
 * clip size, filled from the Inspector. Each getter returns the entry at level from one table, so
 * a level outside that array throws IndexOutOfRangeException; getters without a suffix read cash
 * tables and those ending in Gold read gold tables.
 */
using UnityEngine;

public class UpgradePrices : MonoBehaviour
{
    public int[] GunDamageCashCost;
    public int[] GunDamageGoldCost;

    public int[] GunStabilityCashCost;
    public int[] GunStabilityGoldCost;

    public int[] GunZoomCashCost;
    public int[] GunZoomGoldCost;

    public int[] GunClipSizeCashCost;
    public int[] GunClipSizeGoldCost;
	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
	
	}

    public int GetDamageCost(int level)
    {
        return GunDamageCashCost[level];
    }

    public int GetStabilityCost(int level)
    {
        return GunStabilityCashCost[level];
    }

    public int GetZoomCost(int level)
    {
        return GunZoomCashCost[level];
    }

    public int GetClipSizeCost(int level)
    {
        return GunClipSizeCashCost[level];
    }

    public int GetDamageCostGold(int level)
    {
        return GunDamageGoldCost[level];
    }

    public int GetStabilityCostGold(int level)
    {
        return GunStabilityGoldCost[level];
    }

    public int GetZoomCostGold(int level)
    {
        return GunZoomGoldCost[level];
    }

    public int GetClipSizeCostGold(int level)
    {
        return GunClipSizeGoldCost[level];
    }
}
