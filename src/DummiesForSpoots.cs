/*
 * Keeps a set of SceneDummy points and hands them out one at a time. In the editor, Update reruns
 * Awake each frame and either bakes the sorted dummies' positions, heights and ground-aligned
 * rotations into serialized lists, or raycasts each dummy down to set its height and normal and
 * draws the chain as debug lines. Sort builds a nearest-neighbour chain, which GetDummy and
 * SetTransform walk in order; otherwise GetDummy picks at random near the last pick.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class DummiesForSpoots : MonoBehaviour
{
    public List<SceneDummy> unsortedListOfDummies;
    public List<SceneDummy> unsortedExtraDummies = new List<SceneDummy>();
    public List<SceneDummy> sortedListOfDummies;
    public List<Vector3> positions = new List<Vector3>();
    public List<float> ups = new List<float>();
    public List<Quaternion> rotations = new List<Quaternion>();

    public bool GeneratePositionList = false;
    public bool useSerializedPositionAndRotationList = false;
    public bool sort;
    public SceneDummy previous;
    public SceneDummy first;
    bool init;




    void Update()
    {
        // Runs only in the editor outside play mode; calling Awake here reapplies the stored
        // heights every frame.
        if ((!Application.isPlaying) && (Application.isEditor))
        {
            Awake();

            if (GeneratePositionList)
            {
                positions.Clear();
                ups.Clear();
                rotations.Clear();
                foreach (var item in sortedListOfDummies)
                {
                    positions.Add(item.position);
                    ups.Add(item.up);
                    // Projects the dummy's forward onto the plane of its normal, so the rotation
                    // faces along the ground with up along the normal.
                    rotations.Add(Quaternion.LookRotation(item.transform.forward - Vector3.Dot(item.transform.forward, item.normal) * item.normal, item.normal));
                }
            }
            else if (!useSerializedPositionAndRotationList)
            {
                if (first != null)
                {
                    Debug.DrawRay(first.transform.position, Vector3.up * 50);
                }
                SceneDummy sceneDummy = null;

                foreach (var item in sortedListOfDummies)
                {
                    RaycastHit hit;
                    // Rays start at the dummy's stored position and reach 1000 units down; a hit
                    // stores the ground height plus 0.2, a miss falls back to height 0 and a
                    // straight-up normal.
                    if (Physics.Raycast(item.position, Vector3.down, out hit, 1000))
                    {
                        item.up = hit.point.y + 0.2f;
                        item.normal = hit.normal;
                    }
                    else
                    {
                        item.up = 0;
                        item.normal = Vector3.up;
                    }

                    if (sceneDummy != null)
                    {
                        Debug.DrawLine(item.transform.position, sceneDummy.transform.position);
                    }

                    sceneDummy = item;

                    // Draws a vertical line from the dummy down to y = 0.
                    Debug.DrawLine(item.transform.position, item.transform.position.x * Vector3.right + item.transform.position.z * Vector3.forward);
                }
            }
        }
    }

    void Awake()
    {
        init = true;
        if (useSerializedPositionAndRotationList)
        {
            for (int i = 0; i < positions.Count; i++)
            {
                // Replaces each position's y with its stored height, so (3, 7, 4) with height 2
                // becomes (3, 2, 4).
                positions[i] += (-positions[i].y + ups[i]) * Vector3.up;
            }
        }
        else
        {
            foreach (var item in sortedListOfDummies)
            {
                item.transform.position += (-item.transform.position.y + item.up) * Vector3.up;
                item.transform.rotation = Quaternion.LookRotation(item.transform.forward - Vector3.Dot(item.transform.forward, item.normal) * item.normal, item.normal);
            }
        }
    }

    public int DummiesCount
    {
        get
        {
            // In dummy mode the larger list is reported, because Sort moves items from the
            // unsorted list into the sorted one.
            if (useSerializedPositionAndRotationList)
            {
                return positions.Count;
            }
            else
                return Mathf.Max(unsortedListOfDummies.Count, sortedListOfDummies.Count);
        }
    }

    public SceneDummy GetClosest(SceneDummy dummy)
    {
        // Linear search by distance from the given dummy's transform to each candidate's stored
        // position; the winner is removed so later calls skip it. Needs a non-empty list.
        var closest = unsortedListOfDummies[0];
        foreach (var item in unsortedListOfDummies)
        {
            if (Vector3.Distance(dummy.transform.position, item.position) < Vector3.Distance(dummy.transform.position, closest.position))
            {
                closest = item;
            }
        }

        unsortedListOfDummies.Remove(closest);
        return closest;
    }

    public void Sort()
    {
        // Starts from the first field when it is set, else from the first unsorted item; the local
        // first then tracks the tail of the chain.
        SceneDummy first = unsortedListOfDummies[0];

        if (this.first != null)
        {
            first = this.first;
        }
        sortedListOfDummies.Add(first);
        unsortedListOfDummies.Remove(first);

        while (unsortedListOfDummies.Count > 0)
        {
            // Greedy nearest-neighbour step: append the unsorted dummy closest to the tail, then
            // turn the tail toward it at its own height, so it turns only about the vertical.
            sortedListOfDummies.Add(GetClosest(first));

            SceneDummy closest = sortedListOfDummies.Last();
            first.transform.LookAt(closest.position.x * Vector3.right + closest.position.z * Vector3.forward + first.transform.position.y * Vector3.up);
            first = sortedListOfDummies.Last();
        }
        // Closes the loop by turning the last dummy toward the first.
        first = sortedListOfDummies.Last();
        SceneDummy loopStart = sortedListOfDummies.First();
        first.transform.LookAt(loopStart.position.x * Vector3.right + loopStart.position.z * Vector3.forward + first.transform.position.y * Vector3.up);
    }

    SceneDummy RandomDummy()
    {
        return unsortedListOfDummies[Random.Range(0, unsortedListOfDummies.Count)];
    }


    public void Reset()
    {
        previous = null;
        index = 0;
    }

    public void SetTransform(Transform transform, float distance = 1)
    {
        // Advances before reading, so the first call after Reset uses entry 1, and the modulo
        // wraps back to 0 after the last entry.
        index = (index + 1) % positions.Count;
        transform.position = positions[index];
        transform.rotation = rotations[index];
    }

    public SceneDummy GetDummy(float distance = 1)
    {
        SceneDummy sceneDummy;
        if (sort)
        {
            // The first call after Reset returns element 0; later calls step through the sorted
            // list and wrap around.
            if (previous == null)
            {
                previous = sortedListOfDummies[0];
                sceneDummy = previous;
                index = 0;
            }
            else
            {
                sceneDummy = sortedListOfDummies[index = (index + 1) % sortedListOfDummies.Count];
            }
        }
        else
        {
            sceneDummy = RandomDummy();
            // Rerolls while the pick lies more than 20 × distance from the previous one, widening
            // the limit by 22% per try (20, 24.4, 29.8 for distance 1), so once the limit exceeds
            // every distance any pick is accepted.
            while (previous != null && Vector3.Distance(sceneDummy.position, previous.position) > distance * 20)
            {
                distance *= 1.22f;
                sceneDummy = RandomDummy();
            }
            previous = sceneDummy;
        }
        return sceneDummy;
    }

    /// <summary>
    /// Cursor shared by GetDummy and SetTransform; Reset sets it back to 0.
    /// </summary>
    int index;
}
