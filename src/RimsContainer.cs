using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rims grouped by size. Next and Previous step through the rims of the shown size, NextSize and
/// PreviousSize step through the sizes. Only the shown rim's object is active.
/// </summary>
public class RimsContainer : ItemsContainer<Rim>
{
    public List<RimsGroup> groups = new List<RimsGroup>();

    int currentGroup;

    /// <summary>The rims of the shown size.</summary>
    protected override List<Rim> Items { get { return groups[currentGroup].objects_in_group; } }

    /// <summary>
    /// Saved flag, bought with the bigger packs. It makes every rim owned.
    /// </summary>
    public static bool AllRims
    {
        get { return PlayerPrefsX.GetBool("all_rims", false); }
        set { PlayerPrefsX.SetBool("all_rims", value); }
    }

    /// <summary>
    /// Shows the saved size and, in it, the saved rim of the current car.
    /// </summary>
    public void Load()
    {
        if (groups.Count == 0)
            return;

        groups.Sort();
        foreach (RimsGroup g in groups)
        {
            g.Sort();
            g.LoadPossesion();
            foreach (Rim r in g.objects_in_group)
            {
                r.rimGroup = g;
            }
        }

        int saved = groups[0].Load();

        currentGroup = 0;
        for (int i = 0; i < groups.Count; i++)
        {
            if (groups[i].id_prefs == saved)
                currentGroup = i;
        }
        ShowSaved();
    }

    public void NextSize()
    {
        currentGroup = (currentGroup + 1) % groups.Count;
        groups[currentGroup].Save();
        ShowSaved();
    }

    public void PreviousSize()
    {
        currentGroup = (currentGroup + groups.Count - 1) % groups.Count;
        groups[currentGroup].Save();
        ShowSaved();
    }

    protected override void ShowCurrent()
    {
        bool all = AllRims;
        for (int g = 0; g < groups.Count; g++)
        {
            List<Rim> rims = groups[g].objects_in_group;
            for (int i = 0; i < rims.Count; i++)
            {
                rims[i].LoadPossesion();
                if (all)
                    rims[i].possesion = true;

                rims[i].rim.SetActive(g == currentGroup && i == current);
            }
        }
    }
}
