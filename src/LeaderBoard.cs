using System.Collections.Generic;

namespace SampleServerCommunicationClient.Bo
{
    public class LeaderBoard
    {
        // the player's kill points, and the kill points needed for the top 1/5/20/50 %
        public int count;
        public int Top1Percent;
        public int Top5Percent;
        public int Top20Percent;
        public int Top50Percent;
        public int MonthlyRemainingSeconds;
        // this month's gangs by kill points, best first
        public List<gangBO> MonthlyRewardLeaderBoard;
    }
}
