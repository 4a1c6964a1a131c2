/*
 * Crashes the player's car through the chase manager when an object tagged Player collides with
 * it.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour
{
	public ChaseSystemManager chaseSystem;

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			this.chaseSystem.PoliceCrashCar();
		}
	}
}
