// Stands in for the AdColony video-ad SDK: once configured, every configured zone has a video ready,
// and a shown video reports itself finished through OnVideoFinished(true).
using System;
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool adShown);

    public static VideoFinishedDelegate OnVideoFinished;

    static string[] zones;

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
        zones = zoneIds;
        Debug.Log("AdColony: configured " + appId + " with " + zoneIds.Length + " zones");
    }

    public static bool IsVideoAvailable()
    {
        return zones != null && zones.Length > 0;
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return zones != null && Array.IndexOf(zones, zoneId) >= 0;
    }

    public static string StatusForZone(string zoneId)
    {
        return IsVideoAvailable(zoneId) ? "active" : "unknown";
    }

    public static void ShowVideoAd(string zoneId)
    {
        Debug.Log("AdColony: show video in zone " + zoneId);
        if (IsVideoAvailable(zoneId) && OnVideoFinished != null) OnVideoFinished(true);
    }
}
