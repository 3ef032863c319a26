using SampleServerCommunicationClient.Bo;

public static class RequestBuilder
{
    public static object GetLoginRequestObject()
    {
        return new { command = "Login", imei = ServerConstants.IMEI_VALUE };
    }

    public static object GetWeaponsPurchaseRequestObject(int itemID, int discounted)
    {
        return new { command = "BuyWeapon", itemID, discounted };
    }

    public static object GetRefillPurchaseRequestObject(int refillType)
    {
        return new { command = "BuyRefill", refillType };
    }

    public static object GetMissionStartRequestObject(int energy, int health, int stamina, int missionType, int missionID)
    {
        return new { command = "MissionStart", energy, health, stamina, missionType, missionID };
    }

    public static object GetInAppVerifyRequestObject(int purchaseState, string purchaseData, string signature, string purchaseToken)
    {
        return new { command = "VerifyInApp", purchaseState, purchaseData, signature, purchaseToken };
    }

    public static object GetLeaderboardRequestObject(int leaderboardType)
    {
        gangBO gang = Constants.CachedServerData_GangBO;
        return new { command = "LeaderBoard", leaderboardType, gang.name, gang.killPoints };
    }
}
