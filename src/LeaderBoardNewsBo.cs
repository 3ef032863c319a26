namespace SampleServerCommunicationClient.Bo
{
    public class LeaderBoardNewsBo
    {
        public string text;
    }
}
