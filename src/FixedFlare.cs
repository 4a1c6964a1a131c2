/*
 * Brightness is size over the square root of the distance to the main camera: size 3 at 9 units
 * gives 1.
 */
using UnityEngine;

public class FixedFlare : MonoBehaviour
{
	public float size = 3f;

	private void Update()
	{
		base.GetComponent<LensFlare>().brightness = this.size / Mathf.Sqrt(Vector3.Distance(base.transform.position, Camera.main.transform.position));
	}
}
