/*
 * Moves a focus point that follows the player's car and, each frame, applies the current camera
 * mode by enabling one of SmoothFollowCSharp, CameraScript or the vehicle's hood camera, feeding
 * the follow script one of two presets. The mode is loaded from the PlayerPrefs key
 * PreferredCamera, and ChangeCam steps it through a cycle, swaps the car body and interior
 * renderers and saves it. Field of view eases toward boostFOV while boosting. A coroutine leaves
 * hood cam while the car is airborne and restores it on landing.
 */
using System;
using UnityEngine;

public class CameraFocus : MonoBehaviour
{
	public CameraFocus.SmoothFollow SmoothFollowOnCar;

	/// <summary>
	/// Preset for FixedCam, whose follow target is this focus point; the FollowCam_360 preset above
	/// targets the car itself.
	/// </summary>
	public CameraFocus.SmoothFollow SmoothFollowInfrontOfCar;

	public Camera gameCam;

	public CameraScript camScript;

	public SmoothFollowCSharp smoothFollow;

	public CameraState CameraMode;

	private Transform car;

	private Transform objTransform;

	/// <summary>
	/// Added to the car's z each physics step, so with 5 the focus point sits 5 units ahead of the
	/// car along world z.
	/// </summary>
	public int focusDist = 5;

	private float cameraSpeed = 3f;

	private Vector3 carDist;

	private float delta;

	private VehicleParent targetScript;

	/// <summary>
	/// Read in Awake, before any boost changes the camera; Update eases back to it whenever the car
	/// isn't boosting.
	/// </summary>
	private float initialFOV;

	public float boostFOV = 80f;

	public GameObject carRenderer;

	public GameObject interiorRenderer;

	private bool carInAir;

	private DamageDetect damageDetect;

	private void Awake()
	{
		this.initialFOV = this.gameCam.fieldOfView;
	}

	private void Start()
	{
		this.car = ControlScript.newVehicle.gameObject.transform;
		this.objTransform = base.transform;
		this.damageDetect = this.car.gameObject.GetComponent<DamageDetect>();
		if (this.car != null)
		{
			this.targetScript = this.car.gameObject.GetComponent<VehicleParent>();
		}
		this.carRenderer = GameObject.FindGameObjectWithTag("CarRenderer");
		this.interiorRenderer = GameObject.FindGameObjectWithTag("InteriorRenderer");
		if (PlayerPrefs.HasKey("PreferredCamera"))
		{
			this.CameraMode = (CameraState)PlayerPrefs.GetInt("PreferredCamera");
		}
		// Hides the renderer the loaded mode doesn't need. In any mode but HoodCam the interior is
		// hidden. If there is no interior renderer, or the mode is HoodCam, the body is hidden
		// unless the mode is FixedCam, FollowCam_360 or OriginalFollowCam. For example, HoodCam
		// with both renderers present hides the body and keeps the interior.
		if (this.interiorRenderer != null && this.CameraMode != CameraState.HoodCam)
		{
			this.interiorRenderer.SetActive(false);
		}
		else if (this.carRenderer != null && this.CameraMode != CameraState.FixedCam && this.CameraMode != CameraState.FollowCam_360 && this.CameraMode != CameraState.OriginalFollowCam)
		{
			this.carRenderer.SetActive(false);
		}
		base.StartCoroutine("CarInAir");
	}

	private void Update()
	{
		this.delta = ControlScript.delta;
		// Mathf.Lerp clamps its factor to 0..1, so each frame closes 0.003 × delta of the
		// remaining gap; a factor of 0.03 moves from 60 toward 80 by 0.6 degrees.
		this.gameCam.fieldOfView = Mathf.Lerp(this.gameCam.fieldOfView, (!this.targetScript.boosting) ? this.initialFOV : this.boostFOV, 0.003f * this.delta);
		// Settings are reapplied every frame, so a mode change takes effect on the next Update; a
		// value not listed leaves everything as it was.
		switch (this.CameraMode)
		{
		case CameraState.FollowCam_360:
			this.smoothFollow.enabled = true;
			this.camScript.enabled = false;
			this.targetScript.hoodCam.enabled = false;
			this.gameCam.enabled = true;
			this.smoothFollow.height = this.SmoothFollowOnCar.Hieght;
			this.smoothFollow.distance = this.SmoothFollowOnCar.Distance;
			this.smoothFollow.rotationDamping = this.SmoothFollowOnCar.Rot;
			this.smoothFollow.heightDamping = this.SmoothFollowOnCar.SmoothHieght;
			this.smoothFollow.target = this.car;
			break;
		case CameraState.FixedCam:
			this.smoothFollow.enabled = true;
			this.camScript.enabled = false;
			this.targetScript.hoodCam.enabled = false;
			this.gameCam.enabled = true;
			this.smoothFollow.height = this.SmoothFollowInfrontOfCar.Hieght;
			this.smoothFollow.distance = this.SmoothFollowInfrontOfCar.Distance;
			this.smoothFollow.rotationDamping = this.SmoothFollowInfrontOfCar.Rot;
			this.smoothFollow.heightDamping = this.SmoothFollowInfrontOfCar.SmoothHieght;
			this.smoothFollow.target = base.gameObject.transform;
			break;
		case CameraState.HoodCam:
			this.smoothFollow.enabled = false;
			this.camScript.enabled = false;
			// Hood cam renders through the vehicle's own camera, so the main game camera is
			// switched off.
			this.targetScript.hoodCam.enabled = true;
			this.gameCam.enabled = false;
			break;
		case CameraState.OriginalFollowCam:
			this.smoothFollow.enabled = false;
			this.camScript.enabled = true;
			this.targetScript.hoodCam.enabled = false;
			this.gameCam.enabled = true;
			break;
		}
	}

