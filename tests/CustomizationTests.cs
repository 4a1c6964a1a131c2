/*
 * Drives the menu scene's paint and plate customization through its buttons, then checks prices,
 * purchases, saved choices and the colour slider. Each test builds the scene and runs frames so
 * the scripts start. It then presses buttons or calls menu methods and reads back GlobalData,
 * PlayerPrefs, materials and text meshes. MenuScene.Restart between phases simulates a relaunch,
 * so the assertions after it check only what the saved prefs kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizationTests : GameTest
{
	/// <summary>
	/// First throws if no spawned button has that id, so callers run a frame before using it.
	/// </summary>
	static PaintButton PaintButton(MenuScene s, int id)
	{
		return s.Paints.colorPanelRoot.GetComponentsInChildren<PaintButton>().First(b => b.id == id);
	}
	static void Try(MenuScene s, int paint) { PaintButton(s, paint).GetComponent<tk2dButton>().Press(); }
	static string[] Labels(MenuScene s) { return s.PlateParts.Select(p => p.GetComponent<tk2dTextMesh>().text).ToArray(); }

	[Fact]
	public void APaintIsTriedDiscardedBoughtAndKeptAfterARestartAndTooFewGemsPutTheOldPaintBack()
	{
		MenuScene s = MenuScene.Build();
		Customization p = s.Paints;
		CarInformation car = s.Cars[0];
		Host.RunFrames(1);
		// Child 0 is the Lock. Free paint 3 hides it, while paint 4, the only priced paint (100
		// coins or 10 gems), shows it.
		Assert.False(PaintButton(s, 3).transform.GetChild(0).gameObject.activeSelf);
		Assert.True(PaintButton(s, 4).transform.GetChild(0).gameObject.activeSelf);
		Try(s, 4);
		// A try recolours the shared paint material at once; paint 4's red is 4 × 0.2 = 0.8.
		Assert.Equal(car.paints[4].diffuseColor, car.paintMaterial.GetColor("_Color"));
		Assert.True(p.buyFrame.gameObject.activeSelf);
		Assert.Equal(new[] { "100", "10" }, new[] { p.coinsPriceText.text, p.diamondPriceText.text });
		p.back.Down();
		Assert.Equal(0, car.currentPaintID);

		Try(s, 4);
		// Nine gems is one short of the 10-gem price, so the not-enough box opens and paint 0
		// stays.
		GlobalData.Instance.Diamonds = 9;
		p.UnlockWithGems();
		Assert.True(s.NotEnough.gameObject.activeSelf);
		Assert.Equal(0, car.currentPaintID);
		Host.RunFrames(1);
		s.NotEnough.Hide();

		Try(s, 4);
		// Paying with coins needs the is-sure Ok; 100 is spent, and the asserted 900 implies 1000
		// at the start.
		p.UnlockWithCoins();
		s.IsSure.Ok();
		Host.RunFrames(1);
		Assert.Equal(900, GlobalData.Instance.Coins);
		Assert.False(p.buyFrame.gameObject.activeSelf);
		Assert.False(PaintButton(s, 4).transform.GetChild(0).gameObject.activeSelf);
		p.back.Down();
		Assert.Equal(4, car.currentPaintID);
		Try(s, 2);
		p.next.Down();
		p.back.Down();
		Assert.Equal(2, PlayerPrefs.GetInt("CarPaintID0"));

		// After the relaunch, paint 2 comes back from prefs with red 0.4.
		MenuScene.Restart();
		CarInformation again = MenuScene.Build().Cars[0];
		Host.RunFrames(1);
		Assert.Equal(2, again.currentPaintID);
		Assert.Equal(again.paints[2].diffuseColor, again.paintMaterial.GetColor("_Color"));

		// Five paints make two rows of three, so the panel scrolls to 1; a drag moves it from where it is.
		Transform panel = p.slider.transform;
		// Starting from 0.9, a drag of 6 pixels up ends at 0.95, so the drag adds 0.05 to the
		// current offset.
		panel.localPosition = new Vector3(0, 0.9f, 0);
		p.slider.StartSliding();
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(0, 100) });
		Host.RunFrames(1);
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(0, 106) });
		Host.RunFrames(2);
		Assert.Equal(0.95f, panel.localPosition.y, 3);
	}

	[Fact]
	public void PlatesAreBoughtWithCoinsOrGemsSelectedAndShownInTheStageAndTheCarTextIsKept()
	{
		MenuScene s = MenuScene.Build();
		Host.RunSeconds(0.6f);
		Assert.Equal(new[] { "selected", "50", "4" }, Labels(s));
		// Plates 1 and 2 cost 50 coins and 4 gems, each after an Ok, so the asserted 950 and 26
		// imply a start of 1000 coins and 30 gems.
		s.PlateParts[1].GetComponent<tk2dButton>().Press();
		s.IsSure.Ok();
		s.PlateParts[2].GetComponent<tk2dButton>().Press();
		s.IsSure.Ok();
		Assert.Equal(new[] { 950, 26 }, new[] { GlobalData.Instance.Coins, GlobalData.Instance.Diamonds });
		Assert.Equal(new[] { "select", "select", "selected" }, Labels(s));
		// An owned plate is selected at once, with no confirmation box.
		s.PlateParts[0].GetComponent<tk2dButton>().Press();
		Assert.False(s.IsSure.gameObject.activeSelf);
		Assert.Equal(new[] { "selected", "select", "select" }, Labels(s));
		s.PlateParts[1].GetComponent<tk2dButton>().Press();
		Assert.Equal(new[] { "select", "selected", "select" }, Labels(s));
		Assert.Same(s.Plates.Plates[1], s.Plates.CurrentUsedPlate.GetTexture("_MainTex"));

		s.Keyboard.OpenKeyboard();
		Assert.True(s.CameraRig.GetBool("Camera Text"));
		TouchScreenKeyboard.Opened.text = "HELLO FROM THE MENU TESTS";
		TouchScreenKeyboard.Opened.done = true;
		Host.RunFrames(1);
		Assert.False(s.CameraRig.GetBool("Camera Text"));

		MenuScene.Restart();
		// The 25-character car text is kept to its first 22 characters.
		Assert.Equal("HELLO FROM THE MENU TE", GlobalData.Instance.OnCarText);
		SetPlates stage = new GameObject("Plate").AddComponent<SetPlates>();
		stage.Plates = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		stage.Plate = new Material();
		Host.RunFrames(1);
		Assert.Same(stage.Plates[1], stage.Plate.GetTexture("_MainTex"));
	}
}
