using UnityEngine;

[ExecuteInEditMode]
public class Snap : MonoBehaviour
{
    public Transform snap0;
    public Transform snap1;

    /// <summary>
    /// Vertical gap between the two snap points in local y; positive when snap1 sits above.
    /// </summary>
    public float distance { get { return snap1.transform.localPosition.y - snap0.transform.localPosition.y; } }

	// Update is called once per frame
	void Update () 
    {
	}
}
