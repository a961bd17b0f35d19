using UnityEngine;

/// <summary>
/// Best score of each level, saved in PlayerPrefs under the level's id.
/// </summary>
public class LeaderBoards : SingletonBehaviour<LeaderBoards>
{
    public int TopScoreForLevel(Level level)
    {
        return PlayerPrefs.GetInt("top_score" + level.id, 0);
    }

    /// <summary>
    /// Keeps score only when it beats the level's best.
    /// </summary>
    public void SubmitScore(Level level, int score)
    {
        if (score > TopScoreForLevel(level))
            PlayerPrefs.SetInt("top_score" + level.id, score);
    }
}
