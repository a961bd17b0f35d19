using System;
using UnityEngine;

/// <summary>
/// Car stats bars. UpdateBar is raised when the stats of a car change all at once.
/// </summary>
public class Bar_CarStats : MonoBehaviour
{
    public static Action UpdateBar;
}
