/*
 * When the player drives through, one coin particle is emitted two units above this trigger and
 * the controller moves the checkpoint ahead, adding checkPointTime seconds.
 */
using UnityEngine;

public class CheckPointTrigger : MonoBehaviour
{
	public CheckPointController checkPointController;

	///set as new check point , add time 
	public int checkPointTime;
	
	public ParticleSystem coinPickEffect;

	public Transform coinEffectHolder;

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			coinEffectHolder.position = transform.position + new Vector3(0f, 2f, 0f);
			coinPickEffect.Emit(1);
			checkPointController.RepositionCheckPoint(checkPointTime);
		}
	}
}
