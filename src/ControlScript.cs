/*
 * Loads and spawns the player's vehicle in Awake, then in Start copies inspector settings into
 * static fields for other scripts to read, builds on-screen brake and steering buttons whose touch
 * callbacks write the static input axes, configures boost and gearbox on the VehicleParent, and
 * points the camera at the vehicle. Update refreshes the static frame delta, respawns the vehicle
 * when it falls below fallLimit, and stops the nitro particles while boostBtn is false. Restarting
 * goes through a coroutine that plays a key animation and reloads the scene only while a key
 * remains. Start depends on Awake having set newVehicle and damageDetect.
 */
using UnityEngine;
using System.Collections;

public class ControlScript:MonoBehaviour
{
	int vehicleIndex = -1;
	/// <summary>
	/// Holds the loaded prefab; the spawned instance is kept in newVehicle.
	/// </summary>
	GameObject vehicle;
					
	bool GameStarted = false;
	
	/// <summary>
	/// Frame time in milliseconds scaled by timeScale, rewritten every Update: 0.016 s at timeScale
	/// 1 gives 16, and timeScale 0 gives 0.
	/// </summary>
	public static float delta;
	
	/// <summary>
	/// Fixed step times 100, so a 0.02 s physics step gives 2.
	/// </summary>
	public static float fixedDelta;
	
	public GameObject resetButtonHolder;

	public string[] vehiclesNames;
					
	/// <summary>
	/// Static copies of spawnPointSet and spawnRotation, taken in Start and used by the fall
	/// respawn in Update.
	/// </summary>
	public static Vector3 spawnPoint;
	public static Vector3 spawnRot;
	public Vector3 spawnPointSet = new Vector3(0,1.5f,0);	//the spawn position
	public Vector3 spawnRotation = Vector3.forward;	//the spawn rotation
	
	bool automaticShift = true;		//Automatic shifting gearbox
	
	public Transform mainCam;
	public static Transform cam;
	public GameObject title;			//title object with the script "Outline Text"
	
	public bool useMetricUnits = true;		//Use Km/h (true) or mph (false)
	public static bool metricUnits;
	
	public Transform hud;
	
	/// <summary>
	/// Passed to VehicleParent in Start; with setBoostPower on, types 2, 3 and 4 also raise minimum
	/// burn rate or power.
	/// </summary>
	int boostType = 1;			//Select the boost avaialble  1: Infinite boost   2: Metered boost turbo   3: Speed boost (increase your maximum speed, limited)   4: Both Turbo and speed boost at the same time (limited, increase your maximum speed)
	public Material[] hudBoostMaterials;		//The boost background when turbo boost is enabled
	public static Material[] boostMaterials;
	
	public bool setBoostPower = true;		//Set boost power automatically for the selected boost. Don't touch the values in the prefab

	public static Transform tireMark;			//Object for tire smoke and skidmarks
	public Transform tireMarkObject;
	public static int tireMarkLength;
	public static int tireMarkQuality;
	public static int tireMarkTime;
	public int tireMarkLengthSet = 100;		//Skidmark length
	public int tireMarkQualitySet = 10;		//Skidmark quality, lower number will create more polys
	public int tireMarkTimeSet = 10000;
	
	public float fallLimit = -300;		//If you fall lower down than this you will respawn
	
	//Control all the inputs for the vehicles
	public static float accelAxisStatic;
	/// <summary>
	/// The float statics are written by the touch button callbacks, or by Update when MobileOff is
	/// true; the string statics hold input names copied from the instance fields in Start.
	/// </summary>
	public static string gasAxisStatic;
	public static float brakeAxisStatic;
	public static float steerAxisStatic;
	public static string flipAxisStatic;
	public static string rollAxisStatic;
	public static string boostButtonStatic;
	public static float ebrakeButtonStatic;
	public static string upShiftButtonStatic;
	public static string downShiftButtonStatic;
	public static string camAxisXStatic;
	public static string camAxisYStatic;
	public static string changeCamModeButtonStatic;
	public static string changeCamPosButtonStatic;
	public static string lookBackButtonStatic;
	public static string resetButtonStatic;
	public static string respawnButtonStatic;
	public static string restartButtonStatic;
	
	public string accelAxis = "Accel";
	public string gasAxis = "Gas";
	public string brakeAxis = "Brake";
	public string steerAxis = "Horizontal";
	public string flipAxis = "Vertical";
	public string rollAxis = "Roll";
	public string boostButton = "Boost";
	public string ebrakeButton = "EBrake";
	public string upShiftButton = "UpShift";
	public string downShiftButton = "DownShift";
	public string camAxisX = "CameraX";
	public string camAxisY = "CameraY";
	public string changeCamModeButton = "Camera Mode";
	public string changeCamPosButton = "Camera Pos";
	public string lookBackButton =  "Fire2";
	public string resetButton = "Reset";
	public string respawnButton = "Respawn";
	public string restartButton = "Restart";

