using UnityEngine;

/// <summary>
/// The player's growth, kept in PlayerPrefs: the 20 skins (the first one unlocked and set from the
/// first run), the themes (normal unlocked) and the sprint potions. Skins are bought with the coins
/// of UserDataKit.
/// </summary>
public static class GrowthManagerKit {

	private const int SKIN_PRICE_STEP = 500;

	// The skins' names, in GItemIdTag_3_7_1's order.
	public static string[] GetAllSkinNameList()
	{
		return System.Enum.GetNames(typeof(GItemIdTag_3_7_1));
	}

	// A skin's price rises by 500 a step from the free first one; null for a name that is no skin.
	public static GSkinItemInfo GetSkinItemInfoByName(string skinName)
	{
		int index = System.Array.IndexOf(GetAllSkinNameList(), skinName);
		if(index < 0)
			return null;

		GSkinItemInfo info = new GSkinItemInfo();
		info.mName = skinName;
		info.mNameDisplay = "Skin " + (index + 1);
		info.mPrice = index * SKIN_PRICE_STEP;
		info.mIsEnabled = index == 0 || PlayerPrefs.GetInt("SkinEnabled_" + skinName, 0) == 1;
		info.mBodyMaterialName = "SkinBody_" + (index + 1);
		info.mHeadMaterialName = "SkinHead_" + (index + 1);
		return info;
	}

	public static GSkinItemInfo GetCurSettedSkinInfo()
	{
		return GetSkinItemInfoByName(PlayerPrefs.GetString("CurSettedSkin", GetAllSkinNameList()[0]));
	}

	// Takes the skin's price from the coins and unlocks it; false when the coins are too few.
	public static bool EnableSkinByName(string skinName)
	{
		GSkinItemInfo info = GetSkinItemInfoByName(skinName);
		if(info.mIsEnabled)
			return true;
		if(!UserDataKit.SubCoins(info.mPrice))
			return false;
		PlayerPrefs.SetInt("SkinEnabled_" + skinName, 1);
		return true;
	}

	// Only an unlocked skin can be set.
	public static bool SetCurSettedSkin(string skinName)
	{
		if(!GetSkinItemInfoByName(skinName).mIsEnabled)
			return false;
		PlayerPrefs.SetString("CurSettedSkin", skinName);
		return true;
	}

	public static CRThemeType GetCurTheme()
	{
		return (CRThemeType)PlayerPrefs.GetInt("CurTheme", (int)CRThemeType.ThemeNormal);
	}

	// Only an unlocked theme can be set.
	public static bool SetCurTheme(CRThemeType theme)
	{
		if(!IsThemeUnlocked(theme))
			return false;
		PlayerPrefs.SetInt("CurTheme", (int)theme);
		return true;
	}

	public static bool IsThemeUnlocked(CRThemeType theme)
	{
		return theme == CRThemeType.ThemeNormal || PlayerPrefs.GetInt("ThemeUnlocked_" + theme, 0) == 1;
	}

	public static int GetCurSprintPotionNum()
	{
		return PlayerPrefs.GetInt("SprintPotionNum", 0);
	}

	public static void AddCurSprintPotionNum(int num)
	{
		PlayerPrefs.SetInt("SprintPotionNum", GetCurSprintPotionNum() + num);
	}

	// Uses one potion when there is one.
	public static bool UseOneSprintPotion()
	{
		int num = GetCurSprintPotionNum();
		if(num <= 0)
			return false;
		PlayerPrefs.SetInt("SprintPotionNum", num - 1);
		return true;
	}
}
