/*
 * Puts the local player on the less filled team in Awake and publishes that team as the "team"
 * custom property, which GetTeam reads back from the other players. While enabled it handles
 * Photon events: a peer message becomes a SendMessage on a named local object, and a kill shows
 * its text on the kill label. Kill counts add to PlayerPrefs keys named after their tag.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// The free run's online session over Photon: the local player's id and team, messages to other
/// players' objects, kill broadcasts, and the kill statistics kept in PlayerPrefs.
/// </summary>
public class CNRMultiplayerManager : Photon.MonoBehaviour {

	public static CNRMultiplayerManager mInstance;

	/// <summary>
	/// Every OnEventCall listener sees every event, so these codes stay apart from the round
	/// scripts' codes 1, 2, 3 and 6.
	/// </summary>
	private const byte EVENT_PEER_MESSAGE = 4;
	private const byte EVENT_KILL = 5;

	public MultiMode multiplayerMode = MultiMode.PhotonCloudOnline;
	public CNRPlayerInfo myPlayerInfo = new CNRPlayerInfo();
	// Shows the kills of the room (cleared by its UIWWTeamChangeLabel).
	public UILabel mKillEventLabel;

	void Awake()
	{
		mInstance = this;

		// Joins the team with fewer players, the cops when even.
		int cops = 0;
		int robbers = 0;
		foreach(PhotonPlayer player in PhotonNetwork.otherPlayers)
		{
			if(GetTeam(player) == TeamType.Cop)
				cops++;
			else if(GetTeam(player) == TeamType.Robber)
				robbers++;
		}
		// Example: two cops and three robbers among the others give Cop, and three cops and two
		// robbers give Robber. Players without a team count for neither side.
		myPlayerInfo.mTeam = cops <= robbers ? TeamType.Cop : TeamType.Robber;
		myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();
		PhotonNetwork.player.SetCustomProperties(new Hashtable() { {"team", (int)myPlayerInfo.mTeam} });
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
	}

	private TeamType GetTeam(PhotonPlayer player)
	{
		return player.customProperties["team"] == null ? TeamType.Nil : (TeamType)(int)player.customProperties["team"];
	}

	private PhotonPlayer FindPlayer(string id)
	{
		foreach(PhotonPlayer player in PhotonNetwork.otherPlayers)
		{
			if(player.ID.ToString() == id)
				return player;
		}
		return null;
	}

	public bool CheckIfInOneTeam(string id)
	{
		PhotonPlayer player = FindPlayer(id);
		return player != null && GetTeam(player) == myPlayerInfo.mTeam;
	}

	// The named players' object of that name gets the method with the text.
	public void sendMessageToPeersAdapt(string[] peerIds, string objName, string methodName, string text, bool reliable)
	{
		List<int> actors = new List<int>();
		foreach(string id in peerIds)
			actors.Add(int.Parse(id));
		RaiseEventOptions options = new RaiseEventOptions();
		options.TargetActors = actors.ToArray();
		PhotonNetwork.RaiseEvent(EVENT_PEER_MESSAGE, new string[] { objName, methodName, text }, reliable, options);
	}

	public void BroadcastKillEventMessageOnlineAdapt(string killTargetId)
	{
		PhotonPlayer target = FindPlayer(killTargetId);
		string msg = PhotonNetwork.playerName + " killed " + (target != null ? target.name : killTargetId);
		// The sender shows its own kill here, because a raised event goes only to the other
		// players by default.
		ShowKillEvent(msg);
		PhotonNetwork.RaiseEvent(EVENT_KILL, msg, true, null);
	}

	private void ShowKillEvent(string msg)
	{
		if(mKillEventLabel != null)
			mKillEventLabel.text = msg;
	}

	private void OnEvent(byte eventCode, object content, int senderId)
	{
		if(eventCode == EVENT_PEER_MESSAGE)
		{
			// The array holds the object name, the method and the text, in the order
			// sendMessageToPeersAdapt packs them.
			string[] msg = (string[])content;
			GameObject target = GameObject.Find(msg[0]);
			if(target != null)
				target.SendMessage(msg[1], msg[2], SendMessageOptions.DontRequireReceiver);
		}
		else if(eventCode == EVENT_KILL)
		{
			ShowKillEvent((string)content);
		}
	}

	public void LocalMultiplayerKillDataAdd(int num)
	{
		AddFightingStatistics(FightingStatisticsTag.tTotalKillInLocalWifiMultiplayer, num);
	}

	public void WorldwideMultiplayerKillDataAdd(int num)
	{
		AddFightingStatistics(FightingStatisticsTag.tTotalKillInWorldwideMultiplayer, num);
	}

	private void AddFightingStatistics(FightingStatisticsTag tag, int num)
	{
		// Example: a stored 7 plus 2 stores 9, and a missing key counts from 0.
		PlayerPrefs.SetInt(tag.ToString(), PlayerPrefs.GetInt(tag.ToString(), 0) + num);
	}
}
