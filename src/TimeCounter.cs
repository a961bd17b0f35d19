using System;
using UnityEngine;

/// <summary>
/// Shows time_span as hours:minutes:seconds in its TextMesh. A span that has run out shows as zero.
/// </summary>
public class TimeCounter : MonoBehaviour
{
    public TimeSpan time_span;

    public void OnUpdate()
    {
        TimeSpan span = time_span < TimeSpan.Zero ? TimeSpan.Zero : time_span;
        GetComponentInChildren<TextMesh>().text = string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }
}
