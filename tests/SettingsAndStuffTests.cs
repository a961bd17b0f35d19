/*
 * Checks GameSettings' saved counters and flags, the one-shot and daily events, the saved DateTime
 * helper, and the MathfUtilities, list and string helpers. NewRun simulates a restart: it
 * snapshots the named PlayerPrefs, clears everything with Fresh.Reset, then writes them back, so
 * statics reload from those keys alone. Start builds a Session while Console output is captured.
 * It fails on any logged exception and returns the log for checks such as the first-install line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stuff;
using Stuff.ExtensionMethods;
using UnityEngine;
using Xunit;

/// <summary>
/// GameSettings counters and flags, SingleEvent, SingleEventPerDay and the Stuff utilities, called as the
/// game calls them. A session is one run: a new run keeps PlayerPrefs and starts the game's statics afresh.
/// </summary>
public class SettingsAndStuffTests
{
	public SettingsAndStuffTests() { Fresh.Reset(); }

	/// <summary>A new run of the game on the same device: the named prefs survive, statics start again.</summary>
	static void NewRun(params string[] keys)
	{
		// Each key is read as a string first, and when GetString gives null, the int value is the
		// one restored.
		var kept = keys.Where(PlayerPrefs.HasKey)
			.Select(k => (k, s: PlayerPrefs.GetString(k, null), i: PlayerPrefs.GetInt(k, 0))).ToList();
		Fresh.Reset();
		foreach (var (k, s, i) in kept)
			if (s != null) PlayerPrefs.SetString(k, s); else PlayerPrefs.SetInt(k, i);
	}

	/// <summary>Starts the program (its first second) and returns what it logged.</summary>
	static string Start(out Session session)
	{
		var log = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(log);
		// Console output is restored in finally, even if the Session constructor throws.
		try { session = new Session(); }
		finally { Console.SetOut(stdout); }
		Assert.DoesNotContain("Exception", log.ToString());
		return log.ToString();
	}

	[Fact]
	public void SessionCount_ReadTwiceInOneRun_CountsTheRunOnce()
	{
		Session session;
		Assert.Contains("first-install", Start(out session));
		Assert.Equal(1, GameSettings.NUMBER_OF_SESSIONS);
		Assert.Equal(1, PlayerPrefs.GetInt("nof_sessions"));

		NewRun("nof_sessions");
		// Read twice in one run, the count stays 2, because the increment happens once per run.
		Assert.Equal(2, GameSettings.NUMBER_OF_SESSIONS);
		Assert.Equal(2, GameSettings.NUMBER_OF_SESSIONS);
		Assert.Equal(2, PlayerPrefs.GetInt("nof_sessions"));
		Assert.DoesNotContain("first-install", Start(out session));
	}

	[Fact]
	public void TotalGameplays_SavedOnEachSet_DriftAddictedPast500_PaidUserRefreshesBonus()
	{
		PlayerPrefs.SetInt("nof_gameplays", 499);
		// 499 + 1 is saved at once as 500. The achievement needs more than 500, so it is set only
		// on the step to 501.
		GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS++;
		Assert.Equal(500, PlayerPrefs.GetInt("nof_gameplays"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_driftAddicted"));
		GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS++;
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_driftAddicted"));

		NewRun("nof_gameplays");
		Assert.Equal(501, GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS);

		// The store's bonus badge (paid users, or after 4 sessions) appears when a purchase sets the flag.
		Session session;
		Start(out session);
		GameObject badge = session.Scene.Find("BonusBadge");
		Assert.False(badge.activeSelf);
		GameSettings.IS_PAID_USER = true;
		GameSettings.FACEBOOK_LIKED = true;
		Assert.True(badge.activeSelf);

		// Both flags persist through a restart under paid_user and fb_liked.
		NewRun("paid_user", "fb_liked");
		Assert.True(GameSettings.IS_PAID_USER);
		Assert.True(GameSettings.FACEBOOK_LIKED);
	}

	[Fact]
	public void SingleEvent_ConsumedInFirstSession_FiresOnceFromTheSecond()
	{
		var seenInFirst = new SingleEvent("rate_us", "v1");
		// In the first session, an event never seen before is still not reported as first time.
		Assert.False(seenInFirst.firstTime);

		NewRun("nof_sessions", "rate_us");
		Assert.False(new SingleEvent("rate_us", "v1").firstTime);
		// An event the first session never asked about fires in the second, until it is consumed.
		var news = new SingleEvent("whats_new", "v2");
		Assert.True(news.firstTime);
		// Reading firstTime again does not consume it; only Consume does.
		Assert.True(news.firstTime);
		news.Consume();
		Assert.False(news.firstTime);

		NewRun("nof_sessions", "whats_new");
		Assert.False(new SingleEvent("whats_new", "v2").firstTime);
		// A new version string (v3) makes the same name fire again.
		Assert.True(new SingleEvent("whats_new", "v3").firstTime);
	}

	[Fact]
	public void SingleEventPerDay_AvailableMoreThan23HoursAfterTheStoredMidnight()
	{
		var daily = new SingleEventPerDay("bonus");
		Assert.True(daily.Available);
		daily.Consume();
		// Consume stores today's midnight, not the current time.
		Assert.Equal(DateTime.Today, PlayerPreffsDateTime.GetDateTime("ltSEPDbonus", DateTime.MinValue));

		// 22.9 hours is too soon and 23.1 is enough, which puts the threshold at 23 hours.
		PlayerPreffsDateTime.SetDateTime("ltSEPDbonus", DateTime.Now.AddHours(-22.9));
		Assert.False(daily.Available);
		PlayerPreffsDateTime.SetDateTime("ltSEPDbonus", DateTime.Now.AddHours(-23.1));
		Assert.True(daily.Available);
	}

	[Fact]
	public void PlayerPreffsDateTime_RoundTripsADate_AndWritesTheDefaultBackWhenAsked()
	{
		var end = new DateTime(2016, 2, 29, 13, 45, 10, 123, DateTimeKind.Local).AddTicks(4567);
		PlayerPreffsDateTime.SetDateTime("sale001", end);
		DateTime read = PlayerPreffsDateTime.GetDateTime("sale001", DateTime.Now);
		// Full tick precision and the Local kind both survive the round trip.
		Assert.Equal(end, read);
		Assert.Equal(DateTimeKind.Local, read.Kind);

		var def = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		Assert.Equal(def, PlayerPreffsDateTime.GetDateTime("other", def));
		Assert.False(PlayerPrefs.HasKey("other"));
		// With the third argument true the default is written, so a later read with another
		// default returns it.
		Assert.Equal(def, PlayerPreffsDateTime.GetDateTime("other", def, true));
		Assert.Equal(def, PlayerPreffsDateTime.GetDateTime("other", DateTime.Now));
	}

	[Theory]
	[InlineData(new float[] { 1, 0, 0 }, 0)]
	[InlineData(new float[] { 0, 1, 0 }, 1)]
	[InlineData(new float[] { 0, 0, 5 }, 2)]
	[InlineData(new float[] { 0, 0 }, 0)]
	public void FrequencyDistribution_NeverPicksAZeroWeight(float[] weights, int only)
	{
		var pick = new MathfUtilities.RandomFromFrequencyDistribution(weights);
		for (int i = 0; i < 1000; i++)
			Assert.Equal(only, pick.value);
	}

	[Fact]
	public void FrequencyDistribution_PicksByWeight_AndNormalizesTheCallersArray()
	{
		var weights = new float[] { 1, 3 };
		var pick = new MathfUtilities.RandomFromFrequencyDistribution(weights);
		// The caller's array is normalized in place: 1 and 3 over their sum of 4 give 0.25 and
		// 0.75.
		Assert.Equal(new[] { 0.25f, 0.75f }, weights);

		int zeros = Enumerable.Range(0, 10000).Count(_ => pick.value == 0);
		// With p = 0.25 over 10000 draws, about 2500 zeros are expected. The standard deviation is
		// about 43, so the ±200 range is about 4.6 of them.
		Assert.InRange(zeros, 2300, 2700);
	}

	[Theory]
	[InlineData(-1, 3, 0)]
	[InlineData(5, 3, 2)]
	[InlineData(0, 0, 0)]
	public void ArrayClamp_KeepsTheIndexIn0ToLengthMinus1_AndALengthOf0Gives0(int value, int length, int expected)
	{
		// -1 clamps to 0, and 5 with length 3 clamps to 2. Length 0 gives 0, not -1.
		Assert.Equal(expected, MathfUtilities.ArrayClamp(value, length));
	}

	[Fact]
	public void Resize_GrowsWithTheValue_AndShrinksFromTheEnd()
	{
		var list = new List<int> { 1, 2, 3 };
		list.Resize(5, 9);
		Assert.Equal(new[] { 1, 2, 3, 9, 9 }, list);
		// Shrinking drops items from the end and keeps the first ones.
		list.Resize(2, 9);
		Assert.Equal(new[] { 1, 2 }, list);
		list.Resize(0, 9);
		Assert.Empty(list);
	}

	[Fact]
	public void ParseValueAndCurrency_SplitsPriceText()
	{
		string currency;
		double val;
		Stuff.String.ParseValueAndCurrency("12.50 USD", out currency, out val);
		// The currency part keeps its leading space.
		Assert.Equal(" USD", currency);
		Assert.Equal(12.5, val);

		Stuff.String.ParseValueAndCurrency("1.2.3 EUR", out currency, out val);
		// Text with two decimal points does not parse as a number and yields 0.
		Assert.Equal(0, val);
	}
}
