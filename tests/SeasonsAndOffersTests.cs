/*
 * Checks season unlocking, the paid unlock screen, the halloween pumpkins and the timed truck
 * sale, each through a fresh Session. Seasons open from the best score submitted on the previous
 * season's level, which Update_LastSeasonUnlockedField recomputes, and they are stored both on the
 * Season and in PlayerPrefs. The sale test serves an empty config from a loopback HttpListener, so
 * ResourcesManager becomes ready and the sale schedule kept under sale001 gets applied.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Stuff;
using UnityEngine;
using Xunit;

/// <summary>
/// Seasons opening by points or for cash (Season, LevelsManager, UnlockNextSeason) and the special
/// offer (SpecialOffersManager, ShowOffer), through the example's scene.
/// </summary>
public class SeasonsAndOffersTests
{
	public SeasonsAndOffersTests() { Fresh.Reset(); }

	/// <summary>
	/// A scene singleton, usable only after a Session has loaded the scene.
	/// </summary>
	static LevelsManager Levels { get { return SingletonBehaviour<LevelsManager>.Instance; } }

	[Theory]
	[InlineData(true, 999, false, false)]
	[InlineData(true, 1000, false, true)]
	[InlineData(true, 500, true, true)]
	[InlineData(false, 5000, false, false)]
	public void Season_OpensOnThePreviousSeasonsPoints_AfterTheTutorial(bool tutorialEnded, int hillsBest, bool fee, bool opens)
	{
		var s = new Session();
		GameplayManager.TutorialEnded = tutorialEnded;
		// Per the data rows: 999 stays shut and 1000 opens. 500 opens when ExtraFeeForUnlock is
		// set. Nothing opens before the tutorial has ended.
		Season.ExtraFeeForUnlock = fee;
		SingletonBehaviour<LeaderBoards>.Instance.SubmitScore(s.Scene.Find<Level>("LevelHills"), hillsBest);
		Levels.Update_LastSeasonUnlockedField();

		Season docks = Levels.seasons[2];
		Assert.Equal(opens, docks.Availabe);
		Assert.Equal(opens, PlayerPrefsX.GetBool("season2"));
		Assert.Equal(opens ? 1 : 0, PlayerPrefs.GetInt("achievement_unlock2ndSeason"));
		// lastLocked is -1 once the season opens. Otherwise it is 2 after the tutorial and 1
		// before it.
		Assert.Equal(opens ? -1 : tutorialEnded ? 2 : 1, Levels.lastLocked);
		// Setting allSeasonsUnlocked afterwards does not open season 3 by itself.
		GameManager.Instance.allSeasonsUnlocked = true;
		Assert.False(Levels.seasons[3].Availabe);
	}

	[Fact]
	public void UnlockNextSeason_TooLittleCashTakesNothing_EnoughUnlocksForThePrice()
	{
		var s = new Session();
		s.Tap("SeasonsButton");
		Assert.Equal("10000", s.Scene.Find<TextMesh>("UnlockPrice").text);
		Assert.True(s.Scene.Find("UnlockBuy").activeInHierarchy);

		// 9999 is one below the 10000 price, so the cash stays and the need-more-gold note shows.
		Score.cash = 9999;
		s.Tap("UnlockNextSeason");
		Assert.Equal(9999, Score.cash);
		Assert.True(s.Scene.Find("UnlockNeedMoreGold").activeInHierarchy);
		Assert.False(PlayerPrefsX.GetBool("season1"));
		Assert.Equal(1, Levels.lastLocked);

		Score.cash = 12000;
		s.Tap("UnlockNextSeason");
		// 12000 less the 10000 price leaves 2000 shown, and the next locked season moves on to 2.
		Assert.Equal("CASH 2000", s.Scene.Find<TextMesh>("CASHText").text);
		Assert.True(s.Scene.Find("UnlockGreatDeal").activeInHierarchy);
		Assert.True(PlayerPrefsX.GetBool("season1") && Levels.seasons[1].Availabe);
		Assert.Equal(2, Levels.lastLocked);

		Score.cash = 10000;
		s.Tap("UnlockNextSeason");
		// This purchase opens every season, so lastLocked is -1. After reopening the screen, a
		// further tap takes no cash.
		Assert.Equal(-1, Levels.lastLocked);
		s.Tap("UnlockBack");
		s.Tap("SeasonsButton");
		Assert.True(s.Scene.Find("UnlockAllUnlocked").activeInHierarchy);
		Assert.False(s.Scene.Find("UnlockBuy").activeInHierarchy);
		Score.cash = 10000;
		s.Tap("UnlockNextSeason");
		Assert.Equal(10000, Score.cash);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Pumpkins_FollowTheHalloweenFlag_MenuOneInMenus_GameplayOneAtTheSeasonsAnchor(bool halloween)
	{
		// Set before the Session is made, so the flag is read at start.
		PlayerPrefsX.SetBool("ResourcesData_halloween", halloween);
		var s = new Session();
		GameObject menuPumpkin = s.Scene.Find("PumpkinInMenu"), gameplayPumpkin = s.Scene.Find("PumpkinInGameplay");
		Assert.Equal(halloween, menuPumpkin.activeInHierarchy);
		Assert.False(gameplayPumpkin.activeSelf);

		s.Tap("Play");
		s.Tap("PlayLevel");
		Assert.False(menuPumpkin.activeSelf);
		Assert.Equal(halloween, gameplayPumpkin.activeSelf);
		// The gameplay pumpkin is placed at the CityEasterAnchor's position.
		if (halloween) Assert.Equal(s.Scene.Find("CityEasterAnchor").transform.position, gameplayPumpkin.transform.position);
	}

	/// <summary>A saved sale end is reused (in its last 12 hours the truck is on sale and the offer button counts
	/// down); a passed one is replaced by a new, saved schedule that is not yet on sale.</summary>
	[Theory]
	[InlineData(5, true)]
	[InlineData(-1, false)]
	public void Sale_ScheduleSavedAndReused_OfferShownWhileOnSale(int savedHoursAhead, bool onSale)
	{
		DateTime saved = DateTime.Now.AddHours(savedHoursAhead);
		PlayerPreffsDateTime.SetDateTime("sale001", saved);
		// Binds port 0 and releases it to find a free port for the HttpListener.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var http = new HttpListener();
		http.Prefixes.Add(prefix);
		http.Start();
		http.GetContextAsync().ContinueWith(t =>
		{
			byte[] body = Encoding.UTF8.GetBytes("{\"defaults\":[]}");
			t.Result.Response.OutputStream.Write(body, 0, body.Length);
			t.Result.Response.Close();
		});
		Session s;
		try
		{
			s = new Session(prefix + "getdata");
			// Runs up to about 10 s of frames for the fetch, then half a second more so the sale
			// can be applied.
			for (int i = 0; i < 500 && !ResourcesManager.ready; i++) { s.Frame(); Thread.Sleep(20); }
			s.Wait(0.5f);
		}
		finally { http.Close(); }

		Car truck = SingletonBehaviour<CarsContainer>.Instance.cars[3];
		DateTime end = PlayerPreffsDateTime.GetDateTime("sale001", DateTime.MinValue);
		Assert.Equal(end, truck.end_promotion_time);
		Assert.Equal(onSale, end == saved);
		// A saved end 5 hours ahead is reused, with 4.9 to 5 hours left. One an hour past is
		// replaced by an end 11.9 to 24 hours out, which lies beyond the 12-hour sale window, so
		// the truck is not on sale.
		Assert.InRange((end - DateTime.Now).TotalHours, onSale ? 4.9 : 11.9, onSale ? 5 : 24);
		Assert.Equal(onSale, truck.is_on_sale);
		Assert.Equal(onSale, s.Scene.Find("ShowOffer").activeInHierarchy);
		if (!onSale) return;

		// With just under 5 hours left, the countdown reads as 04:5m:ss.
		Assert.Matches("^04:5[0-9]:[0-9][0-9]$", s.Scene.Find<TextMesh>("OfferCountdown").text);
		Assert.True(s.Tap("ShowOffer"));
		Assert.True(s.Scene.Find("OfferWindow").activeInHierarchy);
		// Opening the offer window deactivates the main menu's object.
		Assert.False(s.Scene.MainMenu.gameObject.activeSelf);
		Assert.Equal("30000", s.Scene.Find<TextMesh>("BuySaleCar").text);
	}
}
