/*
 * Drives the in-game HUD: the sprint potion buttons, an arena countdown broadcast, the food
 * buttons and the control panels. A potion is opened with OpenOnePotionBtnPressed and then used
 * with UsingPotionBtnPressed. Using it raises the static OnRun event and starts a 300-second
 * cooldown that Update draws as a draining fill. Update also sends one countdown message per
 * second and refreshes the food buttons about once a second from CRPlayer.mInstance. Awake and
 * OnDestroy publish and clear the static mInstance.
 */
using UnityEngine;
using System.Collections;

public class UICRSceneDirector : MonoBehaviour {
	
	/// <summary>
	/// Static events, so handlers stay attached across instances; each Gen method checks for no
	/// subscribers before raising.
	/// </summary>
	public static event RunEventHandler OnRun;
	
	public void GenRunEvent()
	{
		if (OnRun != null)
		{
			OnRun();
		}
	}
		
	public static event ChangeViewEventHandler OnChangeView;
	
	public void GenChangeViewEvent()
	{
		if (OnChangeView != null)
		{
			OnChangeView();
		}
	}
	
	/// <summary>
	/// Indexed by role: 0 plays when a press is refused, 1 when a potion is opened and 2 when one
	/// is used, so at least three clips are needed.
	/// </summary>
	public AudioClip[] potionClips;
	
	public static UICRSceneDirector mInstance = null;
	
	public UIImageButton usingPotionBtn = null;
	public UIImageButton openPotionBtn = null;
	
	public UISprite usingPotionFrontSprite = null;
	public UILabel potionNumLabel = null;
	
	private int curSprintPotionNum = 0;
	
	public void OpenOnePotionBtnPressed()
	{
		// On success, the count label is refreshed, the open button is disabled and use is
		// allowed. On failure, a tip shows for one second.
		if(GrowthManagerKit.UseOneSprintPotion()){
			audio.PlayOneShot(potionClips[1]);
			curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
			if(curSprintPotionNum >= 0){
				potionNumLabel.text = curSprintPotionNum.ToString();
			}else{
				Debug.Log("CurSprintPotionNum < 0 Error");
			}
			//opening potion btn is disabled.
			usingPotionFrontSprite.alpha = 0;
			openPotionBtn.isEnabled = false;
			//using potion btn is enabled.
			canUsingSprintPotion = true;
		}else{
			audio.PlayOneShot(potionClips[0]);
			tapOpenPotionTip.SetActive(true);
			StartCoroutine(HideTapOpenPotionTip(1f));
		}
	}
	
	float originTime=0.0f;
	/// <summary>
	/// True while a potion is ready to use. While it is false, Update runs the cooldown, and a
	/// cooldown that reaches 300 seconds also sets it true.
	/// </summary>
	bool canUsingSprintPotion = false;
	
	public void UsingPotionBtnPressed()
	{
		if(canUsingSprintPotion){
			audio.PlayOneShot(potionClips[2]);
			originTime = 0.0f;
			openPotionBtn.isEnabled = true;
			usingPotionFrontSprite.fillAmount = 1;
			usingPotionFrontSprite.alpha = 1;
			canUsingSprintPotion = false;
			// Raised after the state reset, so OnRun handlers see the cooldown already started.
			GenRunEvent();
		}else{
			audio.PlayOneShot(potionClips[0]);
			tapUsePotionTip.SetActive(true);
			StartCoroutine(HideTapUsePotionTip(1f));
		}
	}
	
