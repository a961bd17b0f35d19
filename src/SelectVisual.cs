/*
 * Menu buttons that browse customisation options. Each touch optionally moves a camera transform,
 * picks the item container for its ItemType, then steps it forward or back or makes this button
 * the active selector. After a step, the buy panel is shown for an unowned item and hidden for an
 * owned one. All instances share CloseOthersAction, so activating one selector shows its own
 * toShow objects and hides those of every other instance.
 */
using UnityEngine;

[System.Serializable]
public class ChangeCameraTransformTo
{
    /// <summary>
    /// When enable is set, copies _to's local position and rotation onto _from; the change
    /// persists.
    /// </summary>
    public Transform _from;
    public Transform _to;
    public bool enable = false;

    public void Change()
    {
        if(enable)
        {
            _from.localPosition = _to.localPosition;
            _from.localRotation = _to.localRotation;
        }
    }
}

public class SelectVisual : MenuButton {
	public BuyListener buyListener;
    public ChangeCameraTransformTo changeCameraTransform;

    public ItemType type;
    public SelectType selectType;
    GameObject containerGameObject;
    public int id;

    public GameObject[] toShow;
    public GameObject[] toHideAlways;
    
    /// <summary>
    /// Every instance subscribes in Awake (until destroyed), so CloseOthersAction(id) shows only
    /// the caller's toShow objects and hides the rest.
    /// </summary>
    static System.Action<int> ga;
    public static System.Action<int> CloseOthersAction = delegate { };

    void Awake()
    {
       
        // Instance ids are unique per object, so CloseOthers can tell the caller apart from every
        // other subscriber.
        id = GetInstanceID();
        // Starts hidden; a selector only shows its objects after a SET_CURRENT_SELECTOR touch.
        ShowHideObjects(false);
        CloseOthersAction += CloseOthers;
    }
    void OnDestroy()
    {
        CloseOthersAction -= CloseOthers;
    }
    void OnEnable()
    {
        // Re-enabling hides the objects again, even for the selector last activated.
        ShowHideObjects(false);
    }
    void CloseOthers(int _id)
    {
        ShowHideObjects(id == _id);
    }

    void ShowHideObjects(bool active)
    {
        foreach (var o in toShow)
            o.SetActive(active);

        // toHideAlways is switched off on every call, whichever instance is active.
        foreach (var o in toHideAlways)
            o.SetActive(false);
    }

    IItemsContainer container
    {
        get
        {
            // Upgrades and paint come from the current car and cars from CarsContainer. Any other
            // type falls back to containerGameObject, which only OnTouch assigns (for RIMS and
            // RIM_MATERIAL), so it is null before the first such touch.
            if (type == ItemType.CAR_UPGRADE)
            {
                return CurrentCar.gameObject.GetComponent<CarUpgrades>();
            }
            else if (type == ItemType.CARPAINT)
            {
                return CurrentCar.gameObject.GetComponent<ChangeCarpaint>();
            }
            else if (type == ItemType.CAR)
            {
                return SingletonBehaviour<CarsContainer>.Instance;
            }

            return (IItemsContainer)containerGameObject.GetComponent(typeof(IItemsContainer));
        }
    }

    public void Next()
    {
        // Rim size changes bypass the container and the buy panel.
        if(type == ItemType.RIM_SIZE)
        {
            SingletonBehaviour<RimsContainer>.Instance.NextSize();
        }
        else
        {
            container.Next();

            SetUpBuyListener();
        }
    }

    public void Previous()
    {
        if (type == ItemType.RIM_SIZE)
        {
            SingletonBehaviour<RimsContainer>.Instance.PreviousSize();
        }
        else
        {
            container.Previous();

            SetUpBuyListener();
        }
    }

    void SetUpBuyListener()
    {
        // Runs only when a listener is assigned: an owned item hides it, and an unowned one gets
        // the item and a refresh.
        if(buyListener)
        {
            PlayerItem item = container.GetPlayerItem();

            if (item.possesion)
            {
                buyListener.gameObject.SetActive(false);
            }
            else
            {
                buyListener.item = item;
                buyListener.gameObject.SetActive(true);
                buyListener.Refresh();
            }
        }
    }

    public override void OnTouch()
    {
        // The camera move happens first, for every select type.
        changeCameraTransform.Change();
        
        if (type == ItemType.RIMS)
        {
            containerGameObject = SingletonBehaviour<RimsContainer>.Instance.gameObject;
        }
        else if (type == ItemType.RIM_MATERIAL)
        {
            containerGameObject = SingletonBehaviour<RimsColorContainer>.Instance.gameObject;
        }
        // The select types are tested separately, but a button has one value, so at most one
        // action runs.
        if(selectType == SelectType.NEXT)
        {
            Next();
        }
        if (selectType == SelectType.PREVIOUS)
        {
            Previous();
        }
        if (selectType == SelectType.SET_CURRENT_SELECTOR)
        {
            // Reloads the car container before broadcasting this id to all selectors.
            SingletonBehaviour<CarsContainer>.Instance.Load();
            CloseOthersAction(id);
        }
    }
}
