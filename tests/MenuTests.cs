/*
 * Drives the main menu scene through the test host: opening one submenu while another is still
 * moving, reading the wallet and settings back through a simulated restart, and the settings
 * panel's music, sound, language, privacy and data-wipe actions. Each test builds the scene with
 * MenuScene.Build, then advances time with Host.RunFrames or Host.RunSeconds so slides and fades
 * can finish before transforms, active flags and GlobalData are checked. MenuScene.Restart sits
 * between writing values and asserting on them, so the later assertions read what was loaded back
 * rather than what was just set.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void AMenuButtonFadesToItsMenuSetsTheLowerBarAndBackReturns()
	{
		MenuScene s = MenuScene.Build();
		MainMenuManager m = s.Manager;
		Host.RunFrames(1);
		// Button 4 is pressed and then button 3 only 0.1 s later, while the first slide is still
		// running; the assertions expect menu 4 at the origin and menu 3 still at its
		// hideLocation.
		s.Buttons[4].ShowThisMenu();
		Host.RunSeconds(0.1f);
		s.Buttons[3].ShowThisMenu();
		Host.RunSeconds(0.3f);
		Assert.Equal(s.Menus[0].hideLocation, s.Menus[0].transform.localPosition);
		Assert.Equal(Vector3.zero, s.Menus[4].transform.localPosition);
		Assert.Equal(s.Menus[3].hideLocation, s.Menus[3].transform.localPosition);
		Assert.True(m.backButton.activeSelf && m.nextButton.activeSelf && m.lowerBar.activeSelf && m.shadeButton.renderer.enabled);
		Assert.False(m.moreGamesButton.activeSelf || m.backGround.gameObject.activeSelf);
		Assert.Contains("Customization", AnalyticsLog.Screens);
		// The plates flag is still off 0.4 s after the second press and on after another 0.4 s, so
		// the plates appear only after a delay behind the menu slide.
		Assert.False(s.PlatesToggle.PlatesShown);
		Host.RunSeconds(0.4f);
		Assert.True(s.PlatesToggle.PlatesShown);

		// Going back from menu 4 must bring root menu 0 to the origin and undo every lower-bar
		// change made on the way in.
		s.Menus[4].ReturnBackMenu();
		Host.RunSeconds(0.7f);
		Assert.Equal(Vector3.zero, s.Menus[0].transform.localPosition);
		Assert.Equal(s.Menus[4].hideLocation, s.Menus[4].transform.localPosition);
		Assert.True(m.moreGamesButton.activeSelf && m.backGround.gameObject.activeSelf);
		Assert.False(m.backButton.activeSelf || m.shadeButton.renderer.enabled);
		Assert.False(s.PlatesToggle.PlatesShown);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheWalletAndSettingsAreShownAndReadBackAfterARestart()
	{
		MenuScene s = MenuScene.Build();
		GlobalData g = GlobalData.Instance;
		// Each field gets a distinct nonzero value, so a swapped or unsaved field shows up after
		// the restart.
		g.Coins = 1234;
		g.Diamonds = 56;
		g.Level = 7;
		g.TopScore = 8900;
		g.IsMusicOn = false;
		g.IsSoundOn = false;
		g.CurrentPlateId = 2;
		g.Keys = 4;
		Host.RunFrames(1);
		Assert.Equal("1234", s.Manager.coinsYouHave.text);
		Assert.Equal("56", s.Manager.diamondsYouHave.text);

		MenuScene.Restart();
		// The instance is read again after Restart so the checks look at what was loaded, not at
		// the reference written above.
		g = GlobalData.Instance;
		Assert.Equal(new[] { 1234, 56, 7, 8900, 2 }, new[] { g.Coins, g.Diamonds, g.Level, g.TopScore, g.CurrentPlateId });
		Assert.False(g.IsMusicOn || g.IsSoundOn);
		// Keys is the one value that does not come back as written; the expected value is fixed
		// whatever was set before the restart.
		Assert.Equal(1000000 - 111, g.Keys);
		// LoadDeviceData must leave the restored wallet and level unchanged.
		g.LoadDeviceData();
		Assert.Equal(new[] { 1234, 56, 7 }, new[] { g.Coins, g.Diamonds, g.Level });
		Assert.False(g.IsDoubleCoins);
		// The purchase has to persist, so a second restart is needed before the flag can be
		// checked.
		Assert.True(g.BuyDoubleCoins());
		MenuScene.Restart();
		Assert.True(GlobalData.Instance.IsDoubleCoins);
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundOpenLanguageAndPrivacyAndDeleteLocalData()
	{
		MenuScene s = MenuScene.Build();
		Host.RunFrames(1);
		Assert.Equal("part 69", s.Settings.musicButton.spriteName);
		// Toggling both switches disables the music source and changes each button's sprite name
		// from the one checked above to the other.
		s.Settings.MusicButton();
		s.Settings.SoundButton();
		Assert.False(s.Settings.music.enabled);
		Assert.Equal("part 68", s.Settings.musicButton.spriteName);
		Assert.Equal("part 68", s.Settings.soundButton.spriteName);
		MenuScene.Restart();
		Assert.False(GlobalData.Instance.IsMusicOn || GlobalData.Instance.IsSoundOn);

		s.Settings.PrivacyPolicy();
		Assert.Equal(new[] { "http://publisher.example/privacy-policy/" }, Application.OpenedURLs.ToArray());
		s.Settings.languages();
		Host.RunFrames(1);
		Assert.Equal("Language", Application.loadedLevelName);

		// The component is added while its object is inactive and its flag is set before
		// activation, so its startup code already sees deleteData as true.
		GameObject wipe = new GameObject("DeleteData");
		wipe.SetActive(false);
		wipe.AddComponent<DeleteAlLocallData>().deleteData = true;
		wipe.SetActive(true);
		MenuScene.Restart();
		// After the wipe and a restart, music and sound are back on and the saved language key is
		// gone.
		Assert.True(GlobalData.Instance.IsMusicOn && GlobalData.Instance.IsSoundOn);
		Assert.False(PlayerPrefs.HasKey("Language"));
	}
}
