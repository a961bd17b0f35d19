/*
 * Shows a rewarded video and pays out when it finishes, with the reward kind set by type. A touch
 * subscribes to the video controller's watched and failure events, shows the loading panel and
 * starts the ad. The result callbacks swap the default, loading, success and failure panels and
 * grant bullet time, cash or extra time. OnDisable unsubscribes, so a later result does not reach
 * a disabled object. Watch counts persist in PlayerPrefs, and the cash reward depends on how many
 * cash videos came before.
 */
using UnityEngine;

public class WatchVideo : MonoBehaviour {

    public enum VideoEarnType {
        BULLET_TIME,
        CASH,
        EXTRA_TIME
    }

    /// <summary>
    /// When set and extra time was already granted, the whole object hides itself on enable.
    /// </summary>
    public bool self;
    public TextMesh AmountText;
    public VideoEarnType type;

    public GameObject OnFailureObject;
    public GameObject OnSuccessObject;
    public GameObject DefaultObject;
    public GameObject OnLoadingObject;

    public GameObject WindowsDefaultObject;
    public GameObject WindowsSuccess;

    public ButtonWithDelegate buttonWithDelegate;
    public ButtonWithDelegate[] additionalButtons;

    /// <summary>
    /// These counters read and write PlayerPrefs on every access, so they persist across sessions.
    /// </summary>
    public static int NumberOfBulletTimeWatched
    {
        get { return PlayerPrefs.GetInt("numberOfBulletTimeWatched", 0); }
        set { PlayerPrefs.SetInt("numberOfBulletTimeWatched", value); }
    }
    public static int NumberOfCashWatched
    {
        get { return PlayerPrefs.GetInt("numberOfCashWatched", 0); }
        set { PlayerPrefs.SetInt("numberOfCashWatched", value); }
    }
    public static int NumberOfVideoCashCounter
    {
        get { return PlayerPrefs.GetInt("numberOfVideoCashCounter", 0); }
        set { PlayerPrefs.SetInt("numberOfVideoCashCounter", value); }
    }

    void Awake() {
        // The main button and each extra button start the same video flow.
        buttonWithDelegate.OnTouchAction = OnTouch;
        foreach(var but in additionalButtons) {
            but.OnTouchAction = OnTouch;
        }
    }

    void OnWindowsConsume() {
        WindowsDefaultObject.gameObject.SetActive(false);
        WindowsSuccess.gameObject.SetActive(true);
    }

    /// <summary>
    /// Windows panels are always hidden first. Then one of three cases applies: the object hides
    /// itself, every panel is hidden, or the default panel is shown.
    /// </summary>
    void OnEnable() {
        if(WindowsDefaultObject != null){
            WindowsDefaultObject.SetActive(false);
        }
        if(WindowsSuccess != null) {
            WindowsSuccess.SetActive(false);
        }

        if(self && type == VideoEarnType.EXTRA_TIME && TimeControler.extra_time) {
            gameObject.SetActive(false);
            return;
        }

        // Reached when extra time was already granted but self is false: the object stays active
        // with no panel showing.
        if(type == VideoEarnType.EXTRA_TIME && TimeControler.extra_time) {
            DefaultObject.gameObject.SetActive(false);
            OnSuccessObject.SetActive(false);
            OnFailureObject.SetActive(false);
            if(OnLoadingObject != null)
                OnLoadingObject.SetActive(false);
            return;
        }

        if(OnLoadingObject != null)
            OnLoadingObject.SetActive(false);
        DefaultObject.SetActive(true);
        OnSuccessObject.SetActive(false);
        OnFailureObject.SetActive(false);
    }

    /// <summary>
    /// Set by OnTouch so OnDisable unsubscribes only when handlers were actually added.
    /// </summary>
    bool delegate_added;

    /// <summary>
    /// Replaces the shop's OnConsumed with an empty delegate, dropping whatever handler it held.
    /// Both singletons are null-checked first.
    /// </summary>
    public void OnDisable() {
        if(SingletonBehaviour<ShopController>.Instance != null)
            SingletonBehaviour<ShopController>.Instance.OnConsumed = delegate { };
        if(delegate_added && SingletonBehaviour<VideoAdsController>.Instance != null) {
            SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdWatched -= OnSucces;
            SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdFailure -= OnFailure;
        }

        delegate_added = false;
    }

    public void OnLoading() {
        // Without a loading panel, the current panels stay as they are until a result arrives.
        if(OnLoadingObject == null) {
            return;
        }
        DefaultObject.SetActive(false);
        OnSuccessObject.SetActive(false);
        OnFailureObject.SetActive(false);
        OnLoadingObject.SetActive(true);
    }

    public void OnSucces() {
        if(OnLoadingObject != null)
            OnLoadingObject.SetActive(false);
        DefaultObject.SetActive(false);
        OnSuccessObject.SetActive(true);
        OnFailureObject.SetActive(false);

        if(type == VideoEarnType.BULLET_TIME) {
            // Each bullet-time video adds 100 to timeShift and counts one more watch.
            TimeControler.timeShift += 100;
            AchievementsManager.EarnBulletTimeByWatchVideo.Achieve();
            NumberOfBulletTimeWatched++;
        }

        if(type == VideoEarnType.CASH) {
            AchievementsManager.EarnCashByWatchVideo.Achieve();
            // The cash video pays by earlier watches: the first pays the first amount, the second
            // the second amount, and every later one the third. For example, with a count of 1 the
            // second amount is paid and the count becomes 2.
            if(NumberOfCashWatched == 0) {
                Score.cash += ResourcesData.firstFreeCashAmount.value;
            } else if(NumberOfCashWatched == 1) {
                Score.cash += ResourcesData.secondFreeCashAmount.value;    
            } else {
                Score.cash += ResourcesData.thirdFreeCashAmount.value;    
            }

            // Records in PlayerPrefsX that a cash video has been consumed.
            PlayerPrefsX.SetBool("videoCashConsumed", true);
            NumberOfCashWatched++;
        }

        if(type == VideoEarnType.EXTRA_TIME) {
            AchievementsManager.EarnExtraTimeByWatchVideo.Achieve();
            TimeControler.GetExtraTime();
        }
    }

    public void OnFailure() {
        if(OnLoadingObject != null)
            OnLoadingObject.SetActive(false);
        DefaultObject.SetActive(false);
        OnSuccessObject.SetActive(false);
        OnFailureObject.SetActive(true);
    }

    void OnTouch() {
        // The handlers are attached (once) before ShowVideoAd, so a result reported during that
        // call is still received.
        SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdWatched -= OnSucces;
        // Removing before adding keeps it to one subscription: removing an absent handler does
        // nothing, so repeated touches never stack handlers and OnSucces runs once per result.
        SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdFailure -= OnFailure;
        SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdWatched += OnSucces;
        SingletonBehaviour<VideoAdsController>.Instance.OnVideoAdFailure += OnFailure;
        delegate_added = true;
        // The loading panel goes up before the ad call, so any result arriving later replaces it.
        OnLoading();
        SingletonBehaviour<VideoAdsController>.Instance.ShowVideoAd(PluginsConfiguration.VideoAdsZones.defaultZone, true);
    }
}
