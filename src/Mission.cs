/*
 * Defines the enums and the serializable data for one mission. A mission holds English and Arabic
 * titles, a spawn condition, time and distance conditions with after and before bounds, an action
 * type and a goal count.
 */
using UnityEngine;
using ArabicSupport;

public enum M_Time {Alive, Survive, Hit, Restart, Die, Neither, After, Before, Both}
public enum M_Distance {Distance, Away, In, NoDist, Neither, After, Before, Both}
public enum M_LifeSpawn {Kill, Drop, Boost, Slow, NoSpawn, Life, Total}
public enum M_Action {Roll, Drift, Hit, No, None, NearMiss, Jump, Spin, Crash, Coins, Score}

[System.Serializable]
public class Mission {
	public string title;
	public string arabicTitle;
	public M_LifeSpawn lifeSpawnType;
	public M_Time timeType;
	public int timeAfter;
	public int timeBefore;
	public M_Distance distanceType;
	public int distanceAfter;
	public int distanceBefore;
	public M_Action action;
	public int goal;
}
