/*
 * Records its starting local position and world rotation at Start. ResetOpeningArea stops its
 * Rigidbody and returns it to that pose.
 */
using UnityEngine;

public class RoadBlockOpenArea : MonoBehaviour {

    public Vector3 openingPosition;
    private Quaternion openingRotation;


	void Start () {
        openingPosition = transform.localPosition;
        openingRotation = transform.rotation;
	}
    public void ResetOpeningArea(){
        transform.rigidbody.velocity = Vector3.zero;
        transform.rigidbody.angularVelocity = Vector3.zero;
        transform.localPosition = openingPosition;
        transform.rotation = openingRotation;
    }
}
