/*
 * Initialises Upsight with the configured credentials and reports an app open at start and on
 * every resume. It optionally registers for push notifications and preloads every placement plus
 * more_games. It shows that content on request, skipping interstitials for paid users but not the
 * more-games view.
 */
using System;
using UnityEngine;

public class UpsightController : SingletonBehaviour<UpsightController>
{
	public bool showDebug;

	public bool enablePushNotifications = true;

	private void Awake()
	{
		Upsight.init(PluginsConfiguration.upsightTokenAndroid, PluginsConfiguration.upsightSecretAndroid, PluginsConfiguration.gcmProjectNumber);
	}

	private void Start()
	{
		Upsight.requestAppOpen();
		if (this.enablePushNotifications)
		{
			Upsight.registerForPushNotifications();
		}
		// This walks every UpsightPlacements value, so each one needs an entry in
		// upsightPlacements or the lookup throws.
		foreach (PluginsConfiguration.UpsightPlacements placement in Enum.GetValues(typeof(PluginsConfiguration.UpsightPlacements)))
		{
			Upsight.preloadContentRequest(PluginsConfiguration.upsightPlacements[placement], null);
		}
		Upsight.preloadContentRequest("more_games", null);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			Upsight.requestAppOpen();
		}
	}

	public void ShowInterstitial(PluginsConfiguration.UpsightPlacements placement)
	{
		if (GameSettings.IS_PAID_USER)
		{
			return;
		}
		if (this.showDebug)
		{
			Debug.Log("Upsight: Interstitial");
		}
		Upsight.sendContentRequest(PluginsConfiguration.upsightPlacements[placement], true, true, null);
	}

	public void ShowMoreGames()
	{
		if (this.showDebug)
		{
			Debug.Log("Upsight: More Games");
		}
		Upsight.sendContentRequest("more_games", true, true, null);
	}
}
