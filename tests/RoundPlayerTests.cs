/*
 * Exercises the local player in the round scene that RoundTest builds: prop pickups and the events
 * that announce them, damage strings, hunger, water and falls, the sprint potion buttons,
 * spectating after death, weapon switching and how other players' avatars show their info. Each
 * test first loads the scene, either offline through LoadRound or in a room through Online, where
 * this client created the room. It then drives the scene with trigger messages, events raised by a
 * second peer through PhotonServer and 0.25 s frames. Results are read from components, player and
 * room properties, and the events PhotonServer recorded as sent to others.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class RoundPlayerTests : RoundTest
{
	/// <summary>
	/// Builds a loose prop named "Prop" plus its index so GameObject.Find can locate it later; the
	/// index becomes the dynamic id that pickup events carry first, and the AudioSource is where
	/// the eat sound is checked.
	/// </summary>
	CRProp Prop(CRPropType type, int index)
	{
		GameObject go = new GameObject("Prop" + index);
		go.AddComponent<AudioSource>();
		CRProp prop = go.AddComponent<CRProp>();
		prop.m_Proptype = type;
		prop.m_DynamicIndex = index;
		prop.m_EatPropVoice = clips[2];
		return prop;
	}

	[Fact]
	public void PlayerPicksUpTakesDamageHealsDiesAndIsSent()
	{
		PlayerPrefs.SetString("LocalMultiplayerNickName", "Ann");
		PhotonPlayer bob = Online("Bob");
		CRProp sword = Prop(CRPropType.PropSword, 5);
		// Delivers the trigger message directly, as if the player's controller had walked into the
		// prop.
		sword.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		Assert.Equal(1, me.m_STProps[(int)CRPropType.PropSword].PropNum);
		// Pickup event code 2 carries the prop's dynamic index and then a kind code: 5 is the
		// sword's index and 2 its code, while the bow gives 3 in the next test.
		Assert.Equal(new[] { 5, 2 }, (int[])PhotonServer.sentToOthers.Find(e => e.code == 2).content);
		Assert.Contains(clips[2], sword.audio.played);
		Prop(CRPropType.PropFood1, 9);
		// Bob reports taking prop 9 with kind code 20; since this client made the room it is
		// master, removes prop 9 and answers Bob alone with code 3.
		PhotonServer.RaiseEvent(bob, 2, new[] { 9, 20 });
		Run(1);
		// Unity's overloaded == treats a destroyed object as null, so this checks that both the
		// sword picked up here and Bob's prop 9 are gone.
		Assert.True(sword == null && GameObject.Find("Prop9") == null);
		Assert.Equal("20", PhotonServer.sentToOthers.Find(e => e.code == 3 && e.receiver == bob).content);
		// Only the sword reaches the local prop list; Bob's food pickup is not credited here.
		Assert.Equal("sword", Assert.Single(me.m_Propslist).PropIconName);

		// This hit comes before the entrance trigger and is expected to do nothing: only the
		// second hit counts, so hp is 100 - 30 = 70.
		me.DamageToPlayerStrOnline("2@30");
		Enter();
		Step();
		me.DamageToPlayerStrOnline("2@30");
		Run(2.5f);
		Assert.Equal(70, PhotonNetwork.player.customProperties["hp"]);
		// Ten seconds later blood is 80, the same +10 recovery the hunger test sees from 60 to 70.
		Run(10);
		Assert.Equal(80, me.getBlood());

		// Position at the moment of death, where the dropped prop is expected to appear.
		Vector3 at = player.transform.position;
		me.DamageToPlayerStrOnline("2@100");
		Step();
		// The death drop is a clone of the "Prop" prefab made in Build, placed where the player
		// stood.
		Assert.Equal(at, GameObject.Find("Prop(Clone)").transform.position);
		// The body is moved to PositionDead, which Build places at x = 30.
		Assert.Equal(Pos("SpawnPosition/PositionDead"), player.transform.position);
		Assert.True(info.mStatus == CRSurvivalStatus.Dead && info.mWinOrLose == 1 && panels[2].activeSelf);
		// The die voice (clips[4]) must be the last sound the player's source played.
		Assert.Equal(clips[4], player.audio.played[player.audio.played.Count - 1]);
		// The kill notice goes out as chat code 1, using the nickname stored in PlayerPrefs at the
		// start.
		Assert.Equal("Ann was killed!", PhotonServer.sentToOthers.FindLast(e => e.code == 1).content);
	}

	[Fact]
	public void PropDroppedAtADeathIsInEveryPlayersSceneAndGoesForAllWhenPickedUp()
	{
		PhotonPlayer bob = Online("Bob");
		// Drop event code 6 carries {0, position, dynamic index}; the receiver spawns a Prop clone
		// there with that index.
		PhotonServer.RaiseEvent(bob, 6, new object[] { 0, new Vector3(1, 2, 3), 1205 });
		Step();
		CRProp bobs = GameObject.Find("Prop(Clone)").GetComponent<CRProp>();
		Assert.True(bobs.transform.position == new Vector3(1, 2, 3) && bobs.m_DynamicIndex == 1205);
		bobs.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		Assert.Equal(1, me.m_STProps[(int)CRPropType.PropBow].PropNum);
		Assert.Equal(new[] { 1205, 3 }, (int[])PhotonServer.sentToOthers.Find(e => e.code == 2).content);
		Enter();
		Step();
		me.DamageToPlayerStrOnline("2@100");
		Step();
		CRProp mine = GameObject.Find("Prop(Clone)").GetComponent<CRProp>();
		// This client's own death drop is announced to Bob in the same three-item layout.
		Assert.Equal(new object[] { 0, mine.transform.position, mine.m_DynamicIndex }, (object[])PhotonServer.sentToOthers.Find(e => e.code == 6 && e.receiver == bob).content);
		// Bob taking the dropped prop makes the master destroy it and reply with code 3 and the
		// bow's code as text.
		PhotonServer.RaiseEvent(bob, 2, new[] { mine.m_DynamicIndex, 3 });
		Step();
		Assert.True(mine == null);
		Assert.Equal("3", PhotonServer.sentToOthers.Find(e => e.code == 3 && e.receiver == bob).content);
	}

	[Fact]
	public void MalformedDamageStringsAreIgnored()
	{
		LoadRound();
		Enter();
		Step();
		// Each string lacks a separator, an amount, a numeric amount or a non-negative one; none
		// may change blood.
		foreach (string s in new[] { "2", "2@", "2@x", "2@-5" })
			me.DamageToPlayerStrOnline(s);
		Assert.Equal(100, me.getBlood());
	}

	[Fact]
	public void ClientPickupIsCreditedByTheMasterAndByItselfOnceItIsMaster()
	{
		// Bob creates the room first, so this client joins as a non-master.
		PhotonPlayer bob = PhotonServer.Join(PhotonServer.AddRoom("room", 4, null), "Bob");
		PhotonNetwork.ConnectUsingSettings("v2.4");
		PhotonNetwork.JoinRoom("room");
		EngineHost.Frame();
		LoadRound();
		Prop(CRPropType.PropBow, 4).SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		// As a client the pickup is not credited until the master confirms it.
		Assert.Equal(0, me.m_STProps[(int)CRPropType.PropBow].PropNum);
		// Bob's code 3 reply with the bow's code credits one bow.
		PhotonServer.RaiseEvent(bob, 3, "3");
		EngineHost.Frame();
		Assert.Equal(1, me.m_STProps[(int)CRPropType.PropBow].PropNum);
		// Once Bob leaves, this client becomes master and credits its next pickup without waiting
		// for a reply.
		PhotonServer.Leave(bob);
		EngineHost.Frame();
		Prop(CRPropType.PropBow, 5).SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		Assert.Equal(2, me.m_STProps[(int)CRPropType.PropBow].PropNum);
	}

	[Fact]
	public void HungerFallsFoodFillsItAndWaterAndFallsHurt()
	{
		LoadRound();
		// Ten minutes without food leave hunger at 50.
		Run(600);
		Assert.Equal(50, me.m_Hunger);
		// With no food held the food button is hidden, and pressing it leaves hunger unchanged.
		Assert.False(hud.foodBtn[0].gameObject.activeSelf);
		hud.FoodBtnPressed(1);
		Assert.Equal(50, me.m_Hunger);
		// Kind codes go in as strings, the same text the code 3 reply carries.
		me.PickUpOneProp("20");
		me.PickUpOneProp("21");
		Run(1.5f);
		Assert.Equal("1", hud.foodBtn[1].GetComponentInChildren<UILabel>().text);
		hud.FoodBtnPressed(1);
		// The first food adds 35 (50 to 85); the second brings hunger to 100.
		Assert.Equal(85, me.m_Hunger);
		hud.FoodBtnPressed(2);
		Assert.Equal(100, me.m_Hunger);

		me.setBlood(60);
		Run(10);
		Assert.Equal(70, me.getBlood());
		// Below y = 0 counts as water: three seconds there take blood from 70 to 55.
		player.transform.position = new Vector3(0, -1, 0);
		Run(3);
		Assert.Equal(55, me.getBlood());
		player.transform.position = new Vector3(0, 50, 0);
		CharacterController cc = player.GetComponent<CharacterController>();
		cc.velocity = new Vector3(0, -10, 0);
		// Eight 0.25 s frames at 10 units/s drop the player 20 units; no damage is taken while
		// still moving.
		for (int i = 0; i < 8; i++)
		{
			player.transform.position += cc.velocity * 0.25f;
			Step();
		}
		Assert.Equal(55, me.getBlood());
		cc.velocity = Vector3.zero;
		Step();
		// Landing applies the fall damage: (int)(110 * 2.25 / 7) = (int)35.36 = 35, so blood ends
		// at 20.
		Assert.Equal(55 - (int)(110 * 2.25f / 7), me.getBlood());
	}

	/// <summary>
	/// Finds the avatar whose CRPlayerInfo has this nickname and returns its child at the path, or
	/// null when no avatar matches.
	/// </summary>
	static Transform Avatar(string nick, string path)
	{
		foreach (CRPlayerInfo i in Object.FindObjectsOfType(typeof(CRPlayerInfo)))
			if (i.mNickName == nick)
				return i.transform.Find(path);
		return null;
	}

	/// <summary>
	/// Whether that avatar's follow camera is on; a missing avatar makes this throw instead of
	/// returning false.
	/// </summary>
	static bool Cam(string nick)
	{
		return Avatar(nick, "FollowCamera").GetComponent<Camera>().enabled;
	}

	[Fact]
	public void PotionRunsAndRefillsChangeViewFollowsLivePlayersAndCountdownPosts()
	{
		GrowthManagerKit.AddCurSprintPotionNum(2);
		PhotonPlayer bob = Online("Bob"), carl = Join("Carl");
		int runs = 0;
		// Counts OnRun events so the test can see how many runs the potion started.
		UICRSceneDirector.RunEventHandler run = () => runs++;
		UICRSceneDirector.OnRun += run;
		Step();
		Assert.Equal("2", hud.potionNumLabel.text);
		hud.OpenOnePotionBtnPressed();
		Assert.True(hud.potionNumLabel.text == "1" && GrowthManagerKit.GetCurSprintPotionNum() == 1);
		hud.UsingPotionBtnPressed();
		Run(150);
		Assert.Equal(1, runs);
		// Halfway through, the potion's fill sprite is expected to read 0.5.
		Assert.Equal(0.5f, hud.usingPotionFrontSprite.fillAmount, 2);
		hud.UsingPotionBtnPressed();
		Run(151);
		hud.UsingPotionBtnPressed();
		UICRSceneDirector.OnRun -= run;
		Assert.Equal(2, runs);
		// Sounds are compared by index; clips[0] is the same sound the no-potion test hears when
		// its tips appear.
		Assert.Equal(new[] { clips[1], clips[2], clips[0], clips[2] }, hud.audio.played);

		Enter();
		Step();
		me.DamageToPlayerStrOnline("1@100");
		Step();
		// Respawning while dead enters spectator mode, which should follow Bob's camera and turn
		// off Carl's and the local one.
		menu.GenRespawnEvent();
		Assert.True(Cam("Bob") && !Cam("Carl") && !player.GetComponentInChildren<Camera>().enabled);
		Assert.False(Avatar("Bob", "BloodBar/Name").GetComponent<MeshRenderer>().enabled);
		Assert.True(hud.changeViewBtn.gameObject.activeSelf && !hud.controlPanel.activeSelf);
		Assert.Contains("You are now in the Spectator Mode.", mm.mMessageList);
		hud.GenChangeViewEvent();
		Assert.True(Cam("Carl"));
		EngineHost.Run(1);
		Assert.True(Cam("Carl") && !Cam("Bob"));
		// With Bob and Carl both dead there is no live player to switch to, so the view stays on
		// Carl.
		bob.SetCustomProperties(Props("Bob", CRSurvivalStatus.Dead));
		carl.SetCustomProperties(Props("Carl", CRSurvivalStatus.Dead));
		Step();
		hud.GenChangeViewEvent();
		Assert.True(Cam("Carl"));

		// A three-second countdown is expected to post "3", "2" and "1" messages within 2.1 s.
		hud.ArenaDeathMatchCounter(3);
		EngineHost.Run(2.1f);
		Assert.Equal(new[] { "3", "2", "1" }, mm.mMessageList.FindAll(m => m.EndsWith(" seconds until arena death match!")).ConvertAll(m => m.Split(' ')[0]));
		Assert.True(menu.isShowChatText && !menu.chatInputPanel.activeSelf);
	}

	[Fact]
	public void PotionTipsPlayWithNoPotionLeftOrBeforeOpening()
	{
		// Offline with no potions, both buttons only show their tips and play clips[0].
		LoadRound();
		Step();
		hud.OpenOnePotionBtnPressed();
		hud.UsingPotionBtnPressed();
		Assert.True(hud.tapOpenPotionTip.activeSelf && hud.tapUsePotionTip.activeSelf);
		Assert.Equal(new[] { clips[0], clips[0] }, hud.audio.played);
		Assert.Equal("0", hud.potionNumLabel.text);
		// The tips are expected to hide again within 1.25 s.
		Run(1.25f);
		Assert.False(hud.tapOpenPotionTip.activeSelf || hud.tapUsePotionTip.activeSelf);
	}

	[Fact]
	public void SwitchSelectsTheWeaponAndAvatarsShowTheirs()
	{
		// Bob's avatar is published with weapon 3 and theme 1, which should show the Christmas bow
		// on Bob's hand.
		Online("Bob").SetCustomProperties(Props("Bob", weapon: 3, theme: 1));
		GameObject wm = weapons.gameObject;
		// Each weapon model exists in a plain and a "Christmas" variant so theme selection has
		// both to switch between.
		foreach (string m in new[] { "Bow/handother1/handright1/bow", "Club/handother1/handright1/mugun", "Sword/handother1/handright1/jian" })
		{
			At<MeshRenderer>(wm, m);
			At<MeshRenderer>(wm, m + "Christmas");
		}
		player.AddComponent<CRThemeWeaponSelect>();
		Step();
		// A switch request through CRInput names the target weapon by its icon name.
		CRInput.mInstance.m_bSwitch = true;
		CRInput.mInstance.m_PropIconName = "sword";
		Run(0.5f);
		// allWeapons follows Build's order Hand, Club, Sword, Bow, so index 2 is the sword.
		CRWeaponScript sword = weapons.allWeapons[2];
		Assert.True(sword.isSelected && sword.gameObject.activeSelf && !weapons.allWeapons[0].isSelected);
		Assert.Equal(new[] { clips[3], clips[3] }, weapons.audio.played);
		Assert.True(me.m_STProps[(int)CRPropType.PropSword].PropSelected);
		Assert.Equal(CRHandheldStatus.Sword, info.mWeaponType);

		Assert.True(Avatar("Bob", "Capsule/handother/handrightThemeChristmas/bow").gameObject.activeSelf);
		Assert.False(Avatar("Bob", "Capsule/handother/handrightThemeChristmas/hand").gameObject.activeSelf);
		Assert.False(Avatar("Bob", "Capsule/handother/handright").gameObject.activeSelf);
		// The local theme is normal, so only the plain bow renders.
		Assert.False(wm.transform.Find("Bow/handother1/handright1/bowChristmas").renderer.enabled);
		Assert.True(wm.transform.Find("Bow/handother1/handright1/bow").renderer.enabled);
	}

	[Fact]
	public void SwitchToTheWeaponHeldOnlyKeepsIt()
	{
		LoadRound();
		Step();
		CRInput.mInstance.m_bSwitch = true;
		// Asking for the weapon already held clears the switch flag, keeps the hand and plays one
		// take-in sound.
		CRInput.mInstance.m_PropIconName = "hand";
		Step();
		Assert.False(CRInput.mInstance.m_bSwitch);
		Assert.True(weapons.allWeapons[0].isSelected && weapons.allWeapons[0].gameObject.activeSelf);
		Assert.Single(weapons.audio.played);
	}

	[Fact]
	public void AvatarShowsNickHpAndSkinAndHandsWearTheSkin()
	{
		UserDataKit.AddCoins(5000);
		// Skin index 2 in the list is expected to give the local hands the texture "SkinHead_3".
		string skin = GrowthManagerKit.GetAllSkinNameList()[2];
		GrowthManagerKit.EnableSkinByName(skin);
		GrowthManagerKit.SetCurSettedSkin(skin);
		Online("Bob").SetCustomProperties(Props("Bob", hp: 60, skin: 4));
		CRExampleSkin hands = player.AddComponent<CRExampleSkin>();
		hands.handmaterial = new Material();
		hands.robberHandSkin = new Texture[20];
		for (int i = 0; i < 20; i++)
			hands.robberHandSkin[i] = new Texture { name = "SkinHead_" + (i + 1) };
		Run(1);
		Assert.Equal("SkinHead_3", hands.handmaterial.mainTexture.name);
		Transform bar = Avatar("Bob", "BloodBar");
		Assert.Equal("Bob", bar.Find("Name").GetComponent<TextMesh>().text);
		// For hp 60 the bar scales to 0.6 and shifts left by (0.6 - 1) / 2 = -0.2.
		Assert.Equal(new Vector3(-0.2f, 0, 0), bar.Find("blood").localPosition);
		Assert.Equal(0.6f, bar.Find("blood").localScale.x, 4);
		// The bar turns to face the local player's LookObject.
		Assert.Equal((Pos("Player/LookObject") - bar.position).normalized, bar.forward);
		foreach (string part in new[] { "handleft", "handright", "head", "trunk", "legleft", "legright" })
			Assert.Equal("SkinBody_5", Avatar("Bob", "Capsule/handother/" + part).renderer.material.name);
		Assert.Equal("SkinHat_5", Avatar("Bob", "Capsule/handother/head/hat").renderer.material.name);
	}
}
