/*
 * A menu button whose touch forwards to each button in functionButtons, in array order.
 */
using UnityEngine;

public class MultipleButton : MenuButton
{
    public MenuButton[] functionButtons;

    public override void OnTouch()
    {
        foreach(var button in  functionButtons)
        button.OnTouch();
    }
}
