/*
 * Keeps a horizon marker a fixed z distance ahead of the player car and relays obstacle and tree
 * enabling to their spawners. At start it builds an index list covering every obstacle point and
 * gives it to the obstacle spawner as the enabled set. Disabling with an empty list falls back to
 * that full list.
 */
using UnityEngine;

public class Horizon : MonoBehaviour
{
    public Transform horizon;
    public Vector3 horizonDistance;

    public Transform[] obsticlePoints;
    public ObsticalSpawner obsticalSpawner;
    public TreeDisplay treeDisplay;
    Transform car;

    int[] enableAllObsticles;

    void Start()
    {
        car = ControlScript.newVehicle.gameObject.transform;
        enableAllObsticles = new int[obsticlePoints.Length];

        for (int i = 0; i < obsticlePoints.Length; i++)
        {
            enableAllObsticles[i] = i;
        }

        if (obsticalSpawner)
            obsticalSpawner.enabledObsticles = enableAllObsticles;
    }

    void Update()
    {
        // Only z follows the car; x and y stay at zero, and only the z of horizonDistance is used.
        horizon.position = new Vector3(0f, 0f, car.transform.position.z + horizonDistance.z);
    }

    public void ObsticleEnable()
    {
        obsticalSpawner.StartObsticles(enableAllObsticles);
        treeDisplay.StartObsticles();
    }
    public void ObsticleDisable(int[] enabledObsticles)
    {
        if (enabledObsticles.Length > 0)
            obsticalSpawner.StopObsticles(enabledObsticles);
        else
            obsticalSpawner.StopObsticles(enableAllObsticles);

        treeDisplay.StopObsticles();
    }
    public Transform GetRandomObstacle()
    {
        int index = UnityEngine.Random.Range(0, obsticlePoints.Length);

        if (obsticlePoints[index] != null)
        {
            return obsticlePoints[index];
        }

        return null; 
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, 0.4f);
        Gizmos.DrawCube(horizon.position, new Vector3(100, 2, 2));
    }
}
