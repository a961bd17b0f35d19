using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the upgrades of the car it sits on. Only the shown upgrade's meshes are active.
/// </summary>
public class CarUpgrades : MonoBehaviour, IItemsContainer
{
    public List<CarUpgrade> upgrades = new List<CarUpgrade>();

    int current;

    /// <summary>
    /// Each time the car is shown as the current car, the saved upgrade is put back on.
    /// </summary>
    void OnEnable()
    {
        if (upgrades.Count == 0 || CurrentCar.gameObject != gameObject)
            return;

        int saved = upgrades[0].Load();

        current = 0;
        for (int i = 0; i < upgrades.Count; i++)
        {
            upgrades[i].LoadPossesion();
            if (upgrades[i].id_prefs == saved)
                current = i;
        }
        ShowCurrent();
    }

    public void Next()
    {
        current = (current + 1) % upgrades.Count;
        ShowCurrent();
        upgrades[current].Save();
    }

    public void Previous()
    {
        current = (current + upgrades.Count - 1) % upgrades.Count;
        ShowCurrent();
        upgrades[current].Save();
    }

    public PlayerItem GetPlayerItem()
    {
        return upgrades[current];
    }

    void ShowCurrent()
    {
        for (int i = 0; i < upgrades.Count; i++)
        {
            if (i != current)
                upgrades[i].Hide();
        }
        upgrades[current].Show();
    }
}
