/*
 * Applies a skin to a character's body parts on Start. It picks the right-hand child by pInfo's
 * theme and finds the other parts, with the hat under head. It then looks up the skin info for
 * pInfo.mSkinName and finds the robberBodySkin material whose name matches. That material goes on
 * every part, and the hat takes robberHatSkin at the same index.
 */
using UnityEngine;

public class CRCharacterSkin : MonoBehaviour {
	
	public Material[] robberBodySkin;
	public Material[] robberHatSkin;
	
	GameObject handleft;
	GameObject handright;
	GameObject head;
	GameObject trunk;
	GameObject legleft;
	GameObject legright;
	GameObject hat;
	public CRPlayerInfo pInfo;
	int cachCount;
	
	void Start () {
		handleft = transform.Find("handleft").gameObject;
		if(pInfo.mThemeType == CRThemeType.ThemeNormal)
		{
			handright = transform.Find("handright").gameObject;
		}
		else if(pInfo.mThemeType == CRThemeType.ThemeChristmas)
		{
			handright = transform.Find("handrightThemeChristmas").gameObject;
		}
		head = transform.Find("head").gameObject;
		trunk = transform.Find("trunk").gameObject;
		legleft = transform.Find("legleft").gameObject;
		legright = transform.Find("legright").gameObject;
		hat = transform.Find("head/hat").gameObject;

		GSkinItemInfo skinInfoTemp = GrowthManagerKit.GetSkinItemInfoByName(pInfo.mSkinName);
		// The two arrays are paired by index, so robberHatSkin[i] must belong with
		// robberBodySkin[i]; with no name match every part keeps its current material.
		for(int i = 0;i < 20;i ++ )
		{
			if(skinInfoTemp.mBodyMaterialName == robberBodySkin[i].name)
			{
				handleft.gameObject.renderer.material = robberBodySkin[i];
				handright.gameObject.renderer.material = robberBodySkin[i];
				head.gameObject.renderer.material = robberBodySkin[i];
				trunk.gameObject.renderer.material = robberBodySkin[i];
				legleft.gameObject.renderer.material = robberBodySkin[i];
				legright.gameObject.renderer.material = robberBodySkin[i];
				hat.gameObject.renderer.material = robberHatSkin[i];
				break;
			}
		}
	}
	
	void Update () {
		
	}
}
