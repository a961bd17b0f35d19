// Stands in for the outside vehicle-physics package's wheel (CarWheel). No tyre model: the slip
// figures come from the car body's velocity at the wheel (Rigidbody.GetPointVelocity), in the wheel's
// frame (z rolling, x sideways), and the inputs CarControl hands over. Slips are in m/s:
//   sideways slip        = sideways speed; getSidewaysSlipRatio = it / sidewaysPeakSlip;
//   forward slip         = -brakeInput × rolling speed (a braked wheel drags); getForwardSlipRatio = it / forwardPeakSlip;
//   getDriftFactor       = 2 × sideways share of the wheel's ground speed, clamped to 0..1 (1 from a 30° slide).
// A straight roll gives zero slips; a slide gives a sideways ratio of its sideways m/s.
using UnityEngine;

public class CarWheel : MonoBehaviour
{
    public float motorInput;
    public float brakeInput;

    const float forwardPeakSlip = 0.5f;
    const float forwardMaxSlip = 1f;
    const float sidewaysPeakSlip = 1f;

    public WheelCollider getWheelCollider()
    {
        return GetComponent<WheelCollider>();
    }

    public float getForwardPeakSlip() { return forwardPeakSlip; }

    public float getForwardMaxSlip() { return forwardMaxSlip; }

    public float getForwardSlipRatio()
    {
        return -brakeInput * GroundVelocity().z / forwardPeakSlip;
    }

    public float getSidewaysSlipRatio()
    {
        return GroundVelocity().x / sidewaysPeakSlip;
    }

    public float getDriftFactor()
    {
        Vector3 v = GroundVelocity();
        float ground = Mathf.Sqrt(v.x * v.x + v.z * v.z);
        return ground < 0.01f ? 0f : Mathf.Clamp01(2f * Mathf.Abs(v.x) / ground);
    }

    /// <summary>The car body's velocity at the wheel, in the wheel's frame.</summary>
    Vector3 GroundVelocity()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            Rigidbody body = t.GetComponent<Rigidbody>();
            if (body != null)
                return transform.InverseTransformDirection(body.GetPointVelocity(transform.position));
        }
        return Vector3.zero;
    }
}
