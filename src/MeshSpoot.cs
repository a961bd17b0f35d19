using UnityEngine;

/// <summary>
/// A ring whose fill follows time, from 1 (full) down to 0 (closed). The fill is the x texture scale
/// of its material. With selfControl it runs its own time, closing once a second and starting
/// over; powTime eases the fill as time squared. Once achieved it opens out instead.
/// </summary>
public class MeshSpoot : MonoBehaviour
{
    public bool selfControl = true;
    public bool powTime = true;
    public bool achieved;
    public float time = 1;

    void Update()
    {
        if (achieved)
        {
            time += Time.deltaTime;
        }
        else if (selfControl)
        {
            time -= Time.deltaTime;
            if (time < 0)
                time += 1;
        }

        float fill = powTime ? time * time : time;
        renderer.material.SetTextureScale("_MainTex", new Vector2(fill, 1));
    }
}
