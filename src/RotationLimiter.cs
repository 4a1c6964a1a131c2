/*
 * Limits an object's yaw after each frame's updates. Once its forward direction is maxAngle or
 * more away from world forward, the yaw is pinned to plus or minus maxAngle on the side it turned
 * toward, and the x and z rotation are kept.
 */
using UnityEngine;

public class RotationLimiter : MonoBehaviour {

    public Quaternion rotation = Quaternion.identity;
    public int rotationDirection = 1;
    public float maxAngle = 90f;

    void LateUpdate () {
	    float ang = Vector3.Angle(Vector3.forward, transform.TransformDirection(Vector3.forward));

		if (ang >= maxAngle) {
		    rotation.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, AngleDir(Vector3.forward, transform.TransformDirection(Vector3.forward), Vector3.up) * maxAngle, transform.rotation.eulerAngles.z);
		}
		else {
			rotation.eulerAngles = transform.rotation.eulerAngles;
		}
		transform.rotation = rotation;
	}

	/// <summary>
	/// Returns 1 when targetDir is to the right of fwd about up, -1 when it is to the left, and 0
	/// when it is parallel. Example: fwd = forward and targetDir = right give cross = up and dot =
	/// 1.
	/// </summary>
	public float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		     
		if (dir > 0.0) {
		    return 1.0f;
		} else if (dir < 0.0) {
		    return -1.0f;
		} else {
		    return 0.0f;
		}
    }
}
