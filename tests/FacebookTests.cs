/*
 * Checks the Facebook and Parse hooks: the login button's reward and labels, sharing and invites,
 * per-install Parse passwords, score submission, and the menu leaderboard and in-race top-friend
 * view. BuildStartScreen registers a 1_Menu content hook that makes a FacebookManager and a LogIn
 * button. It then loads that scene and runs 1.1 s, and the two static fields hand those objects to
 * the tests. FB's test state records logins, feed posts, app requests and scores for the
 * assertions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	static FacebookManager facebook;
	static tk2dButton loginButton;

	static void BuildStartScreen()
	{
		PlayerPrefs.SetString("Language", "English");
		Host.SceneContent["1_Menu"] = () =>
		{
			facebook = new GameObject("_Facebook").AddComponent<FacebookManager>();
			loginButton = new GameObject("fb_login_button").AddComponent<tk2dButton>();
			loginButton.messageName = "LogIn";
			// The label child is where the manager writes Get 50 Gems, Logout or Login.
			new GameObject("Label", typeof(tk2dTextMesh)).transform.parent = loginButton.transform;
		};
		Application.LoadLevel("1_Menu");
		Host.RunSeconds(1.1f);
	}

	static string ButtonText() { return loginButton.GetComponentInChildren<tk2dTextMesh>().text; }

	[Fact]
	public void LoginPaysFiftyGemsOnceAndTheButtonFollowsTheState()
	{
		BuildStartScreen();
		Assert.True(FB.IsInitialized);
		Assert.Equal("Get 50 Gems", ButtonText());
		int gems = GlobalData.Instance.Diamonds;

		// The first login pays 50 gems; a later login after logging out pays nothing more.
		loginButton.Press();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(gems + 50, GlobalData.Instance.Diamonds);
		Assert.Equal("Logout", ButtonText());

		loginButton.Press();
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("Login", ButtonText());

		loginButton.Press();
		Assert.Equal(gems + 50, GlobalData.Instance.Diamonds);
		Assert.Equal("Logout", ButtonText());

		// Each call records exactly one entry: one feed post and one app request.
		facebook.ShareScore();
		facebook.InviteFriends();
		Assert.Single(FB.FeedsPosted);
		Assert.Single(FB.AppRequestsSent);
	}

	[Fact]
	public void EachInstallSignsUpWithItsOwnPasswordAndKeepsIt()
	{
		ParseManager.gi = MenuScene.Build().Info;
		// A second sign-up reuses the saved password; a new one is made only after the prefs are
		// wiped.
		ParseManager.UserSignUp("Player");
		string password = PlayerPrefs.GetString("ParsePassword");
		ParseManager.UserSignUp("Player");
		Assert.Equal(password, PlayerPrefs.GetString("ParsePassword"));
		PlayerPrefs.DeleteAll();
		ParseManager.UserSignUp("Player");
		Assert.NotEqual(password, PlayerPrefs.GetString("ParsePassword"));
	}

	[Fact]
	public void AHigherScoreIsPostedAndTheLeaderboardDrawsTheBestFirst()
	{
		BuildStartScreen();
		// The 500 sent before login is not posted, and after login the lower 200 does not replace
		// 300, so the player's row shows 300.
		facebook.SubmitScore(500);
		loginButton.Press();
		facebook.SubmitScore(300);
		facebook.SubmitScore(200);
		FB.SetScoreForTest("7", "Friend", 900);

		GameObject row = new GameObject("Row");
		LeaderboardObject rowParts = row.AddComponent<LeaderboardObject>();
		rowParts.rankText = new GameObject("Rank").AddComponent<tk2dTextMesh>();
		rowParts.nameText = new GameObject("Name").AddComponent<tk2dTextMesh>();
		rowParts.scoreText = new GameObject("Score").AddComponent<tk2dTextMesh>();
		foreach (tk2dTextMesh text in new[] { rowParts.rankText, rowParts.nameText, rowParts.scoreText })
			text.transform.parent = row.transform;
		rowParts.profilePic = new GameObject("Picture", typeof(Renderer));
		rowParts.profilePic.transform.parent = row.transform;
		Resources.Register("LeaderboardRow", row);

		GameObject leaderboard = new GameObject("Leaderboard");
		// The leaderboard stays inactive while its fields are set, so its scripts see them when it
		// wakes.
		leaderboard.SetActive(false);
		LeaderboardMenu menu = leaderboard.AddComponent<LeaderboardMenu>();
		menu.fbManager = facebook;
		menu.root = new GameObject("Rows").transform;
		menu.leaderobject = row;
		menu.leaderboardMenuButton = new GameObject("LeaderboardButton").AddComponent<tk2dButton>();
		leaderboard.SetActive(true);
		menu.leaderboardMenuButton.Press();
		Host.RunSeconds(1.1f);

		// There are just two rows, best first: the friend's 900, then the player.
		Assert.Equal(2, menu.root.childCount);
		LeaderboardObject first = menu.root.GetChild(0).GetComponent<LeaderboardObject>(), second = menu.root.GetChild(1).GetComponent<LeaderboardObject>();
		Assert.Equal(new[] { "1", "Friend", "900" }, new[] { first.rankText.text, first.nameText.text, first.scoreText.text });
		Assert.Equal(new[] { "2", FB.FakeUserName, "300" }, new[] { second.rankText.text, second.nameText.text, second.scoreText.text });
		Assert.NotNull(first.profilePic.renderer.material.GetTexture("_MainTex"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ARaceWithNoFriendsScoresShowsThePlayerOnTop()
	{
		// With the player logged in before the stage loads and no friend scores, the top-friend
		// view shows the player's own picture and distance score.
		FB.Login("", null);
		TopFriendViewer viewer = null;
		StageScene stage = StageScene.Load(more: s =>
		{
			s.Root("_Facebook").AddComponent<FacebookManager>();
			viewer = StageScene.Part<TopFriendViewer>("TopFriend", s.Hud);
			viewer.profilePic = StageScene.Child("Picture", StageScene.Child("Frame", viewer.gameObject));
			viewer.profilePic.AddComponent<Renderer>();
			viewer.scoreDifferance = viewer.gameObject.AddComponent<tk2dTextMesh>();
			viewer.gameInfo = s.Info;
		});
		stage.Go();
		Assert.NotNull(viewer.profilePic.renderer.material.GetTexture("_MainTex"));
		Assert.Equal(stage.Info.distanceScore.ToString(), viewer.scoreDifferance.text);
		Assert.Empty(Host.Errors);
	}
}
