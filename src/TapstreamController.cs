using UnityEngine;

public class TapstreamController : MonoBehaviour
{
	private void Awake()
	{
		Tapstream.Config config = new Tapstream.Config();
		string accountName = PluginsConfiguration.tapStreamAccounName;
		string sdkSecret = PluginsConfiguration.tapStreamSdkSecret;
		// Created in Awake so the instance exists before any Start fires an event, including this
		// class's install event.
		Tapstream.Create(accountName, sdkSecret, config);
	}

	private void Start()
	{
		// Fires only when the session count is exactly 1.
		if (GameSettings.NUMBER_OF_SESSIONS == 1)
		{
			Tapstream.Event eventObj = new Tapstream.Event("first-install", true);
			Tapstream.FireEvent(eventObj);
		}
	}
}
