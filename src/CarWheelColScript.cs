/*
 * Sizes a wheel's collider setup from inspector values. Awake caches the WheelCollider, the
 * WheelEnhance components of the optional capsules, and the CarWheelScript on visualWheel. Start
 * adapts the wheel for one- or two-wheel vehicles, snapshots initial values, clamps widths and
 * sizes the capsules. FixedUpdate derives camber from caster and zeroes steering on unsteered
 * wheels.
 */
using UnityEngine;

public class CarWheelColScript : MonoBehaviour {

	[System.NonSerialized]
	public bool invert;
	[System.NonSerialized]
	public bool initialSteered;
	[System.NonSerialized]
	public bool initialInverseSteer;
	[System.NonSerialized]
	public float initialGrip = 1;
	[System.NonSerialized]
	public float initialSideGrip = 1;
	[System.NonSerialized]
	public float wideFric = 1;
	[System.NonSerialized]
	public float initialRadius;

	//BOOLS
	public bool steered;
	public bool driven;
	public bool inverseSteer;
	public bool ebrake;

	//FLOATS
	public float camber;
	public float caster;
	public float grip = 1;
	public float sideGrip = 1;
	public float poppedRadius;
	public float width;
	public float rimWidth;

	//COLLIDERS
	public CapsuleCollider wideCol;
	public CapsuleCollider vertCol;
	WheelEnhance wideColWheelEnhance;
	WheelEnhance vertColWheelEnhance;

	//WHEEL STUFF
	WheelCollider wheelCol;
	public CarWheelScript carwheelScript;
	public Transform visualWheel;


	void Awake(){
		wheelCol = GetComponent<WheelCollider>();
		if (wideCol) wideColWheelEnhance = wideCol.GetComponent<WheelEnhance>();
		if (vertCol) vertColWheelEnhance = vertCol.GetComponent<WheelEnhance>();
		carwheelScript = visualWheel.GetComponent<CarWheelScript>();
	}

	// Use this for initialization
	void Start () {

		//RIDE PLANE
		if (carwheelScript.carScript.wheels.Length == 1) {
			steered = false;
			inverseSteer = false;
			camber = 0;
		}
		if(carwheelScript.carScript.wheels.Length == 2){
			camber = 0;
		}

		//DEFAULT VALUES
		initialSteered = steered;
		initialInverseSteer = inverseSteer;
		initialRadius = wheelCol.radius;
		initialGrip = grip;
		initialSideGrip = sideGrip;

		//CLAMP WIDTH
		width = Mathf.Min(width, wheelCol.radius - 0.01f);
		rimWidth = Mathf.Min(rimWidth, poppedRadius - 0.01f);

		//WIDE FRIC
		wideFric = 1 + (width-0.15f)*0.1f;

		if (vertCol && wideCol) {

			//SET WIDTH PROPERTIES
			vertCol.transform.localPosition = new Vector3 (vertCol.transform.localPosition.x, wheelCol.radius * 0.5f, vertCol.transform.localPosition.z);
			wideCol.radius = width;
			vertCol.radius = width;

			//ASSIGN COLLIDERS
			wideCol.height = wheelCol.radius * 2;
			vertCol.height = wheelCol.radius;
			wideColWheelEnhance.poppedRadius = rimWidth;
			wideColWheelEnhance.poppedHeight = poppedRadius * 2.0f;
			vertColWheelEnhance.poppedRadius = rimWidth;
			vertColWheelEnhance.poppedHeight = poppedRadius;
			wideColWheelEnhance.car = carwheelScript.car;
			vertColWheelEnhance.car = carwheelScript.car;
		}
	}

	void FixedUpdate () {

		//CASTER
		if (caster != 0) {
			// Camber follows steering, e.g. caster 5 at a 20 degree steer gives 1.
			camber = caster * wheelCol.steerAngle * 0.01f;
		}

		//STEER
		if (!steered) {
			wheelCol.steerAngle = 0;
		}
	}

	void OnDrawGizmosSelected() {
	}
}
