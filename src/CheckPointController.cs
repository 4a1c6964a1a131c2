using UnityEngine;

/// <summary>
/// Counts the run timer down once per second and moves the checkpoint ahead each time the car
/// passes it.
/// </summary>
public class CheckPointController : MonoBehaviour 
{
	public Horizon _horizon;

	public Checkpoint checkPoint;	// which is a cube placed ahead of the player to be crossed before it indicates the timeout

	private Transform _horizonTransform;

	public Transform[] obsticlePoints;		//where the checkpoint will spawn

	public float deltaDistance;				// the distance that checkpoint keeps from car

	private float currentTime;

	private Vector3 lastCheckPointPosition;

	public VehicleParent car;

	public int initialTime = 60;

	public int CheckPointTimer = 10;	// the counter which when reaches zero ends the game

	public tk2dTextMesh timer;

	public GameInfo gameInfo;

	void Start () 
	{
		car = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>();
		CheckPointTimer = initialTime;
		lastCheckPointPosition = checkPoint.transform.position;
	}
	
	void Update () 
	{
		if(CheckPointTimer > 0)
		{
			currentTime += Time.deltaTime;
			if(currentTime >= 1.0f)
			{
				currentTime = 0;
				CheckPointTimer--;
			}
			timer.text = CheckPointTimer.ToString();
		}

		if(car != null && checkPoint !=null)
		{
			// Passing the checkpoint without touching its trigger moves it on but adds no time.
			if(car.transform.position.z > checkPoint.transform.position.z)
			{	
				RepositionCheckPoint(0);
			}
		}

		// isGameOver stops this from starting the end coroutine again on every frame.
		if(CheckPointTimer <= 0 && !gameInfo.isGameOver)
		{
			gameInfo.StartCoroutine("TimeOverGameEnd");
		}
	}

	public void RepositionCheckPoint(int cTime)
	{
		int rndmNodeIndex = Random.Range(0, obsticlePoints.Length);
		UpdateCheckPointTimer(cTime);
		// The next checkpoint is deltaDistance ahead of the last one, give or take up to 100, at a
		// random spawn point's x.
		Vector3 obsticlePosition = new Vector3(obsticlePoints[rndmNodeIndex].transform.position.x,2,(lastCheckPointPosition.z + deltaDistance + Random.Range(-100, 100)));	// Randomization
		checkPoint.RepositionCheckPoint(obsticlePosition);
		lastCheckPointPosition = obsticlePosition;
	}

	public void UpdateCheckPointTimer(int cTime)
	{
		CheckPointTimer += cTime;
	}

	public void ResetTime()
	{
		float carPositionSubDistance = Mathf.Abs(this.car.transform.position.z - this.checkPoint.transform.position.z);
		// Example: a 250-unit gap gives RoundToInt(2.5) = 2 in Unity's rounding, plus 8, so 10
		// seconds.
		CheckPointTimer += Mathf.RoundToInt(carPositionSubDistance/100) + 8;
	}

}
