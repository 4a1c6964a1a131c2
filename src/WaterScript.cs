using UnityEngine;

/// <summary>
/// Every physics step, applies drag, a push along flow and buoyancy to whatever rigidbody is inside
/// this trigger.
/// </summary>
public class WaterScript : MonoBehaviour {
	public Vector3 flow;
	public bool ignoreWheelColliders;
	float forceFactor = 1;

	/// <summary>
	/// The drag factor depends on heading: with the flow (dot 1) it is 0, across it (dot 0) it is
	/// .1, and against it (dot -1) it is .2, times forceFactor.
	/// </summary>
	void OnTriggerStay(Collider trig){
		//forceFactor tripple when underwater
		forceFactor = ignoreWheelColliders? 3 : 1;

		//if triggering with a rigidbody
		if (trig.attachedRigidbody) {
			//if ignoring wheelcolliders, and triggering with a wheelcollider, dont do anything (like slowing down)
			if(!ignoreWheelColliders || (ignoreWheelColliders && ( trig.GetType() != typeof(WheelCollider) && !trig.GetComponent<WheelEnhance>())) ){
				//slow rigidbody down

				trig.attachedRigidbody.AddForceAtPosition (
					-trig.attachedRigidbody.GetPointVelocity (trig.bounds.center)
					* (.1f - .1f*Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity (trig.bounds.center).normalized) )
					* forceFactor,
					trig.bounds.center
					,ForceMode.Acceleration );

				//push rigidbody forwards if going slower than flow, or if not going same direction as flow (so null velocity doesnt freeze it in the middle of river)
				if (trig.attachedRigidbody.GetPointVelocity (trig.bounds.center).sqrMagnitude < flow.sqrMagnitude || 
					Vector3.Dot(flow.normalized, trig.attachedRigidbody.GetPointVelocity(trig.bounds.center).normalized) < .9f) {
					trig.attachedRigidbody.AddForceAtPosition (flow * 100 * forceFactor, trig.bounds.center);
				}

				// Lift applies only to vehicles and only when flow is not downward. Density 0.5
				// gives Clamp(1.5)=1.5, so 0.3 g upward; density 2 or more gives none.
				if(trig.attachedRigidbody.GetComponent<VehicleParent>() && flow.y >= 0){
					trig.attachedRigidbody.AddForceAtPosition (
						-Physics.gravity * .2f * Mathf.Clamp(2-trig.attachedRigidbody.GetComponent<VehicleParent>().density, 0, 2) * //buoyancy
						forceFactor,
						trig.bounds.center,
						ForceMode.Acceleration );
				}
			}
		}
	}
}
