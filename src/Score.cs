/*
 * Builds the result of one finished run from its distance and stunt scores. The constructor's
 * order matters: the bonus feeds the total, which is added to GlobalData.TotalScore and logged.
 * BarScale then checks that running total against the level table, grants at most one level and
 * its reward, and stores the bar length that LevelingBar animates. isTopScore records and reports
 * a new best score.
 */
using UnityEngine;
using System.Collections.Generic;

public class Score 
{
    private int stuntScore,distanceScore, bonus;
    private float scorbarLenght;
    private int totalScore;
    private LevelsData ld;
    public bool didLevelUp;

    /// <summary>
    /// Each construction changes global state (running total, level, rewards, bar length) and logs
    /// events, so only one Score should be built per run.
    /// </summary>
    public Score(int dScore, int sScore)
    {
        ld = Utils.GetLevelData();
        distanceScore = dScore;
        stuntScore = sScore;
        CalculateBonus();
        totalScore = GetTotalScore();
        scorbarLenght = BarScale();
    }

    public int Bounse
    {
        get
        {
            return bonus;
        }
    }

    public float BarLength
    {
        get
        {
            return scorbarLenght;
        }
    }

    public int TotalScore
    {
        get
        {
            return totalScore;
        }
    }

    private void CalculateBonus()
    {
        // The bonus is the player's level as a percentage of the run score; for example, level 5
        // with 1200 stunt and 800 distance gives 0.05 * 2000 = 100.
        bonus = Mathf.FloorToInt(((GlobalData.Instance.Level / 100f) * (stuntScore + distanceScore)));
    }

    private int GetTotalScore()
    {
        int retVal = distanceScore;
        retVal += stuntScore;
        retVal += bonus;

        Dictionary<string, string> Param = new Dictionary<string, string>();
        // Integer division drops the remainder, so 1999 logs as 1.
        Param.Add("Distance", Mathf.FloorToInt(distanceScore / 1000).ToString());
        Param.Add("Stunt", Mathf.FloorToInt(stuntScore / 1000).ToString());

        FlurryAnalytics.Instance().LogEvent("val_Scores", Param);

        // players with a distance score of 200 or less
        if (distanceScore <= 200)
        {
            FlurryAnalytics.Instance().LogEvent("trig_ EarlyFailPlayer");
        }

        // A running total toward the next level, kept across runs until BarScale resets it on a
        // level-up.
        GlobalData.Instance.TotalScore += retVal;

        return retVal;
    }

    // if the player had a value more than the level he is in
    private int isLeveledUp()
    {
        int retVal = 0;
        // Past the last level in the table, nothing is granted and 0 is returned.
        if (ld.levels.Length <= GlobalData.Instance.Level)
        {
            return retVal;
        }

        // Reset only after the early return above; BarScale sets it to true when a level is
        // gained.
        didLevelUp = false;

        // Because of the break, at most one level is gained per run, even if the total also passes
        // later thresholds.
        while (GlobalData.Instance.TotalScore >= ld.levels[GlobalData.Instance.Level].targetScore)
        {
            if (ld.levels[GlobalData.Instance.Level].rewardType == RewardType.Coins)
                GlobalData.Instance.Coins += ld.levels[GlobalData.Instance.Level].rewardValue;
            else
                GlobalData.Instance.Diamonds += ld.levels[GlobalData.Instance.Level].rewardValue;

            GlobalData.Instance.Level++;

            Dictionary<string, string> Param = new Dictionary<string, string>();
            Param.Add("Level", GlobalData.Instance.Level.ToString());
            FlurryAnalytics.Instance().LogEvent("val_LevelPlayer", Param);

            retVal++;
            break;
        }

        return retVal;
    }

    private float BarScale()
    {
        float scale = isLeveledUp();

        if (scale >= 1)
        {
            didLevelUp = true;
            // The result is 1.001: LevelingBar fills once, subtracts 1, then grows to 0.001.
            scale += 0.001f; // to make the bar moves from 0

            // Progress toward the new level starts at zero; any score beyond the threshold is not
            // carried over.
            GlobalData.Instance.TotalScore = 0;
        }
        else if (GlobalData.Instance.Level < ld.levels.Length)
        {
            //little bits of code for scaling the scorebar after the game's played
            float tempNextLevelScore = ld.levels[GlobalData.Instance.Level].targetScore;
            float tempLevelScore = GlobalData.Instance.TotalScore;
            // For example, a total of 1500 toward a target of 6000 gives 0.25.
            scale += tempLevelScore / tempNextLevelScore;
        }

        GlobalData.Instance.LevelBarLenght = scale;

        return scale;
    }

    public bool isTopScore()
    {

        // The comparison is strictly greater, so tying the best score returns false and reports
        // nothing.
        if (totalScore > GlobalData.Instance.TopScore)
        {
            GlobalData.Instance.TopScore = totalScore;
            if (Social.localUser.authenticated)
            {
                // Reported to the lb_topscore leaderboard only for an authenticated local user,
                // with no callback.
                Social.Active.ReportScore(totalScore, "lb_topscore", null);
            }
            return true;
        }

        return false;
    }
}
