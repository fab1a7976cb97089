/*
 * Holds the round state as a static instance. Awake finds the doors and spawn points and
 * subscribes to UI events that change state, restart the level, switch cameras or send chat.
 * Update moves the entrance door once the shared entrance state opens and returns the local player
 * to its spawn once it closes. While InGame, it waits for every player to report the end, then
 * decides and shows the result.
 */
using UnityEngine;
using System.Collections;

public class CRGame : MonoBehaviour {

	public static CRGame mInstance;

	public CRGameState m_Gamestate;
	
	public GameObject[] goDoors;
	public GameObject goEntranceDoor;
	
	private Vector3 entranceDoorPosition;//入场口门最终位置
	private bool bDisplayEdoor; //是否显示入场口门，打开或关闭
	private bool bColliderDoor; //警察是否二次碰撞到门

	private Vector3 m_InitCopPosition;
	

	public AudioClip m_WinAudio;
	public AudioClip m_LoseAudio;
	
	private bool bStartButton;
	
	private int m_viewID;

	void Init()
	{
		mInstance = this;
		m_Gamestate = CRGameState.InGame;

		goDoors = GameObject.FindGameObjectsWithTag("Door");
		goEntranceDoor = GameObject.Find("startroom/Entrance");

		entranceDoorPosition = GameObject.Find("SpawnPosition/EntrancePosition").transform.position;
		
		m_InitCopPosition = GameObject.Find("SpawnPosition/PositionCop").transform.position;

		// Both flags start false on each scene load, so the door move and the spawn reset each run
		// once per load.
		bDisplayEdoor = false;
		bColliderDoor = false;
		
		bStartButton = true;
		
		m_viewID = 0;
		InitUIEvent();
	}
	
	void Awake()
	{
		Init();	
	}
	
	// Use this for initialization
	void Start () {

	}

	
	//InitUIEvent
	void InitUIEvent()
	{
		UIMenuDirector.OnGameOver += OnGameOver;
		UIMenuDirector.OnGamePaused += OnGamePaused;
		UIMenuDirector.OnGamePlay += OnGamePlay;
		UIMenuDirector.OnGameRestart += OnGameRestart;
		UIMenuDirector.OnGameResume += OnGameResume;
		
		UIMenuDirector.OnCRRestart += OnCRRestart;
		UIMenuDirector.OnRespawn += OnRespawn;
		UIMenuDirector.OnSendMsg += OnSendMsg;
		
		UIMenuDirector.OnCRStart += OnCRStart;
		
		UICRSceneDirector.OnChangeView += OnChangeView;
	}
	
	/// <summary>
	/// The events are static, so without these removals they would keep calling this instance after
	/// a level reload, and the next Init would add a second handler.
	/// </summary>
	void OnDisable()
	{
		UIMenuDirector.OnGameOver -= OnGameOver;
		UIMenuDirector.OnGamePaused -= OnGamePaused;
		UIMenuDirector.OnGamePlay -= OnGamePlay;
		UIMenuDirector.OnGameRestart -= OnGameRestart;
		UIMenuDirector.OnGameResume -= OnGameResume;
		
		UIMenuDirector.OnCRRestart -= OnCRRestart;
		UIMenuDirector.OnRespawn -= OnRespawn;
		UIMenuDirector.OnSendMsg -= OnSendMsg;
		
		UIMenuDirector.OnCRStart -= OnCRStart;
		
		UICRSceneDirector.OnChangeView -= OnChangeView;
	}

	
	void OnCRStart()
	{
		bStartButton = false;
	}
	
	void OnChangeView()
	{
		// The counter is only reset when a scene load reruns Init, so each press passes the next
		// index to CRPlayer.
		m_viewID++;
		CRPlayer.mInstance.ChangeObserverIndexAndCamera(m_viewID);
	}
	
	void OnGameOver()
	{
		m_Gamestate = CRGameState.GameOver;
	}
	
	void OnGamePaused()
	{
		m_Gamestate = CRGameState.GamePause;
	}
	
	void OnGamePlay()
	{
		m_Gamestate = CRGameState.InGame;
	}
	
	void OnGameRestart()
	{
		m_Gamestate = CRGameState.InGame;
	}
	
	void OnGameResume()
	{
		m_Gamestate = CRGameState.InGame;	
	}
	
	void OnCRRestart()
	{
		StartCoroutine(reStart());
	}

	void stopSynData()
	{
		CRMultiplayerManager.mInstance.StopSynAction();
	}
	
