using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the rim materials, putting the shown one on every rim.
/// </summary>
public class RimsColorContainer : SingletonBehaviour<RimsColorContainer>, IItemsContainer
{
    public List<RimMaterial> materials = new List<RimMaterial>();

    int current;

    /// <summary>
    /// The rim colour is kept per car, so it is loaded again whenever the current car changes.
    /// </summary>
    Car loadedFor;

    void Update()
    {
        if (CurrentCar.car != loadedFor)
        {
            Load();
        }
    }

    public void Load()
    {
        loadedFor = CurrentCar.car;
        if (materials.Count == 0)
            return;

        int saved = materials[0].Load();

        current = 0;
        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].LoadPossesion();
            if (materials[i].id_prefs == saved)
                current = i;
        }
        Apply();
    }

    public void Next()
    {
        current = (current + 1) % materials.Count;
        Apply();
        materials[current].Save();
    }

    public void Previous()
    {
        current = (current + materials.Count - 1) % materials.Count;
        Apply();
        materials[current].Save();
    }

    public PlayerItem GetPlayerItem()
    {
        return materials[current];
    }

    void Apply()
    {
        foreach (RimsGroup g in SingletonBehaviour<RimsContainer>.Instance.groups)
        {
            foreach (Rim r in g.objects_in_group)
            {
                r.rim.renderer.material = materials[current].material;
            }
        }
    }
}
