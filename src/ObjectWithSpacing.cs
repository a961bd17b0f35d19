using UnityEngine;

/// <summary>
/// Space a DropDownList leaves above and below this object.
/// </summary>
public class ObjectWithSpacing : MonoBehaviour
{
    public float up;
    public float down;
}
