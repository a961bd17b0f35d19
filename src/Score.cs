using UnityEngine;

/// <summary>
/// The player's cash and total score, kept in PlayerPrefs. Each change tells the menus to update.
/// </summary>
public static class Score
{
    public static int cash
    {
        get { return PlayerPrefs.GetInt("cash", 0); }
        set
        {
            PlayerPrefs.SetInt("cash", value);
            EventDispatcherMainMenu.UpdateCash();
        }
    }

    public static int score
    {
        get { return PlayerPrefs.GetInt("score", 0); }
        set
        {
            PlayerPrefs.SetInt("score", value);
            EventDispatcherMainMenu.UpdateScore();
        }
    }
}
