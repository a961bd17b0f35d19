/*
 * Button that steps the shared CarsContainer to the next car when next is true, otherwise to the
 * previous one.
 */
using UnityEngine;

public class SelectCar : MenuButton
{
    public bool next = true;

    public override void OnTouch()
    {
        if (next)
            SingletonBehaviour<CarsContainer>.Instance.Next();
        else
            SingletonBehaviour<CarsContainer>.Instance.Previous();
    }
}
