/*
 * Forwards a UI click to the matching UIMoreGameDirector action, chosen by the buttonName set on
 * this component.
 */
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
	
	public ButtonName buttonName;
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}

	private void OnClick()
	{
		// Nil matches no case, so the click does nothing. The other cases need the director's
		// mInstance, which its Awake sets.
		switch(buttonName)
		{
		case ButtonName.MainMenu:
			UIMoreGameDirector.mInstance.MainMenuBtnPressed();
			break;
		case ButtonName.DownloadCNRFps:
			UIMoreGameDirector.mInstance.DownloadCNRFpsBtnPressed();
			break;
		case ButtonName.SendEmail:
			UIMoreGameDirector.mInstance.SendEmailBtnPressed();
			break;
		case ButtonName.DownloadJailBreak:
			UIMoreGameDirector.mInstance.DownloadJailBreakBtnPressed();
			break;
			
		}
	}
}
