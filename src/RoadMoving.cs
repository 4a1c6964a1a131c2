/*
 * Moves this object backward along its local z at 140 units per second, independent of frame rate.
 */
using UnityEngine;

public class RoadMoving : MonoBehaviour {

    public Transform car;
	void Start () {
        car = ControlScript.newVehicle.gameObject.transform;
	
	}
	void Update () {
        transform.Translate(new Vector3(0,0,Time.deltaTime*-140));
	
    }
}
