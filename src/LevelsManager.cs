using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the seasons in id order, the tutorial level and the level being played.
/// </summary>
public class LevelsManager : SingletonBehaviour<LevelsManager>
{
    public List<Season> seasons = new List<Season>();
    public Level tutorial;

    /// <summary>
    /// Index of the first season that is not available and can still be unlocked; -1 when none.
    /// The last season is skipped, since it is never unlocked.
    /// </summary>
    public int lastLocked = -1;

    public static Season CurrentSeason;
    public static Level CurrentLevel;

    public static Action OnSeasonUnlockedForPaid;

    void Awake()
    {
        seasons.ForEach((s) => { s.Load(); });
        seasons.Sort();

        // Until a level is chosen, the first level of the first season is played.
        CurrentSeason = seasons[0];
        CurrentLevel = CurrentSeason.levels[0];

        // A season bought for cash moves lastLocked on to the next one.
        OnSeasonUnlockedForPaid += Update_LastSeasonUnlockedField;
    }

    void Start()
    {
        Update_LastSeasonUnlockedField();
    }

    public void Update_LastSeasonUnlockedField()
    {
        lastLocked = -1;
        for (int i = 0; i < seasons.Count - 1; i++)
        {
            if (!seasons[i].Availabe)
            {
                lastLocked = i;
                return;
            }
        }
    }
}
