/*
 * Serializable holder of spawn distances, times and road weights, editable inline in Unity's
 * Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class DifficultyInfo {

	public float TrafficSpawnDistance;
	public float ObsticleSpawnTime;
	public float CoinSpawnTime;
	public float ObsticleSwitchTime;
	public float CommonRoadsWeight;
	public float RareRoadsWeight;
}
