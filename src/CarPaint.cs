using System;
using UnityEngine;

[Serializable]
public class CarPaint : PlayerItem, IComparable<CarPaint>
{
    /// <summary>
    /// Stores materials that can be used as a car paint
    /// </summary>

    public Material material;

    public CarParametrs car;

    public override string Preffname()
    {
        return ItemType_String(ItemType.CARPAINT);
    }

    /// <summary>
    /// Paints are grouped per car, so each car remembers its own paint.
    /// </summary>
    public override int Get_id_group()
    {

        return car.id_prefsCopy;
    }

    public int CompareTo(CarPaint other)
    {
        return base.CompareTo(other);
    }
}