	public bool steeringWheel = true;
	
	/// <summary>
	/// Taken from the spawned vehicle in Start; the brake buttons show and hide its lights.
	/// </summary>
	BrakeLights brakeLights;
	
	/// <summary>
	/// When true, Update reads accel, brake, steer and ebrake from Unity Input; Start sets it to
	/// false.
	/// </summary>
	public bool MobileOff;
	
	public GameObject steeringWheelSprite;
	public GameObject brakingWheelSprite;

	public GameObject uiObj;

	public static bool ebrakeStaticState;
	
	public RotationStunts rotationStuntsScript;
	
	public static bool boostBtn;
	public static bool boostBtnStateDown;
	public static bool boostBtnStateUp;
	
	public GameInfo gameInfo;
	public DamageDetect damageDetect;
	public tk2dTextMesh saveMePriceDisplay;
	
	/// <summary>
	/// Replaced in Awake by GlobalData's saveMePrice when that is above zero.
	/// </summary>
	int SaveMePrice = 10;
	
	public NitrousEffect nitroEffect;
	
	public PackageInformation saveMePackage;
	/// <summary>
	/// Static so it can be read without a reference to this component; Update and ContinuePlay
	/// check it for null first.
	/// </summary>
	public static GameObject newVehicle=null;
	
	public GameObject keySprite;
	public AudioClip ignitionSound;
	private KeysManager keyManager;
	
	public AdsPopupMsgs noKeysMessage;
	
	public GameObject steeringDisplayButton;
	public GameObject arrowsDisplayButton;
	
	/// <summary>
	/// Picks a prefab name by the player's car ID, falling back to the first name when that entry
	/// is null or GlobalData is absent, loads it from Resources under CarsIngameHH and spawns it at
	/// spawnPointSet.
	/// </summary>
	private void Awake()
	{
		if(GlobalData.Instance!=null)
		{
			if(vehiclesNames[GlobalData.Instance.PlayerCarID]!=null)
			{
				vehicle = Resources.Load("CarsIngameHH/"+vehiclesNames[GlobalData.Instance.PlayerCarID]) as GameObject;			
			}
			else
			{ 
				vehicle = Resources.Load("CarsIngameHH/"+vehiclesNames[0]) as GameObject;
			}
			
		}
		else
		{	vehicle = Resources.Load("CarsIngameHH/"+vehiclesNames[0]) as GameObject;
		}
		
		// LookRotation turns the spawn direction into a rotation; the default Vector3.forward
		// gives no rotation.
		newVehicle = (GameObject) Instantiate(vehicle,spawnPointSet, Quaternion.LookRotation(spawnRotation,Vector3.up));
		
		damageDetect = newVehicle.gameObject.GetComponent<DamageDetect>();
		if(GlobalData.Instance.saveMePrice>0)
		{
			SaveMePrice = GlobalData.Instance.saveMePrice;
		}
		
		keyManager = GameObject.Find("_KeysManager").GetComponent<KeysManager>();
		
		// Muting goes through the AudioListener, so every AudioSource in the scene is silenced at
		// once.
		if(!GlobalData.Instance.IsSoundOn)
		{
			AudioListener.volume=0.0f;
			AudioListener.pause=true;
		}
	}
	
