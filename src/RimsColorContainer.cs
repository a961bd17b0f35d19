using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the rim materials, putting the shown one on every rim.
/// </summary>
public class RimsColorContainer : ItemsContainer<RimMaterial>
{
    public List<RimMaterial> materials = new List<RimMaterial>();

    protected override List<RimMaterial> Items { get { return materials; } }

    /// <summary>
    /// Shows the saved colour of the current car.
    /// </summary>
    public void Load()
    {
        if (materials.Count > 0)
            ShowSaved();
    }

    protected override void ShowCurrent()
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
