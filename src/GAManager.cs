public static class GAManager
{
    public static void LogDesignEvent(string eventName)
    {
        GA.API.Design.NewEvent(eventName);
    }
}
