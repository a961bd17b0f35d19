/*
 * Connects to Tapjoy at start and logs the outcome of connection and tap-point operations. Awake
 * subscribes every handler to the plugin's static events. Start enables plugin logging and
 * requests the connection with the configured ID and secret. Each handler only writes a log line
 * when showDebug is set and changes no game state.
 */
using UnityEngine;

public class TapJoyController : MonoBehaviour
{
	public bool showDebug;

	/// <summary>
	/// Subscribing here, before Start sends the connect request, means the connect result events
	/// already have a handler when they fire.
	/// </summary>
	private void Awake()
	{
		TapjoyPlugin.getTapPointsSucceeded += this.HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += this.HandleGetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded += this.HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += this.HandleSpendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded += this.HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += this.HandleAwardTapPointsFailed;
		TapjoyPlugin.tapPointsEarned += this.HandleTapPointsEarned;
		TapjoyPlugin.connectCallSucceeded += this.HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += this.HandleTapjoyConnectFailed;
	}

	private void Start()
	{
		// Plugin logging is turned on regardless of showDebug.
		TapjoyPlugin.EnableLogging(true);
		TapjoyPlugin.RequestTapjoyConnect(PluginsConfiguration.tapJoyAndroidId, PluginsConfiguration.tapJoyAndroidSecret);
	}

	public void HandleTapjoyConnectSuccess()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleTapjoyConnectSuccess");
		}
	}

	public void HandleTapjoyConnectFailed()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleTapjoyConnectFailed");
		}
	}

	private void HandleGetTapPointsSucceeded(int points)
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleGetTapPointsSucceeded: " + points);
		}
	}

	public void HandleGetTapPointsFailed()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleGetTapPointsFailed");
		}
	}

	public void HandleSpendTapPointsSucceeded(int points)
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleSpendTapPointsSucceeded: " + points);
		}
	}

	public void HandleSpendTapPointsFailed()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleSpendTapPointsFailed");
		}
	}

	public void HandleAwardTapPointsSucceeded()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleAwardTapPointsSucceeded");
		}
	}

	public void HandleAwardTapPointsFailed()
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: HandleAwardTapPointsFailed");
		}
	}

	/// <summary>
	/// Earned points are only logged and are not added to any balance.
	/// </summary>
	public void HandleTapPointsEarned(int points)
	{
		if (this.showDebug)
		{
			Debug.Log("TapJoy: CurrencyEarned: " + points);
		}
	}
}
