using UnityEngine;

/// <summary>
/// The car's drive state. Each physics step it reads ControlScript's static inputs, drives the
/// forward speed toward the current top speed, brakes, steers, burns boost while boosting, lets
/// the sideways slide fade by the wheels' side grip, and moves its Rigidbody. Speeds are in km/h.
/// </summary>
public class VehicleParent : MonoBehaviour
{
	public CarWheelColScript[] wheels;
	public bool autoShift = true;

	//SPEEDS
	public float maxDrive = 160;		//speed the engine drives to
	public float tempMaxSpeed = 160;	//current top speed; lower than maxDrive while held back
	public float forceMaxSpeed = 220;	//no speed goes past this, boost included
	public float acceleration = 30;		//km/h gained per second at full throttle
	public float brakeForce = 80;		//km/h lost per second at full brake
	public float drag = 5;				//km/h lost per second with no throttle
	public float steerRate = 60;		//degrees turned per second at full lock
	public float sideGripRate = 4;		//how fast a side grip of 1 stops the slide
	public float driftSpeed = 10;		//side speed from which the car counts as drifting

	//BOOST
	public float boost = 1;				//tank, 0 to 1
	public float boostBurnRate = 1;		//tenths of the tank burnt per second
	public float boostPower = 1;		//extra acceleration while boosting, times acceleration
	public int boostType = 1;			//3 and 4 lift the top speed to forceMaxSpeed while boosting
	[System.NonSerialized]
	public bool boosting;

	//STATE
	[System.NonSerialized]
	public float forwardSpeed;
	[System.NonSerialized]
	public float sideSpeed;
	[System.NonSerialized]
	public float velMag;
	[System.NonSerialized]
	public bool drifting;
	[System.NonSerialized]
	public float driftDist;
	[System.NonSerialized]
	public bool oneGrounded;
	[System.NonSerialized]
	public bool allGrounded;
	[System.NonSerialized]
	public bool crashing;
	[System.NonSerialized]
	public Vector3 normalAverage = Vector3.up;
	public float density = 1;

	//CAMERA
	public Transform norm;
	public Camera hoodCam;
	public float camZoom;
	public float camAngleChange;
	public Vector3 camBack = new Vector3(0, 1, -5);
	public Vector3 camForward = new Vector3(0, 1, 5);
	public bool camRoll = true;
	public bool rollCrash;

	//SOUND
	public AudioSource engine;
	public AudioSource hitSource;
	public float minPitch = 0.5f;
	public float maxPitch = 2;
	[System.NonSerialized]
	public float volumeFactor = 1;

	//FREE ROAD POWER-UP
	public ParticleSystem policePowerupEffect;
	public AudioSource policePowerUpSound;

	float groundHeight;
	float verticalSpeed;
	Vector3 lastVelocity;

	void Start()
	{
		groundHeight = transform.position.y;
	}

	void OnEnable()
	{
		GameInfo.ToggleInvincibility += SetInvincible;
	}

	void OnDisable()
	{
		GameInfo.ToggleInvincibility -= SetInvincible;
	}

	/// <summary>
	/// While invincible the car passes through obstacles and traffic.
	/// </summary>
	void SetInvincible(bool invincible)
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Obsticles"), invincible);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Traffic"), invincible);
	}

	void OnCollisionEnter(Collision collision)
	{
		crashing = true;
		if (hitSource)
			hitSource.Play();
	}

	void OnCollisionExit(Collision collision)
	{
		crashing = false;
	}

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		Rigidbody body = rigidbody;

		// A velocity changed by someone else (a reset, a continue, a ramp) is taken over.
		if (body.velocity != lastVelocity)
		{
			Vector3 local = transform.InverseTransformDirection(body.velocity);
			forwardSpeed = local.z * 3.6f;
			sideSpeed = local.x * 3.6f;
			verticalSpeed = body.velocity.y;
		}

		if (transform.position.y <= groundHeight && verticalSpeed <= 0)
		{
			transform.position = new Vector3(transform.position.x, groundHeight, transform.position.z);
			verticalSpeed = 0;
			oneGrounded = allGrounded = true;
			normalAverage = Vector3.up;
		}
		else
		{
			oneGrounded = allGrounded = false;
			verticalSpeed += Physics.gravity.y * dt;
		}

		Boost(dt);
		if (oneGrounded)
		{
			Drive(dt);
			Steer(dt);
		}

		drifting = oneGrounded && Mathf.Abs(sideSpeed) > driftSpeed;
		driftDist = drifting ? driftDist + Mathf.Abs(sideSpeed) / 3.6f * dt : 0;

		body.velocity = transform.forward * (forwardSpeed / 3.6f) + transform.right * (sideSpeed / 3.6f) + Vector3.up * verticalSpeed;
		lastVelocity = body.velocity;
		velMag = body.velocity.magnitude * 3.6f;

		if (norm && norm != transform)
		{
			norm.position = transform.position;
			norm.rotation = Quaternion.LookRotation(transform.forward, normalAverage);
		}
		if (engine)
		{
			engine.pitch = Mathf.Lerp(minPitch, maxPitch, Mathf.Abs(forwardSpeed) / tempMaxSpeed) * Time.timeScale;
			engine.volume = volumeFactor;
		}
	}

	/// <summary>
	/// Boost burns while the button is held and the tank is not empty; an empty tank lets go of the
	/// button.
	/// </summary>
	void Boost(float dt)
	{
		boosting = ControlScript.boostBtn && boost > 0;
		if (!boosting)
			return;
		boost = Mathf.Max(0, boost - boostBurnRate * 0.1f * dt);
		if (boost <= 0)
		{
			boosting = false;
			ControlScript.boostBtn = false;
		}
	}

	void Drive(float dt)
	{
		float topSpeed = Mathf.Min(maxDrive, tempMaxSpeed);
		float gain = acceleration * Mathf.Max(0, ControlScript.accelAxisStatic);
		if (boosting)
		{
			gain = acceleration * (1 + boostPower);
			if (boostType > 2)
				topSpeed = forceMaxSpeed;
		}
		if (ControlScript.brakeAxisStatic > 0)
			forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0, brakeForce * ControlScript.brakeAxisStatic * dt);
		else if (gain > 0)
			forwardSpeed = forwardSpeed < topSpeed ? Mathf.Min(topSpeed, forwardSpeed + gain * dt) : Mathf.MoveTowards(forwardSpeed, topSpeed, acceleration * dt);
		else
			forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0, drag * dt);
		forwardSpeed = Mathf.Min(forwardSpeed, forceMaxSpeed);
	}

	/// <summary>
	/// Turning leaves part of the old velocity sideways; the wheels' side grip takes it away again,
	/// slowly on drift grip.
	/// </summary>
	void Steer(float dt)
	{
		float turn = ControlScript.steerAxisStatic * steerRate * Mathf.Clamp01(Mathf.Abs(forwardSpeed) / 30) * dt;
		if (turn != 0)
		{
			transform.rotation = transform.rotation * Quaternion.Euler(0, turn, 0);
			float rad = turn * Mathf.Deg2Rad, cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
			float forward = forwardSpeed * cos + sideSpeed * sin;
			sideSpeed = sideSpeed * cos - forwardSpeed * sin;
			forwardSpeed = forward;
		}
		float grip = 0;
		foreach (CarWheelColScript wheel in wheels)
			grip += wheel.sideGrip / wheels.Length;
		if (wheels.Length == 0)
			grip = 1;
		sideSpeed *= Mathf.Max(0, 1 - grip * sideGripRate * dt);
	}
}