	public void Start()
	{
		gasAxisStatic = gasAxis;
		flipAxisStatic = flipAxis;
		rollAxisStatic = rollAxis;
		boostButtonStatic = boostButton;
		upShiftButtonStatic = upShiftButton;
		downShiftButtonStatic = downShiftButton;
		camAxisXStatic = camAxisX;
		camAxisYStatic = camAxisY;
		changeCamModeButtonStatic = changeCamModeButton;
		changeCamPosButtonStatic = changeCamPosButton;
		lookBackButtonStatic = lookBackButton;
		resetButtonStatic = resetButton;
		respawnButtonStatic = respawnButton;
		restartButtonStatic = restartButton;
		spawnPoint = spawnPointSet;
		spawnRot = spawnRotation;
		
		cam = mainCam;
		boostMaterials = hudBoostMaterials;
		
		metricUnits = useMetricUnits;
		
		tireMark = tireMarkObject;
		tireMarkLength = tireMarkLengthSet;
		tireMarkQuality = tireMarkQualitySet;
		tireMarkTime = tireMarkTimeSet;
		
		brakeLights = newVehicle.GetComponent<BrakeLights>();

		// With MobileOff forced false, the touch buttons below are always built and Update never
		// reads Input axes.
		MobileOff = false;
		if (MobileOff == false)
		{
			// Throttle defaults to full (1) unless the vehicle is crashed; no gas button is
			// created, so the car drives forward unless braking.
			if(damageDetect.isCrashed==false)
			{
			accelAxisStatic=1;
			}
			else
			{
				accelAxisStatic=0;
			}
			// Height over width, e.g. 1080 / 1920 = 0.5625 in landscape, used as a uniform scale
			// for every button.
			float screenReversal = ((float) Screen.height / Screen.width);
			
			// Brake button
	UIContinuousButton buttonMobileBrakeFront = UIContinuousButton.create("Brake.png", "Brake.png");
	buttonMobileBrakeFront.allowTouchBeganWhenMovedOver = true; // taphold is enabled when the touch has started outside button touchable area
	buttonMobileBrakeFront.highlightedTouchOffsets = new UIEdgeOffsets(30); // increase touchable area (use (-30) to reduce it)
   
	// Pressing sets brake to 1 and throttle to -1; releasing sets throttle back to 1 regardless of
	// the crash state checked above.
	buttonMobileBrakeFront.onTouchDown +=	delegate(UIButton sender) {
					brakeAxisStatic=1;
					accelAxisStatic=-1;
				
					brakeLights.ShowBrakeLights();
				};
	
	buttonMobileBrakeFront.onTouchUp +=	delegate(UIButton sender) {
				brakeAxisStatic=0;
				accelAxisStatic=1;
				
				brakeLights.HideBrakeLights();
				};
	
	buttonMobileBrakeFront.positionFromBottomRight(0.1f,0.1f);
	buttonMobileBrakeFront.localScale = new Vector3 (screenReversal, screenReversal, screenReversal);
			
			
			//Right Brake
			// Brake button
			UIContinuousButton buttonMobileBrakeBack = UIContinuousButton.create("Brake.png", "Brake.png");
			buttonMobileBrakeBack.allowTouchBeganWhenMovedOver = true; // taphold is enabled when the touch has started outside button touchable area
			buttonMobileBrakeBack.highlightedTouchOffsets = new UIEdgeOffsets(30); // increase touchable area (use (-30) to reduce it)
			   
			buttonMobileBrakeBack.onTouchDown +=	delegate(UIButton sender) {
							brakeAxisStatic=1;
							accelAxisStatic=-1;
						
							brakeLights.ShowBrakeLights();
						};
			
			buttonMobileBrakeBack.onTouchUp +=	delegate(UIButton sender) {
						brakeAxisStatic=0;
						accelAxisStatic=1;
						
						brakeLights.HideBrakeLights();
						};
			
			buttonMobileBrakeBack.positionFromBottomLeft(0.1f,0.1f);
			buttonMobileBrakeBack.localScale = new Vector3 (screenReversal, screenReversal, screenReversal);
			
			
			// Left button ( use SYMMETRICAL ANCHOR/CENTER OR NO ANCHOR/CENTER )
	UIContinuousButton buttonMobileTurnLeft = UIContinuousButton.create("Left.png", "Left.png");
	buttonMobileTurnLeft.allowTouchBeganWhenMovedOver = true; // taphold is enabled when the touch has started outside button touchable area
	buttonMobileTurnLeft.highlightedTouchOffsets = new UIEdgeOffsets(30); // increase touchable area (use (-30) to reduce it)
   
			// Touch down also resets the stunt rotation count, so each new turn starts counting
			// from zero.
			buttonMobileTurnLeft.onTouchDown +=	delegate(UIButton sender) {
					steerAxisStatic=-1;
					rotationStuntsScript.ResetRotationCount();
				};
				
	buttonMobileTurnLeft.onTouchUp +=	delegate(UIButton sender) {
					steerAxisStatic=0;
				};
	
	
	
	buttonMobileTurnLeft.pixelsFromLeft(50,5);
	buttonMobileTurnLeft.localScale = new Vector3 (screenReversal, screenReversal, screenReversal);
	
  
	// Reasserts -1 every frame while held, so releasing the right button, which sets steer to 0,
	// does not cancel a left turn still held.
	buttonMobileTurnLeft.onTouchIsDown += delegate(UIButton sender)
	{
		steerAxisStatic=-1;
	};
			
			

			// Right button ( use SYMMETRICAL ANCHOR/CENTER OR NO ANCHOR/CENTER ) again
	UIContinuousButton buttonMobileTurnRight = UIContinuousButton.create("Right.png", "Right.png");
	buttonMobileTurnRight.allowTouchBeganWhenMovedOver = true; // taphold is enabled when the touch has started outside button touchable area
	buttonMobileTurnRight.highlightedTouchOffsets = new UIEdgeOffsets(30); // increase touchable area (use (-30) to reduce it)
   
			buttonMobileTurnRight.onTouchDown +=	delegate(UIButton sender) {
					steerAxisStatic=1;
					rotationStuntsScript.ResetRotationCount();
				};
				
	buttonMobileTurnRight.onTouchUp +=	delegate(UIButton sender) {
					steerAxisStatic=0;
				};
	
	buttonMobileTurnRight.pixelsFromRight(50,5);
	buttonMobileTurnRight.localScale = new Vector3 (screenReversal, screenReversal, screenReversal);
	
   
			// Mirror of the left button's hold handler: keeps steer at 1 while held.
			buttonMobileTurnRight.onTouchIsDown += delegate(UIButton sender)
			{
				steerAxisStatic=1;
			};
		}
		// Settings are pushed onto the spawned vehicle's VehicleParent after it exists.
		VehicleParent vehicleP = newVehicle.GetComponent<VehicleParent>();
		vehicleP.autoShift = automaticShift;
		
		vehicleP.boostType = boostType;
		// Mathf.Max only raises values: with type 2 a prefab boostPower of 0.5 becomes 0.8, while
		// 1.2 stays 1.2.
		if(setBoostPower == true)
		{
			if(boostType == 2)
			{
				vehicleP.boostBurnRate = Mathf.Max(5,vehicleP.boostBurnRate);
				vehicleP.boostPower = Mathf.Max(0.8f,vehicleP.boostPower);
			}
			if(boostType == 3)
			{
				vehicleP.boostBurnRate = Mathf.Max(3,vehicleP.boostBurnRate);
				
			}
			if(boostType == 4)
			{
				vehicleP.boostBurnRate = Mathf.Max(3,vehicleP.boostBurnRate);
				vehicleP.boostPower = Mathf.Max(2,vehicleP.boostPower);
			}
		}
		
		// spawnPoint was already copied above, so this changes only the instance field, not the
		// static used for respawn.
		spawnPointSet.y = newVehicle.transform.position.y + .5f;
   
		cam.GetComponent<CameraScript>().target = newVehicle.transform;
		
		// The vehicle's camZoom is added to the camera's current distance, and the camera's Start
		// is called again to apply the new target.
		cam.GetComponent<CameraScript>().distance += vehicleP.camZoom;
		cam.GetComponent<CameraScript>().Start();
	}
	
