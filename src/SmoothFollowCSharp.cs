/*
 * Places this camera behind its target at a set distance and eased height, turning with the
 * target's yaw only and looking at it; with no target it does nothing.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour
{
	public Transform target;

	public float distance = 10f;

	public float height = 5f;

	public float heightDamping = 2f;

	public float rotationDamping = 3f;

	/// <summary>
	/// LateUpdate runs after all Update calls, so the target has finished moving for the frame.
	/// </summary>
	private void LateUpdate()
	{
		if (!this.target)
		{
			return;
		}
		float wantedRotationAngle = this.target.eulerAngles.y;
		float wantedHeight = this.target.position.y + this.height;
		float currentRotationAngle = base.transform.eulerAngles.y;
		float currentHeight = base.transform.position.y;
		// Factor is damping × frame time: rotationDamping 3 at 60 fps closes 5% of the yaw gap per
		// frame, and LerpAngle takes the shorter way round.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		base.transform.position = this.target.position;
		base.transform.position -= currentRotation * Vector3.forward * this.distance;
		base.transform.position = new Vector3(base.transform.position.x, currentHeight, base.transform.position.z);
		base.transform.LookAt(this.target);
	}
}
