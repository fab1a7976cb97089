/// <summary>
/// One store item's data, set in the scene for its UIStoreWeaponPrefab.
/// </summary>
[System.Serializable]
public class GItemInfo {

	public bool mCanUpgrade;
	public string mNameDisplay;
	public int mPrice;
	public string mLogoSpriteName;
	public string mWeaponLevelSpriteName;
	public string mPowerSpriteName;
	public string mClipSpriteName;
	public string mFireRateSpriteName;
}
