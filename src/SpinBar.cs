/*
 * Each frame, stretches the object along x to 30 times DriftOutput's current spin point.
 */
using UnityEngine;

public class SpinBar : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
		transform.localScale = new Vector3(DriftOutput.currentSpinPoint * 30, 1, 1);
	}
}
