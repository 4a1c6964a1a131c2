/*
 * Trigger zone that reacts when the Horizon-tagged collider enters it. Depending on controlState,
 * it tells the assigned Horizon to disable obstacles with availableObsticles or to enable them.
 */
using UnityEngine;

public class ObsticleControl : MonoBehaviour {

    public Horizon horizon;
    public int[] availableObsticles;
    public ObsticleStates controlState = ObsticleStates.StopObsticles;

    void OnTriggerEnter(Collider other){
        if(other.gameObject.tag == "Horizon")
        {
            switch(controlState)
            {
                case ObsticleStates.StopObsticles:
                
                // Does nothing when no Horizon is assigned.
                if(horizon){
                    horizon.ObsticleDisable(availableObsticles);
                }
                break;

                case ObsticleStates.StartObsticles:

                 if(horizon){
                    horizon.ObsticleEnable();
                }
                break;
                default:
                break;
            }
        }

    }

    /// <summary>
    /// Draws the zone in the editor as a translucent green 100 by 2 by 2 box.
    /// </summary>
    void OnDrawGizmos(){
        Gizmos.color = new Color(0,1,0,0.4f);
        Gizmos.DrawCube(transform.position,new Vector3(100,2,2));
    }
  
}
