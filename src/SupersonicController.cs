/*
 * Routes ad display between the Supersonic SDK and AdMobController. Awake and Start initialise
 * rewarded video and interstitials with the device ID. OnEnable and OnDisable attach and detach
 * the SDK event handlers, which keep the readiness flags current. ShowAd returns at once for paid
 * users, shows a Supersonic interstitial only when one is loaded and init did not fail, and
 * otherwise delegates to AdMob. Rewarded video outcomes are reported to VideoAdsController as
 * watched or failed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupersonicController : SingletonBehaviour<SupersonicController>
{
	/// <summary>
	/// This is set on rewarded-video init success and cleared when the SDK reports no more offers;
	/// ShowVideoAd does nothing while it is false.
	/// </summary>
	public bool videoReady;

	/// <summary>
	/// This is set on interstitial init failure and is never cleared here, so from then on every
	/// ShowAd call goes to AdMob.
	/// </summary>
	private bool interstitialsNotAvailable;

	private bool interstitialReady;

	/// <summary>
	/// The credit event sets this so that the close event can tell a rewarded view from an
	/// abandoned one.
	/// </summary>
	private bool rewardVideoWatched;

	public bool showDebug = true;

	private void Awake()
	{
		Supersonic.init();
	}

	private void Start()
	{
		Supersonic.initRewardedVideo(PluginsConfiguration.SupersonicAndroidAppID, SystemInfo.deviceUniqueIdentifier);
		Supersonic.initInterstitial(PluginsConfiguration.SupersonicAndroidAppID, SystemInfo.deviceUniqueIdentifier);
	}

	public void ShowVideoAd()
	{
		if (this.videoReady)
		{
			Supersonic.showRewardedVideo();
		}
	}

	public void ShowAd()
	{
		if (GameSettings.IS_PAID_USER)
		{
			return;
		}
		// This covers both init failure and a not-yet-loaded interstitial; whenever the else
		// branch is reached, its readiness test holds.
		if (this.interstitialsNotAvailable || !this.interstitialReady)
		{
			SingletonBehaviour<AdMobController>.Instance.ShowAd();
		}
		else if (this.interstitialReady)
		{
			Supersonic.showInterstitial();
		}
	}

	private void OnEnable()
	{
		SupersonicEvents.onRVInitSuccessEvent += this.OnRewardVideoInitSuccess;
		SupersonicEvents.onRVInitFailEvent += this.OnRewardVideoInitFailed;
		SupersonicEvents.onRVAdCreditedEvent += this.OnRewardVideoWatched;
		SupersonicEvents.onRVNoMoreOffersEvent += this.OnRewardVideoNoMoreOffers;
		SupersonicEvents.onRVDidCloseEvent += this.OnRewardVideoClose;
		SupersonicEvents.onRVShowFailEvent += this.OnRewardVideoShowFailed;
		SupersonicEvents.onISInitSuccessEvent += this.OnInterstitialInitSuccess;
		SupersonicEvents.onISInitFailEvent += this.OnInterstitialInitFailed;
		SupersonicEvents.onISLoadedEvent += this.OnInterstitialLoaded;
		SupersonicEvents.onISLoadedFailEvent += this.OnInterstitialFaileToLoad;
		SupersonicEvents.onISDidCloseEvent += this.OnInterstitialClose;
	}

	private void OnDisable()
	{
		SupersonicEvents.onRVInitSuccessEvent -= this.OnRewardVideoInitSuccess;
		SupersonicEvents.onRVInitFailEvent -= this.OnRewardVideoInitFailed;
		SupersonicEvents.onRVAdCreditedEvent -= this.OnRewardVideoWatched;
		SupersonicEvents.onRVNoMoreOffersEvent -= this.OnRewardVideoNoMoreOffers;
		SupersonicEvents.onRVDidCloseEvent -= this.OnRewardVideoClose;
		SupersonicEvents.onRVShowFailEvent -= this.OnRewardVideoShowFailed;
		SupersonicEvents.onISInitSuccessEvent -= this.OnInterstitialInitSuccess;
		SupersonicEvents.onISInitFailEvent -= this.OnInterstitialInitFailed;
		SupersonicEvents.onISLoadedEvent -= this.OnInterstitialLoaded;
		SupersonicEvents.onISLoadedFailEvent -= this.OnInterstitialFaileToLoad;
		SupersonicEvents.onISDidCloseEvent -= this.OnInterstitialClose;
	}

	private void OnRewardVideoInitSuccess(Dictionary<string, object> dict)
	{
		if (this.showDebug)
		{
			// The numOfAdUnits entry is read from the SDK dictionary, which throws if the key is
			// absent, but only when showDebug is on.
			Debug.Log("Supersonic: reward video init succeeded. Available videos: " + dict["numOfAdUnits"]);
		}
		this.videoReady = true;
	}

	private void OnRewardVideoInitFailed(string error)
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: reward video init failed. " + error);
		}
	}

	private void OnRewardVideoWatched(int reward)
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: reward video watched");
		}
		this.rewardVideoWatched = true;
		SingletonBehaviour<VideoAdsController>.Instance.CallVideoAddWatched();
	}

	private void OnRewardVideoNoMoreOffers()
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: no more reward video offers.");
		}
		this.videoReady = false;
	}

	private void OnRewardVideoClose()
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: video closed");
		}
		// After a credit, the close only resets the flag, since CallVideoAddWatched was already
		// sent; a close without a credit is reported as a failure.
		if (this.rewardVideoWatched)
		{
			this.rewardVideoWatched = false;
		}
		else
		{
			SingletonBehaviour<VideoAdsController>.Instance.CallVideoAdFailed();
		}
	}

	private void OnRewardVideoShowFailed(string error)
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: video show failed. " + error);
		}
		this.rewardVideoWatched = false;
		SingletonBehaviour<VideoAdsController>.Instance.CallVideoAdFailed();
	}

	private void OnInterstitialInitSuccess()
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: Interstitial init success.");
		}
		// Loading starts on init success and again after every close, so a fresh interstitial is
		// requested after each one is shown.
		Supersonic.loadInterstitial();
	}

	private void OnInterstitialInitFailed(string error)
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: Interstitial init failed. " + error);
		}
		this.interstitialsNotAvailable = true;
		// The AdMob interstitial is preloaded here so that the fallback in ShowAd has one to show.
		SingletonBehaviour<AdMobController>.Instance.PreloadInterstitial();
	}

	private void OnInterstitialLoaded()
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: Interstitial loaded.");
		}
		this.interstitialReady = true;
	}

	private void OnInterstitialFaileToLoad(string error)
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: Interstitial failed to load. " + error);
		}
		SingletonBehaviour<AdMobController>.Instance.PreloadInterstitial();
		this.interstitialReady = false;
	}

	private void OnInterstitialClose()
	{
		if (this.showDebug)
		{
			Debug.Log("Supersonic: Interstitial closed.");
		}
		this.interstitialReady = false;
		Supersonic.loadInterstitial();
	}
}
