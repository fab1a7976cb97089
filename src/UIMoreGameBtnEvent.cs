using UnityEngine;

public class UIMoreGameBtnEvent : MonoBehaviour
{
	public enum ButtonName
	{
		Nil,
		MainMenu,
		DownloadCNRFps,
		SendEmail,
		DownloadJailBreak
	}
	
	public UIMoreGameBtnEvent.ButtonName buttonName;
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}

	private void OnClick()
	{
		switch(this.buttonName)
		{
		case UIMoreGameBtnEvent.ButtonName.MainMenu:
			UIMoreGameDirector.mInstance.MainMenuBtnPressed();
			break;
		case UIMoreGameBtnEvent.ButtonName.DownloadCNRFps:
			UIMoreGameDirector.mInstance.DownloadCNRFpsBtnPressed();
			break;
		case UIMoreGameBtnEvent.ButtonName.SendEmail:
			UIMoreGameDirector.mInstance.SendEmailBtnPressed();
			break;
		case UIMoreGameBtnEvent.ButtonName.DownloadJailBreak:
			UIMoreGameDirector.mInstance.DownloadJailBreakBtnPressed();
			break;
			
		}
	}

	public UIMoreGameBtnEvent()
	{
	}
}
