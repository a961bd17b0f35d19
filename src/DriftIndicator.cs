/*
 * Turns an indicator by the current car's drift angle and tints a sign by a static point level.
 */
using UnityEngine;

public class DriftIndicator : MonoBehaviour {

	public Transform indicator;
	public Renderer pointSign;
	public Color pointColor;
	public Color neutralColor;
    public static float point = 1f;
	
    void OnEnable()
    {
        point = 0f;
    }


	void Update () {
		indicator.localRotation = Quaternion.Euler(-Vector3.up * CurrentCar.carControl.drift_x_angle);
		pointSign.material.SetColor("_TintColor", Color.Lerp(neutralColor, pointColor, point));
		// Eases point toward zero; at 60 fps each frame keeps about 92% of it.
		point = Mathf.Lerp(point, 0f, Time.deltaTime * 5f);
	}
}
