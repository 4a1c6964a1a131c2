/*
 * Scrolls a vertical panel of buttons with a one-finger drag and eases it back inside 0 to
 * maximumY when it goes past either end. Dragging moves the panel only after StartSliding is
 * called, and it stops when the touch ends.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	
	
	Touch touch;
	bool sliding;
	
	float maximumY;
	
	Vector2 beginFinger;
	float deltaFingerY;
	Vector3 beginPanel;
	
	Vector3 latestPanel;
	
	void Start () {
		Input.simulateMouseWithTouches = true;
	}
	
	void Update () {
		
		
		// Rows of three, a partial row counted: 7 children give 3 rows and a maximumY of 1.5.
		maximumY = Mathf.Ceil (this.transform.childCount / 3f ) * 0.5f;
	
		// The eases run every frame and close part of the gap each time, rather than snapping to
		// the limit.
		if (this.transform.localPosition.y < 0) {
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x,0,transform.localPosition.z),  Time.deltaTime * 5);
			
		}
		
		if (this.transform.localPosition.y > maximumY) {
			
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x,maximumY,transform.localPosition.z),  Time.deltaTime * 5);
			
			
		}
		
		
		
		// With no touch or several touches, dragging is skipped, but the eases above still run.
		if ( Input.touchCount != 1 )
			return;
		
		touch = Input.touches[0];
		
		// The start point is recorded for every touch, even before StartSliding, so the drag is
		// measured from where the finger first went down.
		if ( touch.phase == TouchPhase.Began ) {
			beginFinger = touch.position;
			beginPanel = this.transform.localPosition;	
		}
		
		if ( !sliding )
			return;
		
		if ( touch.phase == TouchPhase.Moved ) {
			
			Vector2 position = touch.position;
			
			deltaFingerY = position.y - beginFinger.y;
			
			// Only the finger's move is divided by 120, so a 60 px drag moves the panel 0.5 from its start.
			var off = (beginPanel.y + deltaFingerY/120);
			latestPanel = beginPanel;
			latestPanel.y = off ;
				
			
			this.transform.localPosition =  latestPanel ;
			
			
		}
		
		if ( touch.phase == TouchPhase.Ended ) {
			// Ending the touch needs another StartSliding call before the next drag.
			sliding = false;
		}
	
	}
	
	
	
	
	public void StartSliding(){
	
		sliding = true;
	}
	
	
	public void ResetSliderPosition(){
	
		transform.localPosition = new Vector3(2.59f,1.85f,0);
	}
	
}
