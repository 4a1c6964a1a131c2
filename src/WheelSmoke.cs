/*
 * Starts wheel smoke when the wheel's slip goes above 0.35 and stops it when the slip falls back
 * to 0.35 or below.
 */
using UnityEngine;

public class WheelSmoke : MonoBehaviour
{
    public CarWheelScript carWheelScript;
    public ParticleSystem smokeParticles;
    bool smokeStarted = false;
	
	// Update is called once per frame
	void Update () {

        if(carWheelScript.slipAmount > 0.35f) {
                        
            // The flag makes Play run only when the slip first crosses the threshold, while Stop
            // is called every frame below it.
            if(!smokeStarted) {
                smokeParticles.Play();
                smokeStarted = true;
            }
        }
        else {
            smokeParticles.Stop();
            smokeStarted = false;
        }

	}
}