	IEnumerator reStart()
	{
		// After the delay, flags the next load as a new round and reloads the current level, which
		// runs Init again.
		yield return new WaitForSeconds(5f);
		CRMultiplayerManager.mInstance.isRestartNewRound = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void RestartWithNoWaitation()
	{
		CRMultiplayerManager.mInstance.isRestartNewRound = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void OnRespawn()
	{
		CRPlayer.mInstance.ChangeObserverCamera();
	}
	
	void OnSendMsg(string sendmsg)
	{
		CRMultiplayerManager.mInstance.BroadcastMessageOnline(CRMultiplayerManager.mInstance.GetMyNickName() + " : "+ sendmsg);
	}

	void playWinAudio()
	{
		audio.PlayOneShot(m_WinAudio);
	}

	void playLoseAudio()
	{
		audio.PlayOneShot(m_LoseAudio);
	}

	//如果赢就win , 如果输就lose
	void displayWinOrLose(bool winorlose)
	{
		// The die panel is pushed in both cases. Both branches stop sync, show the result, set
		// GameOver and play audio. Only a win adds a victory.
		UIMenuDirectorExt.mInstance.CRDiePanelPushEvent();
		if(winorlose == true)
		{
			UserDataController.AddOneVictoryRoundNum();
			stopSynData();
			UIMenuDirectorExt.mInstance.CRGameOverEvent((int)CRWinOrLoseStatus.CRWin);
			m_Gamestate = CRGameState.GameOver;

			playWinAudio();
		}
		else
		{
			stopSynData();
			UIMenuDirectorExt.mInstance.CRGameOverEvent((int)CRWinOrLoseStatus.CRLose);
			m_Gamestate = CRGameState.GameOver;
			
			playLoseAudio();
		}
	}
	
	//延迟显示胜负界面
	IEnumerator WaitForDisplayWinOrLose()
	{
		// Gives the players' final states time to arrive before the result is decided.
		yield return new WaitForSeconds(4.5f);
		
		//处理警察先死亡的情况
		if(PhotonNetwork.connected)
		{
			// If any player is still listed as live, the local player loses. If none are live, the
			// player wins and gets 20 coins, but only if the round timer has moved from its
			// maximum after int truncation. Otherwise nothing is shown.
			if(CRPlayer.mInstance.getLifeState() == CRLifeState.Null)
			{
				if(CRMultiplayerManager.mInstance.GetTmpLivePlayerInfoList().Count > 0)
				{
					displayWinOrLose(false);
					CRMultiplayerManager.mInstance.SetRoomJoinableStatus(true);
				}
				else
				{
					//针对玩家两个都没打中的情况下，游戏结算
					if((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest != (int)CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME)
					{
						UserDataKit.AddCoins(20);
						displayWinOrLose(true);
						CRMultiplayerManager.mInstance.SetRoomJoinableStatus(true);
					}
				}
			}
			else //警察活着的情况
			{
				// With live players listed, the local player loses. With none listed, no result is
				// shown.
				if(CRMultiplayerManager.mInstance.GetTmpLivePlayerInfoList().Count > 0)
				{
					displayWinOrLose(false);
					CRMultiplayerManager.mInstance.SetRoomJoinableStatus(true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame. The flag limits the door move to the first frame that reports the
		// open state.
		if( !bDisplayEdoor && CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)CREntranceDoorStatus.DoorOpen )
		{
			goEntranceDoor.transform.position = entranceDoorPosition;
			bDisplayEdoor = true;
		}

		if( !bColliderDoor && CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)CREntranceDoorStatus.DoorClose )
		{
			// Each role gets its props reset and is moved to its own spawn. Any other player type
			// leaves the flag false, so this check repeats on the next frame.
			if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
			{
				CRPlayer.mInstance.InitProp();
				CRMultiplayerManager.mInstance.myPlayerObj.transform.position = m_InitCopPosition;
				bColliderDoor = true;
			}
			else if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
			{
				CRPlayer.mInstance.InitProp();
				CRMultiplayerManager.mInstance.myPlayerObj.transform.position = CRSpwan.mInstance.GetSpawnRobberPosition();
				bColliderDoor = true;
			}
		}
		
		if(m_Gamestate == CRGameState.InGame)
		{
			if(CRMultiplayerManager.mInstance.mAllIsGameEnd)
			{
				StartCoroutine(WaitForDisplayWinOrLose());
				// Setting GameOver right away stops the next Update from starting a second result
				// coroutine.
				m_Gamestate = CRGameState.GameOver;
			}
			else
			{
				//针对玩家两个都没打中，但是地图上没有销毁人物的情况进行处理
				if((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest != (int)CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME)
				{
					// Marks the win before the end is reported, for the case where the round timer
					// has started, the local life state is Null and no players are listed as live.
					if(PhotonNetwork.connected && CRPlayer.mInstance.getLifeState() == CRLifeState.Null)
					{
						if(CRMultiplayerManager.mInstance.GetTmpLivePlayerInfoList().Count == 0)
						{
							//针对玩家两个都没打中的情况下，判断玩家获胜
							CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = (int)CRWinOrLoseStatus.CRWin;
						}
					}
				}
			}
		}
	}
}
