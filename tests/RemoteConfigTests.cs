/*
 * Serves a JSON config from an HttpListener on a loopback port and checks how ResourcesManager
 * reads it into ResourcesData and PlayerPrefs. It also checks what is kept when nothing answers.
 * FreePort binds a TcpListener to port 0 to learn an unused port, then releases it, either for the
 * HttpListener or for a URL nobody serves. FramesUntil mixes Session frames with real sleeps,
 * because the fetch completes in real time and not in simulated frames.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// ResourcesManager fetches the remote config (served here by the test on 127.0.0.1) and ResourcesData
/// takes the values; a failed fetch keeps what the device had.
/// </summary>
public class RemoteConfigTests
{
	public RemoteConfigTests() { Fresh.Reset(); }

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Port 0 lets the OS choose a free port. Reading the port back and then stopping the probe
		// leaves it open for the next listener.
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Runs frames (with real time passing for the fetch) until done, at most 10 s.</summary>
	static void FramesUntil(Session s, Func<bool> done)
	{
		// 500 rounds of 20 ms cap the wait near 10 s, and the closing assert fails if done is
		// still false.
		for (int i = 0; i < 500 && !done(); i++)
		{
			s.Frame();
			Thread.Sleep(20);
		}
		Assert.True(done());
	}

	[Fact]
	public void Fetch_TakesMatchingValuesPairedByPosition_Clamped_AndReRollsTheVideoOrder()
	{
		// The last entry uses the keys a, b, c and d instead of k and v. Its values are expected
		// to pair by position, giving first_free_cash_amount 42 and truck_price -300000.
		// no_such_key matches nothing and is ignored.
		string json = "{\"defaults\":[{\"k\":\"cash_for_unlock_next_season\",\"v\":\"500000\"},{\"k\":\"score_scale\",\"v\":\"0\"}," +
			"{\"k\":\"halloween\",\"v\":\"True\"},{\"k\":\"vungle\",\"v\":\"2\"},{\"k\":\"no_such_key\",\"v\":\"1\"}," +
			"{\"a\":\"first_free_cash_amount\",\"b\":42,\"c\":\"truck_price\",\"d\":\"-300000\"}]}";
		string prefix = "http://127.0.0.1:" + FreePort() + "/";
		var http = new HttpListener();
		http.Prefixes.Add(prefix);
		http.Start();
		// Answers exactly one request; the listener is closed in the finally block.
		http.GetContextAsync().ContinueWith(t =>
		{
			byte[] body = Encoding.UTF8.GetBytes(json);
			t.Result.Response.OutputStream.Write(body, 0, body.Length);
			t.Result.Response.Close();
		});
		try
		{
			var s = new Session(prefix + "getdata");
			FramesUntil(s, () => ResourcesManager.ready);

			// The server's 500000 reads back as 200000, score_scale 0 as 0.01 and truck_price
			// -300000 as -100000, so these values are bounded. secondFreeCashAmount is absent from
			// the JSON and keeps 250.
			Assert.Equal(200000, ResourcesData.cash_for_unlock_next_season.value);
			Assert.Equal(200000, PlayerPrefs.GetInt("ResourcesData_cashForUnlockNextSeason"));
			Assert.Equal(0.01f, ResourcesData.scoreScale.value);
			Assert.True(PlayerPrefsX.GetBool("ResourcesData_halloween"));
			Assert.Equal(42, ResourcesData.firstFreeCashAmount.value);
			Assert.Equal(-100000, PlayerPrefs.GetInt("ResourcesData_truckPrice"));
			Assert.Equal(250, ResourcesData.secondFreeCashAmount.value);
			Assert.False(PlayerPrefsX.GetBool("adColonyFirst", true));
			Assert.True(ResourcesManager.ready_first_inicialization);

			s.Tap("SeasonsButton");
			Assert.Equal("200000", s.Scene.Find<TextMesh>("UnlockPrice").text);
		}
		finally { http.Close(); }
	}

	[Fact]
	public void ServerDown_KeepsSavedAndDefaultValues_NotReady_SecondManagerDestroysItself()
	{
		PlayerPrefs.SetInt("ResourcesData_cashForUnlockNextSeason", 7000);
		var log = new StringWriter();
		TextWriter stdout = Console.Out;
		// Console output is captured because the only sign of the failed fetch is the logged error
		// line.
		Console.SetOut(log);
		Session s;
		try
		{
			s = new Session("http://127.0.0.1:" + FreePort() + "/getdata");
			FramesUntil(s, () => log.ToString().Contains("Remote Data Manager ERROR"));
		}
		finally { Console.SetOut(stdout); }

		Assert.False(ResourcesManager.ready);
		Assert.False(ResourcesManager.ready_first_inicialization);
		Assert.Equal(7000, ResourcesData.cash_for_unlock_next_season.value);
		Assert.Equal(500, ResourcesData.firstFreeCashAmount.value);
		Assert.False(PlayerPrefs.HasKey("sale001"));

		// A second ResourcesManager destroys itself as it is added, so the Unity null check on the
		// returned reference is true.
		ResourcesManager second = new GameObject("SecondResources").AddComponent<ResourcesManager>();
		Assert.True(second == null);
		Assert.Same(s.Scene.Find<ResourcesManager>("ResourcesManager"), SingletonBehaviour<ResourcesData>.Instance);
		// The resource registry holds the key once, so the destroyed duplicate added no second
		// entry.
		Assert.Single(ResourcesData.Resource_Int.allResources, r => r.key == "cash_for_unlock_next_season");
	}
}
