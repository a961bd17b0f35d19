/*
 * Polls touches each frame, raycasts each one through the listed cameras against layermask, and
 * forwards the hit to its Touchable as a touch, hold or touch end. Finger 0 also drives swipe
 * detection, reported through the static Swipe delegate. A static lock shared by all instances
 * stops input handling; it can be set and cleared by hand or for a fixed time. OnItemClicked and
 * OnLockedItemClicked are empty hooks for subclasses, called once per touched item.
 */
using UnityEngine;

[AddComponentMenu("Input/Manager")]
public class TalvemexInputManager : MonoBehaviour
{
    public Camera[] cameras;

    // Swipe
    Vector3 begSwipePosition;
    /// <summary>
    /// Thresholds are in screen pixels along each axis; at the default of 1.0, almost any finger
    /// movement counts as a swipe.
    /// </summary>
    public float swipeTreshholdX = 1.0f;
    public float swipeTreshholdY = 1.0f;

    public enum ESwipeDirection { NONE, UP, DOWN, RIGHT, LEFT, COUNT }
    public delegate void OnSwipe(ESwipeDirection swipeDirection);
    public static OnSwipe Swipe;

    public static Vector3 UV = new Vector3(0, 0, 0);

    /// <summary>
    /// Static, so one lock covers every input manager.
    /// </summary>
    static bool itemsLocked = false;
    public static void LockAllItems() { itemsLocked = true; }
    public static void UnlockAllItems() { itemsLocked = false; }
    public static bool ItemsLocked { get { return itemsLocked; } }

    static float itemLockTime = 0;
    static bool itemLockTimeEnabled = false;
    /// <summary>
    /// Locks input for sec seconds, 0.75 by default; UpdateTimeLock counts down and unlocks on
    /// reaching zero.
    /// </summary>
    public static void LockAllItemForTime(float sec = 0.75f)
    {
        LockAllItems();

        itemLockTimeEnabled = true;
        itemLockTime = sec;
    }
    /// <summary>
    /// Counts down only while a timed lock is active, so a plain LockAllItems call is never
    /// released here. A LockAllItems call made during a timed lock is still undone when the timer
    /// ends.
    /// </summary>
    static void UpdateTimeLock()
    {
        if (itemLockTimeEnabled == false) return;

        itemLockTime -= Time.deltaTime;
        if(itemLockTime <= 0)
        {
            itemLockTime = 0;
            itemLockTimeEnabled = false;

            UnlockAllItems();
        }
    }
    
    public LayerMask layermask;
    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Runs before the lock test so a timed lock can expire and input resume in the same frame.
        UpdateTimeLock();

        if(ItemsLocked)
        {
            return;
        }

        UpdateInput();
	}
    
    void UpdateInput()
    {
        // Canceled touches are ignored.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                UpdateTouch(touch.position);
                // Any finger can touch, but only finger 0 starts and ends swipes and gets
                // touch-end calls.
                if(touch.fingerId == 0)
                    UpdateSwipeBegin(touch.position);
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                // Stationary and moved touches both count as holding.
                UpdateHold(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                UpdateHold(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if(touch.fingerId == 0)
                {
                    UpdateTouchEnd(touch.position);
                    UpdateSwipeEnd(touch.position);
                }
            }
        }
    }
    
    void UpdateTouch(Vector3 position)
    {
        position.z = 10;
        Touchable[] touchables = FindTouchable(position);

        foreach (Touchable t in touchables)
        {
            if(!t.Locked)
            {
                t.OnTouch(position);
                // The hook runs once per unlocked item hit; locked items call the other hook
                // instead.
                OnItemClicked();
            }
            else
            {
                OnLockedItemClicked();
            }
        }
    }

    void UpdateTouchEnd(Vector3 position)
    {
        Touchable[] touchables = FindTouchable(position);

        foreach (Touchable t in touchables)
        {
            if (!t.Locked)
            {
                t.OnTouchEnd();
                OnItemClicked();
            }
            else
            {
                OnLockedItemClicked();
            }
        }
    }
    
    void UpdateHold(Vector3 position)
    {
        Touchable[] touchables = FindTouchable(position);

        foreach (Touchable t in touchables)
        {
            if (!t.Locked)
            {
                t.OnHold(position);
            }
        }
    }
    
    void UpdateSwipeBegin(Vector3 position)
    {
        begSwipePosition = position;
    }
    
    void UpdateSwipeEnd(Vector3 endSwipePosition)
    {
        float x = endSwipePosition.x;
        float y = endSwipePosition.y;

        float sx = begSwipePosition.x;
        float sy = begSwipePosition.y;

        float dx = (x - sx);
        float dy = (y - sy);

        // Axes are tested independently, so a diagonal drag can raise two events: dx 50 and dy -30
        // give RIGHT, then DOWN.
        if(Mathf.Abs(dx) >= swipeTreshholdX)
        {
            if (dx > 0)
            {
                if (Swipe != null)
                    Swipe(ESwipeDirection.RIGHT);
            }
            else
            {
                if (Swipe != null)
                    Swipe(ESwipeDirection.LEFT);
            }
        }
        if(Mathf.Abs(dy) >= swipeTreshholdY)
        {
            if (dy > 0)
            {
                if (Swipe != null)
                    Swipe(ESwipeDirection.UP);
            }
            else
            {
                if (Swipe != null)
                    Swipe(ESwipeDirection.DOWN);
            }
        }

    }

    Touchable[] FindTouchable(Vector3 position)
    {
        Touchable[] t = new Touchable[0];

        // Cameras are tried in array order and the first hit wins, so at most one Touchable is
        // returned; an empty array means nothing was hit.
        foreach (Camera camera in cameras)
        {
            Ray ray = camera.ScreenPointToRay(position);
            RaycastHit raycastHit = new RaycastHit();

            // Rays reach 500 units and only hit colliders in layermask; the hit object needs a
            // Touchable component.
            if (Physics.Raycast(ray, out raycastHit, 500f, (int)layermask))
            {
                t = new Touchable[1];
                GameObject o = raycastHit.transform.gameObject;
                t[0] = o.GetComponent<Touchable>();
                // Stores the world hit point so the Touchable can use it in its handlers.
                t[0].point = raycastHit.point;
                return t;
            }
            else
            {
                t = new Touchable[0];
            }
        }
        return t;
    }

    /// <summary>
    /// Empty by default; override it to react.
    /// </summary>
    public virtual void OnLockedItemClicked()
    {

    }
    public virtual void OnItemClicked()
    {

    }
}
