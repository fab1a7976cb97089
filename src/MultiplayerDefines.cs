/*
 * Value-only enums for multiplayer session setup and play; ConnectStatus, TeamType and MultiMode
 * repeat the names and numbers of CRConnectStatus, CRTeamType and CRMultiMode, so a cast between
 * each pair keeps its meaning.
 */
using UnityEngine;

public enum ConnectStatus {
	Nil = 1,
	ConnectedToServer = 2,
	Ready = 3,
	WaitForOtherPlayers = 4,
	InGame = 5,
	EndGame = 6,
	DisconnectedToServer = 7,
}

public enum GameKitSessionMode {
	Server = 0,
	Client = 1,
	Peer = 2,
}

internal enum JoinType {
	CreateGame = 0,
	JoinGame = 1,
	JoinRandomGame = 2,
}

public enum MSD_SubScene {
	Choice = 0,
	Local = 1,
	WorldWide = 2,
	Loading = 3,
}

public enum MSD_SubSceneInWorldWide {
	RoomChoice = 0,
	RoomCreate = 1,
}

public enum MsgType {
	AllPlayers = 1,
	TeamOnly = 2,
	System = 3,
	FromMyself = 4,
}

public enum MultiMode {
	LocalWiFi = 0,
	PhotonCloudOnline = 1,
}

public enum MultiplayerSelectSceneType {
	Local = 0,
	Worldwide = 1,
}

public enum PlayerStatus {
	idle = 1,
	walk = 2,
	fire = 3,
	dead = 4,
	knifeFire = 5,
}

public enum TeamType {
	Nil = 0,
	Cop = 1,
	Robber = 2,
}

public enum WWServerList {
	Default = 0,
	US = 1,
	EU = 2,
	ASIA = 3,
	JP = 4,
}

public enum WeaponType {
	Nil = 0,
	Deagle = 1,
	M67 = 2,
	STW_25 = 3,
	M87T = 4,
	MP5KA4 = 5,
	RPG = 6,
	AWP = 7,
	BallisticKnife = 8,
}

/// <summary>
/// beattack = 6 shifts every later member up by one against CRActionStatus, so sitDown = 7 while
/// SitDown = 6; a numeric cast between the two enums lands on a different action from 6 upward.
/// </summary>
public enum playerActionState {
	idle = 0,
	walk = 1,
	idleattack = 2,
	walkattack = 3,
	jump = 4,
	onladder = 5,
	beattack = 6,
	sitDown = 7,
	crouch = 8,
	pushup = 9,
	dance = 10,
	happy = 11,
	hug = 12,
	sitDownComplete = 13,
	crouchComplete = 14,
	pushupComplete = 15,
	hugComplete = 16,
	idleattackComplete = 17,
	walkattackComplete = 18,
}
