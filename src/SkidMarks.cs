/*
 * Keeps a trail renderer just above the ground under one wheel and turns it on only while that
 * wheel's CarWheelScript reports skidding.
 */
using UnityEngine;

public class SkidMarks : MonoBehaviour {

	public WheelCollider CorrespondingCollider;
	public GameObject skidMarkPrefab;
	public CarWheelScript carWheelScript;
	private TrailRenderer skidMark;

	void Awake () {
		carWheelScript = gameObject.GetComponent<CarWheelScript>();
	}
	
	void Start () {
		skidMarkPrefab.SetActive(true);
		skidMark = skidMarkPrefab.GetComponent<TrailRenderer>();
	}

	void Update() {

		RaycastHit WheelHit;
		Vector3 tempSpring = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		// The ray goes down from the wheel centre as far as suspension travel plus radius. On a
		// hit the trail sits 0.1 units above the ground; with no hit it keeps its last position.
		if(Physics.Raycast(tempSpring, -CorrespondingCollider.transform.up, out WheelHit, Mathf.Abs(CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)))
			skidMarkPrefab.transform.position = WheelHit.point + CorrespondingCollider.transform.up * 0.1f; 
		
		// The trail is switched on or off every frame, so a skid that ends stops drawing right
		// away.
		if(carWheelScript.nowSkidding)
			skidMark.enabled = true;
		else
			skidMark.enabled = false;

	}
}
