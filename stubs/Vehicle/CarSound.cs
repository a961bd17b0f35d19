// Stands in for the outside vehicle-physics package's engine and tyre sound (CarSound): the game turns
// all car sound on or off with the static active flag, and Switch makes this car follow it (muted).
using UnityEngine;

public class CarSound : MonoBehaviour
{
    public static bool setuped;
    public static bool active = true;

    public bool muted;

    public void Switch()
    {
        muted = !active;
    }
}
