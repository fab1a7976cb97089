/*
 * Holds HUD state that other scripts read through a static mInstance, which Awake sets and
 * OnDestroy clears only if it still points here. Start finds the ammo label and the weapon sprite
 * by object name. receiveBullets writes the ammo text and derives noClips from it. receiveGunName
 * stores the weapon name, which PlayerLogic.Update maps to a WeaponType every frame.
 */
using UnityEngine;

public class NGUI : MonoBehaviour 
{
	public string curWeapon = "Deagle";

	public static NGUI mInstance = null;
	
	void Awake()
	{
		mInstance = this;	
	}
	
	void OnDestroy()
	{
		if(mInstance == this)
		{
			mInstance = null;	
		}
	}
	
	// Use this for initialization
	private GameObject goBullets = null;
	private UISprite goGunName = null;
	void Start () 
	{
		if(GameObject.Find("Bullets") != null)
		{
			goBullets = GameObject.Find("Bullets");
		}
		
		if(GameObject.Find("SwitchButtonBackground") != null)
		{
			goGunName = GameObject.Find("SwitchButtonBackground").GetComponent<UISprite>();
			goGunName.spriteName = "Deagle";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public bool noClips = false;
	private void receiveBullets(string strbullets)
	{
		if(goBullets != null)
		{
			goBullets.GetComponent<UILabel>().text = strbullets;
		}
		
		// A string with "|" is judged by its first space-separated token, so "0 | 30" gives 0 and
		// sets noClips. "NA" clears it, and any other text must parse as a whole integer.
		if(strbullets.Contains("|"))
		{
			if(int.Parse(strbullets.Split(' ')[0])>0)
			{
				noClips = false;
			}else
			{
				noClips = true;
			}
		}else if(strbullets == "NA")
		{
			noClips = false;	
		}else
		{
			if(int.Parse(strbullets)>0)
			{
				noClips = false;
			}else
			{
				noClips = true;
			}		
		}
	}
	
	private void receiveGunName(string strGunName)
	{
		curWeapon = strGunName;
		switch(strGunName)
		{
			case "Deagle":
				goGunName.spriteName = "Deagle";
				break;
			case "M67":
				goGunName.spriteName = "M67";
				break;
			// Sprite names differ from weapon names here: "STW-25" shows M79 and "Blaser R93"
			// shows AWP. An unlisted name still changes curWeapon but leaves the sprite as it was.
			case "STW-25":
				goGunName.spriteName = "M79";
				break;
			case "M87T":
				goGunName.spriteName = "M87T";
				break;
			case "MP5KA4":
				goGunName.spriteName = "MP5KA4";
				break;
			case "RPG":
				goGunName.spriteName = "RPG";
				break;
			case "BallisticKnife":
				goGunName.spriteName = "BallisticKnife";
				break;
			case "Blaser R93":
				goGunName.spriteName = "AWP";
				break;
		}
	}
}
