using UnityEngine;
using System;

/// <summary>
/// One track of a season. Levels sort by id, and the id also keys the level's best score.
/// </summary>
public class Level : MonoBehaviour, IComparable<Level>
{
    public int id;
    public Season season;
    public LevelType type;
    public DummiesForSpoots dummies;
    public Transform startPoint;

    public int CompareTo(Level other)
    {
        return id.CompareTo(other.id);
    }
}
