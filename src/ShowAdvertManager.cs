/*
 * Static entry point for interstitial ads. Paid users are skipped, a remote flag picks which ad
 * controller shows the ad, and the watched counter plus its callback let
 * ShowIfInterestitialWasWatched reveal a follow-up object.
 */
using UnityEngine;

public class ShowAdvertManager
{
    public static int SomeInterestitialWasWatched;
    public static System.Action SomeInterestitialWasWatchedAction;

    public static int resync = 0;
    
    public static bool showInterestitalInMainMenuNotConsumed = false;

    public static void ShowInterestitial(bool inMainMenu)
    {
        Debug.Log("[][][][][][][][] TRY TO SHOW INTERESTITIAL [][][][][][][][]");

        if (GameSettings.IS_PAID_USER)
            return;

        if (ResourcesData.fallbackToInd.value)
        {
            SingletonBehaviour<UpsightController>.Instance.ShowInterstitial(PluginsConfiguration.UpsightPlacements.defaultInterstitial);
        }
        else
        {
            SingletonBehaviour<SupersonicController>.Instance.ShowAd();
        }

        // Marks the pending main-menu interstitial as handled.
        if (inMainMenu)
            showInterestitalInMainMenuNotConsumed = false;

        // Setting the count to 4 lets up to four later enablings of ShowIfInterestitialWasWatched
        // show their object, each one decrementing it.
        SomeInterestitialWasWatched = 4;
        if (SomeInterestitialWasWatchedAction != null)
            SomeInterestitialWasWatchedAction();
    }
}
