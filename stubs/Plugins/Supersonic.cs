// Stands in for the Supersonic ad SDK (Supersonic, SupersonicEvents): a network with a rewarded video
// and an interstitial always ready. Each call is logged and answered at once through SupersonicEvents.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SupersonicEvents
{
    public static Action<Dictionary<string, object>> onRVInitSuccessEvent;
    public static Action<string> onRVInitFailEvent;
    public static Action<int> onRVAdCreditedEvent;
    public static Action onRVNoMoreOffersEvent;
    public static Action onRVDidCloseEvent;
    public static Action<string> onRVShowFailEvent;
    public static Action onISInitSuccessEvent;
    public static Action<string> onISInitFailEvent;
    public static Action onISLoadedEvent;
    public static Action<string> onISLoadedFailEvent;
    public static Action onISDidCloseEvent;
}

public static class Supersonic
{
    public static void init()
    {
        Debug.Log("Supersonic: init");
    }

    public static void initRewardedVideo(string appKey, string userId)
    {
        Debug.Log("Supersonic: init rewarded video for " + appKey);
        // The controller's handler logs the ad-unit count it is given.
        if (SupersonicEvents.onRVInitSuccessEvent != null)
            SupersonicEvents.onRVInitSuccessEvent(new Dictionary<string, object> { { "numOfAdUnits", 1 } });
    }

    public static void initInterstitial(string appKey, string userId)
    {
        Debug.Log("Supersonic: init interstitial for " + appKey);
        if (SupersonicEvents.onISInitSuccessEvent != null) SupersonicEvents.onISInitSuccessEvent();
    }

    public static void loadInterstitial()
    {
        Debug.Log("Supersonic: load interstitial");
        if (SupersonicEvents.onISLoadedEvent != null) SupersonicEvents.onISLoadedEvent();
    }

    public static void showInterstitial()
    {
        Debug.Log("Supersonic: show interstitial");
        if (SupersonicEvents.onISDidCloseEvent != null) SupersonicEvents.onISDidCloseEvent();
    }

    public static void showRewardedVideo()
    {
        Debug.Log("Supersonic: show rewarded video");
        // Credits 1 and then closes even when initRewardedVideo was never called, and it never
        // raises onRVShowFailEvent or onRVNoMoreOffersEvent; the real SDK raises these events only
        // after the video has run.
        if (SupersonicEvents.onRVAdCreditedEvent != null) SupersonicEvents.onRVAdCreditedEvent(1);
        if (SupersonicEvents.onRVDidCloseEvent != null) SupersonicEvents.onRVDidCloseEvent();
    }
}
