/*
 * Menu button that passes a touch to the GameplayManager singleton, choosing the action from the
 * type set on the component.
 */
using UnityEngine;

public class GameplayButton : MenuButton
{
    public GameplayButtonType type;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void OnTouch()
    {
        switch (type)
        {
            case GameplayButtonType.PLAY_AND_TUTORIAL:
                SingletonBehaviour<GameplayManager>.Instance.StartGameplayTutorial();
                break;
            case GameplayButtonType.PLAY:
                SingletonBehaviour<GameplayManager>.Instance.TurnOnGameplay();
                break;
            case GameplayButtonType.DONTSHOW:
                SingletonBehaviour<GameplayManager>.Instance.DontShowTutorialAgainAndRun();
                break;
            case GameplayButtonType.PAUSE:
                SingletonBehaviour<GameplayManager>.Instance.PauseSwitch();
                break;
            // EXIT ends the gameplay before loading the summary, while SUMMARY only loads the
            // summary screen. A type that is not listed does nothing.
            case GameplayButtonType.EXIT:
                SingletonBehaviour<GameplayManager>.Instance.EndGameplay();
                SingletonBehaviour<GameplayManager>.Instance.LoadSummaryScreen();
                break;
            case GameplayButtonType.SUMMARY:
                SingletonBehaviour<GameplayManager>.Instance.LoadSummaryScreen();
                break;
        }
    }
}
