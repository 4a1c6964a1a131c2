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
	/// Runs in LateUpdate so it reads the target after it moved this frame. Yaw and height are
	/// damped separately, and the camera sits distance behind the damped yaw.
	/// </summary>
	private void LateUpdate()
	{
		// With no target, the camera keeps its last pose.
		if (!this.target)
		{
			return;
		}
		float y = this.target.eulerAngles.y;
		float b = this.target.position.y + this.height;
		float y2 = base.transform.eulerAngles.y;
		float y3 = base.transform.position.y;
		y2 = Mathf.LerpAngle(y2, y, this.rotationDamping * Time.deltaTime);
		y3 = Mathf.Lerp(y3, b, this.heightDamping * Time.deltaTime);
		Quaternion quaternion = Quaternion.Euler(0f, y2, 0f);
		base.transform.position = this.target.position;
		base.transform.position -= quaternion * Vector3.forward * this.distance;
		base.transform.position = new Vector3(base.transform.position.x, y3, base.transform.position.z);
		base.transform.LookAt(this.target);
	}
}
