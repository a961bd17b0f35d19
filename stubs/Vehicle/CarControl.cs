// Stands in for the outside vehicle-physics package's car controller (CarControl). No physics is
// simulated: the figures are read from the car's Rigidbody velocity (set by the host), on the ground
// plane of the car (its local x and z):
//   forwardSpeed   velocity along transform.forward, m/s;
//   rightVelocity  sideways share of the ground speed (local x / ground speed, -1..1), 0 when nearly stopped;
//   drift_x_angle  signed degrees from the heading to the velocity, positive sliding right, 0 when nearly stopped;
//   getSteerL/R    steerInput × steerMax.
// The game writes the inputs (steerInput, motorInput, brakeInput, handbrakeInput) and the tuning fields;
// Update hands the inputs to the wheels (motor to the rear, driven, wheels; handbrake to the rear brakes).
using System;
using UnityEngine;

public class CarControl : MonoBehaviour
{
    const float stoppedSpeed = 0.5f;

    public CarWheel WheelFL;
    public CarWheel WheelFR;
    public CarWheel WheelRL;
    public CarWheel WheelRR;

    public float steerInput;
    public float motorInput;
    public float brakeInput;
    public float handbrakeInput;

    public float steerMax = 45f;
    public float motorMax = 1f;
    public float brakeForceFactor = 1f;
    public float frontSidewaysGrip = 1f;
    public float rearSidewaysGrip = 1f;
    public float Negatyw;
    public float Caster;
    public float AxisWidth;
    public bool serviceMode;

    Vector3 LocalVelocity
    {
        get
        {
            Rigidbody body = GetComponent<Rigidbody>();
            return body != null ? transform.InverseTransformDirection(body.velocity) : Vector3.zero;
        }
    }

    public float forwardSpeed { get { return LocalVelocity.z; } }

    public float rightVelocity
    {
        get
        {
            Vector3 v = LocalVelocity;
            float ground = Mathf.Sqrt(v.x * v.x + v.z * v.z);
            return ground < stoppedSpeed ? 0f : v.x / ground;
        }
    }

    public float drift_x_angle
    {
        get
        {
            Vector3 v = LocalVelocity;
            if (Mathf.Sqrt(v.x * v.x + v.z * v.z) < stoppedSpeed) return 0f;
            return (float)(Math.Atan2(v.x, v.z) * 180.0 / Math.PI);
        }
    }

    public float getSteerL() { return steerInput * steerMax; }

    public float getSteerR() { return steerInput * steerMax; }

    void Update()
    {
        SetWheel(WheelFL, 0f, brakeInput);
        SetWheel(WheelFR, 0f, brakeInput);
        SetWheel(WheelRL, motorInput, Mathf.Max(brakeInput, handbrakeInput));
        SetWheel(WheelRR, motorInput, Mathf.Max(brakeInput, handbrakeInput));
    }

    static void SetWheel(CarWheel wheel, float motor, float brake)
    {
        if (wheel == null) return;
        wheel.motorInput = motor;
        wheel.brakeInput = brake;
    }

    float[] builtX;

    /// <summary>Widens the track: each wheel sits AxisWidth/2 further out than where the car was built
    /// with it (the game's stat is an extra width, 0..1).</summary>
    public void UpdateAxis()
    {
        CarWheel[] wheels = { WheelFL, WheelFR, WheelRL, WheelRR };
        if (builtX == null)
        {
            builtX = new float[4];
            for (int i = 0; i < 4; i++)
                if (wheels[i] != null) builtX[i] = wheels[i].transform.localPosition.x;
        }
        for (int i = 0; i < 4; i++)
        {
            if (wheels[i] == null) continue;
            Vector3 p = wheels[i].transform.localPosition;
            wheels[i].transform.localPosition = new Vector3(builtX[i] + Mathf.Sign(builtX[i]) * AxisWidth / 2f, p.y, p.z);
        }
    }

    /// <summary>Stops the car and clears the inputs.</summary>
    public void Restart()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null) body.velocity = Vector3.zero;
        steerInput = motorInput = brakeInput = handbrakeInput = 0f;
        Update();
    }
}
