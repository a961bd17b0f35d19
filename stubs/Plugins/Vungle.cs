// Stands in for the Vungle video-ad SDK: once initialised it has an advert ready, and a displayed
// advert reports its end through onAdEndedEvent.
using System;
using UnityEngine;

public static class Vungle
{
    public static Action onAdEndedEvent;

    static bool initialised;

    public static void init(string androidAppId, string iosAppId)
    {
        initialised = true;
        Debug.Log("Vungle: init " + androidAppId);
    }

    public static bool isAdvertAvailable()
    {
        return initialised;
    }

    public static void displayAdvert(bool showCloseButtonOnIncentivized)
    {
        Debug.Log("Vungle: display advert");
        if (initialised && onAdEndedEvent != null) onAdEndedEvent();
    }
}
