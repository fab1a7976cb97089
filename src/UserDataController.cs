/*
 * Reads and writes a few player counters and settings in PlayerPrefs under fixed string keys, and
 * gives out the fixed version string and a random loading tip. Each getter passes a default to
 * PlayerPrefs, so a read before any write gives 0, 15 or false instead of failing.
 */
using UnityEngine;

/// <summary>
/// Static wrappers over PlayerPrefs like UserDataKit's, with the game's version and loading tips.
/// </summary>
public static class UserDataController {

	// Rooms are matched by this version.
	private const string STR_VERSION = "v2.4";

	private static readonly string[] mTips = {
		"Eat apples and carrots: the fuller you are, the faster you heal.",
		"Stay out of the water, it hurts you every second.",
		"Long falls hurt. Watch your step!",
		"Pick up clubs, swords and bows to fight back.",
		"Open a sprint potion in the round to run faster.",
		"The arena death match begins when 320 seconds are left."
	};

	public static void AddOneVictoryRoundNum()
	{
		// Read, then write one more: on a fresh install the getter gives the default 0, so the
		// first call stores 1.
		PlayerPrefs.SetInt("VictoryRoundNum", GetVictoryRoundNum() + 1);
	}

	public static int GetVictoryRoundNum()
	{
		return PlayerPrefs.GetInt("VictoryRoundNum", 0);
	}

	public static string GetStrVersion()
	{
		return STR_VERSION;
	}

	// 15 when none is stored.
	public static int GetRoundTimeSetting()
	{
		return PlayerPrefs.GetInt("RoundTimeSetting", 15);
	}

	public static void SetRoundTimeSetting(int roundTime)
	{
		PlayerPrefs.SetInt("RoundTimeSetting", roundTime);
	}

	public static string GetRandomTips()
	{
		// The int overload of Random.Range leaves out its upper bound, so the index runs from 0 to
		// mTips.Length - 1 (0 to 5 for the six tips).
		return mTips[Random.Range(0, mTips.Length)];
	}

	public static bool HasRatedInAppstore()
	{
		// Any stored value other than 1 reads as not rated, and VerifyAppstoreRating below stores
		// 1.
		return PlayerPrefs.GetInt("HasRatedInAppstore", 0) == 1;
	}

	public static void VerifyAppstoreRating()
	{
		PlayerPrefs.SetInt("HasRatedInAppstore", 1);
	}
}
