/*
 * Registers itself in the static mInstance and carries out the more-games screen's button actions:
 * loading MainMenu, or opening a store page or a mail link through Application.OpenURL.
 */
using UnityEngine;

public class UIMoreGameDirector : MonoBehaviour {
	
	public static UIMoreGameDirector mInstance;
	
	private void Awake()
	{
		mInstance = this;
	}

	private void OnDestroy()
	{
		// Only the instance that is currently registered clears mInstance, so a newer registered
		// instance stays in place.
		if (mInstance == this)
		{
			mInstance = null;
			
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void MainMenuBtnPressed()
	{
		Application.LoadLevel("MainMenu");
	}

	public void DownloadCNRFpsBtnPressed()
	{
		string IosURL = "https://itunes.apple.com/us/app/cops-n-robbers-fps-mine-mini/id686365571?mt=8"; 
		Application.OpenURL(IosURL);
	}

	public void DownloadJailBreakBtnPressed()
	{
		string IosURL = "https://itunes.apple.com/us/app/cops-n-robbers-jail-break/id714086913?mt=8";
		Application.OpenURL(IosURL);
	}
	
	public void SendEmailBtnPressed()
	{
		// A mailto link with a preset subject and an empty body, handed to the platform's mail
		// handler.
		string email = "mailto:feedback@studio.example?subject=FromSurvivalGames&body=";
		Application.OpenURL(email);
	}
}
