/*
 * Runs the end-of-round results screen. SetScore gets the bonus and total from Score, credits
 * coins and fills the labels. It then starts ShowFinalResults, which slides the info rows in one
 * by one and then brings in the replay, top-score and double-coins panels. Last, ScaleBarOverTime
 * fills the level bar and, on a level-up, grants the diamond reward. All waits use real time, so
 * the sequence runs even while game time is stopped. Other methods show and hide an ad status
 * popup and apply a double-coins purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a UI transform with its resting position. ShowFinalResults records that position from the
/// transform before it moves the transform off screen.
/// </summary>
[System.Serializable]
public class InfoHolderObject
{

    public Transform objectTransform;
    public Vector3 finalPosition;
}
public class ResultMenu : MonoBehaviour
{

    private FacebookManager fm;
    public tk2dTextMesh distance;
    public tk2dTextMesh stunt;
    public tk2dTextMesh bonus;
    public tk2dTextMesh totalScore;
    public tk2dTextMesh level;
    public tk2dTextMesh coins;
    public tk2dTextMesh topScore;
    public tk2dTextMesh playKeys;
    public tk2dSprite levelBar;
    public tk2dTextMesh playerCoins;
    public tk2dTextMesh playerDiamonds;
    public tk2dTextMesh playerKeys;

    public GameObject newTopScore;
    /// <summary>
    /// Coins collected during the run, before the score-based bonus is added.
    /// </summary>
    int WonCoins;
    public Transform doubleCoins;

    public InfoHolderObject[] infoHolders;
    public InfoHolderObject replaybuttonHolder;
    public InfoHolderObject topScoreHolder;
    public InfoHolderObject doubleCoinsHolder;

    /// <summary>
    /// Share of the total score paid out as extra coins: a total of 1000 gives RoundToInt(80) = 80
    /// coins.
    /// </summary>
    public float gameCoinsBonus = 0.08f;
    public GameObject doubleCoinSprite;
    public GameObject uiScript;

    // Sound Clips
    public AudioSource resultAudioSource;
    public AudioClip[] resultSounds;

    public Transform adStatusPopup;
    public tk2dSprite glowSprite;

    public StageAdsManager stageAdsManager;

    Score scoreInst;

    public LevelUpRewardDisplay levelUpPopup;
    public KeysManager keysManager;

    /// <summary>
    /// Diamonds that are granted and shown on the popup when the run ends with a level-up.
    /// </summary>
    public int levelDiamondReward = 3;

    void Start()
    {
        // The scene needs an object named _Facebook that carries a FacebookManager; otherwise
        // Start throws at this line.
        fm = GameObject.Find("_Facebook").GetComponent<FacebookManager>();
        newTopScore.SetActive(false);
        // The bar starts at the stored length. ScaleBarOverTime later grows it toward the stored
        // value.
        levelBar.scale = new Vector3(GlobalData.Instance.LevelBarLenght, 1, 1);
        if (GlobalData.Instance.IsSoundOn)
        {
            // With sound on, this source ignores a paused or muted audio listener, so result
            // sounds still play.
            resultAudioSource.ignoreListenerPause = true;
            resultAudioSource.ignoreListenerVolume = true;
        }
    }
    /// <summary>
    /// The coin amount that SetScore credited, kept so that BuyDoubleCoins can replace it with
    /// twice as much.
    /// </summary>
    int rewardToDouble;
    /// <summary>
    /// Credits the coin reward to GlobalData as soon as it is called, so each call adds the reward
    /// again.
    /// </summary>
    public void SetScore(int dScore, int sScore, int fcoins) 
    {
     
        scoreInst = new Score(dScore,sScore);
        WonCoins = fcoins;
        distance.text = dScore.ToString(); 
        stunt.text = sScore.ToString();
        bonus.text = scoreInst.Bounse.ToString();
        totalScore.text = scoreInst.TotalScore.ToString();
        
        // Example: 40 coins collected and a total of 1250 give 40 + RoundToInt(1250 × 0.08) = 40 +
        // 100 = 140.
        int coinReward = WonCoins + Mathf.RoundToInt(scoreInst.TotalScore * gameCoinsBonus);
        rewardToDouble = coinReward;
        Debug.Log(coinReward.ToString());
        GlobalData.Instance.Coins += coinReward;
        coins.text = coinReward.ToString() ;
        level.text = GlobalData.Instance.Level.ToString(); 
        playKeys.text = GlobalData.Instance.Keys.ToString();

        StartCoroutine(ShowFinalResults());

        if (scoreInst.isTopScore())
        {
            topScore.text = scoreInst.TotalScore.ToString();
            newTopScore.SetActive(true);
        }
        else
        {
            topScore.text = GlobalData.Instance.TopScore.ToString();
        }
        // The stored top score is submitted whether or not this run set a new best.
        fm.SubmitScore(GlobalData.Instance.TopScore);
    }
   
    /// <summary>
    /// Grows the level bar toward GlobalData.LevelBarLenght at one unit of scale per real second.
    /// Each time the bar passes 1, one is taken off the stored length and the bar restarts at zero.
    /// A stored length of 2.4 therefore fills the bar twice and leaves it at 0.4.
    /// </summary>
    IEnumerator ScaleBarOverTime()
    {
        Vector3 zeroLength = new Vector3(0, 1, 1);
        float delta = Time.deltaTime;
        float lastInterval = Time.realtimeSinceStartup;
        float timeNow = Time.realtimeSinceStartup;
        // The glow stays hidden unless there is growth to show. In that case it is made visible
        // and pulses between its normal size and 1.1 × 1.3.
        glowSprite.scale = new Vector3(0, 0, glowSprite.scale.z);
        if (levelBar.scale.x < GlobalData.Instance.LevelBarLenght)
        {
            glowSprite.scale = new Vector3(1, 1, glowSprite.scale.z);
            LeanTween.scale(glowSprite.gameObject,
                new Vector3(1.1f, 1.3f, glowSprite.scale.z), 0.3f).setUseEstimatedTime(true).setLoopPingPong().setSprite();        
        }

        while (levelBar.scale.x < GlobalData.Instance.LevelBarLenght)
        {
            timeNow = Time.realtimeSinceStartup;
            // delta is measured in real seconds between frames, so Time.timeScale does not change
            // the fill speed.
            delta = timeNow - lastInterval;
            levelBar.scale = new Vector3(Mathf.MoveTowards(levelBar.scale.x, GlobalData.Instance.LevelBarLenght, delta), 1, 1);
            if (levelBar.scale.x > 1)
            {
                // Lowering the stored length along with the reset keeps the loop target in step
                // with the bar, so the loop ends when only the remainder is left.
                GlobalData.Instance.LevelBarLenght -= 1;
                levelBar.scale = zeroLength;
            }
            yield return new WaitForEndOfFrame();
            lastInterval = timeNow;
        }
        // The reward popup only starts once the bar animation is done.
        if (scoreInst.didLevelUp)
        {
            Debug.Log("Show Level Up Reward");
            StartCoroutine(ShowLevelUpReward());
        }

     }
    /// <summary>
    /// Records each row's final position and parks the rows at x -10 and the side panels at x -10
    /// or 10. It then tweens everything back on a real-time schedule and starts the level bar at
    /// the end.
    /// </summary>
    IEnumerator ShowFinalResults()
    {
        if (GlobalData.Instance.IsSoundOn)
        {
            audio.ignoreListenerPause = true;
            audio.ignoreListenerVolume = true;
            audio.Play();
        }
        playerCoins.text = GlobalData.Instance.Coins.ToString();

        playerDiamonds.text = GlobalData.Instance.Diamonds.ToString();

        playerKeys.text = GlobalData.Instance.Keys.ToString();
        float startTime = Time.realtimeSinceStartup;
        foreach (InfoHolderObject infoHolder in infoHolders)
        {
            // The resting position must be captured here, before the parking move just below
            // overwrites it.
            infoHolder.finalPosition = infoHolder.objectTransform.localPosition;
            infoHolder.objectTransform.localPosition = new Vector3(-10, infoHolder.objectTransform.localPosition.y, infoHolder.objectTransform.localPosition.z);
        }

        replaybuttonHolder.objectTransform.localPosition = new Vector3(10, replaybuttonHolder.objectTransform.localPosition.y, replaybuttonHolder.objectTransform.localPosition.z);
        topScoreHolder.objectTransform.localPosition = new Vector3(-10, topScoreHolder.objectTransform.localPosition.y, topScoreHolder.objectTransform.localPosition.z);
        doubleCoinsHolder.objectTransform.localPosition = new Vector3(10, doubleCoinsHolder.objectTransform.localPosition.y, doubleCoinsHolder.objectTransform.localPosition.z);

        float tweenTime = 0.3f;
        float delayTime = 0.5f;
        if (uiScript)
        {
            uiScript.SetActive(false);
        }
        if (infoHolders.Length > 0)
        {
            // Each row starts as soon as the wait for the previous one ends. With three rows, the
            // rows start at about 0, 0.5 and 0.8 seconds, the panels at 1.1 and the level bar at
            // 1.4.
            for (int i = 0; i < infoHolders.Length; ++i)
            {
                // With estimated time, LeanTween runs the tween on real time, so it moves while
                // game time is stopped.
                LeanTween.moveLocal(infoHolders[i].objectTransform.gameObject, infoHolders[i].finalPosition, tweenTime).setUseEstimatedTime(true).setEase(LeanTweenType.linear);
                PlaySlideInSound();
                while (Time.realtimeSinceStartup < (startTime + delayTime))
                {
                    yield return null;
                }
                delayTime += tweenTime;
            }
        }
        tweenTime = 0.3f;
        LeanTween.moveLocal(replaybuttonHolder.objectTransform.gameObject, replaybuttonHolder.finalPosition, tweenTime).setUseEstimatedTime(true).setEase(LeanTweenType.linear); 
        LeanTween.moveLocal(topScoreHolder.objectTransform.gameObject, topScoreHolder.finalPosition, tweenTime).setUseEstimatedTime(true).setEase(LeanTweenType.linear); 
        LeanTween.moveLocal(doubleCoinsHolder.objectTransform.gameObject, doubleCoinsHolder.finalPosition, tweenTime).setUseEstimatedTime(true).setEase(LeanTweenType.linear); 
        while (Time.realtimeSinceStartup < (startTime + delayTime))
        {
            yield return null;
        }
        StartCoroutine(ScaleBarOverTime());
    }

    void PlaySlideInSound()
    {
        if (GlobalData.Instance.IsSoundOn)
        {
            // When sound is on, resultSounds needs at least one clip.
            resultAudioSource.PlayOneShot(resultSounds[0]);
        }

    }

	/// <summary>
	/// Brings the popup to the front at z -15, refills keys if a KeysManager is assigned, adds
	/// levelDiamondReward to the player's diamonds and refreshes the diamond label. The current
	/// level is passed as both the number and the percentage.
	/// </summary>
	IEnumerator ShowLevelUpReward() {
		if(scoreInst.didLevelUp) {
			levelUpPopup.transform.localPosition = new Vector3(0, 0, -15);
			if(keysManager) keysManager.ReplenishKeys();
			
	        levelUpPopup.RewardLevelPopUpDetails(GlobalData.Instance.Level, GlobalData.Instance.Level, levelDiamondReward);
	        GlobalData.Instance.Diamonds += levelDiamondReward;
	        playerDiamonds.text =GlobalData.Instance.Diamonds.ToString();
		}

		yield return null;
	}

    /// <summary>
    /// Replaces the credited reward with twice its value. A reward of 140 is taken back and 280 is
    /// added, for a net gain of 140. The coin label then shows 280.
    /// </summary>
    public void BuyDoubleCoins()
    {
		coins.text = WonCoins.ToString();
        GlobalData.Instance.Coins -= rewardToDouble;
        int doubledReward = rewardToDouble*2;
		GlobalData.Instance.Coins += doubledReward;
        // Moves the double-coins button up to y 2000, out of view.
        doubleCoins.transform.localPosition = new Vector3(0, 2000, 0);
		playerCoins.text = GlobalData.Instance.Coins.ToString();
		coins.text = doubledReward.ToString();

    }

    /// <summary>
    /// When the popup carries AdsPopupMsgs, SendMessage reaches its ShowMessage method.
    /// DontRequireReceiver means nothing is raised if no component answers.
    /// </summary>
    public void ShowAdStatusPopup()
    {
        adStatusPopup.SendMessage("ShowMessage", 0, SendMessageOptions.DontRequireReceiver);
        if (adStatusPopup)
        {
            adStatusPopup.localPosition = new Vector3(0, 0, -30);
        }
    }

    /// <summary>
    /// Success shows message 0 and failure shows message 1. Both then hide the popup after a delay.
    /// </summary>
    public void HideAdStatusPopupSuccess()
    {
        adStatusPopup.SendMessage("ShowMessage", 0, SendMessageOptions.DontRequireReceiver);
        StartCoroutine(AdPopHide());
    }
    public void HideAdStatusPopupFailed()
    {
        adStatusPopup.SendMessage("ShowMessage", 1, SendMessageOptions.DontRequireReceiver);
        StartCoroutine(AdPopHide());
    }

    /// <summary>
    /// Waits three real seconds and then moves the popup to x 100 to hide it.
    /// </summary>
    IEnumerator AdPopHide()
    {
        float startTime = Time.realtimeSinceStartup;
        float delayTime = 3;

        while (Time.realtimeSinceStartup < (startTime + delayTime))
        {
            yield return null;
        }

        if (adStatusPopup)
        {
            adStatusPopup.localPosition = new Vector3(100, 0, -30);
        }
        yield return null;
    }

    public void GoToStore()
    {
        // Both values are stored before the loading scene is requested, so they are already set
        // when it starts.
        GlobalData.Instance.goToMenu = 5;
        LoadDetails.levelToLoad = "1_Menu";
        Application.LoadLevel("0_Loading");
    }


}
