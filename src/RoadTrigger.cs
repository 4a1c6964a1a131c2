/*
 * A trigger on a road segment. When the player enters, RoadCreator adds the next part. When the
 * player leaves, the blocker moves 10 units behind the trigger on z.
 */
using UnityEngine;

public class RoadTrigger : MonoBehaviour {

	public RoadCreator roadCreator;
	public Transform roadBlocker;
	void Start () {
		// Requires a RoadCreator on an object tagged "RoadManager".
		roadCreator = GameObject.FindGameObjectWithTag ("RoadManager").gameObject.GetComponent<RoadCreator>();
	}

	#region Trigger Events
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			roadCreator.AddNewPart ();
		}

	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			AddRoadBlocker();
		}
	}
	#endregion

	private void AddRoadBlocker()
	{
		Vector3 blockerPosition = new Vector3 (
			this.gameObject.transform.position.x,
			this.gameObject.transform.position.y,
			this.gameObject.transform.position.z - 10);
		roadBlocker.transform.position = blockerPosition;
	}
}
