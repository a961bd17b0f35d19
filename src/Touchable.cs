/*
 * Base for items hit by the input raycast. TalvemexInputManager calls the position overloads,
 * which forward to the parameterless handlers that subclasses override. A BoxCollider is required
 * so the raycast can hit the object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Touchable : MonoBehaviour
{
    public Vector3 point;

    /// <summary>
    /// When true, the input manager skips this item and reports a locked click instead.
    /// </summary>
    public bool Locked = false;

    public virtual void OnTouch()
    {

    }

    public virtual void OnTouchEnd()
    {

    }

    public virtual void OnTouch(Vector3 position)
    {
        // Every touch plays the checkpoint sound before the subclass handler runs.
        SoundManager.Play.Checkpoint();
        OnTouch();
    }

    public virtual void OnHold()
    {

    }

    public virtual void OnTouchDelegate()
    {

    }

    public virtual void OnHold(Vector3 position)
    {
        OnHold();
    }
}
