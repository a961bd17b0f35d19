// Stands in for the Upsight analytics and interstitial SDK: each call is logged.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
    public static void init(string appToken, string appSecret, string gcmProjectNumber)
    {
        Debug.Log("Upsight: init " + appToken);
    }

    public static void requestAppOpen()
    {
        Debug.Log("Upsight: app open");
    }

    public static void registerForPushNotifications()
    {
        Debug.Log("Upsight: register for push notifications");
    }

    public static void preloadContentRequest(string placementID, Dictionary<string, object> customParameters)
    {
        Debug.Log("Upsight: preload " + placementID);
    }

    /// <summary>
    /// Nothing is displayed here; the real SDK opens the placement's content.
    /// </summary>
    public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customParameters)
    {
        Debug.Log("Upsight: show " + placementID);
    }
}
