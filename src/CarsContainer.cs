using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The car carousel. Only the shown car is active; it is the current car.
/// </summary>
public class CarsContainer : ItemsContainer<Car>
{
    public List<Car> cars = new List<Car>();

    protected override List<Car> Items { get { return cars; } }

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
        }

        ShowSaved();
    }

    /// <summary>
    /// The current car is set before it is enabled, so its paint and upgrades load for it. All cars
    /// are disabled first, so a car shown again is enabled anew. The rims and their colour are not
    /// on the car, so they are loaded for it here.
    /// </summary>
    protected override void ShowCurrent()
    {
        foreach (Car c in cars)
        {
            c.car.gameObject.SetActive(false);
        }

        CurrentCar.Set(cars[current]);
        cars[current].car.gameObject.SetActive(true);

        cars[current].Setup();

        SingletonBehaviour<RimsContainer>.Instance.Load();
        SingletonBehaviour<RimsColorContainer>.Instance.Load();
    }
}
