/*
 * Drives menu scenes through the frame host to check the promo box, the banners and the login
 * popup, and how the promo box behaves after the menu is loaded again. The second test builds bare
 * objects to check when Arabic text is joined by ArabicFixer and when English text and plain
 * spacing are kept. MenuScene.Build takes a callback that adds extra objects while the scene is
 * built. Host moves time and loads scenes, so each assertion sits after the frames or seconds its
 * behaviour needs.
 */
using ArabicSupport;
using UnityEngine;
using Xunit;

public class BannerTests : GameTest
{
	[Fact]
	public void ThePromoShowsOncePerSessionBannersLeadToTheirMenusAndTheFacebookPopupLogsIn()
	{
		// The saved session count is set before the scene exists. With it, the first
		// ShowPromoBanner call is expected to show the promo box, and the same call after
		// reloading 1_Menu is expected to leave it hidden.
		PlayerPrefs.SetInt("TotalGameSessions", 3);
		PromoBanner promo = null;
		GenericBanner banner = null;
		FacebookPopup fb = null;
		MenuScene s = MenuScene.Build(x =>
		{
			promo = x.Manager.promoBannerMsgBox.AddComponent<PromoBanner>();
			banner = x.Obj<GenericBanner>("Banner");
			banner.bannerType = GenericBanner.BannerType.RateUs;
			fb = x.Obj<FacebookPopup>("FacebookPopup");
			fb.fbpopup = x.Obj("Popup", fb).transform;
			// The popup starts at y 1000. It is expected at (0, 0, -20) once a little over 2.1
			// seconds have run (0.4 + 0.4 + 1.3), and back at y 1000 after the login button is
			// pressed.
			fb.fbpopup.localPosition = new Vector3(0, 1000, -20);
			tk2dButton login = x.Obj<tk2dButton>("Login", fb.fbpopup);
			// Press on this button sends messageName to targetObject, which is how the press near
			// the end reaches the popup's login method.
			login.targetObject = fb.gameObject;
			login.messageName = "LoginToFacebook";
			fb.facebookManager = x.Obj<FacebookManager>("_Facebook");
		});
		Host.RunFrames(1);
		s.Manager.ShowPromoBanner();
		Assert.True(promo.gameObject.activeSelf);
		promo.GoToStore();
		// The store move is timed rather than immediate: only after about 0.4 seconds is the promo
		// box expected hidden and menu 5 slid to the origin.
		Host.RunSeconds(0.4f);
		Assert.False(promo.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, s.Menus[5].transform.localPosition);

		banner.GoToStore();
		// A RateUs banner is expected to select store tab 3 and hide itself at once, with no wait.
		// It is then shown again as MissinDone, whose press leads to menu 2 after 0.4 seconds.
		Assert.Equal(3, s.StoreTab);
		Assert.False(banner.gameObject.activeSelf);
		banner.bannerType = GenericBanner.BannerType.MissinDone;
		banner.gameObject.SetActive(true);
		banner.GoToStore();
		Host.RunSeconds(0.4f);
		Assert.Equal(Vector3.zero, s.Menus[2].transform.localPosition);

		Host.RunSeconds(1.3f);
		Assert.Equal(new Vector3(0, 0, -20), fb.fbpopup.localPosition);
		fb.fbpopup.GetComponentInChildren<tk2dButton>().Press();
		Assert.Equal(1000, fb.fbpopup.localPosition.y);
		Assert.True(FB.IsLoggedIn);

		MenuScene again = null;
		// The registered builder sets again only when 1_Menu is actually built, so two frames are
		// run before again is used.
		Host.SceneContent["1_Menu"] = () => again = MenuScene.Build();
		Application.LoadLevel("1_Menu");
		Host.RunFrames(2);
		again.Manager.ShowPromoBanner();
		Assert.False(again.Manager.promoBannerMsgBox.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArabicTextIsShownJoinedOnArabicAndLeftAloneOnEnglish()
	{
		// joined is the expected display form of ar, and the later checks compare against it
		// rather than a fixed string.
		string ar = "\u0633\u0644\u0627\u0645", joined = ArabicFixer.Fix(ar);
		AdsPopupMsgs ads = new GameObject("AdPopup").AddComponent<AdsPopupMsgs>();
		ads.message = new GameObject("Text").AddComponent<tk2dTextMesh>();
		ads.messageTxt = new[] { "Thanks", ar };
		ads.ShowMessage(1);
		// No Language key is saved yet, so the message is expected joined. The English case is
		// checked further on with index 0, which gives the first entry unchanged.
		ads.ShowMessage(2);
		Assert.Equal(joined, ads.message.text);
		ads.Hide();
		Assert.Equal(1000, ads.transform.localPosition.x);

		FacebookMessage.messageToSet = ar;
		GameObject box = new GameObject("FacebookMessage");
		box.SetActive(false);
		// The box is activated only after textToSet is assigned, with the static messageToSet
		// already set, and the text is then expected joined.
		box.AddComponent<FacebookMessage>().textToSet = box.AddComponent<tk2dTextMesh>();
		box.SetActive(true);
		Assert.Equal(joined, box.GetComponent<tk2dTextMesh>().text);

		// Builds an inactive text with the given tag, preset to Hello, and adds ArabicDisplay
		// before activating it, so the component sees the tag, text and ArabicString together when
		// the object turns on.
		System.Func<string, tk2dTextMesh> label = tag =>
		{
			GameObject go = new GameObject("Label");
			go.SetActive(false);
			go.tag = tag;
			tk2dTextMesh t = go.AddComponent<tk2dTextMesh>();
			t.text = "Hello";
			go.AddComponent<ArabicDisplay>().ArabicString = ar;
			go.SetActive(true);
			return t;
		};
		tk2dTextMesh arabic = label("Untagged");
		// On the default language an untagged label is expected joined with spacing -0.02.
		Assert.Equal(new object[] { joined, -0.02f }, new object[] { arabic.text, arabic.Spacing });
		PlayerPrefs.SetString("Language", "English");
		ads.ShowMessage(0);
		Assert.Equal("Thanks", ads.message.text);
		tk2dTextMesh english = label("Untagged");
		english.GetComponent<ArabicDisplay>().ShowText(ar);
		Assert.Equal(new object[] { "Hello", 0f }, new object[] { english.text, english.Spacing });
		// Even on English, a label tagged language is still expected joined, while the untagged
		// one above keeps Hello and spacing 0 after ShowText.
		Assert.Equal(joined, label("language").text);
	}
}
