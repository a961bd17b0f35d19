/*
 * Shows pumpkin objects only when the halloween flag is set. The menu pumpkin appears in the menu,
 * and the gameplay pumpkin appears at a randomly chosen anchor when the current season has any.
 * Start shows both according to the flag, and SetupForMenu and SetupForLevel then switch between
 * them.
 */
using UnityEngine;

public class EasterManager : SingletonBehaviour<EasterManager>
{
    public GameObject pumpkinInMenu;
    public GameObject pumpkinInGameplay;

    private bool EasterOn = false;

    void Start()
    {
        pumpkinInMenu.SetActive(ResourcesData.halloween.value);
        pumpkinInGameplay.SetActive(ResourcesData.halloween.value);
    }

    public void SetupForMenu()
    {
        pumpkinInMenu.SetActive(ResourcesData.halloween.value);
        pumpkinInGameplay.SetActive(false);
    }

    public void SetupForLevel()
    {
        pumpkinInMenu.SetActive(false);
        if (!ResourcesData.halloween.value)
        {
            pumpkinInGameplay.SetActive(false);
            return;
        }
        if (LevelsManager.CurrentSeason.EasterEggAnchor0 != null && LevelsManager.CurrentSeason.EasterEggAnchor0.Length > 0)
        {
            // Random.Range with int bounds excludes the upper value, so every index it returns is
            // valid.
            Transform randomPlace = LevelsManager.CurrentSeason.EasterEggAnchor0[UnityEngine.Random.Range(0, LevelsManager.CurrentSeason.EasterEggAnchor0.Length)];
            pumpkinInGameplay.SetActive(true);
            pumpkinInGameplay.transform.position = randomPlace.position;
        }
        else
        {
            pumpkinInGameplay.SetActive(false);
        }
    }
}
