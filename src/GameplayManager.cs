using UnityEngine;

/// <summary>
/// Starts, pauses and ends a gameplay of the current level or of the tutorial level, and leads
/// back to the summary and the menus.
/// </summary>
public class GameplayManager : SingletonBehaviour<GameplayManager>
{
    public enum GameplayMode
    {
        TIME_ATACK
    }

    public GameplayMode type = GameplayMode.TIME_ATACK;

    public bool gameplayOn = false;
    public bool stearing = false;
    public bool tutorialOn = false;

    /// <summary>
    /// The level the tutorial level stands in for while the tutorial runs.
    /// </summary>
    Level levelBeforeTutorial;

    public static bool TutorialEnded
    {
        get
        {
            return PlayerPrefsX.GetBool("tutorial_ended", false);
        }
        set
        {
            PlayerPrefsX.SetBool("tutorial_ended", value);
        }
    }

    public void TurnOnGameplay()
    {
        CameraManager.instance.ChangeCamera(CameraManager.instance.gameplayCamera.id, true);
        StartGameplay();
    }

    public void StartGameplayTutorial()
    {
        // The tutorial level becomes the current one first, so the camera puts the car on its
        // start point and the spoots report to TutorialManager.
        levelBeforeTutorial = LevelsManager.CurrentLevel;
        LevelsManager.CurrentLevel = SingletonBehaviour<LevelsManager>.Instance.tutorial;
        tutorialOn = true;

        MainMenuManager.instance.ChangeToTutorial();
        SingletonBehaviour<TutorialManager>.Instance.StartGameplay();
        StartGameplay();
    }

    public void DontShowTutorialAgainAndRun()
    {
        TutorialEnded = true;
        TurnOnGameplay();
    }

    public void PauseSwitch()
    {
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
    }

    /// <summary>
    /// Stops driving and the tutorial and keeps the best score. gameplayOn stays set until the
    /// summary or the menu is loaded.
    /// </summary>
    public void EndGameplay()
    {
        stearing = false;
        // Ends a pause or a slow motion left on.
        Time.timeScale = 1;

        SingletonBehaviour<LeaderBoards>.Instance.SubmitScore(LevelsManager.CurrentLevel, SingletonBehaviour<GameplayScore>.Instance.score);
        // The new best may qualify the next season.
        SingletonBehaviour<LevelsManager>.Instance.Update_LastSeasonUnlockedField();

        // Collecting every spoot finishes the tutorial; leaving it early does not.
        if (tutorialOn && SingletonBehaviour<TutorialManager>.Instance.spoots.Count == 0)
            TutorialEnded = true;

        StopTutorial();

        // An interstitial waits for the way back to the main menu: first after the summaryInterestitialStart-th
        // gameplay, then after every summaryInterestitialInverval-th one.
        int sinceStart = GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP - ResourcesData.summaryInterestitialStart.value;
        if (sinceStart >= 0 && sinceStart % ResourcesData.summaryInterestitialInverval.value == 0)
            ShowAdvertManager.showInterestitalInMainMenuNotConsumed = true;
    }

    public void LoadSummaryScreen()
    {
        MainMenuManager.instance.LoadSummaryScreen();
    }

    public void TurnOffGameplay()
    {
        gameplayOn = false;
        stearing = false;
        Time.timeScale = 1;
        StopTutorial();
        SingletonBehaviour<EasterManager>.Instance.SetupForMenu();
    }

    void StartGameplay()
    {
        gameplayOn = true;
        stearing = true;
        Timer.Instance.time = 0;
        SingletonBehaviour<GameplayScore>.Instance.score = 0;

        GameSettings.NUMBER_OF_GAMEPLAYS_SINCE_STARTUP++;
        GameSettings.NUMBER_OF_TOTAL_GAMEPLAYS++;

        SingletonBehaviour<EasterManager>.Instance.SetupForLevel();
    }

    void StopTutorial()
    {
        if (!tutorialOn)
            return;

        SingletonBehaviour<TutorialManager>.Instance.StopGameplay();
        LevelsManager.CurrentLevel = levelBeforeTutorial;
        tutorialOn = false;
    }
}
