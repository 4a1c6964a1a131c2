/*
 * Every frame, sends ResetObject to each listed object that is active and more than 300 units
 * behind the player car on z. With the car at z 1000, an object at z 650 is reset.
 */
using UnityEngine;
using System.Collections;

public class ObsticleDisable : MonoBehaviour {

    public GameObject[] _obsticles;
    private Transform car;
	void Start () {
        car = ControlScript.newVehicle.transform;
        StartCoroutine(DisableObsticles());
	}
	
    IEnumerator DisableObsticles()
    {
        while (true)
        {
            for (int i = 0; i < _obsticles.Length; i++)
            {
                if (_obsticles[i].activeInHierarchy)
                {
                    if (_obsticles[i].transform.position.z < car.position.z - 300)
                    {
                        // Sent without DontRequireReceiver, so each listed object needs a
                        // ResetObject handler.
                        _obsticles[i].SendMessage("ResetObject");
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
