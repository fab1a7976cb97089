using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// The round's multiplayer session over Photon: in a room for worldwide play, or alone for local
/// play. It keeps the local player's info and sends it, shows the other players of the room as
/// avatars whose info follows what they send, and shares the entrance door, the round time, the
/// teams' results and the chat messages with the room.
/// </summary>
public class CRMultiplayerManager : Photon.MonoBehaviour {

	public static CRMultiplayerManager mInstance;

	public const float CR_MAX_GAME_ROUND_TIME = 600f;

	private const byte EVENT_MESSAGE = 1;

	public GameObject avatarPrefab;

	public GameObject myPlayerObj;
	public CRPlayerInfo myPlayerInfo;

	public int mEDoorOpenOrClose = (int)CREntranceDoorStatus.DoorOpen;
	public float mGameRoundTimeRest = CR_MAX_GAME_ROUND_TIME;
	public bool mAllIsGameEnd = false;
	public int mWinOrLose;
	public bool isRestartNewRound = false;
	public List<string> mMessageList = new List<string>();

	private bool mSynStopped = false;
	private float mMasterTime = -1f;
	private Dictionary<int, CRPlayerInfo> mOtherPlayerInfos = new Dictionary<int, CRPlayerInfo>();
	// The room's round that a restart left: its door, clock and result are not the new round's.
	private static object sRestartedRound;

