/*
 * Slides an object into place each time it is enabled: it is pushed back by offset, then eased
 * toward goal every frame. Objects can be chained through previous, so each one waits until the
 * one before sets finishedAnimation.
 */
using UnityEngine;

public class TransformOnEnable : MonoBehaviour {
    public Vector3 offset;
    public Vector3 startOffset;
    public Vector3 goal;
    public bool random;
    public bool finishedAnimation;
    public float speed=10;
    public float time;
    public TransformOnEnable previous;
    public bool zeroOnAwake=true;
    public bool setuped;

    /// <summary>
    /// Runs its body once, from Awake or OnEnable, whichever comes first; setuped keeps later
    /// enables, which move the object, from resetting goal.
    /// </summary>
    void Setup() {
        if(!setuped) {
            if(zeroOnAwake) {
                goal = Vector3.zero;
            } else {
                goal = transform.localPosition;
            }
            setuped = true;
        }

    }

    void Awake() {
        Setup();
    }


    void OnEnable() {
        Setup();
        time = 0;
        finishedAnimation = false;
        if(random) {
            // The factor runs from 0.01 up to 1.0, so some part of the offset is always applied.
            transform.localPosition -= offset * (Random.value * 0.99f + 0.01f);
        } else {
            transform.localPosition -= offset;
        }
    }

    void Update() {
        if(previous == null || previous.finishedAnimation) {
            // Each frame covers a share of the remaining gap, so the motion slows near the goal;
            // at speed 10 and 60 fps about a sixth closes per frame.
            transform.localPosition = Vector3.Lerp(transform.localPosition, goal, speed * Time.deltaTime);
        }
        // The animation counts as finished within a fifth of the squared offset. With offset
        // (10,0,0) the threshold is 20, so within about 4.47 units of the goal.
        if(Vector3.SqrMagnitude(transform.localPosition - goal) < Vector3.SqrMagnitude(offset) / 5) {
            finishedAnimation = true;
        }
    }
}
