/*
 * A purchasable rim whose pref keys use the "rims" type name and its group's id_prefs, or -1 when
 * it has no group; rims sort by id_menu.
 */
using System;
using UnityEngine;

[Serializable]
public class Rim : PlayerItem, IComparable<Rim>
{
    /// <summary>
    /// Stores rim that can be used.
    /// </summary>

   

    public GameObject rim;


    public Group<Rim> rimGroup;

    public override int Get_id_group()
    {
        if (rimGroup != null)
        {
            return rimGroup.id_prefs;
        }
        return base.Get_id_group();
    }


    public override string Preffname()
    {

        return ItemType_String(ItemType.RIMS);

    }

    public int CompareTo(Rim other)
    {
        return base.CompareTo(other);
    }
}
