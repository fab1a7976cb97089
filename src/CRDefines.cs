/*
 * Value-only enums and one struct for the cop-and-robber game: actions, connection and life state,
 * door, ladder, valve and prop IDs, prop kinds and states, teams and themes. Several ID enums
 * count from 0 in declaration order and keep a separate 255 member, which still fits in a byte.
 */
using UnityEngine;

/// <summary>
/// The *Complete members, 12 to 17, are not paired with their base actions by a fixed offset:
/// SitDown = 6 has SitDownComplete = 12, but IdleAttack = 2 has IdleAttackComplete = 16, so map
/// them by name, not by arithmetic.
/// </summary>
public enum CRActionStatus {
	Idle = 0,
	Walk = 1,
	IdleAttack = 2,
	WalkAttack = 3,
	Jump = 4,
	Onladder = 5,
	SitDown = 6,
	Crouch = 7,
	PushUp = 8,
	Dance = 9,
	Happy = 10,
	Hug = 11,
	SitDownComplete = 12,
	CrouchComplete = 13,
	PushupComplete = 14,
	HugComplete = 15,
	IdleAttackComplete = 16,
	WalkAttackComplete = 17,
}

/// <summary>
/// Numbering starts at 1, so default(CRConnectStatus), which is 0, matches no member and an
/// uninitialised field reads as an unnamed value rather than Nil.
/// </summary>
public enum CRConnectStatus {
	Nil = 1,
	ConnectedToServer = 2,
	Ready = 3,
	WaitForOtherPlayers = 4,
	InGame = 5,
	EndGame = 6,
	DisconnectedToServer = 7,
}

public enum CRDoorID {
	DoorID1 = 0,
	DoorID2 = 1,
	DoorID3 = 2,
	DoorID4 = 3,
	DoorID5 = 4,
	DoorID6 = 5,
	DoorID7 = 6,
	DoorID8 = 7,
	DoorID9 = 8,
	DoorID10 = 9,
	DoorID11 = 10,
	DoorID12 = 11,
	DoorID13 = 12,
	DoorID14 = 13,
	DoorID15 = 14,
	DoorID16 = 15,
	DoorID17 = 16,
	DoorID18 = 17,
	DoorID19 = 18,
	DoorID20 = 19,
	DoorID21 = 20,
	DoorID22 = 21,
	DoorID23 = 22,
	DoorID24 = 23,
	DoorID25 = 24,
	/// <summary>
	/// DoorID2_3 takes 25, the next value after the numbered run, while DoorIDNULL sits apart at
	/// 255.
	/// </summary>
	DoorID2_3 = 25,
	DoorIDNULL = 255,
}

public enum CRDoorState {
	DoorOpen = 0,
	DoorClose = 1,
}

public enum CRDoorValveState {
	DoorValveDown = 0,
	DoorValveUp = 1,
}

/// <summary>
/// DoorClose = 1 is read as "the round has begun" (CRPlayer's damage, CRExampleSkin).
/// </summary>
public enum CREntranceDoorStatus {
	DoorOpen = 0,
	DoorClose = 1,
}

public enum CRGameState {
	InGame = 0,
	GamePause = 1,
	GameOver = 2,
}

/// <summary>
/// Hand through Valve, 0 to 5, carry the same numbers as PropHand through PropValve in CRPropType,
/// so a cast between the two enums keeps the item kind for those six members.
/// </summary>
public enum CRHandheldStatus {
	Hand = 0,
	Club = 1,
	Sword = 2,
	Bow = 3,
	Ladder = 4,
	Valve = 5,
}

public enum CRLadderID {
	LadderID1 = 0,
	LadderID2 = 1,
	LadderID3 = 2,
	LadderID4 = 3,
	LadderID5 = 4,
	LadderID6 = 5,
	LadderID7 = 6,
	LadderID8 = 7,
	LadderID9 = 8,
	LadderID10 = 9,
}

public enum CRLifeState {
	Live = 0,
	Died = 1,
	Null = 2,
}

public enum CRMultiMode {
	LocalWiFi = 0,
	PhotonCloudOnline = 1,
}

public enum CRPlayerType {
	PlayerCop = 0,
	PlayerRobber = 1,
}

