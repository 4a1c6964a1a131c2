/*
 * Shows stunt feedback for the player's vehicle. ShowStuntScore turns a stunt type and a score
 * into a label in the chosen language and passes both to DisplayCombos. StartScorePosition places
 * the score anchor horizontally under the vehicle's on-screen position, so it needs target to have
 * been set in Start first. displayScore is a coroutine that lifts one score and coin text pair and
 * then moves it to a spot offset from the camera anchor.
 */
using UnityEngine;
using System.Collections;

public class CarFloatingScore : MonoBehaviour {
	/// <summary>
	/// Filled in Start from the current vehicle, so the field is kept out of serialization and the
	/// Inspector.
	/// </summary>
	[System.NonSerialized]
	public Transform target;
	public Transform scorePosition;
	public tk2dTextMesh[] scoreSprite ;
	public tk2dTextMesh[] coinSprite ;
	private int currentScoreSprite = 0;
	public tk2dTextMesh StuntString ;
	
	public Transform coinsDisplayTransform ;
	public Transform scoreDisplayTransform;
	public tk2dCameraAnchor camAnchor ;
	
	public DisplayCombos displayCombos ;
	Vector3 velocity = Vector3.zero ;
	void Start () {
		target = ControlScript.newVehicle.gameObject.transform;
	}
	
	public Vector3 StartScorePosition(){
		// Converts the vehicle's horizontal screen offset from the screen centre into local units
		// at 100 pixels per unit, with the sign flipped. On an 800 px wide screen with the vehicle
		// at x 600, (400 - 600) / 100 * -1 gives 2. Only x changes; y and z are kept.
		scorePosition.localPosition = new Vector3((((Camera.main.pixelWidth/2) - Camera.main.WorldToScreenPoint(target.position).x)/100) *-1 ,scorePosition.localPosition.y ,scorePosition.localPosition.z);
		return scorePosition.localPosition;
	}
	
	public void ShowStuntScore(string score = "" , int StuntType = 1 , string StuntCoins = "10"){

		// Language is read from PlayerPrefs with Arabic as the default. A value other than English
		// or Arabic, or a StuntType outside 1 to 6, adds nothing.
		if(scoreSprite != null ){
			
			switch (StuntType) {
				case 1:
					
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore("360",score);
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						displayCombos.AddStuntScore("360",score);
					}
					
					break;
				case 2:
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						displayCombos.AddStuntScore(" تطويف ",score);
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore("Near Miss",score);
					}
					break;
				case 3:
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						displayCombos.AddStuntScore(" قفز "  ,score);
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore("Jump" ,score);
					}
					break;
				case 4:
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						displayCombos.AddStuntScore(" تدمير "  , score);
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore("Destroy"  , score);
					}
					break;
				case 5:
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						// Only this stunt type adds a unit word to the score before display.
						displayCombos.AddStuntScore(" تمرة رمضان "  , score  + " جوهرة " );
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore(" Ramadan's Date "  , score  + " Gem" );
					}
					break;
				case 6:
					if(PlayerPrefs.GetString("Language","Arabic") == "Arabic" ){
						displayCombos.AddStuntScore(" عرباية  رمضان " , score );
					}
					if(PlayerPrefs.GetString("Language","Arabic") == "English" ){
						displayCombos.AddStuntScore(" Ramadan's Cart " , score );
					}
					break;
				
			}
			
		}
	}
	
	IEnumerator displayScore() {
		
		// The index is copied at the start so both tween phases move the same pair, even if
		// currentScoreSprite changes during the wait.
		int spriteIndex = currentScoreSprite;
		LeanTween.moveLocal(scoreSprite[spriteIndex].gameObject, new Vector3(scoreSprite[spriteIndex].gameObject.transform.localPosition.x , 1 , 10),  0.4f ).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
		LeanTween.moveLocal(coinSprite[spriteIndex].gameObject, new Vector3(coinSprite[spriteIndex].gameObject.transform.localPosition.x + 0.4f , 1 , 10) , 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
		// The 0.5 s wait outlasts the 0.4 s rise, so the second move starts after the first has
		// finished.
		yield return new WaitForSeconds(0.5F);
		StuntString.text = string.Empty ;
		StuntString.Commit();
		// Targets are offsets from the camera anchor's local position, with the coin 1.2 units to
		// the right of the score.
		LeanTween.moveLocal(scoreSprite[spriteIndex].gameObject, new Vector3(camAnchor.transform.localPosition.x - 2.8f , camAnchor.transform.localPosition.y - 0.53f , 1),  0.3f ).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
		LeanTween.moveLocal(coinSprite[spriteIndex].gameObject, new Vector3(camAnchor.transform.localPosition.x - 1.6f , camAnchor.transform.localPosition.y - 0.53f , 1) , 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
		
	}
	
}
