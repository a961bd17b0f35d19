using System.Globalization;
using UnityEngine;

/// <summary>
/// The scene's text that shows cash, score or the time-shift meter: it listens to
/// EventDispatcherMainMenu's update events (113 cash, 111 score, 112 time shift) and writes the value
/// for its own id into its TextMesh.
/// </summary>
public class ValueText : MonoBehaviour
{
    public EventMainMenuId id;

    void Awake()
    {
        EventDispatcherMainMenu.Update += OnUpdate;
    }

    void OnDestroy()
    {
        EventDispatcherMainMenu.Update -= OnUpdate;
    }

    void Start()
    {
        OnUpdate((int)id);
    }

    void OnUpdate(int updated)
    {
        if (updated != (int)id) return;
        TextMesh text = GetComponent<TextMesh>();
        if (id == EventMainMenuId.CASH) text.text = "CASH " + Score.cash;
        else if (id == EventMainMenuId.SCORE) text.text = "SCORE " + Score.score;
        else text.text = string.Format(CultureInfo.InvariantCulture, "TIME SHIFT {0:0.00}/{1:0}", TimeControler.timeShift, TimeControler.max_unormalized_time);
    }
}
