using UnityEngine;

/// <summary>
/// A traffic car: drives on along its facing at maxSpeed until something crashes into it.
/// </summary>
public class RunnerTrafficCar : MonoBehaviour
{
	public float maxSpeed = 10;
	[System.NonSerialized]
	public bool crashed;

	void FixedUpdate()
	{
		if (!crashed)
			transform.position += transform.forward * maxSpeed * Time.fixedDeltaTime;
	}

	void OnCollisionEnter(Collision collision)
	{
		crashed = true;
	}
}
