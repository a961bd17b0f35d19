/*
 * Base for purchasable items, keeping ownership and selection in PlayerPrefs. Subclasses supply a
 * type name through Preffname and a group id, and these build two keys. The selection key holds
 * the chosen id_prefs per group and, with setOnCar, is kept per current car. The possession key
 * holds 0 or 1 per item. Buy charges the sale or full price from Score.cash, records ownership,
 * saves the selection, then calls OnPurchase.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PlayerItem : IComparable<PlayerItem>, IBuyable, ISaveLoad
{

    public int price = 1000;
    public int id_prefs_default;
    public int id_menu;
    public int id_prefs;

    public bool is_on_sale = false;
    public bool is_promoted_to_be_on_sale = false;

    public DateTime end_promotion_time;

    /// <summary>
    /// Integer division: a price of 999 goes on sale for 499.
    /// </summary>
    public int price_on_sale { get { return price / 2; } }
    public int id_group { get { return Get_id_group(); } }

    public virtual int Get_id_group()
    {
        return -1;
    }

 

    public virtual void OnPurchase()
    {

    }

    static Dictionary<ItemType, string> item_typeToString_dictionary = new Dictionary<ItemType, string>()
    {

        {ItemType.CARPAINT,"carpaint"},
        {ItemType.RIMS,"rims"},
        {ItemType.RIM_MATERIAL,"rims_material"},
        {ItemType.CAR_UPGRADE,"car_upgrade"},
        {ItemType.CAR,"car"},
        {ItemType.RIM_GROUP,"rim_group"}
    };



    public static String ItemType_String(ItemType type)
    {
        return item_typeToString_dictionary[type];
    }

    [HideInInspector]
    public virtual string Preffname()
    {
        return string.Empty;
    }

    /// <summary>
    /// With setOnCar, each car keeps its own selection (car 2 gives "soc_2"); otherwise all cars
    /// share "soc_-1".
    /// </summary>
    public string prefixSetOnCar { get { return "soc_" + (setOnCar ? CurrentCar.car.id_prefs : -1).ToString(); } }

    public bool setOnCar = true;


    /// <summary>
    /// A rim in group 3 on car 2 is saved under "soc_2rims_3".
    /// </summary>
    public string playerPreffsString { get { return prefixSetOnCar + Preffname() + "_" + id_group; } }

    /// <summary>
    /// Item 4 of a car paint for car group 1 gives "pos_carpaint_1_4".
    /// </summary>
    public string playerPreffsStringPossesion { get { return "pos_" + Preffname() + "_" + id_group + "_" + id_prefs; } }

    public bool possesion = false;

    public bool Buy()
    {
        var val_to_check = is_on_sale ? price_on_sale : price;

        // Too little cash returns false with nothing changed.
        if (val_to_check > Score.cash)
            return false;

        Score.cash -= val_to_check;

        SetOwn(true);

        Save();

        OnPurchase();

        return true;
    }

    public void SetOwn(bool value)
    {
        PlayerPrefs.SetInt(playerPreffsStringPossesion, value == true ? 1 : 0);
        possesion = true;

    }

    public bool default_item = false;

    public void LoadPossesion()
    {
        // Default items count as owned without reading the key.
        possesion = default_item ? true : (PlayerPrefs.GetInt(playerPreffsStringPossesion, 0) == 1 ? true : false);
    }


    public void Save()
    {
        if (possesion || default_item)
        {
            // Only owned or default items are recorded as their group's selection.
            PlayerPrefs.SetInt(this.playerPreffsString, this.id_prefs);
        }
    }

    public int Load()
    {
        // Falls back to id_prefs_default when nothing is saved under this key.
        return PlayerPrefs.GetInt(playerPreffsString, id_prefs_default);
    }

    public virtual int CompareTo(PlayerItem other)
    {

        // Null sorts first; otherwise items are ordered by id_menu.
        if (other == null)
        {
            return 1;
        }

        return id_menu.CompareTo(other.id_menu);

    }
}
