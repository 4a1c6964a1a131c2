/*
 * Lowers the side grip of every listed wheel as the car speeds up, blending from maxFriction at
 * rest toward driftFriction at top speed. A toggle can lock both values to controlledFriction.
 */
using UnityEngine;

public class FrictionModifier : MonoBehaviour
{
    public float maxFriction = 1.0f;
    public float driftFriction = 0.2f;
    public float controlledFriction = 1.5f;
    public CarWheelColScript[] wheels;

    float originalMaxFriction;
    float originalDriftFriction;
    float frictionDifference;

    public VehicleParent car;

    void Start()
    {
        originalMaxFriction = maxFriction;
        originalDriftFriction = driftFriction;
        frictionDifference = Mathf.Abs(maxFriction - driftFriction);
    }



    void Update()
    {

        // Grounded cars use the larger of forward and side speed; airborne cars use the overall
        // velocity magnitude.
        float velMagnitude = (car.oneGrounded) == true ? Mathf.Max(Mathf.Abs(car.forwardSpeed), Mathf.Abs(car.sideSpeed)) : car.velMag;

        // For example, max 1.0, drift 0.2 and speed 50 of 100 give 1.0 - 0.8 * 0.5 = 0.6; above
        // top speed the grip drops below driftFriction.
        float finalTyreFriction = (maxFriction - (frictionDifference * (velMagnitude / car.tempMaxSpeed)));

        foreach (CarWheelColScript thisPlayerWheel in wheels)
        {
            thisPlayerWheel.sideGrip = finalTyreFriction;
        }

    }

    public bool AdjustFriction()
    {
        if (maxFriction != controlledFriction)
        {
            this.maxFriction = controlledFriction;
            this.driftFriction = controlledFriction;
            frictionDifference = Mathf.Abs(maxFriction - driftFriction);

            // Returns false after switching to the controlled values and true after restoring the
            // originals.
            return false;
        }
        else
        {
            this.maxFriction = originalMaxFriction;
            this.driftFriction = originalDriftFriction;
            frictionDifference = Mathf.Abs(maxFriction - driftFriction);

        }

        return true;
    }
}
