// Stands in for the Tapjoy SDK (TapjoyPlugin, TapjoyEvent, TapjoyEventRequest): a connect request is
// logged and answered with connectCallSucceeded; the tap-point events are never raised.
using System;
using UnityEngine;

public class TapjoyEvent { }

public class TapjoyEventRequest { }

public static class TapjoyPlugin
{
    public static Action<int> getTapPointsSucceeded;
    public static Action getTapPointsFailed;
    public static Action<int> spendTapPointsSucceeded;
    public static Action spendTapPointsFailed;
    public static Action awardTapPointsSucceeded;
    public static Action awardTapPointsFailed;
    public static Action<int> tapPointsEarned;
    public static Action connectCallSucceeded;
    public static Action connectCallFailed;

    public static void EnableLogging(bool enable)
    {
        Debug.Log("Tapjoy: logging " + enable);
    }

    public static void RequestTapjoyConnect(string appId, string secretKey)
    {
        Debug.Log("Tapjoy: connect " + appId);
        if (connectCallSucceeded != null) connectCallSucceeded();
    }
}
