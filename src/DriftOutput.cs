/*
 * Each frame turns the current car's drift angle into a 0–1 drift level and keeps slowly decaying
 * peaks of drift and of the static spin value.
 */
using UnityEngine;

public class DriftOutput : MonoBehaviour {

    public static float currentDriftPoint = 0;
    public static float drift = 0;
    public static float currentSpinPoint = 0;
    public static float spin = 0;
    void Start() {

    }

    void Update()
    {
        // 45 degrees gives 0.5; 90 degrees or more, in either direction, gives 1.
        drift = Mathf.Clamp01(Mathf.Abs(CurrentCar.carControl.drift_x_angle) / 90f);
        // Max then Lerp: the peak jumps up at once but falls slowly, losing about 1.3% of itself
        // per frame at 60 fps.
        currentDriftPoint = Mathf.Max(currentDriftPoint, drift);
        currentDriftPoint = Mathf.Lerp(currentDriftPoint, 0f, Time.deltaTime * 0.8f);

        currentSpinPoint = Mathf.Max(currentSpinPoint, spin);
        currentSpinPoint = Mathf.Lerp(currentSpinPoint, 0f, Time.deltaTime * 0.8f);

    }
}
