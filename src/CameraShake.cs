/*
 * Shakes this object's local rotation every frame by a random pitch and yaw, with roll zeroed,
 * whose size scales with the player car's forward speed. ShakeCamera picks one of two loops. With
 * cameraShake set, a loop applies a fresh unsmoothed shake only while the car is beyond x limits
 * 10 units past horizon obstacle points 7 and 0. Otherwise Shake runs everywhere, triples the
 * amount beyond those limits and can ease toward each target. Disabling stops both loops and
 * enabling restarts one.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public bool cameraShake;

	public float maxShakeAmount;

	private float speedRatio;

	private float currentSpeed;

	private float maxCarSpeed;

	private float shakeIntisity;

	private VehicleParent targetScript;

	private ControlScript controlScript;

	private Horizon horizon;

	private bool isRunning;

	public bool smooth;

	public float smoothAmount = 5f;

	private void Start()
	{
		this.controlScript = GameObject.Find("_GlobalControl").GetComponent<ControlScript>();
		this.targetScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		this.horizon = GameObject.Find("_Horizon").GetComponent<Horizon>();
		this.maxCarSpeed = this.targetScript.tempMaxSpeed;
		// Maps top speed to maxShakeAmount: top speed 200 and maxShakeAmount 2 give a ratio of
		// 100, so a speed of 150 gives an intensity of 1.5.
		this.speedRatio = this.maxCarSpeed / this.maxShakeAmount;
		if (base.gameObject.activeInHierarchy)
		{
			this.ShakeCamera();
		}
	}

	private void OnEnable()
	{
		// OnEnable runs before Start on first activation, so the delay lets Start fill in the
		// references the loops read.
		base.Invoke("ShakeCamera", 0.1f);
	}

	private void OnDisable()
	{
		base.StopAllCoroutines();
	}

	private void ShakeCamera()
	{
		if (this.cameraShake)
		{
			base.StartCoroutine(this.CameraOnSandShake());
		}
		else
		{
			if (this.isRunning)
			{
				// Started by name, so it can be stopped by name here, leaving a single copy
				// running after a restart.
				base.StopCoroutine("Shake");
			}
			if (base.gameObject.activeInHierarchy)
			{
				base.StartCoroutine("Shake");
			}
		}
	}

	private System.Collections.IEnumerator Shake()
	{
		this.isRunning = true;
		for (;;)
		{
			this.currentSpeed = this.targetScript.forwardSpeed;
			this.shakeIntisity = this.currentSpeed / this.speedRatio;
			if (this.targetScript.transform.position.x < this.horizon.obsticlePoints[7].transform.position.x - 10f || this.targetScript.transform.position.x > this.horizon.obsticlePoints[0].transform.position.x + 10f)
			{
				// Adding twice the value triples it: 1.5 becomes 4.5.
				this.shakeIntisity += this.shakeIntisity * 2f;
			}
			Vector3 rotationAmount = UnityEngine.Random.insideUnitSphere * this.shakeIntisity;
			rotationAmount.z = 0f;
			if (this.smooth)
			{
				base.transform.localRotation = Quaternion.Lerp(base.transform.localRotation, Quaternion.Euler(rotationAmount), Time.deltaTime * this.smoothAmount);
			}
			else
			{
				base.transform.localRotation = Quaternion.Euler(rotationAmount);
			}
			yield return null;
		}
	}

	private System.Collections.IEnumerator CameraOnSandShake()
	{
		for (;;)
		{
			this.currentSpeed = this.targetScript.forwardSpeed;
			this.shakeIntisity = this.currentSpeed / this.speedRatio;
			Vector3 rotationAmount = UnityEngine.Random.insideUnitSphere * this.shakeIntisity;
			rotationAmount.z = 0f;
			if (this.targetScript.transform.position.x < this.horizon.obsticlePoints[7].transform.position.x - 10f || this.targetScript.transform.position.x > this.horizon.obsticlePoints[0].transform.position.x + 10f)
			{
				base.transform.localRotation = Quaternion.Euler(rotationAmount);
			}
			yield return null;
		}
	}
}
