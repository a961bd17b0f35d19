using UnityEngine;

/// <summary>
/// The car the player has selected. CarsContainer sets it with Set whenever it shows a car.
/// </summary>
public static class CurrentCar
{
    public static Car car;
    public static CarControl carControl;
    public static GameObject gameObject;
    public static Transform transform;
    public static Rigidbody rigidBody;

    public static void Set(Car selected)
    {
        car = selected;
        carControl = selected.carControl;
        gameObject = selected.car.gameObject;
        transform = selected.car.transform;
        rigidBody = selected.car.rigidbody;
    }
}