	/// <summary>
	/// Only a rightward swipe triggers Boost; other directions are ignored.
	/// </summary>
	void detectedSwipe(UISwipeDetector sender, SwipeDirection direction)
	{
		if (direction == SwipeDirection.right) {
		
		Boost();
			
		}
	}
	
	void Update()
	{
		delta = Time.deltaTime*1000*Time.timeScale;
		
		if(Input.GetButtonDown(restartButton))
		{ResetLevel();}
		
		
		if (MobileOff)
		{
			accelAxisStatic = Input.GetAxis(accelAxis);
			brakeAxisStatic = Input.GetAxis(brakeAxis);
			steerAxisStatic = Input.GetAxis(steerAxis);
			
			
   
			if (Input.GetButton(ebrakeButton))
			{
				ebrakeButtonStatic = 1;
				ebrakeStaticState = true;
			}
			else
			{
				ebrakeButtonStatic = 0;
				ebrakeStaticState = false;
			}
 
		}
		
		if(newVehicle != null)
		{
			// Below fallLimit the body is moved back to spawnPoint facing spawnRot, and both
			// velocities are zeroed so it keeps no falling speed.
			if(newVehicle.transform.position.y < fallLimit)  //Check if fall under limit and spawn
			{
				newVehicle.rigidbody.MovePosition(spawnPoint);
				newVehicle.rigidbody.MoveRotation( Quaternion.LookRotation(spawnRot, Vector3.up));
				

		newVehicle.rigidbody.velocity = Vector3.zero;
		newVehicle.rigidbody.angularVelocity = Vector3.zero;

       	}
  		}
		
		// Runs every frame while boostBtn is false, so the nitro particles stay stopped.
		if(!boostBtn) //RoadAvenger cant make nitrous particle system stop playing instantly 
		{
			nitroEffect.StopNitrousParticle();
		}
		
		
}
	void FixedUpdate()
	{
	
	fixedDelta = (Time.fixedDeltaTime*100);
	
	}
	
