/*
 * Relays show and hide requests that carry an integer id to static events, through a scene
 * instance that is found when first needed.
 */
using UnityEngine;

public class EventDispatcherGameplayHelp : MonoBehaviour {

    public delegate void EventHandler(int id);

    public static event EventHandler Show;
    public static event EventHandler Hide;

    public static int previousID = -1;

    protected static EventDispatcherGameplayHelp instance;
    public static EventDispatcherGameplayHelp Instance
    {
        get
        {
            // Searches the scene only while no instance is cached, so later calls reuse the one
            // found.
            if (instance == null)
            {
                instance = (EventDispatcherGameplayHelp)FindObjectOfType(typeof(EventDispatcherGameplayHelp));
            }
            return instance;
        }
    }

    public void OnShow(int id)
    {
        // The null check skips invoking an event that has no subscribers.
        if (Show != null)
        {
            Show(id);
        }
    }

    public void OnHide(int id)
    {
        if (Hide != null)
        {
            Hide(id);
        }
    }
}
