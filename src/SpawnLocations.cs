/*
 * Holds a spawn point and a move direction; being serializable, it appears as a nested field in
 * the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class SpawnLocations
{
    public Transform spawnPosition;

    public Vector3 moveDirection;
}
