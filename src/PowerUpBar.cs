/*
 * Drives a timer bar on screen. ShowBar fills the clip rect and restarts BarSlideIn. BarSlideIn
 * tweens the bar to showPosition and then shrinks the clip width, or height, to zero over duration
 * seconds. HideBar stops that and slides the bar to hidePosition over lerpTime. RelativeBarDisplay
 * sets the fill directly from a ratio. The coroutines are started by name, so StopAllCoroutines
 * ends any one still running before a new one starts.
 */
using UnityEngine;
using System.Collections;

public class PowerUpBar : MonoBehaviour {

	public float maxLength;
	public Vector3 showPosition;
	public Vector3 hidePosition;
	public tk2dClippedSprite displayBar;
	private bool enableBar;
	private float lerpTime = 0.3f;
	private float lerpPosition;
	private float currentScale;
	private float scaleTime;
	public bool moveWidth = true;

	#region UI Controller
	public float duration {
						get; set;}

	void Start()
	{
		// enableBar is still false at this point, so this run only yields once and ends.
		StartCoroutine ("BarSlideIn");
	}
	public void ShowBar()
	{
				displayBar.scale = new Vector3 (maxLength, 
	                                displayBar.scale.y,
	                                displayBar.scale.z);
				// duration must be set before ShowBar is called, because it fixes how long the bar
				// takes to empty.
				scaleTime = duration;
				lerpPosition = 0;
				currentScale = 0;
				displayBar.ClipRect = new Rect (0, 0, 1, 1);
				enableBar = true;
				StopAllCoroutines ();
				StartCoroutine ("BarSlideIn");
	}

	private IEnumerator BarSlideIn(){
		
					if (enableBar) {
						LeanTween.moveLocalX (this.gameObject, showPosition.x, 0.3f).setEase (LeanTweenType.linear);
						LeanTween.moveLocalY (this.gameObject, showPosition.y, 0.3f).setEase (LeanTweenType.linear);
						yield return new WaitForSeconds (0.2f);
						while (true) {
								// A zero or negative duration falls back to one second, which also
								// avoids dividing by zero.
								if (scaleTime <= 0) {
										scaleTime = 1;
								}
								// Each frame takes away deltaTime/duration of a full bar. For
								// example, with a duration of 5 at 60 fps it takes about 0.0033 a
								// frame and empties in 5 seconds.
								currentScale = Time.deltaTime/scaleTime  ;
								if (moveWidth) {
									displayBar.ClipRect = new Rect (0, 0, Mathf.MoveTowards (displayBar.ClipRect.width, 0, currentScale), 1f);
								} else {
									displayBar.ClipRect = new Rect (0, 0, 1, Mathf.MoveTowards (displayBar.ClipRect.height, 0, currentScale));	
								}
	
								yield return new WaitForEndOfFrame ();
	
								if (displayBar.ClipRect.width == 0) {
										break;
								}
						}
				}
				yield return null;
		}

	private IEnumerator BarSlideOut()
	{
		while (true) {
			
			// Vector3.Lerp clamps t at 1, so after 0.3 seconds the bar stays at hidePosition.
			lerpPosition += Time.deltaTime/lerpTime;
			this.transform.localPosition = Vector3.Lerp(showPosition,hidePosition,lerpPosition);
				if(Equals(hidePosition,showPosition))
				{
					break;
				}
				yield return new WaitForEndOfFrame();
		}
		yield return null;	
	}

	public void RelativeBarDisplay(float currentValue = 1, float maxValue = 1)
	{
		currentValue = Mathf.Abs (currentValue);
		maxValue = Mathf.Abs (maxValue);
		// For example, 30 of 120 gives a fill of 0.25. Negative inputs are made positive first.
		float currentLength = Mathf.Clamp01(currentValue / maxValue);
		// When maxValue is below 1, the fill is also capped at maxValue. For example, 0.5 of 0.5
		// gives 0.5 instead of 1.
		if(currentLength > maxValue)
		{
			currentLength = maxValue;
		}
		if (moveWidth) {
				displayBar.ClipRect = new Rect (0, 0, currentLength, 1f);
		} else {
				displayBar.ClipRect = new Rect (0, 0, 1, currentLength);
		}
	}

	public void HideBar()
	{
		enableBar = false;
		lerpPosition = 0;
		StopAllCoroutines ();
		StartCoroutine ("BarSlideOut");
	}

	#endregion
}
