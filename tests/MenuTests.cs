using System.Linq;
using UnityEngine;
using Xunit;
using M = MapSelectButtonEvent.ButtonName;
using More = UIMoreGameBtnEvent.ButtonName;
using R = RatingPopButtonEvent.ButtonName;

public class MenuTests : EngineTest
{
	// A button of the scene, set up, then tapped.
	static T Click<T>(System.Action<T> set) where T : MonoBehaviour
	{
		// Each call adds a new object. set runs before OnClick with no frame between them.
		T b = Add<T>("Button");
		set(b);
		b.SendMessage("OnClick");
		return b;
	}

	static void Map(M n, bool enabled = true)
	{
		// Every map button gets the same two guide textures, so guide paging can wrap. enabled =
		// false is how the tests check that a disabled button does nothing.
		Click<MapSelectButtonEvent>(b => { b.buttonName = n; b.enabled = enabled; b.mGuideTexture = new[] { Tex("guide_1"), Tex("guide_2") }; });
	}

	static Texture2D Tex(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	static MainMenuDirector RatingScene()
	{
		MainMenuDirector d = Add<MainMenuDirector>("MainMenuDirector");
		// The main menu starts hidden and the rating popup shown, so each click's switch can be
		// seen.
		d.MainMenuPanel = new GameObject("MainMenuPanel");
		d.MainMenuPanel.SetActive(false);
		d.RatingPopPanel = new GameObject("RatingPopPanel");
		return d;
	}

	// The mode choice scene: what MultiplayerSelectDirector is given, for local play.
	static MultiplayerSelectDirector ModeScene()
	{
		MultiplayerSelectDirector d = Add<MultiplayerSelectDirector>("MultiplayerSelectDirector");
		d.mUIRootChoice = new GameObject("Choice");
		d.mUIRootLocal = new GameObject("Local");
		d.mUIRootWorldWide = new GameObject("WorldWide");
		d.mUIRootLoading = new GameObject("Loading");
		d.mRoomScrollViewRoot = new GameObject("RoomScrollView");
		d.mLoadingLabel = Add<UILabel>("LoadingLabel");
		// The tips label sits under the loading root, so it is shown only with that panel.
		d.mTipsLabel = Add<UILabel>("Tips", d.mUIRootLoading);
		d.mMaxNumLabel = Add<UILabel>("MaxNum");
		d.mMaxTimeLabel = Add<UILabel>("MaxTime");
		d.TweenAlphaObj = new TweenAlpha[0];
		d.mWWMapTexture = new[] { Tex("map") };
		d.mLWFMapUITexture = Add<UITexture>("LWFMap");
		// The frame lets the director start. The first mode test expects the local panel to be
		// shown afterwards.
		EngineHost.Frame();
		return d;
	}

	static void AssertShown(MultiplayerSelectDirector d, GameObject root)
	{
		// Checks that exactly the given root is active and the other three are not.
		foreach (GameObject r in new[] { d.mUIRootChoice, d.mUIRootLocal, d.mUIRootWorldWide, d.mUIRootLoading })
			Assert.Equal(r == root, r.activeSelf);
	}

	[Fact]
	public void RatingNowRatesOpensTheStoreAndShowsTheMenu()
	{
		MainMenuDirector d = RatingScene();
		Click<RatingPopButtonEvent>(b => b.buttonName = R.RatingNow);
		Assert.True(d.MainMenuPanel.activeSelf);
		Assert.False(d.RatingPopPanel.activeSelf);
		Assert.True(UserDataController.HasRatedInAppstore());
		Assert.StartsWith("https://", Assert.Single(EngineHost.openedURLs));
	}

	[Fact]
	public void RemindLaterKeepsUnratedNeverRemindRatesAndRatingAgainKeepsTheFlag()
	{
		// Remind-later leaves the app unrated. Never-remind marks it rated without opening a URL.
		// Rating afterwards opens one URL and keeps the flag.
		MainMenuDirector d = RatingScene();
		Click<RatingPopButtonEvent>(b => b.buttonName = R.RemindLater);
		Assert.True(d.MainMenuPanel.activeSelf && !d.RatingPopPanel.activeSelf);
		Assert.False(UserDataController.HasRatedInAppstore());
		d.RatingPopPanel.SetActive(true);
		Click<RatingPopButtonEvent>(b => b.buttonName = R.NeverRemind);
		Assert.False(d.RatingPopPanel.activeSelf);
		Assert.True(UserDataController.HasRatedInAppstore());
		Assert.Empty(EngineHost.openedURLs);
		Click<RatingPopButtonEvent>(b => b.buttonName = R.RatingNow);
		Assert.True(UserDataController.HasRatedInAppstore());
		Assert.Single(EngineHost.openedURLs);
	}

	[Fact]
	public void MoreGamesOpensTheLinksAndReturnsToMainMenuNilDoesNothing()
	{
		Add<UIMoreGameDirector>("UIMoreGameDirector");
		Click<UIMoreGameBtnEvent>(b => b.buttonName = More.Nil);
		Assert.Empty(EngineHost.openedURLs);
		// Three link buttons give three distinct URLs, the third a mailto link. MainMenu loads its
		// level only after a frame.
		foreach (More n in new[] { More.DownloadCNRFps, More.DownloadJailBreak, More.SendEmail, More.MainMenu })
			Click<UIMoreGameBtnEvent>(b => b.buttonName = n);
		Assert.Equal(3, EngineHost.openedURLs.Distinct().Count());
		Assert.StartsWith("mailto:", EngineHost.openedURLs[2]);
		Assert.Empty(EngineHost.loadedLevels);
		EngineHost.Frame();
		Assert.Equal(new[] { "MainMenu" }, EngineHost.loadedLevels);
	}

	[Fact]
	public void ModeChoiceShowsPanelsTheGuideAndStartsALocalRoundWithATip()
	{
		MultiplayerSelectDirector d = ModeScene();
		AssertShown(d, d.mUIRootLocal);
		Map(M.WorldWideChoice);
		AssertShown(d, d.mUIRootWorldWide);
		Map(M.LocalChoice);
		AssertShown(d, d.mUIRootLocal);

		UIPanel guide = Add<UIPanel>("Panel(Guide)"), select = Add<UIPanel>("Panel(Select)");
		UITexture tex = Add<UITexture>("GuideTexture");
		tex.mainTexture = Tex("guide_1");
		// Showing the guide moves its panel to z = -1 and hides the selection; GuideBack reverses
		// both and puts z at 1. Paging wraps both ways: from guide_1, next gives guide_2 and next
		// again guide_1, then previous wraps to guide_2.
		Map(M.Guide);
		Assert.True(guide.enabled && !select.enabled);
		Assert.Equal(-1f, guide.transform.position.z);
		string seen = "";
		foreach (M n in new[] { M.GuideNext, M.GuideNext, M.GuidePre, M.GuidePre })
		{
			Map(n);
			seen += tex.mainTexture.name + " ";
		}
		Assert.Equal("guide_2 guide_1 guide_2 guide_1 ", seen);
		Map(M.GuideBack);
		Assert.True(!guide.enabled && select.enabled);
		Assert.Equal(1f, guide.transform.position.z);

		// With a single map texture, next wraps to that same texture.
		Map(M.LWFMapNext);
		Assert.Same(d.mWWMapTexture[0], d.mLWFMapUITexture.mainTexture);
		Map(M.LWFStart);
		AssertShown(d, d.mUIRootLoading);
		Assert.NotEmpty(d.mTipsLabel.text);
		// The level is expected between 0.45 and 0.55 s after start.
		EngineHost.Run(0.45f);
		Assert.Empty(EngineHost.loadedLevels);
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "CRScene1" }, EngineHost.loadedLevels);
	}

	[Fact]
	public void BackButtonsLoadMainMenuAfterAFifthOfASecondDisconnectingFirst()
	{
		// loaded is the count before each pass, since the loop keeps adding loads. ChoiceBack and
		// WorldWideBack disconnect Photon and LocalBack doesn't. Each shows loading, then loads
		// MainMenu between 0.15 and 0.25 s.
		foreach (M n in new[] { M.ChoiceBack, M.WorldWideBack, M.LocalBack })
		{
			int loaded = EngineHost.loadedLevels.Count;
			MultiplayerSelectDirector d = ModeScene();
			PhotonNetwork.ConnectUsingSettings("v");
			Map(n);
			Assert.Equal(n == M.LocalBack, PhotonNetwork.connected);
			AssertShown(d, d.mUIRootLoading);
			EngineHost.Run(0.15f);
			Assert.Equal(loaded, EngineHost.loadedLevels.Count);
			EngineHost.Run(0.1f);
			Assert.Equal("MainMenu", Assert.Single(EngineHost.loadedLevels.Skip(loaded)));
		}
		MultiplayerSelectDirector c = ModeScene();
		// Photon is expected disconnected here even though the LocalBack pass left it connected.
		c.ToSubScene(MSD_SubScene.Choice);
		AssertShown(c, c.mUIRootChoice);
		Assert.False(PhotonNetwork.connected);
	}

	[Fact]
	public void FreeRunButtonsShowLoadingAndLoadTheirSceneADisabledOneDoesNothing()
	{
		foreach (M n in new[] { M.FreeRun3, M.FreeRun4 })
		{
			UILabel label = Add<UILabel>("LoadingLabel");
			Map(n, false);
			EngineHost.Frame();
			Assert.Empty(label.text);
			// The enum difference is the number of loads so far: 0 on the FreeRun3 pass, 1 on the
			// FreeRun4 pass. A disabled button adds no load and leaves the label empty.
			Assert.Equal(n - M.FreeRun3, EngineHost.loadedLevels.Count);
			Map(n);
			Assert.Equal("Loading...", label.text);
			EngineHost.Frame();
			Assert.Equal(n.ToString(), EngineHost.loadedLevels.Last());
		}
	}

	[Fact]
	public void TipsLabelShowsOneOfAShortListOfTips()
	{
		UILabel label = Add<UILabel>("Tips");
		label.gameObject.AddComponent<RandomTipsShow>();
		// Resetting the seed makes RandomTipsShow's pick in the next frame match the direct call.
		// 200 draws must give between 2 and 12 distinct non-empty tips.
		Random.seed = 7;
		string tip = UserDataController.GetRandomTips();
		Random.seed = 7;
		EngineHost.Frame();
		Assert.Equal(tip, label.text);
		string[] tips = Enumerable.Range(0, 200).Select(i => UserDataController.GetRandomTips()).Distinct().ToArray();
		Assert.InRange(tips.Length, 2, 12);
		Assert.DoesNotContain(tips, string.IsNullOrEmpty);
	}

	// Touches of one frame: moving, at these points, or stationary where y is negative.
	static void Touches(params Vector2[] at)
	{
		// Every touch keeps fingerId 0 and a zero deltaPosition, so any turn must come from
		// position changes between frames.
		Input.touches = at.Select(p => new Touch { position = p, phase = p.y < 0 ? TouchPhase.Stationary : TouchPhase.Moved }).ToArray();
		EngineHost.Frame();
	}

	static Transform LookScene(out UISlider slider)
	{
		Sliderotate player = Add<Sliderotate>("Player");
		new GameObject("LookObject").transform.parent = player.transform;
		slider = Add<UISlider>("SensitivitySlider");
		// The slider reports to the player object, and SensitivitySliderInit gives it its first
		// value during the frame.
		slider.eventReceiver = player.gameObject;
		slider.gameObject.AddComponent<SensitivitySliderInit>();
		EngineHost.Frame();
		return player.transform;
	}

	[Fact]
	public void SliderShowsAndStoresSensitivityAndAMovingTouchTurnsAndTilts()
	{
		UISlider slider;
		Transform player = LookScene(out slider);
		Assert.Equal(2.2f / 6f, slider.sliderValue, 4);
		slider.sliderValue = 0.5f;
		Assert.Equal(4f, PlayerPrefs.GetFloat("Sensitivity"));
		// At the stored sensitivity 4, a move of 10 px right and 5 px up gives 4° of turn and 2°
		// of tilt, which wraps to 358. A later frame must leave the slider at 0.5.
		Touches(new Vector2(800, 300));
		Touches(new Vector2(810, 305));
		Assert.Equal(4f, player.localEulerAngles.y, 3);
		Assert.Equal(358f, player.Find("LookObject").localEulerAngles.x, 3);
		EngineHost.Frame();
		Assert.Equal(0.5f, slider.sliderValue);
	}

	[Fact]
	public void TouchLookIgnoresTheLeftSideClampsTiltTakesEitherFingerAndRestarts()
	{
		UISlider slider;
		Transform player = LookScene(out slider);
		Transform look = player.Find("LookObject");
		// Both moves begin at x 300 or 350 and turn nothing. The move from x 400 is counted.
		Touches(new Vector2(300, 100));
		Touches(new Vector2(350, 900));
		Assert.Equal(Quaternion.identity, player.localRotation);
		Assert.Equal(Quaternion.identity, look.localRotation);
		Touches(new Vector2(400, 100));
		// At the default sensitivity one pixel gives 0.32°. So 1000 px would be 320°, and 325
		// shows the tilt held at 35° below level.
		Touches(new Vector2(400, 1100));
		Assert.Equal(325f, look.localEulerAngles.x, 3);
		// One finger is stationary while the other moves 10 px, giving 3.2°. The next frame's move
		// by the second finger adds another 3.2.
		Touches(new Vector2(400, -1), new Vector2(900, 0));
		Touches(new Vector2(400, -1), new Vector2(910, 0));
		Assert.Equal(3.2f, player.localEulerAngles.y, 3);
		Touches(new Vector2(400, 1100), new Vector2(920, 0));
		Assert.Equal(6.4f, player.localEulerAngles.y, 3);
		// With no touches the tracking starts over: the next frame only records where a touch is.
		// Moving 100 px back then lifts the tilt 32°, from 325 to 357.
		Touches();
		Touches(new Vector2(900, 100));
		Assert.Equal(6.4f, player.localEulerAngles.y, 3);
		Touches(new Vector2(900, 0));
		Assert.Equal(357f, look.localEulerAngles.x, 3);

		// The single-axis mode turns with three fingers and resets with fewer
		player.GetComponent<Sliderotate>().axes = Sliderotate.RotationAxes.MouseX;
		Touches();
		// With three fingers, 10 px adds 3.2° to reach 9.6. With one finger nothing turns.
		Touches(new Vector2(900, 0), new Vector2(500, -1), new Vector2(600, -1));
		Touches(new Vector2(910, 0), new Vector2(500, -1), new Vector2(600, -1));
		Assert.Equal(9.6f, player.localEulerAngles.y, 3);
		Touches(new Vector2(920, 0));
		Assert.Equal(9.6f, player.localEulerAngles.y, 3);
	}

	[Fact]
	public void MenuEffectsPlayOnSome32ndFramesAndAmbientClipsAtTheirIntervals()
	{
		AudioSource menu = Add<AudioSource>("Menu");
		menu.gameObject.AddComponent<MenuRandomSoundEffect>().mSoundEffects = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		CRAudioManager ambient = Add<CRAudioManager>("Ambient");
		AudioSource[] sources = new[] { "feng1", "feng2", "shuipao", "kunchong", "niaojiao1", "niaojiao2", "hailang1", "hailang2" }
			.Select(n => Add<AudioSource>(n, ambient.gameObject)).ToArray();
		// Over 2500 frames the menu may play only on frames whose count divides by 32. It must
		// play 10 to 50 times and use all three clips.
		for (int f = 1; f <= 2500; f++)
		{
			int played = menu.played.Count;
			EngineHost.Frame();
			Assert.True(menu.played.Count == played || Time.frameCount % 32 == 0);
		}
		Assert.InRange(menu.played.Count, 10, 50);
		Assert.Equal(3, menu.played.Distinct().Count());
		// Expected plays per ambient source in the order listed: kunchong 8, shuipao 0, each other
		// source 1.
		Assert.Equal(new[] { 1, 1, 0, 8, 1, 1, 1, 1 }, sources.Select(s => s.played.Count));
	}

	[Fact]
	public void TeamLabelClearsAfter256FramesTheLobbyLogsAndLeavingASceneUnloads()
	{
		UILabel label = Add<UILabel>("TeamLabel");
		label.gameObject.AddComponent<UIWWTeamChangeLabel>();
		Add<CNRLobby>("Lobby");
		Add<UnloadResource>("UnloadResource");
		Add<CRInput>("CRInput");
		Mesh mesh = new Mesh { vertices = new Vector3[3] };
		new AudioClip();
		new AnimationClip();
		// Five seconds are 300 frames, and each of the two exact lines must appear 300 times: once
		// per frame.
		EngineHost.Run(5f);
		Assert.Equal(300, EngineHost.log.Count(l => l == "(0.0, 0.0, 0.0, 1.0)"));
		Assert.Equal(300, EngineHost.log.Count(l => l == "0.0, 0.0, 0.0, 1.0)"));
		label.text = "Team changed";
		// The label keeps its text for 256 frames and is cleared on the next one.
		EngineHost.Run(256 / 60f);
		Assert.Equal("Team changed", label.text);
		EngineHost.Frame();
		Assert.Empty(label.text);
		// The load happens at the frame's end. The expected result is emptied mesh vertices, no
		// mesh, audio clip or animation clip left, and no CRInput instance.
		Application.LoadLevel("CRScene1");
		EngineHost.Frame();
		Assert.Empty(mesh.vertices);
		Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(Mesh)));
		Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(AudioClip)));
		Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(AnimationClip)));
		Assert.Null(CRInput.mInstance);
	}
}
