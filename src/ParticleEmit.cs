/*
 * Advances its particle system by real elapsed time each frame, so the particles keep moving even
 * when the game's time scale is slowed or zero.
 */
using UnityEngine;

public class ParticleEmit : MonoBehaviour {

    double lastTime;
    public ParticleSystem particle;

    // Use this for initialization
    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

	void Start () {
		lastTime = Time.realtimeSinceStartup;
	}
	
	void Update () {
		float delta = Time.realtimeSinceStartup - (float)lastTime;
		// Passing false for restart continues the simulation from its current state instead of
		// starting over.
		particle.Simulate(delta, true, false);
		lastTime = Time.realtimeSinceStartup;
	}
}
