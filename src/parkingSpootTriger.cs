/*
 * Rewards parking inside a trigger. While any collider is inside and no reward has been given, it
 * checks each frame whether the car has slowed below 0.5 speed. When it has, it scores closeness
 * and alignment to the spot. A bonus taken from the drift amount on entry decays over time and
 * scales the payout.
 */
using UnityEngine;

public class parkingSpootTriger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        // Counts the colliders inside the trigger. A reward is only checked while there are any.
        collidersInside++;
        // bonus keeps the largest square root of drift seen at any entry: drift 0.25 gives 0.5.
        bonus = Mathf.Max(bonus, Mathf.Sqrt(DriftOutput.currentDriftPoint));
    }

    void OnTriggerExit(Collider other)
    {
        collidersInside--;
    }

    float bonus;
    int collidersInside = 0;
    bool rewarded;
    float reward;

    void Update()
    {
        // Moving toward 0 by deltaTime removes about that fraction each frame, roughly 1/60 at 60
        // fps.
        bonus = Mathf.Lerp(bonus, 0, 1f*Time.deltaTime);
        if (collidersInside == 0)
        {
            // Once every collider has left, the spot can reward again.
            rewarded = false;
        }
        if (collidersInside>0 && !rewarded)
        {
            rewarded = CurrentCar.rigidBody.velocity.magnitude < 0.5f;
            // Distance is measured on the ground plane with heights removed; closeness falls from
            // 1 at the centre to 0 at 5 units.
            float closeness = Vector3.Distance(CurrentCar.transform.position-Vector3.up*CurrentCar.transform.position.y, 
                transform.position-Vector3.up*transform.position.y);
            closeness = 1 - Mathf.Clamp01(closeness/5);
            float alignment = Vector3.Dot(transform.forward,CurrentCar.transform.forward);
            // Abs makes facing backwards count the same as forwards. With closeness 0.8 and
            // alignment 1, reward = 0.8^1.5 ≈ 0.72.
            reward = Mathf.Pow(Mathf.Abs(closeness * alignment), 1.5f);
            if (rewarded)
            {
                SingletonBehaviour<GameplayScore>.Instance.ParkingDrift(reward, 500 * bonus);
                Debug.Log("reward "+reward);
            }
        }

    }
}
