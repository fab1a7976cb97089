// Stand-in for the Prime31 Facebook, Twitter and GameCenter plugins (sign-in services): no
// service is reached. Signing in always opens a session and raises the success event; dialogs,
// tweets and scores are recorded here and answered with their completion events. A test can
// raise any event itself, as the native side would.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}

public static class FacebookBinding
{
	public static bool sessionValid;
	public static readonly List<object> sessionPermissions = new List<object>();
	/// <summary>The dialogs shown, as their type and properties.</summary>
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> dialogs = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void init()
	{
	}

	public static bool isSessionValid()
	{
		return sessionValid;
	}

	public static bool canUserUseFacebookComposer()
	{
		// Always false in this stub; the plugin's answer depends on the device and its settings.
		return false;
	}

	public static List<object> getSessionPermissions()
	{
		return sessionPermissions;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		// The session opens and sessionOpenedEvent runs inside this call, before it returns, while
		// the native plugin answers on a later frame.
		sessionValid = true;
		sessionPermissions.AddRange(permissions);
		if (FacebookManager.sessionOpenedEvent != null)
			FacebookManager.sessionOpenedEvent();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		dialogs.Add(new KeyValuePair<string, Dictionary<string, string>>(dialogType, options));
		if (FacebookManager.dialogCompletedWithUrlEvent != null)
			FacebookManager.dialogCompletedWithUrlEvent("fbconnect://success");
	}
}

public static class FacebookManager
{
	public static System.Action sessionOpenedEvent;
	public static System.Action<Prime31.P31Error> loginFailedEvent;
	public static System.Action<string> dialogCompletedWithUrlEvent;
	public static System.Action<Prime31.P31Error> dialogFailedEvent;
	public static System.Action<object> graphRequestCompletedEvent;
	public static System.Action<Prime31.P31Error> graphRequestFailedEvent;
	public static System.Action<bool> facebookComposerCompletedEvent;
	public static System.Action<Prime31.P31Error> reauthorizationFailedEvent;
	public static System.Action reauthorizationSucceededEvent;
	public static System.Action<Prime31.P31Error> shareDialogFailedEvent;
	public static System.Action<Dictionary<string, object>> shareDialogSucceededEvent;
}

public static class TwitterBinding
{
	public static bool loggedIn;
	/// <summary>The tweet composers shown, as their text and image path.</summary>
	public static readonly List<KeyValuePair<string, string>> tweets = new List<KeyValuePair<string, string>>();

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static bool isTweetSheetSupported()
	{
		return true;
	}

	public static bool canUserTweet()
	{
		return true;
	}

	public static void showLoginDialog()
	{
		loggedIn = true;
		if (TwitterManager.loginSucceededEvent != null)
			TwitterManager.loginSucceededEvent("player");
	}

	public static void showTweetComposer(string status, string pathToImage)
	{
		tweets.Add(new KeyValuePair<string, string>(status, pathToImage));
		if (TwitterManager.tweetSheetCompletedEvent != null)
			TwitterManager.tweetSheetCompletedEvent(true);
	}
}

public static class TwitterManager
{
	public static System.Action<string> loginSucceededEvent;
	public static System.Action<string> loginFailedEvent;
	public static System.Action<object> requestDidFinishEvent;
	public static System.Action<string> requestDidFailEvent;
	public static System.Action<bool> tweetSheetCompletedEvent;
}

public static class GameCenterBinding
{
	public static bool authenticated;
	/// <summary>The scores reported, as their leaderboard and value.</summary>
	public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

	public static void authenticateLocalPlayer()
	{
		// Only the flag is set here; no authentication event is raised, unlike the plugin's
		// manager, which tells of the outcome.
		authenticated = true;
	}

	public static void reportScore(long score, string leaderboardId)
	{
		scores.Add(new KeyValuePair<string, long>(leaderboardId, score));
	}
}
