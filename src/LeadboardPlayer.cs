/*
 * Holds one leaderboard entry, with id, name and score all kept as strings.
 */
using UnityEngine;

public class LeadboardPlayer {
	
	public string id;
	public string name;
	public string score;

}
