/*
 * Broadcasts menu screen changes by integer id to the static Show, Hide and Update subscribers.
 * OnShow treats ids below 100 as main screens: it hides the previously recorded main screen,
 * raises Show, then records the new id. Ids of 100 or more are only shown, so overlays neither
 * hide nor replace the current screen.
 */
using UnityEngine;

public class EventDispatcherMainMenu : MonoBehaviour {

	public delegate void EventHandler(int id);

    public static int previousID = -1;
	public static event EventHandler Show;
	public static event EventHandler Hide;
    public static event EventHandler Update;
	

	protected static EventDispatcherMainMenu instance;
	public static EventDispatcherMainMenu Instance
	{
		get
		{
			if (instance == null)
			{
				// Found lazily with FindObjectOfType and cached; stays null if the scene has none.
				instance = (EventDispatcherMainMenu) FindObjectOfType(typeof (EventDispatcherMainMenu));
			}
			return instance;
		}
	}
    static int lastId;
	public void OnShow(int id)
	{
        lastId = id;
        if (id < 100 && Hide != null)
            Hide(previousID);
		if (Show != null)
        {
			Show(id);
        }
        if (id < 100)
            previousID = id;
	}
    public void OnHide(int id)
    {
        if (Hide != null)
        {
            Hide(id);
        }
    }
    public void OnUpdate(int id)
    {
        if (Update != null)
        {
            Update(id);
        }
    }
    public static void UpdateScore()
    {
        if (Update != null)
        {
            Update((int)EventMainMenuId.SCORE);
        }
    }

    public static void UpdateCash()
    {
        if (Update != null)
        {
            Update((int)EventMainMenuId.CASH);
        }
    }

   
}
