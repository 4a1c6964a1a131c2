/*
 * Spawns pooled coins, roadblocks, traffic cars and power-ups from a per-frame coroutine that
 * starts startTime seconds after Start. Start looks up GameInfo and copies the current
 * difficulty's spawn distance and timings. Update copies the timings again every frame and
 * advances the coin and power-up timers. The coroutine advances only the spawn-gap timer, so the
 * power-up timer counts from the first frame, including the startTime delay. For traffic it first
 * resolves a free car index and then runs one shared placement block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Same spawner as ObsticalSpawner, but difficulty settings from GameInfo can override its timings,
/// and it spawns only from forward speed 30, not 20.
/// </summary>
public class ObsticalSpawnerOld1 : MonoBehaviour
{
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
    /// Lane indices into both horizon.obsticlePoints and spawnLocations; when empty, lanes are
    /// picked at random from all spawnLocations.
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
    /// Only moveDirection is read, for car facing; the array length bounds random lane picks.
    /// </summary>
    public SpawnLocations[] spawnLocations = new SpawnLocations[4];

    public float trafficSpawnTime = 10;
    public float obsticlesSpawnTime = 10;
    public float coinSpawnTime = 10;
    public float ObsticlesSwitchTime = 100;
    /// <summary>
    /// Compared against a timer that Update advances, so it counts seconds from the first frame
    /// rather than from when spawning begins.
    /// </summary>
    public float PowerUpDisplayTime = 500;
    public int spawnDistance = 100;

    private float nextSpawnDistance = 50;

    public ActiveObsticles activeObsticles = ActiveObsticles.Coins;

    /// <summary>
    /// Index i here and in usedCars is the same car; despawning and traffic placement both depend
    /// on that pairing.
    /// </summary>
    private List<RunnerTrafficCar> availableCars = new List<RunnerTrafficCar>();
    private List<Transform> usedCars = new List<Transform>();
    private List<Transform> availableRoadblocks = new List<Transform>();
    public List<Transform> availableCoins = new List<Transform>();

    // Use this for initialization
    void Awake()
    {
        // Cars and roadblocks start inactive so every one is free; coins keep their scene state.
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

        // ControlScript.newVehicle must be set before this Awake, and an object tagged Horizon
        // with a Horizon component must exist.
        car = ControlScript.newVehicle.gameObject.transform;
        horizon = GameObject.FindGameObjectWithTag("Horizon").GetComponent<Horizon>();
        carRigidBody = ControlScript.newVehicle.gameObject.GetComponent<Rigidbody>();
        carscript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
    }

    void Start()
    {
        // Requires an object tagged GameInfo with a GameInfo component. Difficulty values are
        // copied only when currentDifficultyInfo is set; otherwise the inspector values stay.
        gameInfo = GameObject.FindGameObjectWithTag("GameInfo").GetComponent<GameInfo>();
        if (gameInfo.currentDifficultyInfo != null)
        {
            // Only a starting value: each successful spawn pass later overwrites
            // nextSpawnDistance.
            nextSpawnDistance = gameInfo.currentDifficultyInfo.TrafficSpawnDistance;
            obsticlesSpawnTime = gameInfo.currentDifficultyInfo.ObsticleSpawnTime;
            coinSpawnTime = gameInfo.currentDifficultyInfo.CoinSpawnTime;
            ObsticlesSwitchTime = gameInfo.currentDifficultyInfo.ObsticleSwitchTime;
        }

        _horizonTransform = horizon.transform;
        lastSpawnPosition = _horizonTransform.position.z;
        // Invoke calls the method by name after startTime seconds, so the string must match
        // ObsticleSpawning.
        Invoke("ObsticleSpawning", startTime);
    }

    // Update is called once per frame
    void Update()
    {
        // These timers advance even during the startTime delay and while spawning is disabled.
        currentCoinsTime += Time.deltaTime;
        currentPowerUpTime += Time.deltaTime;

        // Skipped while GameInfo or its current difficulty is missing; otherwise changes to the
        // difficulty reach the spawner within a frame.
        if (gameInfo != null && gameInfo.currentDifficultyInfo != null)
        {
            ObsticlesSwitchTime = gameInfo.currentDifficultyInfo.ObsticleSwitchTime;
            obsticlesSpawnTime = gameInfo.currentDifficultyInfo.ObsticleSpawnTime;
            coinSpawnTime = gameInfo.currentDifficultyInfo.CoinSpawnTime;
        }
    }

    void ObsticleSpawning()
    {
        StartCoroutine(AddObsticle());
    }

    /// <summary>
    /// Installs a new lane list and switches spawning off only if that list is empty.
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
    /// Installs a new lane list and switches spawning on regardless of its length.
    /// </summary>
    public void StartObsticles(int[] chooseObsticles)
    {
        enabledObsticles = new int[chooseObsticles.Length];
        enabledObsticles = chooseObsticles;
        enableObsticles = true;
    }

    /// <summary>
    /// Runs until the component stops its coroutines or is destroyed; only currentSwitchTime is
    /// advanced here.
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
            // Cars more than 20 units behind the player on z are deactivated and become free for
            // reuse.
            for (int i = 0; i < usedCars.Count; i++)
            {
                Transform activeCar = usedCars[i];
                if (activeCar.position.z < car.position.z - 20)
                {
                    availableCars[i].gameObject.SetActive(false);
                }
            }

            // Re-read on every pass, so enabling or disabling applies from the next frame.
            doObsticalSpawn = enableObsticles;

            int randPoint = 0;
            int randKey = 0;
            // With enabledObsticles {0, 2}, the lane is 0 or 2; with it empty and four
            // spawnLocations, the lane is 0 to 3.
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
                Transform spawnPoint;
                // With the default 500, a power-up can show on the first pass after about 500
                // seconds since the first Update. yield return null resumes next frame without the
                // end-of-frame wait and skips the normal spawn.
                if (currentPowerUpTime >= PowerUpDisplayTime)
                {
                    currentPowerUpTime = 0;
                    spawnPoint = horizon.obsticlePoints[randPoint];
                    randPow = UnityEngine.Random.Range(0, powerUps.Length);
                    powerUps[randPow].ShowPowerUp(spawnPoint.position);
                    lastSpawnPosition = _horizonTransform.position.z;
                    yield return null;
                    continue;
                }

                // Counts 0, 7, 14 give a coin; 9, 11, 18 a roadblock; the rest a car. Only
                // successful placements raise the count, so a failed attempt repeats the same
                // type.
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

                // Needs forward speed 30 or more; at speed 25 nothing spawns and the gap timer
                // keeps growing, so the first faster pass spawns straight away. The timer resets
                // even if no object is free.
                if (currentSwitchTime >= spawnTimeDifference && carscript.forwardSpeed >= 30)
                {
                    currentSwitchTime = 0;
                    Vector3 direction;
                    switch (randSelect)
                    {
                        case 0:
                            // A coin sets a 1 second gap; roadblocks and cars set 0.7 seconds.
                            spawnTimeDifference = 1;
                            spawnPoint = horizon.obsticlePoints[randPoint];
                            direction = spawnLocations[randPoint].moveDirection;
                            // If the random coin is in use, the first inactive one in list order
                            // is taken; if all are in use, nothing is placed.
                            int randomCoin = UnityEngine.Random.Range(0, availableCoins.Count);
                            Transform coin = availableCoins[randomCoin];

                            if (!coin.gameObject.activeInHierarchy)
                            {
                                coin.gameObject.SetActive(true);
                                coin.position = spawnPoint.position;
                                coin.rotation = Quaternion.identity;
                                // DontRequireReceiver avoids an error when a coin has no ShowShape
                                // handler.
                                coin.SendMessage("ShowShape", SendMessageOptions.DontRequireReceiver);
                                totalSpawnedObsticals++;
                            }
                            else
                            {
                                foreach (Transform tempCoin in availableCoins)
                                {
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
                            // Same pattern as coins: a random roadblock, else the first inactive
                            // one found by the scan below.
                            int randomObsticle = UnityEngine.Random.Range(0, availableRoadblocks.Count);
                            Transform roadblock = availableRoadblocks[randomObsticle];

                            if (!roadblock.gameObject.activeInHierarchy)
                            {
                                roadblock.gameObject.SetActive(true);
                                roadblock.position = spawnPoint.position;
                                roadblock.rotation = Quaternion.identity;
                                totalSpawnedObsticals++;
                            }
                            else
                            {
                                // The scan starts at currentObsticle; if nothing there is
                                // inactive, no roadblock is placed.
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
                            // Computed once, before the index is chosen, from the lane's
                            // moveDirection in this spawner's local space with the spawner's up.
                            Quaternion carRotation = Quaternion.LookRotation(transform.TransformDirection(direction), transform.TransformDirection(Vector3.up));

                            // Nothing is placed when the pool holds one car or none.
                            if (availableCars.Count > 1)
                            {
                                // -1 marks "no free car". The random pick is used if inactive,
                                // otherwise the first inactive car; if all are active, carIndex
                                // stays -1 and nothing spawns.
                                int carIndex = -1;
                                if (!availableCars[randomCar].gameObject.activeInHierarchy)
                                {
                                    carIndex = randomCar;
                                }
                                else
                                {
                                    for (int i = 0; i < availableCars.Count; i++)
                                    {
                                        if (!availableCars[i].gameObject.activeInHierarchy)
                                        {
                                            carIndex = i;
                                            break;
                                        }
                                    }
                                }

                                if (carIndex >= 0)
                                {
                                    RunnerTrafficCar tempCar = availableCars[carIndex];
                                    tempCar.gameObject.SetActive(true);
                                    usedCars[carIndex].position = spawnPoint.position;
                                    usedCars[carIndex].rotation = Quaternion.identity;
                                    usedCars[carIndex].rotation = carRotation;
                                    // Reused cars get their crash flag and max speed reset.
                                    tempCar.crashed = false;
                                    tempCar.maxSpeed = 10;
                                    totalSpawnedObsticals++;
                                }
                            }
                            lastSpawnPosition = _horizonTransform.position.z;
                            nextSpawnDistance = lastSpawnPosition + 50;
                            break;
                    }
                }
            }
            // Waits for the end of the frame, giving one pass per frame.
            yield return new WaitForEndOfFrame();
        }
    }
}
