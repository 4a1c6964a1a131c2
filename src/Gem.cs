/*
 * A pickup that plays a particle from the gem emitter, hides itself and adds one to
 * GlobalData.Instance.Diamonds.
 */
using UnityEngine;

public class Gem : MonoBehaviour {
	
	
	public int gemValue = 1;
	private Renderer gemRenderer;
	private Collider gemCollider;
	private CoinParticleEmitter particleEmitter;
	
	void Start () {
		gemRenderer = gameObject.GetComponent<Renderer>();
		gemCollider = gameObject.GetComponent<Collider>();
		particleEmitter = GameObject.FindGameObjectWithTag("GemParticleEmit").GetComponent<CoinParticleEmitter>();
	}
	
	public void PickupGem(){
		
		if(particleEmitter) particleEmitter.EmitParticle(gameObject.transform);
		gemRenderer.enabled = false;
		// Disabling the collider keeps the gem from being picked up twice.
		gemCollider.enabled = false;
		GlobalData.Instance.Diamonds++;
		
		
	}
	
	
	
}
