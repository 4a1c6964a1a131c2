/*
 * Covers start-up: the splash, the language choice on a first run, and the Loading scene choosing
 * which level to load. Scene content is supplied through Host.SceneContent, and requested scenes
 * are recorded to check their order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	static Splash NewSplash(Texture first, Texture second)
	{
		Splash splash = new GameObject("Splash").AddComponent<Splash>();
		splash.splashScreens = new[] { first, second };
		splash.waitTime = 3;
		return splash;
	}

	[Fact]
	public void SplashShowsEachTextureThenLoadsLanguageOnAFirstRunWhereEnglishIsChosenAndLoadingAfter()
	{
		Host.SceneContent["Language"] = () =>
		{
			tk2dButton english = new GameObject("English").AddComponent<tk2dButton>();
			english.targetObject = new GameObject("LanguageMenu");
			english.targetObject.AddComponent<LanguageMenu>();
			english.messageName = "English";
		};
		Host.SceneContent["0_Loading"] = () => new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";
		List<string> scenes = new List<string>();
		Host.SceneRequested += scenes.Add;
		Texture first = new Texture2D(1, 1), second = new Texture2D(1, 1);
		Splash splash = NewSplash(first, second);
		// With waitTime 3, the first texture shows at 1 s and the second at 4 s, while level 0
		// stays loaded.
		Host.RunSeconds(1);
		Assert.Same(first, splash.loadTexture);
		Host.RunSeconds(3);
		Assert.Same(second, splash.loadTexture);
		Assert.Equal(0, Application.loadedLevel);
		Host.RunSeconds(3);
		Assert.Equal("Language", Application.loadedLevelName);
		// By 7 s the splash has loaded "Language" and been destroyed, so its Unity bool check is
		// false.
		Assert.False(splash);
		GameObject.Find("English").GetComponent<tk2dButton>().Press();
		Host.RunFrames(3);

		// Points prefs at the saved file, so the second splash finds the chosen language and goes
		// straight to 0_Loading, which then loads 1_Menu.
		PlayerPrefs.FilePath = PrefsFile;
		NewSplash(first, second);
		Host.RunSeconds(7);
		Host.SceneRequested -= scenes.Add;
		Assert.Equal(new[] { "Language", "0_Loading", "1_Menu", "0_Loading", "1_Menu" }, scenes);
		GameObject title = new GameObject("Title");
		title.SetActive(false);
		title.AddComponent<tk2dTextMesh>().text = "Play";
		title.AddComponent<ArabicDisplay>().ArabicString = "\u0627\u0644\u0639\u0628";
		title.SetActive(true);
		// With English chosen, waking ArabicDisplay leaves the text as "Play".
		Assert.Equal("Play", title.GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void LoadingLoadsTheAskedLevelOrItsMainLevel()
	{
		LoadDetails.levelToLoad = "Level2";
		new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";
		Host.RunFrames(2);
		Assert.Equal("Level2", Application.loadedLevelName);
		// The level asked for is loaded and then cleared. The next Loading then falls back to its
		// mainLevel.
		Assert.Equal(string.Empty, LoadDetails.levelToLoad);

		new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";
		Host.RunFrames(2);
		Assert.Equal("1_Menu", Application.loadedLevelName);
	}
}
