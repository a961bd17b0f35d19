using UnityEngine;

public class GameManager : SingletonBehaviour<GameManager>
{
    /// <summary>
    /// When set, every season but the last is available.
    /// </summary>
    public bool allSeasonsUnlocked = false;

    void Start()
    {
        // The sale waits in SpecialOffersManager until the remote resources are ready.
        SingletonBehaviour<SpecialOffersManager>.Instance.InitSetupCarsForSale();
    }
}
