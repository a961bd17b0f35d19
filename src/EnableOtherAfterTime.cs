/*
 * About one second of unscaled real time after being enabled, turns on another object and turns
 * itself off.
 */
using UnityEngine;


public class EnableOtherAfterTime : MonoBehaviour {

    public GameObject object_to_enable;
    float time;
    void OnEnable()
    {
        time = Time.realtimeSinceStartup;
    }

	void Update () {
        if (Time.realtimeSinceStartup - time > 1)
        {
            object_to_enable.SetActive(true);
            gameObject.SetActive(false);
        }
	}
}
