/*
 * Drives a set of upgrade stat bars together: loads their ranges at start, refreshes them for the
 * stored or a given tank, and toggles each bar's next-level preview by attribute.
 */
using UnityEngine;

public class StatsPanel : MonoBehaviour
{
    public TankUpgradesFillerBar[] attributeStatsFiller;

    // Use this for initialization
    void Start ()
    {
        foreach (var item in attributeStatsFiller)
        {
            item.loadValues();
        }
	}

    /// <summary>
    /// Each bar's updateBar reloads its range for the stored selected gun.
    /// </summary>
    public void updateFillerScales()
    {
        foreach (var item in attributeStatsFiller)
        {
            item.updateBar();
        }
    }
    
    public void updateFillerScales(int selectedTank)
    {
        foreach (var item in attributeStatsFiller)
        {
            item.updateBar(selectedTank);
        }
    }

    /// <summary>
    /// Every bar whose attribute matches shows its preview and the rest hide theirs, so no match
    /// hides all.
    /// </summary>
    public void upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES selectedAttribute)
    {
        foreach (var item in attributeStatsFiller)
        {
            if (item.attribute == selectedAttribute)
            {
                item.UpgradeNextValueBar.SetActive(true);
            }
            else
            {
                item.UpgradeNextValueBar.SetActive(false);
            }
        }
    }

}
