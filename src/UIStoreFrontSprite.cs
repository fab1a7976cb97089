/*
 * Shows and applies weapon upgrades in a store screen. While enabled it listens to
 * UIMenuDirector's upgrade, cancel, verify and tips events. OnUpgrade remembers the chosen weapon,
 * and OnVerifyOK later charges coins for it and raises its stored level by one before redrawing.
 * UpdateShow reads each weapon's level from UserDataKit and sets three sprites per weapon, so the
 * count set to "Null" equals the level.
 */
using UnityEngine;

public class UIStoreFrontSprite : MonoBehaviour {
	
	public UISprite Sprite_AK_1;
	public UISprite Sprite_AK_2;
	public UISprite Sprite_AK_3;
	
	public UISprite Sprite_M4_1;
	public UISprite Sprite_M4_2;
	public UISprite Sprite_M4_3;
	
	public UISprite Sprite_Deagle_1;
	public UISprite Sprite_Deagle_2;
	public UISprite Sprite_Deagle_3;
	
	public UISprite Sprite_Rifle_1;
	public UISprite Sprite_Rifle_2;
	public UISprite Sprite_Rifle_3;
	
	/// <summary>
	/// Written by OnUpgrade and read by OnVerifyOK, so a verify must follow an upgrade; before any
	/// upgrade it holds the enum default, Nil, for which GetWeaponLevel returns 1 but no coins are
	/// taken and SetWeaponLevel stores nothing.
	/// </summary>
	UserDataKit.Weapon_Type wType;
	
	/// <summary>
	/// Paired with the removals in OnDisable so a disabled or destroyed component stops receiving
	/// these static events.
	/// </summary>
	void OnEnable () {
		UIMenuDirector.OnUpgrade 	+= OnUpgrade;
		UIMenuDirector.OnCancel 	+= OnCancel;	
		UIMenuDirector.OnVerifyOK 	+= OnVerifyOK;	
		UIMenuDirector.OnTipsOK 	+= OnTipsOK;	
	}
	
	void OnDisable () {
		UIMenuDirector.OnUpgrade 	-= OnUpgrade;
		UIMenuDirector.OnCancel 	-= OnCancel;	
		UIMenuDirector.OnVerifyOK 	-= OnVerifyOK;	
		UIMenuDirector.OnTipsOK 	-= OnTipsOK;			
	}
	
	// Use this for initialization
	void Start () {
		UpdateShow();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnUpgrade(UserDataKit.Weapon_Type mtag)
	{
		Debug.Log("OnUpgrade");
		wType = mtag;
	}
	
	void OnVerifyOK()
	{
		// Each step has its own price table; for example an AK at level 1 costs 2000 coins to
		// reach level 2 and then 15000 more to reach level 3. A weapon already at level 3 matches
		// neither branch and is left unchanged.
		if(UserDataKit.GetWeaponLevel(wType) == 1) {
			switch(wType) {
				case UserDataKit.Weapon_Type.AK:
					UserDataKit.SubCoins(2000);
					break;
				case UserDataKit.Weapon_Type.Deagle:
					UserDataKit.SubCoins(500);
					break;
				case UserDataKit.Weapon_Type.M4:
					UserDataKit.SubCoins(1500);
					break;
				case UserDataKit.Weapon_Type.Rifle:
					UserDataKit.SubCoins(1000);
					break;
				default:break;
			}
			UserDataKit.SetWeaponLevel(wType, 2);
		}
		else if(UserDataKit.GetWeaponLevel(wType) == 2) {
			switch(wType) {
				case UserDataKit.Weapon_Type.AK:
					UserDataKit.SubCoins(15000);
					break;
				case UserDataKit.Weapon_Type.Deagle:
					UserDataKit.SubCoins(3000);
					break;
				case UserDataKit.Weapon_Type.M4:
					UserDataKit.SubCoins(8000);
					break;
				case UserDataKit.Weapon_Type.Rifle:
					UserDataKit.SubCoins(5000);
					break;
				default:break;
			}
			UserDataKit.SetWeaponLevel(wType, 3);
		}
		
		// Redraws after the level change so the sprites match the newly stored levels.
		UpdateShow();
	}
	
	void OnTipsOK()
	{
		
	}
	
	void OnCancel()
	{
		
	}
	
	void UpdateShow()
	{
		Debug.Log("UpdateShow");
		
		// Level 1 shows one "Null" and two "PanelBack" sprites, level 2 two and one, level 3 all
		// three "Null"; any other stored value leaves the sprites as they were.
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 1) {
			Sprite_AK_1.spriteName = "Null";
			Sprite_AK_2.spriteName = "PanelBack";
			Sprite_AK_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 2) {
			Sprite_AK_1.spriteName = "Null";
			Sprite_AK_2.spriteName = "Null";
			Sprite_AK_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.AK) == 3) {
			Sprite_AK_1.spriteName = "Null";
			Sprite_AK_2.spriteName = "Null";
			Sprite_AK_3.spriteName = "Null";
		}
		
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 1) {
			Sprite_M4_1.spriteName = "Null";
			Sprite_M4_2.spriteName = "PanelBack";
			Sprite_M4_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 2) {
			Sprite_M4_1.spriteName = "Null";
			Sprite_M4_2.spriteName = "Null";
			Sprite_M4_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.M4) == 3) {
			Sprite_M4_1.spriteName = "Null";
			Sprite_M4_2.spriteName = "Null";
			Sprite_M4_3.spriteName = "Null";
		}
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 1) {
			Sprite_Deagle_1.spriteName = "Null";
			Sprite_Deagle_2.spriteName = "PanelBack";
			Sprite_Deagle_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 2) {
			Sprite_Deagle_1.spriteName = "Null";
			Sprite_Deagle_2.spriteName = "Null";
			Sprite_Deagle_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Deagle) == 3) {
			Sprite_Deagle_1.spriteName = "Null";
			Sprite_Deagle_2.spriteName = "Null";
			Sprite_Deagle_3.spriteName = "Null";
		}
		
		if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 1) {
			Sprite_Rifle_1.spriteName = "Null";
			Sprite_Rifle_2.spriteName = "PanelBack";
			Sprite_Rifle_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 2) {
			Sprite_Rifle_1.spriteName = "Null";
			Sprite_Rifle_2.spriteName = "Null";
			Sprite_Rifle_3.spriteName = "PanelBack";
		}
		else if(UserDataKit.GetWeaponLevel(UserDataKit.Weapon_Type.Rifle) == 3) {
			Sprite_Rifle_1.spriteName = "Null";
			Sprite_Rifle_2.spriteName = "Null";
			Sprite_Rifle_3.spriteName = "Null";
		}
	}
}
