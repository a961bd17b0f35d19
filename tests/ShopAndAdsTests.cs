using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The store's products through the billing stand-in (ShopController, ShopButton, Pack), interstitials
/// (ShowAdvertManager) and rewarded videos (WatchVideo, VideoAdsController), through the example's scene.
/// </summary>
public class ShopAndAdsTests
{
	public ShopAndAdsTests() { Fresh.Reset(); }

	static string Text(Session s, string name) { return s.Scene.Find<TextMesh>(name).text; }

	/// <summary>Runs the action and returns what it logged.</summary>
	static string Logged(Action action)
	{
		var log = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(stdout); }
		Assert.DoesNotContain("Exception", log.ToString());
		return log.ToString();
	}

	[Fact]
	public void Store_UnpaidPurchaseChangesNothing_APaidOneGivesThePack()
	{
		var s = new Session();
		Assert.True(s.Tap("StoreButton"));
		Assert.Equal("pending...", Text(s, "ShopGoldStack"));
		Assert.Equal("1", Text(s, "PackPriceBig"));
		Assert.Equal("99", Text(s, "PackPriceSmall"));

		Assert.Contains("purchase failed", Logged(() => s.Tap("ShopGoldStack")));
		Assert.Equal(0, Score.cash);
		Assert.False(GameSettings.IS_PAID_USER);
		Assert.Equal(1, TimeControler.pernament_time_shift_multiplier);

		IAP.testPurchaseSucceeds = true;
		s.Tap("ShopGoldStack");
		Assert.Equal(5000, Score.cash);
		Assert.Equal("CASH 5000", Text(s, "CASHText"));
		Assert.True(GameSettings.IS_PAID_USER);
		Assert.Equal(4, TimeControler.pernament_time_shift_multiplier);
		Assert.True(s.Scene.Find("BonusBadge").activeInHierarchy);
	}

	/// <summary>A purchase the store still holds is consumed at start-up; the big packs add their bonus for a
	/// user who already had it (paid before), not for one who gets paid status with this pack.</summary>
	[Theory]
	[InlineData(false, 30000)]
	[InlineData(true, 40000)]
	public void HeldPurchase_ConsumedAtStart_BonusOnlyForABonusUser(bool paidBefore, int cash)
	{
		PlayerPrefsX.SetBool("paid_user", paidBefore);
		IAP.androidPurchasedItems.Add(new GooglePurchase { productId = "com.ai.driftzone.big_delivery_2", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		IAP.androidPurchasedItems.Add(new GooglePurchase { productId = "com.ai.driftzone.diamond_pack", purchaseState = GooglePurchase.GooglePurchaseState.Refunded });
		new Session();
		Assert.Equal(cash, Score.cash);
		Assert.True(GameSettings.IS_PAID_USER && TimeControler.unlimited_time_shift);
		Assert.False(Season.ExtraFeeForUnlock);
	}

	[Fact]
	public void VideoCash_PaysFirstSecondThenThirdAmount_OncePerWatch()
	{
		var s = new Session();
		s.Tap("StoreButton");
		int[] expected = { 500, 750, 850, 950 };
		foreach (int cash in expected)
		{
			Assert.True(s.Tap("VideoCashButton"));
			Assert.Equal(cash, Score.cash);
			Assert.Equal("CASH " + cash, Text(s, "CASHText"));
			Assert.True(s.Scene.Find("VideoCashSuccess").activeInHierarchy);
			Assert.False(s.Tap("VideoCashButton"));
			Assert.Equal(cash, Score.cash);
			s.Tap("StoreBack");
			s.Tap("StoreButton");
		}
		Assert.Equal(4, WatchVideo.NumberOfCashWatched);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_earnCash"));

		// Two touches while the offer stays up (as with a second button) pay once each.
		ButtonWithDelegate button = s.Scene.Find<WatchVideo>("VideoCash").buttonWithDelegate;
		button.OnTouchAction();
		button.OnTouchAction();
		Assert.Equal(950 + 100 + 100, Score.cash);
	}

	/// <summary>The way back to the menu after a gameplay shows an interstitial: after the summaryInterestitialStart-th
	/// gameplay, then after every summaryInterestitialInverval-th.</summary>
	[Fact]
	public void SummaryInterstitial_FromTheStartGameplay_ThenEachInterval()
	{
		var s = new Session();
		ResourcesData.summaryInterestitialInverval.value = 2;
		var shown = new List<int>();
		for (int i = 1; i <= 6; i++)
		{
			s.Tap("Play");
			s.Tap("PlayLevel");
			s.Tap("Exit");
			if (Logged(() => s.Tap("SummaryMenu")).Contains("TRY TO SHOW INTERESTITIAL")) shown.Add(i);
		}
		Assert.Equal(new[] { 2, 4, 6 }, shown);
		Assert.True(s.Scene.Find("AdThanksText").activeInHierarchy);
	}

	/// <summary>Nothing for a paid user; else Upsight on the fallback flag, Supersonic when it has an interstitial
	/// loaded, AdMob when it has none. Each shown one grants the "ad watched" reveals.</summary>
	[Theory]
	[InlineData(true, true, false, null)]
	[InlineData(false, true, false, "Upsight: show")]
	[InlineData(false, false, false, "Supersonic: show interstitial")]
	[InlineData(false, false, true, "AdMob: show interstitial")]
	public void Interstitial_PicksTheNetwork_NoneForAPaidUser(bool paid, bool fallback, bool supersonicEmpty, string shown)
	{
		var s = new Session();
		GameSettings.IS_PAID_USER = paid;
		ResourcesData.fallbackToInd.value = fallback;
		if (supersonicEmpty) SupersonicEvents.onISLoadedFailEvent("no fill");

		string log = Logged(() => ShowAdvertManager.ShowInterestitial(true));
		foreach (string network in new[] { "Upsight: show", "Supersonic: show interstitial", "AdMob: show interstitial" })
			Assert.Equal(network == shown, log.Contains(network));
		Assert.Equal(paid ? 0 : 3, ShowAdvertManager.SomeInterestitialWasWatched);
		Assert.Equal(!paid, s.Scene.Find("AdThanksText").activeInHierarchy);
	}
}
