using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps round a list of items, wrapping. Next and Previous show the new item and save it as the
/// choice (PlayerItem.Save keeps only an owned one); ShowSaved shows the saved choice again.
/// </summary>
public abstract class ItemsContainer<T> : MonoBehaviour, IItemsContainer where T : PlayerItem
{
    protected int current;

    protected abstract List<T> Items { get; }

    protected abstract void ShowCurrent();

    /// <summary>
    /// Loads each item's possession and shows the saved choice; the items share one key for it.
    /// </summary>
    protected void ShowSaved()
    {
        List<T> items = Items;
        int saved = items[0].Load();

        current = 0;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].LoadPossesion();
            if (items[i].id_prefs == saved)
                current = i;
        }
        ShowCurrent();
    }

    public void Next()
    {
        Step(1);
    }

    public void Previous()
    {
        Step(Items.Count - 1);
    }

    void Step(int by)
    {
        current = (current + by) % Items.Count;
        ShowCurrent();
        Items[current].Save();
    }

    public PlayerItem GetPlayerItem()
    {
        return Items[current];
    }
}
