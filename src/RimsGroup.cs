/*
 * A rim group stored under the "rim_group" type name and sorted among other groups by id_menu.
 */
using System;



[Serializable]
public class RimsGroup : Group<Rim>, IComparable<RimsGroup>
{

    public override string Preffname()
    {
        return ItemType_String(ItemType.RIM_GROUP);
    }
    public int CompareTo(RimsGroup other)
    {
        return base.CompareTo(other);
    }
}
