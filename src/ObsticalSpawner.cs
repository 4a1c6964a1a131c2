/*
 * Spawns pooled coins, roadblocks and traffic cars at the horizon's lane points ahead of the
 * player, plus a power-up on a long timer. Awake fills the pools from the inspector arrays and
 * caches the player vehicle and the Horizon object. Start then schedules the AddObsticle coroutine
 * after startTime seconds, and that coroutine runs once per frame from then on. Each pass hides
 * traffic left behind and picks a lane. When enough time has passed and the player is fast enough,
 * it reuses an inactive pooled object of a type chosen from the running spawn count.
 * StartObsticles and StopObsticles change which lanes are used and whether spawning happens at
 * all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObsticalSpawner : MonoBehaviour
{
    /// <summary>
    /// Traffic car pool; Awake also records each entry's transform in usedCars at the same index.
    /// </summary>
    public RunnerTrafficCar[] Cars;
    public Transform[] RoadBlocks;
    public Transform[] Coins;
    public PowerUp[] powerUps;

    public float startTime;

    private float currentTrafficTime;
    private float currentObsticleTime;
    private float currentCoinsTime;
    private float currentSwitchTime;
    private float currentPowerUpTime;

    private float lastSpawnPosition;
    private float spawnDistanceDifference;
    /// <summary>
    /// Lane indices that spawning may use; each one indexes both horizon.obsticlePoints and
    /// spawnLocations. When the array is empty, any index below spawnLocations.Length can be
    /// picked.
    /// </summary>
    public int[] enabledObsticles;
    private Transform car;
    private Horizon horizon;
    private Transform _horizonTransform;
    private GameInfo gameInfo;
    private int currentObsticle;
    private Rigidbody carRigidBody;
    public VehicleParent carscript;
    public bool enableObsticles = true;

    private bool doObsticalSpawn = true;
    /// <summary>
    /// Per-lane data, of which only moveDirection is read, to orient traffic cars. Its length also
    /// bounds random lane picks, so horizon.obsticlePoints needs at least as many points.
    /// </summary>
    public SpawnLocations[] spawnLocations = new SpawnLocations[4];

    public float trafficSpawnTime = 10;
    public float obsticlesSpawnTime = 10;
    public float coinSpawnTime = 10;
    public float ObsticlesSwitchTime = 100;
    /// <summary>
    /// Seconds of spawner run time between power-ups; with the default 500, the first one appears
    /// about 500 seconds after the coroutine starts.
    /// </summary>
    public float PowerUpDisplayTime = 500;
    public int spawnDistance = 100;

    private float nextSpawnDistance = 50;

    public ActiveObsticles activeObsticles = ActiveObsticles.Coins;

    /// <summary>
    /// Kept parallel to usedCars: index i in both lists refers to the same car, which the despawn
    /// loop and the traffic spawn rely on.
    /// </summary>
    private List<RunnerTrafficCar> availableCars = new List<RunnerTrafficCar>();
    private List<Transform> usedCars = new List<Transform>();
    private List<Transform> availableRoadblocks = new List<Transform>();
    public List<Transform> availableCoins = new List<Transform>();

    // Use this for initialization
    void Awake()
    {
        // Cars and roadblocks start hidden so every pool entry begins free; coins keep their scene
        // state, and only inactive ones are reused.
        for (int i = 0; i < Cars.Length; i++)
        {
            availableCars.Add(Cars[i]);

            availableCars[i].gameObject.SetActive(false);
            usedCars.Add(Cars[i].transform);
        }
        for (int i = 0; i < RoadBlocks.Length; i++)
        {
            availableRoadblocks.Add(RoadBlocks[i]);
            availableRoadblocks[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Coins.Length; i++)
        {
            availableCoins.Add(Coins[i]);
        }

        // ControlScript.newVehicle must already exist when Awake runs, and the scene needs an
        // object tagged Horizon that has a Horizon component.
        car = ControlScript.newVehicle.gameObject.transform;
        horizon = GameObject.FindGameObjectWithTag("Horizon").GetComponent<Horizon>();
        carRigidBody = ControlScript.newVehicle.gameObject.GetComponent<Rigidbody>();
        carscript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
    }

    void Start()
    {
        _horizonTransform = horizon.transform;
        lastSpawnPosition = _horizonTransform.position.z;
        // Invoke finds the method by name, so renaming ObsticleSpawning means changing this
        // string; spawning waits startTime seconds.
        Invoke("ObsticleSpawning", startTime);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void ObsticleSpawning()
    {
        StartCoroutine(AddObsticle());
    }

    /// <summary>
    /// Replaces the allowed lane list. Spawning is turned off only when the new list is empty; a
    /// non-empty list keeps spawning, but on just those lanes.
    /// </summary>
    public void StopObsticles(int[] chooseObsticles)
    {

        enabledObsticles = new int[chooseObsticles.Length];
        enabledObsticles = chooseObsticles;
        if (enabledObsticles.Length == 0)
        {
            enableObsticles = false;
        }
    }

    /// <summary>
    /// Replaces the allowed lane list and always turns spawning back on; an empty array re-enables
    /// random picks across all spawnLocations.
    /// </summary>
    public void StartObsticles(int[] chooseObsticles)
    {

        enabledObsticles = new int[chooseObsticles.Length];
        enabledObsticles = chooseObsticles;
        enableObsticles = true;
    }

    /// <summary>
    /// Both timers accumulate Time.deltaTime inside this loop, so they count only while the
    /// coroutine runs, not during the startTime delay.
    /// </summary>
    IEnumerator AddObsticle()
    {
        int randPow = 0;
        int totalSpawnedObsticals = 0;

        if (ObsticlesSwitchTime <= 0)
        {
            ObsticlesSwitchTime = 2;
        }
        int randSelect = UnityEngine.Random.Range(0, 3);

        float spawnTimeDifference = 1;
        while (true)
        {
            currentSwitchTime += Time.deltaTime;
            currentPowerUpTime += Time.deltaTime;
            // Any pooled car more than 20 units behind the player on z is hidden, which returns it
            // to the free pool; with the player at z 500, cars below z 480 are hidden.
            for (int i = 0; i < usedCars.Count; i++)
            {
                Transform activeCar = usedCars[i];
                if (activeCar.position.z < car.position.z - 20)
                {
                    availableCars[i].gameObject.SetActive(false);
                }
            }
            // Read on every pass, so a Stop/StartObsticles call takes effect on the next frame.
            if (!enableObsticles)
            {
                doObsticalSpawn = false;
            }
            else
            {
                doObsticalSpawn = true;
            }
            int randPoint = 0;
            int randKey = 0;
            // With enabledObsticles set to {1, 3}, the lane is 1 or 3; with it empty and the
            // default four spawnLocations, Random.Range(0, 4) gives 0 to 3.
            if (enabledObsticles.Length > 0)
            {
                randKey = UnityEngine.Random.Range(0, enabledObsticles.Length);
                randPoint = enabledObsticles[randKey];
            }
            else
            {
                randPoint = UnityEngine.Random.Range(0, spawnLocations.Length);
            }
            if (doObsticalSpawn)
            {

                // The power-up has priority and skips the normal spawn for that frame.
                if (currentPowerUpTime >= PowerUpDisplayTime)
                {
                    // The timer restarts from zero, so power-ups repeat about every
                    // PowerUpDisplayTime seconds. The switch timer keeps running, so a normal
                    // spawn can follow on the next frame.
                    currentPowerUpTime = 0;
                    Transform spawnPoint = horizon.obsticlePoints[randPoint];

                    randPow = UnityEngine.Random.Range(0, powerUps.Length);
                    powerUps[randPow].ShowPowerUp(spawnPoint.position);
                    lastSpawnPosition = _horizonTransform.position.z;
                    yield return null;
                    continue;
                }
                else
                {
                    // The type comes from the number of successful spawns so far. Multiples of 7
                    // give a coin (0, 7, 14); otherwise multiples of 11 or 9 give a roadblock (9,
                    // 11, 18); any other count gives a car. The count rises only when something is
                    // actually placed, so a failed spawn retries the same type. The random value
                    // chosen before the loop is overwritten here before use.
                    if (totalSpawnedObsticals % 7 == 0)
                    {
                        randSelect = 0;
                    }
                    else if (totalSpawnedObsticals % 11 == 0 || totalSpawnedObsticals % 9 == 0)
                    {
                        randSelect = 1;
                    }
                    else
                    {
                        randSelect = 2;
                    }
                    // Needs spawnTimeDifference seconds since the last attempt and a forwardSpeed
                    // of at least 20. While the car is slower the gap timer keeps growing, so the
                    // first fast-enough pass spawns at once. The timer resets even when no free
                    // object is found.
                    if (currentSwitchTime >= spawnTimeDifference && carscript.forwardSpeed >= 20)
                    {

                        currentSwitchTime = 0;
                        switch (randSelect)
                        {
                            case 0:
                                // After a coin the next attempt waits 1 second; after a roadblock
                                // or car it waits 0.7 seconds.
                                spawnTimeDifference = 1;
                                Transform spawnPoint = horizon.obsticlePoints[randPoint];
                                Vector3 direction = spawnLocations[randPoint].moveDirection;
                                // A random coin is tried first; if it is in use, the first
                                // inactive coin in list order is taken, and if every coin is
                                // active nothing spawns.
                                int randomCoin = UnityEngine.Random.Range(0, availableCoins.Count);

                                if (!availableCoins[randomCoin].gameObject.activeInHierarchy)
                                {
                                    availableCoins[randomCoin].gameObject.SetActive(true);
                                    availableCoins[randomCoin].position = spawnPoint.position;
                                    availableCoins[randomCoin].rotation = Quaternion.identity;
                                    // DontRequireReceiver lets a coin without a ShowShape handler
                                    // be placed without an error.
                                    availableCoins[randomCoin].SendMessage("ShowShape", SendMessageOptions.DontRequireReceiver);
                                    totalSpawnedObsticals++;
                                }
                                else
                                {
                                    for (int i = 0; i < availableCoins.Count; i++)
                                    {
                                        Transform tempCoin = availableCoins[i];
                                        if (!tempCoin.gameObject.activeInHierarchy)
                                        {
                                            tempCoin.gameObject.SetActive(true);
                                            tempCoin.position = spawnPoint.position;
                                            tempCoin.rotation = Quaternion.identity;
                                            tempCoin.SendMessage("ShowShape", SendMessageOptions.DontRequireReceiver);
                                            totalSpawnedObsticals++;
                                            break;
                                        }
                                    }
                                }
                                lastSpawnPosition = _horizonTransform.position.z;
                                nextSpawnDistance = lastSpawnPosition + 150;
                                break;
                            case 1:
                                spawnTimeDifference = 0.7f;
                                spawnPoint = horizon.obsticlePoints[randPoint];
                                direction = spawnLocations[randPoint].moveDirection;
                                int randomObsticle = UnityEngine.Random.Range(0, availableRoadblocks.Count);

                                if (!availableRoadblocks[randomObsticle].gameObject.activeInHierarchy)
                                {
                                    availableRoadblocks[randomObsticle].gameObject.SetActive(true);
                                    availableRoadblocks[randomObsticle].position = spawnPoint.position;
                                    availableRoadblocks[randomObsticle].rotation = Quaternion.identity;
                                    totalSpawnedObsticals++;
                                }
                                else
                                {
                                    // Fallback: the first inactive roadblock from index
                                    // currentObsticle onward is used; if there is none, nothing
                                    // spawns.
                                    for (int i = currentObsticle; i < availableRoadblocks.Count; i++)
                                    {
                                        Transform tempRoadblock = availableRoadblocks[i];
                                        if (!tempRoadblock.gameObject.activeInHierarchy)
                                        {
                                            tempRoadblock.gameObject.SetActive(true);
                                            tempRoadblock.position = spawnPoint.position;
                                            tempRoadblock.rotation = Quaternion.identity;
                                            totalSpawnedObsticals++;
                                            break;
                                        }
                                    }
                                }
                                lastSpawnPosition = _horizonTransform.position.z;
                                nextSpawnDistance = lastSpawnPosition + 30;
                                break;
                            case 2:
                                spawnTimeDifference = 0.7f;

                                int randomCar = UnityEngine.Random.Range(0, availableCars.Count);
                                spawnPoint = horizon.obsticlePoints[randPoint];
                                direction = spawnLocations[randPoint].moveDirection;
                                // Traffic is placed only when the pool holds more than one car;
                                // with one car or none, this case places nothing.
                                if (availableCars.Count > 1)
                                {
                                    if (!availableCars[randomCar].gameObject.activeInHierarchy)
                                    {
                                        // The component comes from availableCars and the transform
                                        // from usedCars, at the same index.
                                        availableCars[randomCar].gameObject.SetActive(true);
                                        usedCars[randomCar].position = spawnPoint.position;
                                        usedCars[randomCar].transform.rotation = Quaternion.identity;
                                        // Faces the car along the lane's moveDirection, converted
                                        // from this spawner's local space to world space, with the
                                        // spawner's up as up.
                                        usedCars[randomCar].transform.rotation = Quaternion.LookRotation(transform.TransformDirection(direction), transform.TransformDirection(Vector3.up));
                                        // Cars are reused, so their crash flag and max speed are
                                        // reset on every spawn.
                                        availableCars[randomCar].crashed = false;
                                        availableCars[randomCar].maxSpeed = 10;
                                        totalSpawnedObsticals++;

                                    }
                                    else
                                    {
                                        for (int i = 0; i < availableCars.Count; i++)
                                        {
                                            RunnerTrafficCar tempCar = availableCars[i];
                                            if (!tempCar.gameObject.activeInHierarchy)
                                            {
                                                availableCars[i].gameObject.SetActive(true);
                                                usedCars[i].position = spawnPoint.position;
                                                usedCars[i].transform.rotation = Quaternion.identity;
                                                usedCars[i].transform.rotation = Quaternion.LookRotation(transform.TransformDirection(direction), transform.TransformDirection(Vector3.up));
                                                tempCar.crashed = false;
                                                tempCar.maxSpeed = 10;
                                                totalSpawnedObsticals++;
                                                break;
                                            }
                                        }
                                    }
                                }
                                lastSpawnPosition = _horizonTransform.position.z;
                                nextSpawnDistance = lastSpawnPosition + 50;
                                break;
                        }

                    }
                }
            }
            // Resumes after rendering, so the loop runs at most once per frame.
            yield return new WaitForEndOfFrame();
        }
    }
}
