/*
 * A chase camera for a target vehicle, driven by an internal rig of empty GameObjects. Awake
 * creates the rig and Start chains it: follower tracks the vehicle, follower2 orbits by pitch and
 * yaw, follower3 sits back by distance, follower4 tilts. Start must run after target is assigned,
 * since Update and FixedUpdate read targetScript whenever target is non-null. Update turns input
 * into camAxis, distance, field of view, orbit angles and the look-forward state. FixedUpdate then
 * moves follower and places the camera, either detached (pos 0) or parented to the vehicle or
 * perspective.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	//BOOLS
	float initialDistance = 6.0f;
	/// <summary>
	/// Recomputed each FixedUpdate: moveLerp from stick deflection, clamped 1 to 10. moveLerp2 is
	/// 0.2 while locked, airborne, with no input and the camera facing within about 45 degrees of
	/// the vehicle's heading, else 1.
	/// </summary>
	float moveLerp = 1.0f;
	float moveLerp2 = 1.0f;
	/// <summary>
	/// lookForward is the facing in effect and wantsLookForward the one requested; Update copies
	/// the request across only when locked or pos &gt; 0.
	/// </summary>
	bool lookForward = true;
	bool wantsLookForward = true;

	//FLOATS
	public float distance = 6.0f;
	public float boostFOV = 80.0f;
	public float angle = 25.0f;
	public float angle2 = -15.0f;
	public float modeAngle = 135.0f;
	public float modeAngle2 = 40.0f;
	public float inCarAngle = 60.0f;
	public float camDistance = 7.0f;

	//OTHER FLOATS
	float delta;
	float fixedDelta;
	bool locked;
	float initialFOV;
	/// <summary>
	/// Records the camAngleChange already folded into angle and angle2, so repeated Start calls
	/// replace it instead of stacking it.
	/// </summary>
	float angleChange;
	Transform follower;
	GameObject tempFollow;
	Transform follower2;
	GameObject tempFollow2;
	Transform follower3;
	GameObject tempFollow3;
	Transform follower4;
	GameObject tempFollow4;
	Transform perspective;
	GameObject tempPerspective;
	/// <summary>
	/// Ramps from 0 to 1 by delta*0.005 per Update (200 frames at delta 1) and scales how fast
	/// follower turns toward unlockedDirection.
	/// </summary>
	float lerpSpeed;
	Vector3 upDirection;
	/// <summary>
	/// upDirectionLerpless is the unsmoothed up vector that the terrain ray casts against.
	/// </summary>
	Vector3 upDirectionLerpless;
	/// <summary>
	/// Heading the rig turns toward while unlocked; it drifts toward the velocity direction once
	/// speed exceeds 5.
	/// </summary>
	Vector3 unlockedDirection;
	float lockDirLerp;
	VehicleParent targetScript;
	Vector2 camAxis;
	bool lookBackButton;
	bool lookBackButtonDown;
	DamageDetect damageDetect;

	//CAMERA
	Camera gameCam;

	//OTHER
	public Transform target;
	public bool mode;
	public int pos;

	void Awake(){
		// The starting field of view is the baseline that the camera eases back to when not
		// boosting.
		initialFOV = gameObject.GetComponent<Camera>().fieldOfView;
		gameCam = gameObject.GetComponent<Camera>();
		tempFollow = new GameObject();
		follower = tempFollow.transform;
		tempFollow2 = new GameObject();
		follower2 = tempFollow2.transform;
		tempFollow3 = new GameObject();
		follower3 = tempFollow3.transform;
		tempFollow4 = new GameObject();
		follower4 = tempFollow4.transform;
		tempPerspective = new GameObject();
		perspective = tempPerspective.transform;
	}

	// Use this for initialization
	public void Start () {

		if(target != null){
			targetScript = target.gameObject.GetComponent<VehicleParent>();
			damageDetect = target.gameObject.GetComponent<DamageDetect>();
		}

		//DONT START IF NO CAR
		if (target != null) {

			//CAMERAS
			if(targetScript != null){
				// The vehicle's camAngleChange raises the orbit pitch and lowers the tilt by the
				// same amount, e.g. 10 turns 25/-15 into 35/-25; a later Start swaps the change it
				// applied for the current vehicle's.
				angle += targetScript.camAngleChange - angleChange;
				angle2 -= targetScript.camAngleChange - angleChange;
				angleChange = targetScript.camAngleChange;
			}
			initialDistance = distance;
			follower.localPosition = Vector3.zero;
			follower.localEulerAngles = Vector3.zero;
			// Chaining the transforms makes follower3 orbit follower at pitch angle and depth
			// distance, e.g. 6 units back along a 25 degree slope, with follower4 tilted by
			// angle2.
			follower2.parent = follower;
			follower2.localPosition = Vector3.zero;
			follower2.localEulerAngles = new Vector3(angle, 0, 0);
			follower3.parent = follower2;
			follower3.localPosition = new Vector3(0, 0, -distance);
			follower3.localEulerAngles = Vector3.zero;
			follower4.parent = follower3;
			follower4.localPosition = Vector3.zero;
			follower4.localEulerAngles = new Vector3(angle2, 0, 0);

			//UP DIRECTION
			upDirection = target.up;
			upDirectionLerpless = upDirection;

			//UNLOCKED DIRECTION
			unlockedDirection = target.forward;
		}
	}

	// Update is called once per frame
	void Update () {

		//DELTA
		delta = ControlScript.delta;

		//CAM AXIS
		camAxis = new Vector2(Input.GetAxis(ControlScript.camAxisXStatic), Input.GetAxis(ControlScript.camAxisYStatic)).normalized * Mathf.Clamp01(new Vector2(Input.GetAxis(ControlScript.camAxisXStatic), Input.GetAxis(ControlScript.camAxisYStatic)).magnitude);

		//LOOK BACK BUTTON
		lookBackButton = Input.GetButton(ControlScript.lookBackButtonStatic);
		lookBackButtonDown = Input.GetButtonDown(ControlScript.lookBackButtonStatic);

		//CAMERAS
		if(target != null){
			if(targetScript.hitSource != null){
				// While the hit sound plays during a crash, the distance pulls in to
				// initialDistance-1 at rate delta; otherwise it drifts back at delta*0.01.
				distance = Mathf.Lerp(distance, targetScript.hitSource.isPlaying && targetScript.crashing? initialDistance - 1.0f : initialDistance, delta * (targetScript.hitSource.isPlaying? 1 : 0.01f));
			} else {
				distance = initialDistance;
			}
			follower3.localPosition = new Vector3(0, 0, Mathf.Lerp(follower3.localPosition.z, -distance, delta*0.1f));
		}

		//LERP SPEED
		lerpSpeed = Mathf.Min(1, lerpSpeed + delta*0.005f);

		//CAMERA FIELD OF VIEW
		if (target != null) {
			gameCam.fieldOfView = Mathf.Lerp(gameCam.fieldOfView, targetScript.boosting? boostFOV : initialFOV, 0.003f*delta);

			//CAMERA CONTROL
			if(pos == 0){
				// Engine volume factor is distance*0.2 clamped to 0.3..1, e.g. 4 units gives 0.8
				// and 10 gives 1; other positions fix it at 0.35.
				targetScript.volumeFactor = Mathf.Min (new float[]{1, Mathf.Max(0.3f, Vector3.Distance(transform.position, target.position) * 0.2f)});
				if(!mode){
					// Free orbit yaw is x*(90-45|y|), mirrored about 180 when the stick is pulled
					// down. For example, x 0.5 and y 0 give 45, while x 0.5 and y -0.5 give
					// 146.25.
					follower2.localEulerAngles = new Vector3(angle, camAxis.y < 0? 180 - camAxis.x *(90 - 90 * Mathf.Abs(camAxis.y)*0.5f) : camAxis.x *(90 - 90 * Mathf.Abs(camAxis.y)*0.5f) , follower2.localEulerAngles.z);
					follower4.localEulerAngles = new Vector3(angle2, follower4.localEulerAngles.y, follower4.localEulerAngles.z);
				} else {
					// In mode the stick adds up to 10 degrees of pitch and x*modeAngle of yaw, and
					// the yaw is turned 180 while looking back.
					follower2.localEulerAngles = new Vector3(angle + camAxis.y * 10.0f, camAxis.x * modeAngle - (lookForward && !lookBackButton? 0 : 180), follower2.localEulerAngles.z);
					follower4.localEulerAngles = new Vector3(angle2  - camAxis.y * modeAngle2, follower4.localEulerAngles.y, follower4.localEulerAngles.z);
				}
			} else {
				targetScript.volumeFactor = 0.35f;
			}
			// Look-back triggers are the button held in pos 0, the button pressed in other
			// positions, already facing back with no sideways stick, or the stick pulled down in
			// free orbit. Reversing below -1 requests look-back, and the yaw snaps to 180 only
			// without sideways input or in mode.
			if(lookBackButton && pos == 0 || lookBackButtonDown && pos > 0 || !lookForward && camAxis.x == 0 || camAxis.y < 0 && Mathf.Abs(camAxis.x) < 1 && !mode && pos == 0){
				if(targetScript.forwardSpeed < -1){
					wantsLookForward = false;
				}
				if(Mathf.Abs(camAxis.x) == 0 || mode){
					follower2.localEulerAngles = new Vector3(follower2.localEulerAngles.x, 180 + (mode? camAxis.x * modeAngle : 0), follower2.localEulerAngles.z);
				}
			}
			// Runs after the look-back block, so a forward request in the same frame wins.
			if(targetScript.forwardSpeed > 1 || camAxis.y > 0 && !mode && pos == 0 || pos > 0 && lookBackButtonDown && !lookForward){
				wantsLookForward = true;
			}

			//LOCK LOOK FORWARD
			if(locked || pos > 0){
				// Unlocked in pos 0, the camera is always treated as facing forward.
				lookForward = wantsLookForward;
			} else {
				lookForward = true;
			}
		}
	}

	void FixedUpdate () {

		//FIXED DELTA
		fixedDelta = ControlScript.fixedDelta;

		//LERP DIRECTION
		if (target != null) {

			//PERSPECTIVE
			perspective.position = target.position;
			perspective.rotation = Quaternion.Lerp(perspective.rotation, Quaternion.LookRotation(targetScript.norm.transform.forward, target.up), 0.1f*fixedDelta);

			//STANDARD
			if(pos == 0){
				transform.parent = null;

				//MOVE LERP 2
				moveLerp2 = locked && !targetScript.oneGrounded && camAxis.x == 0 && camAxis.y == 0 && !lookBackButton && Vector3.Dot(target.forward, transform.forward ) > 0.7f ? 0.2f : 1;
				
				//ROLL CAMERA
				if(!targetScript.camRoll || (!targetScript.rollCrash && targetScript.crashing)){
					upDirection = Vector3.Lerp (upDirection, Vector3.up, 0.01f * fixedDelta);
					upDirectionLerpless = Vector3.up;
					follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.AngleAxis(target.eulerAngles.y, Vector3.up), fixedDelta*0.1f);
					follower.position = target.TransformPoint (target.rigidbody.centerOfMass);
				} else {
					upDirection = Vector3.Lerp (upDirection, targetScript.normalAverage, 0.01f * fixedDelta);
					upDirectionLerpless = targetScript.normalAverage;
					follower.rotation = Quaternion.Lerp(follower.rotation, targetScript.norm.transform.rotation, fixedDelta*0.1f);
					follower.position = target.TransformPoint (target.rigidbody.centerOfMass);
				}

				//LOCK DIRECTION
				lockDirLerp = Mathf.Abs(Vector3.Dot(target.rigidbody.velocity.normalized, Vector3.up)) < 0.7f || Vector3.Dot(unlockedDirection, target.rigidbody.velocity.normalized) < 0.2f ? 0.1f : 0.01f;
				if(target.rigidbody.velocity.sqrMagnitude > 25){
					if(locked){
						unlockedDirection = target.forward;
					} else {
						unlockedDirection = Vector3.Lerp (unlockedDirection, target.rigidbody.velocity.normalized, lockDirLerp*fixedDelta);
					}
				}

				//LERP DIRECTION
				if(!locked){
					follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.LookRotation(unlockedDirection, upDirection), lerpSpeed*fixedDelta);
				}

				//MOVE LERP
				moveLerp = Mathf.Clamp(Mathf.Abs(camAxis.x)*10, 1, 10);

				//DIRT PITCH EFFECT
				if (targetScript.oneGrounded) {
					// Adds a pitch wobble at 40 radians per second while grounded, at 0.05 degrees
					// times min(1,|speed|/80); at speed 40 that is 0.025 degrees.
					follower2.localEulerAngles = new Vector3(
						follower2.localEulerAngles.x + Mathf.Sin (Time.time*40)*0.05f*Mathf.Min(1, Mathf.Abs(targetScript.forwardSpeed/80)),
						follower2.localEulerAngles.y,
						follower2.localEulerAngles.z);
				}

				//TERRAIN COLLISION
				RaycastHit hit;
				float cameraRaycast = 0;
				// A ray of up to 3 units along the unsmoothed down direction counts only while
				// locked; a hit on a Spikes-tagged collider reads as no hit.
				if (Physics.Raycast (transform.position, -upDirectionLerpless, out hit, 3.0f) && locked) {
					if (hit.collider.tag != "Spikes") {
						cameraRaycast = hit.distance;
					} else {
						cameraRaycast = 3.0f;
					}
				} else {
					cameraRaycast = 3.0f;
				}
				
				//MOVE CAMERA
				if (damageDetect && damageDetect.isCrashed) {
					transform.position = target.position - new Vector3 (0, -3.5f, camDistance);
					transform.LookAt(target.position);
				} else {
					transform.position = target.position - new Vector3 (0, -3.5f, camDistance);
					// Dividing by timeScale and multiplying by its ceiling keeps the turn rate
					// steady in slow motion. At timeScale 0.5 the rate is 0.2*fixedDelta, and at 0
					// the ceiling is 0, so rotation freezes.
					transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3(10, camAxis.x * inCarAngle + (!lookForward || lookBackButton? 180 : 0), 0)), 0.1f*fixedDelta / Mathf.Max(0.0001f, Time.timeScale) * Mathf.Ceil(Time.timeScale));
				}
			} else {

				//FORWARD PARENT AND DISTANCE
				transform.parent = targetScript.wheels.Length > 1? target : perspective;
				// Only pos 1 swaps between the camBack and camForward offsets; higher positions
				// keep their current local position.
				if(pos == 1){
					if(!lookForward || lookBackButton){
						transform.localPosition = targetScript.camBack;
					} else {
						transform.localPosition = targetScript.camForward;
					}
				}

				//ROTATION
				transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3(camAxis.y * -inCarAngle, camAxis.x * inCarAngle + (!lookForward || lookBackButton? 180 : 0), 0)), 0.1f*fixedDelta / Mathf.Max(0.0001f, Time.timeScale) * Mathf.Ceil(Time.timeScale));
			}
		}
	}
}
