/*
 * Pools a fixed number of coin copies and lays them out ahead of the car: the first goes
 * coinSpawnDistance ahead at start, then a weaving emitter drops one coin every half second until
 * the pool is used once.
 */
using UnityEngine;

public class CoinsEmitter : MonoBehaviour
{
	private Transform car;

	public GameObject coin;
	public GameObject[] coins;
	public int totalCoins;
	
	public int coinSpawnDistance = 100;

	public float timeDifference = 0f;

	public bool displayCoins = true;

	public int currentCoin = 0;

	public float displayAgain = 2.0f;

	public Transform Emitter;

	void Awake()
	{
		coins = new GameObject[totalCoins];

		for (int i = 0; i < coins.Length; i++)
		{
			coins[i] = Instantiate(coin, transform.position, Quaternion.identity) as GameObject;
		}
	}

	void Start()
	{
		car = ControlScript.newVehicle.gameObject.transform;

		coins[0].transform.position = new Vector3(0, 0, car.position.z + coinSpawnDistance);
		currentCoin++;
	}

	void Update()
	{
		if (displayCoins)
		{
			timeDifference += Time.deltaTime;
			// The x swings between -5 and 5 on a sine of half the game time, while z advances 15
			// units per second.
			Emitter.transform.position = new Vector3(Mathf.Sin(Time.time *0.5f)*5 , Emitter.transform.position.y, Emitter.transform.position.z + Time.deltaTime*15);
			if (timeDifference >= 0.5f)
			{
				coins[currentCoin].transform.position = Emitter.transform.position;
				currentCoin++;
				timeDifference = 0f;
			}

			if (currentCoin >= coins.Length)
			{
				displayCoins = false;
			}
		}
	}
}
