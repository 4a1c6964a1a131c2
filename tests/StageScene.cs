/*
 * Builds a playable stage in code and gives tests ways to drive it. Load registers Build as the
 * level's content, so loading or restarting that level rebuilds into Current. Build runs Make,
 * which creates every root inactive through Root and wires components across roots. It then gives
 * the caller's callback a turn, wakes the roots in creation order and picks up the car
 * ControlScript spawned. Afterwards tests act through Go, EndRun, DriveTo, Enter, Leave and Hit,
 * which advance the host loop or send the engine's trigger and collision messages by hand.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The stage (Level1..3) as its scene would hold it: scenes are not written, so this builds
/// the objects by name and tag, with what the inspector would set and blank placeholders where art
/// would be. The car prefabs "CarsIngameHH/Car0" and "Car1" are registered with Resources. Every
/// root is made inactive, filled in, then woken in scene order (_KeysManager and _GlobalControl
/// first: ControlScript's Awake spawns the car that the others' Awake reads). Start runs at the
/// first frame; the ready/go countdown then takes readyDelayTime + goDelayTime + 1.5 s.</summary>
public class StageScene
{
	/// <summary>
	/// The same names feed both CarPrefab and ControlScript.vehiclesNames. Each is registered as
	/// the resource path "CarsIngameHH/" plus the name, so the two lists must match.
	/// </summary>
	public static readonly string[] CarNames = { "Car0", "Car1" };

	public ControlScript Control;
	public GameInfo Info;
	public RotationStunts Stunts;
	public GameObject Car;
	public VehicleParent Vehicle;
	public DamageDetect Damage;
	public BoxCollider CarBox;
	public Camera MainCamera;
	public CameraFocus Focus;
	public KeysManager Keys;
	public Radio Radio;
	public MoveCurser Speedometer;
	public WheelRotation SteeringWheel;
	public tk2dButton BrakeWheel, BoostButton, CameraButton, DriftButton, FreeRoadButton;
	public DriftController Drift;
	public NitrousEffect Nitrous;
	public DisplayCombos Combos;
	public NearMissDisplayController NearMisses;
	public CoinParticleEmitter CoinParticles, GemParticles;
	public Horizon Horizon;
	public ObsticalSpawner Spawner;
	/// <summary>
	/// These sizes are fixed here. Pool fills the arrays in place, so there are 3 obstacles, 3
	/// near-miss zones and 8 traffic cars.
	/// </summary>
	public BreakableObject[] Obstacles = new BreakableObject[3];
	/// <summary>
	/// Index i is the zone made inside Obstacles[i], because MakeRoad fills both arrays in the same
	/// lambda.
	/// </summary>
	public NearMissDetect[] NearMissZones = new NearMissDetect[3];
	public RunnerTrafficCar[] Traffic = new RunnerTrafficCar[8];
	public ObsticleControl StopZone, StartZone;
	public TreeDisplay Trees;
	public RoadCreator Roads;
	public CoinsGenerator CoinShapes;
	public CoinsEmitter CoinTrail;
	public Gem Gem;
	public PowerUp Invincibility;
	public DifficultyControlledPoliceBlocks PoliceBlocks;
	public PoliceRoadBlock OldPoliceBlocks;
	public ChaseSystemManager Chase;
	public PoliceCar Police;
	public FreeRoadPowerup FreeRoad;
	/// <summary>Placeholders GameInfo and ControlScript move or show (result, pause, crash, save me).</summary>
	public GameObject Hud, PauseMenu, ResultMenu, DamageSprite, SaveMeButton, TimeUpText, KeySprite, ResetButtons;

	/// <summary>
	/// Build activates roots in this list's order, so the creation order is also the Awake order.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>The stage the last Load (or reload of its level) built.</summary>
	public static StageScene Current;

	/// <summary>Loads the stage as the level it is, as the Loading scene does: the level's content
	/// builds it, so a reload (restart) builds it again into Current.</summary>
	public static StageScene Load(string level = "Level1", System.Action<StageScene> more = null)
	{
		// The delegate stays registered for the level, so every later load of it calls Build again
		// and replaces Current.
		Host.SceneContent[level] = () => Current = Build(more);
		Application.LoadLevel(level);
		// Current is read after one frame of the loop, once the level's content has built it.
		Host.RunFrames(1);
		return Current;
	}

	/// <summary>Builds the stage; `more` may add objects (Root, Child, Part) or set fields before
	/// anything wakes. Nothing has started until the loop runs.</summary>
	public static StageScene Build(System.Action<StageScene> more = null)
	{
		StageScene stage = new StageScene();
		stage.Make();
		// The roots are still inactive here, so the callback can change inspector fields before
		// any Awake runs. Roots it adds through Root are appended and wake last.
		if (more != null) more(stage);
		foreach (GameObject root in stage.roots) root.SetActive(true);
		// ControlScript.newVehicle is only set once _GlobalControl wakes during the loop above, so
		// the car can't be read before activation.
		stage.Car = ControlScript.newVehicle;
		stage.Vehicle = stage.Car.GetComponent<VehicleParent>();
		stage.Damage = stage.Car.GetComponent<DamageDetect>();
		stage.CarBox = stage.Car.GetComponent<BoxCollider>();
		return stage;
	}

	/// <summary>Adds the save-me popup's control ("_FyberInGame", with its FyberManager), which
	/// GameEnd resets: its buttons and messages sit in the save-me panel. A ResultMenu component
	/// added before it gets the double-coins reward.</summary>
	public FyberInGameAdsControl AddSaveMeAds()
	{
		// This reads Info, Control and the ResultMenu placeholder, which Make sets, so it can run
		// inside Build's callback. Its root only wakes with the others if it is added before Build
		// activates the roots.
		GameObject go = Root("_FyberInGame");
		FyberInGameAdsControl ads = Info.fyberIngame = go.AddComponent<FyberInGameAdsControl>();
		go.AddComponent<FyberManager>().fyberControl = ads;
		ads.gameInfo = Info;
		ads.controlScript = Control;
		ads.resultMenu = ResultMenu.GetComponent<ResultMenu>();
		ads.videoButton = Child("VideoButton", SaveMeButton);
		ads.gemsButton = Child("GemsButton", SaveMeButton);
		ads.savemegemObj = Child("GemsPrice", ads.gemsButton);
		ads.QuitSaveMeButton = Child("Quit", SaveMeButton);
		ads.msgNoVideos = Child("NoVideos", SaveMeButton);
		ads.msgNoGems = Child("NoGems", SaveMeButton);
		return ads;
	}

	/// <summary>Runs the loop through the ready/go countdown.</summary>
	public void Go() { Host.RunSeconds(Info.readyDelayTime + Info.goDelayTime + 1.6f); }

	/// <summary>The run ends: a crash, its slow motion, then the save-me's quit to the result.</summary>
	public void EndRun()
	{
		Damage.CrashCar();
		// Waits 3.4 s to cover the crash before the result is asked for directly.
		Host.RunSeconds(3.4f);
		Info.GameResult();
	}

	/// <summary>Drives on until the car is level with the object (at most a minute).</summary>
	public bool DriveTo(Component target)
	{
		// Only z is compared, so the car is assumed to drive along +z. The result is false if 60 s
		// pass without reaching the target.
		return Host.RunUntil(() => Car.transform.position.z >= target.transform.position.z, 60);
	}

	/// <summary>The on-screen touch button ControlScript built ("Brake.png", "Left.png", "Right.png").</summary>
	public static UIContinuousButton Touch(string image) { return GameObject.Find(image).GetComponent<UIContinuousButton>(); }

	/// <summary>The car's box enters or leaves a trigger: the engine tells both sides.</summary>
	public void Enter(Component trigger) { Contact(trigger, "OnTriggerEnter"); }
	public void Leave(Component trigger) { Contact(trigger, "OnTriggerExit"); }
	/// <summary>
	/// No physics contact is simulated, so both sides get the message. The car receives the zone's
	/// collider and the zone receives CarBox. DontRequireReceiver keeps objects without a handler
	/// from failing.
	/// </summary>
	void Contact(Component trigger, string message)
	{
		Collider zone = trigger.GetComponent<Collider>();
		Car.SendMessage(message, zone, SendMessageOptions.DontRequireReceiver);
		zone.SendMessage(message, CarBox, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The car runs into a solid object: both get OnCollisionEnter.</summary>
	public void Hit(Component other)
	{
		// Each side gets a Collision that names the other object.
		Car.SendMessage("OnCollisionEnter", new Collision(other.gameObject), SendMessageOptions.DontRequireReceiver);
		other.SendMessage("OnCollisionEnter", new Collision(Car), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A scene root, woken with the others in the order made.</summary>
	public GameObject Root(string name, string tag = "Untagged", float z = 0)
	{
		GameObject go = new GameObject(name);
		// Deactivated at once so that components added while building don't wake until Build
		// activates the roots.
		go.SetActive(false);
		go.tag = tag;
		go.transform.position = new Vector3(0, 0, z);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// A child gets no tag or root entry. Its z is local to the parent and it wakes with its root.
	/// </summary>
	public static GameObject Child(string name, GameObject parent, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, 0, z);
		return go;
	}

	public static T Part<T>(string name, GameObject parent) where T : Component { return Child(name, parent).AddComponent<T>(); }

	public static BoxCollider Trigger(GameObject go)
	{
		// Obstacles, coins, zones and road pieces are all reached through trigger messages, so
		// their boxes are made triggers.
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		return box;
	}

	public static tk2dButton Button(string name, GameObject parent, GameObject target, string message)
	{
		// When pressed, the button sends messageName to targetObject, which is how the HUD reaches
		// ControlScript, CameraFocus and FreeRoadPowerup.
		tk2dButton button = Part<tk2dButton>(name, parent);
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	static PowerUpBar Bar(string name, GameObject parent)
	{
		PowerUpBar bar = Part<PowerUpBar>(name, parent);
		bar.displayBar = bar.gameObject.AddComponent<tk2dClippedSprite>();
		// The hide position equals the starting local position (0, -5, 0), so each bar starts
		// hidden.
		bar.hidePosition = bar.transform.localPosition = new Vector3(0, -5, 0);
		return bar;
	}

	static void CarPrefab(string name)
	{
		// The prefab is registered with Resources but never added to roots. ControlScript's Awake
		// spawns the playing car from it.
		GameObject car = new GameObject(name);
		Resources.Register("CarsIngameHH/" + name, car);
		car.tag = "Player";
		car.layer = LayerMask.NameToLayer("Vehicles");
		// Mass is 1200, and ScoringTests' upward 8 m/s on the spawned car is applied to this
		// rigidbody.
		car.AddComponent<Rigidbody>().mass = 1200;
		BoxCollider box = car.AddComponent<BoxCollider>();
		VehicleParent vehicle = car.AddComponent<VehicleParent>();
		vehicle.boostBurnRate = 5;
		vehicle.engine = car.AddComponent<AudioSource>();
		vehicle.hitSource = car.AddComponent<AudioSource>();
		vehicle.policePowerUpSound = car.AddComponent<AudioSource>();
		vehicle.policePowerupEffect = car.AddComponent<ParticleSystem>();
		vehicle.norm = Child("Norm", car).transform;
		vehicle.hoodCam = Part<Camera>("HoodCam", car);
		DamageDetect damage = car.AddComponent<DamageDetect>();
		damage.mainRenderer = Part<Renderer>("Body", car);
		// The body renderer carries the "CarRenderer" tag.
		damage.mainRenderer.tag = "CarRenderer";
		damage.crashRenderer = Part<Renderer>("Wreck", car);
		car.AddComponent<BrakeLights>().brakes = new[] { Part<LensFlare>("BrakeLight", car) };
		car.AddComponent<PlayerTriggers>();
		// AutoReset gets the car's own box collider.
		car.AddComponent<AutoReset>().BC = box;
		GameObject wheel = Child("Wheel", car);
		wheel.AddComponent<WheelCollider>();
		CarWheelColScript grip = wheel.AddComponent<CarWheelColScript>();
		grip.wideCol = Part<CapsuleCollider>("WideCol", wheel);
		grip.vertCol = Part<CapsuleCollider>("VertCol", wheel);
		grip.wideCol.gameObject.AddComponent<WheelEnhance>();
		grip.vertCol.gameObject.AddComponent<WheelEnhance>();
		grip.visualWheel = Part<CarWheelScript>("WheelModel", wheel).transform;
		// The car has one wheel, and FrictionModifier shares the same wheels array with
		// VehicleParent.
		vehicle.wheels = new[] { grip };
		FrictionModifier friction = car.AddComponent<FrictionModifier>();
		friction.car = vehicle;
		friction.wheels = vehicle.wheels;
	}

	/// <summary>A coin in its holder (the magnet moves the holder; ShowCoin puts it back).</summary>
	static Coin Coin(GameObject parent, float z)
	{
		// Each coin sits in its own holder at the given local z, separate from the coin object.
		GameObject holder = Child("Holder", parent, z);
		Coin coin = Part<Coin>("Coin", holder);
		coin.gameObject.AddComponent<Renderer>();
		Trigger(coin.gameObject);
		return coin;
	}

	/// <summary>A coin shape: three coins in a row under a CoinDestroy.</summary>
	static Transform CoinShape(GameObject shape)
	{
		// Places coins at local z 0, 5 and 10.
		for (int c = 0; c < 3; c++) Coin(shape, c * 5);
		return shape.AddComponent<CoinDestroy>().transform;
	}

	static T[] Pool<T>(T[] pool, System.Func<int, T> make)
	{
		// Fills the array it is given and returns that same array, so fields created at a set size
		// keep their length.
		for (int i = 0; i < pool.Length; i++) pool[i] = make(i);
		return pool;
	}

	void Make()
	{
		// What the menu leaves in GlobalData for the stage: the car's bonuses and power-up durations.
		GlobalData data = GlobalData.Instance;
		// GlobalData is filled before any root exists so that every Awake sees these values. The
		// six bonuses are the ones ScoringTests adds up.
		data.playerDistanceBonus = 1;
		data.playerSpinBonus = 30;
		data.playerNearMissBonus = 20;
		data.playerJumpBonus = 50;
		data.playerDestroyBonus = 40;
		data.playerDriftPerSecondScore = 10;
		// Only power-up 0's duration is set here, to 20.
		data.powerUpsDuration[0] = 20;
		// The car prefabs must exist before _GlobalControl wakes and spawns one.
		foreach (string name in CarNames) CarPrefab(name);

		GameObject keys = Root("_KeysManager");
		Keys = keys.AddComponent<KeysManager>();
		Keys.keyCounter = Part<tk2dTextMesh>("KeyCounter", keys);

		GameObject control = Root("_GlobalControl");
		Control = control.AddComponent<ControlScript>();
		control.AddComponent<AudioSource>();
		Control.vehiclesNames = CarNames;
		Control.ignitionSound = new AudioClip();

		GameObject info = Root("GameInfo", "GameInfo");
		Info = info.AddComponent<GameInfo>();
		Stunts = info.AddComponent<RotationStunts>();
		// GameInfo and RotationStunts share a root, and both ControlScript and GameInfo are
		// pointed at the same RotationStunts.
		Control.gameInfo = Info;
		Control.rotationStuntsScript = Stunts;
		Info.rotationStunts = Stunts;

		GameObject nearMiss = Root("NearMissController");
		nearMiss.AddComponent<AudioSource>();
		NearMisses = nearMiss.AddComponent<NearMissDisplayController>();
		NearMisses.NearMissText = nearMiss.AddComponent<tk2dTextMesh>();
		NearMisses.nearMissSound = new AudioClip();

		GameObject coinParticles = Root("CoinParticles", "CoinParticleEmit");
		CoinParticles = coinParticles.AddComponent<CoinParticleEmitter>();
		CoinParticles.coinParticles = new[] { coinParticles.AddComponent<ParticleSystem>() };
		GameObject gemParticles = Root("GemParticles", "GemParticleEmit");
		GemParticles = gemParticles.AddComponent<CoinParticleEmitter>();
		GemParticles.coinParticles = new[] { gemParticles.AddComponent<ParticleSystem>() };

		// Order matters here. MakeCameras and MakePolice parent buttons under Hud, and MakePolice
		// reads the Horizon that MakeRoad creates.
		MakeHud();
		MakeCameras();
		MakeRoad();
		MakePolice();

		GameObject radio = Root("Radio");
		radio.AddComponent<AudioSource>();
		Info.radio = Radio = radio.AddComponent<Radio>();
		// OnRoadDetector gets a root of its own, with no other components.
		Info.onRoadDetector = Root("OnRoadDetector").AddComponent<OnRoadDetector>();
		GameObject nitrous = Root("Nitrous");
		Control.nitroEffect = Nitrous = nitrous.AddComponent<NitrousEffect>();
		Nitrous.nitrousParticle = nitrous.AddComponent<ParticleSystem>();
	}

	void MakeHud()
	{
		// Hud holds every HUD placeholder, including the buttons MakeCameras and MakePolice add
		// later.
		Hud = Root("HUD");
		Control.steeringWheelSprite = Child("SteeringWheel", Hud);
		SteeringWheel = Control.steeringWheelSprite.AddComponent<WheelRotation>();
		SteeringWheel.wheelTexture = SteeringWheel.gameObject.AddComponent<tk2dSprite>();
		SteeringWheel.maximumAngle = 90;
		BrakeWheel = SteeringWheel.brakeButton = Part<tk2dButton>("BrakeWheel", Hud);
		Control.brakingWheelSprite = BrakeWheel.gameObject;
		Control.uiObj = Child("Arrows", Hud);
		Control.steeringDisplayButton = Child("SteeringChoice", Hud);
		Control.arrowsDisplayButton = Child("ArrowsChoice", Hud);
		KeySprite = Control.keySprite = Part<tk2dSprite>("Key", Hud).gameObject;
		ResetButtons = Control.resetButtonHolder = Child("ResetButtons", Hud);
		Control.saveMePriceDisplay = Part<tk2dTextMesh>("SaveMePrice", Hud);
		// The boost button sends "Boost" to _GlobalControl.
		BoostButton = Button("BoostButton", Hud, Control.gameObject, "Boost");

		Info.distanceText = Part<tk2dTextMesh>("Score", Hud);
		Info.driftScoreTxt = Part<tk2dTextMesh>("DriftScore", Hud);
		Info.coinsDisplay = Part<tk2dTextMesh>("Coins", Hud);
		Info.diamondsDisplay = Part<tk2dTextMesh>("Diamonds", Hud);
		Info.resultdiamondsDisplay = Part<tk2dTextMesh>("ResultDiamonds", Hud);
		Info.distanceReached = Part<DistanceScale>("Distance", Hud);
		Info.distanceReached.textDisplay = Info.distanceReached.gameObject.AddComponent<tk2dTextMesh>();
		Info.readyStart = Part<Renderer>("Ready", Hud);
		Info.goStart = Part<Renderer>("Go", Hud);
		Info.magnetBar = Bar("MagnetBar", Hud);
		Info.doubleCoinBar = Bar("DoubleCoinBar", Hud);
		Info.invincibilityBar = Bar("InvincibilityBar", Hud);
		Info.nitrousBar = Bar("NitrousBar", Hud);
		Info.pauseMenu = (PauseMenu = Child("PauseMenu", Hud)).transform;
		Info.resultMenu = (ResultMenu = Child("ResultMenu", Hud)).transform;
		Info.damageSprite = (DamageSprite = Child("DamageSprite", Hud)).transform;
		Info.saveMeButton = (SaveMeButton = Child("SaveMe", Hud)).transform;
		Info.timeUpText = TimeUpText = Child("TimeUp", Hud);
		// Off screen until shown, where GameInfo puts them back.
		PauseMenu.transform.localPosition = new Vector3(0, -1000, 0);
		ResultMenu.transform.localPosition = DamageSprite.transform.localPosition = new Vector3(0, -1000, -10);
		SaveMeButton.transform.localPosition = new Vector3(0, 1000, 0);
		// The time-up text starts inactive rather than moved off screen.
		TimeUpText.SetActive(false);

		Speedometer = Part<MoveCurser>("Speedometer", Hud);
		Speedometer.speedCurser = Child("SpeedNeedle", Speedometer.gameObject);
		Speedometer.rpmCurser = Child("RpmNeedle", Speedometer.gameObject);
		// Both needles turn to -240 degrees at their maximum.
		Speedometer.maxSpeedAngle = Speedometer.maxRPMAngle = -240;

		Drift = Part<DriftController>("DriftButton", Hud);
		Drift.buttonSprite = Drift.gameObject.AddComponent<tk2dSprite>();
		// The drift button targets its own object, so "ModifyFriction" reaches the DriftController
		// beside it.
		DriftButton = Drift.gameObject.AddComponent<tk2dButton>();
		DriftButton.targetObject = Drift.gameObject;
		DriftButton.messageName = "ModifyFriction";

		CarFloatingScore floating = Info.carfloatingScore = Part<CarFloatingScore>("FloatingScore", Hud);
		// The floating score uses its own transform as the score position.
		floating.scorePosition = floating.transform;
		floating.StuntString = floating.gameObject.AddComponent<tk2dTextMesh>();
		// Combos.infoText.descText is the text ScoringTests reads for each stunt's name.
		Combos = floating.displayCombos = Part<DisplayCombos>("Combos", Hud);
		Combos.infoText = Part<TextFadeInOut>("StuntName", Hud);
		Combos.infoText.descText = Combos.infoText.gameObject.AddComponent<tk2dTextMesh>();
		Combos.scoreText = Part<TextDropDown>("StuntScore", Hud);
		Combos.scoreText.scoreText = Combos.scoreText.gameObject.AddComponent<tk2dTextMesh>();
		Combos.multiplierText = Part<TextMultiplierDisplay>("Multiplier", Hud);
		Combos.multiplierText.multiplierText = Combos.multiplierText.gameObject.AddComponent<tk2dTextMesh>();
	}

	void MakeCameras()
	{
		// Gets the "MainCamera" tag, with the follow and camera scripts on the same object.
		GameObject cam = Root("Main Camera", "MainCamera");
		MainCamera = cam.AddComponent<Camera>();
		Control.mainCam = cam.transform;
		SmoothFollowCSharp follow = cam.AddComponent<SmoothFollowCSharp>();
		Focus = Root("CameraFocus").AddComponent<CameraFocus>();
		Focus.gameCam = MainCamera;
		Focus.camScript = cam.AddComponent<CameraScript>();
		Focus.smoothFollow = follow;
		// These are two follow presets, close behind the car and farther out, with the field names
		// as spelled.
		Focus.SmoothFollowOnCar = new CameraFocus.SmoothFollow { Distance = 8, Hieght = 3, SmoothHieght = 2, Rot = 3 };
		Focus.SmoothFollowInfrontOfCar = new CameraFocus.SmoothFollow { Distance = 15, Hieght = 5, SmoothHieght = 2, Rot = 3 };
		// The camera button sits under Hud and sends "ChangeCam" to CameraFocus.
		CameraButton = Button("CameraButton", Hud, Focus.gameObject, "ChangeCam");
	}

	void MakeRoad()
	{
		GameObject horizon = Root("Horizon", "Horizon");
		Horizon = horizon.AddComponent<Horizon>();
		// The horizon is itself a trigger.
		Trigger(horizon);
		Horizon.horizon = horizon.transform;
		// Set 300 units ahead along z.
		Horizon.horizonDistance = new Vector3(0, 0, 300);
		Horizon.obsticlePoints = Pool(new Transform[4], i => Child("Lane" + i, horizon).transform);
		// Puts the four lanes at x = -6, -2, 2 and 6.
		for (int i = 0; i < 4; i++) Horizon.obsticlePoints[i].localPosition = new Vector3(i * 4 - 6, 0, 0);

		Traffic = Pool(Traffic, i =>
		{
			// Each traffic car is its own root on the "Traffic" layer, with the "TrafficCar" tag.
			GameObject car = Root("Traffic" + i, "TrafficCar");
			car.layer = LayerMask.NameToLayer("Traffic");
			car.AddComponent<BoxCollider>();
			return car.AddComponent<RunnerTrafficCar>();
		});
		Obstacles = Pool(Obstacles, i =>
		{
			// Each obstacle is a damaging trigger with its own audio. Its near-miss zone is a
			// child trigger with its own Rigidbody.
			GameObject block = Root("Obsticle" + i, "DamagingObjects");
			block.layer = LayerMask.NameToLayer("Obsticles");
			Trigger(block);
			block.AddComponent<AudioSource>();
			Part<Rigidbody>("Piece", block);
			GameObject zone = Child("NearMiss", block);
			zone.AddComponent<Rigidbody>();
			Trigger(zone);
			NearMissZones[i] = zone.AddComponent<NearMissDetect>();
			BreakableObject breakable = block.AddComponent<BreakableObject>();
			breakable.ObsticleSound = new AudioClip();
			return breakable;
		});

		// The holder is placed at z 800, so the invincibility power-up starts far down the road.
		GameObject powerUpHolder = Root("PowerUpHolder", "Untagged", 800);
		GameObject powerUp = Child("Invincibility", powerUpHolder);
		powerUp.tag = "Powerup";
		powerUp.AddComponent<Renderer>();
		Trigger(powerUp);
		Invincibility = powerUp.AddComponent<PowerUp>();
		Invincibility.particles = CoinParticles;
		Invincibility.PowerUpPickSound = new AudioClip();

		GameObject spawner = Root("ObsticalSpawner");
		Spawner = Horizon.obsticalSpawner = spawner.AddComponent<ObsticalSpawner>();
		Spawner.Cars = Traffic;
		Spawner.RoadBlocks = System.Array.ConvertAll(Obstacles, o => o.transform);
		Spawner.powerUps = new[] { Invincibility };
		// There is one spawn location per lane point, each moving along +z.
		Spawner.spawnLocations = Pool(new SpawnLocations[4], i => new SpawnLocations { spawnPosition = Horizon.obsticlePoints[i], moveDirection = Vector3.forward });
		Spawner.startTime = 1;
		Spawner.PowerUpDisplayTime = 30;
		// The spawner's two coin shapes start inactive at local z -1000, away from the car.
		Spawner.Coins = Pool(new Transform[2], i =>
		{
			GameObject shape = Child("SpawnedCoins" + i, spawner, -1000);
			shape.SetActive(false);
			return CoinShape(shape);
		});
		// ObsticleDisable gets 5 objects: the 3 road blocks plus the 2 spawner coin shapes.
		spawner.AddComponent<ObsticleDisable>()._obsticles = System.Array.ConvertAll(Spawner.RoadBlocks.Concat(Spawner.Coins).ToArray(), o => o.gameObject);
		// The stop zone at z 700 allows lane 1 only. The start zone at z 3000 gets an empty lane
		// array from params.
		StopZone = Zone("StopObsticlesZone", 700, ObsticleStates.StopObsticles, 1);
		StartZone = Zone("StartObsticlesZone", 3000, ObsticleStates.StartObsticles);

		GameObject trees = Root("Trees");
		Trees = Horizon.treeDisplay = trees.AddComponent<TreeDisplay>();
		Trees.horizon = horizon.transform;
		// The three trees start at local z -1000.
		Trees.trees = Pool(new Transform[3], i => Child("Tree" + i, trees, -1000).transform);

		GameObject road = Root("Road", "RoadManager");
		Roads = road.AddComponent<RoadCreator>();
		Transform blocker = Child("RoadBlocker", road).transform;
		Roads.roadBlocker = blocker;
		// There are three common pieces and one rare piece, all pointing at the same road blocker.
		Roads.CommonParts = new List<RoadPart>(Pool(new RoadPart[3], i => RoadPiece("Road" + i, RoadTypes.Common, blocker)));
		Roads.RareParts = new List<RoadPart> { RoadPiece("RareRoad", RoadTypes.Rare, blocker) };

		GameObject shapes = Root("CoinsGenerator");
		CoinShapes = shapes.AddComponent<CoinsGenerator>();
		CoinShapes._horizon = Horizon;
		CoinShapes.obsticlePoints = Horizon.obsticlePoints;
		// Unlike the spawner's shapes, these two coin shapes are roots of their own and wake
		// active.
		CoinShapes.Coins = Pool(new Transform[2], i => CoinShape(Root("CoinShape" + i)));

		// The trail coin is a registered template that is not added to roots, so Build never
		// activates it.
		GameObject coinPrefab = new GameObject("CoinTrailCoin");
		Resources.Register("CoinTrailCoin", coinPrefab);
		Coin(coinPrefab, 0);
		GameObject trail = Root("CoinsEmitter");
		CoinTrail = trail.AddComponent<CoinsEmitter>();
		CoinTrail.coin = coinPrefab;
		// The trail lays 3 coins from an emitter 150 units ahead.
		CoinTrail.totalCoins = 3;
		CoinTrail.Emitter = Child("Emitter", trail, 150).transform;

		// The gem is tagged "Gem" and placed at z 800's left, at z 600.
		GameObject gem = Root("Gem", "Gem", 600);
		gem.AddComponent<Renderer>();
		Trigger(gem);
		Gem = gem.AddComponent<Gem>();
	}

	ObsticleControl Zone(string name, float z, ObsticleStates state, params int[] lanes)
	{
		// The zone is a root trigger at the given z. Its lanes come from params and are empty when
		// none are passed.
		GameObject zone = Root(name, "Untagged", z);
		Trigger(zone);
		ObsticleControl control = zone.AddComponent<ObsticleControl>();
		control.horizon = Horizon;
		control.controlState = state;
		control.availableObsticles = lanes;
		return control;
	}

	RoadPart RoadPiece(string name, RoadTypes type, Transform blocker)
	{
		// Each piece starts at z -1000 and is 200 long, from Start at local 0 to End at local 200.
		GameObject piece = Root(name, "Untagged", -1000);
		// The piece's trigger child points its RoadTrigger at the shared blocker.
		Trigger(Child("Trigger", piece)).gameObject.AddComponent<RoadTrigger>().roadBlocker = blocker;
		return new RoadPart { roadType = type, roadBlock = piece.transform, roadStart = Child("Start", piece).transform, roadEnd = Child("End", piece, 200).transform };
	}

	void MakePolice()
	{
		PoliceBlocks = Root("PoliceBlocks").AddComponent<DifficultyControlledPoliceBlocks>();
		PoliceBlocks._horizon = Horizon;
		PoliceBlocks.RoadBlock = Pool(new Transform[2], i => PoliceBlock("PoliceBlock" + i));
		// Blocks come every 300 on easy and medium and every 250 on hard, and both easy and medium
		// use index 2.
		PoliceBlocks.deltaDistance = PoliceBlocks.mediumDeltaDistance = 300;
		PoliceBlocks.hardDeltaDistance = 250;
		PoliceBlocks.easyBlocksIndex = PoliceBlocks.mediumBlocksIndex = 2;
		OldPoliceBlocks = Root("PoliceRoadBlocks").AddComponent<PoliceRoadBlock>();
		OldPoliceBlocks._horizon = Horizon;
		OldPoliceBlocks.RoadBlock = Pool(new Transform[2], i => PoliceBlock("RoadBlock" + i));
		OldPoliceBlocks.deltaDistance = 300;

		// The police car starts 40 units behind the car's start.
		GameObject police = Root("PoliceCar", "Untagged", -40);
		police.AddComponent<Rigidbody>();
		police.AddComponent<BoxCollider>();
		Police = police.AddComponent<PoliceCar>();
		// One ChaseSystemManager is shared by GameInfo and the police car.
		Info.chaseSystem = Chase = Police.chaseSystem = Root("_ChaseSystem").AddComponent<ChaseSystemManager>();
		Chase.PoliceCar = police.transform;
		Chase.policeCarSpeed = 5;

		GameObject freeRoad = Root("FreeRoad");
		FreeRoad = freeRoad.AddComponent<FreeRoadPowerup>();
		FreeRoad.roadBlocksController = PoliceBlocks;
		// Needs 3 blocks, with a minimum time of 0.25.
		FreeRoad.totalBlocksNeeded = 3;
		FreeRoad.powerUpTimeMin = 0.25f;
		FreeRoad.powerUptimer = Part<tk2dTextMesh>("PoliceTimer", Hud);
		FreeRoad.policePowerUpTextHolder = Child("PoliceTextHolder", Hud);
		FreeRoad.policePowerUpBar = Part<tk2dClippedSprite>("PoliceBar", Hud);
		FreeRoad.powerUpReadyText = Child("PoliceReady", Hud);
		// The button sends "ActivatePowerUp" to FreeRoadPowerup's own object.
		FreeRoadButton = Button("FreeRoadButton", Hud, freeRoad, "ActivatePowerUp");
		FreeRoad.policePowerUpBtn = FreeRoadButton.gameObject;
	}

	Transform PoliceBlock(string name)
	{
		GameObject block = Root(name, "DamagingObjects");
		block.AddComponent<RoadBlock>();
		// Each police block has an opening child that carries its own Rigidbody.
		Part<RoadBlockOpenArea>("Opening", block).gameObject.AddComponent<Rigidbody>();
		return block.transform;
	}
}
