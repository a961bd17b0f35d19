using UnityEngine;

/// <summary>
/// Steering from the device tilt, sideways.
/// </summary>
public class AccleSteering : MonoBehaviour
{
    public float horizontalinput;

    void Update()
    {
        horizontalinput = Input.acceleration.x;
    }
}
