using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car carousel. Only the shown car is active; it is the current car.
/// </summary>
public class CarsContainer : SingletonBehaviour<CarsContainer>, IItemsContainer
{
    public List<Car> cars = new List<Car>();

    int current;

    void Start()
    {
        Load();
    }

    /// <summary>
    /// Shows the saved car again, which also drops any car or customisation only previewed.
    /// </summary>
    public void Load()
    {
        foreach (Car c in cars)
        {
            c.car.id_prefsCopy = c.id_prefs;
            c.LoadPossesion();
        }

        // Every car shares one key for the chosen car.
        int saved = cars[0].Load();

        int index = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].id_prefs == saved)
                index = i;
        }
        Show(index);

        // The rims and their colour are not on the car, so they are put back here too.
        SingletonBehaviour<RimsContainer>.Instance.Load();
        SingletonBehaviour<RimsColorContainer>.Instance.Load();
    }

    public void Next()
    {
        Show((current + 1) % cars.Count);
        cars[current].Save();
    }

    public void Previous()
    {
        Show((current + cars.Count - 1) % cars.Count);
        cars[current].Save();
    }

    public PlayerItem GetPlayerItem()
    {
        return cars[current];
    }

    /// <summary>
    /// The current car is set before it is enabled, so its paint and upgrades load for it. All cars
    /// are disabled first, so a car shown again is enabled anew.
    /// </summary>
    void Show(int index)
    {
        current = index;

        foreach (Car c in cars)
        {
            c.car.gameObject.SetActive(false);
        }

        CurrentCar.Set(cars[current]);
        cars[current].car.gameObject.SetActive(true);

        cars[current].Setup();
    }
}
