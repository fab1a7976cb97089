/*
 * Connects a menu share action to Facebook through the Prime31 bindings. OnEnable subscribes
 * handlers to the static FacebookManager events and to UIMenuDirector.OnFacebook, and OnDisable
 * removes the same set. Start adds lambdas that record whether the session holds publish
 * permissions, saves a screenshot, and initialises the binding. A share request shows the
 * stream.publish dialog at once when the session is valid. Otherwise it starts a login, and the
 * isInit flag makes the session-opened handler show the dialog only for a login begun here.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class FacebookBtnEvent : MonoBehaviour
{
	/// <summary>
	/// Static so that TwitterBtnEvent captures and reads the same screenshot file name. The Twitter
	/// side builds the full path under Application.persistentDataPath.
	/// </summary>
	public static string screenshotFilename = "someScreenshot.png";

	private string _userId;
	private bool _canUserUseFacebookComposer;
	private bool _hasPublishPermission;
	private bool _hasPublishActions;
	/// <summary>
	/// Guards the post-login dialog; true means a session opening needs no dialog. Start sets it
	/// true, OnFacebook clears it before a login, and sessionOpenedEvent sets it back when it shows
	/// the dialog, so the dialog appears once per login started from OnFacebook.
	/// </summary>
	private bool isInit =false;

	private void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}
	
	void OnEnable(){
		
		// Every subscription here has a matching removal in OnDisable; without it the static
		// events would keep calling this component after it is disabled or destroyed.
		UIMenuDirector.OnFacebook += new UIMenuDirector.FacebookEventHandler(OnFacebook);
		//singIn succeeded
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		
		//singIn failed
		FacebookManager.loginFailedEvent += loginFailedEvent;
		
		//share succeeded
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
		
		//share failed
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
		
		//graph request results
		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
		
		//composer completed
		FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;
		
		//permission
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;

	}
	
	void OnDisable(){
		
		// A new delegate for the same instance method compares equal to the one added in OnEnable,
		// so this removes it.
		UIMenuDirector.OnFacebook -= new UIMenuDirector.FacebookEventHandler(OnFacebook);
		
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlEvent;
		
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;
		
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
		
		FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
		
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;

	}

	// Use this for initialization
	void Start ()
	{
		//log graph results
		FacebookManager.graphRequestCompletedEvent += ( result ) =>
		{
			Utils.logObject( result );
		};
		
		//check the write power
		FacebookManager.sessionOpenedEvent += () =>
		{

			// Permissions are read again after every session open and every successful
			// reauthorization, so both flags follow the current session.
			_hasPublishPermission = FacebookBinding.getSessionPermissions().Contains( "publish_stream" );
			_hasPublishActions = FacebookBinding.getSessionPermissions().Contains( "publish_actions" );
				
		};
		FacebookManager.reauthorizationSucceededEvent += () =>
		{
			_hasPublishPermission = FacebookBinding.getSessionPermissions().Contains( "publish_stream" );
			_hasPublishActions = FacebookBinding.getSessionPermissions().Contains( "publish_actions" );
		};
		
		//take the screenshot, and check whether the user can use the facebook composer
		Application.CaptureScreenshot( screenshotFilename );
		_canUserUseFacebookComposer = FacebookBinding.canUserUseFacebookComposer();
		
		// Set before init so that a session opening without a share request does not trigger the
		// dialog in sessionOpenedEvent.
		isInit = true;
		FacebookBinding.init();
	}	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnFacebook(){
		
		Debug.Log("OnFacebook");
		Debug.Log("_hasPublishPermission : " + _hasPublishPermission);
		
		// With a valid session the dialog is shown directly; without one, the dialog waits for
		// sessionOpenedEvent after login.
		bool isValid = FacebookBinding.isSessionValid();
		if(isValid){
		
			//On second share, this should directly share.
			var properties = new Dictionary<string, string>
				{
					{ "link", "https://apps.example/app/survival-games-mine-mini-game" },
					{ "name", "Survival Games - Mine Mini Game" },
					{ "picture", "https://images.example/icon_1024.png" },
					{ "caption", "itunes.apple.com" }
				};
			FacebookBinding.showDialog( "stream.publish", properties );
		}else{
			
			// Cleared so the next sessionOpenedEvent knows this login came from a share request
			// and shows the dialog.
			isInit = false;
			//log in
			string[] readPermissions = new string[]{"email"};
			FacebookBinding.loginWithReadPermissions( readPermissions );

		}
		
	}
	
	// Sign In succeeded
	void sessionOpenedEvent()
	{
		Debug.Log( "Successfully logged in to Facebook" );
			// Shows the dialog only when isInit is false, that is after a login started by
			// OnFacebook. It sets the flag true first, so a repeated session event does not open a
			// second dialog.
			if(!isInit){
			
			isInit = true;
			var properties = new Dictionary<string, string>
				{
					{ "link", "https://apps.example/app/survival-games-mine-mini-game" },
					{ "name", "Survival Games - Mine Mini Game" },
					{ "picture", "https://images.example/icon_1024.png" },
					{ "caption", "itunes.apple.com" }
				};
			FacebookBinding.showDialog( "stream.publish", properties );		
		}
	}
	
	// Sign In failed
	void loginFailedEvent( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error );
	}
	
	// Share succeeded
	void dialogCompletedWithUrlEvent( string url )
	{
		Debug.Log( "dialogCompletedWithUrlEvent: " + url );
	}
	
	// Share failed
	void dialogFailedEvent( P31Error error )
	{
		Debug.Log( "dialogFailedEvent: " + error );
	}
	
	void facebokDialogCompleted()
	{
		Debug.Log( "facebokDialogCompleted" );	
	}
	
	// Graph request completed
	void graphRequestCompletedEvent( object obj )
	{
		Debug.Log( "graphRequestCompletedEvent" );
		Utils.logObject( obj );
	}
	void facebookCustomRequestFailed( P31Error error )
	{
		Debug.Log( "facebookCustomRequestFailed failed: " + error );
	}
	
	// Composer completed
	void facebookComposerCompletedEvent( bool didSucceed )
	{
		Debug.Log( "facebookComposerCompletedEvent did succeed: " + didSucceed );
	}
	
	// Judge permissions status.
	void reauthorizationSucceededEvent()
	{
		Debug.Log( "reauthorizationSucceededEvent" );
	}

	void reauthorizationFailedEvent( P31Error error )
	{
		Debug.Log( "reauthorizationFailedEvent: " + error );
	}

	void shareDialogFailedEvent( P31Error error )
	{
		Debug.Log( "shareDialogFailedEvent: " + error );
	}

	void shareDialogSucceededEvent( Dictionary<string,object> dict )
	{
		Debug.Log( "shareDialogSucceededEvent" );
		Utils.logObject( dict );
	}

}
