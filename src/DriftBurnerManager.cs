using UnityEngine;

/// <summary>
/// Scores the spoots collected in drift-burner levels, with a bonus that grows as in the tutorial.
/// </summary>
public class DriftBurnerManager : SingletonBehaviour<DriftBurnerManager>, ICollectorManager
{
    float bonus;

    void Update()
    {
        // Each gameplay starts with no bonus.
        if (!SingletonBehaviour<GameplayManager>.Instance.gameplayOn)
            bonus = 0;
    }

    public void Collect(Spoot spootToColect)
    {
        // The bonus grows by 0.1 per pickup and adds only in whole points.
        bonus += 0.1f;
        SingletonBehaviour<GameplayScore>.Instance.DriftBurnerScore(1, (int)bonus);
    }
}
