/*
 * At Start, collects its RoadBlockOpenArea children; when it is sent ResetRoadBlock, it restores
 * each of them to its starting pose.
 */
using UnityEngine;

public class RoadBlock : MonoBehaviour {
    public RoadBlockOpenArea[] openArea;
	// Use this for initialization
	void Start () {
        openArea  = gameObject.GetComponentsInChildren<RoadBlockOpenArea>();
	}
    void ResetRoadBlock(){
        foreach (RoadBlockOpenArea ope in openArea)
        {
            ope.ResetOpeningArea();
        }
    }
}
