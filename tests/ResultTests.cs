/*
 * Checks the end-of-run result screen. Results wires a ResultMenu onto the stage's result object,
 * filling each public tk2dTextMesh field by reflection with a child named after that field; the
 * mission tests reuse it. The first test sets up a level 1 player near level 2, crashes the car
 * and calls GameResult. It then checks the score breakdown, the coin payout, the level-up gems,
 * the top score, the double-coins video and the path home through 0_Loading to 1_Menu. The second
 * test checks that a run at the last level pays coins with no level up.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>The result screen on the stage's ResultMenu object, as the scene sets it up: its text
	/// fields, rows that slide in, the level-up popup, and the "_Facebook" object it looks up.</summary>
	internal static ResultMenu Results(StageScene s)
	{
		GameObject menu = s.ResultMenu;
		s.Root("_Facebook").AddComponent<FacebookManager>();
		menu.AddComponent<AudioSource>();
		ResultMenu r = menu.AddComponent<ResultMenu>();
		// Reflection picks up each public tk2dTextMesh field, so a new text field gets its child
		// object without changes here.
		foreach (FieldInfo f in typeof(ResultMenu).GetFields())
			if (f.FieldType == typeof(tk2dTextMesh)) f.SetValue(r, StageScene.Part<tk2dTextMesh>(f.Name, menu));
		r.levelBar = StageScene.Part<tk2dSprite>("LevelBar", menu);
		r.glowSprite = StageScene.Part<tk2dSprite>("Glow", menu);
		r.newTopScore = StageScene.Child("NewTopScore", menu);
		r.doubleCoins = StageScene.Child("DoubleCoins", menu).transform;
		r.infoHolders = new[] { new InfoHolderObject(), new InfoHolderObject() };
		// Each of the five slide-in rows gets a Row child as the transform it moves.
		foreach (InfoHolderObject row in new[] { r.infoHolders[0], r.infoHolders[1], r.replaybuttonHolder, r.topScoreHolder, r.doubleCoinsHolder })
			row.objectTransform = StageScene.Child("Row", menu).transform;
		r.resultAudioSource = menu.audio;
		r.resultSounds = new[] { new AudioClip() };
		LevelUpRewardDisplay popup = r.levelUpPopup = StageScene.Part<LevelUpRewardDisplay>("LevelUp", menu);
		popup.levelNo = StageScene.Part<tk2dTextMesh>("LevelNo", menu);
		popup.levelPercentage = StageScene.Part<tk2dTextMesh>("LevelPercentage", menu);
		popup.diamondsReward = StageScene.Part<tk2dTextMesh>("Reward", menu);
		r.keysManager = s.Keys;
		return r;
	}

	[Fact]
	public void TheResultPaysScoreCoinsAndTheLevelUpRewardKeepsTheTopScoreDoublesCoinsByVideoAndGoesHome()
	{
		GlobalData g = GlobalData.Instance;
		g.Level = 1;
		g.TotalScore = 2400;
		// Level 1 with a total score of 2400 and a bar at 0.96 is set so that this run's score
		// tips the player to level 2.
		g.LevelBarLenght = 0.96f;
		g.TopScore = 100;
		ResultMenu results = null;
		FyberInGameAdsControl ads = null;
		StageScene stage = StageScene.Load(more: s =>
		{
			results = Results(s);
			ads = s.AddSaveMeAds();
		});
		GameInfo info = stage.Info;
		stage.Go();
		info.AddNearMissScore(300);
		Host.RunSeconds(1);
		stage.Damage.CrashCar();
		Host.RunSeconds(3.4f);
		// Distance and run coins are read 3.4 s after the crash, before GameResult pays anything.
		int coins = g.Coins, gems = g.Diamonds, distance = info.TotalDistance, runCoins = info.TotalCoins;
		Assert.True(distance > 0);
		info.GameResult();

		// Bonus is 1% of distance plus stunt score, and coins paid are the run's coins plus 8% of
		// the total, rounded. For a distance of 1000: bonus = 1300 / 100 = 13, total = 1313, paid
		// = runCoins + round(105.04) = runCoins + 105.
		int bonus = (distance + 300) / 100, total = distance + 300 + bonus, paid = runCoins + Mathf.RoundToInt(total * 0.08f);
		Assert.Equal(new[] { distance.ToString(), "300", bonus.ToString(), total.ToString(), paid.ToString(), "2" },
			new[] { results.distance.text, results.stunt.text, results.bonus.text, results.totalScore.text, results.coins.text, results.level.text });
		Assert.Equal(new Vector3(0, 0, -10), stage.ResultMenu.transform.localPosition);
		Assert.Equal(coins + paid, g.Coins);
		// Five gems are paid at once with the result.
		Assert.Equal(gems + 5, g.Diamonds);
		// Levelling up resets TotalScore to 0, and TopScore becomes this run's total because the
		// old 100 was lower.
		Assert.Equal(new[] { 2, 0, total }, new[] { g.Level, g.TotalScore, g.TopScore });
		Assert.True(results.newTopScore.activeSelf);
		Assert.Equal(total.ToString(), results.topScore.text);

		Host.RunSeconds(2);
		Assert.Equal(new Vector3(0, 0, -15), results.levelUpPopup.transform.localPosition);
		Assert.Equal(new[] { "2", "3" }, new[] { results.levelUpPopup.levelNo.text, results.levelUpPopup.diamondsReward.text });
		// The popup shows level 2 and a 3-gem reward, which has been paid by now, bringing gems to
		// 8 over the starting count.
		Assert.Equal(gems + 8, g.Diamonds);
		// After the level up the level bar restarts almost empty, at 0.001.
		Assert.Equal(0.001f, g.LevelBarLenght, 3);

		ads.DoubleCoinsVideo();
		Host.RunFrames(3);
		// The video pays the run's coins a second time and moves the doubleCoins row off to y =
		// 2000.
		Assert.Equal(coins + 2 * paid, g.Coins);
		Assert.Equal((2 * paid).ToString(), results.coins.text);
		Assert.Equal(2000, results.doubleCoins.localPosition.y);

		string asked = null;
		System.Action<string> ask = name => asked = name;
		// SceneRequested records the scene name that GoToStore asks for, without loading it.
		Host.SceneRequested += ask;
		results.GoToStore();
		Host.SceneRequested -= ask;
		Assert.Equal("0_Loading", asked);
		Assert.Equal(new object[] { 5, "1_Menu" }, new object[] { g.goToMenu, LoadDetails.levelToLoad });
		// levelToLoad is cleared so the Home check below sees only the value Home sets, not the
		// one GoToStore left.
		LoadDetails.levelToLoad = "";
		Host.SceneContent["0_Loading"] = () => new GameObject("Loading").AddComponent<Loading>();
		LevelingBar bar = null;
		Host.SceneContent["1_Menu"] = () =>
		{
			bar = new GameObject("LevelBar").AddComponent<LevelingBar>();
			bar.frontLevelBar = bar.gameObject.AddComponent<tk2dSprite>();
			bar.backLevelBar = StageScene.Part<tk2dSprite>("Back", bar.gameObject);
			bar.levelText = StageScene.Part<tk2dTextMesh>("Level", bar.gameObject);
		};
		info.Home();
		Host.RunFrames(4);
		Assert.Equal("1_Menu", Application.loadedLevelName);
		Assert.Equal("2", bar.levelText.text);
		// The menu's level bar reads the level and bar length saved by the result: level 2, x
		// scale 0.001.
		Assert.Equal(new Vector3(0.001f, 1, 1), bar.backLevelBar.scale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AResultAtTheLastLevelPaysItsCoinsWithNoLevelUp()
	{
		GlobalData g = GlobalData.Instance;
		// Setting Level to the number of entries in the level data puts the player on the last
		// level.
		int last = g.Level = Utils.GetLevelData().levels.Length;
		ResultMenu results = null;
		StageScene stage = StageScene.Load(more: s => { results = Results(s); s.AddSaveMeAds(); });
		stage.Go();
		Host.RunSeconds(1);
		int coins = g.Coins;
		stage.EndRun();
		Assert.True(int.Parse(results.coins.text) > 0);
		// The parsed coins text must equal the wallet's change.
		Assert.Equal(coins + int.Parse(results.coins.text), g.Coins);
		Assert.Equal(last, g.Level);
		Assert.Empty(Host.Errors);
	}
}
