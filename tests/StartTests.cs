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
	public void SplashShowsEachTextureThenLoadsLanguageOnAFirstRunAndLoadingAfter()
	{
		Texture first = new Texture2D(1, 1), second = new Texture2D(1, 1);
		Splash splash = NewSplash(first, second);
		Host.RunSeconds(1);
		Assert.Same(first, splash.loadTexture);
		Host.RunSeconds(3);
		Assert.Same(second, splash.loadTexture);
		Assert.Equal(0, Application.loadedLevel);
		Host.RunSeconds(3);
		Assert.Equal("Language", Application.loadedLevelName);
		Assert.False(splash);

		PlayerPrefs.FilePath = PrefsFile;
		NewSplash(first, second);
		Host.RunSeconds(7);
		Assert.Equal("0_Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingLoadsTheAskedLevelOrItsMainLevel()
	{
		LoadDetails.levelToLoad = "Level2";
		new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";
		Host.RunFrames(2);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(string.Empty, LoadDetails.levelToLoad);

		new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";
		Host.RunFrames(2);
		Assert.Equal("1_Menu", Application.loadedLevelName);
	}
}
