using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps through the paints of the car it sits on, putting the shown paint's material on the body.
/// </summary>
public class ChangeCarpaint : MonoBehaviour, IItemsContainer
{
    public List<CarPaint> paints = new List<CarPaint>();
    public Renderer body;

    int current;

    /// <summary>
    /// Each time the car is shown as the current car, the saved paint is put back on.
    /// </summary>
    void OnEnable()
    {
        if (paints.Count == 0 || CurrentCar.gameObject != gameObject)
            return;

        int saved = paints[0].Load();

        current = 0;
        for (int i = 0; i < paints.Count; i++)
        {
            paints[i].LoadPossesion();
            if (paints[i].id_prefs == saved)
                current = i;
        }
        Apply();
    }

    public void Next()
    {
        current = (current + 1) % paints.Count;
        Apply();
        paints[current].Save();
    }

    public void Previous()
    {
        current = (current + paints.Count - 1) % paints.Count;
        Apply();
        paints[current].Save();
    }

    public PlayerItem GetPlayerItem()
    {
        return paints[current];
    }

    void Apply()
    {
        body.material = paints[current].material;
    }
}
