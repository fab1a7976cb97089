/*
 * Handles the three buttons of the rating popup. Each one hides the popup and shows the main menu
 * through MainMenuDirector.mInstance, which must be set.
 */
using UnityEngine;

public class RatingPopButtonEvent : MonoBehaviour {
	
	//Butons name.
	public enum ButtonName
	{
		Nil,
		RatingNow,
		RemindLater,
		NeverRemind
	}
	
	public ButtonName buttonName;
	
	
	void OnClick(){
		
		if(!this.enabled){
			return;	
		}
		
		switch(buttonName){
		case ButtonName.RatingNow:
			
			// VerifyAppstoreRating is called only while HasRatedInAppstore is false; RatingNow
			// then also opens the store page.
			if(!UserDataController.HasRatedInAppstore()){
				UserDataController.VerifyAppstoreRating();	
			}
			
			//Change Panel
			MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
			
			//Open Appstore Rating Web Page
			Application.OpenURL("https://apps.example/app/survival-games-mine-mini-game");
			break;
		case ButtonName.RemindLater:
			//Change Panel
			MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
			break;
		case ButtonName.NeverRemind:
			
			MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
			MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
			
			// NeverRemind calls VerifyAppstoreRating without opening the store page, unlike
			// RatingNow.
			UserDataController.VerifyAppstoreRating();
			
			break;
		}
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
