/*
 * Slides the object into its resting local position each time it is enabled, after delay seconds,
 * starting from an offset of moveScale along its right axis.
 */
using UnityEngine;

public class EnableEffect : MonoBehaviour {
    private Vector3 positionGoal;
    private Vector3 startPosition;

    public float delay;
    public float moveScale;
    public float time;

    private void Awake()
    {
        positionGoal = transform.localPosition;
        startPosition = positionGoal + transform.right * moveScale;
    }

    private void OnEnable()
    {
        transform.localPosition = startPosition;
        time = 0 - delay;
    }

	
	// Update is called once per frame
	private void Update () {
        // time starts at -delay and Lerp clamps negative values, so the object waits at the start;
        // the slide itself lasts half a second.
        transform.localPosition = Vector3.Lerp(startPosition, positionGoal, time += Time.deltaTime * 2f);
	}
}
