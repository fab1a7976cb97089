/// <summary>
/// One skin's data, as GrowthManagerKit keeps it.
/// </summary>
public class GSkinItemInfo {

	public string mName;
	public string mNameDisplay;
	public int mPrice;
	public bool mIsEnabled;
	public string mBodyMaterialName;
	public string mHeadMaterialName;
}
