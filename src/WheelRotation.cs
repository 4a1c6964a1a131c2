/*
 * An on-screen steering wheel. A touch that begins in the lower-left area grabs the wheel, and the
 * same finger turns it until it lifts. When released, the wheel springs back to centre. Each frame
 * writes the angle to the transform and the normalised steering to ControlScript. The brake button
 * sets the static brake and accelerator axes.
 */
using UnityEngine;


public class WheelRotation : MonoBehaviour 
{


	public float maximumAngle, wheelSize;
	public tk2dSprite wheelTexture;
	private float wheelAngle;
	private bool wheelBeingHeld = false;
	private float originalWidth;
	private float originalHeight;
	public Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle = 0;
	public static float SendVariable;
	private Vector2 touchPosition;
	public tk2dButton brakeButton;
	private Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200.0f;
	private int touchId = -1;
	// Use this for initialization
	void Start () {
		originalWidth = Screen.width;
		originalHeight = Screen.height;
		wheelBeingHeld = false;
		// A GUI-style rect with y measured from the top: the left 35% of the width and the bottom
		// half. On a 1000x800 screen this gives (0, 400, 350, 400).
		wheelPosition = new Rect(0, Screen.height - Screen.height * 0.5f  , Screen.width*0.35f, Screen.height*0.5f);
		// The centre in touch coordinates, with y measured from the bottom. For the same screen it
		// is (175, 200).
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width*0.5f, Screen.height - wheelPosition.y - wheelPosition.height*0.5f) ;
		wheelAngle = 0;
		
	}

	void OnEnable () {
			brakeButton.ButtonDownEvent += BrakePressed;
			brakeButton.ButtonUpEvent += BrakeReleased;
	}

	void OnDisable () {
			brakeButton.ButtonDownEvent -= BrakePressed;
			brakeButton.ButtonUpEvent -= BrakeReleased;
	}

	public void BrakePressed (tk2dButton source) {
			// Braking also sets the accelerator to reverse. Releasing the brake restores full
			// throttle.
			ControlScript.brakeAxisStatic = 1.0f;
			ControlScript.accelAxisStatic = -1.0f;
	}

	public void BrakeReleased (tk2dButton source) {
			ControlScript.brakeAxisStatic = 0.0f;
			ControlScript.accelAxisStatic = 1.0f;
	}
	
	public float GetAngle()
	{
		return wheelAngle;
	}
	
	
	// Update is called once per frame
	void Update () 
	{

			SendVariable = wheelAngle / 100.0f;

			if(wheelBeingHeld)
			{
				foreach(Touch touch in Input.touches)
				{
					if(touch.fingerId == touchId)
					{
						touchPosition = touch.position;
						// Only the finger that grabbed the wheel steers. Ending or cancelling that
						// touch releases the wheel.
						if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							wheelBeingHeld = false;		
						}
					}
				}
				
				// An unsigned angle from straight up, from 0 to 180. The side of the centre
				// decides the sign below, so a clockwise drag turns the wheel positive on either
				// side.
				float touchAngle = Vector2.Angle(Vector2.up,touchPosition - wheelCenter);
				// Touches within 20 pixels of the centre are ignored, where the angle swings
				// wildly.
				if(Vector2.Distance(touchPosition, wheelCenter) > 20)
				{
					if(touchPosition.x > wheelCenter.x)
					{
						wheelAngle += (touchAngle - wheelTempAngle);
					}
					else
					{
						wheelAngle -= (touchAngle - wheelTempAngle);
					}
				}

				if(wheelAngle > maximumAngle)
				{
					wheelAngle = maximumAngle;
				}
				else if(wheelAngle < -maximumAngle)
				{
					wheelAngle = -maximumAngle;
				}

				wheelTempAngle = touchAngle;
			}

			else
			{
				foreach (Touch touch in Input.touches) 
				{
					if(touch.phase == TouchPhase.Began)
					{
						// Touch y is flipped to match the top-origin wheelPosition rect.
						if( wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
						{	
								wheelBeingHeld = true;
								wheelTempAngle = Vector2.Angle(Vector2.up,touch.position - wheelCenter);
								touchId = touch.fingerId;
						}
					}
				}
				
				
				if(!Mathf.Approximately(0f, wheelAngle)) 
				{
					// Returns toward 0 at wheelFreeSpeed degrees per second. For example, at 200
					// with a deltaTime of 0.02 it moves 4 degrees a frame.
					float deltaAngle = wheelFreeSpeed * Time.deltaTime;
					if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)) 
					{
						wheelAngle = 0;
						// This snaps to 0 but returns early, so the transform and steer axis
						// update on the next frame.
						return;
					}
					if(wheelAngle > 0) 
					{
						wheelAngle -= deltaAngle;
					} 
					else 
					{
						wheelAngle += deltaAngle;
					}				
				}
			
			}
			
			transform.eulerAngles = new Vector3(0f,0f,-wheelAngle);

			// The double negation gives wheelAngle / maximumAngle. For example, 45 of 90 steers at
			// 0.5.
			ControlScript.steerAxisStatic = Mathf.Clamp((-1.0f)*(-wheelAngle/maximumAngle), -1.0f , 1.0f);
	}
	

}
