using UnityEngine;

/// <summary>
/// Score of the running gameplay. Every award is scaled by the remote scoreScale and also added to
/// the player's total Score.score.
/// </summary>
public class GameplayScore : SingletonBehaviour<GameplayScore>
{
    /// <summary>
    /// Zeroed by GameplayManager when a gameplay starts.
    /// </summary>
    public int score;

    /// <summary>
    /// quality (0..1) is worth up to 500 points, and bonus is added as it comes.
    /// </summary>
    public void ParkingDrift(float quality, float bonus)
    {
        Add(500 * quality + bonus);
    }

    /// <summary>
    /// Each point and each bonus point is worth 100.
    /// </summary>
    public void DriftBurnerScore(int points, int bonus)
    {
        Add(100 * (points + bonus));
    }

    void Add(float points)
    {
        int scaled = (int)(points * ResourcesData.scoreScale.value);
        score += scaled;
        Score.score += scaled;
        DriftIndicator.point = 1;
    }
}
