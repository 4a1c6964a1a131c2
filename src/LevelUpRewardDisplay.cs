/*
 * Fills a level-up popup with a level number, a percentage and a diamond reward, and hides it by
 * moving it to x 1000.
 */
using UnityEngine;

public class LevelUpRewardDisplay : MonoBehaviour
{
    public tk2dTextMesh levelNo;
    public tk2dTextMesh levelPercentage;
    public tk2dTextMesh diamondsReward;

    /// <summary>
    /// Each value is written with ToString; the defaults of zero show "0" in every field.
    /// </summary>
    public void RewardLevelPopUpDetails(int lvlNo = 0, int lvlPerc = 0, int lvlReward = 0)
    {
        levelNo.text = lvlNo.ToString();
        levelPercentage.text = lvlPerc.ToString();
        diamondsReward.text = lvlReward.ToString();
    }

    void HidePopup()
    {
        transform.localPosition = new Vector3(1000, 0, -15);
    }
}
