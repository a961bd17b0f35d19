/*
 * Shows the current drift amount, either as a bar stretched along X or, when circle is set, by
 * feeding a time value to a MeshSpoot.
 */
using UnityEngine;

public class driftBar : MonoBehaviour {
    MeshSpoot meshSpot;
    float time;
    public bool circle = true;

    void Update() {
        if(!circle) {
            UpdateBar();
        } else {
            UpdateCircle();
        }
    }

    void UpdateBar() {
        transform.localScale = new Vector3(DriftOutput.currentDriftPoint * 30, 1, 1);
    }

    float timeScale = 0.8f;
    void Start() {

        meshSpot = GetComponent<MeshSpoot>();
        // Turns off the MeshSpoot's selfControl and powTime before this script starts setting its
        // time.
        meshSpot.selfControl = false;
        meshSpot.powTime = false;
        time = 0;
    }

    void OnEnable() {
        time = 0;
    }

    void UpdateCircle() {
        // time falls as drift grows: drift 0.5 gives 1 - 0.5 * 0.8 = 0.6. In the tutorial it is
        // held at 1.
        time = 1 - DriftOutput.currentDriftPoint * timeScale;
        if(SingletonBehaviour<GameplayManager>.Instance.tutorialOn) {
            time = 1;
        }
        meshSpot.time = time;
    }
}
