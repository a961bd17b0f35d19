/*
 * Chooses among three video ad networks and reports the outcome through two callbacks. Awake
 * registers the end handlers and configures AdColony and Vungle. Start restores which of those two
 * goes first and, for non-paid users, polls until a video is ready or a time limit passes, then
 * clears waitForFirstVideo. ShowVideoAd prefers Supersonic when it is ready and not switched off
 * by a resource flag, otherwise tries the preferred network before the other, and invokes
 * OnVideoAdFailure when neither can play.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class VideoAdsController : SingletonBehaviour<VideoAdsController>
{
	public bool showDebug;
	
	public static float firstVideoLoadedTime = 0;
	
	//Action for effects
	public Action OnVideoAdWatched = () => {};
	/// <summary>
	/// Both actions start as empty delegates, so Invoke works even with no subscribers.
	/// </summary>
	public Action OnVideoAdFailure = () => {};
	
	/// <summary>
	/// True if any of the three networks reports a ready video; AdColony is checked here without a
	/// zone.
	/// </summary>
	public static bool IsAnyVideoAvailable{ get{ return AdColony.IsVideoAvailable() || Vungle.isAdvertAvailable() || SupersonicController.Instance.videoReady;} }
	public static bool waitForFirstVideo = true;
	
	private bool adColonyFirst = true;
	private IEnumerator WaitForFirstVideoCouritine()
	{
		while(true)
		{
			// Stores real time since startup, not time spent waiting, so the limit is measured
			// from app launch.
			firstVideoLoadedTime = Time.realtimeSinceStartup;
			
			if(IsAnyVideoAvailable)
			{
				waitForFirstVideo = false;
				if(showDebug) Debug.Log("Waiting For Video Time: " + firstVideoLoadedTime);
				yield break;
			}
			
			// Stops at whichever limit is reached first: the configured wait or 25 seconds.
			if(firstVideoLoadedTime > ResourcesData.videoAccessWaitOnLoadTime.value || firstVideoLoadedTime > 25)
			{
				waitForFirstVideo = false;
				if(showDebug) Debug.Log("Waiting For Video Stopped At Time : " + firstVideoLoadedTime);
				yield break;
			}
			
			// Availability is polled four times a second of real time.
			float nextPoll = Time.realtimeSinceStartup + 0.25f;
			while(Time.realtimeSinceStartup < nextPoll) yield return null;
		}
	}

	private void Awake()
	{
		AdColony.OnVideoFinished += OnAdColonyVideoFinished;
		List<string> zones = new List<string>();
        foreach(string zone in PluginsConfiguration.adColonyZones.Values) zones.Add(zone);
        AdColony.Configure(PluginsConfiguration.appVersion, PluginsConfiguration.adColonyAppId, zones.ToArray());

		Vungle.onAdEndedEvent += OnVungleAdEnded;
		Vungle.init(PluginsConfiguration.vungleAndroidAppId, PluginsConfiguration.vungleiOSAppId);
		
		// Every resources update re-rolls which network goes first.
		ResourcesManager.OnResourcesUpdated += SetProbability;
	}
	
	void SetProbability()
	{
		// AdColony goes first unless the roll falls below vungleProbability, so a value of 0.3
		// puts Vungle first about 30% of the time. The choice is saved for later launches.
		adColonyFirst = !(UnityEngine.Random.value < ResourcesData.vungleProbability.value);
		PlayerPrefsX.SetBool("adColonyFirst", adColonyFirst);
	}

	private void Start()
	{
		// The saved order stays in use until the next resources update; AdColony goes first by
		// default.
		adColonyFirst = PlayerPrefsX.GetBool("adColonyFirst", true);
		
		if(!GameSettings.IS_PAID_USER) StartCoroutine("WaitForFirstVideoCouritine");
		else waitForFirstVideo = false;
	}

	public void ShowVideoAd(PluginsConfiguration.VideoAdsZones zone, bool earn)
	{
		//Check if paid user
		if(!earn && GameSettings.IS_PAID_USER) return;

        if(showDebug) Debug.Log("AdColony status for zone " + zone + ": " + AdColony.StatusForZone(PluginsConfiguration.adColonyZones[zone]));
		if(showDebug) Debug.Log("Supersonic: is ready? " + SupersonicController.Instance.videoReady);
		if (showDebug) Debug.Log("Vungle: is ready? " + Vungle.isAdvertAvailable());

		// Supersonic ignores the zone, and its results do not pass through the handlers below;
		// CallVideoAddWatched and CallVideoAdFailed let other code raise the callbacks.
		if (SupersonicController.Instance.videoReady && !ResourcesData.fallbackToInd.value) SupersonicController.instance.ShowVideoAd();
		else if (adColonyFirst)
		{
			if (AdColony.IsVideoAvailable(PluginsConfiguration.adColonyZones[zone])) AdColony.ShowVideoAd(PluginsConfiguration.adColonyZones[zone]);
			else if (Vungle.isAdvertAvailable()) Vungle.displayAdvert(false);
			else
			{
				if (showDebug) Debug.Log("Video not available");
				OnVideoAdFailure.Invoke();
			}
		}
		else
		{
			if (Vungle.isAdvertAvailable()) Vungle.displayAdvert(false);
			else if (AdColony.IsVideoAvailable(PluginsConfiguration.adColonyZones[zone])) AdColony.ShowVideoAd(PluginsConfiguration.adColonyZones[zone]);
			else
			{
				if (showDebug) Debug.Log("Video not available");
				OnVideoAdFailure.Invoke();
			}
		}
	}

	public void CallVideoAddWatched()
	{
		OnVideoAdWatched.Invoke();
	}

	public void CallVideoAdFailed()
	{
		OnVideoAdFailure.Invoke();
	}

	//Watched video
	private void OnAdColonyVideoFinished(bool adWasShown)
	{
		if(showDebug) Debug.Log("AdColony ad was shown: " + adWasShown);
		// A finished AdColony video counts as watched only when it was actually shown.
		if (adWasShown) OnVideoAdWatched.Invoke();
	}

	private void OnVungleAdEnded()
	{
		if(showDebug) Debug.Log("Vungle ad ended");
		// Every Vungle end counts as watched; there is no shown check.
		OnVideoAdWatched.Invoke();
	}
}
