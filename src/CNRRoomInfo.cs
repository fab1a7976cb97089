using UnityEngine;

/// <summary>
/// One entry of the worldwide room list: shows its room, and a tap joins it.
/// </summary>
public class CNRRoomInfo : MonoBehaviour {

	public RoomInfo mRoomInfo;
	public bool toBeDestroyed = false;
	public int playerCount;

	public UILabel mRoomNameLabel;
	public UILabel mMapNameLabel;
	public UILabel mPlayerCountLabel;

	void Start()
	{
		playerCount = mRoomInfo.playerCount;
	}

	void Update()
	{
		mRoomNameLabel.text = mRoomInfo.name;
		mMapNameLabel.text = MultiplayerSelectDirector.mInstance.connectMenu.GetRealmapName((string)mRoomInfo.customProperties["map"]);
		mPlayerCountLabel.text = playerCount + "/" + mRoomInfo.maxPlayers;
	}

	void OnClick()
	{
		MultiplayerSelectDirector.mInstance.WWJoinRoomNStart(mRoomInfo);
	}
}
