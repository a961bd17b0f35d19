/*
 * A menu button that cycles through swapStrings on each touch, wrapping from the last back to the
 * first, and shows the current string through TextSwap. Subclasses can pick the starting id and
 * react to each change.
 */
using UnityEngine;

public class TextSwaper : MenuButton
{
    public string[] swapStrings;

    protected int id;

	// Use this for initialization
    void Start()
    {
        SetUpStartSwap();
        UpdateSwap();
    }

    public virtual void SetUpStartSwap()
    {

    }

    void UpdateSwap()
    {
        GetComponent<TextSwap>().Swap(swapStrings[id]);
    }

    public virtual void OnIter()
    {

    }


    void IterId()
    {
        id = (id + 1) % swapStrings.Length;
        UpdateSwap();
        OnIter();
    }

    public override void OnTouch()
    {
        IterId();
    }

}
