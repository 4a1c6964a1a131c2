/*
 * Moves the checkpoint object to a given x and z while keeping its own height.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public GameObject checkpoint;

	public void RepositionCheckPoint(Vector3 cPosition)
	{
		 checkpoint.transform.position = new Vector3(cPosition.x, checkpoint.transform.position.y, cPosition.z);
	}

}
