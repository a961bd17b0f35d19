/*
 * Toggles two groups of objects by IS_BONUS: in bonus mode the show group is active and the hide
 * group inactive, otherwise the reverse. Invoking the static UpdateBonusObjects re-runs this on
 * all enabled instances.
 */
using UnityEngine;

public class ShowBonus : MonoBehaviour
{
    public GameObject[] objects_to_show_on_bonus;
    public GameObject[] objects_to_hide_on_bonus;

    public static System.Action UpdateBonusObjects;

    /// <summary>
    /// Also registered on UpdateBonusObjects (once per instance), so invoking that re-applies
    /// visibility on every enabled instance.
    /// </summary>
    void OnEnable()
    {
        // Removing first keeps a single subscription even when OnEnable runs through the event
        // itself. A delegate invocation uses the list as it was, so editing it here does not
        // disturb the call in progress.
        UpdateBonusObjects -= OnEnable;
        UpdateBonusObjects += OnEnable;
        bool isBonus = IS_BONUS;

        foreach (GameObject obj in objects_to_show_on_bonus)
        {
            obj.SetActive(isBonus);
        }

        foreach (GameObject obj in objects_to_hide_on_bonus)
        {
            obj.SetActive(!isBonus);
        }
    }

    void OnDisable()
    {
        UpdateBonusObjects -= OnEnable;
    }

    public static bool IS_BONUS
    {
        get
        {
            // Paid users always qualify; others qualify from their fifth session on, since 5 > 4.
            return GameSettings.IS_PAID_USER || GameSettings.NUMBER_OF_SESSIONS > 4;
        }
    }
}
