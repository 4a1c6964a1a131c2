/*
 * Keeps an effect object following the player car while it is shown, and parks it at z = -100 when
 * hidden.
 */
using UnityEngine;

public class PowerUpEffect : MonoBehaviour {

	private Transform car;
	public float height = 0.3f;
	private bool effectEnable;
	private Transform objTransform;
	void Start () {
		car = ControlScript.newVehicle.gameObject.transform;
		objTransform = this.transform;
	}
	

	void FixedUpdate () {
		if (effectEnable) {
			// Copies the car's x and z at a fixed height. It runs in FixedUpdate to stay in step
			// with the car's physics.
			objTransform.position = new Vector3 (car.position.x, height, car.position.z);
		} 
	}

	public void ShowEffect()
	{
		effectEnable = true;
	}

	public void HideEffect()
	{
		effectEnable = false;
		objTransform.position = new Vector3(0,0,-100);
	}

	void OnDrawGizmos ()
	{
				// Editor-only translucent blue box marking the effect.
				Gizmos.color = new Color (0, 0, 1, 0.4f);
				Gizmos.DrawCube (this.transform.position, new Vector3(10, 2, 2));
		}
}
