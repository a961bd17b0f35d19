using UnityEngine;

/// <summary>
/// Sits on each car's GameObject. id_prefsCopy is its Car's id_prefs, copied by CarsContainer.Load,
/// so the car's paints and upgrades can key their prefs by car.
/// </summary>
public class CarParametrs : MonoBehaviour
{
    public int id_prefsCopy;
}
