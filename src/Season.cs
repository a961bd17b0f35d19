/*
 * Models one season of levels and decides when it becomes playable. Availability is read through
 * Availabe, which also performs the unlock. Once the tutorial has ended and the previous season's
 * summed top scores reach PointsToUnlock, it stores a flag in PlayerPrefsX under "season" plus id
 * and raises a one-shot qualification notice. Seasons are looked up by id in
 * LevelsManager.Instance.seasons, so id must match the season's index there. Load fills the level
 * list from child objects once, and a stored fee flag halves both score thresholds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Stuff;

[ExecuteInEditMode]
public class Season : MonoBehaviour, IComparable<Season>
{
    /// <summary>
    /// Score the previous season must total before this one opens. PointsToUnlock halves it under
    /// the fee flag and ignores it for ids 0 and 1.
    /// </summary>
    public int PointsToUnlockFromPreviousSeason = 1000;
    public int id;
    public bool tutorial = false;
    public Transform[] EasterEggAnchor0;
    public string season_name;
    /// <summary>
    /// Backing flag for NewQualification, written by Availabe, Unlock and
    /// ConsumeNotification_Qualification.
    /// </summary>
    bool _NewQualification = false;
    public GameObject enviro;

    public PluginsConfiguration.Leaderboards leaderboard;

    [SerializeField]
    public List<Level> levels = new List<Level>();

    public bool setuped = false;


    void Update()
    {

    }

    public bool IsLast
    {
        get
        {
            return (id == LevelsManager.Instance.seasons.Count - 1);
        }
    }

    /// <summary>
    /// Availabe runs first and rewrites the flag, so this returns true only on the read where the
    /// unlock happens. The next read finds the stored flag and returns false.
    /// </summary>
    public bool NewQualification
    {
        get
        {
            if (Availabe)
                return _NewQualification;

            return false;
        }
    }

    public void ConsumeNotification_Qualification()
    {
        _NewQualification = false;
    }

    [HideInInspector]
    public Season PreviousSeason
    {
        get
        {
            // Seasons are indexed by id, so season id-1 is the one before; id 0 yields null.
            if (id == 0)
                return null;

            return LevelsManager.Instance.seasons[id - 1];
        }
    }

    public bool AvailableFreeRide
    {
        get
        {
            // The comparison is strict: with a threshold of 1500, a score of exactly 1500 does not
            // open free ride.
            return GameManager.Instance.allSeasonsUnlocked || Score_Needed_To_Unlock_FreeRide < Score.score;
        }
    }

    /// <summary>
    /// Persisted switch shared by all seasons. When set, both PointsToUnlock and
    /// Score_Needed_To_Unlock_FreeRide are halved.
    /// </summary>
    public static bool ExtraFeeForUnlock
    {
        set
        {
            PlayerPrefsX.SetBool("feeforunlock", value);
        }
        get
        {
            return PlayerPrefsX.GetBool("feeforunlock");
        }
    }

    public int Score_Needed_To_Unlock_FreeRide
    {
        get
        {
            int p = ExtraFeeForUnlock ? 2 : 1;
            // Integer maths: id 2 gives 3 * 1500 = 4500, or 2250 with the fee flag; id 0 with the
            // fee flag gives 750.
            return (id + 1) * 1500 / p;
        }
    }

    /// <summary>
    /// Unlock this instance.
    /// </summary>
    public void Unlock()
    {
        if (IsLast)
            return;

        // Writes the same stored flag that Availabe checks, so later reads return true without
        // re-checking scores.
        PlayerPrefsX.SetBool("season" + id, true);
        if (id == 2)
            AchievementsManager.Unlock2ndSeason.Achieve();

        _NewQualification = false;

        // The static callback is null when nobody has subscribed, hence the check.
        if (LevelsManager.OnSeasonUnlockedForPaid != null)
        {
            LevelsManager.OnSeasonUnlockedForPaid();
            Debug.LogWarning("ODSFDSFDSFDSF");
        }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="Season"/> is availabe.
    /// </summary>
    /// <value><c>true</c> if availabe; otherwise, <c>false</c>.</value>
    public bool Availabe
    {
        get
        {
            // Checks run in order (last season, tutorial, global unlock, stored flag), and the
            // first match decides.
            if (IsLast)
                return false;

            if (tutorial)
                return true;

            if (GameManager.Instance.allSeasonsUnlocked)
                return true;

            if (PlayerPrefsX.GetBool("season" + id) == false)
            {
                // Example: with PointsToUnlockFromPreviousSeason 1000 and the fee flag set, a
                // previous total of 500 or more qualifies. The result is stored, so later reads
                // skip this branch.
                if (GameplayManager.TutorialEnded && PointsToUnlock <= PreviousSeason.TotalScore)
                {
                    PlayerPrefsX.SetBool("season" + id, true);
                    LevelsManager.Instance.Update_LastSeasonUnlockedField();
                    _NewQualification = true;
                    // Same achievement as in Unlock, since a season can open either way.
                    if (id == 2)
                        AchievementsManager.Unlock2ndSeason.Achieve();
                    return true;
                }

                _NewQualification = false;

                return false;
            }

            _NewQualification = false;

            return true;
        }
        private set
        {

        }
    }

    /// <summary>
    /// Gets the total score.
    /// </summary>
    /// <value>The total score.</value>
    public int TotalScore
    {
        get
        {
            // Sums LeaderBoards top scores over levels; an empty list gives 0.
            int total = 0;

            foreach (Level l in levels)
            {
                total += LeaderBoards.Instance.TopScoreForLevel(l);
            }
            return total;
        }
    }

    /// <summary>
    /// Gets the points to unlock.
    /// </summary>
    /// <value>The points to unlock.</value>
    [HideInInspector]
    public int PointsToUnlock
    {
        get
        {
            // The first two seasons need no points.
            if (id == 0 || id == 1)
                return 0;

            int p = ExtraFeeForUnlock ? 2 : 1;

            return PointsToUnlockFromPreviousSeason / p;
        }
    }

    /// <summary>
    /// Load this instance.
    /// </summary>
    public void Load()
    {
        // Runs once because setuped blocks later calls, so children added afterwards are not
        // picked up.
        if (setuped == false)
        {
            Debug.Log("SEASON LOAD");

            levels = HierarchyUtilities.GetListOfComponentsInChildren<Level>(gameObject);
            // Sorted with Level's default comparer, so list order follows the levels' own
            // ordering.
            levels.Sort();

            // The back-reference lets each level reach its season.
            levels.ForEach((i) => { i.season = this; });

            setuped = true; 
        }

        
    }

    /// <summary>
    /// Compares to.
    /// </summary>
    /// <returns>The to.</returns>
    /// <param name="other">Other.</param>
    public int CompareTo(Season other)
    {
        // Ordering by id keeps a sorted list consistent with the id-based lookups above.
        return id.CompareTo(other.id);
    }
}
