/*
 * Drives a multiplayer select screen with a local mode and a worldwide mode over Photon.
 * ToSubScene picks which UI root is active, and ToSubSceneInWorldWide switches between the room
 * list and the room-creation panel inside the worldwide root. Creating or joining a room shows the
 * loading root, sends the Photon request and starts a 15-second timeout coroutine. OnJoinedRoom
 * then loads the chosen map, while the failure callbacks and the timeouts show a message and
 * return to the room list. Each of these entry points calls StopAllCoroutines before starting its
 * own coroutine, so an older timeout or transition cannot fire later.
 */
using UnityEngine;
using System.Collections;

public class MultiplayerSelectDirector : Photon.MonoBehaviour {


	/// <summary>
	/// Set in Awake and cleared in OnDisable or OnDestroy, so it is null while this object is
	/// disabled.
	/// </summary>
	public static MultiplayerSelectDirector mInstance;
	public GameObject mUIRootChoice;
	public GameObject mUIRootLocal;
	public GameObject mUIRootWorldWide;
	public GameObject mUIRootLoading; 
	public UILabel mLoadingLabel;
	public UILabel mTipsLabel;
	
	//World wide 
	public CNRConnectMenu connectMenu;
	public GameObject mRoomChoicePanel;
	public GameObject mRoomCreatePanel;
	public GameObject mRoomScrollViewRoot;
	public TweenAlpha[] TweenAlphaObj;
	public Texture2D[] mWWMapTexture;
	public UITexture mWWMapUITexture; 
	public UILabel mMaxNumLabel;
	public UILabel mMaxTimeLabel;
	/// <summary>
	/// Scene loaded by OnJoinedRoom. It is sent as the "map" property when creating a room and
	/// overwritten from that property when joining one.
	/// </summary>
	public string mCurWWMapSelect = "CRScene1_1";
	public string newRoomName;

	public const int MAX_PLAYER_NUM = 10;
	public const int MAX_ROUND_TIME = 60;
	
	/// <summary>
	/// Starts at 6. WWMaxPlayersAdd and WWMaxPlayersSub keep it within 3 to 10, and it is passed to
	/// CreateRoom as the room's player cap.
	/// </summary>
	private int mWWMaxPlayersNum = MAX_PLAYER_NUM-4;
	/// <summary>
	/// Replaced in Awake by the saved round-time setting. Stepping stops at 60 going up and at 15
	/// going down, but a loaded value outside that range is not clamped.
	/// </summary>
	private int mWWMaxRoundTime = 15;
	public  MSD_SubSceneInWorldWide mCurWWSubScene;

	//Local 
	public string mCurLWFMapSelect = "CRScene1";
	public UITexture mLWFMapUITexture; 

	//Scene type
	public MultiplayerSelectSceneType  curSceneType;

	void Awake()
	{
		mInstance = this;
		mWWMaxRoundTime = UserDataController.GetRoundTimeSetting();

	}