	void Awake()
	{
		mInstance = this;

		myPlayerObj = GameObject.FindWithTag("Player");
		myPlayerInfo = myPlayerObj.GetComponent<CRPlayerInfo>();
		myPlayerInfo.mNickName = GetMyNickName();
		myPlayerInfo.mThemeType = GrowthManagerKit.GetCurTheme();
		myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinInfo().mName;
		myPlayerInfo.mTeam = CRTeamType.Robber;
		myPlayerInfo.mStatus = CRSurvivalStatus.Alive;
		myPlayerInfo.mConnnectStatus = CRConnectStatus.InGame;
		myPlayerInfo.mServerOrClient = (!PhotonNetwork.inRoom || PhotonNetwork.isMasterClient) ? (int)CRServerOrClient.Server : (int)CRServerOrClient.Client;

		// A new round in the room: the master opens the door, sets the clock again and numbers the round.
		if(PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
		{
			PhotonNetwork.room.SetCustomProperties(new Hashtable() { {"edoor", (int)CREntranceDoorStatus.DoorOpen},
				{"time", CR_MAX_GAME_ROUND_TIME}, {"result" + (int)CRTeamType.Cop, null}, {"result" + (int)CRTeamType.Robber, null},
				{"round", System.Convert.ToInt32(PhotonNetwork.room.customProperties["round"]) + 1} });
		}
	}

	void OnEnable()
	{
		PhotonNetwork.OnEventCall += OnEvent;
	}

	void OnDisable()
	{
		PhotonNetwork.OnEventCall -= OnEvent;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;

		// A restart reloads the scene in the same room.
		sRestartedRound = (isRestartNewRound && PhotonNetwork.inRoom) ? PhotonNetwork.room.customProperties["round"] : null;
		if(!isRestartNewRound && PhotonNetwork.inRoom)
			PhotonNetwork.LeaveRoom();
	}

	void Update()
	{
		// After a restart, the room holds the last round's door, clock and result until the master's new round.
		bool roomInRound = PhotonNetwork.inRoom && (sRestartedRound == null || !sRestartedRound.Equals(PhotonNetwork.room.customProperties["round"]));
		if(roomInRound)
		{
			Hashtable roomProp = PhotonNetwork.room.customProperties;
			if(roomProp["edoor"] != null)
				mEDoorOpenOrClose = (int)roomProp["edoor"];
			if(roomProp["result" + (int)myPlayerInfo.mTeam] != null)
				EndMyRound((int)roomProp["result" + (int)myPlayerInfo.mTeam]);
		}

		if(mEDoorOpenOrClose == (int)CREntranceDoorStatus.DoorClose)
		{
			mGameRoundTimeRest = Mathf.Max(0f, mGameRoundTimeRest - Time.deltaTime);
			if(roomInRound)
			{
				// The master's clock rules the room.
				if(PhotonNetwork.isMasterClient)
				{
					if(Time.frameCount % 30 == 0)
						PhotonNetwork.room.SetCustomProperties(new Hashtable() { {"time", mGameRoundTimeRest} });
				}
				else if(PhotonNetwork.room.customProperties["time"] != null && (float)PhotonNetwork.room.customProperties["time"] != mMasterTime)
				{
					mMasterTime = (float)PhotonNetwork.room.customProperties["time"];
					mGameRoundTimeRest = mMasterTime;
				}
			}
		}

		if(PhotonNetwork.inRoom)
		{
			// The master may leave the room: the player who becomes master credits its own pickups.
			myPlayerInfo.mServerOrClient = PhotonNetwork.isMasterClient ? (int)CRServerOrClient.Server : (int)CRServerOrClient.Client;
			if(!mSynStopped && Time.frameCount % 5 == 0)
				PhotonNetwork.player.SetCustomProperties(WriteInfo(myPlayerInfo));
			UpdateOtherPlayers();
		}

		bool allEnd = myPlayerInfo.mConnnectStatus == CRConnectStatus.EndGame;
		foreach(CRPlayerInfo info in mOtherPlayerInfos.Values)
		{
			if(info.mConnnectStatus != CRConnectStatus.EndGame)
				allEnd = false;
		}
		mAllIsGameEnd = allEnd;
	}

	private Hashtable WriteInfo(CRPlayerInfo info)
	{
		return new Hashtable() { {"nick", info.mNickName}, {"hp", info.mHp}, {"theme", (int)info.mThemeType},
			{"skin", info.mSkinName}, {"weapon", (int)info.mWeaponType}, {"status", (int)info.mStatus},
			{"pos", info.mPosition}, {"rot", info.mBodyRotation}, {"team", (int)info.mTeam},
			{"action", (int)info.mActionStatus}, {"connect", (int)info.mConnnectStatus},
			{"winorlose", info.mWinOrLose}, {"server", info.mServerOrClient} };
	}

	private void ReadInfo(Hashtable prop, CRPlayerInfo info)
	{
		info.mNickName = (string)prop["nick"];
		info.mHp = (int)prop["hp"];
		info.mThemeType = (CRThemeType)(int)prop["theme"];
		info.mSkinName = (string)prop["skin"];
		info.mWeaponType = (CRHandheldStatus)(int)prop["weapon"];
		info.mStatus = (CRSurvivalStatus)(int)prop["status"];
		info.mPosition = (Vector3)prop["pos"];
		info.mBodyRotation = (Quaternion)prop["rot"];
		info.mTeam = (CRTeamType)(int)prop["team"];
		info.mActionStatus = (CRActionStatus)(int)prop["action"];
		info.mConnnectStatus = (CRConnectStatus)(int)prop["connect"];
		info.mWinOrLose = (int)prop["winorlose"];
		info.mServerOrClient = (int)prop["server"];
	}

	// One avatar for each other player of the room that has sent its info; gone when it leaves.
	private void UpdateOtherPlayers()
	{
		List<int> present = new List<int>();
		foreach(PhotonPlayer player in PhotonNetwork.otherPlayers)
		{
			if(player.customProperties["nick"] == null)
				continue;
			present.Add(player.ID);

			CRPlayerInfo info;
			if(!mOtherPlayerInfos.TryGetValue(player.ID, out info))
			{
				GameObject avatar = Instantiate(avatarPrefab, (Vector3)player.customProperties["pos"], (Quaternion)player.customProperties["rot"]) as GameObject;
				info = avatar.GetComponent<CRPlayerInfo>();
				mOtherPlayerInfos[player.ID] = info;
			}
			ReadInfo(player.customProperties, info);
			info.transform.position = info.mPosition;
			info.transform.rotation = info.mBodyRotation;

			CRMillorPlayerWeaponSelect weaponSelect = info.GetComponent<CRMillorPlayerWeaponSelect>();
			if(weaponSelect != null)
				weaponSelect.weaponSelectName = info.mWeaponType.ToString().ToLower();
		}

		foreach(int id in new List<int>(mOtherPlayerInfos.Keys))
		{
			if(!present.Contains(id))
			{
				Destroy(mOtherPlayerInfos[id].gameObject);
				mOtherPlayerInfos.Remove(id);
			}
		}
	}

	private void OnEvent(byte eventCode, object content, int senderId)
	{
		if(eventCode == EVENT_MESSAGE)
			mMessageList.Add((string)content);
	}

	private void EndMyRound(int winOrLose)
	{
		if(myPlayerInfo.mConnnectStatus != CRConnectStatus.EndGame)
		{
			myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
			myPlayerInfo.mWinOrLose = winOrLose;
		}
	}

	// The result of a team ends the round of its players, here and in the room.
	private void SetTeamResult(CRTeamType team, bool win)
	{
		int winOrLose = win ? (int)CRWinOrLoseStatus.CRWin : (int)CRWinOrLoseStatus.CRLose;
		if(PhotonNetwork.inRoom)
			PhotonNetwork.room.SetCustomProperties(new Hashtable() { {"result" + (int)team, winOrLose} });
		if(myPlayerInfo.mTeam == team)
			EndMyRound(winOrLose);
	}

	public void SetRobberWinOrLoseState(bool win)
	{
		SetTeamResult(CRTeamType.Robber, win);
	}

	public void SetCopWinOrLoseState(bool win)
	{
		SetTeamResult(CRTeamType.Cop, win);
	}

	public void SetEntranceDoorState(bool close)
	{
		mEDoorOpenOrClose = close ? (int)CREntranceDoorStatus.DoorClose : (int)CREntranceDoorStatus.DoorOpen;
		if(PhotonNetwork.inRoom)
			PhotonNetwork.room.SetCustomProperties(new Hashtable() { {"edoor", mEDoorOpenOrClose} });
	}

	public void SetRoomJoinableStatus(bool joinable)
	{
		if(PhotonNetwork.inRoom)
			PhotonNetwork.room.open = joinable;
	}

	public void StopSynAction()
	{
		mSynStopped = true;
	}

	public string GetMyNickName()
	{
		return UserDataKit.GetMyNickName();
	}

	public void BroadcastMessageOnline(string msg)
	{
		mMessageList.Add(msg);
		PhotonNetwork.RaiseEvent(EVENT_MESSAGE, msg, true, null);
	}

	// The other players that are alive, and their avatars.
	public List<CRPlayerInfo> GetTmpLivePlayerInfoList()
	{
		List<CRPlayerInfo> list = new List<CRPlayerInfo>();
		foreach(CRPlayerInfo info in mOtherPlayerInfos.Values)
		{
			if(info.mStatus == CRSurvivalStatus.Alive)
				list.Add(info);
		}
		return list;
	}

	public List<GameObject> GetTmpPlayerInfoGameObjectList()
	{
		List<GameObject> list = new List<GameObject>();
		foreach(CRPlayerInfo info in GetTmpLivePlayerInfoList())
			list.Add(info.gameObject);
		return list;
	}
}
