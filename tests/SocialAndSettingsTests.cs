/*
 * Taps the share button and the sound option in a fresh Session, then checks cash, the
 * achievement, each car's mute state and the saved prefs. The sound test restarts with Fresh.Reset
 * and a new Session after writing sound_on back, so only that pref carries over into the second
 * run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// SocialButton through the Facebook stand-in, and the sound setting (SoundEffectsOnOff,
/// SoundManager, every car's CarSound), through the example's scene.
/// </summary>
public class SocialAndSettingsTests
{
	Session session;

	public SocialAndSettingsTests()
	{
		Fresh.Reset();
		session = new Session();
	}

	[Fact]
	public void ASuccessfulShare_AddsHundredCashOnce_AFailureTintsTheButtonRed()
	{
		session.Tap("ShareApp");
		Assert.Equal(100, Score.cash);
		Assert.Equal("CASH 100", session.Scene.Find<TextMesh>("CASHText").text);
		Assert.True(session.Scene.Find("ShareAppDone").activeSelf);
		Assert.False(session.Scene.Find("ShareAppIcon").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_social"));

		// Going offline makes the share fail. The cash stays at 100, the icon comes back and it is
		// tinted red.
		SingletonBehaviour<FacebookController>.Instance.offline = true;
		session.Tap("ShareApp");
		Assert.Equal(100, Score.cash);
		GameObject icon = session.Scene.Find("ShareAppIcon");
		Assert.True(icon.activeSelf);
		Assert.Equal(new Color(1, 0, 0), icon.renderer.material.GetColor("_MainColor"));
	}

	[Fact]
	public void TheSoundToggle_IsSavedAndReadBack_AndMutesTheCheckpoint()
	{
		session.Tap("Options");
		session.Tap("SoundFx");
		Assert.Equal("SOUND FX: off", session.Scene.Find<TextMesh>("SoundFx").text);
		// sound_on holds 1 after effects are turned off, and the restart below writes 1 back to
		// restore that muted state.
		Assert.Equal(1, PlayerPrefs.GetInt("sound_on"));
		foreach (Car car in SingletonBehaviour<CarsContainer>.Instance.cars)
			Assert.True(car.carControl.GetComponent<CarSound>().muted);

		// The next run reads the setting back: still muted, and a touch plays no checkpoint sound.
		Fresh.Reset();
		PlayerPrefs.SetInt("sound_on", 1);
		session = new Session();
		AudioSource click = SingletonBehaviour<SoundManager>.Instance.Checkpoint_source;
		Assert.True(session.Scene.Find("Compact").GetComponent<CarSound>().muted);
		session.Tap("Options");
		Assert.Equal("SOUND FX: off", session.Scene.Find<TextMesh>("SoundFx").text);
		// No click has played, so the muted setting also suppresses the touch sound.
		Assert.Equal(0, click.playCount);

		session.Tap("SoundFx");
		Assert.Equal("SOUND FX: on", session.Scene.Find<TextMesh>("SoundFx").text);
		Assert.False(session.Scene.Find("Compact").GetComponent<CarSound>().muted);
		session.Tap("GarageButton");
		// After switching sound back on, one button touch plays the click once.
		Assert.Equal(1, click.playCount);
	}
}
