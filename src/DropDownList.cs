/*
 * A menu button that toggles a list of spaced objects open or shut, and opening one list closes
 * every other enabled list through the shared static OnShow event. OnChangedState shows or hides
 * the listed objects, stacks the shown ones downward by their up and down spacing, and records
 * where the cursor should settle. Update eases the cursor there when open, or back to up_anchor
 * when shut, and in edit mode recomputes the layout every frame.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class DropDownList : MenuButton
{
    public bool drop_state;


    public GameObject up_anchor;
    public GameObject cursor;
    public static System.Action<DropDownList> OnShow;





    public ObjectWithSpacing[] toShow;

    private Vector3 cursor_Spacing = Vector3.zero;

    void Start()
    {
    }



    void OnOtherShow(DropDownList other)
    {
        if (other != this)
        {
            drop_state = false;
            OnChangedState();
        }
    }

    void OnEnable()
    {
        OnShow += OnOtherShow;
        if (Application.isPlaying)
        {
            drop_state = false;
            cursor.transform.position = up_anchor.transform.position;
        }
        else
        {
            Update();
        }

        OnChangedState();
    }

    void OnDisable()
    {
        OnShow -= OnOtherShow;
    }

    void Update()
    {
        float speed = 1f;
        if (Application.isPlaying)
        {
            speed = Time.deltaTime * 20f;
        }
        else
        {
            OnChangedState();
        }

        if (drop_state)
        {
            cursor.transform.localPosition = Vector3.Lerp(cursor.transform.localPosition, cursor_Spacing, speed);
        }
        else
        {
            cursor.transform.localPosition = Vector3.Lerp(cursor.transform.localPosition, up_anchor.transform.localPosition, speed);
        }
    }

    void OnChangedState()
    {
        // Only an opening list raises OnShow; receivers set drop_state false first, so their own
        // OnChangedState does not raise it again.
        if (drop_state & OnShow != null)
        {
            OnShow.Invoke(this);
        }
        // Example: own down 10 and one item with up 5 and down 5 put the item at y -15 and the
        // cursor at -20.
        float y = GetComponent<ObjectWithSpacing>().down;

        foreach (ObjectWithSpacing obj in toShow)
        {
            obj.gameObject.SetActive(drop_state);
            if (!obj.gameObject.activeSelf)
            {
                continue;
            }
            y += obj.up;
            obj.gameObject.transform.localPosition = new Vector3(obj.gameObject.transform.localPosition.x, -y, obj.gameObject.transform.localPosition.z);
            y += obj.down;
        }

        cursor_Spacing = new Vector3(up_anchor.transform.localPosition.x, -y, up_anchor.transform.localPosition.z);
    }


    public override void OnTouch()
    {
        drop_state = !drop_state;
        OnChangedState();

    }





}
