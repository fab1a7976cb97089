using UnityEngine;

public class CRExampleSkin : MonoBehaviour {
	
	public static CRExampleSkin mInstance;
	public bool characterChoose;
	public Material handmaterial;
	public Texture copHand;

	public Texture[] robberHandSkin;
	
	public CRPlayerInfo pInfo;
	
	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Sets the hand material's texture from the chosen skin by matching its head material name.
	/// Every renderer using this material shows the change.
	/// </summary>
	void Start () {
		characterChoose = false;
		GSkinItemInfo skinInfoTemp = GrowthManagerKit.GetCurSettedSkinInfo();
		for(int i = 0;i < 20;i ++ )
		{
			if(skinInfoTemp.mHeadMaterialName == robberHandSkin[i].name)
			{
				handmaterial.mainTexture = robberHandSkin[i];
				break;
			}
		}
	}
	
	void OnDestroy()
	{
		if(mInstance == this) mInstance = null;	
	}
	
	void Update () {
		// Switches to the cop hand texture once, when the entrance door has closed and the local
		// player is a cop. After that, characterChoose stops further checks.
		if(!characterChoose){
			if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == (int)CREntranceDoorStatus.DoorClose)
			{
				if(CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
				{
					handmaterial.mainTexture = copHand;
					characterChoose = true;
				}
			}
		}

	}
}
