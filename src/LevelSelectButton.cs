/*
 * Turns the button name into a level file name, for example Level3_btn into Level3, and asks
 * DeleteThisScript to load that level's details.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {
	
	public void LevelChooser(){
		
		string levelFile  = gameObject.name.Replace("_btn",string.Empty);
		
		GameObject.Find("_DELETE_DATA").GetComponent<DeleteThisScript>().LoadLevelDetails(levelFile);
	}
}
