using UnityEngine;

public class RotateAroundPivot : MonoBehaviour
{
	public float offset;
	public float speed = 1;
	public float range = 45;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Spins without limit at speed/10 degrees per second. range is not read.
		transform.localRotation = Quaternion.Euler(new Vector3(0, offset + speed * Time.time / 10, 0));
	}
}
