/*
 * Checks the share and score buttons against the platform bindings, whose static state the
 * constructor clears so nothing carries over between tests. Facebook and Twitter sharing sign in
 * when needed and then post; Game Center signs in on the first frame and reports the stored
 * victory count once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SharingTests : EngineTest
{
	readonly UIMenuDirector menu;

	public SharingTests()
	{
		FacebookBinding.sessionValid = false;
		FacebookBinding.sessionPermissions.Clear();
		FacebookBinding.dialogs.Clear();
		FacebookManager.sessionOpenedEvent = null;
		FacebookManager.loginFailedEvent = null;
		TwitterBinding.loggedIn = false;
		TwitterBinding.tweets.Clear();
		TwitterManager.loginSucceededEvent = null;
		GameCenterBinding.authenticated = false;
		GameCenterBinding.scores.Clear();
		menu = Add<UIMenuDirector>("UIMenuDirector");
	}

	[Fact]
	public void FacebookShareSignsInThenShowsTheDialogAlsoAfterTheButtonIsHiddenAndShown()
	{
		GameObject button = Add<FacebookBtnEvent>("Facebook").gameObject;
		EngineHost.Frame();
		// Hiding and showing the button checks that sharing still works after the button is
		// enabled again.
		button.SetActive(false);
		button.SetActive(true);

		menu.GenFacebookEvent();

		Assert.True(FacebookBinding.isSessionValid());
		Assert.Equal(new object[] { "email" }, FacebookBinding.sessionPermissions);
		KeyValuePair<string, Dictionary<string, string>> dialog = Assert.Single(FacebookBinding.dialogs);
		Assert.Equal("stream.publish", dialog.Key);
		// The share dialog is "stream.publish" with exactly these four parameters, in this order.
		Assert.Equal(new[] { "link", "name", "picture", "caption" }, dialog.Value.Keys);
	}

	[Fact]
	public void FacebookSignedInSharesAtOnceAndAFailedSignInOnlyLogs()
	{
		Add<FacebookBtnEvent>("Facebook");
		EngineHost.Frame();

		// Raises the failure callback directly; it should only log and open no dialog.
		FacebookManager.loginFailedEvent(new Prime31.P31Error("cancelled"));
		Assert.Contains("Facebook login failed: cancelled", EngineHost.log);
		Assert.Empty(FacebookBinding.dialogs);

		FacebookBinding.sessionValid = true;
		menu.GenFacebookEvent();
		// With a valid session the share asks for no permissions and opens the dialog straight
		// away.
		Assert.Empty(FacebookBinding.sessionPermissions);
		Assert.Single(FacebookBinding.dialogs);
	}

	[Fact]
	public void TwitterShareSignsInThenShowsTheComposerHalfASecondLaterAlsoAfterTheButtonIsHiddenAndShown()
	{
		GameObject button = Add<TwitterBtnEvent>("Twitter").gameObject;
		EngineHost.Frame();
		button.SetActive(false);
		button.SetActive(true);
		// One screenshot is expected after the first frame and the hide/show.
		Assert.Equal(new[] { FacebookBtnEvent.screenshotFilename }, EngineHost.screenshots);

		menu.GenTwitterEvent();
		Assert.True(TwitterBinding.isLoggedIn());
		// After sign-in the composer does not open within 0.4 s, but it has opened by 0.6 s.
		EngineHost.Run(0.4f);
		Assert.Empty(TwitterBinding.tweets);

		EngineHost.Run(0.2f);
		KeyValuePair<string, string> tweet = Assert.Single(TwitterBinding.tweets);
		Assert.Contains("Join me", tweet.Key);
		// The tweet attaches the screenshot from the persistent data path.
		Assert.Equal(Application.persistentDataPath + "/" + FacebookBtnEvent.screenshotFilename, tweet.Value);
	}

	[Fact]
	public void TwitterSignedInShowsTheComposerAtOnce()
	{
		Add<TwitterBtnEvent>("Twitter");
		EngineHost.Frame();
		TwitterBinding.loggedIn = true;

		menu.GenTwitterEvent();

		Assert.Single(TwitterBinding.tweets);
	}

	[Fact]
	public void GameCenterSignsInAndReportsTheVictoriesOnceAtFrame128()
	{
		UserDataController.AddOneVictoryRoundNum();
		UserDataController.AddOneVictoryRoundNum();
		Add<GameCenterProcess>("GameCenter");

		EngineHost.Frame();
		Assert.True(GameCenterBinding.authenticated);
		// The first frame plus 126/60 s stays short of frame 128, so no score yet.
		EngineHost.Run(126 / 60f);
		Assert.Empty(GameCenterBinding.scores);

		EngineHost.Frame();
		KeyValuePair<string, long> score = Assert.Single(GameCenterBinding.scores);
		Assert.EndsWith(".victorynum", score.Key);
		Assert.Equal(2, score.Value);
		// Five more seconds add no second report.
		EngineHost.Run(5f);
		Assert.Single(GameCenterBinding.scores);
	}
}
