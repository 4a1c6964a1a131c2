/*
 * Checks the level-select menu and popup in the menu scene: which stages show locked, paging
 * through stages, the key price of starting one, the not-enough-keys route to the store, and what
 * a start hands to the loading scene. The Build callback adds the menu and popup with three
 * stages, needing levels 0, 0 and 5, before anything wakes.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
	[Fact]
	public void LockedStagesAreMarkedAStageCostsAKeyKeepsTheCarsBonusesAndLoadsAndNoKeysOpenTheKeysStore()
	{
		LevelSelectMenu menu = null;
		LevelSelectPopup popup = null;
		MenuScene s = MenuScene.Build(x =>
		{
			// These are car 0's jump and drift bonuses, copied to GlobalData when a stage starts.
			x.Cars[0].jumpBonus = 7;
			x.Cars[0].driftScorePerSecond = 9;
			x.Obj<DeleteThisScript>("_DELETE_DATA");
			menu = x.Menus[1].gameObject.AddComponent<LevelSelectMenu>();
			popup = x.Obj<LevelSelectPopup>("LevelSelectionMenu");
			popup.Left = x.Obj("Left");
			popup.Right = x.Obj("Right");
			popup.LevelNeededtolock = new[] { 0, 0, 5 };
			popup.Levels = new GameObject[3];
			menu.Stages = new Stage[3];
			menu.dots = new tk2dSprite[3];
			for (int i = 0; i < 3; i++)
			{
				string n = "Level" + (i + 1);
				menu.Stages[i] = new Stage { levelName = "Stage " + i, levelSpriteName = "thumb" + i, levelNeeded = popup.LevelNeededtolock[i] };
				menu.dots[i] = x.Obj<tk2dSprite>("Dot" + i, menu);
				popup.Levels[i] = x.Obj<tk2dSprite>(n, popup).gameObject;
				tk2dButton b = x.Obj<LevelSelectButton>(n + "_btn", popup).gameObject.AddComponent<tk2dButton>();
				b.targetObject = b.gameObject;
				b.messageName = "LevelChooser";
				x.Obj(n + "_locked", popup);
			}
			menu.thumbnail = x.Obj<tk2dSprite>("Thumbnail", menu);
			menu.lockSprite = x.Obj("Lock", menu);
			menu.nextButton = x.Obj("Play", menu);
			menu.levelLocked = x.Obj<tk2dTextMesh>("Text", x.Obj("LevelLocked", menu).transform);
			menu.txt_levelname = x.Obj<tk2dTextMesh>("Name", menu);
		});
		Host.RunFrames(1);
		Assert.Equal("Stage 0", menu.txt_levelname.text);
		// Stage 3 needs level 5, so its thumbnail is dimmed to alpha 0.4, its button is gone and
		// its lock stays; stage 2's lock is removed.
		Assert.Equal(0.4f, popup.Levels[2].GetComponent<tk2dSprite>().color.a);
		Assert.Null(GameObject.Find("Level3_btn"));
		Assert.Null(GameObject.Find("Level2_locked"));
		Assert.NotNull(GameObject.Find("Level3_locked"));

		// Three NextLevel calls from stage 0 stop at stage 2, the last, rather than wrapping. The
		// current dot gets part 23 and the others part 24.
		menu.NextLevel();
		menu.NextLevel();
		menu.NextLevel();
		Assert.Equal(new[] { "Stage 2", "Level 5 Needed To Unlock This Stage" }, new[] { menu.txt_levelname.text, menu.levelLocked.text });
		Assert.Equal(new[] { "thumb2", "part 24", "part 23" }, new[] { menu.thumbnail.spriteName, menu.dots[1].spriteName, menu.dots[2].spriteName });
		Assert.True(menu.lockSprite.activeSelf && menu.levelLocked.transform.parent.gameObject.activeSelf);
		Assert.False(menu.nextButton.activeSelf);
		menu.PrevLevel();
		Assert.False(menu.lockSprite.activeSelf || menu.levelLocked.transform.parent.gameObject.activeSelf);
		Assert.True(menu.nextButton.activeSelf);

		tk2dButton play = GameObject.Find("Level2_btn").GetComponent<tk2dButton>();
		popup.OpenPopup();
		// With no keys, Play moves the popup off to y 999 and opens the not-enough box with its
		// key icon and keys text.
		GlobalData.Instance.Keys = 0;
		play.Press();
		Assert.Equal(999, popup.transform.localPosition.y);
		Assert.True(popup.Left.activeSelf && s.NotEnough.gameObject.activeSelf && s.NotEnough.key.activeSelf);
		Assert.Equal(VirtualCurrency.keys, MsgBoxNotEnough.vr);
		Assert.Equal("You don't have enough Keys", s.NotEnough.textToModify.text);
		Host.RunFrames(1);
		// Go-to-store puts the store menu at the origin on tab 2, keys, and hides the box.
		s.NotEnough.GoToStore();
		Host.RunSeconds(0.4f);
		Assert.Equal(Vector3.zero, s.Menus[5].transform.localPosition);
		Assert.Equal(2, s.StoreTab);
		Assert.False(s.NotEnough.gameObject.activeSelf);

		GlobalData g = GlobalData.Instance;
		g.Keys = 3;
		// With keys, Play spends one and sets Level2 to load. Distance 5 and spin 125 come from
		// car 0's setup in MenuScene, and jump 7 and drift 9 from the callback above.
		play.Press();
		Assert.Equal(2, g.Keys);
		Assert.Equal("Level2", LoadDetails.levelToLoad);
		Assert.Equal(new[] { 5, 125, 7, 9 }, new[] { g.playerDistanceBonus, g.playerSpinBonus, g.playerJumpBonus, g.playerDriftPerSecondScore });
		Assert.Contains(AnalyticsLog.FlurryEvents, e => e.Key == "val_MatchStart" && e.Value["StagePlayed"] == "Level2");
		// The loading scene comes a frame later, with the session count at 1.
		Host.RunFrames(1);
		Assert.Equal("0_Loading", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGameSessions"));
		Assert.Empty(Host.Errors);
	}
}
