/*
 * Gives a wheel's capsule collider its own physics material and updates it each physics step.
 * Awake builds the material from the parent's CarWheelColScript grip and wideFric. Start refreshes
 * it and finds the VehicleParent on car. FixedUpdate aligns the capsule with the wheel's steer
 * angle and camber, and sets its friction from ControlScript's static brake inputs.
 */
using UnityEngine;

public class WheelEnhance : MonoBehaviour {
	CarWheelColScript carWheelColScript;
	VehicleParent vehicleScript;
	WheelCollider wheelCol;

	[System.NonSerialized]
	public Transform car;
	[System.NonSerialized]
	public PhysicMaterial mat;
	[System.NonSerialized]
	public float poppedRadius;
	[System.NonSerialized]
	public float poppedHeight;

	void Awake(){
		carWheelColScript = transform.parent.GetComponent<CarWheelColScript>();
		wheelCol = transform.parent.GetComponent<WheelCollider>();

		mat = new PhysicMaterial ();
		// Setting frictionDirection2 turns on anisotropic friction: the friction2 values apply
		// along local X, and the plain values apply in the other directions.
		mat.frictionDirection2 = Vector3.right;
		mat.dynamicFriction2 = carWheelColScript.grip * carWheelColScript.wideFric * .5f;
		mat.staticFriction2 = carWheelColScript.grip * carWheelColScript.wideFric * .5f;
		mat.bounciness = .5f;
		mat.bounceCombine = PhysicMaterialCombine.Average;

		gameObject.GetComponent<CapsuleCollider>().material = mat;
	}

	public void Start(){
		// Re-reads grip and wideFric so values changed after Awake are used; car is not
		// serialized, so code must assign it before Start runs.
		mat.dynamicFriction2 = carWheelColScript.grip * carWheelColScript.wideFric * .5f;
		mat.staticFriction2 = carWheelColScript.grip * carWheelColScript.wideFric * .5f;

		vehicleScript = car.GetComponent<VehicleParent> ();
	}

	void FixedUpdate () {
		//set rotation back to original, plus some steer
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, wheelCol.steerAngle, carWheelColScript.camber);



		// With grip 1 and wideFric 2, the handbrake gives friction 1, a brake at 0.5 with
		// autoShift off gives 0.3, and otherwise friction is 0 with Minimum combine, so contacts
		// get no friction in those directions.
		if(carWheelColScript.ebrake && ControlScript.ebrakeStaticState){
			mat.dynamicFriction = carWheelColScript.grip * carWheelColScript.wideFric * .5f;
			mat.staticFriction= carWheelColScript.grip * carWheelColScript.wideFric * .5f;
			mat.frictionCombine = PhysicMaterialCombine.Average;
		} 
		else if(!vehicleScript.autoShift && ControlScript.brakeAxisStatic > 0){
			mat.dynamicFriction = carWheelColScript.grip * carWheelColScript.wideFric * .3f * ControlScript.brakeAxisStatic;
			mat.staticFriction = carWheelColScript.grip * carWheelColScript.wideFric * .3f * ControlScript.brakeAxisStatic;
			mat.frictionCombine = PhysicMaterialCombine.Average;
		}
		else{
			mat.dynamicFriction = 0;
			mat.staticFriction = 0;
			mat.frictionCombine = PhysicMaterialCombine.Minimum;
		}
	}
}
