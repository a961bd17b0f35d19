/*
 * A rim material item stored under the "rims_material" type name with group id -1, sorted by
 * id_menu.
 */
using System;
using UnityEngine;




[Serializable]
public class RimMaterial : PlayerItem, IComparable<RimMaterial>
{

    public Material material;

    public override string Preffname()
    {
        return ItemType_String(ItemType.RIM_MATERIAL);
    }

    public int CompareTo(RimMaterial other)
    {
        return base.CompareTo(other);
    }
}
