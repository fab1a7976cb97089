// Worldwide room creation, the room list and joining, the connection quality icon.
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using B = MapSelectButtonEvent.ButtonName;

public class WorldwideRoomTests : EngineTest
{
	/// <summary>
	/// The director under test, which Scene wires up; the tests read its panels and labels to see
	/// which screen is showing.
	/// </summary>
	MultiplayerSelectDirector d;
	/// <summary>
	/// The scroll view's table transform, which is also the menu's roomObjParent, so each listed
	/// room shows up as one of its children.
	/// </summary>
	Transform list;
	/// <summary>
	/// The menu reads this label as its search text, so the tests filter the list by setting its
	/// text.
	/// </summary>
	UILabel search;

	// The worldwide scene's objects the scripts use: the director with its panels and labels, and the
	// room list menu on the scroll view, whose table holds the entries made from the room prefab.
	void Scene()
	{
		Add<UIDraggableCamera>("View Camera");
		d = Add<MultiplayerSelectDirector>("Director");
		d.curSceneType = MultiplayerSelectSceneType.Worldwide;
		d.TweenAlphaObj = new TweenAlpha[0];
		d.mUIRootChoice = new GameObject("Choice");
		d.mUIRootLocal = new GameObject("Local");
		d.mUIRootWorldWide = new GameObject("WorldWide");
		d.mUIRootLoading = new GameObject("Loading");
		d.mRoomChoicePanel = new GameObject("RoomChoice");
		d.mRoomCreatePanel = new GameObject("RoomCreate");
		d.mLoadingLabel = Add<UILabel>("LoadingLabel");
		d.mTipsLabel = Add<UILabel>("Tips");
		d.mMaxNumLabel = Add<UILabel>("MaxNum");
		d.mMaxTimeLabel = Add<UILabel>("MaxTime");
		d.mWWMapUITexture = Add<UITexture>("Map");
		// There is only one map texture, so pressing next and then previous has to come back to
		// index 0.
		d.mWWMapTexture = new[] { new Texture2D(4, 4) };
		list = Add<UITable>("Scroll").transform;
		d.mRoomScrollViewRoot = list.gameObject;
		CNRConnectMenu m = d.connectMenu = list.gameObject.AddComponent<CNRConnectMenu>();
		m.roomObjParent = list;
		m.searchInputLabel = search = Add<UILabel>("Search");
		m.roomPrefab = EngineHost.NewPrefab("Room");
		CNRRoomInfo r = m.roomPrefab.AddComponent<CNRRoomInfo>();
		// The prefab gets three child labels, for the room name, the map name and the player
		// count; Entries reads them in that order.
		UILabel[] l = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject c = new GameObject("L" + i);
			c.transform.parent = m.roomPrefab.transform;
			l[i] = c.AddComponent<UILabel>();
		}
		r.mRoomNameLabel = l[0];
		r.mMapNameLabel = l[1];
		r.mPlayerCountLabel = l[2];
	}

	static void Tap(B b)
	{
		// Each tap adds a fresh button object named after the button, and OnClick is delivered
		// right away.
		MapSelectButtonEvent e = Add<MapSelectButtonEvent>(b.ToString());
		e.buttonName = b;
		e.SendMessage("OnClick");
	}

	/// <summary>
	/// The round time is stored as a string; rooms whose version is not "v2.4" are left off the
	/// list.
	/// </summary>
	static Hashtable Props(string version, string roundtime = "30")
	{
		return new Hashtable { { "map", "CRScene1_1" }, { "version", version }, { "roundtime", roundtime } };
	}

	/// <summary>
	/// Each child gives "name|map|count;" in child order, for example "Alpha|Survival Island|1/4;".
	/// With no children the result is "".
	/// </summary>
	string Entries()
	{
		string s = "";
		foreach (Transform t in list)
		{
			CNRRoomInfo r = t.GetComponent<CNRRoomInfo>();
			s += r.mRoomNameLabel.text + "|" + r.mMapNameLabel.text + "|" + r.mPlayerCountLabel.text + ";";
		}
		return s;
	}

	/// <summary>
	/// The state after a failure message: the label is back to "Loading...", the list screen is
	/// showing again and no level has been loaded.
	/// </summary>
	void AssertBackOnTheList()
	{
		Assert.Equal("Loading...", d.mLoadingLabel.text);
		Assert.True(d.mUIRootWorldWide.activeSelf && d.mRoomChoicePanel.activeSelf && list.gameObject.activeSelf);
		Assert.False(d.mUIRootLoading.activeSelf || d.mRoomCreatePanel.activeSelf);
		Assert.Empty(EngineHost.loadedLevels);
	}

	[Fact]
	public void CreateButtonsSetTheRoomAndStartLoadsItsMap()
	{
		UserDataController.SetRoundTimeSetting(59);
		Scene();
		EngineHost.Run(0.5f);
		// The saved setting of 59 shows on the label before any button is pressed.
		Assert.Equal("Round Time : 59", d.mMaxTimeLabel.text);
		Tap(B.WWCreate);
		Assert.True(d.mRoomCreatePanel.activeSelf);
		Assert.False(d.mRoomChoicePanel.activeSelf);
		Tap(B.WWMapNext);
		Tap(B.WWMapPre);
		Assert.Same(d.mWWMapTexture[0], d.mWWMapUITexture.mainTexture);
		for (int i = 0; i < 5; i++)
		{
			Tap(B.WWMaxNumAdd);
			Tap(B.WWMaxTimeAdd);
		}
		// The labels are checked only after a frame has run. Five presses stop the round time at
		// 60.
		EngineHost.Frame();
		Assert.Equal("Max Players : 10", d.mMaxNumLabel.text);
		Assert.Equal("Round Time : 60", d.mMaxTimeLabel.text);
		// Fifty presses take both values down to their lowest, and one press up from there then
		// shows 4 players and 16.
		for (int i = 0; i < 50; i++)
		{
			Tap(B.WWMaxNumSub);
			Tap(B.WWMaxTimeSub);
		}
		Tap(B.WWMaxNumAdd);
		Tap(B.WWMaxTimeAdd);
		EngineHost.Frame();
		Assert.Equal("Max Players : 4", d.mMaxNumLabel.text);
		Assert.Equal("Round Time : 16", d.mMaxTimeLabel.text);
		Assert.Equal(16, UserDataController.GetRoundTimeSetting());

		Tap(B.WWStart);
		Assert.True(d.mUIRootLoading.activeSelf);
		// The room is created from what the panel showed: the saved room name, 4 players and a
		// round time of "16", and the first map's level is then loaded.
		EngineHost.Run(0.1f);
		Room room = PhotonNetwork.room;
		Assert.StartsWith("Room Name ", room.name);
		Assert.Equal(UserDataKit.GetMyRoomName(), room.name);
		Assert.Equal(4, room.maxPlayers);
		Assert.Equal(Props("v2.4", "16"), room.customProperties);
		Assert.Equal(new[] { "CRScene1_1" }, EngineHost.loadedLevels);
	}

	[Fact]
	public void TakenRoomNameTellsSoAndGoesBackToTheList()
	{
		UserDataKit.SetMyRoomName("Mine");
		// The server already has a room with the name saved for this player, so creating it has to
		// fail.
		PhotonServer.AddRoom("Mine", 6, Props("v2.4"), "Ann");
		Scene();
		EngineHost.Run(0.5f);
		Tap(B.WWCreate);
		Tap(B.WWStart);
		EngineHost.Run(0.1f);
		Assert.Equal("Room Name Already Exist!", d.mLoadingLabel.text);
		Assert.False(PhotonNetwork.inRoom);
		EngineHost.Run(4f);
		AssertBackOnTheList();
	}

	[Fact]
	public void WithoutConnectionStartTimesOutAndCreateStaysOnTheList()
	{
		Scene();
		EngineHost.Run(0.5f);
		Tap(B.WWCreate);
		PhotonNetwork.Disconnect();
		Tap(B.WWStart);
		// With no connection, the label still reads "Loading..." at 14.9 s and shows the timeout
		// message by 15.1 s.
		EngineHost.Run(14.9f);
		Assert.Equal("Loading...", d.mLoadingLabel.text);
		EngineHost.Run(0.2f);
		Assert.Equal("Connection timeout...", d.mLoadingLabel.text);
		EngineHost.Run(3f);
		AssertBackOnTheList();

		// Pressing Create while disconnected leaves the list screen as it was.
		PhotonNetwork.Disconnect();
		Tap(B.WWCreate);
		AssertBackOnTheList();
	}

	[Fact]
	public void RoomListFollowsTheServerAndAnEntryTapJoins()
	{
		// The saved server tag picks the EU address as soon as Scene runs.
		PlayerPrefs.SetInt("CurServerTagSaved", (int)WWServerList.EU);
		Room a = PhotonServer.AddRoom("Alpha", 4, Props("v2.4", "40"), "Ann");
		PhotonPlayer bob = PhotonServer.Join(PhotonServer.AddRoom("Beta", 8, Props("v2.4")), "Bob");
		Scene();
		Assert.Equal("app-eu-east.exitgamescloud.com", PhotonNetwork.PhotonServerSettings.ServerAddress);
		EngineHost.Run(1f);
		Assert.True(PhotonNetwork.connected);
		Assert.Equal("Alpha|Survival Island|1/4;Beta|Survival Island|1/8;", Entries());

		// Switching servers disconnects at once, sets the new address and saves the new tag.
		d.connectMenu.SwitchToServer(WWServerList.JP);
		Assert.False(PhotonNetwork.connected);
		Assert.Equal("app-jp.exitgamescloud.com", PhotonNetwork.PhotonServerSettings.ServerAddress);
		Assert.Equal((int)WWServerList.JP, PlayerPrefs.GetInt("CurServerTagSaved"));
		PhotonServer.Join(a, "Cid");
		PhotonServer.Leave(bob);
		// After the refresh, Beta, which Bob has left, is gone and Alpha shows Cid as well.
		EngineHost.Run(2.5f);
		Assert.Equal("Alpha|Survival Island|2/4;", Entries());
		search.text = "X";
		EngineHost.Run(0.1f);
		Assert.Equal("", Entries());
		// "aLP" finds Alpha, so the search ignores case.
		search.text = "aLP";
		EngineHost.Run(1f);
		Assert.Equal("Alpha|Survival Island|2/4;", Entries());

		// Tapping an entry joins that room, and the room's "40" becomes the saved round time.
		list.GetChild(0).gameObject.SendMessage("OnClick");
		EngineHost.Run(0.1f);
		Assert.Equal(3, a.playerCount);
		Assert.Same(a, PhotonNetwork.room);
		Assert.Equal(new[] { "CRScene1_1" }, EngineHost.loadedLevels);
		Assert.Equal(40, UserDataController.GetRoundTimeSetting());
	}

	[Fact]
	public void FullRoomTellsSoAndOtherVersionsAreNotListed()
	{
		PhotonServer.AddRoom("Full", 2, Props("v2.4"), "Ann", "Bob");
		PhotonServer.AddRoom("Old", 8, Props("v2.3"), "Cid");
		Scene();
		EngineHost.Run(1f);
		Assert.Equal("Full|Survival Island|2/2;", Entries());
		list.GetChild(0).gameObject.SendMessage("OnClick");
		EngineHost.Run(0.1f);
		Assert.Equal("Selected Room Is Full!", d.mLoadingLabel.text);
		Assert.False(PhotonNetwork.inRoom);
		EngineHost.Run(3f);
		AssertBackOnTheList();
	}

	/// <summary>
	/// The icon is a sprite whose name PhotonPingShow sets.
	/// </summary>
	static UISprite PingIcon()
	{
		UISprite s = Add<UISprite>("Ping");
		s.gameObject.AddComponent<PhotonPingShow>();
		return s;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineHost.Frame();
	}

	[Fact]
	public void PingIconShowsNoConnectionThenTheBandEvery64thFrame()
	{
		UISprite s = PingIcon();
		Frames(64);
		Assert.Equal("ping_0", s.spriteName);
		PhotonNetwork.ConnectUsingSettings("v2.4");
		// Once connected, the icon keeps "ping_0" for 63 frames and changes on the 64th.
		Frames(63);
		Assert.Equal("ping_0", s.spriteName);
		Frames(1);
		Assert.Equal("ping_5", s.spriteName);
	}

	[Fact]
	public void PingBandEdges()
	{
		UISprite s = PingIcon();
		PhotonNetwork.ConnectUsingSettings("v2.4");
		string shown = "";
		// The edges come out as: under 100 gives ping_5, 100 to 199 gives ping_4, 200 to 299 gives
		// ping_3, 300 to 499 gives ping_2, and 500 gives ping_1.
		foreach (int ping in new[] { 99, 100, 199, 200, 299, 300, 499, 500 })
		{
			PhotonNetwork.PhotonServerSettings.Ping = ping;
			Frames(64);
			shown += s.spriteName + " ";
		}
		Assert.Equal("ping_5 ping_4 ping_4 ping_3 ping_3 ping_2 ping_2 ping_1 ", shown);
	}
}
