using UnityEngine;

/// <summary>
/// Static wrappers over PlayerPrefs, so values persist on the device under fixed keys. Renaming a
/// key loses the value already stored.
/// </summary>
public class UserDataKit : MonoBehaviour {
	
	public enum Weapon_Type{
		Nil,
		Deagle,
		AK,
		M4,
		Rifle,
	}
	
	/// <summary>
	/// Sets my name of the nick.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void SetMyNickName(string name)
	{
		PlayerPrefs.SetString("LocalMultiplayerNickName", name);
	}
	
	/// <summary>
	/// Gets my name of the nick.
	/// </summary>
	/// <returns>The my name of the nick.</returns>
	public static string GetMyNickName()
	{
		// Falls back to "New Player" when no nickname is stored. The room name falls back to
		// empty.
		return PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
	}
	
	/// <summary>
	/// Sets my name of the room.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void SetMyRoomName(string name)
	{
		PlayerPrefs.SetString("MultiplayerRoomName", name);
	}
	
	/// <summary>
	/// Gets my name of the room.
	/// </summary>
	/// <returns>The my name of the room.</returns>
	public static string GetMyRoomName()
	{
		return PlayerPrefs.GetString("MultiplayerRoomName", string.Empty);
	}

	/// <summary>
	/// Gets my coins count.
	/// </summary>
	/// <returns>The my coins count.</returns>
	public static int GetCoins()
	{
		// A device with no stored coins reads as 0.
		return PlayerPrefs.GetInt("GameCoins", 0);
	}
	
	/// <summary>
	/// Sets my coins count.
	/// </summary>
	/// <param name="coins">Coins.</param>
	public static void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("GameCoins", coins);
	}
	
	/// <summary>
	/// Adds my coins count.
	/// </summary>
	/// <param name="coins">Coins.</param>
	public static void AddCoins(int coins)
	{
		int tempCoins = GetCoins();
		// The int sum is unchecked, so a total above int.MaxValue wraps around.
		SetCoins(coins + tempCoins);
	}
	
	/// <summary>
	/// Subs my coins count.
	/// </summary>
	/// <param name="coins">Coins.</param>
	public static bool SubCoins(int coins)
	{
		int tempCoins = GetCoins();
		
		// Deducts only when the balance covers the cost, and paying the exact balance leaves 0.
		// For example, with 1200 coins a cost of 1500 returns false and the balance stays 1200.
		if(coins <= tempCoins) {
			SetCoins(tempCoins  - coins);
			return true;
		}
		else return false;
	}
	
	/// <summary>
	/// Sets the weapon level.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public static void SetWeaponLevel(Weapon_Type type, int level)
	{
		// Nil is never stored.
		switch(type) {
			case Weapon_Type.AK:
				PlayerPrefs.SetInt("AK", level);
				break;
			case Weapon_Type.Deagle:
				PlayerPrefs.SetInt("Deagle", level);
				break;
			case Weapon_Type.M4:
				PlayerPrefs.SetInt("M4", level);
				break;
			case Weapon_Type.Rifle:
				PlayerPrefs.SetInt("Rifle", level);
				break;
			default:break;
		}
	}
	
	/// <summary>
	/// Gets the weapon level.
	/// </summary>
	/// <returns>The weapon level.</returns>
	/// <param name="type">Type.</param>
	public static int GetWeaponLevel(Weapon_Type type)
	{
		// Weapons never saved, and Nil, read as level 1, so a fresh install starts every weapon at
		// level 1.
		switch(type) {
			case Weapon_Type.AK:
				return PlayerPrefs.GetInt("AK", 1);
			case Weapon_Type.Deagle:
				return PlayerPrefs.GetInt("Deagle", 1);
			case Weapon_Type.M4:
				return PlayerPrefs.GetInt("M4", 1);
			case Weapon_Type.Rifle:
				return PlayerPrefs.GetInt("Rifle", 1);
			default:return 1;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
