/*
 * Creates the Tapstream session in Awake, before Start runs, and fires a first-install event only
 * when the session count is exactly 1.
 */
using UnityEngine;

public class TapstreamController : MonoBehaviour
{
	private void Awake()
	{
		Tapstream.Create(PluginsConfiguration.tapStreamAccounName, PluginsConfiguration.tapStreamSdkSecret, new Tapstream.Config());
	}

	private void Start()
	{
		if (GameSettings.NUMBER_OF_SESSIONS == 1)
		{
			Tapstream.FireEvent(new Tapstream.Event("first-install", true));
		}
	}
}
