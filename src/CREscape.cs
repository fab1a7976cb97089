/*
 * When a robber's collider enters this trigger during InGame, marks the robber side as winner and
 * the cop side as loser in the multiplayer manager. It then ends the local player's game with a
 * result set by the local player's own role.
 */
using UnityEngine;

public class CREscape : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if( other.gameObject.GetComponent<CRPlayer>() != null &&
			other.gameObject.GetComponent<CRPlayer>().m_Playertype == CRPlayerType.PlayerRobber &&
			CRGame.mInstance.m_Gamestate == CRGameState.InGame )
		{

			CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(true);
			CRMultiplayerManager.mInstance.SetCopWinOrLoseState(false);

			CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
			// The local result comes from the local player's role, not from the player who entered
			// the trigger.
			if( CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
			{	
				CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)(CRWinOrLoseStatus.CRLose);
			}
			else if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
			{
				CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)(CRWinOrLoseStatus.CRWin);
			}
		}
	}
}
