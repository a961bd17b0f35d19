using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the upgrades of the car it sits on. Only the shown upgrade's meshes are active.
/// </summary>
public class CarUpgrades : ItemsContainer<CarUpgrade>
{
    public List<CarUpgrade> upgrades = new List<CarUpgrade>();

    protected override List<CarUpgrade> Items { get { return upgrades; } }

    /// <summary>
    /// Each time the car is shown as the current car, the saved upgrade is put back on.
    /// </summary>
    void OnEnable()
    {
        if (upgrades.Count > 0 && CurrentCar.gameObject == gameObject)
            ShowSaved();
    }

    protected override void ShowCurrent()
    {
        for (int i = 0; i < upgrades.Count; i++)
        {
            if (i != current)
                upgrades[i].Hide();
        }
        upgrades[current].Show();
    }
}
