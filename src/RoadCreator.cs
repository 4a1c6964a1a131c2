/*
 * Builds an endless road from pooled segments. Awake places a first common part at the origin and,
 * if another common part exists, a second one snapped to its end. AddNewPart, called by
 * RoadTrigger, sends parts the car has passed back to their pools. It then picks a common or rare
 * part by weight and snaps it after endPoint. Parts move between CommonParts or RareParts and
 * UsedParts, so each part is in exactly one list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RoadPart
{
	public RoadTypes roadType;
	public Transform roadBlock;
	/// <summary>
	/// roadStart and roadEnd are markers that snap one part to the next.
	/// </summary>
	public Transform roadStart;
	public Transform roadEnd;
}

public class RoadCreator : MonoBehaviour {

	public List<RoadPart> CommonParts;
	public List<RoadPart> RareParts;
	public List<RoadPart> UsedParts;
	public RoadPart currentRoadPart;
	public Transform endPoint;
	public float[] displayWeight = {0.9f, 0.1f};
	private Transform car;
	private GameInfo gameInfo;
	private Vector3 forward = Vector3.zero;
	private Vector3 toOther = Vector3.zero;
	private RoadPart roadpart;
	public Transform roadBlocker;

	void Awake () {
		car = ControlScript.newVehicle.gameObject.transform;

		// Requires at least one common part, or indexing throws.
		int randomPart = Random.Range(0,CommonParts.Count);
		currentRoadPart = CommonParts[randomPart];
		CommonParts.RemoveAt(randomPart);
		UsedParts.Add(currentRoadPart);
		currentRoadPart.roadBlock.position =  Vector3.zero;
		endPoint = currentRoadPart.roadEnd;

		if(CommonParts.Count > 0)
		{

		    randomPart = Random.Range(0,CommonParts.Count);
			currentRoadPart = CommonParts[randomPart];
			CommonParts.RemoveAt(randomPart);
			UsedParts.Add(currentRoadPart);
			// Moves the block by the xz gap between the previous endPoint and this part's start,
			// and forces y to 0. For example, with endPoint at z = 100 and a start at z = -20 on a
			// block at z = 0, the block moves to z = 120 and the start lands at 100.
			currentRoadPart.roadBlock.position = new Vector3 (currentRoadPart.roadBlock.position.x, 0,currentRoadPart.roadBlock.position.z) + new Vector3 (endPoint.position.x - currentRoadPart.roadStart.position.x  ,
		                                                                                                                                                0,
		                                                                                                                                                endPoint.position.z - currentRoadPart.roadStart.position.z);
			endPoint = currentRoadPart.roadEnd;
		}
	}

	void Start()
	{
		gameInfo = GameObject.FindGameObjectWithTag ("GameInfo").GetComponent<GameInfo> ();
	}

	#region Add New Road part
	public void AddNewPart()
	{
		forward = Vector3.zero;
		toOther = Vector3.zero;
		for (int i = 0; i < UsedParts.Count; i++) {
			forward = UsedParts [i].roadEnd.TransformDirection (Vector3.forward);
			toOther = (car.transform.position - UsedParts [i].roadEnd.position);
				// A positive z difference means the car is past this part's end.
				if (toOther.z > 0) {
					roadpart = null;
					roadpart = UsedParts [i];
					UsedParts.RemoveAt (i);
						switch (roadpart.roadType) {
						case RoadTypes.Common:
							CommonParts.Add (roadpart);
							break;
						case RoadTypes.Rare:
							RareParts.Add (roadpart);
							break;
						}
					// RemoveAt shifts the later parts down, so the scan restarts from index 0
					// after the loop increments.
					i = -1;
				}
		}

		#region Weighted random
		
		if (gameInfo != null && gameInfo.currentDifficultyInfo != null) {
						// Difficulty settings override the inspector weights when available.
						displayWeight [0] = gameInfo.currentDifficultyInfo.CommonRoadsWeight;
						displayWeight [1] = gameInfo.currentDifficultyInfo.RareRoadsWeight;
				} 
		// The returned index chooses the category: 0 for common, 1 for rare.
		int category = WeightedProbability.getRandomItem (displayWeight);
		#endregion
		int randomPart = 0 ;
		currentRoadPart = null;
		switch (category) {
			
			
			case 0:
				if (CommonParts.Count > 0) {
					randomPart = Random.Range (0, CommonParts.Count);
					currentRoadPart = CommonParts [randomPart];
					CommonParts.RemoveAt (randomPart);
					UsedParts.Add (currentRoadPart);
				} else {
					// An empty common pool falls through to the rare pool. If both are empty, no
					// part is placed and endPoint stays put.
					goto case 1;
				}
				break;
			
			case 1:
				if (RareParts.Count > 0) {
					randomPart = Random.Range (0, RareParts.Count);
					currentRoadPart = RareParts [randomPart];
					RareParts.RemoveAt (randomPart);
					UsedParts.Add (currentRoadPart);
				}
				break;
			
		}
		if (currentRoadPart != null) {
			currentRoadPart.roadBlock.position = new Vector3 (currentRoadPart.roadBlock.position.x, 0,currentRoadPart.roadBlock.position.z) + new Vector3 (	
			                                                                                                              endPoint.position.x - currentRoadPart.roadStart.position.x,    
			                                                                                                              0,
			                                                                                                              endPoint.position.z - currentRoadPart.roadStart.position.z);
				endPoint = currentRoadPart.roadEnd;
		}
	}
	#endregion Add new Road part




	private void AddBlocker()
	{
		roadBlocker.transform.position = currentRoadPart.roadStart.position;
	}

}
