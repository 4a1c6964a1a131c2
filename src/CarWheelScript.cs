using UnityEngine;

/// <summary>
/// Sits on a visual wheel under the car and tells the skid marks and the smoke how much the wheel
/// slides.
/// </summary>
public class CarWheelScript : MonoBehaviour
{
	[System.NonSerialized]
	public Transform car;
	[System.NonSerialized]
	public VehicleParent carScript;
	[System.NonSerialized]
	public bool nowSkidding;
	/// <summary>
	/// Share of the car's speed that goes sideways, 0 to 1.
	/// </summary>
	[System.NonSerialized]
	public float slipAmount;

	void Awake()
	{
		carScript = GetComponentInParent<VehicleParent>();
		car = carScript.transform;
	}

	void Update()
	{
		nowSkidding = carScript.oneGrounded && carScript.drifting;
		slipAmount = carScript.oneGrounded ? Mathf.Abs(carScript.sideSpeed) / Mathf.Max(1, carScript.velMag) : 0;
	}
}
