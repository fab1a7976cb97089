// Stand-in for the Photon Unity Networking plugin (PUN). No game server is reached: PhotonServer
// is an in-process room server that this client connects to, and where a test puts the other
// clients' rooms and players. Answers come on a later frame, sent to every behaviour as PUN's are.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
	}
}

namespace ExitGames.Client.Photon
{
	/// <summary>Properties by key; a missing key reads as null.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object value; return TryGetValue(key, out value) ? value : null; }
			set { base[key] = value; }
		}
	}
}

public class ServerSettings
{
	public string ServerAddress = "app.exitgamescloud.com";
	/// <summary>The round-trip time in ms that GetPing answers.</summary>
	public int Ping = 50;
}

public class RoomInfo
{
	public string name;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
	public int maxPlayers;
	public bool open = true;
	public bool visible = true;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();

	public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo
{
	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
	{
		foreach (KeyValuePair<object, object> p in propertiesToSet)
			customProperties[p.Key] = p.Value;
	}
}

public class PhotonPlayer
{
	public int ID;
	public string name = string.Empty;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
	internal Room room;

	public bool isLocal { get { return this == PhotonNetwork.player; } }
	public bool isMasterClient { get { return room != null && room.players[0] == this; } }

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
	{
		foreach (KeyValuePair<object, object> p in propertiesToSet)
			customProperties[p.Key] = p.Value;
	}
}

public class RaiseEventOptions
{
	/// <summary>The actors to send to; null sends to every other player of the room.</summary>
	public int[] TargetActors;
}

public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	public static EventCallback OnEventCall;
	public static ServerSettings PhotonServerSettings = new ServerSettings();
	public static PhotonPlayer player = new PhotonPlayer();
	public static bool connected { get; internal set; }
	public static Room room { get { return player.room; } }
	public static bool inRoom { get { return player.room != null; } }
	public static bool isMasterClient { get { return player.isMasterClient; } }

	public static string playerName
	{
		get { return player.name; }
		set { player.name = value; }
	}

	public static PhotonPlayer[] otherPlayers
	{
		get { return inRoom ? room.players.FindAll(p => p != player).ToArray() : new PhotonPlayer[0]; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = true;
		return true;
	}

	public static void Disconnect()
	{
		LeaveRoom();
		connected = false;
	}

	public static void LeaveRoom()
	{
		PhotonServer.Leave(player);
	}

	public static int GetPing()
	{
		return PhotonServerSettings.Ping;
	}

	/// <summary>The open, visible rooms of the server.</summary>
	public static RoomInfo[] GetRoomList()
	{
		return PhotonServer.rooms.FindAll(r => r.open && r.visible).ToArray();
	}

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		if (!Ready("CreateRoom"))
			return false;
		if (PhotonServer.Find(roomName) != null)
		{
			PhotonServer.Answer("OnPhotonCreateRoomFailed");
			return true;
		}
		Room r = PhotonServer.AddRoom(roomName, maxPlayers, customRoomProperties);
		r.visible = isVisible;
		r.open = isOpen;
		PhotonServer.Enter(r, player);
		PhotonServer.Answer("OnJoinedRoom");
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!Ready("JoinRoom"))
			return false;
		Room r = PhotonServer.Find(roomName);
		if (r == null || !r.open || r.playerCount >= r.maxPlayers)
		{
			PhotonServer.Answer("OnPhotonJoinRoomFailed");
			return true;
		}
		PhotonServer.Enter(r, player);
		PhotonServer.Answer("OnJoinedRoom");
		return true;
	}

	static bool Ready(string operation)
	{
		if (connected && !inRoom)
			return true;
		Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations.");
		return false;
	}

	/// <summary>Sends an event to the other players of the room, or to the target actors.</summary>
	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (!inRoom)
			return false;
		foreach (PhotonPlayer p in room.players.ToArray())
			if (p != player && (options == null || options.TargetActors == null || System.Array.IndexOf(options.TargetActors, p.ID) >= 0))
				PhotonServer.Deliver(player, p, eventCode, eventContent);
		return true;
	}
}
