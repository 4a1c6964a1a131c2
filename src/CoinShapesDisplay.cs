/*
 * Only holds a list of coin shape transforms set in the inspector.
 */
using UnityEngine;

public class CoinShapesDisplay : MonoBehaviour
{
	public Transform[] CoinsShapes;
}
