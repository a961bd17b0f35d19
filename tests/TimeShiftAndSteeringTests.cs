/*
 * Runs the time-shift meter and the driving controls through a Session. It covers loading and
 * refilling the meter, slow motion, extra time, the gas pedal, brake or reverse, and tilt and
 * button steering. Hold turns a point in a control's local space into screen coordinates through
 * Camera.main, keeps a stationary touch there for the given seconds, then lifts it. StartLevel
 * taps into a level so the HUD controls exist; the meter-only tests use a plain Session.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The time-shift meter (TimeControler, EatTime) and touch and tilt steering (TouchSteering,
/// AccleSteering, GuiManager, CarMain, FingerPrint), through the example's scene.
/// </summary>
public class TimeShiftAndSteeringTests
{
	Session session;

	public TimeShiftAndSteeringTests() { Fresh.Reset(); }

	TouchSteering Steering { get { return SingletonBehaviour<TouchSteering>.Instance; } }
	string MeterText { get { return session.Scene.Find<TextMesh>("TIMESHIFTText").text; } }

	void StartLevel()
	{
		session = new Session();
		session.Tap("Play");
		session.Tap("PlayLevel");
	}

	/// <summary>A finger held on a driving control, at a point given in the control's own space.</summary>
	void Hold(string control, Vector3 local, float seconds)
	{
		// TransformPoint comes before WorldToScreenPoint, so local offsets follow the control's
		// scale and rotation.
		Vector3 p = Camera.main.WorldToScreenPoint(session.Scene.Find(control).transform.TransformPoint(local));
		Input.touches = new[] { new Touch(0, p, TouchPhase.Stationary) };
		session.Wait(seconds);
		Input.touches = new Touch[0];
	}

	[Theory]
	[InlineData(1, 960, 1, 3)]
	[InlineData(1, 36000, 1, 5)]
	[InlineData(4, 36000, 2, 10)]
	public void Load_RefillsWhileAway_ClampedToTheMultipliedMaximum(float saved, int secondsAway, float multiplier, float shown)
	{
		PlayerPrefs.SetFloat("ts", saved);
		PlayerPrefs.SetFloat("p_t_s_m", multiplier);
		// ltts holds the last save time as DateTime.ToBinary text, set secondsAway in the past.
		PlayerPrefs.SetString("ltts", DateTime.Now.AddSeconds(-secondsAway).ToBinary().ToString());
		session = new Session();
		// Rows: a saved 1 plus 960 s away shows 3, so 2 units came back at one per 480 s. 36000 s
		// away fills to the maximum, 5, or 10 with multiplier 2.
		Assert.Equal(shown, TimeControler.timeShift, 1);
		// The meter text shows the value to two decimals and a maximum of 5 times the multiplier.
		Assert.Equal(string.Format("TIME SHIFT {0:0.00}/{1:0}", TimeControler.timeShift, 5 * multiplier), MeterText);
	}

	[Fact]
	public void EatTime_EmptiesTheMeter_RefillsEachSecond_SavedEveryFive()
	{
		session = new Session();
		Assert.Equal("TIME SHIFT 5.00/5", MeterText);
		session.Tap("TimeShiftButton");
		session.Tap("EatTime");
		session.Wait(1);
		Assert.Equal("TIME SHIFT 0.00/5", MeterText);
		// A value of -1 means ts has not been saved yet one second after emptying.
		Assert.Equal(-1, PlayerPrefs.GetFloat("ts", -1));
		session.Wait(4);
		// The meter refills at 1/480 per second, so after about 4 to 5 s both the value and the
		// saved copy lie near 4/480 to 5/480.
		Assert.InRange(TimeControler.timeShift, 3.5f / 480, 5.5f / 480);
		Assert.InRange(PlayerPrefs.GetFloat("ts", -1), 3.5f / 480, 5.5f / 480);
	}

	[Fact]
	public void SlowMotion_DrainsTheMeter_AndEndsAtEmpty()
	{
		session = new Session();
		TimeControler.TimeShiftOnOff();
		Assert.Equal(0.3f, Time.timeScale);
		session.Wait(1);
		// One waited second drains 0.3, the scaled time, not a full second.
		Assert.Equal(5 - 0.3f, TimeControler.timeShift, 2);

		// A pause is left alone; the meter does not drain while paused.
		SingletonBehaviour<GameplayManager>.Instance.PauseSwitch();
		// While paused, the toggle leaves timeScale at 0.
		TimeControler.TimeShiftOnOff();
		Assert.Equal(0, Time.timeScale);
		SingletonBehaviour<GameplayManager>.Instance.PauseSwitch();
		TimeControler.TimeShiftOnOff();
		Assert.True(TimeControler.timeShiftOn);

		// The 4.7 left drains at 0.3 per waited second and empties in about 15.7 s. After 16 s
		// slow motion has ended and timeScale is back to 1.
		session.Wait(16);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(TimeControler.timeShift, 0, 0.05f);
	}

	[Fact]
	public void TimeShiftButton_SlowsTheClockAndDrainsTheMeter_UntilTappedAgain()
	{
		StartLevel();
		session.Tap("TimeShift");
		session.Wait(2);
		// Two seconds of slow motion drain 0.6 from the meter and move the level timer about 0.6 s
		// of gameplay.
		Assert.Equal(5 - 0.6f, TimeControler.timeShift, 1);
		Assert.InRange(Timer.Instance.time * Timer.Instance.time_for_gameplay, 0.6f, 0.7f);
		session.Tap("TimeShift");
		Assert.Equal(1, Time.timeScale);
		float meter = TimeControler.timeShift;
		session.Wait(2);
		// With slow motion off the meter only refills: 2 s at 1/480 per second stays under 0.01.
		Assert.InRange(TimeControler.timeShift, meter, meter + 0.01f);
	}

	[Fact]
	public void ExtraTime_Multiplier_Unlimited()
	{
		StartLevel();
		session.Wait(6);
		session.Tap("ExtraTime");
		// Timer.time is a fraction of time_for_gameplay. Without a granted extra time the tap
		// changes nothing, and 6 s stay elapsed.
		Assert.Equal(6 / Timer.Instance.time_for_gameplay, Timer.Instance.time, 2);
		TimeControler.GetExtraTime();
		session.Tap("ExtraTime");
		// Once granted, one tap takes 3 s off. A further tap without a new grant does nothing.
		Assert.Equal(3 / Timer.Instance.time_for_gameplay, Timer.Instance.time, 2);
		session.Tap("ExtraTime");
		Assert.Equal(3 / Timer.Instance.time_for_gameplay, Timer.Instance.time, 2);

		TimeControler.BuyPernamentMultiplayer(2);
		// A smaller multiplier does not replace the larger one already saved.
		TimeControler.BuyPernamentMultiplayer(1.5f);
		Assert.Equal(2, PlayerPrefs.GetFloat("p_t_s_m"));
		// With multiplier 2 the cap is 10, so 7 is kept.
		TimeControler.timeShift = 7;
		Assert.Equal(7, TimeControler.timeShift);

		TimeControler.unlimited_time_shift = true;
		TimeControler.timeShift = 0;
		// Unlimited mode holds the meter at its maximum of 10, whatever value is set.
		Assert.Equal(10, TimeControler.timeShift);
	}

	[Fact]
	public void GasPedal_DepthGivesEasedGas_PastThePedalFullGasAndHandbrake()
	{
		StartLevel();
		CarControl car = CurrentCar.carControl;
		FingerPrint print = Steering.gasPedal_fingerPrint;

		// Half way along the pedal (a little more on its front face): about half throttle, the print
		// tinted between gas50 and gas100.
		Hold("GasPedal", Vector3.zero, 0.1f);
		// The pedal's centre gives 0.5 to 0.6 gas, and the same value reaches the car's motor
		// input.
		Assert.InRange(Steering.gasValue, 0.5f, 0.6f);
		Assert.Equal(Steering.gasValue, car.motorInput);
		Assert.Equal(0, car.handbrakeInput);
		// Above 0.5, the print's tint lerps from gas50 to gas100 by (gas - 0.5) * 2.
		Assert.Equal(Color.Lerp(Steering.gas50, Steering.gas100, (Steering.gasValue - 0.5f) * 2), print.renderer.material.GetColor("_TintColor"));
		Assert.InRange(Vector3.Distance(session.Scene.Find("GasPedal").transform.position, print.transform.position), 0, 0.2f);
		Assert.True(session.Scene.Find("RdbDrive").activeSelf);

		// A quarter of the way: gentle gas.
		Hold("GasPedal", new Vector3(0, -0.3f, 0), 0.1f);
		// 0.1 to 0.2 gas at a quarter of the pedal is less than a straight quarter, so the depth
		// is eased.
		Assert.InRange(Steering.gasValue, 0.1f, 0.2f);

		// Past the far end: full gas with the handbrake.
		Hold("GasPedal", new Vector3(0, 0.63f, 0), 0.1f);
		Assert.Equal(1, car.motorInput);
		Assert.Equal(1, car.handbrakeInput);
		Assert.Equal(Steering.gas100, print.renderer.material.GetColor("_TintColor"));

		session.Wait(0.1f);
		// Once the finger lifts, the motor input falls back to 0.
		Assert.Equal(0, car.motorInput);
	}

	[Fact]
	public void Rdb_ReverseOfferedOnlyWhenStopped_ElseItBrakes()
	{
		StartLevel();
		CarControl car = CurrentCar.carControl;
		session.Drive(0, 5);
		session.Wait(0.5f);
		Assert.True(session.Scene.Find("RdbBrake").activeSelf);
		Assert.False(session.Scene.Find("RdbReverse").activeSelf);
		Hold("RdbBrake", Vector3.zero, 0.1f);
		Assert.Equal(1, car.handbrakeInput);
		Assert.Equal(0, car.motorInput);
		session.Wait(0.1f);
		// The handbrake releases once the finger is off.
		Assert.Equal(0, car.handbrakeInput);
		Hold("HandBrake", Vector3.zero, 0.1f);
		Assert.Equal(1, car.handbrakeInput);

		session.Drive(0, 0);
		session.Wait(0.5f);
		Assert.True(session.Scene.Find("RdbReverse").activeSelf);
		Assert.False(session.Scene.Find("RdbBrake").activeSelf);
		Hold("RdbReverse", Vector3.zero, 0.1f);
		// When the car has stopped, reverse drives at half power (-0.5) with no handbrake.
		Assert.Equal(-0.5f, car.motorInput);
		Assert.Equal(0, car.handbrakeInput);
	}

	[Fact]
	public void Tilt_SteersAndLightsThatSidesPrint_OnlyInTiltMode()
	{
		StartLevel();
		session.Tilt(0.5f);
		session.Wait(1);
		float steer = CurrentCar.carControl.steerInput;
		Assert.InRange(steer, 0.4f, 0.5f);
		Assert.Equal(Steering.steerValue, steer);
		// Tilt 0.5 tints the right print halfway from black to white, and the left print stays
		// black.
		Assert.Equal(Color.Lerp(Color.black, Color.white, 0.5f), Steering.rightAccelPrint.material.GetColor("_TintColor"));
		Assert.Equal(Color.black, Steering.leftAccelPrint.material.GetColor("_TintColor"));
		session.Tilt(-0.5f);
		session.Wait(1);
		// The opposite tilt gives the mirrored steer value.
		Assert.Equal(-steer, CurrentCar.carControl.steerInput, 3);
		Assert.False(session.Scene.Find("ButtonMode").activeSelf);
	}

	[Fact]
	public void ButtonMode_SavedChoice_ShowsItsButtons_TouchesSteer_TiltIgnored()
	{
		PlayerPrefs.SetInt("control_md", 1);
		StartLevel();
		Assert.True(session.Scene.Find("ButtonMode").activeSelf);
		Assert.False(session.Scene.Find("AccelMode").activeSelf);
		session.Tilt(0.5f);
		Hold("TurnLeft", Vector3.zero, 0.3f);
		// Tilt is ignored in button mode. Holding TurnLeft steers left, and within a second of
		// release the steering is back to 0.
		Assert.InRange(CurrentCar.carControl.steerInput, -1, -0.3f);
		session.Wait(1);
		Assert.Equal(0, CurrentCar.carControl.steerInput, 2);
		// The arrow's right end: full right.
		Hold("ArrowControls", new Vector3(1.4f, 0, 0), 0.1f);
		Assert.InRange(CurrentCar.carControl.steerInput, 0.95f, 1);
	}
}