public enum CRPropBoxID {
	PropBoxID1 = 0,
	PropBoxID2 = 1,
	PropBoxID3 = 2,
	PropBoxID4 = 3,
	PropBoxID5 = 4,
	PropBoxID6 = 5,
	PropBoxID7 = 6,
	PropBoxID8 = 7,
	PropBoxID9 = 8,
	PropBoxID10 = 9,
	PropBoxID11 = 10,
	PropBoxID12 = 11,
	PropBoxID13 = 12,
	PropBoxID14 = 13,
	PropBoxID15 = 14,
	PropBoxID16 = 15,
	PropChestBoxID1 = 16,
	PropChestBoxID2 = 17,
	PropChestBoxID3 = 18,
	PropChestBoxID4 = 19,
	PropChestBoxID5 = 20,
	PropChestBoxID6 = 21,
	PropChestBoxID7 = 22,
	PropChestBoxID8 = 23,
	PropChestBoxID9 = 24,
	PropChestBoxID10 = 25,
	PropChestBoxID11 = 26,
	PropChestBoxID12 = 27,
	PropChestBoxID13 = 28,
	PropChestBoxID14 = 29,
	PropChestBoxID15 = 30,
	PropChestBoxID16 = 31,
	PropChestBoxID17 = 32,
	PropChestBoxID18 = 33,
	PropChestBoxID19 = 34,
	PropChestBoxID20 = 35,
	PropChestBoxID21 = 36,
	PropChestBoxID22 = 37,
	PropChestBoxID23 = 38,
	PropChestBoxID24 = 39,
	PropChestBoxID25 = 40,
	PropChestBoxID26 = 41,
	PropChestBoxID27 = 42,
	PropChestBoxID28 = 43,
	PropChestBoxID29 = 44,
	PropChestBoxID30 = 45,
	PropChestBoxID31 = 46,
	PropChestBoxID32 = 47,
	PropChestBoxID33 = 48,
	PropChestBoxID34 = 49,
	PropChestBoxID35 = 50,
	PropChestBoxID36 = 51,
	PropChestBoxID37 = 52,
	PropChestBoxID38 = 53,
	PropChestBoxID39 = 54,
	PropChestBoxID40 = 55,
	PropChestBoxID41 = 56,
	PropChestBoxID42 = 57,
	PropChestBoxID43 = 58,
	PropChestBoxID44 = 59,
	PropChestBoxID45 = 60,
	PropChestBoxID46 = 61,
	PropChestBoxID47 = 62,
	PropChestBoxID48 = 63,
	PropChestBoxID49 = 64,
	PropChestBoxID50 = 65,
	PropChestBoxID51 = 66,
	PropChestBoxID52 = 67,
	PropChestBoxID53 = 68,
	PropChestBoxID54 = 69,
	PropChestBoxID55 = 70,
	PropChestBoxID56 = 71,
	PropChestBoxID57 = 72,
	PropChestBoxID58 = 73,
	PropChestBoxID59 = 74,
	PropChestBoxID60 = 75,
	/// <summary>
	/// After PropChestBoxID60 = 75 the values jump to 100, so 76 to 99 name no member, and
	/// PropChestBoxID01 to 05 are distinct values from PropChestBoxID1 to 5 despite the similar
	/// names.
	/// </summary>
	PropChestBoxID01 = 100,
	PropChestBoxID02 = 101,
	PropChestBoxID03 = 102,
	PropChestBoxID04 = 103,
	PropChestBoxID05 = 104,
}

public enum CRPropState {
	PropInGround = 0,
	PropInPlayer = 1,
	PropInWall = 2,
	PropNotInUse = 255,
}

public enum CRPropType {
	PropHand = 0,
	PropClub = 1,
	PropSword = 2,
	PropBow = 3,
	PropLadder = 4,
	PropValve = 5,
	/// <summary>
	/// PropFood1 and PropFood2 start at 20, leaving 6 to 19 unnamed, so they never collide with a
	/// CRHandheldStatus value when cast.
	/// </summary>
	PropFood1 = 20,
	PropFood2 = 21,
}

public enum CRRobberType {
	RobberType1 = 0,
	RobberType2 = 1,
	RobberType3 = 2,
	RobberType4 = 3,
}

/// <summary>
/// Plain value struct for one prop entry; assignment copies it, so setting PropSelected or PropNum
/// on a copy leaves the stored element unchanged.
/// </summary>
public struct CRSTProp {
	public CRPropType proptype;
	public int PropNum;
	public string PropIconName;
	public bool PropSelected;
}

public enum CRServerOrClient {
	Server = 0,
	Client = 1,
}

public enum CRSurvivalStatus {
	/// <summary>
	/// Starts at 1 like CRConnectStatus, so a zero-initialised field is neither Alive nor Dead.
	/// </summary>
	Alive = 1,
	Dead = 2,
}

public enum CRTeamType {
	Nil = 0,
	Cop = 1,
	Robber = 2,
}

public enum CRThemeType {
	ThemeNormal = 0,
	ThemeChristmas = 1,
}

public enum CRValveID {
	ValveID1 = 0,
	ValveID2 = 1,
	ValveID3 = 2,
	ValveID4 = 3,
	ValveID5 = 4,
	ValveID6 = 5,
	ValveID7 = 6,
	ValveID8 = 7,
	ValveID9 = 8,
	ValveID10 = 9,
	ValveID11 = 10,
	ValveID12 = 11,
	ValveID13 = 12,
	ValveID14 = 13,
	ValveID15 = 14,
	ValveID16 = 15,
	ValveID17 = 16,
	ValveID18 = 17,
	ValveID19 = 18,
	ValveID20 = 19,
	ValveID21 = 20,
	ValveID22 = 21,
	ValveID23 = 22,
	ValveID24 = 23,
	ValveID25 = 24,
	ValveID2_3 = 25,
	/// <summary>
	/// Each ValvePropIDn equals ValveIDn plus 50, e.g. ValveID3 = 2 and ValvePropID3 = 52, and
	/// ValvePropID2_3 = 75 follows ValveID2_3 = 25 the same way.
	/// </summary>
	ValvePropID1 = 50,
	ValvePropID2 = 51,
	ValvePropID3 = 52,
	ValvePropID4 = 53,
	ValvePropID5 = 54,
	ValvePropID6 = 55,
	ValvePropID7 = 56,
	ValvePropID8 = 57,
	ValvePropID9 = 58,
	ValvePropID10 = 59,
	ValvePropID11 = 60,
	ValvePropID12 = 61,
	ValvePropID13 = 62,
	ValvePropID14 = 63,
	ValvePropID15 = 64,
	ValvePropID16 = 65,
	ValvePropID17 = 66,
	ValvePropID18 = 67,
	ValvePropID19 = 68,
	ValvePropID20 = 69,
	ValvePropID21 = 70,
	ValvePropID22 = 71,
	ValvePropID23 = 72,
	ValvePropID24 = 73,
	ValvePropID25 = 74,
	ValvePropID2_3 = 75,
	ValveIDNULL = 255,
}

/// <summary>
/// The values CRPlayer writes into mWinOrLose: 0 for a win, 1 for a loss.
/// </summary>
public enum CRWinOrLoseStatus {
	CRWin = 0,
	CRLose = 1,
}
