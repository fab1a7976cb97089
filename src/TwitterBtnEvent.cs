/*
 * Connects a menu share action to Twitter through the Prime31 bindings. OnEnable and OnDisable add
 * and remove the UIMenuDirector.OnTwitter handler and the TwitterManager event handlers as a
 * matched set. When the user is logged in and the tweet sheet is available, a share request opens
 * the tweet composer with the saved screenshot. Otherwise it shows the login dialog, and a
 * successful login then opens the composer after a short delay.
 */
using UnityEngine;
using System.Collections;
using Prime31;


public class TwitterBtnEvent : MonoBehaviour
{
	public bool canUseTweetSheet=false;

	private void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}
	
	void OnEnable(){
		
		UIMenuDirector.OnTwitter += new UIMenuDirector.TwitterEventHandler(OnTwitter);
		
		// listen for all of the TwitterManager events
		TwitterManager.loginSucceededEvent += loginSucceeded;
		TwitterManager.loginFailedEvent += loginFailed;
		TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
		TwitterManager.requestDidFailEvent += requestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
	}
	
	void OnDisable(){
		
		UIMenuDirector.OnTwitter -= new UIMenuDirector.TwitterEventHandler(OnTwitter);
		
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
		
	}
	
	void Start()
	{
		// Computed once at start; when it is false, neither OnTwitter nor loginSucceeded shows the
		// composer.
		canUseTweetSheet = TwitterBinding.isTweetSheetSupported() && TwitterBinding.canUserTweet();
		// Uses the file name shared with FacebookBtnEvent, which the composer calls read back from
		// Application.persistentDataPath.
		Application.CaptureScreenshot( FacebookBtnEvent.screenshotFilename );
		TwitterBinding.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
	}
		
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTwitter(){
		
		Debug.Log("OnTwitter");
		
		bool isLoggedIn = TwitterBinding.isLoggedIn();
		
		if(isLoggedIn){
			
			if(canUseTweetSheet){
				
				string pathToImage = Application.persistentDataPath + "/" + FacebookBtnEvent.screenshotFilename;
				TwitterBinding.showTweetComposer("I'm playing Survival Games - Mine Mini Game. Join me, guys!#SurvivalGames",pathToImage);
			}
		
		}else{
			Debug.Log("showLoginDialog");
			// The composer is not opened here; loginSucceeded opens it if the login succeeds.
			TwitterBinding.showLoginDialog();
		}
		
	}
	
	IEnumerator ShowTweetComposer(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		string pathToImage = Application.persistentDataPath + "/" + FacebookBtnEvent.screenshotFilename;
		TwitterBinding.showTweetComposer("I'm playing Survival Games - Mine Mini Game. Join me, guys!#SurvivalGames",pathToImage);	
	}
	
	void loginSucceeded( string username )
	{
		Debug.Log( "Successfully logged in to Twitter: " + username );
		
		if(canUseTweetSheet){
			
			// Waits 0.5 seconds through ShowTweetComposer, then opens the composer with the same
			// text and image as OnTwitter.
			StartCoroutine(ShowTweetComposer(0.5f));
		}
		
	}

	void loginFailed( string error )
	{
		Debug.Log( "Twitter login failed: " + error );
	}
	
	void requestDidFailEvent( string error )
	{
		Debug.Log( "requestDidFailEvent: " + error );
	}
	
	void requestDidFinishEvent( object result )
	{
		if( result != null )
			Prime31.Utils.logObject( result );
	}

	void tweetSheetCompletedEvent( bool didSucceed )
	{
		Debug.Log( "tweetSheetCompletedEvent didSucceed: " + didSucceed );
	}


}
