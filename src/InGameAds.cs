/*
 * Declares empty enable, disable and StartInterstatial hooks, so attaching it has no effect.
 */
using UnityEngine;

public class InGameAds : MonoBehaviour {
	
	void OnEnable(){
		
	}
	
	void OnDisable(){
		
	}
	
	public void StartInterstatial(){
		
		
	}
	
}
