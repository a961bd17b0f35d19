// Stands in for the outside vehicle-physics package's skidmark renderer (Skidmarks): nothing is drawn; each
// mark is kept, in a ring buffer of maxMarks, as its link to the mark before it in its chain (lastIndex, -1 for none).
using System.Collections.Generic;
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public class Mark
    {
        public int lastIndex;
    }

    const int maxMarks = 1024;
    public readonly List<Mark> marks = new List<Mark>();
    int next;

    /// <summary>Stores a mark and returns its index.</summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
    {
        Mark mark = new Mark { lastIndex = lastIndex };
        int index = next;
        if (marks.Count < maxMarks) marks.Add(mark);
        else marks[index] = mark;
        next = (index + 1) % maxMarks;
        return index;
    }
}
