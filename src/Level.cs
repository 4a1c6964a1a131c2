/*
 * Score threshold for one player level and the reward granted on reaching it, edited in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
    public int targetScore;
    public RewardType rewardType;
    public int rewardValue;
}
