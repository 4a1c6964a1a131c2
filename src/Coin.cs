/*
 * A collectable coin that adds its value to GameInfo, plays a pooled particle and hides itself
 * until ShowCoin resets it. Awake caches components and the parent's starting position. Start
 * looks up GameInfo, the particle emitter and the player's vehicle, so collecting needs Start to
 * have run.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	
	
	public int coinValue = 1;
	private CoinParticleEmitter particleEmitter;
	private Renderer coinRenderer;
	private VehicleParent vehicleScript;
	private Transform coinHolder;
	private Vector3 initCoinPosition;
	private Collider coinCollider;
	public float attractSpeed = 150;
	private int attractDist = 60;
	private Transform car;
	public bool coinPicked = false;
	
	public GameInfo gameInfo;
	
	void Awake () {
		coinRenderer = gameObject.GetComponent<Renderer>();
		coinCollider = gameObject.GetComponent<Collider>();
		// The coin expects a parent; ShowCoin later moves that parent back to the position saved
		// here.
		coinHolder = gameObject.transform.parent.gameObject.transform;
		initCoinPosition = coinHolder.localPosition;
		gameObject.tag = "Coin";
	}
	
	
	
	void Start () {
		gameInfo = GameObject.FindGameObjectWithTag("GameInfo").GetComponent<GameInfo>();
		particleEmitter = GameObject.FindGameObjectWithTag("CoinParticleEmit").GetComponent<CoinParticleEmitter>();
		vehicleScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
		car = vehicleScript.transform;
		
	}
	
	public void CollectCoin(){
		// If no GameInfo was found, nothing is added and the coin stays visible.
		if(gameInfo != null){
			gameInfo.AddCoins(coinValue);
			if(particleEmitter) particleEmitter.EmitParticle(gameObject.transform);
			HideCoin();
			
		}
	}
	
	public void HideCoin(){
		coinRenderer.enabled = false;
		
		// Turning off the collider keeps the coin from being picked up again until ShowCoin runs.
		coinCollider.enabled = false;
		
		coinPicked = true;
		
	}
	
	public void ShowCoin(){
		
		coinHolder.localPosition = initCoinPosition;		
		coinRenderer.enabled = true;
		coinCollider.enabled = true;	
		coinPicked = false;
	}

	
	
}
