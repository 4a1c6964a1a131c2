/*
 * Holds leaderboard settings and one shared leaderboard field; it defines no behaviour.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour
{

    private static ILeaderboard m_Leaderboard;

	public string leaderboardName = string.Empty;
    public LeaderboardMenu leaderBoardDisplay = null;

}
