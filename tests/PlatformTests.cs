using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	[Fact]
	public void DailyRewardPaysOnAGoodResultAndNotOnAnError()
	{
		DailyRewards rewards = new GameObject("DailyRewards").AddComponent<DailyRewards>();
		rewards.rewardGems = 5;
		rewards.rewardButton = new GameObject("RewardButton");
		rewards.dailyRewardPopup = new GameObject("Popup").transform;
		Host.RunFrames(1);
		int gems = GlobalData.Instance.Diamonds;

		rewards.ShowPopup();
		rewards.rewardButton.SetActive(true);
		rewards.GiveDailyReward(new ExecuteCloudScriptResult { Error = new ScriptExecutionError { Message = "busy" } });
		Assert.Equal(gems, GlobalData.Instance.Diamonds);
		Assert.Equal(2000f, rewards.dailyRewardPopup.localPosition.y);
		Assert.True(rewards.rewardButton.activeSelf);

		rewards.GiveDailyReward(new ExecuteCloudScriptResult());
		Assert.Equal(gems + 5, GlobalData.Instance.Diamonds);
		Assert.False(rewards.rewardButton.activeSelf);
	}

	[Fact]
	public void SignInReportsTheTopScore()
	{
		GlobalData.Instance.TopScore = 4321;
		new GameObject("GameCenter").AddComponent<GameCenterManager>();
		Host.RunFrames(1);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("lb_topscore", 4321), Social.ReportedScores);
	}

	[Fact]
	public void AnalyticsSessionStartsOnceAndStopsWithTheManager()
	{
		GameObject first = new GameObject("_GAv3", typeof(GoogleAnalyticsV3), typeof(GAManager));
		Host.RunFrames(1);
		Assert.Equal(1, AnalyticsLog.SessionsStarted);

		// A second manager, as a reloaded scene would bring, removes itself.
		GameObject second = new GameObject("_GAv3", typeof(GoogleAnalyticsV3), typeof(GAManager));
		Host.RunFrames(1);
		Assert.False(second);
		Assert.Equal(1, AnalyticsLog.SessionsStarted);
		Assert.Equal(0, AnalyticsLog.SessionsStopped);

		Object.Destroy(first);
		Host.RunFrames(1);
		Assert.Equal(1, AnalyticsLog.SessionsStopped);
	}
}
