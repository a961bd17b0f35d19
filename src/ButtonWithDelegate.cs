using System;

/// <summary>
/// A button whose touch runs whatever OnTouchAction its owner assigned.
/// </summary>
public class ButtonWithDelegate : MenuButton
{
    public Action OnTouchAction;

    public override void OnTouch()
    {
        if (OnTouchAction != null)
            OnTouchAction();
    }
}
