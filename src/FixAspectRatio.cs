/*
 * Widens the camera's field of view on screens narrower than 16:9. During play, when
 * change_on_time_sift is set, it also eases the view wider while time shift is on.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixAspectRatio : MonoBehaviour 
{
	public bool change_on_time_sift;
	public float fov;
	public Camera camera;

	public float startFov = 50;

	void Awake()
	{
		camera = GetComponent<Camera>();
		FixFov();
	}

	void FixFov()
	{
		// At 16:9 the factor is 1, so the result is startFov. At 4:3 (aspect 1.333) the factor is
		// 0.5 + 0.5/0.75 ≈ 1.167, so 50 becomes about 58.3.
		float newFov = startFov * (0.5f + 0.5f / (Camera.main.aspect / (1920f / 1080f)));
		camera.fieldOfView = newFov;
		fov = newFov;
	}

	void Update()
	{
		if(!Application.isPlaying) return;
		if (change_on_time_sift)
		{
			if (TimeControler.timeShiftOn)		camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, fov * 1.32f, Time.deltaTime);
			else camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, fov, Time.deltaTime * 15);

            if(!GameplayManager.Instance.gameplayOn) camera.fieldOfView = fov;
		}
	}
}
