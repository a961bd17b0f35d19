using UnityEngine;

/// <summary>
/// Mark left where a pedal is pressed, tinted by how hard.
/// </summary>
public class FingerPrint : MonoBehaviour
{
    public void OnTouch(Color color, Vector3 point)
    {
        transform.position = point;
        renderer.material.SetColor("_TintColor", color);
    }
}
