/*
 * Keeps game-wide counters and flags, most of them stored in PlayerPrefs so they survive between
 * launches. The total gameplay count is read from storage once and then cached in a static field.
 * Setting it writes the new value straight back and can unlock an achievement. The session count
 * goes up by one on its first read in each run.
 */
using UnityEngine;

public class GameSettings
{
    public static int NUMBER_OF_GAMEPLAYS_SINCE_STARTUP;

    /// <summary>
    /// -1 means the cache is not loaded yet; any stored value, including 0, replaces it on first
    /// access.
    /// </summary>
    private static int _number_of_total_gameplays = -1;

    public static int NUMBER_OF_TOTAL_GAMEPLAYS
    {
        get
        {
            if (_number_of_total_gameplays == -1)
            {
                _number_of_total_gameplays = PlayerPrefs.GetInt("nof_gameplays", 0);
            }
            return _number_of_total_gameplays;
        }
        set
        {
            if (_number_of_total_gameplays == -1)
            {
                _number_of_total_gameplays = PlayerPrefs.GetInt("nof_gameplays", 0);
            }
            _number_of_total_gameplays = value;
            PlayerPrefs.SetInt("nof_gameplays", _number_of_total_gameplays);

            // The check is strict, so 500 does not unlock it but 501 does. It runs on every write,
            // so each later increment calls Achieve again.
            if (_number_of_total_gameplays > 500)
            {
                AchievementsManager.DriftAddicted.Achieve();
            }
        }
    }

    public static int NUMBER_OF_SESSIONS
    {
        get
        {
            int sessions = PlayerPrefs.GetInt("nof_sessions", 0);
            // The flag is static, so only the first read in a process adds one and stores it. For
            // example, with 4 stored, the first read saves and returns 5, and later reads return
            // 5.
            if (!number_of_sessions_field_setuped)
            {
                sessions += 1;
                PlayerPrefs.SetInt("nof_sessions", sessions);
                number_of_sessions_field_setuped = true;
            }
            return sessions;
        }
    }

    //FACEBOOK_LIKED          - true when user gets coins for liking facebook page
    //SHOW_MOREGAMES_ON_EXIT  - show more games when user is leaving the game (not used now)

    private static bool number_of_sessions_field_setuped = false;
    private static float last_showed_more_games = 0;

    public static bool IS_PAID_USER
    {
        get
        {
            return PlayerPrefsX.GetBool("paid_user", false);
        }
        set
        {
            PlayerPrefsX.SetBool("paid_user", value);

            // The delegate is invoked only if something has subscribed, so listeners can refresh
            // bonus objects after the paid state changes.
            if (ShowBonus.UpdateBonusObjects != null)
                ShowBonus.UpdateBonusObjects();
        }
    }

    public static bool FACEBOOK_LIKED
    {
        get
        {
            return PlayerPrefsX.GetBool("fb_liked", false);
        }
        set
        {
            PlayerPrefsX.SetBool("fb_liked", value);
        }
    }


    public static bool SHOW_MOREGAMES_ON_EXIT
    {
        get { return false; }
    }

    public static bool SHOW_MOREGAMES_AFTER_GAMEPLAY
    {
        get { return false; }
    }
}
