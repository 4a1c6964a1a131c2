/*
 * Reuses a fixed set of particle systems in turn, moving the next one to a position and emitting a
 * single particle there.
 */
using UnityEngine;

public class CoinParticleEmitter : MonoBehaviour {
	
	public ParticleSystem[] coinParticles;
	int currentParticle = 0;
	
	public void EmitParticle(Transform emitPosition){
		
		// Wrapping before use keeps the index in range; the array needs at least one system.
		if(currentParticle >= coinParticles.Length){
			currentParticle = 0;
		   
		}
		
		coinParticles[currentParticle].transform.position = emitPosition.position;
		coinParticles[currentParticle].Emit(1);
		
		currentParticle++;
		
		
	}
	
	
}
