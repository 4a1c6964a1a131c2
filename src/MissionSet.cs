/*
 * Asset grouping missions under one reward value; the array starts with three entries.
 */
using UnityEngine;

public class MissionSet : ScriptableObject 
{
	public int rewardValue;
	public Mission[] missionsInSet = new Mission[3];
}
