/*
 * Gives each button a Gen...Event method that raises a static event, so scripts can react to menu
 * actions without a reference to this object; Game, for one, follows pause and resume this way.
 * Update fills the chat label from the round's CRMultiplayerManager each frame, and
 * GenSendMsgEvent hands the typed text to the OnSendMsg listeners.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menus' and the round's button hub: each button calls a Gen...Event method, which raises its
/// event for the scripts that listen. In the round it also shows the chat messages.
/// </summary>
public class UIMenuDirector : MonoBehaviour {

	public static UIMenuDirector mInstance;

	/// <summary>
	/// Static events outlive this object, so a listener must remove its handler, as Game does in
	/// OnDisable, or it is still called after it is destroyed.
	/// </summary>
	public static event MenuEventHandler OnGameOver;
	public static event MenuEventHandler OnGamePaused;
	public static event MenuEventHandler OnGamePlay;
	public static event MenuEventHandler OnGameRestart;
	public static event MenuEventHandler OnGameResume;
	public static event MenuEventHandler OnCRRestart;
	public static event MenuEventHandler OnRespawn;
	public static event SendMsgEventHandler OnSendMsg;
	public static event MenuEventHandler OnCRStart;
	public static event FacebookEventHandler OnFacebook;
	public static event TwitterEventHandler OnTwitter;
	public static event UpgradeEventHandler OnUpgrade;
	public static event MenuEventHandler OnCancel;
	public static event MenuEventHandler OnVerifyOK;
	public static event MenuEventHandler OnTipsOK;

	// Chat
	public UILabel chatTextLabel = null;
	public UILabel chatInputLabel = null;
	public GameObject chatInputPanel = null;
	public bool isShowChatText = false;
	/// <summary>
	/// How many of the newest messages the chat shows.
	/// </summary>
	private const int CHAT_LINES = 5;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if(mInstance == this)
			mInstance = null;
	}

	void Update()
	{
		// The label only changes while the round's manager exists, so outside the round it keeps
		// its last text.
		if(chatTextLabel == null || CRMultiplayerManager.mInstance == null)
			return;

		// The last messages of the room, while the chat is shown.
		List<string> msgList = CRMultiplayerManager.mInstance.mMessageList;
		// Example: with 8 messages first is 3 and messages 3 to 7 show; with 2 messages, 2 - 5 is
		// clamped to 0 and both show.
		int first = Mathf.Clamp(msgList.Count - CHAT_LINES, 0, msgList.Count);
		chatTextLabel.text = isShowChatText ? string.Join("\n", msgList.GetRange(first, msgList.Count - first).ToArray()) : string.Empty;
	}

	// Shows or hides the chat input.
	public void PushChatTextEvent(bool isPush)
	{
		if(chatInputPanel != null)
			chatInputPanel.SetActive(isPush);
	}

	public void GenGameOverEvent()
	{
		// Inside the class the event is its delegate, which is null with no handler, and calling
		// null would throw; every Gen method checks the same way.
		if(OnGameOver != null)
			OnGameOver();
	}

	public void GenGamePausedEvent()
	{
		if(OnGamePaused != null)
			OnGamePaused();
	}

	public void GenGamePlayEvent()
	{
		if(OnGamePlay != null)
			OnGamePlay();
	}

	public void GenGameRestartEvent()
	{
		if(OnGameRestart != null)
			OnGameRestart();
	}

	public void GenGameResumeEvent()
	{
		if(OnGameResume != null)
			OnGameResume();
	}

	public void GenCRRestartEvent()
	{
		if(OnCRRestart != null)
			OnCRRestart();
	}

	public void GenRespawnEvent()
	{
		if(OnRespawn != null)
			OnRespawn();
	}

	// Sends the chat input's text, then clears it.
	public void GenSendMsgEvent()
	{
		// Empty input sends nothing, but the label is cleared either way, and it must be set or
		// this throws.
		if(OnSendMsg != null && chatInputLabel.text != string.Empty)
			OnSendMsg(chatInputLabel.text);
		chatInputLabel.text = string.Empty;
	}

	public void GenCRStartEvent()
	{
		if(OnCRStart != null)
			OnCRStart();
	}

	public void GenFacebookEvent()
	{
		if(OnFacebook != null)
			OnFacebook();
	}

	public void GenTwitterEvent()
	{
		if(OnTwitter != null)
			OnTwitter();
	}

	public void GenUpgradeEvent(UserDataKit.Weapon_Type type)
	{
		if(OnUpgrade != null)
			OnUpgrade(type);
	}

	public void GenCancelEvent()
	{
		if(OnCancel != null)
			OnCancel();
	}

	public void GenVerifyOKEvent()
	{
		if(OnVerifyOK != null)
			OnVerifyOK();
	}

	public void GenTipsOKEvent()
	{
		if(OnTipsOK != null)
			OnTipsOK();
	}

	//delegate
	public delegate void MenuEventHandler();
	public delegate void SendMsgEventHandler(string msg);
	public delegate void FacebookEventHandler();
	public delegate void TwitterEventHandler();
	public delegate void UpgradeEventHandler(UserDataKit.Weapon_Type type);
}
