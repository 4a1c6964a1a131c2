/*
 * Runs a chase by a police car placed 40 units behind the player on world z. While the player
 * isn't crashed and the chase is on, a forward z velocity of at least minimumSpeed resets a
 * slow-down timer and eases the police back toward that gap. Staying slower for maxTimeTillBusting
 * seconds in a row makes it close in on the car. Police contact ends in PoliceCrashCar.
 */
using UnityEngine;

public class ChaseSystemManager : MonoBehaviour
{
	public Transform car;

	public Rigidbody carRigidBody;

	public VehicleParent carScript;

	public DamageDetect carDamageDetect;

	private float carSlowDownTime;

	public Transform PoliceCar;

	public float policeCarSpeed;

	public float maxTimeTillBusting = 15f;

	public float minimumSpeed = 7f;

	public bool policeCarEnabled = true;

	private void Start()
	{
		this.carScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		this.car = this.carScript.transform;
		this.carRigidBody = this.car.rigidbody;
		this.carDamageDetect = this.carScript.gameObject.GetComponent<DamageDetect>();
		this.PoliceCar.position = this.car.position - new Vector3(0f, 0f, 40f);
	}

	private void FixedUpdate()
	{
		if (!this.carDamageDetect.isCrashed && this.policeCarEnabled)
		{
			if (this.carRigidBody.velocity.z < this.minimumSpeed)
			{
				// Inside FixedUpdate, Time.deltaTime equals the fixed step, so at 0.02 s steps the
				// default 15 takes 750 slow steps in a row.
				this.carSlowDownTime += Time.deltaTime;
				if (this.carSlowDownTime >= this.maxTimeTillBusting)
				{
					this.PoliceCar.position = Vector3.Lerp(this.PoliceCar.position, this.car.position, Time.fixedDeltaTime * this.policeCarSpeed);
				}
			}
			else
			{
				this.carSlowDownTime = 0f;
				this.PoliceCar.position = Vector3.Lerp(this.PoliceCar.position, this.car.position - new Vector3(0f, 0f, 40f), Time.fixedDeltaTime * this.policeCarSpeed);
			}
			this.PoliceCar.LookAt(this.car);
		}
	}

	public void PoliceCrashCar()
	{
		this.carDamageDetect.CrashCar();
	}

	/// <summary>
	/// Run with StartCoroutine: puts the police back at the 40-unit gap and re-enables the chase
	/// five seconds later.
	/// </summary>
	public System.Collections.IEnumerator ResetPoliceDistance()
	{
		if (this.PoliceCar != null)
		{
			this.PoliceCar.position = this.car.position - new Vector3(0f, 0f, 40f);
			yield return new WaitForSeconds(5f);
			this.policeCarEnabled = true;
		}
		yield return null;
	}
}
