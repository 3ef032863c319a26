/*
 * Filler bar for one tank upgrade attribute whose min and max come from the STATCONSTANTS tables
 * for a tank index. loadValues fills them, either for the stored selected gun minus one or for a
 * given index, the latter also setting stepCount to a ninth of the range. updateBar then calls the
 * base bar, using the inverted form for BARREL, and the indexed overload also sizes
 * UpgradeNextValueBar to preview one step further.
 */
using UnityEngine;

public class TankUpgradesFillerBar : FillerBar
{
	
	/// <summary>
	/// Chooses which STATCONSTANTS tables feed min and max.
	/// </summary>
	public STATCONSTANTS.TANK_UPGRADES attribute;
    int selectedGun = 0;
    public GameObject UpgradeNextValueBar;
    /// <summary>
    /// One upgrade step, set only by loadValues(int); the parameterless overload leaves it as it
    /// was.
    /// </summary>
    float stepCount;
    
    void Awake()
    {
        // Ranges are loaded as soon as the component wakes, before any Start.
        loadValues();
    }
    void Update()
    {
    }

    /// <summary>
    /// Both base overloads read value from valueText, so the text must hold a number before this
    /// runs.
    /// </summary>
    public void updateBar()
    {
        loadValues();
        // BARREL uses the inverted bar, so a larger value gives a shorter bar.
        if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            base.updateBar(true);
        }
        else
        {
            base.updateBar();
        }
    }


    public void updateBar(int selectedTank)
    {
        loadValues(selectedTank);
        if (attribute == STATCONSTANTS.TANK_UPGRADES.BARREL)
        {
            base.updateBar(true);
            if(UpgradeNextValueBar != null)
            {
                // BARREL previews one step lower: min 10, max 100, value 55, step 10 gives (45 -
                // 10) / 90 ≈ 0.389, so the preview width is about 0.611 against the main bar's
                // 0.5.
                float incrementScale = ((value - stepCount) - min) / (max - min);
    
                if (incrementScale > 1) incrementScale = 1;
                if (incrementScale < 0) incrementScale = 0;
                UpgradeNextValueBar.transform.localScale = new Vector3(1.0f - incrementScale, this.transform.localScale.y, this.transform.localScale.z);
            }
        }
        else
        {
           base.updateBar();
            if (UpgradeNextValueBar != null)
            {
                // Other attributes preview one step higher: min 0, max 90, value 30, step 10 gives
                // 40 / 90 ≈ 0.444 against the main bar's 0.333.
                float incrementScale = ((value + stepCount) - min) / (max - min);

                if (incrementScale > 1) incrementScale = 1;
                if (incrementScale < 0) incrementScale = 0;
                UpgradeNextValueBar.transform.localScale = new Vector3(incrementScale, this.transform.localScale.y, this.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// An attribute outside the switch leaves min, max and stepCount unchanged.
    /// </summary>
    public void loadValues(int selectedTank)
    {
        switch (attribute)
        {
            case STATCONSTANTS.TANK_UPGRADES.TURRET:
                 min = STATCONSTANTS.GunMinDamage[selectedTank];
                 max = STATCONSTANTS.GunMaxDamage[selectedTank];
                 stepCount = StepCountDamage(selectedTank);

                 break;
            case STATCONSTANTS.TANK_UPGRADES.BARREL:
                 min = STATCONSTANTS.GunMinBarrel[selectedTank];
                 max = STATCONSTANTS.GunMaxBarrel[selectedTank];
                 stepCount = StepCountZoom(selectedTank);

                 break;
            case STATCONSTANTS.TANK_UPGRADES.ARMOR:
                 min = STATCONSTANTS.GunMinArmor[selectedTank];
                 max = STATCONSTANTS.GunMaxArmor[selectedTank];
                 stepCount = StepCountStability(selectedTank);

                 break;
            case STATCONSTANTS.TANK_UPGRADES.ENGINE:
                 min = STATCONSTANTS.GunMinEngine[selectedTank];
                 max = STATCONSTANTS.GunMaxEngine[selectedTank];
                 stepCount = StepCountClipSize(selectedTank);

                 break;
        }
    }

    public void loadValues()
    {
        // Same tables as the indexed overload, but for the stored selected gun minus one and
        // without touching stepCount.
        int selectedTank = PreferenceManager.getSelectedGun() - 1;
        switch (attribute)
        {
            case STATCONSTANTS.TANK_UPGRADES.TURRET:
                min = STATCONSTANTS.GunMinDamage[selectedTank];
                max = STATCONSTANTS.GunMaxDamage[selectedTank];
                break;
            case STATCONSTANTS.TANK_UPGRADES.BARREL:
                min = STATCONSTANTS.GunMinBarrel[selectedTank];
                max = STATCONSTANTS.GunMaxBarrel[selectedTank];
                break;
            case STATCONSTANTS.TANK_UPGRADES.ARMOR:
                min = STATCONSTANTS.GunMinArmor[selectedTank];
                max = STATCONSTANTS.GunMaxArmor[selectedTank];
                break;
            case STATCONSTANTS.TANK_UPGRADES.ENGINE:
                min = STATCONSTANTS.GunMinEngine[selectedTank];
                max = STATCONSTANTS.GunMaxEngine[selectedTank];
                break;
        }
    }
    #region Player Tank Stats methods

    /// <summary>
    /// Each step count is a ninth of that attribute's range for the tank, e.g. min 20, max 110
    /// gives 10.
    /// </summary>
    private float StepCountDamage(int index)
    {
        return ((STATCONSTANTS.GunMaxDamage[index] - STATCONSTANTS.GunMinDamage[index]) / 9);
    }

    private float StepCountStability(int index)
    {
        return ((STATCONSTANTS.GunMaxArmor[index] - STATCONSTANTS.GunMinArmor[index]) / 9.0f);
    }

    private float StepCountZoom(int index)
    {
        return ((STATCONSTANTS.GunMaxBarrel[index] - STATCONSTANTS.GunMinBarrel[index]) / 9.0f);
    }

    private float StepCountClipSize(int index)
    {
        return ((STATCONSTANTS.GunMaxEngine[index] - STATCONSTANTS.GunMinEngine[index]) / 9.0f);
    }
    #endregion

}
