/*
 * Keeps this object at the player car's x, at y 0 and 10 units ahead on z every physics step, and
 * lets other code start and stop its nitrous particles; in the editor it draws a translucent green
 * box at its position.
 */
using UnityEngine;

public class NitrousEffect : MonoBehaviour
{
	private Transform car;

	private Transform objTransform;

	private VehicleParent targetScript;

	public ParticleSystem nitrousParticle;

	private void Start()
	{
		this.car = ControlScript.newVehicle.gameObject.transform;
		this.objTransform = base.transform;
		if (this.car != null)
		{
			this.targetScript = this.car.gameObject.GetComponent<VehicleParent>();
		}
	}

	private void FixedUpdate()
	{
		this.objTransform.position = new Vector3(this.car.position.x, 0f, this.car.position.z + 10f);
	}

	public void EmitNitrousParticle()
	{
		this.nitrousParticle.Play();
	}

	public void StopNitrousParticle()
	{
		this.nitrousParticle.Stop();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = new Color(0f, 1f, 0f, 0.4f);
		Gizmos.DrawCube(base.transform.position, new Vector3(10f, 2f, 2f));
	}
}
