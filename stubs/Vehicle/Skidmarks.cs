// Stands in for the outside vehicle-physics package's skidmark renderer (Skidmarks): the marks are kept
// (not drawn) in a ring buffer of maxMarks; each links to the mark before it in its chain (lastIndex, -1 for none).
using System.Collections.Generic;
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public class Mark
    {
        public Vector3 pos;
        public Vector3 normal;
        public float intensity;
        public float width;
        public int lastIndex;
    }

    public int maxMarks = 1024;
    public List<Mark> marks = new List<Mark>();
    int next;

    /// <summary>Stores a mark (intensity clamped to 0..1) and returns its index.</summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
    {
        Mark mark = new Mark { pos = pos, normal = normal, intensity = Mathf.Clamp01(intensity), width = width, lastIndex = lastIndex };
        int index = next;
        if (marks.Count < maxMarks) marks.Add(mark);
        else marks[index] = mark;
        next = (index + 1) % maxMarks;
        return index;
    }
}
