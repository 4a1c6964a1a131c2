/*
 * Holds an obstacle's position and length as inspector data, with no behaviour.
 */
using UnityEngine;

public class Obsticale : MonoBehaviour
{
    public Vector3 obstaclePosition;
    public float obstacleLength;
}
