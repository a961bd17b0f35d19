using UnityEngine;

/// <summary>
/// Gameplay clock: time is the used share (0..1) of time_for_gameplay seconds. It runs only while
/// driving outside the tutorial, on scaled time, so slow motion and pause stretch it.
/// </summary>
public class Timer : SingletonBehaviour<Timer>
{
    public float time_for_gameplay = 60;
    public float time;

    void Update()
    {
        GameplayManager gameplay = SingletonBehaviour<GameplayManager>.Instance;
        if (!gameplay.stearing || gameplay.tutorialOn)
            return;

        time = Mathf.Clamp01(time + Time.deltaTime / time_for_gameplay);

        // Running out of time ends the gameplay as the exit button does.
        if (time >= 1)
        {
            gameplay.EndGameplay();
            gameplay.LoadSummaryScreen();
        }
    }
}
