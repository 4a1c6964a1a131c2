using UnityEngine;
using System.Collections;

public class AutoReset : MonoBehaviour
{
	private Rigidbody CarRb;

	private float standingForce;

	public BoxCollider BC;

	private float carDotProduct;

	private float carFlipped;

	private ControlScript controlScript;

	private VehicleParent targetScript;


	void Start()
	{
		CarRb = gameObject.GetComponent<Rigidbody>();
		controlScript = GameObject.Find("_GlobalControl").GetComponent<ControlScript>();
		targetScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		standingForce = 1f;
		carFlipped = 0.2f;
		StartCoroutine(autoReset());

	}

	/// <summary>
	/// Checks once a second. A car tilted to a dot product of 0.2 or less (roughly 78 degrees or
	/// more) and not moving forward is reset after 3 seconds if it is still tilted then.
	/// </summary>
	IEnumerator autoReset()
	{
		while (true)
		{
			carDotProduct = Vector3.Dot(gameObject.transform.up, Vector3.up);
			if (carDotProduct <= carFlipped)
			{
				if (CarRb.velocity.z <= standingForce)
				{
					yield return new WaitForSeconds(3f);
					// A car that righted itself during the wait drives on.
					if (Vector3.Dot(gameObject.transform.up, Vector3.up) > carFlipped)
						continue;
					gameObject.rigidbody.velocity = Vector3.zero;
					gameObject.rigidbody.angularVelocity = Vector3.zero;
					// Places the car upright at x 0 and 1.5 up, keeping its distance along z.
					gameObject.rigidbody.MovePosition(new Vector3(0f, 1.5f, gameObject.transform.position.z));
					gameObject.rigidbody.MoveRotation(Quaternion.LookRotation(Vector3.forward, Vector3.up));
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
