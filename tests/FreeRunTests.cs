using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class FreeRunTests : EngineTest
{
	/// <summary>
	/// The parent must not be null, since its transform is read. Going through the parent setter
	/// keeps the new object's world position.
	/// </summary>
	static GameObject N(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// What the free-run scripts find; Spawn_i lies at x = i.
	static void Build(Game.Mode mode)
	{
		// Every object here is found by name. The audio sources keep a played list that Played
		// counts, and the labels hold the text the tests read.
		Add<Game>("Game").gameMode = mode;
		Add<UILabel>("Seconds");
		Add<AudioSource>("EnemyDieAudio");
		Add<AudioSource>("BulletHitAudio");
		Add<Renderer>("IsDied");
		Add<GUITexture>("PlayerBlood").enabled = false;
		Add<NGUI>("NGUI");
		Add<UIMenuDirector>("Menu");
		// The game-over panel is made and then hidden at once. The game-over test can then use a
		// non-null GameObject.Find as proof that it was shown again.
		Add<UIMenuDirectorExt>("Ext").mGameOverPanel = new GameObject("GameOver");
		GameObject.Find("GameOver").SetActive(false);
		GameObject esc = new GameObject("EscapePositionBloodMap");
		// One pass builds escape points at z = 10, 20, up to 80 under one parent. It adds Spawn_1
		// to Spawn_5 only while i <= 5, so the respawn checks expect x between 1 and 5.
		for (int i = 1; i <= 8; i++)
		{
			N("EscapePosition" + i, esc).transform.position = new Vector3(0, 0, 10 * i);
			if (i <= 5)
				new GameObject("Spawn_" + i).transform.position = new Vector3(i, 0, 0);
		}
		// PlayerPosition is the child that soldiers aim at, as the first test checks.
		GameObject p = new GameObject("ExampleCharacter");
		p.tag = "Player";
		N("PlayerPosition", p);
		p.AddComponent<CharacterController>();
		p.AddComponent<PlayerLogic>();
	}

	/// <summary>
	/// Each call makes a new Bullet prefab and soldier prefab, with the child objects that
	/// enemyLogic reads. The muzzle flash starts disabled and the launcher round visible. Only the
	/// clone placed at z is returned. Fired bullets show up as Bullet(Clone).
	/// </summary>
	static enemyLogic Soldier(string name, string tag, float z)
	{
		GameObject b = EngineHost.NewPrefab("Bullet"), s = EngineHost.NewPrefab(name);
		b.AddComponent<BulletEnemy>();
		s.tag = tag;
		N("Audio", s).AddComponent<AudioSource>();
		N("MuzzleFlash", N("FirePoint", s)).AddComponent<Renderer>().enabled = false;
		GameObject a = N("EnemyAnimation", s);
		a.AddComponent<Animation>();
		N("qiang_5_bullet", N("1_3", a)).AddComponent<Renderer>();
		N("TargetPosition", s);
		s.AddComponent<enemyLogic>().bullet = b.transform;
		return ((GameObject)Object.Instantiate(s, new Vector3(0, 0, z), Quaternion.identity)).GetComponent<enemyLogic>();
	}

	/// <summary>
	/// Throws if no object has the name; the count is how many times that source played.
	/// </summary>
	static int Played(string name)
	{
		return GameObject.Find(name).GetComponent<AudioSource>().played.Count;
	}

	static string Seconds { get { return GameObject.Find("Seconds").GetComponent<UILabel>().text; } }

	/// <summary>
	/// Each bullet hit costs 5 blood and plays BulletHitAudio once, so ending on 85 blood means 3
	/// plays. A soldier flees after losing 50 and dies at the next 50. The kill adds one to each
	/// counter and one coin, the soldier is gone within 2 s, and the player then respawns after the
	/// 5 second countdown.
	/// </summary>
	[Fact]
	public void FreeRun3SoldierShootsFleesAndDiesAndThePlayerDiesCountsDownAndRespawns()
	{
		EngineHost.RegisterScene("FreeRun3", () => { Build(Game.Mode.Bloodbath); Soldier("Enemy1", "EnemyTag", 20); });
		Application.LoadLevel("FreeRun3");
		EngineHost.Run(2f);
		PlayerLogic p = PlayerLogic.mInstance;
		enemyLogic s = enemyLogic.mInstance;
		Assert.Equal("PlayerPosition", s.target.name);
		Assert.InRange(p.blood, 1, 95);
		// Integer division: (100 - 85) / 5 = 3 hits.
		Assert.Equal((100 - p.blood) / 5, Played("BulletHitAudio"));

		s.SendMessage("decreaseBlood", 50);
		EngineHost.Frame();
		Assert.StartsWith("EscapePosition", s.target.name);
		s.SendMessage("decreaseBlood", 50);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Game.mInstance.IKillEnemyNum, Game.mInstance.WeKillEnemyNumInTeamMode, UserDataKit.GetCoins() });
		Assert.Equal("dead", s.enemyAnimation.animation.played.Last());
		EngineHost.Run(2f);
		Assert.True(s == null);

		p.PlayerDamage(p.blood);
		GUITexture flash = GameObject.Find("PlayerBlood").GetComponent<GUITexture>();
		Assert.True(flash.enabled);
		EngineHost.Frame();
		CharacterController cc = p.GetComponent<CharacterController>();
		Assert.True(p.bDied && GameObject.Find("IsDied").renderer.enabled && !cc.enabled);
		Assert.Equal(9, p.PeopleNum);
		Assert.Equal("5", Seconds);
		EngineHost.Run(5.1f);
		Assert.Equal(100, p.blood);
		Assert.False(p.bDied || GameObject.Find("IsDied").renderer.enabled || flash.enabled || !cc.enabled);
		Assert.Equal("", Seconds);
		Assert.InRange(p.transform.position.x, 1, 5);
	}

	/// <summary>
	/// Builds the scene directly, so no level load is involved. While paused no bullet is fired. A
	/// kill through ReceiveDamage counts for the team and for the player's killedNum but not for
	/// IKillEnemyNum or coins. Any hit after death is ignored.
	/// </summary>
	[Fact]
	public void HitsAfterDeathAndWhilePausedAreIgnored()
	{
		Build(Game.Mode.Bloodbath);
		enemyLogic s = Soldier("Enemy1", "EnemyTag", 20);
		PlayerLogic p = PlayerLogic.mInstance;
		UIMenuDirector.mInstance.GenGamePausedEvent();
		EngineHost.Run(1f);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		UIMenuDirector.mInstance.GenGameResumeEvent();
		s.ReceiveDamage(100);
		s.ReceiveDamage(10);
		s.decreaseBlood(10);
		EngineHost.Run(1f);
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { Game.mInstance.WeKillEnemyNumInTeamMode, Game.mInstance.IKillEnemyNum, UserDataKit.GetCoins(), p.killedNum });

		// 40 + 60 = 100 kills the player, so the three later hits leave blood at 0 and add no
		// BulletHitAudio play: 2 plays, one for each killing hit.
		p.PlayerDamageStrOnline("2@40");
		p.PlayerDamageOnline("60");
		EngineHost.Frame();
		p.PlayerDamage(5);
		p.PlayerDamageOnline("5");
		p.PlayerDamageStrOnline("2@5");
		EngineHost.Frame();
		Assert.Equal(new[] { 0, 2, 9, 1 }, new[] { p.blood, Played("BulletHitAudio"), p.PeopleNum, Played("EnemyDieAudio") });
	}

	/// <summary>
	/// The countdown label is driven by lastDateTime, not game time. Setting lastDateTime to k +
	/// 0.5 s ago shows 5 - k: k = 2 shows "3", and k = 5 clears it. With PeopleNum at 0, a death
	/// ends with the game-over panel shown instead of a respawn.
	/// </summary>
	[Fact]
	public void CountdownFollowsTheWallClockAndNoPeopleLeftIsGameOver()
	{
		Build(Game.Mode.Team);
		PlayerLogic p = PlayerLogic.mInstance;
		EngineHost.Frame();
		Assert.InRange(p.transform.position.x, 1, 2);
		p.PlayerDamage(100);
		EngineHost.Frame();
		for (int k = 0; k <= 5; k++)
		{
			p.lastDateTime = System.DateTime.Now.AddSeconds(-k - 0.5);
			EngineHost.Frame();
			Assert.Equal(k < 5 ? (5 - k).ToString() : "", Seconds);
		}
		EngineHost.Run(5f);
		Assert.InRange(p.transform.position.x, 1, 2);
		p.PeopleNum = 0;
		p.PlayerDamage(100);
		EngineHost.Run(6f);
		Assert.True(GameObject.Find("GameOver") != null && p.bDied);
	}

	/// <summary>
	/// The fixed seed makes the random target and spawn choices repeat on each run. The friend sits
	/// at z = 5 and six enemies at z = 10 to 15. After two frames the friend aims at an enemy's
	/// TargetPosition. The enemies are split between the player and the friend.
	/// </summary>
	[Fact]
	public void TeamSoldiersTargetTheOtherSideOrThePlayerFleeInTheirBandAndCountDeaths()
	{
		Random.seed = 3;
		Build(Game.Mode.Team);
		enemyLogic f = Soldier("Friend", "FriendTag", 5);
		enemyLogic[] e = Enumerable.Range(0, 6).Select(i => Soldier("Enemy2", "EnemyTag", 10 + i)).ToArray();
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal("TargetPosition", f.target.name);
		Assert.Equal(new[] { "PlayerPosition", "TargetPosition" }, e.Select(x => x.target.name).Distinct().OrderBy(n => n));

		// Expected fleeing: the friend after losing 20, enemy 1 after 50, and neither enemy 0
		// after 30 nor enemy 2 after 40. The friend's hiding target must stay the same for 1.5 s.
		f.ReceiveDamage(20);
		e[0].ReceiveDamage(30);
		e[1].decreaseBlood(50);
		e[2].decreaseBlood(40);
		EngineHost.Frame();
		Transform hide = f.target;
		EngineHost.Run(1.5f);
		Assert.Same(hide, f.target);
		Assert.InRange(f.blood, 1, 75);
		Assert.Equal(new[] { true, false, true, false }, new[] { f.bEscape, e[0].bEscape, e[1].bEscape, e[2].bEscape });

		// Expected tallies: the friend's death gives EnemyKillWe 1. The ReceiveDamage kill and the
		// decreaseBlood kill give WeKill 2 and killedNum 2. Only decreaseBlood adds IKill 1 and 1
		// coin.
		f.ReceiveDamage(100);
		e[0].ReceiveDamage(100);
		e[1].decreaseBlood(100);
		Assert.Equal(new[] { 1, 2, 1, 2, 1 }, new[] { Game.mInstance.EnemyKillWeNumInTeamMode, Game.mInstance.WeKillEnemyNumInTeamMode, Game.mInstance.IKillEnemyNum, PlayerLogic.mInstance.killedNum, UserDataKit.GetCoins() });

		// Soldiers whose other side is gone, enemies with no friends and then a friend with no enemies, don't throw
		EngineHost.Run(1f);
		foreach (enemyLogic x in e)
			x.ReceiveDamage(100);
		EngineHost.Run(2.1f);
		Soldier("Friend", "FriendTag", 5);
		EngineHost.Run(1f);
	}

	/// <summary>
	/// The first bullet is expected about 57 to 62 frames in. With the shot the flash shows and the
	/// launcher round hides. The flash goes within 0.05 s, and the round comes back within a
	/// further second.
	/// </summary>
	[Fact]
	public void Enemy4FiresAtItsRateWithAFlashAndHidesItsLauncherRoundForASecond()
	{
		Build(Game.Mode.Bloodbath);
		enemyLogic s = Soldier("Enemy4", "EnemyTag", 20);
		for (int i = 0; i < 200 && GameObject.Find("Bullet(Clone)") == null; i++)
			EngineHost.Frame();
		Assert.InRange(Time.frameCount, 57, 62);
		Renderer flash = s.muzzleFlash.renderer, round = s.transform.Find("EnemyAnimation/1_3/qiang_5_bullet").renderer;
		Assert.True(flash.enabled && !round.enabled);
		Assert.Single(s.transform.Find("Audio").GetComponent<AudioSource>().played);
		EngineHost.Run(0.05f);
		Assert.False(flash.enabled || round.enabled);
		EngineHost.Run(1f);
		Assert.True(round.enabled);
	}

	/// <summary>
	/// Event code 4 carries the object name, the method and an "id@damage" argument. The
	/// team-mate's 60 is skipped and the foe's two 60s kill the player, so the only message sent is
	/// AddOneKill with my ID, back to the foe.
	/// </summary>
	[Fact]
	public void OnlineHitsSkipTeamMatesAndAKillingHitCreditsTheShooter()
	{
		PhotonNetwork.ConnectUsingSettings("1");
		Room r = PhotonServer.AddRoom("r", 4, null);
		PhotonPlayer mate = PhotonServer.Join(r, "mate"), foe = PhotonServer.Join(r, "foe");
		mate.SetCustomProperties(new Hashtable { { "team", (int)TeamType.Cop } });
		foe.SetCustomProperties(new Hashtable { { "team", (int)TeamType.Robber } });
		PhotonNetwork.playerName = "me";
		PhotonNetwork.JoinRoom("r");
		Build(Game.Mode.LocalOnline);
		CNRMultiplayerManager m = Add<CNRMultiplayerManager>("CNR");
		PlayerLogic p = PlayerLogic.mInstance;
		EngineHost.Frame();
		Assert.Equal(TeamType.Cop, m.myPlayerInfo.mTeam);
		Assert.InRange(p.transform.position.x, 1, 2);
		foreach (PhotonPlayer from in new[] { mate, foe, foe })
		{
			PhotonServer.RaiseEvent(from, 4, new[] { "ExampleCharacter", "PlayerDamageStrOnline", from.ID + "@60" });
			EngineHost.Frame();
		}
		PhotonServer.SentEvent sent = Assert.Single(PhotonServer.sentToOthers);
		Assert.Equal(new[] { "ExampleCharacter", "AddOneKill", PhotonNetwork.player.ID.ToString() }, sent.content);
		Assert.Equal(new object[] { foe, (byte)4, 0 }, new object[] { sent.receiver, sent.code, p.blood });

		// The kill received over the network and the direct call after switching to LocalWiFi add
		// one each: worldwide total 1, Wi-Fi total 1, killedNum 2. The second message goes to the
		// mate.
		PhotonServer.RaiseEvent(foe, 4, new[] { "ExampleCharacter", "AddOneKill", foe.ID.ToString() });
		EngineHost.Frame();
		m.multiplayerMode = MultiMode.LocalWiFi;
		p.AddOneKill(foe.ID.ToString());
		Assert.Equal(new object[] { "me killed foe", mate, 5, 1, 1, 2 }, new object[] { PhotonServer.sentToOthers[1].content, PhotonServer.sentToOthers[1].receiver, UserDataKit.GetCoins(), PlayerPrefs.GetInt("tTotalKillInWorldwideMultiplayer"), PlayerPrefs.GetInt("tTotalKillInLocalWifiMultiplayer"), p.killedNum });
	}

	/// <summary>
	/// After 14.9 s of the loaded scene the HUD messages take effect within one frame. The gun name
	/// "Blaser R93" gives the AWP sprite and weapon type. One click costs the NPC 5 health, drawn
	/// as red 95 over black 100, and the NPC turns to face the player.
	/// </summary>
	[Fact]
	public void FreeRun4HudFollowsTheGunPropsAppearSpinAndGoAndTheNpcLosesHpByClicks()
	{
		EngineHost.RegisterScene("FreeRun4", () =>
		{
			Build(Game.Mode.Team);
			Add<UILabel>("Bullets");
			Add<UISprite>("SwitchButtonBackground");
			GameObject props = new GameObject("PropBullet"), ammo = EngineHost.NewPrefab("Ammo");
			for (int i = 1; i <= 4; i++)
				N("PropBulletPosition", N("" + i, props)).transform.position = new Vector3(0, i, 0);
			ammo.AddComponent<PropsRotation>();
			Add<PropLogic>("Props").goPropBullet = ammo;
			Add<Camera>("Camera").tag = "MainCamera";
			NPC npc = Add<NPC>("Npc");
			npc.gameObject.AddComponent<BoxCollider>();
			npc.transform.position = new Vector3(0, 0, 10);
			npc.name = "Guard";
			npc.blood_red = new Texture2D(100, 8) { name = "red" };
			npc.blood_black = new Texture2D(100, 8) { name = "black" };
		});
		Application.LoadLevel("FreeRun4");
		EngineHost.Run(14.9f);
		GameObject hud = GameObject.Find("NGUI");
		hud.SendMessage("receiveBullets", "12 | 30");
		hud.SendMessage("receiveGunName", "Blaser R93");
		GameObject.Find("Npc").SendMessage("OnMouseDown");
		// Clearing the list leaves only the OnGUI calls of the next frame.
		EngineHost.guiCalls.Clear();
		EngineHost.Frame();
		Assert.Equal(new object[] { "12 | 30", "AWP", WeaponType.AWP }, new object[] { GameObject.Find("Bullets").GetComponent<UILabel>().text, GameObject.Find("SwitchButtonBackground").GetComponent<UISprite>().spriteName, PlayerLogic.mInstance.mWeaponType });
		Assert.Equal(new[] { "DrawTexture(black 100)", "DrawTexture(red 95)", "Label(Guard)" }, EngineHost.guiCalls);
		Transform npcT = GameObject.Find("Npc").transform;
		Assert.Equal((GameObject.Find("ExampleCharacter").transform.position - npcT.position).normalized.ToString(), npcT.forward.ToString());
		Assert.Null(GameObject.Find("Ammo(Clone)"));

		// Ammo appears between 14.9 and 15.1 s at one of the four prop points, y = 1 to 4. It
		// turns 190° per second. It is still there 28.7 s later and gone 0.3 s after that, so it
		// lasts about 30 s.
		EngineHost.Run(0.2f);
		GameObject a = GameObject.Find("Ammo(Clone)");
		Assert.InRange(a.transform.position.y, 1, 4);
		float y = a.transform.eulerAngles.y;
		EngineHost.Run(1f);
		Assert.InRange((a.transform.eulerAngles.y - y + 360) % 360, 189.5f, 190.5f);
		EngineHost.Run(28.7f);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(PropsRotation)).Length);
		EngineHost.Run(0.3f);
		Assert.True(a == null);
	}

	/// <summary>
	/// noClips follows only a leading '0': "0 | 10" and "0" set it, while "5 | 10", "NA" and "7"
	/// clear it, without the rest of the text being parsed.
	/// </summary>
	[Fact]
	public void BulletsLabelMarksNoClipsForAZeroCount()
	{
		Build(Game.Mode.Bloodbath);
		EngineHost.Frame();
		foreach (string b in new[] { "0 | 10", "5 | 10", "NA", "0", "7" })
		{
			NGUI.mInstance.SendMessage("receiveBullets", b);
			Assert.Equal(b[0] == '0', NGUI.mInstance.noClips);
		}
	}
}
