/*
 * Plays the example scene through Session taps and drives and checks the game flow. Starting a
 * level hands the camera to the gameplay view and pausing freezes time. Exiting or running out of
 * time ends in the summary. The tutorial's three spoots, the drift meter and the parking spot add
 * to the score. Each test starts from Fresh.Reset and a new Session, and expected scores go
 * through Scaled so they follow ResourcesData.scoreScale.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Play, pause, exit and summary (GameplayButton, GameplayManager, Timer, SummaryControler), the
/// tutorial's spoots, the drift meter and the parking spot, through the example's scene and its commands.
/// </summary>
public class GameplayTests
{
	readonly Session session;

	public GameplayTests()
	{
		Fresh.Reset();
		session = new Session();
	}

	GameplayManager Gameplay { get { return SingletonBehaviour<GameplayManager>.Instance; } }
	int GameplayScore { get { return SingletonBehaviour<GameplayScore>.Instance.score; } }
	/// <summary>
	/// The int cast truncates: for example, 176.78 points at a scale of 1 give 176.
	/// </summary>
	static int Scaled(float points) { return (int)(points * ResourcesData.scoreScale.value); }

	void StartLevel()
	{
		session.Tap("Play");
		session.Tap("PlayLevel");
	}

	[Fact]
	public void PlayPauseExit_ReachesTheSummaryWithTimeScaleRestored()
	{
		StartLevel();
		Assert.Same(session.Scene.Gameplay, CameraManager.instance.currentCamera);
		Assert.True(Gameplay.gameplayOn && Gameplay.stearing);
		Assert.Equal(1, GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS);
		session.Wait(3);
		float clock = Timer.Instance.time;
		// Timer.time reads as the elapsed share of time_for_gameplay, so multiplying it back gives
		// about the 3 seconds waited.
		Assert.InRange(clock * Timer.Instance.time_for_gameplay, 2.9f, 3.2f);

		session.Tap("Pause");
		Assert.Equal(0, Time.timeScale);
		session.Wait(1);
		Assert.Equal(clock, Timer.Instance.time, 3);
		session.Tap("Pause");
		Assert.Equal(1, Time.timeScale);
		// The third tap pauses again, so Exit is taken while paused and must bring timeScale back
		// to 1 by itself.
		session.Tap("Pause");

		session.Tap("Exit");
		Assert.Same(session.Scene.Summary, CameraManager.instance.currentCamera);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Gameplay.gameplayOn || Gameplay.stearing);
		Assert.True(session.Scene.Find("TimeAttackResult").activeInHierarchy);
	}

	[Fact]
	public void Timer_RunningOut_EndsTheGameplayInTheSummary()
	{
		StartLevel();
		session.Wait(Timer.Instance.time_for_gameplay - 1);
		Assert.True(Gameplay.stearing);
		session.Wait(1.1f);
		// After time_for_gameplay - 1 seconds and then 1.1 more, the share has reached exactly 1
		// and not gone past it.
		Assert.Equal(1, Timer.Instance.time);
		Assert.False(Gameplay.stearing || Gameplay.gameplayOn);
		Assert.Same(session.Scene.Summary, CameraManager.instance.currentCamera);
	}

	[Fact]
	public void FixAspectRatio_WidensANarrowScreen_AndEasesWiderInSlowMotion()
	{
		Fresh.Reset();
		Screen.width = 960;
		Session narrow = new Session();
		Camera camera = narrow.Scene.Camera;
		// 50 × (0.5 + 0.5 / 0.75) = 58.33, the same value the view must settle back to after slow
		// motion.
		Assert.Equal(50 * (0.5f + 0.5f / 0.75f), camera.fieldOfView, 2);
		narrow.Tap("Play");
		narrow.Tap("PlayLevel");
		TimeControler.TimeShiftOnOff();
		narrow.Wait(1);
		// While slowed the view is wider than 58.4 and at most 1.32 times 58.34, about 77.
		Assert.InRange(camera.fieldOfView, 58.4f, 58.34f * 1.32f);
		TimeControler.TimeShiftOnOff();
		narrow.Wait(1);
		Assert.Equal(58.33f, camera.fieldOfView, 1);
	}

	[Fact]
	public void DontShow_SavesTheTutorialAsEnded_AndPlaysTheLevel()
	{
		session.Tap("Play");
		session.Tap("DontShowTutorial");
		Assert.True(GameplayManager.TutorialEnded);
		Assert.True(Gameplay.gameplayOn && !Gameplay.tutorialOn);
		Assert.Same(session.Scene.Gameplay, CameraManager.instance.currentCamera);
	}

	[Fact]
	public void Tutorial_CollectingTheLastSpoot_EndsTheGameplay()
	{
		session.Tap("Play");
		session.Tap("PlayTutorial");
		TutorialManager tutorial = SingletonBehaviour<TutorialManager>.Instance;
		Assert.Equal(3, tutorial.spoots.Count);
		Assert.Same(session.Scene.Tutorial, CameraManager.instance.currentCamera);
		Vector3 last = tutorial.spoots[2].transform.position;
		Assert.Equal(new Vector3(0, 0, 60), last);

		AudioSource sound = SingletonBehaviour<SoundManager>.Instance.Checkpoint_source;
		int played = sound.playCount;
		Spoot first = tutorial.spoots[0];
		session.Drive(0, 10);
		session.Wait(1.5f);
		// After 1.5 s the first spoot has been reached and its sign tinted. 1.5 s later it has
		// been destroyed and compares equal to null.
		Assert.Equal(new Color(0.1f, 1f, 0.33f, 1), first.sign.renderer.material.GetColor("_TintColor"));
		session.Wait(1.5f);
		Assert.True(first == null);
		Assert.Equal(2, tutorial.spoots.Count);
		Assert.True(Gameplay.stearing);
		session.Wait(3);

		Assert.Empty(tutorial.spoots);
		// The last spoot stops steering and saves the tutorial as ended. Over the run the
		// checkpoint sound plays once per spoot, 3 × Scaled(100) is scored, and the current level
		// is no longer the tutorial.
		Assert.Equal(0, Timer.Instance.time);
		Assert.False(Gameplay.stearing || Gameplay.tutorialOn);
		Assert.True(GameplayManager.TutorialEnded);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_finishTutorial"));
		Assert.Equal(played + 3, sound.playCount);
		Assert.Equal(3 * Scaled(100), GameplayScore);
		Assert.NotEqual(LevelType.Tutorial, LevelsManager.CurrentLevel.type);

		session.Tap("TutorialSummary");
		Assert.Same(session.Scene.Summary, CameraManager.instance.currentCamera);
		Assert.Equal((3 * Scaled(100)).ToString(), session.Scene.Find<TextMesh>("TotalScore").text);
	}

	[Fact]
	public void DriftSign_LightsWhenASpootIsCollected_ThenFadesBack()
	{
		session.Tap("Play");
		session.Tap("PlayTutorial");
		DriftIndicator indicator = session.Scene.Find<DriftIndicator>("DriftIndicator");
		Material sign = indicator.pointSign.material;
		session.Drive(0, 10);
		while (GameplayScore == 0) session.Frame();
		session.Frame();
		Assert.Equal(indicator.pointColor, sign.GetColor("_TintColor"));
		session.Wait(1.5f);
		Assert.Equal(indicator.neutralColor.r, sign.GetColor("_TintColor").r, 2);
	}

	[Fact]
	public void Tutorial_ExitBeforeTheLastSpoot_RemovesTheRestAndIsNotFinished()
	{
		session.Tap("Play");
		session.Tap("PlayTutorial");
		session.Drive(0, 10);
		session.Wait(3);
		Spoot left = SingletonBehaviour<TutorialManager>.Instance.spoots[0];

		session.Tap("TutorialExit");
		session.Wait(1);
		Assert.True(left == null);
		Assert.Empty(SingletonBehaviour<TutorialManager>.Instance.spoots);
		Assert.False(GameplayManager.TutorialEnded);
		Assert.Same(session.Scene.Summary, CameraManager.instance.currentCamera);
	}

	[Fact]
	public void Spoots_InADriftBurnerLevel_ScoreThroughDriftBurnerManager()
	{
		LevelsManager.CurrentLevel = session.Scene.Find<Level>("LevelDrift");
		StartLevel();
		Spoot prefab = SingletonBehaviour<TutorialManager>.Instance.spootPrefab;
		// Two spoots are made from the prefab at (200, 0, 10) and (200, 0, 20). They pay 100 each
		// but never enter the tutorial's list, and steering goes on afterwards.
		for (int i = 1; i <= 2; i++)
			((Spoot)Object.Instantiate(prefab)).transform.position = new Vector3(200, 0, 10 * i);
		session.Drive(0, 10);
		session.Wait(2);
		Assert.Equal(2 * Scaled(100), GameplayScore);
		Assert.True(Gameplay.stearing);
		Assert.Empty(SingletonBehaviour<TutorialManager>.Instance.spoots);
	}

	[Fact]
	public void Drift_A45DegreeSlide_GivesHalf_AndThePeakDecays()
	{
		StartLevel();
		session.Drive(5, 5);
		session.Wait(0.5f);
		// Drive(5, 5) slides at 45 degrees and the meter reads 0.5. The bar's time is 1 - peak ×
		// 0.8, for example 0.6 for a peak of 0.5. The needle's 315 is -45 wrapped into 0..360.
		Assert.Equal(45, CurrentCar.carControl.drift_x_angle, 3);
		Assert.Equal(0.5f, DriftOutput.drift, 3);
		float peak = DriftOutput.currentDriftPoint;
		Assert.InRange(peak, 0.48f, 0.5f);
		Assert.Equal(1 - peak * 0.8f, session.Scene.Find<MeshSpoot>("DriftBar").time, 3);
		Assert.Equal(315, session.Scene.Find("DriftNeedle").transform.localEulerAngles.y, 1);

		session.Drive(0, 5);
		session.Wait(1);
		Assert.Equal(0, DriftOutput.drift);
		// Back on a straight line the live drift drops to 0 while the kept peak decays: after a
		// second it is below half the peak but still above 0.1.
		Assert.InRange(DriftOutput.currentDriftPoint, 0.1f, peak * 0.5f);
	}

	[Fact]
	public void Parking_StoppingInTheSpot_ScoresOnceUntilTheCarLeaves()
	{
		StartLevel();
		// From the level's start (400, 0, 0) straight ahead, stopping 2.5 m short of the spot's centre
		// (z = 20): closeness 0.5, aligned, so 0.5^1.5 of 500.
		session.Drive(0, 5);
		session.Wait(3.5f);
		session.Drive(0, 0);
		session.Wait(0.5f);
		// 0.5^1.5 ≈ 0.354, so 500 points give about 176.8 before scaling.
		int once = Scaled(500 * Mathf.Pow(0.5f, 1.5f));
		Assert.Equal(once, GameplayScore);
		// On to the centre without leaving: no second reward.
		session.Drive(0, 5);
		session.Wait(0.5f);
		session.Drive(0, 0);
		session.Wait(1);
		Assert.Equal(once, GameplayScore);

		// Out past the spot, then (brought back round) stopped on its centre: rewarded again, in full.
		session.Drive(0, 10);
		session.Wait(1);
		session.Drive(0, 0);
		session.Wait(0.5f);
		CurrentCar.transform.position = new Vector3(400, 0, 20);
		session.Wait(0.5f);
		// Placed on the centre at (400, 0, 20) the closeness is 1, so the full 500 is added to the
		// first reward.
		Assert.Equal(once + Scaled(500), GameplayScore);
	}
}
