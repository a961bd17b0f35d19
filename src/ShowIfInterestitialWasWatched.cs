/*
 * Shows objToShow once per credit left by ShowAdvertManager, re-checking when enabled and whenever
 * an interstitial is reported.
 */
using UnityEngine;

public class ShowIfInterestitialWasWatched : MonoBehaviour
{
    public GameObject objToShow;

    void Awake()
    {
        // Subscribed from Awake to OnDestroy, so it also fires while this object is disabled; the
        // parent check below gates that.
        ShowAdvertManager.SomeInterestitialWasWatchedAction += OnEnable;
    }

    void OnDestroy()
    {
        ShowAdvertManager.SomeInterestitialWasWatchedAction -= OnEnable;
    }

    void OnEnable()
    {
        // Uses the parent's own active flag, so transform.parent must exist.
        if(transform.parent.gameObject.activeSelf)
        {
            if (!GameSettings.IS_PAID_USER && ShowAdvertManager.SomeInterestitialWasWatched > 0)
            {
                objToShow.SetActive(true);
                // Each showing consumes one credit, so after four showings the object stays hidden
                // until the next interstitial.
                ShowAdvertManager.SomeInterestitialWasWatched--;
            }
            else
            {
                objToShow.SetActive(false);
            }
        }
    }
}
