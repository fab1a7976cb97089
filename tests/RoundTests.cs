/*
 * Builds the round scene by hand and runs whole rounds through it: the entrance, the room opening
 * and closing, the move to the arena, the result screens, restart, client sync from room
 * properties, menu events, chat and the turning door. RoundTest registers Build as "CRScene1", so
 * LoadRound and Online create the objects the game scripts look up by name, path or tag, and the
 * fields keep references to them for assertions. Online connects, creates the room, loads the
 * round and adds a second player through PhotonServer, which makes this client the master. Run and
 * Step advance time in 0.25 s frames.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

/// <summary>The round's scene as the host builds it: what the scripts find by name, path or tag.</summary>
public abstract class RoundTest : EngineTest
{
	protected GameObject player, avatar;
	protected CRPlayer me;
	protected CRPlayerInfo info;
	protected CRWeaponManager weapons;
	protected CRMultiplayerManager mm;
	protected CRGame game;
	protected UIMenuDirector menu;
	protected UICRSceneDirector hud;
	protected CREntranceDoor entrance;
	protected CREscape escape;
	protected GameObject[] panels = new GameObject[4]; // win, lose, killed, die panel
	/// <summary>
	/// Build hands these out as win/tip sound 0, lose 1, prop eating 2, weapon take-in 3 and die
	/// voice 4.
	/// </summary>
	protected AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };

	/// <summary>The object at the path under root, made where missing.</summary>
	protected static GameObject At(GameObject root, string path)
	{
		// Looks up one name per level and creates and parents any missing level, so repeated paths
		// reuse the objects already made.
		foreach (string n in path.Split('/'))
		{
			Transform t = root.transform.Find(n);
			if (t == null)
				(t = new GameObject(n).transform).parent = root.transform;
			root = t.gameObject;
		}
		return root;
	}

	/// <summary>
	/// Always adds a new component, even if one of that type is already on the object, so each path
	/// and type should be asked for once.
	/// </summary>
	protected static T At<T>(GameObject root, string path) where T : Component
	{
		return At(root, path).AddComponent<T>();
	}

	// Frames of 0.25 s: below the 0.5 s that counts as a fall
	protected static void Run(float seconds)
	{
		EngineHost.Run(seconds, 0.25f);
	}

	protected static void Step()
	{
		EngineHost.Frame(0.25f);
	}

	/// <summary>
	/// Throws when no active object has that path.
	/// </summary>
	protected static Vector3 Pos(string path)
	{
		return GameObject.Find(path).transform.position;
	}

	/// <summary>Loads the round scene, "CRScene1"; in a room when Online ran first.</summary>
	protected void LoadRound()
	{
		// Build runs on every load of "CRScene1", so a reload rebuilds the scene and reassigns
		// every field.
		EngineHost.RegisterScene("CRScene1", Build);
		Application.LoadLevel("CRScene1");
		EngineHost.Frame();
	}

	/// <summary>This client creates a room and loads the round; another client joins with its info.</summary>
	protected PhotonPlayer Online(string other)
	{
		// Creating the room here makes this client its master before the round loads.
		PhotonNetwork.ConnectUsingSettings("v2.4");
		PhotonNetwork.CreateRoom("room", true, true, 4, null, null);
		EngineHost.Frame();
		LoadRound();
		return Join(other);
	}

	protected static PhotonPlayer Join(string nick)
	{
		// The newcomer publishes Props at once, so the game sees an alive, in-game player.
		PhotonPlayer p = PhotonServer.Join(PhotonNetwork.room, nick);
		p.SetCustomProperties(Props(nick));
		return p;
	}

	/// <summary>A player's info as CRMultiplayerManager.WriteInfo sends it.</summary>
	protected static Hashtable Props(string nick, CRSurvivalStatus status = CRSurvivalStatus.Alive, CRConnectStatus connect = CRConnectStatus.InGame, int hp = 100, int weapon = 0, int theme = 0, int skin = 0)
	{
		// Skin is given as an index into the skin name list; status and connect are sent as ints.
		return new Hashtable { {"nick", nick}, {"hp", hp}, {"theme", theme}, {"skin", GrowthManagerKit.GetAllSkinNameList()[skin]},
			{"weapon", weapon}, {"status", (int)status}, {"pos", new Vector3(0, 0, 5)}, {"rot", Quaternion.identity}, {"team", 2},
			{"action", 0}, {"connect", (int)connect}, {"winorlose", 0}, {"server", 1} };
	}

	protected void Enter()
	{
		entrance.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
	}

	/// <summary>
	/// Twenty materials named name1 to name20, so index i carries number i + 1 (index 4 is "_5").
	/// </summary>
	static Material[] Mats(string name)
	{
		Material[] m = new Material[20];
		for (int i = 0; i < 20; i++)
			m[i] = new Material { name = name + (i + 1) };
		return m;
	}

	void Build()
	{
		GameObject sp = new GameObject("SpawnPosition");
		string[] spots = { "EntrancePosition", "PositionCop", "PositionDead", "PositionDeadCop", "Start", "Battle" };
		for (int i = 0; i < spots.Length; i++)
			At(sp, spots[i]).transform.position = new Vector3(10 * i + 10, 0, 0);
		// The entrance starts under startroom; the round test expects it moved onto
		// EntrancePosition.
		At(new GameObject("startroom"), "Entrance");
		entrance = At<CREntranceDoor>(sp, "EntranceTrigger");
		escape = At<CREscape>(sp, "Escape");
		GameObject roof = new GameObject("StartRoof");
		for (int i = 0; i < 10; i++)
			At<BoxCollider>(roof, i == 0 ? "Roof" : "Roof" + i);

		// Other players' avatar
		avatar = EngineHost.NewPrefab("Avatar");
		CRPlayerInfo ai = avatar.AddComponent<CRPlayerInfo>();
		// Both the weapon display and the skin on an avatar read the same CRPlayerInfo.
		avatar.AddComponent<CRMillorPlayerWeaponSelect>().pInfo = ai;
		At<Camera>(avatar, "FollowCamera").enabled = false;
		CRBloodBar bar = At<CRBloodBar>(avatar, "BloodBar");
		bar.mBloodTransform = At<MeshRenderer>(avatar, "BloodBar/blood").transform;
		bar.mNameTransform = At<MeshRenderer>(avatar, "BloodBar/Name").transform;
		bar.mNameTransform.gameObject.AddComponent<TextMesh>();
		foreach (string part in "handleft handright handrightThemeChristmas head head/hat trunk legleft legright".Split(' '))
			At<MeshRenderer>(avatar, "Capsule/handother/" + part);
		// Every weapon exists under both the plain and the Christmas hand so weapon and theme can
		// be toggled separately.
		foreach (string w in "hand sword bow club ladder valve".Split(' '))
		{
			At(avatar, "Capsule/handother/handright/" + w);
			At(avatar, "Capsule/handother/handrightThemeChristmas/" + w);
		}
		CRCharacterSkin skin = At<CRCharacterSkin>(avatar, "Capsule/handother");
		skin.pInfo = ai;
		skin.robberBodySkin = Mats("SkinBody_");
		skin.robberHatSkin = Mats("SkinHat_");

		// The local player
		player = new GameObject("Player");
		player.tag = "Player";
		info = player.AddComponent<CRPlayerInfo>();
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<CRJoyStickController>();
		At(player, "LookObject").tag = "LookObject";
		At<Camera>(player, "LookObject/Main Camera/Weapon Camera");
		At<Camera>(player, "LookObject/Main Camera");
		// Made before CRPlayer, so its Update (which sets SelectedWeapon) runs before CRPlayer's reads it
		GameObject wm = At(player, "LookObject/Main Camera/Weapon Camera/WeaponManager");
		// Components added to an inactive object wait for activation before Awake, so the manager
		// only wakes once its weapon list is filled.
		wm.SetActive(false);
		wm.AddComponent<AudioSource>();
		weapons = wm.AddComponent<CRWeaponManager>();
		weapons.takeInAudio = clips[3];
		foreach (string w in new[] { "Hand", "Club", "Sword", "Bow" })
		{
			CRWeaponScript s = At<CRWeaponScript>(wm, w);
			s.weaponName = w.ToLower();
			weapons.allWeapons.Add(s);
		}
		wm.SetActive(true);
		me = player.AddComponent<CRPlayer>();
		// The die voice is clips[4], which the pickup test expects as the player's last sound.
		me.RobberCopDieVoice = clips[4];

		GameObject g = new GameObject("Game");
		g.AddComponent<AudioSource>();
		mm = g.AddComponent<CRMultiplayerManager>();
		mm.avatarPrefab = avatar;
		game = g.AddComponent<CRGame>();
		game.m_WinAudio = clips[0];
		game.m_LoseAudio = clips[1];
		CRSpwan spawn = g.AddComponent<CRSpwan>();
		// One start and one arena spot, so teleports can be checked against exact positions.
		spawn.mRobberPositions = new[] { sp.transform.Find("Start") };
		spawn.mRobberBattlePositions = new[] { sp.transform.Find("Battle") };
		GameObject prop = EngineHost.NewPrefab("Prop");
		// The prop prefab is a bow, so every death drop is a bow (kind code 3 in the tests).
		prop.AddComponent<CRProp>().m_Proptype = CRPropType.PropBow;
		prop.AddComponent<AudioSource>();
		g.AddComponent<CRSpwanProp>().mPropPrefabs = new[] { prop };
		g.AddComponent<CRSynEvent>();
		g.AddComponent<CRInput>();

		GameObject ui = new GameObject("UIRoot");
		menu = At<UIMenuDirector>(ui, "Menu");
		menu.chatTextLabel = At<UILabel>(ui, "Chat");
		menu.chatInputLabel = At<UILabel>(ui, "ChatInput");
		menu.chatInputPanel = At(ui, "ChatPanel");
		UIMenuDirectorExt ext = At<UIMenuDirectorExt>(ui, "Ext");
		for (int i = 0; i < 4; i++)
			(panels[i] = At(ui, "Panel" + i)).SetActive(false);
		// Game-over panels are win, lose and killed, in that order; panel 3 is the die panel.
		ext.mCRGameOverPanels = new[] { panels[0], panels[1], panels[2] };
		ext.mCRDiePanel = panels[3];
		At<AudioSource>(ui, "Hud");
		hud = At<UICRSceneDirector>(ui, "Hud");
		hud.potionClips = clips;
		hud.openPotionBtn = At<UIImageButton>(ui, "Open");
		hud.usingPotionBtn = At<UIImageButton>(ui, "Use");
		hud.usingPotionFrontSprite = At<UISprite>(ui, "Use/Front");
		hud.potionNumLabel = At<UILabel>(ui, "Open/Num");
		hud.tapOpenPotionTip = At(ui, "OpenTip");
		hud.tapUsePotionTip = At(ui, "UseTip");
		hud.controlPanel = At(ui, "Control");
		hud.commandPanel = At(ui, "Command");
		hud.changeViewBtn = At<UIImageButton>(ui, "View");
		// Two food buttons, each with the icon and count label the HUD updates.
		for (int i = 0; i < 2; i++)
		{
			hud.foodBtn[i] = At<UIImageButton>(ui, "Food" + i);
			At<UISprite>(ui, "Food" + i + "/Icon");
			At<UILabel>(ui, "Food" + i + "/Num");
		}
	}
}

public class RoundTests : RoundTest
{
	[Fact]
	public void RoundRunsFromEntranceToResultAndRestarts()
	{
		PhotonPlayer bob = Online("Bob");
		// One second lets Bob's avatar appear with his nickname; the round clock starts at 600.
		Run(1);
		CRPlayerInfo bobInfo = GameObject.Find("Avatar(Clone)").GetComponent<CRPlayerInfo>();
		Assert.Equal("Bob", bobInfo.mNickName);
		Assert.Equal(600f, mm.mGameRoundTimeRest);

		// Entering opens the door ("edoor" 1) and moves the player to Start.
		Enter();
		Step();
		Assert.Equal(1, PhotonNetwork.room.customProperties["edoor"]);
		Assert.Equal(Pos("SpawnPosition/Start"), player.transform.position);
		Assert.Equal(Pos("SpawnPosition/EntrancePosition"), Pos("startroom/Entrance"));
		// After 31 s all roof colliders are off while the room still accepts players; some time
		// later it closes.
		Run(31);
		Assert.All(Object.FindObjectsOfType(typeof(BoxCollider)), c => Assert.False(((Collider)c).enabled));
		Assert.True(PhotonNetwork.room.open);
		Run(100);
		Assert.False(PhotonNetwork.room.open);
		Run(150);
		// The 20 s warning appears while the player is still at Start; 21 s later the player is in
		// the arena.
		Assert.Contains("20 seconds until arena death match!", mm.mMessageList);
		Assert.Equal(Pos("SpawnPosition/Start"), player.transform.position);
		Run(21);
		Assert.Equal(Pos("SpawnPosition/Battle"), player.transform.position);

		Run(293);
		// When the clock runs out the player ends with mWinOrLose 1, but the round waits until
		// every player has ended.
		Assert.Equal(CRConnectStatus.EndGame, info.mConnnectStatus);
		Assert.Equal(1, info.mWinOrLose);
		Assert.False(mm.mAllIsGameEnd);
		// Once Bob ends too, the die and lose panels appear after about five seconds, with the
		// lose sound, and the room reopens.
		bob.SetCustomProperties(Props("Bob", connect: CRConnectStatus.EndGame));
		Run(4);
		Assert.False(panels[3].activeSelf);
		Run(1);
		Assert.True(panels[3].activeSelf && panels[1].activeSelf && !panels[0].activeSelf);
		Assert.Contains(clips[1], game.audio.played);
		Assert.True(PhotonNetwork.room.open);
		// Lowering local hp after the end still leaves the published hp at 100.
		info.mHp = 1;
		Run(1);
		Assert.Equal(100, PhotonNetwork.player.customProperties["hp"]);

		// Restart reloads "CRScene1" after more than 4.5 s but within 5.5 s, stays in the room and
		// resets the door to 0.
		menu.GenCRRestartEvent();
		Run(4.5f);
		Assert.Single(EngineHost.loadedLevels);
		Run(1);
		Assert.Equal(new[] { "CRScene1", "CRScene1" }, EngineHost.loadedLevels);
		Assert.True(PhotonNetwork.inRoom);
		Assert.Equal(0, PhotonNetwork.room.customProperties["edoor"]);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DeathEndsThePlayersRoundWhichIsLostWhileAnotherLives(bool otherAlive)
	{
		PhotonPlayer bob = Online("Bob");
		Enter();
		Run(10);
		// A fatal hit shows the killed panel and publishes status 2.
		me.DamageToPlayerStrOnline("2@100");
		Run(5);
		Assert.True(panels[2].activeSelf);
		Assert.Equal(2, PhotonNetwork.player.customProperties["status"]);
		bob.SetCustomProperties(Props("Bob", otherAlive ? CRSurvivalStatus.Alive : CRSurvivalStatus.Dead, CRConnectStatus.EndGame));
		Run(590);
		Assert.Equal(CRConnectStatus.EndGame, info.mConnnectStatus);
		// Bob alive means a lost round with no coins; Bob dead means a win worth 20 coins and one
		// counted victory.
		Assert.Equal(otherAlive, panels[1].activeSelf);
		Assert.Equal(!otherAlive, panels[0].activeSelf);
		Assert.Equal(otherAlive ? 0 : 20, UserDataKit.GetCoins());
		Assert.Equal(otherAlive ? 0 : 1, UserDataController.GetVictoryRoundNum());
		Assert.Contains(clips[otherAlive ? 1 : 0], game.audio.played);
	}

	[Fact]
	public void RobberReachingTheEscapeWinsForRobbersWhileInGame()
	{
		Online("Bob");
		Collider c = player.GetComponent<CharacterController>();
		// The escape is ignored while paused; after resuming it ends the round with robbers
		// (result2) winning and result1 losing.
		menu.GenGamePausedEvent();
		escape.SendMessage("OnTriggerEnter", c);
		Assert.Null(PhotonNetwork.room.customProperties["result2"]);
		menu.GenGameResumeEvent();
		escape.SendMessage("OnTriggerEnter", c);
		Assert.Equal((int)CRWinOrLoseStatus.CRWin, PhotonNetwork.room.customProperties["result2"]);
		Assert.Equal((int)CRWinOrLoseStatus.CRLose, PhotonNetwork.room.customProperties["result1"]);
		Assert.Equal(CRConnectStatus.EndGame, info.mConnnectStatus);
		Assert.Equal((int)CRWinOrLoseStatus.CRWin, info.mWinOrLose);
	}

	[Fact]
	public void ClientFollowsTheMastersDoorClockAndResultAndAfterARestartWaitsForTheMastersNewRound()
	{
		// Bob makes the room, with "round" 1, so this client joins as a client (mServerOrClient
		// 1).
		Room room = PhotonServer.AddRoom("room", 4, new Hashtable { {"round", 1} });
		PhotonServer.Join(room, "Bob").SetCustomProperties(Props("Bob"));
		PhotonNetwork.ConnectUsingSettings("v2.4");
		PhotonNetwork.JoinRoom("room");
		EngineHost.Frame();
		LoadRound();
		Run(1);
		Assert.Equal(1, info.mServerOrClient);
		// A client takes the door and the clock from room properties rather than its own timer.
		room.SetCustomProperties(new Hashtable { {"edoor", 1}, {"time", 300f} });
		Step();
		Assert.Equal(Pos("SpawnPosition/Start"), player.transform.position);
		Assert.Equal(300f, mm.mGameRoundTimeRest);
		// result2 set to 0 ends this client's round with mWinOrLose 0.
		room.SetCustomProperties(new Hashtable { {"result2", 0} });
		Step();
		Assert.Equal(CRConnectStatus.EndGame, info.mConnnectStatus);
		Assert.Equal(0, info.mWinOrLose);

		menu.GenCRRestartEvent();
		Run(6);
		Assert.Equal(2, EngineHost.loadedLevels.Count);
		// After the reload the client starts a fresh InGame state with the door closed and 600 s
		// left.
		Assert.True(info.mConnnectStatus == CRConnectStatus.InGame && mm.mEDoorOpenOrClose == 0 && mm.mGameRoundTimeRest == 600f);
		// The master clears both results and bumps "round"; a later door and clock update must not
		// end the new round again.
		room.SetCustomProperties(new Hashtable { {"edoor", 0}, {"time", 600f}, {"result1", null}, {"result2", null}, {"round", 2} });
		Step();
		room.SetCustomProperties(new Hashtable { {"edoor", 1}, {"time", 590f} });
		Step();
		Assert.True(info.mConnnectStatus == CRConnectStatus.InGame && mm.mGameRoundTimeRest == 590f);
	}

	[Fact]
	public void MenuEventsSetTheGameStateAndChatGoesToEveryone()
	{
		PhotonPlayer bob = Online("Bob");
		PlayerPrefs.SetString("LocalMultiplayerNickName", "Ann");
		menu.GenGameOverEvent();
		Assert.Equal(CRGameState.GameOver, game.m_Gamestate);
		menu.GenGamePlayEvent();
		Assert.Equal(CRGameState.InGame, game.m_Gamestate);
		menu.GenGamePausedEvent();
		Assert.Equal(CRGameState.GamePause, game.m_Gamestate);
		menu.GenGameRestartEvent();
		Assert.Equal(CRGameState.InGame, game.m_Gamestate);

		menu.chatInputLabel.text = "hi";
		menu.GenSendMsgEvent();
		// Chat is sent as "nick : text" with the nickname from PlayerPrefs.
		Assert.Equal("Ann : hi", PhotonServer.sentToOthers.Find(e => e.code == 1 && e.receiver == bob).content);
		PhotonServer.RaiseEvent(bob, 1, "Bob : yo");
		Run(2);
		// Received chat stays hidden until isShowChatText is set, and then the lines are joined
		// with newlines.
		Assert.Equal("", menu.chatTextLabel.text);
		menu.isShowChatText = true;
		EngineHost.Frame();
		Assert.Equal("Ann : hi\nBob : yo", menu.chatTextLabel.text);
	}

	CRDoor Door()
	{
		// Tilted 90° about X so a turn about world Z differs from one about the door's own axis.
		GameObject d = new GameObject("Door");
		d.transform.rotation = Quaternion.Euler(90, 0, 0);
		return d.AddComponent<CRDoor>();
	}

	[Fact]
	public void DoorTurnsNinetyDegreesAboutWorldZAndBack()
	{
		CRDoor door = Door();
		Vector3 up = door.transform.rotation * Vector3.up;
		door.DoorOpen();
		// Opening turns the door 90° about world Z; closing brings its up vector back.
		Assert.Equal(Quaternion.Euler(0, 0, 90) * up, door.transform.rotation * Vector3.up);
		door.DoorClose();
		Assert.Equal(up, door.transform.rotation * Vector3.up);
	}

	[Fact]
	public void OpeningAnOpenDoorDoesNothingAndUpdateHoldsItsState()
	{
		CRDoor door = Door();
		door.DoorOpen();
		Quaternion open = door.transform.rotation;
		// The rotation is reset by hand to show that a second DoorOpen does not rotate again.
		door.transform.rotation = Quaternion.identity;
		door.DoorOpen();
		Assert.Equal(Vector3.up, door.transform.rotation * Vector3.up);
		// Within ten 1/60 s frames, Update puts the door back to its open rotation.
		EngineHost.Run(10f / 60);
		Assert.Equal(open * Vector3.up, door.transform.rotation * Vector3.up);
	}
}
