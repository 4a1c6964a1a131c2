/*
 * Shows one info popup by moving it into view, after hiding the prompt popup and moving every info
 * popup far off screen.
 */
using UnityEngine;

public class VideoSeenPopup : MonoBehaviour {
	
	public GameObject [] infoPopups;
	public GameObject promptPopup;
	
	
	public void ShowPopup (int popId = 0 ){
		HideVideoPopups();
		
		infoPopups[popId].transform.localPosition = new Vector3(0,0,-12);
		
	}
	
	public void HideVideoPopups (){
		
		if(promptPopup != null){
			// DontRequireReceiver avoids an error when no component handles Hide.
			promptPopup.SendMessage("Hide" , SendMessageOptions.DontRequireReceiver);
		}
		
		foreach ( GameObject popup in infoPopups){
			popup.transform.localPosition = new Vector3(0,1000,-12);
		}
		
		
	}
}
