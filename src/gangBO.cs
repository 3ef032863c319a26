namespace SampleServerCommunicationClient.Bo
{
    public class gangBO
    {
        public string name;
        public int GangId;
        public string Sessionid;
        public double CashInHand;
        public int gold;
        public int killPoints;
        public int experiencePoints;
        public bool isLevelup;
    }
}
