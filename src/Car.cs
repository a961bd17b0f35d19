/*
 * A purchasable car with tunable stats that are built lazily for each car index. CarStat, hp and
 * Setup each run InicializeStats first. That method runs once per instance: it fills the
 * dictionary with each stat's range and default for the car's id_prefs and sets a horsepower
 * multiplier. Each carStat loads its saved value when created. Buying grants a truck or a new-car
 * achievement, depending on isBig. ResetStats returns every stat to its default and refreshes the
 * stat bar when a handler is attached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Car : PlayerItem, IComparable<Car>
{

    public CarParametrs car;

    public bool isBig;

    
    public CarControl carControl
    {
        get
        {

            // Fetched on every access rather than cached.
            return car.GetComponent<CarControl>();
        }
    }

    public override void OnPurchase()
    {

        if (isBig) AchievementsManager.Truck.Achieve(false);
        else
        AchievementsManager.NewCar.Achieve(false);
    }

    public override string Preffname()
    {
        return ItemType_String(ItemType.CAR);
    }

    public override int Get_id_group()
    {

        // Cars are not grouped, so the group part of their pref keys is -1.
        return -1;
    }

    public int CompareTo(Car other)
    {
        return base.CompareTo(other);
    }

    private Car()
    {

    }


    /// <summary>
    /// Keyed by the CarStatEnum value cast to int; replaced by a fresh dictionary on first
    /// initialization.
    /// </summary>
    Dictionary<int, carStat> carStats = new Dictionary<int, carStat>();

    public carStat CarStat(CarStatEnum type)
    {

        // For an id_prefs outside 0..7 no stats are added, and this lookup throws
        // KeyNotFoundException.
        InicializeStats();
        return carStats[(int)type];
    }

    public void ResetStats()
    {

        // Stats are not initialized here, so before the first CarStat or Setup call this loops
        // over an empty dictionary. Each Reset assigns relativeValue, which pushes the value to
        // the car and saves it.
        foreach (int i in carStats.Keys)
        {
            carStats[i].Reset();
        }
        if(Bar_CarStats.UpdateBar != null)
        Bar_CarStats.UpdateBar();

    }
    void InitCarStat(CarStatEnum type, float min, float max, float defaultValue, bool absolute = false)
    {

        // The first registration of a type wins; a repeated call for that type is ignored.
        if (!carStats.ContainsKey((int)type))
            carStats.Add((int)type, new carStat(type, this, min, max, defaultValue, absolute));

    }

    /// <summary>
    /// CarStat runs before hp_mul is read, so the multiplier is already set. Car 0 at its default
    /// Motor of 1.1 gives 1.1 × 0.8 × 520 / 2 = 228.8.
    /// </summary>
    public float hp {  get { return CarStat(CarStatEnum.Motor).absoluteValue * hp_mul * 520f / 2f; } }

    float hp_mul = 1f;

    public bool Inicialized;
    void InicializeStats()
    {

        // Later calls return here without touching any stats.
        if (!Inicialized)
        {
            carStats = new Dictionary<int, carStat>();
        }
        else
            return;

        // Each block sets the multiplier and registers the stats for one car index. Defaults not
        // marked absolute are fractions of the range: car 0's FrontGrip default of 0.15 on 0.4..2
        // becomes 0.4 + 0.15 × 1.6 = 0.64. Motor passes an absolute default, so car 0 starts at
        // 1.1.
        if (id_prefs == 0)
        {
            hp_mul = 0.8f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.15f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.12f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.14f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.17f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.23f, false);
            InitCarStat(CarStatEnum.Motor, 1.1f, 2.5f, 1.1f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }

        if (id_prefs == 1)
        {
            hp_mul = 0.8f;
            

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.2337f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1645f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.2426f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.1064f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.3f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);

        }

        if (id_prefs == 2)
        {
            hp_mul = 0.95f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);

        }

        if (id_prefs == 3)
        {
            hp_mul = 1.5f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            // Car 3 has the widest Motor range and the largest multiplier, so its default hp is
            // 2.5 × 1.5 × 260 = 975.
            InitCarStat(CarStatEnum.Motor, 1.5f, 3.5f, 2.5f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }

        if (id_prefs == 4)
        {
            hp_mul = 1f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }

        if (id_prefs == 5)
        {
            hp_mul = 0.9f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2.1f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }
        if (id_prefs == 6)
        {
            hp_mul = 0.92f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }
        if (id_prefs == 7)
        {
            hp_mul = 0.9f;

            InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f, false);
            InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f, false);
            InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f, false);
            InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f, false);
            InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f, false);
            InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2.1f, true);
            InitCarStat(CarStatEnum.AxisWidth, 0, 1, 0f, false);
        }

        // Set after all the branches, so an unknown id_prefs also ends initialization, leaving an
        // empty dictionary that is never refilled.
        Inicialized = true;
    }


   
    public void Setup()
    {

       // Stats exist before the camera manager and CarMain set up the car. The final restart goes
       // through CurrentCar's control.
       InicializeStats();

        CameraManager.instance.SetupCar();
        SingletonBehaviour<CarMain>.Instance.SelectCar();

        CurrentCar.carControl.Restart();
    }
}
