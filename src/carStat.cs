/*
 * A tunable car parameter stored as a 0..1 fraction of its min..max range and saved in PlayerPrefs
 * per car and stat type. Every assignment to relativeValue clamps it, calls the GUI handlers
 * registered for its type, writes the absolute value into the car's CarControl and saves. The
 * static UpdateStat array holds one handler chain per stat type, which GUI code adds to and
 * removes from.
 */
using UnityEngine;

public class carStat
{


    public delegate void UpdateStatHandler();

    /// <summary>
    /// Indexed by CarStatEnum as int, with eight slots.
    /// </summary>
    static public carStat.UpdateStatHandler[] UpdateStat = new carStat.UpdateStatHandler[8];
    static public void UpdateStatHandler_Add(carStat.UpdateStatHandler obj, CarStatEnum type)
    {

        UpdateStat[(int)type] += obj;

    }
    static public void UpdateStatHandler_Minus(carStat.UpdateStatHandler obj, CarStatEnum type)
    {
      
        UpdateStat[(int)type] -= obj;

    }

    CarStatEnum type;
    Car car;

    float min;  
    float max;
    float defaultAbsoluteValue;
    float step
    {
        get
        {

            // The step is a fraction of the range: Brakes on 4..20 gives 16 / 200 = 0.08, which is
            // 1.28 in absolute terms.
            return (max - min) / (max * 10);

        }
    }

    float _relativeValue;
    public float relativeValue
    {
        set
        {
            // Clamped to 0..1, so a saved or default value outside the range lands on the nearest
            // end.
            _relativeValue = Mathf.Clamp01(value);
            UpdateGuiAndCar();
            Save();
        }
        get
        {

            return _relativeValue;
        }
    }

    public float absoluteValue
    {
        get
        {
            // SteerMax on 40..90 at 0.4 gives 40 + 0.4 × 50 = 60.
            return min + relativeValue * (max - min);
        }
    }

    public float defaultRelativeValue
    {
        get
        {
            // Inverse of absoluteValue: a default of 1.9 on 1.5..2.5 gives 0.4.
            return (defaultAbsoluteValue - min) / (max - min);
        }
    }

    public string ToString(string type)
    {
        return absoluteValue.ToString(type);

    }

    public void UpdateStatEvent()
    {

        // Throws NullReferenceException when no handler is registered for this type;
        // UpdateGuiAndCar checks for that case first.
        UpdateStat[(int)type]();

    }



    public carStat(CarStatEnum type, Car car, float min, float max, float defaultValue, bool absolute = false)
    {
        this.type = type;
        this.car = car;
        this.min = min;
        this.max = max;

        if (absolute)
            defaultAbsoluteValue = defaultValue;
        else
            defaultAbsoluteValue = min + defaultValue * (max - min);

        // Load assigns relativeValue, so creating a stat already pushes it to the car's CarControl
        // and saves it.
        Load();
    }



    public void UpdateGuiAndCar()
    {


        if(UpdateStat[(int)type] != null)
            UpdateStat[(int)type]();

        UpdateCarControl();

    }



    public void Increse()
    {

        // The setter's clamp stops the value at 1 here and at 0 in Decrese.
        relativeValue += step;

        UpdateGuiAndCar();
        Save();

    }


    public void Decrese()
    {

        relativeValue -= step;
        UpdateGuiAndCar();
        Save();

    }

    public void Reset()
    {
        relativeValue = defaultRelativeValue;
    }

    


    void Load()
    {

        // The key joins the car index and the stat type's int value, for example "cs2t" followed
        // by that number for car 2.
        relativeValue = PlayerPrefs.GetFloat("cs" + car.id_prefs + "t" + (int)type, defaultRelativeValue);
        
    }

    void Save()
    {


        PlayerPrefs.SetFloat("cs" + car.id_prefs+ "t" + (int)type, relativeValue);

    }







    public void UpdateCarControl()
    {

        switch (type)
        {
            // Camber and axis width also call UpdateAxis after their value is set; the other stats
            // only assign a field.
            case CarStatEnum.NegativeComber: car.carControl.Negatyw = absoluteValue;
                car.carControl.UpdateAxis();
                break;

            case CarStatEnum.SteerMax: car.carControl.steerMax = absoluteValue;
                break;

            case CarStatEnum.RearGrip: car.carControl.rearSidewaysGrip = absoluteValue;
                break;

            case CarStatEnum.FrontGrip: car.carControl.frontSidewaysGrip = absoluteValue;
                break;

            case CarStatEnum.Brakes: car.carControl.brakeForceFactor = absoluteValue;
                break;

            case CarStatEnum.Motor: car.carControl.motorMax = absoluteValue;
                break;

            case CarStatEnum.AxisWidth: car.carControl.AxisWidth = absoluteValue;
                car.carControl.UpdateAxis();
                break;
        }

    }

}