	/// <summary>
	/// Hides the reset buttons and stops any running ReloadLevel before starting it, so repeated
	/// presses restart the wait instead of running two.
	/// </summary>
	void ResetLevel()
	{
		resetButtonHolder.SetActive(false);
		StopCoroutine("ReloadLevel");
		StartCoroutine("ReloadLevel");

 	}
 	/// <summary>
 	/// Waits 2.3 s of real time rather than scaled time, so the wait still ends if timeScale is 0;
 	/// the tweens use estimated time for the same reason.
 	/// </summary>
 	IEnumerator ReloadLevel()
	{
		
		var startTime = Time.realtimeSinceStartup;
		var delayTime = 2.3f;
		// Overwritten as the deadline: the current real time plus the delay.
		startTime = Time.realtimeSinceStartup + delayTime;
		
		LeanTween.moveLocal(keySprite,new Vector3(keySprite.transform.localPosition.x,-0.7f,keySprite.transform.localPosition.z),0.6f).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
		LeanTween.alpha(keySprite,0,0.6f).setUseEstimatedTime(true).setSprite();
		
		if(GlobalData.Instance.IsSoundOn)
		{
			// Lets the ignition clip ignore the listener's pause and volume settings.
			audio.ignoreListenerPause = true;
			audio.ignoreListenerVolume = true;
			
			audio.PlayOneShot(ignitionSound);
		}
		
		while ( Time.realtimeSinceStartup < startTime ) {
			
			yield return null ;
		
		}
		// With a key left, time is resumed, a key is taken and the current scene reloaded;
		// otherwise the no-keys message is shown at z -25.
		if(GlobalData.Instance.Keys>0)
		{
		 
			Time.timeScale = 1;
			if(keyManager)
			{
				keyManager.TakeKey();
			}
			
			Debug.Log("Loading Level");	
			Application.LoadLevel(Application.loadedLevel);

 		}
		else
		{
			noKeysMessage.ShowMessage(0);
			noKeysMessage.transform.localPosition = new Vector3(0,0,-25);
		}

	}
	
	/// <summary>
	/// Resumes time and places the vehicle on the centre line at x 0 and y 1.5 while keeping its z,
	/// facing spawnRot with zero velocity; a car at z 350 resumes at (0, 1.5, 350).
	/// </summary>
	public void ContinuePlay()
	{
	Time.timeScale = 1;
	if(newVehicle!=null)
	{
 		newVehicle.rigidbody.velocity = Vector3.zero;
		newVehicle.rigidbody.angularVelocity = Vector3.zero;
		newVehicle.rigidbody.MovePosition(new Vector3(0, 1.5f, newVehicle.transform.position.z));
		newVehicle.rigidbody.MoveRotation( Quaternion.LookRotation(spawnRot, Vector3.up));
		if(gameInfo)
		{
			gameInfo.ResetContinueValues();
		}
	}

}
	
	/// <summary>
	/// Returns true only when SaveMePrice is above 96.
	/// </summary>
	public bool FinishedSaveMe()
	{
		if(SaveMePrice>96)
		{
			return true;
		}
		else
		{
			return false;
		}

	}
	
	/// <summary>
	/// Sets the boost flags and starts the nitro particles; Update stops them on any frame where
	/// boostBtn is false.
	/// </summary>
	public void Boost()
	{
		boostBtn = true;
		boostBtnStateDown = true;
		boostBtnStateUp = false;
		nitroEffect.EmitNitrousParticle();
	}

	/// <summary>
	/// Flips steeringWheel and shows the selector button for the other scheme, then EnableControl
	/// shows the matching controls.
	/// </summary>
	public void ChangeController ()
	{
		if(steeringWheel==false)
		{
			steeringWheel=true;
			steeringDisplayButton.SetActive(false);
			arrowsDisplayButton.SetActive(true);
 		}
		else
		{
			steeringWheel=false;
			steeringDisplayButton.SetActive(true);
			arrowsDisplayButton.SetActive(false);
		}
		EnableControl();
	}

/// <summary>
/// Hides everything first, so only the wheel and brake sprites or only uiObj end up visible.
/// </summary>
public void EnableControl ()
{
 DisableControls();
if(steeringWheel == true)
{
	steeringWheelSprite.SetActive(true);
	brakingWheelSprite.SetActive(true);
}
else
{
	uiObj.SetActive(true);
}

}

public void DisableControls()
{
	steeringWheelSprite.SetActive(false);
	brakingWheelSprite.SetActive(false);
	uiObj.SetActive(false);
}

}
