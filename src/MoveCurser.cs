/*
 * Turns the speedometer and rev needles from the player car's forward speed and engine pitch.
 */
using UnityEngine;

public class MoveCurser : MonoBehaviour
{

    float maxCarSpeed;
    public GameObject speedCurser;
    public GameObject rpmCurser;
    public float maxSpeedAngle;
    public float maxRPMAngle;

    float currentCarSpeed;
    float speedRatio;
    float rpmRatio;
    VehicleParent carScript;

    Vector3 rpmCurserRot;
    Vector3 speedCurserRot;
    float rpmNormalized;

    ControlScript controlScript;


    Quaternion speedRotation = Quaternion.identity;
    Quaternion rpmRotation = Quaternion.identity;

    void Start()
    {
        controlScript = GameObject.Find("_GlobalControl").GetComponent<ControlScript>();
        carScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
        maxCarSpeed = carScript.tempMaxSpeed;
        // Speed per degree of needle turn; e.g. top speed 200 with maxSpeedAngle -240 gives
        // -0.833, so speed 100 maps to -120 degrees, clamped between maxSpeedAngle and 0.
        speedRatio = maxCarSpeed / maxSpeedAngle;
        rpmRatio = 1.0f / maxRPMAngle;
    }

    void Update()
    {

        // Maps pitch onto 0..1 between minPitch and maxPitch, both scaled by timeScale. A zero
        // range, as at timeScale 0, can give NaN, and then neither needle moves this frame.
        rpmNormalized = ((carScript.engine.pitch) - (carScript.minPitch * Time.timeScale)) / ((carScript.maxPitch * Time.timeScale) - (carScript.minPitch * Time.timeScale));

        if (rpmNormalized.ToString() != "NaN")
        {
            currentCarSpeed = carScript.forwardSpeed;
            speedCurserRot = new Vector3(0, 0, Mathf.Clamp((Mathf.Abs(currentCarSpeed) / speedRatio), maxSpeedAngle, 0));
            speedRotation.eulerAngles = speedCurserRot;
            speedCurser.transform.localRotation = speedRotation;

            // Dividing by rpmRatio, which is 1 / maxRPMAngle, turns the 0..1 value into degrees up
            // to maxRPMAngle.
            rpmCurserRot = new Vector3(0, 0, Mathf.Clamp((rpmNormalized / rpmRatio), maxRPMAngle, 0));
            rpmRotation.eulerAngles = rpmCurserRot;
            if (rpmCurser != null)
            {
                rpmCurser.transform.localRotation = rpmRotation;
            }
        }
    }
}
