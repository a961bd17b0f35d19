// Stands in for the AdMob interstitial service (a MonoBehaviour in the scene): each call is logged.
using UnityEngine;

public class AdMobController : MonoBehaviour
{
    public void ShowAd()
    {
        Debug.Log("AdMob: show interstitial");
    }

    public void PreloadInterstitial()
    {
        Debug.Log("AdMob: preload interstitial");
    }
}
