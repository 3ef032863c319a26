namespace SampleServerCommunicationClient.Bo
{
    public class AppInfo
    {
    }
}
