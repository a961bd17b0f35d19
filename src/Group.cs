/*
 * A purchasable item holding members, which Sort orders with their default comparer.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Group<T> : PlayerItem
{

    public List<T> objects_in_group = new List<T>();

    public void Sort()
    {
        objects_in_group.Sort();
    }
}
