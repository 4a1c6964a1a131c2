/*
 * Recycles a fixed pool of coins ahead of the player car. When the car is 100 units past the last
 * placed coin, a random pool entry is moved to a random lane point farther along z, and its shape
 * is shown again.
 */
using UnityEngine;

public class CoinsGenerator : MonoBehaviour {

    public Horizon _horizon;
    private Transform _horizonTransform;

    public Transform[] obsticlePoints;
    public Transform[] Coins;

    Vector3 lastCheckPointPosition;

    public VehicleParent car;
    public GameInfo gameInfo;

    public float deltaDistance = 500.0f;

    Transform lastObject;

    void Start() 
    {
        car = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>();
        
        lastObject = Coins[0]; 
       
    }

    void Update() 
    {
        if (car != null)
        {
            if (lastObject != null && car.transform.position.z > lastObject.transform.position.z + 100.0f)
            {
                RepositionCoins();
            }
        }
    }

    private void RepositionCoins()
    {
        int index = Random.Range(0, obsticlePoints.Length);
        // The z value is the last coin's z plus deltaDistance plus an integer from -100 to 99;
        // e.g. 1000 + 500 - 30 = 1470.
        Vector3 coinPosition = new Vector3(obsticlePoints[index].transform.position.x, 0.5f, lastObject.position.z + deltaDistance + Random.Range(-100, 100));
        lastObject = Coins[Random.Range(0, Coins.Length)];
        lastObject.position = coinPosition;
        lastObject.GetComponent<CoinDestroy>().ShowShape();
    }
}
