using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	[Fact]
	public void MissionsFinishWhenTheirConditionsHoldAndTheSetRewardMovesOn()
	{
		MissionsManager missions = new GameObject("MissionsManager").AddComponent<MissionsManager>();
		Host.RunFrames(1);
		missions.StartChecking();

		// Set 0: drive past 500 m, three near misses in one run, 100 coins in all.
		missions.distance = 400;
		Host.RunFrames(1);
		Assert.False("Mission_Finished_0".GetBool());
		missions.distance = 600;
		Host.RunFrames(1);
		Assert.True("Mission_Finished_0".GetBool());
		Assert.False(missions.IsMissionSetFinished);

		missions.nearMissCount = 3;
		missions.coinsCount = 100;
		Host.RunFrames(1);
		Assert.True(missions.IsMissionSetFinished);

		GameObject alert = new GameObject("MissionsAlert", typeof(tk2dButton));
		new GameObject("Mark").transform.parent = alert.transform;
		alert.SetActive(false);
		alert.AddComponent<MissionsAlert>().mm = missions;
		alert.SetActive(true);
		Assert.True(alert.transform.GetChild(0).gameObject.activeSelf);

		int gems = GlobalData.Instance.Diamonds;
		missions.RewardSet();
		Assert.Equal(gems + 10, GlobalData.Instance.Diamonds);
		Assert.Equal(1, missions.SetID);
		Assert.False("Mission_Finished_0".GetBool());
		Assert.Equal(M_Action.Jump, missions.GetActiveMissionsSet().missionsInSet[0].action);
	}

	static void SeedTodaysMission()
	{
		ParseObject mission = new ParseObject("DailyMissions");
		mission["missionTime"] = DateTime.Now.Date;
		mission["missionType"] = (int)DailyMissionTypes.COLLECT;
		mission["missionDesc"] = "Collect 5 coins";
		mission["missionActive"] = true;
		mission["missionRewardType"] = (int)DailyMissionReward.GEMS;
		mission["missionRewardAmount"] = 20;
		mission["missionGoal"] = 5;
		mission.SaveAsync();
	}

	static ParseObject PlayerRow()
	{
		Task<ParseObject> row = ParseObject.GetQuery("PlayerMissions").FirstAsync();
		Host.RunFrames(1);
		return row.Result;
	}

	[Fact]
	public void DailyMissionCountsProgressByTypeAndPaysItsReward()
	{
		SeedTodaysMission();
		DailyMissionMenuGUI gui = null;
		Host.SceneContent["0_Loading"] = () =>
		{
			gui = new GameObject("DailyMissionGUI").AddComponent<DailyMissionMenuGUI>();
			gui.missionDetails = new GameObject("Details", typeof(tk2dTextMesh)).AddComponent<ArabicDisplay>();
			gui.rewardAmount = new GameObject("Amount").AddComponent<tk2dTextMesh>();
			gui.gemRenderer = new GameObject("Gem").AddComponent<Renderer>();
			gui.coinRenderer = new GameObject("Coin").AddComponent<Renderer>();
			gui.dailyMissionButton = new GameObject("DailyMissionButton");
			GameObject reward = new GameObject("RewardButton");
			gui.rewardButton = reward.AddComponent<tk2dButton>();
			gui.rewardButton.targetObject = gui.gameObject;
			gui.rewardButton.messageName = "CollectReward";
			gui.rewardButtonRendrer = reward.AddComponent<Renderer>();
		};
		DailyMissions daily = new GameObject("_DailyMissions").AddComponent<DailyMissions>();
		Application.LoadLevel("0_Loading");
		Host.RunSeconds(2);
		// The game reads the player's row in a task continuation, off the main thread.
		Assert.True(SpinWait.SpinUntil(() => daily.currentUserActiveMissioninfo != null, 5000));
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerRow().Get<string>("deviceId"));
		Assert.True(gui.dailyMissionButton.activeSelf);

		// The stage's GameInfo hands each coin given to the mission, counted once.
		GameInfo stage = StageScene.Load().Info;
		stage.GiveCoins(3);
		daily.PlayerDailyMissionProcess(DailyMissionTypes.JUMPS, 4);
		Assert.Equal(3, daily.CurrentReachedGoal());
		stage.GiveCoins(1);
		Assert.Equal(4, daily.CurrentReachedGoal());
		stage.GiveCoins(1);
		Assert.True(Host.RunUntil(() => daily.TodaysDailyMissionFinished(), 5));
		Assert.True(PlayerRow().Get<bool>("missionSuccess"));

		// The next visit to the loading scene finds the finished mission's reward waiting.
		Application.LoadLevel("0_Loading");
		Assert.True(Host.RunUntil(() => daily.RewardReady, 5));
		Assert.True(gui.rewardButton.enabled);
		Assert.Equal("20", gui.rewardAmount.text);
		int gems = GlobalData.Instance.Diamonds;
		gui.rewardButton.Press();
		Assert.True(Host.RunUntil(() => GlobalData.Instance.Diamonds == gems + 20, 5));
		Assert.True(PlayerRow().Get<bool>("rewardCollected"));
		Assert.False(gui.dailyMissionButton.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
