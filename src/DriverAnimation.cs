using UnityEngine;

public class DriverAnimation : MonoBehaviour {

	public Animator animator;
	public string steerParameter;
	float steerPosition;
	public float steerSpeed = 5.0f;

	public Animation animationLegacy;
	bool once;
	bool switchQueued;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// steerPosition is smoothed here but never read; the clips below use only the sign of the
		// raw axis.
		steerPosition = Mathf.Lerp(steerPosition, ControlScript.steerAxisStatic, Time.deltaTime * steerSpeed);	

		if(ControlScript.steerAxisStatic < 0){
			// Switching straight from one side to the other goes through the straight pose using
			// queued crossfades instead of a jump, queued once per switch.
			if(animationLegacy.IsPlaying ("HandsC_Right_Long")){
				if(!switchQueued){
					animationLegacy.CrossFadeQueued ("HandsC_Straight");
					animationLegacy.CrossFadeQueued ("HandsC_Left_Long");
					switchQueued = true;
				}
			}else{
				animationLegacy.Play ("HandsC_Left_Long");	
				switchQueued = false;
			}

		}else{

			if(ControlScript.steerAxisStatic > 0){
				if(animationLegacy.IsPlaying ("HandsC_Left_Long")){
					if(!switchQueued){
						animationLegacy.CrossFadeQueued ("HandsC_Straight");
						animationLegacy.CrossFadeQueued ("HandsC_Right_Long");
						switchQueued = true;
					}
				}else{
					animationLegacy.Play ("HandsC_Right_Long");	
					switchQueued = false;
				}
				once = true;

			}else{
				// With no input, the reverse clip of the current side plays before returning to
				// straight.
				if(animationLegacy.IsPlaying ("HandsC_Right_Long")){
					animationLegacy.CrossFade ("HandsC_Right_reverse");
					animationLegacy.CrossFadeQueued ("HandsC_Straight");
				}
				else if(animationLegacy.IsPlaying ("HandsC_Left_Long")){
					animationLegacy.CrossFade ("HandsC_Left_reverse");
					animationLegacy.CrossFadeQueued ("HandsC_Straight");
				}else{
					animationLegacy.Play ("HandsC_Straight");	
				}
			}
		}
	}
}
