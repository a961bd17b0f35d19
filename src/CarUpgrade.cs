/*
 * An upgrade item tied to one car, whose pref keys are grouped under that car's id_prefsCopy. Show
 * enables every mesh and lifts the first mesh's parent by height. Hide only disables the meshes
 * and leaves the parent where it is.
 */
using System;
using UnityEngine;

[Serializable]
public class CarUpgrade : PlayerItem, IComparable<CarUpgrade>
{
   
    public GameObject[] meshes;

    public float height;

    public CarParametrs car;

    public override string Preffname()
    {
        return ItemType_String(ItemType.CAR_UPGRADE);
    }

    public override int Get_id_group()
    {

        return car.id_prefsCopy;
    }

    public void Show()
    {
        foreach (GameObject o in meshes)
        {
            o.SetActive(true);
        }

        // Requires at least one mesh; the first mesh's parent is the transform that gets moved.
        meshes[0].gameObject.transform.parent.transform.localPosition = Vector3.up * height;
    }
    public void Hide()
    {
        foreach (GameObject o in meshes)
        {
            o.SetActive(false);
        }
    }

    public int CompareTo(CarUpgrade other)
    {
        return base.CompareTo(other);
    }
}
