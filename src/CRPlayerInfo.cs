using UnityEngine;

/// <summary>
/// A player's state in the round, on the player's object. CRPlayer writes the local player's;
/// CRMultiplayerManager writes the other players' from what they send.
/// </summary>
public class CRPlayerInfo : MonoBehaviour {

	public string mNickName = string.Empty;
	public int mHp = 100;
	public CRThemeType mThemeType;
	public string mSkinName = string.Empty;
	public CRHandheldStatus mWeaponType;
	public CRSurvivalStatus mStatus = CRSurvivalStatus.Alive;
	public Vector3 mPosition;
	public Quaternion mBodyRotation = Quaternion.identity;
	public CRTeamType mTeam;
	public CRActionStatus mActionStatus;
	public CRConnectStatus mConnnectStatus = CRConnectStatus.Nil;
	// 0 win, 1 lose (CRWinOrLoseStatus)
	public int mWinOrLose;
	// 0 master, 1 client (CRServerOrClient)
	public int mServerOrClient;
}
