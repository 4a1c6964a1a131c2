/*
 * Covers three services set up outside any scene: the daily gem reward, sign-in score reporting
 * and the analytics session. NewDailyRewards builds a DailyRewards with a 5-gem reward and a
 * button that sends CollectDailyReward to it, so a press takes the same path as a tap.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	static DailyRewards NewDailyRewards()
	{
		DailyRewards rewards = new GameObject("DailyRewards").AddComponent<DailyRewards>();
		rewards.rewardGems = 5;
		tk2dButton button = new GameObject("RewardButton").AddComponent<tk2dButton>();
		button.targetObject = rewards.gameObject;
		button.messageName = "CollectDailyReward";
		rewards.rewardButton = button.gameObject;
		rewards.dailyRewardPopup = new GameObject("Popup").transform;
		return rewards;
	}

	[Fact]
	public void TheDailyRewardButtonShowsWhenDueAndPaysOnceADay()
	{
		DailyRewards rewards = NewDailyRewards();
		// The button is still hidden after one frame and shown after four, so the due check
		// completes a few frames after start.
		Host.RunFrames(1);
		Assert.False(rewards.rewardButton.activeSelf);
		Host.RunFrames(3);
		Assert.True(rewards.rewardButton.activeSelf);
		int gems = GlobalData.Instance.Diamonds;

		rewards.rewardButton.GetComponent<tk2dButton>().Press();
		// A press moves the popup to y = 0 at once; the gems are paid and the popup moved to y =
		// 2000 on the next frame.
		Assert.Equal(0f, rewards.dailyRewardPopup.localPosition.y);
		Host.RunFrames(1);
		Assert.Equal(gems + 5, GlobalData.Instance.Diamonds);
		Assert.False(rewards.rewardButton.activeSelf);
		Assert.Equal(2000f, rewards.dailyRewardPopup.localPosition.y);

		// A direct second call on the same day pays nothing and leaves the popup where it is.
		rewards.CollectDailyReward();
		Host.RunFrames(1);
		Assert.Equal(gems + 5, GlobalData.Instance.Diamonds);
		Assert.Equal(2000f, rewards.dailyRewardPopup.localPosition.y);

		// After a restart, a fresh DailyRewards keeps the button hidden, so the collection is
		// remembered across restarts.
		MenuScene.Restart();
		rewards = NewDailyRewards();
		Host.RunFrames(4);
		Assert.False(rewards.rewardButton.activeSelf);
		Assert.Equal(gems + 5, GlobalData.Instance.Diamonds);
	}

	[Fact]
	public void SignInReportsTheTopScore()
	{
		GlobalData.Instance.TopScore = 4321;
		new GameObject("GameCenter").AddComponent<GameCenterManager>();
		Host.RunFrames(1);
		// Sign-in completes within the first frame and reports TopScore under lb_topscore.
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
		// Assert.False on a destroyed Unity object passes because its bool conversion is false
		// once it is destroyed.
		Assert.False(second);
		Assert.Equal(1, AnalyticsLog.SessionsStarted);
		Assert.Equal(0, AnalyticsLog.SessionsStopped);

		// Destroying the first manager stops its one session.
		Object.Destroy(first);
		Host.RunFrames(1);
		Assert.Equal(1, AnalyticsLog.SessionsStopped);
	}
}
