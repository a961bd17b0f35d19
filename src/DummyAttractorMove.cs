/*
 * Circles the object around its start position at radius 30, one lap about every 33 seconds,
 * always facing its starting world point.
 */
using UnityEngine;

public class DummyAttractorMove : MonoBehaviour {

    Vector3 startPosition;
    Vector3 lookAt;
	void Start () {
        startPosition = transform.localPosition;
        lookAt = transform.position;
	}
	
	void Update () {
        transform.localPosition = startPosition + new Vector3(Mathf.Sin(Time.time * 3.14f * 0.06f), 0f, Mathf.Cos(Time.time * 3.14f * 0.06f)) * 30f;
        transform.LookAt(lookAt);
	}
}
