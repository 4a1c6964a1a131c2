/*
 * Handles a pickup on the road. Picking up invincibility emits particles, moves the pickup far off
 * the road, switches invincibility on in GameInfo and hides the renderer for three seconds.
 * ShowPowerUp moves the pickup back in front of the car, but only after the car has passed it.
 * DisableInvincibility waits out the invincibility time, turns collisions back on and tells
 * GameInfo to end invincibility.
 */
using UnityEngine;
using System.Collections;

public class PowerUp : MonoBehaviour 
{
	public PowerUpType PowerUpActive;
	private GameInfo gameInfo;
	private VehicleParent vehicleScript;
	private Transform car;
	private Vector3 initPosition;
	private Transform parentTransform;
	public AudioClip PowerUpPickSound;
	public CoinParticleEmitter particles;

	#region Events
	void Start () {
		gameInfo = GameObject.FindGameObjectWithTag ("GameInfo").GetComponent<GameInfo> ();
        // Needs the player vehicle to exist before this Start runs.
        vehicleScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		car = vehicleScript.transform;
		parentTransform = this.transform.parent;
		initPosition = parentTransform.position;
		// Passing false turns collisions on between vehicles and obstacles or traffic, undoing any
		// ignore set earlier.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Obsticles") , false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Traffic") , false);

	}
	#endregion

	#region PowerUp Methods
	public void PickUpPowerUp(){
		switch(PowerUpActive){
		case PowerUpType.Invencibilty:
			particles.EmitParticle(parentTransform);
			// Parks the pickup 1000 units up so the car cannot touch it again until ShowPowerUp
			// moves it back.
			parentTransform.position = new Vector3(0f,1000f, 0f);
			gameInfo.setInvincibilityState(true);
			StartCoroutine (PickUpEffect ());
			break;
		case PowerUpType.Nitro:
			// Nitro has no effect yet.
			break;
		default:
			break;
		}

	}

	public void ShowPowerUp(Vector3 showPosition)
	{
		// The pickup only moves once it lies behind the car on z. A pickup still ahead of the car
		// stays where it is.
		if (parentTransform.position.z < car.transform.position.z) {
			parentTransform.position = showPosition + new Vector3 (0, 2f, 0);
			this.gameObject.renderer.enabled = true;
		}
	}


	private IEnumerator DisableInvincibility(){
		yield return new WaitForSeconds (gameInfo.invincibilityTime);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Obsticles") , false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Vehicles"), LayerMask.NameToLayer("Traffic") , false);
		gameInfo.DisableInvincibility ();
	}
	#endregion

	#region Pick Up Effect
	private IEnumerator PickUpEffect(){
		this.gameObject.renderer.enabled = false;
		
		yield return new WaitForSeconds (3f);

		this.gameObject.renderer.enabled = true;
	}
	#endregion
}