	private void FixedUpdate()
	{
		this.carDist = this.car.position - this.objTransform.position;
		// The lerp factor grows with the x gap: a 2-unit gap at a 0.02 s step gives 0.04 and moves
		// 0.08 units, while a 50-unit gap gives 1 and snaps to the car's x.
		this.cameraSpeed = Mathf.Abs(this.carDist.x);
		this.objTransform.position = new Vector3(Mathf.Lerp(this.objTransform.position.x, this.car.position.x, Time.fixedDeltaTime * this.cameraSpeed), this.car.position.y, this.car.position.z + this.focusDist);
	}

	/// <summary>
	/// Cycle is FollowCam_360, HoodCam, OriginalFollowCam, FixedCam, then back to FollowCam_360.
	/// Entering HoodCam shows the interior and hides the body; every other step does the reverse,
	/// touching only renderers found in Start.
	/// </summary>
	private void ChangeCam()
	{
		switch (this.CameraMode)
		{
		case CameraState.FollowCam_360:
			this.CameraMode = CameraState.HoodCam;
			if (this.carRenderer != null)
			{
				this.carRenderer.SetActive(false);
			}
			if (this.interiorRenderer != null)
			{
				this.interiorRenderer.SetActive(true);
			}
			break;
		case CameraState.FixedCam:
			this.CameraMode = CameraState.FollowCam_360;
			if (this.carRenderer != null)
			{
				this.carRenderer.SetActive(true);
			}
			if (this.interiorRenderer != null)
			{
				this.interiorRenderer.SetActive(false);
			}
			break;
		case CameraState.HoodCam:
			this.CameraMode = CameraState.OriginalFollowCam;
			if (this.carRenderer != null)
			{
				this.carRenderer.SetActive(true);
			}
			if (this.interiorRenderer != null)
			{
				this.interiorRenderer.SetActive(false);
			}
			break;
		case CameraState.OriginalFollowCam:
			this.CameraMode = CameraState.FixedCam;
			if (this.carRenderer != null)
			{
				this.carRenderer.SetActive(true);
			}
			if (this.interiorRenderer != null)
			{
				this.interiorRenderer.SetActive(false);
			}
			break;
		}
		PlayerPrefs.SetInt("PreferredCamera", (int)this.CameraMode);
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = new Color(1f, 0f, 0f, 0.4f);
		Gizmos.DrawCube(base.transform.position, new Vector3(10f, 2f, 2f));
	}

	private System.Collections.IEnumerator CarInAir()
	{
		for(;;)
		{
			// Leaving hood cam needs the car off the ground in hood cam at two checks half a
			// second apart, and not crashed at the second; ChangeCam then moves to
			// OriginalFollowCam.
			if (!this.targetScript.oneGrounded && this.CameraMode == CameraState.HoodCam)
			{
				yield return new WaitForSeconds(0.5f);
				if (!this.targetScript.oneGrounded && this.CameraMode == CameraState.HoodCam && !this.damageDetect.isCrashed)
				{
					this.carInAir = true;
					this.ChangeCam();
					// The switch is for the jump only: hood cam stays the saved choice.
					PlayerPrefs.SetInt("PreferredCamera", (int)CameraState.HoodCam);
				}
			}
			else if (this.targetScript.allGrounded && this.carInAir)
			{
				// After an airborne switch, landing resets the time scale to 1 and sets HoodCam
				// and its renderers directly, without saving, even if the mode was changed in
				// between.
				Time.timeScale = 1f;
				this.CameraMode = CameraState.HoodCam;
				if (this.carRenderer != null)
				{
					this.carRenderer.SetActive(false);
				}
				if (this.interiorRenderer != null)
				{
					this.interiorRenderer.SetActive(true);
				}
				this.carInAir = false;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Serialized so each preset can be edited in the Inspector; Update copies Distance, Hieght,
	/// SmoothHieght and Rot into distance, height, heightDamping and rotationDamping.
	/// </summary>
	[Serializable]
	public class SmoothFollow
	{
		public float Distance;

		public float Hieght;

		public float SmoothHieght;

		public float Rot;
	}
}
