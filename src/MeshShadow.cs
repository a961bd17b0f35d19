using UnityEngine;

/// <summary>
/// Blob shadow that stays at its own height under target and turns with it about the vertical.
/// </summary>
public class MeshShadow : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target == null)
            return;

        transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
        transform.rotation = Quaternion.Euler(new Vector3(0, target.rotation.eulerAngles.y, 0));
    }
}
