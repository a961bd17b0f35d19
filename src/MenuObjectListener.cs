/*
 * Base for menu objects that activate when the dispatcher shows their screen id and deactivate
 * when it hides that id. The id comes from a CameraMenuParametrs found in the object's parents. A
 * superId above 100 also lets the object show for that overlay id. SelfEventDisp rebroadcasts the
 * object's ids to the other listeners while the selfEventDisp flag makes this object ignore its
 * own broadcast.
 */
using UnityEngine;

public class MenuObjectListener : MonoBehaviour
{
    public int id
     = 0;

    public int superId = 0;

    public bool onlyHide = false;

    protected void GetIdFromCamera()
    {
        id = (Stuff.HierarchyUtilities.Get_From_Parents<CameraMenuParametrs>(gameObject) as CameraMenuParametrs).id;

    }

    public virtual void OnShow()
    {


    }

    private volatile bool selfEventDisp;

    protected void Show(int _id)
    {
        // onlyHide objects never react to Show; they can only be deactivated.
        if (selfEventDisp || onlyHide) return;
        if (superId > 100 && _id == superId)
        {
            gameObject.SetActive(true);
            OnShow();
        }


        // When superId equals id and is above 100, both checks pass and OnShow runs twice.
        if (_id == id)
        {
            gameObject.SetActive(true);
            OnShow();
        }
    }

    
    protected void Hide(int _id)
    {
        if (selfEventDisp) return;

         if (id == _id )
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Subclasses subscribe Show and Hide in Awake; a destroyed listener leaves the dispatcher.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcherMainMenu.Show -= Show;
        EventDispatcherMainMenu.Hide -= Hide;
    }

    public void ShowSelf()
    {

        Show(id);
    }

    public void HideSelf()
    {

        Hide(id);
    }

    public void SelfEventDisp()
    {
        selfEventDisp = true;
        if (superId > 100)
            EventDispatcherMainMenu.Instance.OnShow(superId);
        EventDispatcherMainMenu.Instance.OnShow(id);
        selfEventDisp = false;
    }
    
}
