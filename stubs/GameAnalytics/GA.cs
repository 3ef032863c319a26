// Stand-in for GameAnalytics: design events are logged and recorded (GA.API.Design.Events)
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static readonly List<string> Events = new List<string>();   // since the last Host.Reset

            static Design() { Host.OnReset += Events.Clear; }

            public static void NewEvent(string eventName)
            {
                Debug.Log("GA design event: " + eventName);
                Events.Add(eventName);
            }
        }
    }
}
