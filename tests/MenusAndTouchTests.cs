/*
 * Drives the menu scene through a Session by tapping named objects, then checks which screen is
 * active by reading CameraManager's current camera, along with the PlayerPrefs and visibility each
 * change leaves behind. Every test starts from Fresh.Reset and a new Session made in the
 * constructor, so PlayerPrefs and static managers begin empty. Swipes are fed over two frames by
 * setting Input.touches, first Began and then Ended, and are cleared afterwards so later frames
 * see no finger.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu buttons change screens through MainMenuManager and CameraManager, the screens' listeners
/// hide and show, Back walks the history; TalvemexInputManager routes touches, locks and swipes.
/// </summary>
public class MenusAndTouchTests
{
	/// <summary>
	/// Made anew for every test, because xUnit constructs the class once per test method.
	/// </summary>
	readonly Session session;

	public MenusAndTouchTests()
	{
		// Runs before the Session is built, so the scene loads with cleared prefs and statics.
		Fresh.Reset();
		session = new Session();
	}

	CameraMenuParametrs Current { get { return CameraManager.instance.currentCamera; } }
	bool Shown(string name) { return session.Scene.Find(name).activeInHierarchy; }

	[Fact]
	public void ForwardAndBack_WalkTheHistory_AndBackFallsToTheMainMenu()
	{
		session.Tap("StoreButton");
		Assert.Same(session.Scene.Store, Current);
		// The garage button's own touch, as from a link in the store: two screens deep.
		session.Scene.Find<ChangeCameraMenu>("GarageButton").OnTouch();
		Assert.Same(session.Scene.Garage, Current);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_visitShop"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_visitGarage"));

		// A paint tried on and not bought goes when the garage's back reloads the cars.
		session.Tap("TabPaint");
		session.Tap("PaintNext");
		Assert.Equal("Blue", session.Scene.Find("CompactBody").renderer.sharedMaterial.name);
		session.Tap("GarageBack");
		Assert.Same(session.Scene.Store, Current);
		Assert.Equal("Red", session.Scene.Find("CompactBody").renderer.sharedMaterial.name);

		session.Tap("StoreBack");
		Assert.Same(session.Scene.MainMenu, Current);
		Assert.True(Shown("MainMenuPanel") && !Shown("StorePanel"));
	}

	[Fact]
	public void AChange_HidesThePreviousScreensListeners_ShowsAndTypesTheNew()
	{
		session.Tap("Tips");
		session.Wait(1);
		Assert.Equal("TILT TO STEER", session.Scene.Find<TextMesh>("Tips").text);

		session.Tap("TimeShiftButton");
		Assert.False(Shown("MainMenuPanel") || Shown("MainTitle") || Shown("Tips"));
		Assert.True(Shown("TimeShiftMenuPanel"));
		// Just after the change the title is still being typed out, so its full text appears only
		// after a second of frames.
		Assert.NotEqual("TIME SHIFT", session.Scene.Find<TextMesh>("TimeShiftTitle").text);
		session.Wait(1);
		Assert.Equal("TIME SHIFT", session.Scene.Find<TextMesh>("TimeShiftTitle").text);
		// The screen's panel opened its notification window; the back button closes it first.
		Assert.True(Shown("TimeShiftInfo"));
		Assert.False(SingletonBehaviour<ExtraNotification>.Instance.hide);

		session.Tap("TimeShiftBack");
		Assert.Same(session.Scene.MainMenu, Current);
		Assert.True(SingletonBehaviour<ExtraNotification>.Instance.hide);
		Assert.False(Shown("TimeShiftInfo") || Shown("TimeShiftMenuPanel"));
		Assert.True(Shown("MainMenuPanel") && Shown("MainTitle") && Shown("Tips"));
	}

	[Fact]
	public void ALockedTouchable_IsNotTouched_AndTheTimedLockBlocksAllInput()
	{
		AudioSource click = SingletonBehaviour<SoundManager>.Instance.Checkpoint_source;
		ChangeCameraMenu garage = session.Scene.Find<ChangeCameraMenu>("GarageButton");
		garage.Locked = true;
		session.Tap("GarageButton");
		Assert.Same(session.Scene.MainMenu, Current);
		// The checkpoint source's playCount counts touch clicks, so zero shows the locked button
		// was skipped before any sound played.
		Assert.Equal(0, click.playCount);

		garage.Locked = false;
		TalvemexInputManager.LockAllItemForTime(0.5f);
		session.Tap("GarageButton");
		Assert.Same(session.Scene.MainMenu, Current);

		// Waiting out the full 0.5 s lock lets the next tap through. The click count then reaches
		// only 1, which shows the tap made during the lock played no sound.
		session.Wait(0.5f);
		session.Tap("GarageButton");
		Assert.Same(session.Scene.Garage, Current);
		Assert.Equal(1, click.playCount);
	}

	[Fact]
	public void FingerZerosSwipe_RaisesItsDirections_OtherFingersDoNot()
	{
		List<TalvemexInputManager.ESwipeDirection> seen = new List<TalvemexInputManager.ESwipeDirection>();
		TalvemexInputManager.Swipe += seen.Add;

		// From (640,700) to (1000,400) the finger moves +360 in x and -300 in y, and both
		// directions are expected, RIGHT first and then DOWN.
		Swipe(0, new Vector2(640, 700), new Vector2(1000, 400));
		Assert.Equal(new[] { TalvemexInputManager.ESwipeDirection.RIGHT, TalvemexInputManager.ESwipeDirection.DOWN }, seen);

		seen.Clear();
		// Finger 1 moves -360 in x, a clear horizontal swipe, yet nothing is raised because only
		// finger 0 is read.
		Swipe(1, new Vector2(1000, 400), new Vector2(640, 400));
		Assert.Empty(seen);
	}

	void Swipe(int finger, Vector2 from, Vector2 to)
	{
		Input.touches = new[] { new Touch(finger, from, TouchPhase.Began) };
		session.Frame();
		Input.touches = new[] { new Touch(finger, to, TouchPhase.Ended) };
		session.Frame();
		// Cleared so the following frames do not see the lifted finger again.
		Input.touches = new Touch[0];
	}
}
