/*
 * Marker component that exposes its transform's world position and rotation, alongside editable
 * up, special, normal and size values.
 */
using UnityEngine;

public class SceneDummy : MonoBehaviour
{
	public float up;

	public bool special;

    public Vector3 normal = Vector3.up;

    public float size = 1f;

	public Vector3 position
	{
		get { return transform.position; }
	}
	
	public Quaternion rotation
	{
		get	{ return transform.rotation; }
	}
}
