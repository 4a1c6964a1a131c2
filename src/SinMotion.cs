/*
 * Lays coins along a weaving path: fifty copies are spawned up front, then placed one by one at a
 * moving emitter until the pool runs out.
 */
using UnityEngine;

public class SinMotion : MonoBehaviour {
	public bool displayCoins = true;

	public GameObject coin;
	public GameObject[] coins;
	public float timeDifference;
	public int currentCoin=1;
	public Transform Emitter;

	// Use this for initialization
	void Awake () {
		coins = new GameObject[50];
		for(int i = 0; i < coins.Length; i++){
			coins[i] = Instantiate(coin, transform.position, Quaternion.identity) as GameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(displayCoins==true){	
			timeDifference += Time.deltaTime;

			// The emitter moves forward 20 units per second while x swings between -5 and 5, one
			// full swing about every 12.6 seconds.
			Emitter.transform.position = new Vector3( Mathf.Sin(Time.time * 0.5f) * (5), 0, Emitter.transform.position.z + Time.deltaTime * 20);

			if(timeDifference >= 0.5f){
				coins[currentCoin].transform.position = Emitter.transform.position;

				currentCoin++;
				timeDifference = 0;
			}
			if(currentCoin >= coins.Length){
				displayCoins = false;
			}
		}
	}
}
