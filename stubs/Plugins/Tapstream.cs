// Stands in for the Tapstream install-tracking SDK: the session start and every fired event are logged.
using UnityEngine;

public static class Tapstream
{
    public class Config { }

    public class Event
    {
        public string name;
        public bool oneTimeOnly;

        public Event(string name, bool oneTimeOnly)
        {
            this.name = name;
            this.oneTimeOnly = oneTimeOnly;
        }
    }

    public static void Create(string accountName, string developerSecret, Config config)
    {
        Debug.Log("Tapstream: created for " + accountName);
    }

    public static void FireEvent(Event e)
    {
        Debug.Log("Tapstream: event " + e.name + (e.oneTimeOnly ? " (one time only)" : ""));
    }
}
