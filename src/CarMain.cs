using UnityEngine;

/// <summary>
/// Drives the selected car with the touch steering's values.
/// </summary>
public class CarMain : MonoBehaviour
{
    /// <summary>
    /// Set while the reverse button is used, so the gas drives the car backwards.
    /// </summary>
    public bool reverse;

    CarControl carControl;

    public void SelectCar()
    {
        carControl = CurrentCar.carControl;
    }

    void Update()
    {
        if (carControl == null)
            return;

        TouchSteering steering = SingletonBehaviour<TouchSteering>.Instance;

        carControl.steerInput = steering.steerValue;
        carControl.motorInput = reverse ? -steering.gasValue : steering.gasValue;
        carControl.brakeInput = steering.breakValue;
        carControl.handbrakeInput = steering.handBreakValue;
    }
}
