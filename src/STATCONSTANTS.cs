// Tank stats by tank index (0-based) and weapon tables by weapon id - 1.
public static class STATCONSTANTS
{
    public enum TANK_UPGRADES { TURRET, BARREL, ARMOR, ENGINE }

    // Each range is nine upgrade steps wide. Barrel is the reload time in seconds: lower is better.
    public static float[] GunMinDamage = { 20f, 25f, 30f, 35f };
    public static float[] GunMaxDamage = { 38f, 43f, 48f, 53f };
    public static float[] GunMinArmor = { 100f, 125f, 150f, 175f };
    public static float[] GunMaxArmor = { 190f, 215f, 240f, 265f };
    public static float[] GunMinBarrel = { 1.2f, 1.1f, 1.0f, 0.9f };
    public static float[] GunMaxBarrel = { 3.0f, 2.9f, 2.8f, 2.7f };
    public static float[] GunMinEngine = { 5f, 10f, 20f, 30f };
    public static float[] GunMaxEngine = { 50f, 55f, 65f, 75f };

    public const int WEAPON_COUNT = 25;
    public static float[] GunMinReloadTime = Table(0.5f, 0f);
    public static float[] GunMaxReloadTime = Table(2f, 0f);
    public static float[] GunRateBasePrice = Table(100f, 50f);
    public static float[] GunRatePriceStep = Table(10f, 1f);

    // Filled by ServerCallHandler.LoadWeaponsInfoFromBO.
    public static int[] gunCashGoldPrice = new int[WEAPON_COUNT];
    public static int[] gunPurchasePriceType = new int[WEAPON_COUNT];
    public static string[] gunNames = new string[WEAPON_COUNT];

    static float[] Table(float first, float step)
    {
        float[] table = new float[WEAPON_COUNT];
        for (int i = 0; i < WEAPON_COUNT; i++)
            table[i] = first + step * i;
        return table;
    }
}
