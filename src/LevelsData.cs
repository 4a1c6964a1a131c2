/*
 * Asset holding the level table; Score indexes it with the player's current level.
 */
using UnityEngine;

public class LevelsData : ScriptableObject
{
    public Level[] levels;
}
