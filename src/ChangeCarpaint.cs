using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the paints of the car it sits on, putting the shown paint's material on the body.
/// </summary>
public class ChangeCarpaint : ItemsContainer<CarPaint>
{
    public List<CarPaint> paints = new List<CarPaint>();
    public Renderer body;

    protected override List<CarPaint> Items { get { return paints; } }

    /// <summary>
    /// Each time the car is shown as the current car, the saved paint is put back on.
    /// </summary>
    void OnEnable()
    {
        if (paints.Count > 0 && CurrentCar.gameObject == gameObject)
            ShowSaved();
    }

    protected override void ShowCurrent()
    {
        body.material = paints[current].material;
    }
}
