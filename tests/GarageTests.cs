/*
 * Works the garage screens of the example scene through Session taps and checks cash, PlayerPrefs
 * keys and what the car shows. The constructor only resets shared state, and each test builds its
 * Session afterwards. Prefs written before that point, such as the saved car or a stat value, are
 * what the scene loads. This also lets the relaunch test reset and build a second Session on the
 * same save file. Shown checks that exactly one car in the container is active, that it is the
 * current car, and that it stands at the garage start point.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage's car carousel, customisation, buying and tuning, through the example's scene.
/// </summary>
public class GarageTests
{
	Session session;

	public GarageTests()
	{
		Fresh.Reset();
	}

	/// <summary>The chosen car, kept once for the game (the scene's cars are not set on a car).</summary>
	const string ChosenCar = "soc_-1car_-1";

	Car[] Cars { get { return SingletonBehaviour<CarsContainer>.Instance.cars.ToArray(); } }

	void Shown(int index)
	{
		Assert.Same(Cars[index], CurrentCar.car);
		Assert.Equal(new[] { index }, Enumerable.Range(0, Cars.Length).Where(i => Cars[i].car.gameObject.activeSelf));
		Assert.Equal(session.Scene.Garage.StartPoint.position, CurrentCar.transform.position);
	}

	[Fact]
	public void BuyingAPaint_TakesThePriceOnlyWhenTheCashIsThere()
	{
		session = new Session();
		session.Tap("GarageButton");
		session.Tap("TabPaint");
		session.Tap("PaintNext");
		Renderer body = session.Scene.Find<Renderer>("CompactBody");
		Assert.Equal("Blue", body.material.name);
		Assert.Equal("100", session.Scene.Find<TextMesh>("BuyItem").text);

		// The paint costs 100. With 99 nothing is taken, nothing is saved under pos_carpaint_0_1
		// and the buy button stays. With 150 the 100 is taken, leaving 50.
		Score.cash = 99;
		session.Tap("BuyItem");
		Assert.Equal(99, Score.cash);
		Assert.Equal(0, PlayerPrefs.GetInt("pos_carpaint_0_1"));
		Assert.True(session.Scene.Find("BuyItem").activeSelf);

		Score.cash = 150;
		session.Tap("BuyItem");
		Assert.Equal(50, Score.cash);
		Assert.Equal(1, PlayerPrefs.GetInt("pos_carpaint_0_1"));
		Assert.False(session.Scene.Find("BuyItem").activeSelf);

		// Leaving the garage drops what is only previewed (a rim not bought); the bought paint stays on.
		session.Tap("TabRims");
		session.Tap("RimNext");
		Assert.True(session.Scene.Find("Rim16Classic").activeSelf);
		session.Tap("GarageBack");
		session.Tap("GarageButton");
		Assert.Equal("Blue", body.material.name);
		Assert.False(session.Scene.Find("Rim16Classic").activeSelf);
		Assert.True(session.Scene.Find("Rim16Sport").activeSelf);

		// A selector unloaded with its screen leaves the tabs' shared action.
		int selectors = SelectVisual.CloseOthersAction.GetInvocationList().Length;
		// Destroying the tab drops its selector from CloseOthersAction once a frame has run, so
		// the invocation list is one shorter.
		UnityEngine.Object.Destroy(session.Scene.Find("TabUpgrade"));
		session.Frame();
		Assert.Equal(selectors - 1, SelectVisual.CloseOthersAction.GetInvocationList().Length);
	}

	/// <summary>With PLAYERPREFS_FILE set, the saved game outlives a launch, as on a device.</summary>
	[Fact]
	public void APaintBought_IsStillOwnedAndShown_AfterARelaunch()
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		try
		{
			// The first Session buys the paint. The second, after another reset, must read the
			// cash and paint back from the file named in PLAYERPREFS_FILE.
			Fresh.Reset();
			session = new Session();
			Score.cash = 150;
			session.Tap("GarageButton");
			session.Tap("TabPaint");
			session.Tap("PaintNext");
			session.Tap("BuyItem");

			Fresh.Reset();
			session = new Session();
			Assert.Equal(50, Score.cash);
			Assert.Equal("Blue", session.Scene.Find<Renderer>("CompactBody").material.name);
			session.Tap("GarageButton");
			session.Tap("TabPaint");
			Assert.False(session.Scene.Find("BuyItem").activeSelf);
		}
		finally
		{
			// Cleared and deleted even when an assert fails, so later tests never load this save.
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
			File.Delete(file);
		}
	}

	[Fact]
	public void BuyingTheTruckOnSale_TakesHalfAndReportsTheTruckAchievement()
	{
		session = new Session();
		session.Tap("GarageButton");
		session.Tap("TabCar");
		session.Tap("BuyCarPrev");
		Car truck = Cars[3];
		Assert.Same(truck, CurrentCar.car);
		// Prev from the first car wraps to the last one, index 3. With the sale on, the purchase
		// takes all 30000.
		truck.is_on_sale = true;

		Score.cash = 30000;
		session.Tap("BuyItem");
		Assert.Equal(0, Score.cash);
		Assert.True(truck.possesion);
		Assert.Equal(1, PlayerPrefs.GetInt("pos_car_-1_3"));
		Assert.Equal(3, PlayerPrefs.GetInt(ChosenCar));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_truck"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_new_car"));
	}

	[Fact]
	public void Carousel_ShowsTheSavedCar_WrapsRound_AndSavesOnlyAnOwnedCar()
	{
		PlayerPrefs.SetInt("pos_car_-1_2", 1);
		PlayerPrefs.SetInt(ChosenCar, 2);
		session = new Session();
		Assert.Same(Cars[2], CurrentCar.car);
		session.Tap("GarageButton");
		Shown(2);

		session.Tap("CarNext");
		Shown(3);
		// Car 3 is not owned, so showing it leaves the saved choice at 2. Car 0 is owned and is
		// saved. Prev from 0 wraps back to 3 without saving.
		Assert.Equal(2, PlayerPrefs.GetInt(ChosenCar));
		session.Tap("CarNext");
		Shown(0);
		Assert.Equal(0, PlayerPrefs.GetInt(ChosenCar));
		session.Tap("CarPrev");
		Shown(3);
		Assert.Equal(0, PlayerPrefs.GetInt(ChosenCar));
		Assert.Same(CurrentCar.carControl, Cars[3].carControl);
	}

	[Fact]
	public void StatStep_IsClampedSavedPushedToCarControl_AndReadBackOnLoad()
	{
		PlayerPrefs.SetFloat("cs0t" + (int)CarStatEnum.SteerMax, 0.95f);
		session = new Session();
		CarControl control = CurrentCar.carControl;
		// The saved 0.95 maps to 40 + 0.95 × 50 = 87.5. One step is 50/900 of the range, so
		// Increse from 0.95 clamps at 1 (90), and Decrese from there saves 1 - 50/900 ≈ 0.944.
		Assert.Equal(40 + 0.95f * 50, control.steerMax, 3);

		carStat steer = CurrentCar.car.CarStat(CarStatEnum.SteerMax);
		steer.Increse();
		Assert.Equal(1, steer.relativeValue);
		Assert.Equal(1, PlayerPrefs.GetFloat("cs0t1"));
		Assert.Equal(90, control.steerMax, 3);
		steer.Decrese();
		Assert.Equal(1 - 50f / 900, PlayerPrefs.GetFloat("cs0t1"), 4);

		carStat width = CurrentCar.car.CarStat(CarStatEnum.AxisWidth);
		width.Decrese();
		Assert.Equal(0, width.relativeValue);
		width.Increse();
		Assert.Equal(0.1f, control.AxisWidth, 4);
		// Going down, AxisWidth clamps at 0. One step up gives 0.1, with the front-left wheel at x
		// = -0.85.
		Assert.Equal(-0.85f, control.WheelFL.transform.localPosition.x, 4);

		CurrentCar.car.CarStat(CarStatEnum.Motor).Increse();
		Assert.Equal(control.motorMax * 0.8f * 260, CurrentCar.car.hp, 2);

		int bars = 0;
		Bar_CarStats.UpdateBar = () => bars++;
		// Calls UpdateBar once and restores the defaults: steer 40 + 0.23 × 50 = 51.5, axis width
		// 0 and motorMax 1.1.
		CurrentCar.car.ResetStats();
		Assert.Equal(1, bars);
		Assert.Equal(40 + 0.23f * 50, control.steerMax, 3);
		Assert.Equal(0, control.AxisWidth);
		Assert.Equal(1.1f, control.motorMax, 4);
	}
}
