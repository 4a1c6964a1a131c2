/*
 * Each physics step, moves to the player car's position and casts a ray 10 units down against the
 * Road layer only. It stores in OnRoad whether the ray hit; isOnRoad returns the same flag.
 */
using UnityEngine;

public class OnRoadDetector : MonoBehaviour {

    private Transform car;
    public bool OnRoad;
    private Transform _transform;
	// Use this for initialization
	void Start () {
        car = ControlScript.newVehicle.gameObject.transform;
        _transform = transform;
	}

    void FixedUpdate(){
         RaycastHit hit = new RaycastHit();
         _transform.position = car.transform.position;
        
        int layerMask = 1 << LayerMask.NameToLayer("Road");
          // The ray uses this object's local down; its position follows the car, but its rotation
          // does not.
          if (Physics.Raycast(_transform.position, _transform.TransformDirection(Vector3.down), out hit, 10,layerMask))
        {
            OnRoad = true;
        }
        else{
            OnRoad = false;
        }
    }
    public bool isOnRoad
    {
        get
        {
            return OnRoad;

        }
    }

}
