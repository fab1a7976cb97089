// Stand-in for the Photon cloud: the in-process room server behind PhotonNetwork. A test plays
// the other clients through it: it opens rooms, brings players in and out, sets their properties
// (PhotonPlayer.SetCustomProperties) and raises events as them, and reads the events they got.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonServer
{
	public class SentEvent
	{
		public PhotonPlayer sender;
		public PhotonPlayer receiver;
		public byte code;
		public object content;
	}

	internal static readonly List<Room> rooms = new List<Room>();
	static int s_NextActor = 1;

	/// <summary>Every event sent to a player that a test plays, in order.</summary>
	public static readonly List<SentEvent> sentToOthers = new List<SentEvent>();

	public static Room Find(string roomName)
	{
		return rooms.Find(r => r.name == roomName);
	}

	/// <summary>Opens a room, as another client's CreateRoom would, with the players a test names.</summary>
	public static Room AddRoom(string roomName, int maxPlayers, ExitGames.Client.Photon.Hashtable properties, params string[] playerNames)
	{
		Room r = new Room { name = roomName, maxPlayers = maxPlayers };
		r.SetCustomProperties(properties ?? new ExitGames.Client.Photon.Hashtable());
		rooms.Add(r);
		foreach (string nick in playerNames)
			Join(r, nick);
		return r;
	}

	/// <summary>Another client joins the room.</summary>
	public static PhotonPlayer Join(Room r, string nick)
	{
		PhotonPlayer p = new PhotonPlayer { name = nick };
		Enter(r, p);
		return p;
	}

	internal static void Enter(Room r, PhotonPlayer p)
	{
		p.ID = s_NextActor++;
		p.room = r;
		r.players.Add(p);
	}

	/// <summary>A player leaves its room; an empty room closes.</summary>
	public static void Leave(PhotonPlayer p)
	{
		if (p.room == null)
			return;
		p.room.players.Remove(p);
		if (p.room.playerCount == 0)
			rooms.Remove(p.room);
		p.room = null;
	}

	/// <summary>Another client raises an event to this client.</summary>
	public static void RaiseEvent(PhotonPlayer sender, byte code, object content)
	{
		Deliver(sender, PhotonNetwork.player, code, content);
	}

	internal static void Deliver(PhotonPlayer sender, PhotonPlayer receiver, byte code, object content)
	{
		if (!receiver.isLocal)
		{
			sentToOthers.Add(new SentEvent { sender = sender, receiver = receiver, code = code, content = content });
			return;
		}
		PluginAnswers.Queue(0f, () =>
		{
			if (PhotonNetwork.OnEventCall != null && receiver.room == sender.room)
				PhotonNetwork.OnEventCall(code, content, sender.ID);
		});
	}

	/// <summary>A callback of PUN's, sent to every behaviour on a later frame.</summary>
	internal static void Answer(string callback)
	{
		PluginAnswers.Queue(0f, () =>
		{
			HashSet<GameObject> sent = new HashSet<GameObject>();
			foreach (Object o in Object.FindObjectsOfType(typeof(UnityEngine.MonoBehaviour)))
				if (sent.Add(((Component)o).gameObject))
					((Component)o).SendMessage(callback, null, SendMessageOptions.DontRequireReceiver);
		});
	}

	/// <summary>No rooms, no answers, this client disconnected.</summary>
	public static void Reset()
	{
		rooms.Clear();
		PluginAnswers.Clear();
		sentToOthers.Clear();
		s_NextActor = 1;
		PhotonNetwork.player = new PhotonPlayer();
		PhotonNetwork.connected = false;
		PhotonNetwork.OnEventCall = null;
		PhotonNetwork.PhotonServerSettings = new ServerSettings();
	}
}
