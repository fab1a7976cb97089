/*
 * Every 64th frame, maps the Photon round-trip time to a five-step signal icon on this object's
 * UISprite, and shows ping_0 while disconnected.
 */
using UnityEngine;

public class PhotonPingShow : MonoBehaviour {
	
	private int pingNum;
	private int pingValue = 1000;
	private UISprite pingSprite;

	// Use this for initialization
	void Start () 
	{
		pingSprite = this.gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.frameCount % 64 != 0)
			return;
		
		
		if(!PhotonNetwork.connected)
		{
			pingNum = 0;
		}
		else
		{
			pingValue = PhotonNetwork.GetPing();
			
			// Bands: 500 ms or more gives 1, 300 to 499 gives 2, 200 to 299 gives 3, 100 to 199
			// gives 4, and under 100 gives 5. For example, 250 ms shows ping_3.
			if(pingValue >= 500)
			{
				pingNum = 1;
				
			}
			if(pingValue >= 300 && pingValue < 500)
			{
				pingNum = 2;
				
			}
			if(pingValue >= 200 && pingValue < 300)
			{
				pingNum = 3;
				
			}
			if(pingValue >= 100 && pingValue < 200)
			{
				pingNum = 4;
				
			}
			if(pingValue < 100)
			{
				pingNum = 5;
				
			}
		}
		
		// The sprite is reassigned only when the computed name differs from the current one.
		if(pingSprite != null && pingSprite.spriteName != "ping_" + pingNum.ToString() )
		{
			pingSprite.spriteName = "ping_" + pingNum.ToString();
			pingSprite.MarkAsChanged();
		}
		
	}
	
}
