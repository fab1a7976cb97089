/*
 * Fills one weapon entry of the store list from a GItemInfo. On Start, an entry of the
 * WeaponPrefab kind hooks its UIDragCamera to the camera object named "View Camera" and loads
 * gItemInfo, while other kinds do nothing at start. readData is public so other code can fill an
 * entry, and it copies name, price and sprite names onto whichever child objects are assigned.
 */
using UnityEngine;

public class UIStoreWeaponPrefab : MonoBehaviour {
	
	public GItemInfo gItemInfo;
	public GItemInfo upgradeGItemInfo;
	
	public string weaponName;
	public GameObject nameLabel;
	public GameObject priceLabel;
	public GameObject logoSprite;
	public GameObject levelSprite;
	public GameObject powerSprite;
	public GameObject clipsSprite;
	public GameObject rateSprite;
	public GameObject upgradeBtn;
	public GameObject coinSprite;
	
	public WPType wpType;
	
	// Use this for initialization
	void Start () {
		
		if(wpType == WPType.WPType_WeaponPrefab)
		{
			gameObject.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("View Camera").GetComponent<UIDraggableCamera>();
			readData(gItemInfo);
		}
		else if(wpType == WPType.WPType_WeaponPrefabUpgrade) {

		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public void readData(GItemInfo info)
	{
		// Items that cannot be upgraded hide the upgrade button, price and coin icon; the price
		// text below is still written into the hidden label.
		if(!info.mCanUpgrade) {
			if(upgradeBtn != null){
				upgradeBtn.SetActive(false);
			}
			if(priceLabel != null) {
				priceLabel.SetActive(false);
			}
			if(coinSprite != null) {
				coinSprite.SetActive(false);
			}
		}
		
		if(nameLabel != null)
		{
			nameLabel.GetComponent<UILabel>().text = info.mNameDisplay;
		}
		
		if(priceLabel != null)
		{
			priceLabel.GetComponent<UILabel>().text = info.mPrice.ToString();
		}
		
		if(logoSprite != null)
		{
			logoSprite.GetComponent<UISprite>().spriteName = info.mLogoSpriteName;
			// MarkAsChanged follows each spriteName change so the sprite is redrawn with the new
			// name.
			logoSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(levelSprite != null)
		{
			levelSprite.GetComponent<UISprite>().spriteName = info.mWeaponLevelSpriteName;
			levelSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(powerSprite != null)
		{
			powerSprite.GetComponent<UISprite>().spriteName = info.mPowerSpriteName;
			powerSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(clipsSprite != null)
		{
			clipsSprite.GetComponent<UISprite>().spriteName = info.mClipSpriteName;
			clipsSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
		if(rateSprite != null)
		{
			rateSprite.GetComponent<UISprite>().spriteName = info.mFireRateSpriteName;
			rateSprite.GetComponent<UISprite>().MarkAsChanged();
		}
		
	}
	
	public enum WPType{
		Nil,
		WPType_WeaponPrefab,
		WPType_WeaponPrefabUpgrade,
	}
}
