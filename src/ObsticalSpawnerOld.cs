/*
 * Empty component with no fields or behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ObsticalSpawnerOld : MonoBehaviour {
}
