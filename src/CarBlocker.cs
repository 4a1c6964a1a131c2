using UnityEngine;

/// <summary>
/// Drags the blocker object along behind the player car; the blocker only ever moves forward along
/// z, to a fixed offset behind the car.
/// </summary>
public class CarBlocker : MonoBehaviour
{
	public Transform car;

	public VehicleParent carScript;

	public Transform carBlockerObject;

	public Vector3 blockerDistance = new Vector3(0f, 0f, 8.4f);

	private Vector3 forward;

	private Vector3 toOther;

	private float toOtherDistance;

	private Vector3 toOtherDirection;

	private Vector3 newPosition;
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		carScript = car.gameObject.GetComponent<VehicleParent>();
	}

	// Update is called once per frame
	void Update()
	{
		forward = car.TransformDirection(Vector3.forward);
		toOther = new Vector3(0f, 0f, -250f) - car.position;
		toOtherDistance = toOther.magnitude;
		toOtherDirection = toOther / toOtherDistance;

		//for positive values
		if (Vector3.Dot(toOtherDirection, forward) < 0 && carScript.forwardSpeed > 50)
		{
			// Reached when the point at z -250 lies behind the car's facing and forward speed
			// exceeds 50; a car at z 100 gives z 91.6, taken only if ahead of the blocker.
			newPosition = car.transform.position - blockerDistance;
			if (newPosition.z > carBlockerObject.transform.position.z)
				carBlockerObject.transform.position = newPosition;
		}
	}
}
