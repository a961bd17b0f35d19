/*
 * Sways the object sideways up to 4 units either side of its start position, one full swing
 * roughly every 40 seconds.
 */
using UnityEngine;

public class FloatingInAir : MonoBehaviour
{
	private Vector3 startTransform;

	void Start()
	{
		startTransform = transform.position;
	}

	void Update()
	{
		transform.position = startTransform + Vector3.right * 4 * Mathf.Sin(Time.time * 0.05f * 3.14f);
	}
}
