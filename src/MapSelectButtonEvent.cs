/*
 * Dispatches clicks on menu buttons by the ButtonName chosen for each button component. Scene
 * loads and the guide screen are handled here using objects found by name. Multiplayer choices are
 * forwarded to MultiplayerSelectDirector.mInstance, which must exist when those buttons are
 * clicked.
 */
using UnityEngine;

public class MapSelectButtonEvent : MonoBehaviour {
	
	public Texture2D[] mGuideTexture;
	
	/// <summary>
	/// Each value selects one branch of OnClick; Nil has no case, so it reaches the default branch
	/// and does nothing.
	/// </summary>
	public enum ButtonName
	{
		Nil,
		FreeRun3,
		FreeRun4,
		Guide,
		GuideBack,
		GuidePre,
		GuideNext,
		ChoiceBack,
		LocalChoice,
		WorldWideChoice,
		LocalBack,
		WorldWideBack,
		WWJoin,
		WWCreate,
		WWRoomListBack,
		WWRoomCreateBack,
		WWMapPre,
		WWMapNext,
		WWMaxNumAdd,
		WWMaxNumSub,
		WWStart,
		LWFMapPre,
		LWFMapNext,
		LWFStart,
		WWMaxTimeAdd,
		WWMaxTimeSub
	}
	
	public ButtonName buttonName;
	
	
	void OnClick(){
		// Unity still sends messages such as OnClick to a disabled component, so this check is
		// what makes disabling the component switch the button off.
		if(!this.enabled){
			return;	
		}
		switch(buttonName){
		case ButtonName.FreeRun3:
			// An object named LoadingLabel with a UILabel must exist, or GameObject.Find returns
			// null here.
			GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
			Application.LoadLevel("FreeRun3");
			break;
		case ButtonName.FreeRun4:
			GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
			Application.LoadLevel("FreeRun4");
			break;
		case ButtonName.Guide:
			// Enabling the guide panel and disabling the select panel, then moving the guide to z
			// -1 and the select panel to z 1, swaps which of the two sits in front; GuideBack
			// reverses both steps.
			GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = true;
			GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = false;
			
			GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x,GameObject.Find("Panel(Guide)").transform.position.y,-1f);
			GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x,GameObject.Find("Panel(Select)").transform.position.y,1f);
			break;
		case ButtonName.GuideBack:
			GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = false;
			GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = true;
			
			GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x,GameObject.Find("Panel(Guide)").transform.position.y,1f);
			GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x,GameObject.Find("Panel(Select)").transform.position.y,-1f);	
			break;
		case ButtonName.ChoiceBack:
			MultiplayerSelectDirector.mInstance.ChoiceBack();
			break;
		case ButtonName.GuidePre:
			
			// The page number comes from the current texture's name, taken as the second
			// underscore-separated part, so a name like guide_2 gives 2. A name without an
			// underscore, or without a number there, throws.
			string gTexture = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
			string[] splits = gTexture.Split(new char[]{'_'});
			
			int index = int.Parse(splits[1]);
			// Pages wrap between 1 and 2 only. Going back from page 1 gives 2; otherwise the
			// number drops by one, and page n shows mGuideTexture[n-1].
			if(index == 1)
			{
				index = 2;
			}
			else
			{
				index--;	
			}
			GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = mGuideTexture[index-1];
			GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();			
			break;
		case ButtonName.GuideNext:
			
			string gTexture2 = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
			string[] splits2 = gTexture2.Split(new char[]{'_'});
			
			int index2 = int.Parse(splits2[1]);
			// Going forward from page 2 wraps to 1, and page 1 becomes 2 and uses
			// mGuideTexture[1], so the array needs at least two textures.
			if(index2 == 2)
			{
				index2 = 1;
			}
			else
			{
				index2++;	
			}
			GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = mGuideTexture[index2-1];
			GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();			
			break;
		case ButtonName.LocalChoice:
			// From here on, each case forwards to a MultiplayerSelectDirector method that owns the
			// sub-scenes and the room settings.
			MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.Local);
			break;
		case ButtonName.WorldWideChoice:
			MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.WorldWide);
			break;
		case ButtonName.LocalBack:
			MultiplayerSelectDirector.mInstance.LocalBack();
			break;
		case ButtonName.WorldWideBack:
			MultiplayerSelectDirector.mInstance.WorldwideBack();
			break;
		case ButtonName.WWJoin:
			break;
		case ButtonName.WWRoomListBack:
			
			break;
		case ButtonName.WWRoomCreateBack:
			MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
			break;
		case ButtonName.WWMapPre:
			MultiplayerSelectDirector.mInstance.ToWWPreMap();
			break;
		case ButtonName.WWMapNext:
			MultiplayerSelectDirector.mInstance.ToWWNextMap();
			break;
		case ButtonName.WWMaxNumAdd:
			MultiplayerSelectDirector.mInstance.WWMaxPlayersAdd();
			break;
		case ButtonName.WWMaxNumSub:
			MultiplayerSelectDirector.mInstance.WWMaxPlayersSub();
			break;
		case ButtonName.WWMaxTimeAdd:
			MultiplayerSelectDirector.mInstance.WWMaxTimeAdd();
			break;
		case ButtonName.WWMaxTimeSub:
			MultiplayerSelectDirector.mInstance.WWMaxTimeSub();
			break;
		case ButtonName.WWStart:
			MultiplayerSelectDirector.mInstance.WWCreateRoomNStart();
			break;
		case ButtonName.WWCreate:
			MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
			break;
		case ButtonName.LWFMapPre:
			MultiplayerSelectDirector.mInstance.ToLWFPreMap();
			break;
		case ButtonName.LWFMapNext:
			MultiplayerSelectDirector.mInstance.ToLWFNextMap();
			break;
		case ButtonName.LWFStart:
			MultiplayerSelectDirector.mInstance.LWFStart();
			break;
		default:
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
