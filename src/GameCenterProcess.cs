using UnityEngine;

public class GameCenterProcess : MonoBehaviour
{
	private int count = 0;
	
	void OnAwake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		GameCenterBinding.authenticateLocalPlayer();
	}
	
	// Update is called once per frame
	void Update ()
	{
		count++;
		
		if(count == 128){
			GameCenterBinding.reportScore( UserDataController.GetVictoryRoundNum(), "com.nortator.survivalgames.victorynum");
		}
		
		if(count > 250){
			count = 250;
		}
	}
}
