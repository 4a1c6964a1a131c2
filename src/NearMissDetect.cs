/*
 * Awards a near-miss bonus when the player car leaves this trigger while the game is running, the
 * car is faster than minimumSpeedToNearMiss and it is drifting. The bonus amount comes from
 * GlobalData. The daily mission counter advances when that object exists, and the bonus is shown
 * through the display controller.
 */
using UnityEngine;

public class NearMissDetect : MonoBehaviour
{
    public int NearMissReward = 10;
    public int NearMissCoinsReward = 1;
    public int minimumSpeedToNearMiss = 40;

    private GameInfo gameInfo;
    private NearMissDisplayController nearMissDisplay;
    public DailyMissions dailyMissions;
    VehicleParent targetScript;
    void Awake()
    {
        gameInfo = GameObject.FindGameObjectWithTag("GameInfo").GetComponent<GameInfo>();
        nearMissDisplay = GameObject.Find("NearMissController").GetComponent<NearMissDisplayController>();
    }
    void Start()
    {
        if (GameObject.Find("_DailyMissions"))
            dailyMissions = GameObject.Find("_DailyMissions").GetComponent<DailyMissions>();

        targetScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            // The exact-type check counts only the BoxCollider, so other colliders on the player
            // leaving the trigger are ignored.
            if (other.GetType() == typeof(BoxCollider) && gameInfo != null && !gameInfo.isGameOver)
            {
                if (targetScript.forwardSpeed > minimumSpeedToNearMiss)
                {
                    if (targetScript.drifting)
                    {
                        gameInfo.AddNearMissScore(GlobalData.Instance.playerNearMissBonus, 0);

                        if (dailyMissions)
                            dailyMissions.PlayerDailyMissionProcess(DailyMissionTypes.NEARMISS, 1);

                        if (nearMissDisplay)
                            StartCoroutine(nearMissDisplay.ShowNearMiss(GlobalData.Instance.playerNearMissBonus));
                    }
                }
            }
        }
    }
}