	private void SetUsingPotionFrontSpriteFillAmount()
	{
		// The cooldown lasts 300 seconds. After 150 seconds the fill is 1 - 150/300 = 0.5; at 300
		// it resets and makes the potion usable again.
		if(originTime < 300){
			originTime += Time.deltaTime;
			usingPotionFrontSprite.fillAmount = 1 - originTime/300;
		}else{
			originTime=0.0f;
			openPotionBtn.isEnabled = false;
			usingPotionFrontSprite.alpha = 0;
			canUsingSprintPotion = true;
		}
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	// Use this for initialization
	void Start () {
		curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
		if(curSprintPotionNum >= 0){
			potionNumLabel.text = curSprintPotionNum.ToString();
		}else{
			Debug.Log("CurSprintPotionNum < 0 Error");
		}
		
		InitFoodBtns();
	}
	
	// Update is called once per frame
	void Update () {
		// While a potion is usable, the open button and front sprite are held disabled and hidden
		// every frame.
		if(!canUsingSprintPotion){
			SetUsingPotionFrontSpriteFillAmount();
		}else{
			originTime=0.0f;
			openPotionBtn.isEnabled = false;
			usingPotionFrontSprite.alpha = 0;
		}
		
		if(iCounterCount > 0)
		{
			// fTime starts at 1 in ArenaDeathMatchCounter, so the first message goes out on the
			// next frame. With 3 seconds, the messages read 3, 2 and 1 about a second apart, and
			// then the counter stops at 0.
			if(fTime >= 1)
			{
				CRMultiplayerManager.mInstance.BroadcastMessageOnline(iCounterCount.ToString() + " seconds until arena death match!");
				iCounterCount--;
				fTime = 0;
			}
			else
			{
				fTime = fTime + Time.deltaTime;
			}
		}
		
		if(foodTime > 1f){
			foodTime = 0f;
			UpdateFoodBtns();
		}else{
			foodTime += Time.deltaTime;
		}
	}
	
	public GameObject tapUsePotionTip=null;
	public GameObject tapOpenPotionTip=null;
	private bool isTapTipAnimating=false;
	
	IEnumerator HideTapOpenPotionTip(float seconds)
	{
	   yield return new WaitForSeconds(seconds);
	   tapOpenPotionTip.SetActive(false);
	}
	
	IEnumerator HideTapUsePotionTip(float seconds)
	{
	   yield return new WaitForSeconds(seconds);
	   tapUsePotionTip.SetActive(false);
	}
	
	public void ShowTapTip()
	{
		tapUsePotionTip.SetActive(true);
	}
	
	public void HideTapTip()
	{
		tapUsePotionTip.SetActive(false);
	}
	
	public GameObject controlPanel = null;
	public GameObject commandPanel = null;
	public UIImageButton changeViewBtn = null;
	
	public void SetControlPanelActive(bool active)
	{
		if(controlPanel != null)
		{
			controlPanel.SetActive(active);
		}
		else
		{
			Debug.Log("controlPanel == null");
		}
		if(commandPanel != null)
		{
			commandPanel.SetActive(active);
		}
		else
		{
			Debug.Log("commandPanel == null");
		}
		if(changeViewBtn != null)
		{
			// The change-view button is shown only when the panels are hidden, and hiding them
			// adds the spectator message to CRMultiplayerManager's list.
			changeViewBtn.gameObject.SetActive(!active);
			if(!active)
			{
				CRMultiplayerManager.mInstance.mMessageList.Add("You are now in the Spectator Mode.");
			}
		}
		else
		{
			Debug.Log("changeViewBtn == null");
		}
	}
	
	private int iCounterCount = 0;
	
	private float fTime = 0.0f;
	public GameObject isShowMsgTextBtn;
	
	public void ArenaDeathMatchCounter(int seconds)
	{
		Debug.Log("ArenaDeathMatchCounter");
		iCounterCount = seconds;
		fTime = 1f;
		UIMenuDirector.mInstance.PushChatTextEvent(false);
		UIMenuDirector.mInstance.isShowChatText = true;
	}
	
	private float foodTime = 0f;
	
	//food
	public UIImageButton[] foodBtn = new UIImageButton[2];
	
	/// <summary>
	/// Last count shown per food slot, so UpdateFoodBtns rewrites a button only when its count
	/// changes.
	/// </summary>
	private int[] preFoodNum = {0,0};
	
	public void FoodBtnPressed(int index)
	{
		CRPropType type = CRPropType.PropFood1;
		
		// Index 1 and 2 pick the two food types; any other index keeps the default PropFood1.
		switch(index)
		{
		case 1:
			type = CRPropType.PropFood1;
			break;
		case 2:
			type = CRPropType.PropFood2;
			break;
		default:
			break;
		}
		Debug.Log("CRPropType type " + index);
		CRPlayer.mInstance.EatFood(type);
	}
	
	void InitFoodBtns()
	{
		int foodNum = CRPlayer.mInstance.m_STPropFoods.Length;
		// Reads slots 0 and 1 whenever the array is non-empty, so it needs at least two entries; a
		// slot with a zero count starts hidden.
		if(foodNum > 0)
		{
			for(int i=0; i<2; i++)
			{
				preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
				if(CRPlayer.mInstance.m_STPropFoods[i].PropNum > 0)
				{
					foodBtn[i].normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
					foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
					foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();
				}
				else
				{
					foodBtn[i].gameObject.SetActive(false);
				}
			}
		}
	}

	void UpdateFoodBtns()
	{
		for(int i=0; i<2; i++)
		{
			// A count of zero hides the button; a changed non-zero count shows it again with the
			// current icon and number.
			if(CRPlayer.mInstance.m_STPropFoods[i].PropNum == 0)
			{
				preFoodNum[i] = 0;
				foodBtn[i].gameObject.SetActive(false);
			}
			else
			{
				if(preFoodNum[i] != CRPlayer.mInstance.m_STPropFoods[i].PropNum)
				{
					preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
					foodBtn[i].gameObject.SetActive(true);
					foodBtn[i].normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
					foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
					foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();
				}
			}
		}
	}
	
	//delegate 
	public delegate void RunEventHandler ();
	public delegate void ChangeViewEventHandler ();
}