	void OnDisable()
	{
		mInstance = null;
	}


	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
		
	}



	// Use this for initialization
	void Start () 
	{
		if(curSceneType == MultiplayerSelectSceneType.Worldwide)
		{
			ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
			ToSubScene(MSD_SubScene.WorldWide);
			// Gives the player a default room name such as "Room Name 512". Integer Random.Range
			// excludes 999, so the suffix runs from 111 to 998.
			if(UserDataKit.GetMyRoomName() == string.Empty)
			{
				UserDataKit.SetMyRoomName( "Room Name "+Random.Range(111 ,999));
			}

			mLoadingLabel.text = "Loading...";
			
		}
		else
		{
			ToSubScene(MSD_SubScene.Local);
		}
	}

	public void ResetAllTween()
	{
		for(int i = 0; i < TweenAlphaObj.Length; i++)
		{
			TweenAlphaObj[i].Reset();
		}
	}
	
	public void ToSubScene(MSD_SubScene subS)
	{
		// Every TweenAlpha in TweenAlphaObj is reset before the roots change, so TweenAlphaObj
		// must contain no null entries.
		ResetAllTween();
		switch (subS)
		{
			case MSD_SubScene.Choice:
			
			// Going back to the choice root drops any Photon connection and clears the listed room
			// objects and the camera position.
			if(PhotonNetwork.connected)
				PhotonNetwork.Disconnect();
			
			if(connectMenu != null)
			{
				connectMenu.RemoveAllRoomObjs();
				connectMenu.ResetViewCameraPos();
			}
			mUIRootChoice.SetActive(true);
			mUIRootLocal.SetActive(false);
			mUIRootWorldWide.SetActive(false);
			mUIRootLoading.SetActive(false);
			mRoomScrollViewRoot.SetActive(false);
			break;
			
			case MSD_SubScene.Local:
			mUIRootChoice.SetActive(false);
			mUIRootLocal.SetActive(true);
			mUIRootWorldWide.SetActive(false);
			mUIRootLoading.SetActive(false);
			mRoomScrollViewRoot.SetActive(false);
			break;
			
			case MSD_SubScene.WorldWide:
			mUIRootChoice.SetActive(false);
			mUIRootLocal.SetActive(false);
			mUIRootWorldWide.SetActive(true);
			mUIRootLoading.SetActive(false);
			// The room scroll view is visible only in the worldwide root; every other case hides
			// it.
			mRoomScrollViewRoot.SetActive(true);
			break;
			
			case MSD_SubScene.Loading:
			// A fresh random tip is shown each time the loading root opens.
			mTipsLabel.text = UserDataController.GetRandomTips();
			mUIRootChoice.SetActive(false);
			mUIRootLocal.SetActive(false);
			mUIRootWorldWide.SetActive(false);
			mUIRootLoading.SetActive(true);
			mRoomScrollViewRoot.SetActive(false);
			break;

		}
	}

	public void ToSubSceneInWorldWide(MSD_SubSceneInWorldWide subS)
	{
		ResetAllTween();
		switch (subS)
		{
			case MSD_SubSceneInWorldWide.RoomChoice:
			mRoomChoicePanel.SetActive(true);
			mRoomScrollViewRoot.SetActive(true);
			mRoomCreatePanel.SetActive(false);
			mCurWWSubScene = MSD_SubSceneInWorldWide.RoomChoice;
			break;
			
			case MSD_SubSceneInWorldWide.RoomCreate:

			if(connectMenu != null)
			{
				connectMenu.RemoveAllRoomObjs();
				connectMenu.ResetViewCameraPos();
			}
			// Room creation needs a live connection. Without one, the room objects are cleared,
			// but the panels and mCurWWSubScene stay as they were.
			if(!PhotonNetwork.connected)
				return;

			mRoomChoicePanel.SetActive(false);
			if(connectMenu != null)
				connectMenu.RemoveAllRoomObjs();
			mRoomScrollViewRoot.SetActive(false);
			mRoomCreatePanel.SetActive(true);
			mCurWWSubScene = MSD_SubSceneInWorldWide.RoomCreate;
			break;

		}
	}
	
	public void ToWWNextMap()
	{
		// Only "CRScene1_1" is handled, and it is kept as the selection with mWWMapTexture[0]
		// shown. Any other value leaves both the selection and the texture unchanged. ToWWPreMap
		// and the local pair behave the same way.
		switch (mCurWWMapSelect)
		{
			case "CRScene1_1":
			mCurWWMapSelect = "CRScene1_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[0];
			mWWMapUITexture.MarkAsChanged();
			break;
			
		}
	}

	public void ToWWPreMap()
	{
		switch (mCurWWMapSelect)
		{
			case "CRScene1_1":
			mCurWWMapSelect = "CRScene1_1";
			mWWMapUITexture.mainTexture = mWWMapTexture[0];
			mWWMapUITexture.MarkAsChanged();
			break;
			
		}
	}

	public void ToLWFNextMap()
	{
		switch (mCurLWFMapSelect)
		{
			case "CRScene1":
			mCurLWFMapSelect = "CRScene1";
			mLWFMapUITexture.mainTexture = mWWMapTexture[0];
			mLWFMapUITexture.MarkAsChanged();
			break;
			
		}
	}
	
	public void ToLWFPreMap()
	{
		switch (mCurLWFMapSelect)
		{
			case "CRScene1":
			mCurLWFMapSelect = "CRScene1";
			mLWFMapUITexture.mainTexture = mWWMapTexture[0];
			mLWFMapUITexture.MarkAsChanged();
			break;
			
		}
	}
	
	public void WWMaxPlayersAdd()
	{
		// For example, at 9 the check passes and the count becomes 10; at 10 it fails, so 10 is
		// the ceiling.
		if(mWWMaxPlayersNum <= (MAX_PLAYER_NUM-1))
			mWWMaxPlayersNum ++;
	}

	public void WWMaxPlayersSub()
	{
		if(mWWMaxPlayersNum > 3)
			mWWMaxPlayersNum --;
	}

	public void WWMaxTimeAdd()
	{
		if(mWWMaxRoundTime <= (MAX_ROUND_TIME-1))
			mWWMaxRoundTime ++;

		// Saved on every call, even when the value is already at the limit and did not change.
		UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
	}
	
	public void WWMaxTimeSub()
	{
		if(mWWMaxRoundTime > 15)
			mWWMaxRoundTime --;

		UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
	}

	public void WWJoinRoomNStart(RoomInfo room)
	{
		ToSubScene(MSD_SubScene.Loading);
		PhotonNetwork.JoinRoom(room.name);
		PhotonNetwork.playerName = PlayerPrefs.GetString ("LocalMultiplayerNickName", "New Player");
		
		// Map and round time come from the room's custom properties. "roundtime" is stored as a
		// string, so int.Parse throws if that property is missing or not numeric.
		mCurWWMapSelect = (string)room.customProperties["map"];
		UserDataController.SetRoundTimeSetting(int.Parse ((string)room.customProperties["roundtime"]) ); 
		
		
		
		StopAllCoroutines();
		
		StartCoroutine(WWRoomJoinTimeOutChk());
		
	}

	public void WWCreateRoomNStart()
	{
		ToSubScene(MSD_SubScene.Loading);

		// These keys are passed as the properties listed in the lobby, and they match the keys of
		// customRoomProp, so other clients can read map and round time from the room list.
		string[] customRoomProperties = {"map", "version", "roundtime"};
		
		
		ExitGames.Client.Photon.Hashtable customRoomProp = new ExitGames.Client.Photon.Hashtable() { {"map", mCurWWMapSelect},
			{"version", UserDataController.GetStrVersion() },
			{"roundtime",   mWWMaxRoundTime.ToString() } } ;
		
		
		// The room name comes from saved data. Any create failure arrives at
		// OnPhotonCreateRoomFailed, which shows the name-exists message.
		PhotonNetwork.CreateRoom(UserDataKit.GetMyRoomName(), true, true, mWWMaxPlayersNum, customRoomProp, customRoomProperties);
		PhotonNetwork.playerName = PlayerPrefs.GetString ("LocalMultiplayerNickName", "New Player");
		
		// Clearing first keeps an earlier timeout from firing against this new request.
		StopAllCoroutines();
	
		StartCoroutine(WWRoomCreateTimeOutChk());
	}


	/// <summary>
	/// Runs until a Photon callback stops it. After 15 s it disconnects, shows the timeout text for
	/// 3 s, then returns to the worldwide room list. WWRoomJoinTimeOutChk does the same.
	/// </summary>
	public IEnumerator WWRoomCreateTimeOutChk()
	{
		yield return new WaitForSeconds(15.0f);
		mLoadingLabel.text = "Connection timeout...";
		PhotonNetwork.Disconnect ();
		yield return new WaitForSeconds(3f);
		mLoadingLabel.text = "Loading...";
		ToSubScene(MSD_SubScene.WorldWide);
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
	}
	
	public IEnumerator WWRoomJoinTimeOutChk()
	{
		yield return new WaitForSeconds(15.0f);
		mLoadingLabel.text = "Connection timeout...";
		PhotonNetwork.Disconnect ();
		yield return new WaitForSeconds(3f);
		mLoadingLabel.text = "Loading...";
		ToSubScene(MSD_SubScene.WorldWide);
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
	}
	
	public IEnumerator WWTipRoomNameExist()
	{
		mLoadingLabel.text = "Room Name Already Exist!";
		PhotonNetwork.Disconnect ();
		yield return new WaitForSeconds(4.0f);
		mLoadingLabel.text = "Loading...";
		ToSubScene(MSD_SubScene.WorldWide);
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
	}
	
	/// <summary>
	/// Unlike the name-exists path, this keeps the Photon connection open while returning to the
	/// room list.
	/// </summary>
	public IEnumerator WWTipRoomFull()
	{
		mLoadingLabel.text = "Selected Room Is Full!";
		yield return new WaitForSeconds(3.0f);
		mLoadingLabel.text = "Loading...";
		ToSubScene(MSD_SubScene.WorldWide);
		ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
	}

	void OnJoinedRoom()
	{
		
		// Stops the pending timeout before loading the map held in mCurWWMapSelect.
		StopAllCoroutines();
		UnityEngine.Application.LoadLevel(mCurWWMapSelect);
	}
	
	void OnPhotonCreateRoomFailed()
	{
		
		StopAllCoroutines();
		
		StartCoroutine(WWTipRoomNameExist());
		
	}
	
	void OnPhotonJoinRoomFailed()
	{
		
		StopAllCoroutines();
		
		StartCoroutine(WWTipRoomFull());
	}


	

	public IEnumerator StartLWFScene()
	{
		ToSubScene(MSD_SubScene.Loading);
		// The half-second wait leaves the loading root on screen before the scene load starts.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(mCurLWFMapSelect);
		
	}
	
	public void LWFStart()
	{
		StopAllCoroutines();
		StartCoroutine(StartLWFScene());
	}

	public IEnumerator StartChoiceBack()
	{
		ToSubScene(MSD_SubScene.Loading);
		yield return new WaitForSeconds(0.2f);
		UnityEngine.Application.LoadLevel("MainMenu");
		
	}

	public IEnumerator LocalBackLoading()
	{
		ToSubScene(MSD_SubScene.Loading);
		yield return new WaitForSeconds(0.2f);
		UnityEngine.Application.LoadLevel("MainMenu");
		
	}
	
	
	/// <summary>
	/// WorldwideBack and ChoiceBack both disconnect if connected and return to MainMenu through the
	/// loading root. LocalBack skips the disconnect.
	/// </summary>
	public void WorldwideBack()
	{
		if(PhotonNetwork.connected)
			PhotonNetwork.Disconnect();
		StopAllCoroutines();
		StartCoroutine(StartChoiceBack());
	}
	public void LocalBack()
	{
		StopAllCoroutines();
		StartCoroutine(LocalBackLoading());
	}
	public void ChoiceBack()
	{
		if(PhotonNetwork.connected)
			PhotonNetwork.Disconnect();
		StopAllCoroutines();
		StartCoroutine(StartChoiceBack());
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Labels are refreshed every frame while enabled, so the add and sub methods only change
		// the numbers.
		if(mMaxNumLabel.enabled)
			mMaxNumLabel.text = "Max Players : "+mWWMaxPlayersNum;

		if(mMaxTimeLabel.enabled)
			mMaxTimeLabel.text = "Round Time : "+mWWMaxRoundTime;
	}

}
