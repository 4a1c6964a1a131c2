/*
 * Covers two mission systems: the fixed mission sets that a race advances and the menu lists, and
 * the daily mission kept in Parse. The first test registers menu content in Host.SceneContent, so
 * each load of 1_Menu builds the missions panel and alert; it then races twice and reads the panel
 * back through showMissions. The second seeds a DailyMissions row dated today and loads 0_Loading
 * so DailyMissions fetches it and writes the player's PlayerMissions row. It then feeds coin
 * progress in from GameInfo and collects the reward through the GUI button, and repeats the
 * collection for a reward left by an earlier mission.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>A stage run, as the level holds it with its result screen and save-me popup.</summary>
	static StageScene Race()
	{
		// The result screen and the save-me ads are added in the load callback, so they exist
		// before Go starts the run.
		StageScene stage = StageScene.Load(more: s => { ResultTests.Results(s); s.AddSaveMeAds(); });
		stage.Go();
		return stage;
	}

	[Fact]
	public void ARaceFinishesMissionsTheMenuShowsThemCheckedAndAFinishedSetPaysOnce()
	{
		// The manager is created before any stage loads, so the first race already counts toward
		// set 0.
		new GameObject("MissionsManager").AddComponent<MissionsManager>();
		MenuScene menu = null;
		MissionsMenus shown = null;
		GameObject alert = null;
		// Every load of 1_Menu runs this builder, so menu, shown and alert always point at the
		// newest menu's objects.
		Host.SceneContent["1_Menu"] = () => menu = MenuScene.Build(s =>
		{
			shown = s.Menus[2].gameObject.AddComponent<MissionsMenus>();
			shown.missionsTitles = new tk2dTextMesh[3];
			shown.missionsCheck = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				shown.missionsTitles[i] = s.Obj<tk2dTextMesh>("Title" + i, shown);
				shown.missionsCheck[i] = s.Obj("Check" + i, shown);
			}
			shown.setNumber = s.Obj<tk2dTextMesh>("SetNumber", shown);
			shown.setReward = s.Obj<tk2dTextMesh>("SetReward", shown);
			alert = s.Obj<tk2dButton>("MissionsAlert", s.Buttons[2]).gameObject;
			s.Obj("Mark", alert.transform);
			alert.AddComponent<MissionsAlert>();
		});
		Func<string[]> showMissions = () =>
		{
			Application.LoadLevel("1_Menu");
			Host.RunFrames(1);
			menu.Buttons[2].ShowThisMenu();
			Host.RunSeconds(1);
			// The array holds the three titles, then the three check states, then the set number
			// and reward, so one comparison covers the whole panel.
			return shown.missionsTitles.Select(t => t.text).Concat(shown.missionsCheck.Select(c => c.activeSelf ? "checked" : "-"))
				.Concat(new[] { shown.setNumber.text, shown.setReward.text }).ToArray();
		};

		// Set 0: drive past 500 m, three near misses in one run, 100 coins in all.
		StageScene stage = Race();
		// Moving the car 5100 units forward completes only the distance mission; after this run
		// the panel shows just the first check.
		stage.Car.transform.position += Vector3.forward * 5100;
		stage.Info.GiveCoins(30);
		Host.RunFrames(10);
		// The running coin count for the total-coins mission is already stored under this
		// PlayerPrefs key during the run, before EndRun.
		Assert.Equal(30, PlayerPrefs.GetInt("Missions_Total_Coins"));
		stage.EndRun();
		Assert.Equal(new[] { "Drive 500 m in one run", "Make 3 near misses in one run", "Collect 100 coins in total", "checked", "-", "-", "1", "10" }, showMissions());
		// While set 0 is unfinished, the alert's child mark stays hidden.
		Assert.False(alert.transform.GetChild(0).gameObject.activeSelf);

		stage = Race();
		for (int i = 0; i < 3; i++) stage.Info.AddNearMissScore(20);
		stage.Info.GiveCoins(40);
		Host.RunFrames(2);
		// The set is reported finished during the run, before EndRun is called.
		Assert.True(GlobalData.Instance.mm.IsMissionSetFinished);
		stage.EndRun();
		// Gems are read after EndRun, so the +10 checked below is paid when the missions menu
		// opens, not by the run itself.
		int gems = GlobalData.Instance.Diamonds;
		Assert.Equal(new[] { "Do 2 jumps in one run", "Drift for 500 points in one run", "Survive 60 seconds", "-", "-", "-", "2", "15" }, showMissions());
		Assert.True(alert.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(gems + 10, GlobalData.Instance.Diamonds);
		// Opening the menu a second time must not pay the set reward again.
		showMissions();
		Assert.Equal(gems + 10, GlobalData.Instance.Diamonds);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Writes one active COLLECT mission for today with a goal of 5 coins and a 20-gem reward;
	/// DailyMissions finds it when 0_Loading loads.
	/// </summary>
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
		// The query result is read only after the host has run one frame, which lets the query
		// complete.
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
			// The reward button sends CollectReward to the GUI object, so Press follows the same
			// path as a tap.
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
		// A JUMPS report of 4 does not count toward today's COLLECT mission; the reached goal
		// stays at the 3 coins given.
		daily.PlayerDailyMissionProcess(DailyMissionTypes.JUMPS, 4);
		Assert.Equal(3, daily.CurrentReachedGoal());
		stage.GiveCoins(1);
		Assert.Equal(4, daily.CurrentReachedGoal());
		stage.GiveCoins(1);
		// The fifth coin meets the goal of 5; the finished flag and the row's missionSuccess
		// arrive asynchronously, so the test waits for them.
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

		// A reward left from an earlier day's mission is shown and paid as that mission gives it.
		ParseObject earlier = new ParseObject("DailyMissions");
		earlier["missionRewardType"] = (int)DailyMissionReward.GOLD;
		earlier["missionRewardAmount"] = 50;
		earlier.SaveAsync();
		ParseObject row = new ParseObject("PlayerMissions");
		row["deviceId"] = SystemInfo.deviceUniqueIdentifier;
		row["missionId"] = earlier.ObjectId;
		// A player row that is started and successful but not collected stands for an unpaid
		// reward from that earlier mission.
		row["missionStarted"] = row["missionSuccess"] = true;
		row["rewardCollected"] = false;
		row.SaveAsync();
		Application.LoadLevel("0_Loading");
		Assert.True(Host.RunUntil(() => daily.RewardReady, 5));
		Assert.Equal("50", gui.rewardAmount.text);
		int coins = GlobalData.Instance.Coins;
		gui.rewardButton.Press();
		Assert.True(Host.RunUntil(() => GlobalData.Instance.Coins == coins + 50, 5));
		// Gems stay unchanged, because this earlier reward pays coins only.
		Assert.Equal(gems + 20, GlobalData.Instance.Diamonds);
		Assert.Empty(Host.Errors);
	}
}
