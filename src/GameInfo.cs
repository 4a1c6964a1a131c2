/*
 * Runs one race's state and scoring: a ready/go countdown starts it, then each frame scores
 * drifts, jumps and distance, refills nitro and feeds the mission counters, while other scripts
 * report coins, near misses, hits and stunts through its public methods. Power-ups are timed with
 * Invoke and shown on their bars, and pausing and game over move menus on and off screen and set
 * Time.timeScale. ResetContinueValues undoes a crash or time-over so the run can go on. The
 * on-screen score leaves drift out; the result screen and GetCurrentStuntsScore add it in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour
{
	//this gives information about the game state and scores

	private bool gameover;

	/// <summary>
	/// Set only once the start countdown ends; jumps and the mission clock wait for it.
	/// </summary>
	private bool gameStarted;

	/* power ups detail */
	public bool magnet;

	public float magnetTime = 5f;

	public bool doubleCoins;

	public float doubleCoinTime = 5f;

	public bool invincible;

	public float invincibilityTime = 5f;

	/*Difficulty*/
	public Difficulty gameDifficulty;

	private float currentDifficultTime;

	public float DifficultyChangeTime = 30f;

	public DifficultyInfo[] difficultyinfo;

	public DifficultyInfo currentDifficultyInfo;

	private int selectedInfo;


	/*player connection*/
	public VehicleParent targetScript;

	/*scores*/
	public int TotalDistance;

	public float TotalDriftScore;

	/// <summary>
	/// Points of the drift in progress; added to TotalDriftScore only when the car is grounded and
	/// no longer drifting, and dropped if the car leaves the road mid-drift.
	/// </summary>
	public float lastDriftScore;

	private int totalCoins = 69; // stored with an offset over the collected coin count

	public tk2dTextMesh coinsDisplay, diamondsDisplay, resultdiamondsDisplay;

	public float speedValue;

	public tk2dTextMesh distanceText;

	/*Roaddetector dependency*/
	public OnRoadDetector onRoadDetector;
	public float minFillVelocity = 50f;
	private float speedUnit;

	/*Distance calculation*/
	private Vector3 carStartPosition;

	private Vector3 currentPosition;

	/*Car Info*/
	private Rigidbody carRigidbody;

	/*PauseMenu*/
	public Transform pauseMenu;

	private bool gamePaused;

	/*Result menu*/
	public Transform resultMenu;

	public DamageDetect carDamageDetect;

	public Transform damageSprite;

	/*result menu display*/
	public GameObject UIobj;           // UI GameObject

	/*Game Start Ready,GO text*/
	public Renderer readyStart;

	public Renderer goStart;

	public float readyDelayTime = 3f;

	public float goDelayTime = 3f;

	/*Result*/
	private ResultMenu resultMenuDisplay;

	/*rotation stunt*/
	public RotationStunts rotationStunts;

	/*distance score*/
	public DistanceScale distanceReached;

	/*score calculations*/
	public int distanceScore = 1;

	private int distanceDisplayCounter;

	private int distanceDisplayCounterLastPosition;

	private int totalDistanceDisplayShown;

	public int carDriftScoreRate = 10;

	public int stuntCoins = 10;

	public int jumpScore;

	private float driftScoreUpdateTime;

	public float driftUpdateRate = 1f;

	public Transform saveMeButton;

	/// <summary>
	/// Marks that the current airtime already counted as a jump; cleared whenever a wheel touches
	/// down.
	/// </summary>
	private bool jumpStart;

	/*power up display*/
	public PowerUpBar magnetBar;

	public PowerUpBar doubleCoinBar;

	public PowerUpBar invincibilityBar;

	public PowerUpBar nitrousBar;

	/*drift buddy score*/
	public tk2dTextMesh driftScoreTxt;

	public CarFloatingScore carfloatingScore;

	/*emdscene thingies */
	private int finalscore;

	public ChaseSystemManager chaseSystem;

	public CheckPointController checkPointController;

	public ControlScript controlScript;

	public PowerUpEffect doubleEffect;

	public PowerUpEffect invincibleEffect;

	public PowerUpEffect magnetEffect;

	public tk2dTextMesh[] missionsDetails;

	/*mission sets: what the run did that is not kept above*/
	private int nearMissCount, hitCount, jumpCount;

	/// <summary>
	/// Time.time when control was handed over; the mission clock counts from it.
	/// </summary>
	private float raceStartTime;

	/*Instance handling variables*/
	public bool isGameOver
	{
		get
		{
			return gameover;
		}
		set
		{
			gameover = value;
		}
	}

	/// <summary>
	/// Hides the stored offset: setting 5 stores 74 and reading gives 5 back, so callers only see
	/// the real count.
	/// </summary>
	public int TotalCoins
	{
		get
		{
			return totalCoins - 69;
		}
		set
		{
			totalCoins = value + 69;
		}
	}

	public bool isGamePaused
	{
		get
		{
			return gamePaused;
		}
		set
		{
			gamePaused = value;
		}
	}

	/*nitrous fill variables*/
	private float nitroFillCounter;

	/// <summary>
	/// Seconds without boosting before nitro starts refilling.
	/// </summary>
	public float nitroRefillDelay = 5f;

	private bool enableBoostRefill;

	/// <summary>
	/// Nitro gained per second while refilling, on a 0 to 1 scale; Start recomputes it.
	/// </summary>
	private float nitrousFillRate = 0.1f;

	/*Radio*/
	public Radio radio;

	/*near miss scores during the game*/
	private int TotalNearMissReward
	{
		get;
		set;
	}

	/*Daily Missions*/
	public DailyMissions dailyMissions;

	/// <summary>
	/// Raised with true when an active invincibility pickup starts and with false when it ends.
	/// </summary>
	public static event System.Action <bool> ToggleInvincibility;

	public GameObject timeUpText;

	public FyberInGameAdsControl fyberIngame;

	void Awake()
	{
		// Sets up LeanTween with room for 20 simultaneous tweens.
		LeanTween.init(20);
		gameStarted = false;

		controlScript = GameObject.Find("_GlobalControl").GetComponent<ControlScript>();

		// The daily missions object is optional; without it, mission progress calls are skipped.
		if (GameObject.Find("_DailyMissions"))
		{
			dailyMissions = GameObject.Find("_DailyMissions").GetComponent<DailyMissions>();
		}
	}

	void Start()
	{
		/*the speed unit is *3.599 for KMPH and *2.237 for MPH */
		
		speedUnit = ControlScript.metricUnits ? 3.599f : 2.237f;

		targetScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		// Only the z value is kept, so distance later counts forward progress alone.
		carStartPosition = new Vector3(0f, 0f, targetScript.transform.position.z);
		carRigidbody = targetScript.gameObject.rigidbody;
		carDamageDetect = targetScript.gameObject.GetComponent<DamageDetect>();
		StartCoroutine(GameStartCarSpeed());
		resultMenuDisplay = resultMenu.GetComponent<ResultMenu>();
		carDriftScoreRate = GlobalData.Instance.playerDriftPerSecondScore;
		StartCoroutine(ScoreCount());

		AudioControl(true);

		// A first power-up duration of 8 gives 8 / 4 / 10 = 0.2 per second, so an empty tank
		// refills in 5 seconds.
		nitrousFillRate = ((GlobalData.Instance.powerUpsDuration[0] / 4f) / 10.0f);

		// A negative duration would make the rate negative, so it falls back to a slow refill.
		if (nitrousFillRate < 0)
			nitrousFillRate = 0.01f;
	}

	/*POWER UPS SCRIPT*/
	public void setMagnetState(bool magnetState = false)
	{
		// A pickup while the magnet is already on does nothing, so its timer is not extended.
		if (!magnet)
		{
			// Drops any pending disable so an older timer cannot end this one early.
			CancelInvoke("DisableMagnet");
			magnet = magnetState;
			magnetBar.duration = magnetTime;
			magnetBar.ShowBar();

			if (magnetEffect)
				magnetEffect.ShowEffect();

			// Passing false shows the bar without scheduling the end.
			if (magnetState)
				Invoke("DisableMagnet", magnetTime);
		}
	}

	public void setDoubleCoinState(bool State = false)
	{
		// Same pattern as the magnet: ignored while active, and only a true state schedules the
		// end after doubleCoinTime.
		if (!doubleCoins)
		{
			CancelInvoke("DisableDoubleCoins");
			doubleCoins = State;
			doubleCoinBar.duration = doubleCoinTime;
			doubleCoinBar.ShowBar();

			if (doubleEffect)
				doubleEffect.ShowEffect();
			if (State)
				Invoke("DisableDoubleCoins", doubleCoinTime);
		}
	}
	public void setInvincibilityState(bool invState = false)
	{
		if (!invincible)
		{
			// DisableInvincibility undoes these with matching subtractions of 30 and a resistance
			// of 2000, so each raise must be paired with one disable.
			carDamageDetect.MaxDamageResistence = 500000f;
			targetScript.maxDrive += 30;
			targetScript.forceMaxSpeed += 30;
			targetScript.tempMaxSpeed += 30;
			invincible = invState;
			invincibilityBar.duration = invincibilityTime;
			invincibilityBar.ShowBar();

			if (invState)
			{
				// Subscribers hear true here and false from DisableInvincibility.
				ToggleInvincibility(true);
				Invoke("DisableInvincibility", invincibilityTime);
			}
		}
	}

	public void DisableInvincibility()
	{
		invincible = false;
		invincibilityBar.HideBar();
		carDamageDetect.MaxDamageResistence = 2000f;
		targetScript.maxDrive -= 30;
		targetScript.forceMaxSpeed -= 30;
		targetScript.tempMaxSpeed -= 30;

		// Sheds 40 of excess speed once the raised limits drop back; 200 becomes 160.
		if (targetScript.forwardSpeed > 180)
			targetScript.forwardSpeed -= 40;

		ToggleInvincibility(false);
	}

	void DisableMagnet()
	{
		magnet = false;
		magnetBar.HideBar();

		if (magnetEffect)
			magnetEffect.HideEffect();
	}

	void DisableDoubleCoins()
	{
		doubleCoins = false;
		doubleCoinBar.HideBar();

		if (doubleEffect)
			doubleEffect.HideEffect();
	}

	public bool getMagnet()
	{
		return magnet;
	}

	public Difficulty getDifficulty()
	{
		return gameDifficulty;
	}

	IEnumerator ScoreCount()
	{
		while (true)
		{
			// Shows finalscore, which Update builds, not the raw distance.
			distanceText.text = finalscore.ToString();

			if (driftScoreTxt != null)
				driftScoreTxt.text = lastDriftScore.ToString();
			diamondsDisplay.text = GlobalData.Instance.Diamonds.ToString();
			resultdiamondsDisplay.text = GlobalData.Instance.Diamonds.ToString();

			// Waiting for end of frame repeats this once per rendered frame, after Update has set
			// the values.
			yield return new WaitForEndOfFrame();
		}
	}
	void Update()
	{

		// On the ground the larger of forward and sideways speed counts, so a sideways drift still
		// shows full speed; in the air the overall velocity magnitude is used.
		speedValue = targetScript.oneGrounded == true ? Mathf.Max(Mathf.Abs(targetScript.forwardSpeed), Mathf.Abs(targetScript.sideSpeed)) : targetScript.velMag;

		if (targetScript.oneGrounded == true)
			jumpStart = false;


		// Drift and jump scoring pause while the car is crashed.
		if (!carDamageDetect.isCrashed)
		{
			// A drift scores only with a rounded drift distance above 0 and world z velocity over
			// minFillVelocity.
			if (targetScript.drifting && Mathf.Round(targetScript.driftDist) > 0f && carRigidbody.velocity.z > minFillVelocity)
			{
				if (onRoadDetector && onRoadDetector.isOnRoad == true)
				{
					// Adds carDriftScoreRate per full driftUpdateRate; with rate 10 and 1 second,
					// a 3.5 second drift gives 30.
					driftScoreUpdateTime += Time.deltaTime;

					if (driftScoreUpdateTime >= driftUpdateRate)
					{
						driftScoreUpdateTime = 0.0f;
						lastDriftScore += carDriftScoreRate;
					}
				}
				else
				{
					// Leaving the road, or having no road detector, throws away the drift in
					// progress.
					driftScoreUpdateTime = 0.0f;
					lastDriftScore = 0f;
				}

			}
			else
			{
				if (!targetScript.oneGrounded)
				{
					if (gameStarted && !jumpStart)
					{
						// Only takeoffs at forward speed 60 or more count, and jumpStart keeps one
						// airtime from counting twice until landing.
						if (targetScript.forwardSpeed >= 60f)
						{
							if (dailyMissions)
								dailyMissions.PlayerDailyMissionProcess(DailyMissionTypes.JUMPS, 1);
							jumpStart = true;
							jumpCount++;
							jumpScore += GlobalData.Instance.playerJumpBonus;
							carfloatingScore.ShowStuntScore(GlobalData.Instance.playerJumpBonus.ToString(), 3, "10");

							GiveCoins(stuntCoins);
						}
					}

				}
				else
				{
					// Grounded and not drifting: the finished drift is banked.
					if (lastDriftScore > 0f)
						TotalDriftScore += lastDriftScore;

					driftScoreUpdateTime = 0.0f;
					lastDriftScore = 0f;
				}
			}
		}

		// After boosting stops, nitroRefillDelay seconds must pass before refill resumes.
		if (!enableBoostRefill)
		{
			nitroFillCounter += Time.deltaTime;

			if (nitroFillCounter > nitroRefillDelay)
				enableBoostRefill = true;
		}

		if (!targetScript.boosting)
		{
			if (targetScript.boost < 1.0f)
			{
				if (enableBoostRefill)
					targetScript.boost += nitrousFillRate * Time.deltaTime;
			}
		}
		else
		{
			// Any boosting restarts that delay.
			enableBoostRefill = false;
			nitroFillCounter = 0f;
		}

		// Clamps the overshoot of the last refill step.
		if (targetScript.boost >= 1.0f)
			targetScript.boost = 1.0f;

		if (nitrousBar)
			nitrousBar.RelativeBarDisplay(targetScript.boost, 1f);

		/*Distance score*/

		currentPosition = new Vector3(0f, 0f, targetScript.transform.position.z);
		if (distanceText != null)
		{
			// Distance is forward z travel divided by 10 and rounded; 1234 units gives 123.
			TotalDistance = Mathf.RoundToInt(Vector3.Distance(currentPosition, carStartPosition) / 10);
			distanceReached.ShowScoreAnimation(TotalDistance.ToString());
			distanceScore = TotalDistance * GlobalData.Instance.playerDistanceBonus;


			// Drift is not part of this on-screen total.
			finalscore = distanceScore + TotalNearMissReward + (rotationStunts.stuntsCount * rotationStunts.stuntReward) + jumpScore;

		}

		SetMissionCounters();
	}

	/// <summary>
	/// Hands the run's values to the mission sets' counters.
	/// </summary>
	void SetMissionCounters()
	{
		MissionsManager mm = GlobalData.Instance.mm;
		// Without a mission set manager nothing is recorded.
		if (!mm)
			return;
		mm.distance = TotalDistance;
		// Seconds since the go signal, or 0 before it.
		mm.time = gameStarted ? Mathf.FloorToInt(Time.time - raceStartTime) : 0;
		mm.driftScore = Mathf.RoundToInt(TotalDriftScore);
		mm.coinsCount = TotalCoins;
		mm.nearMissCount = nearMissCount;
		mm.hitCount = hitCount;
		mm.spinCount = rotationStunts.stuntsCount;
		mm.JumpCount = jumpCount;
		mm.crashed = carDamageDetect.isCrashed ? 1 : 0;
		mm.scoreTotal = finalscore;
	}

	public void AddCoins(int coin = 1)
	{
		GiveCoins(coin);
	}

	public void GiveCoins(int coin)
	{
		// Goes through the property, so the stored offset is kept.
		TotalCoins += coin;

		if (dailyMissions)
			dailyMissions.PlayerDailyMissionProcess(DailyMissionTypes.COLLECT, coin);

		// Refreshes the coin text; the body runs up to its yield as soon as it is started.
		StartCoroutine(CoinDisplayText());
	}




	IEnumerator CoinDisplayText()
	{
		if (coinsDisplay)
		{
			coinsDisplay.text = TotalCoins.ToString();
			coinsDisplay.Commit();
		}
		yield return null;
	}

	public void AddStuntCoins()
	{
		// The second argument is 1 for spins, 2 for near misses, 3 for jumps and 4 for
		// destruction.
		carfloatingScore.ShowStuntScore(rotationStunts.stuntReward.ToString(), 1, "10");
		GiveCoins(stuntCoins);
	}

	public void AddNearMissScore(int nearMissScore = 0, int nearMissCoins = 0)
	{
		// The score feeds TotalNearMissReward and so finalscore; the coin award is stuntCoins.
		carfloatingScore.ShowStuntScore(nearMissScore.ToString(), 2, "10");
		TotalNearMissReward += nearMissScore;
		nearMissCount++;
		GiveCoins(stuntCoins);
	}

	public void AddDestructionScore(int destructionScore = 0, int destructionCoins = 0)
	{
		carfloatingScore.ShowStuntScore(destructionScore.ToString(), 4, "10");
		// Destruction points share TotalNearMissReward with near misses but count as hits for
		// missions.
		TotalNearMissReward += destructionScore;
		hitCount++;
		GiveCoins(stuntCoins);
	}



	public void ShowPauseMenu()
	{
		if (!gameover)
		{
			// PauseGame toggles, so the state is read afterwards to place the menu.
			PauseGame();

			if (isGamePaused)
			{
				pauseMenu.localPosition = Vector3.zero;
				controlScript.DisableControls();
			}
			else
			{
				// Parks the menu 1000 units below view.
				pauseMenu.localPosition = new Vector3(0f, -1000f, 0f);
				controlScript.EnableControl();
			}
		}
	}

	public void PauseGame()
	{
		if (!gameover)
		{
			if (!isGamePaused)
			{
				isGamePaused = true;

				AudioControl(false);

				// A time scale of 0 stops physics and scaled timers such as Invoke and
				// WaitForSeconds while paused.
				Time.timeScale = 0.0f;

			}
			else
			{
				AudioControl(true);
				Time.timeScale = 1.0f;
				isGamePaused = false;
			}
		}
	}


	public void GameResult()
	{
		//register result menu to be shown when game completed
		if (isGameOver)
		{
			// Only runs once GameEnd or TimeOverGameEnd has set the game over; mission checking
			// stops first.
			if (GlobalData.Instance.mm)
				GlobalData.Instance.mm.StopChecking();

			if (fyberIngame)
				fyberIngame.ShowAd();

			AudioControl(false);
			// Hides the save-me button above view.
			saveMeButton.localPosition = new Vector3(0f, 1000f, 0f);
			// Unlike the on-screen score, the stunt score includes drift.
			int stuntScore = Mathf.RoundToInt(TotalDriftScore) + TotalNearMissReward + (rotationStunts.stuntsCount * rotationStunts.stuntReward) + jumpScore;

			if (dailyMissions)
				dailyMissions.PlayerDailyMissionProcess(DailyMissionTypes.DISTANCE, TotalDistance);

			if (resultMenu)
			{
				resultMenu.localPosition = new Vector3(0f, 0f, -10f);
				// Distance and stunt scores go to the result menu separately, with the coin count.
				resultMenuDisplay.SetScore(distanceScore, stuntScore, TotalCoins);
			}

			controlScript.DisableControls();
		}
	}

	/// <summary>
	/// Same sum as the result screen's stunt score.
	/// </summary>
	public int GetCurrentStuntsScore()
	{
		return Mathf.RoundToInt(TotalDriftScore) + TotalNearMissReward + (rotationStunts.stuntsCount * rotationStunts.stuntReward) + jumpScore;
	}

	public void ResetContinueValues()
	{
		radio.RadioOn();

		// A continue after a time over gives time back; after a crash the timer was still running.
		if (checkPointController && !carDamageDetect.isCrashed)
			checkPointController.ResetTime();
		// Clearing the crash and game over flags lets Update score again and triggers reward
		// again.
		carDamageDetect.isCrashed = false;
		isGameOver = false;
		resultMenu.localPosition = new Vector3(0f, -1000f, -10f);
		damageSprite.localPosition = new Vector3(0f, -1000f, -10f);
		saveMeButton.localPosition = new Vector3(0f, 1000f, 0f);
		controlScript.EnableControl();

		AudioControl(true);

		carDamageDetect.ResetToOriginalRenderers();
		if (chaseSystem)
			StartCoroutine(chaseSystem.ResetPoliceDistance());
	}


	public IEnumerator GameEnd()
	{
		// Only a crash ends the game here; otherwise the coroutine finishes at once.
		if (carDamageDetect.isCrashed)
		{
			radio.RadioOff();
			isGameOver = true;
			damageSprite.localPosition = Vector3.zero;
			timeUpText.SetActive(false);
			// WaitForSeconds runs on scaled time, so this 1 second of slow motion lasts about 3.3
			// real seconds before the freeze.
			Time.timeScale = 0.3f;
			yield return new WaitForSeconds(1.0f);
			Time.timeScale = 0f;
			saveMeButton.localPosition = Vector3.zero;
			fyberIngame.resetPopup();
			if (chaseSystem)
				chaseSystem.policeCarEnabled = false;
		}
	}

	/// <summary>
	/// Started by name from the checkpoint controller once its countdown hits zero and the game is
	/// not over; unlike a crash it freezes time at once.
	/// </summary>
	public IEnumerator TimeOverGameEnd()
	{
		radio.RadioOff();
		isGameOver = true;
		timeUpText.SetActive(true);
		Time.timeScale = 0f;
		chaseSystem.policeCarEnabled = false;
		saveMeButton.localPosition = Vector3.zero;
		yield return null;
	}


	public IEnumerator SaveMeDisplay()
	{
		// The button is shown only while the control script reports that save-me is not finished.
		if (!controlScript.FinishedSaveMe())
		{
			saveMeButton.localPosition = Vector3.zero;
		}
		yield return null;

	}

	public void Home()
	{
		LoadDetails.levelToLoad = "1_Menu";
		Application.LoadLevel("0_Loading");
	}

	IEnumerator GameStartCarSpeed()
	{
		// Freezes x position and y rotation until the countdown ends.
		carRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY;
		if (readyStart)
			readyStart.enabled = false;

		if (goStart)
			goStart.enabled = false;

		controlScript.DisableControls();
		// Timeline: nothing for readyDelayTime, ready for goDelayTime, go for 1.5 seconds, then
		// release; with defaults, 7.5 seconds in all.
		yield return new WaitForSeconds(readyDelayTime);

		if (readyStart)
			readyStart.enabled = true;

		yield return new WaitForSeconds(goDelayTime);

		if (readyStart)
			readyStart.enabled = false;

		if (goStart)
			goStart.enabled = true;


		yield return new WaitForSeconds(1.5f);

		if (goStart)
			goStart.enabled = false;

		carRigidbody.constraints = RigidbodyConstraints.None;
		controlScript.EnableControl();
		// From here jumps count and the mission clock runs.
		gameStarted = true;
		raceStartTime = Time.time;
		// Mission checking starts only if the current set is not finished.
		if (GlobalData.Instance.mm && !GlobalData.Instance.mm.IsMissionSetFinished)
			GlobalData.Instance.mm.StartChecking();
		yield return null;
	}

	public void AudioControl(bool audioOn = true)
	{
		// On means follow the player's sound setting; off mutes and pauses all audio.
		if (audioOn)
		{
			if (GlobalData.Instance.IsSoundOn)
			{
				AudioListener.volume = 1.0f;
				AudioListener.pause = false;
			}
			else
			{
				AudioListener.volume = 0f;
				AudioListener.pause = true;
			}
		}
		else
		{
			AudioListener.volume = 0f;
			AudioListener.pause = true;
		}

	}
}
