/*
 * Drives a store screen with three pages: a skin page that previews, unlocks and equips skins on a
 * player model, a coin page that starts in-app purchases, and an equip page that cycles through
 * and equips themes. Start loads skin and theme state from GrowthManagerKit, finds the page and
 * tips objects by name, hides the coin and tips panels and caches the purchasable item list. After
 * that, button handlers switch pages by toggling panels and swapping button sprites. curSkinId
 * (previewed) and skinUsingId (equipped) drive the skin page through SetSkinData, while
 * curThemeIndex and curEquippedThemeType drive the theme page.
 */
using UnityEngine;

public class UIStoreDirector : MonoBehaviour
{
    // Singleton instance accessor
    public static UIStoreDirector mInstance = null;

    //GSkinItemInfo List
    private const int skinNum = 20;
    /// <summary>
    /// Left/RightPackBtnPressed wrap curThemeIndex within 0..themeNum-1, so this count must match
    /// the lengths of themeTextrueArray and themeAll.
    /// </summary>
    private const int themeNum = 2;
    /// <summary>
    /// GetSkinData replaces this array with the list from GrowthManagerKit. Its index order defines
    /// the skin ids shared by gSkinItemInfo, hatSkin and bodySkin.
    /// </summary>
    private string[] skinNameList = new string[skinNum];

    //material of skin
    public Material[] hatSkin = new Material[skinNum];
    /// <summary>
    /// setMaterial indexes hatSkin and bodySkin by skin id, so entry i of each must belong to
    /// skinNameList[i].
    /// </summary>
    public Material[] bodySkin = new Material[skinNum];

    // Scroll view
    public GameObject scrollViewCamera;
    public GameObject coinScrollViewCamera;  //cOin scroll view

    //Root
    private GameObject coinPanel;	    //Coin Panel
    private GameObject scrollView;      //ScrollView
    private GameObject upgradeTipsPanel;

    //Coin page
    private GameObject coinScrollView;	//coin page scroll view
    private GameObject coinPageBtn;

    //Upgrade Tips
    private GameObject tipsLabel;
    private GameObject tipsPriceLabel;
    private GameObject getCoinsBtn;
    private GameObject cancelBtn;
    private GameObject continueBtn;
    private GameObject tipsWindowTop;
    private GameObject tipsWindowBottom;
    private GameObject toolPanelBg;	//tool panel background

    // IAP Items
    private string[] weaponNameList;
    /// <summary>
    /// BuyBtnPressed sets this to Processing whenever a buy button is handled.
    /// </summary>
    public PurchaseStaus purchaseStaus;
    public string purchaseError;
    public UILabel PotionPackLabel;

    //Root
    public GameObject rootPanel;//root panel

    //UI skin page
    public GSkinItemInfo[] gSkinItemInfo;   //skin Infomation
    private GSkinItemInfo curSkinInfo;      //current skin
    /// <summary>
    /// Index of the skin being previewed. GetSkinData resets it to the equipped skin each time it
    /// runs; if no name matches, it keeps its previous value.
    /// </summary>
    private int curSkinId;				    //current skin index
    /// <summary>
    /// SetSkinData compares this with curSkinId to show "Equipped" and disable the set button.
    /// </summary>
    private int skinUsingId;				//which skin is equipped
    /// <summary>
    /// Holds curSkinId across GetSkinData in SkinSetUnlockBtnPressed, because that call overwrites
    /// curSkinId.
    /// </summary>
    private int oldCurSkinId;               //Save temporary

    public GameObject hat;
    public GameObject body1;
    public GameObject body2;
    public GameObject body3;
    public GameObject body4;
    public GameObject body5;
    public GameObject body6;

    public GameObject roleModel;            //the render player model
    public UILabel skinDisNameLabel;        //Display skin name
    public UILabel skinPriceLabel;          //skin price
    public UILabel skinSetUnlockLabel;      //Display label of "unlock" or "set"
    public GameObject skinLockSprite;       //a lock picture
    public UIImageButton setUnlockBtn;      //"Unlock" or "Set" button

    public GameObject skinTipPanel;         //Panel of skin tip
    public UILabel skinTipLabel;            //Skin Tips Label
    public GameObject skinPagePanel;        //Skin page

    private GameObject skinPageBtn;	        //Skin page button

    //Export btn
    public UIImageButton exportSkinBtn;		//Export skin button
    public UIImageButton closeWebViewBtn;

    //equip page
    public GameObject equipPagePanel;
    public GameObject equipPageBtn;
    /// <summary>
    /// Vertical target for the tips windows when they slide in: 3/64 of the screen height, e.g. a
    /// 1280-pixel screen gives 60.
    /// </summary>
    private float deltaScreenHeight = Screen.height * 3f / 64f;

    //theme texture
    public GameObject themeTextrue;
    public Texture2D[] themeTextrueArray = new Texture2D[2];
    public CRThemeType[] themeAll;
    public GameObject unlockThemeBtn;
    /// <summary>
    /// Index into both themeAll and themeTextrueArray.
    /// </summary>
    public int curThemeIndex;				//current theme index

    public UISprite equippedSprite;			//a green picture

    // current equipped theme type
    private CRThemeType curEquippedThemeType;
    public UILabel themeNumLabel;			// label of Sprint Potion's number
    public UIImageButton themeSantaBuyBtn;	// button of santa suit

    /// <summary>
    /// Filled in Start. BuyBtnPressed reads fixed positions from it, so the order of this list
    /// decides which product each button buys.
    /// </summary>
    private PurchasableItem[] items;

    // Use this for initialization
    private void Start()
    {
        // GetSkinData must run first, because SetSkinData reads the gSkinItemInfo and curSkinId
        // values it fills.
        GetSkinData();
        SetSkinData();
        InitThemeData();

        // Installs the web view that SkinUploadBtnPressed later shows.
        WebMediator.Install();

        equipPageBtn.GetComponent<UIImageButton>().isEnabled = false;

        //get object by path
        coinScrollView = GameObject.Find("View UI(Coins)");
        coinPanel = GameObject.Find("Panel(Coins)");
        scrollView = GameObject.Find("View UI");
        upgradeTipsPanel = GameObject.Find("Panel(UpgradeTips)");
        coinPageBtn = GameObject.Find("Image Button(CoinPage)");
        skinPageBtn = GameObject.Find("Image Button(SkinPage)");

        //UpgradeTipsWindow
        tipsLabel = GameObject.Find("Label(Tips)");
        tipsPriceLabel = GameObject.Find("Label(TipsPrice)");
        getCoinsBtn = GameObject.Find("Image Button(GetCoins)");
        cancelBtn = GameObject.Find("Image Button(Cancel)");
        continueBtn = GameObject.Find("Image Button(Continue)");
        tipsWindowTop = GameObject.Find("Panel(TipsWindowTop)");
        tipsWindowBottom = GameObject.Find("Panel(TipsWindowBottom)");
        toolPanelBg = GameObject.Find("Sprite (ToolBlackStrip)");

        //Set group position
        if (tipsWindowTop != null)
        {
            // Sets the starting world positions of the two tips windows. Later tweens move them to
            // ±340 or ±deltaScreenHeight.
            tipsWindowTop.transform.position = new Vector3(0, 2.4f, 0);
        }
        if (tipsWindowBottom != null)
        {
            tipsWindowBottom.transform.position = new Vector3(0, -2.4f, 0);
        }

        if (skinPageBtn != null)
        {
            // The "_S" sprite marks the selected page; the skin page is the one shown at start.
            skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
            skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
        }

        //cover first coin page
        if (coinScrollView != null)
        {
            coinScrollView.SetActive(false);
        }
        if (coinPanel != null)
        {
            coinPanel.SetActive(false);
        }
        if (upgradeTipsPanel != null)
        {
            upgradeTipsPanel.SetActive(false);
        }

        ScrollViewReposition();

        // Cached once; BuyBtnPressed indexes this array directly.
        items = Unibiller.AllPurchasableItems;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    private void ScrollViewReposition()
    {
    }

    // load skin data
    private void GetSkinData()
    {
        // The equipped skin is matched to the list by display name, so two skins with the same
        // mNameDisplay resolve to the later index.
        curSkinInfo = GrowthManagerKit.GetCurSettedSkinInfo();
        skinNameList = GrowthManagerKit.GetAllSkinNameList();

        if (skinNameList.Length > 0)
        {
            // If the list is empty, gSkinItemInfo keeps its previous contents and curSkinId is not
            // changed.
            gSkinItemInfo = new GSkinItemInfo[skinNameList.Length];
            for (int i = 0; i < skinNameList.Length; i++)
            {
                gSkinItemInfo[i] = GrowthManagerKit.GetSkinItemInfoByName(skinNameList[i]);

                if (gSkinItemInfo[i].mNameDisplay == curSkinInfo.mNameDisplay)
                {
                    curSkinId = i;
                    skinUsingId = i;
                }
            }
        }
    }

    // load change skin data
    private void SetSkinData()
    {
        // Reads gSkinItemInfo[curSkinId], so curSkinId must be inside that array.
        setMaterial(curSkinId);
        skinDisNameLabel.text = gSkinItemInfo[curSkinId].mNameDisplay;
        skinPriceLabel.text = gSkinItemInfo[curSkinId].mPrice.ToString();
        // A locked skin shows the lock sprite (alpha 1), the "Unlock" label and a disabled export
        // button. An unlocked skin hides the lock and shows "Set".
        if (gSkinItemInfo[curSkinId].mIsEnabled == false)
        {
            skinLockSprite.transform.GetComponent<UISprite>().alpha = 1;
            skinSetUnlockLabel.text = "Unlock";

            //Disable export function
            exportSkinBtn.isEnabled = false;
        }
        else
        {
            skinLockSprite.transform.GetComponent<UISprite>().alpha = 0;
            skinSetUnlockLabel.text = "Set";

            //Enable export function
            exportSkinBtn.isEnabled = true;
        }
        // This check runs after the lock check, so "Equipped" overrides the "Set" label for the
        // worn skin.
        if (curSkinId == skinUsingId)
        {
            setUnlockBtn.isEnabled = false;
            skinSetUnlockLabel.text = "Equipped";
        }
        else
        {
            setUnlockBtn.isEnabled = true;
        }
    }

    //change material
    private void ChangeMaterial(Material hatMat, Material bodyMat)
    {
        // The hat gets its own material, and the same body material goes to all six body parts.
        hat.transform.renderer.material = hatMat;
        body1.transform.renderer.material = bodyMat;
        body2.transform.renderer.material = bodyMat;
        body3.transform.renderer.material = bodyMat;
        body4.transform.renderer.material = bodyMat;
        body5.transform.renderer.material = bodyMat;
        body6.transform.renderer.material = bodyMat;
    }

    private void setMaterial(int index)
    {
        // Both arrays are indexed by the same skin id.
        ChangeMaterial(hatSkin[index], bodySkin[index]);
    }

    //ExportSkinBtnPressed
    public void ExportSkinBtnPressed()
    {
        // Exports the previewed skin. SetSkinData enables this button only for unlocked skins.
        ExportSkin.mInstance.ExportCurSkin(curSkinId);
    }

    //UploadBtnPressed
    public void SkinUploadBtnPressed()
    {
        // Hides the root panel while the web view is up. CloseWebViewBtnPressed reverses all three
        // steps.
        ActivateWebView();
        rootPanel.SetActive(false);
        closeWebViewBtn.gameObject.SetActive(true);
    }

    //CloseWebViewBtnPressed
    public void CloseWebViewBtnPressed()
    {
        DeactivateWebView();
        rootPanel.SetActive(true);
        closeWebViewBtn.gameObject.SetActive(false);
    }

    // close the skin tip panel
    public void CloseSkinTipBtnPressed()
    {
        Debug.Log("CloseSkinTipBtnPressed");
        if (skinTipPanel != null)
        {
            skinTipPanel.SetActive(false);
        }
        if (roleModel != null)
        {
            // Brings the model back, which SkinSetUnlockBtnPressed hid when it opened the tip.
            roleModel.SetActive(true);
        }

        if (tipsWindowTop != null)
        {
            // Slides the tips windows back out to ±340.
            TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, 340f, 0)).method = UITweener.Method.EaseOut;
        }
        if (tipsWindowBottom != null)
        {
            TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -340f, 0)).method = UITweener.Method.EaseOut;
        }
    }

    //LeftSkinBtnPressed
    public void LeftSkinBtnPressed()
    {
        // Wraps below zero to skinNum - 1. For example, 0 becomes -1 and then 19.
        curSkinId--;
        if (curSkinId < 0)
        {
            curSkinId = skinNum - 1;
        }

        SetSkinData();
    }

    //RightSkinBtnPressed
    public void RightSkinBtnPressed()
    {
        // Wraps past skinNum - 1 to zero. For example, 19 becomes 20 and then 0.
        curSkinId++;
        if (curSkinId > skinNum - 1)
        {
            curSkinId = 0;
        }

        SetSkinData();
    }

    //SkinSetUnlockBtnPressed
    public void SkinSetUnlockBtnPressed()
    {
        // A locked skin either shows the "not enough coins" tip or is unlocked through
        // GrowthManagerKit. An unlocked skin is equipped instead.
        bool isDone = false;
        if (gSkinItemInfo[curSkinId].mIsEnabled == false)
        {
            if (UserDataKit.GetCoins() < gSkinItemInfo[curSkinId].mPrice)
            {
                if (roleModel != null)
                {
                    // Hides the model so it does not show over the tip panel, then slides the tips
                    // windows in to ±deltaScreenHeight.
                    roleModel.SetActive(false);
                }
                if (skinTipPanel != null)
                {
                    skinTipPanel.SetActive(true);
                }
                if (tipsWindowTop != null)
                {
                    TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, deltaScreenHeight, 0)).method = UITweener.Method.EaseOut;
                }
                if (tipsWindowBottom != null)
                {
                    TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -deltaScreenHeight, 0)).method = UITweener.Method.EaseOut;
                }
                if (skinTipLabel != null)
                {
                    // With a price of 500, the label reads "You need get 500 coins" and then "to
                    // unlock!" two lines below.
                    skinTipLabel.text = "You need get " + gSkinItemInfo[curSkinId].mPrice + " coins\r\n\r\n to unlock!";
                    skinTipLabel.color = Color.red;
                }
            }
            else
            {
                // On failure nothing in the UI changes.
                isDone = GrowthManagerKit.EnableSkinByName(skinNameList[curSkinId]);
                if (isDone)
                {
                    // SetSkinData is not called on this path, so the label, lock sprite and export
                    // button are updated by hand. setUnlockBtn stays enabled, so the next press
                    // takes the equip branch.
                    oldCurSkinId = curSkinId;
                    skinSetUnlockLabel.text = "Set";
                    skinLockSprite.transform.GetComponent<UISprite>().alpha = 0;
                    // Reloads the skin list so mIsEnabled reflects the unlock. GetSkinData resets
                    // curSkinId, so the saved index is restored after it.
                    GetSkinData();
                    curSkinId = oldCurSkinId;

                    //Enable export function
                    exportSkinBtn.isEnabled = true;
                }
            }
        }
        else
        {
            //save the setted skin
            isDone = GrowthManagerKit.SetCurSettedSkin(skinNameList[curSkinId]);
            // On success, the reload resets curSkinId to the newly equipped index, which equals
            // the current one. SetSkinData then shows "Equipped".
            if (isDone)
            {
                skinUsingId = curSkinId;
                GetSkinData();
                SetSkinData();
            }
        }
    }

    //SkinPageBtnPressed
    public void SkinPageBtnPressed()
    {
        //open skin UI page
        if (skinPagePanel != null)
        {
            skinPagePanel.SetActive(true);
        }

        //role model
        if (roleModel != null)
        {
            roleModel.SetActive(true);
        }

        //close other page
        if (coinScrollView != null)
        {
            coinScrollView.SetActive(false);
        }
        if (coinPanel != null)
        {
            coinPanel.SetActive(false);
        }

        //close equipPanel
        if (equipPagePanel != null)
        {
            equipPagePanel.SetActive(false);
        }

        // Marks the skin page button as selected and the coin page button as not selected.
        skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
        skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
        coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
        coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
    }

    //CoinPageBtnPressed
    public void CoinPageBtnPressed()
    {
        //open coin page
        if (coinScrollView != null)
        {
            // Opens the coin page and closes the skin page, the skin tip, the model and the equip
            // page.
            coinScrollView.SetActive(true);
        }
        if (coinPanel != null)
        {
            coinPanel.SetActive(true);
        }

        //close skin tip panel
        if (skinTipPanel != null)
        {
            skinTipPanel.SetActive(false);
        }
        if (toolPanelBg != null)
        {
            toolPanelBg.SetActive(true);
        }

        //close skin page
        if (skinPagePanel != null)
        {
            skinPagePanel.SetActive(false);
        }

        //role model
        if (roleModel != null)
        {
            roleModel.SetActive(false);
        }

        //close equipPanel
        if (equipPagePanel != null)
        {
            equipPagePanel.SetActive(false);
        }

        // Only the coin page button gets the "_S" selected sprite.
        coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn_S";
        coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn_S";
        skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
        skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
    }

    // EquipPageBtnPressed
    public void EquipPageBtnPressed()
    {
        //close other page
        if (coinScrollView != null)
        {
            // Opens the equip page and closes the coin and skin pages, the skin tip and the model.
            coinScrollView.SetActive(false);
        }
        if (coinPanel != null)
        {
            coinPanel.SetActive(false);
        }

        //close skin tip panel
        if (skinTipPanel != null)
        {
            skinTipPanel.SetActive(false);
        }
        if (toolPanelBg != null)
        {
            toolPanelBg.SetActive(true);
        }

        //close skin page
        if (skinPagePanel != null)
        {
            skinPagePanel.SetActive(false);
        }

        //role model
        if (roleModel != null)
        {
            roleModel.SetActive(false);
        }

        //open equip page
        if (equipPagePanel != null)
        {
            equipPagePanel.SetActive(true);
        }

        coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
        coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
        skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
        skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
        // Only the equip page button gets the "_S" selected sprite.
        equipPageBtn.GetComponent<UIImageButton>().normalSprite = "ThemePageBtn_S";
        equipPageBtn.GetComponentInChildren<UISprite>().spriteName = "ThemePageBtn_S";
    }

    //GetCoinsBtnPressed
    public void GetCoinsBtnPressed()
    {
        // Switches to the coin page, then slides the tips windows out to ±340.
        CoinPageBtnPressed();
        if (tipsWindowTop != null)
        {
            TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0, 340f, 0)).method = UITweener.Method.EaseOut;
        }
        if (tipsWindowBottom != null)
        {
            TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0, -340f, 0)).method = UITweener.Method.EaseOut;
        }
    }

    //UnlockThemeBtnPressed
    public void UnlockThemeBtnPressed()
    {
        // Sends the player to the coin page rather than unlocking the theme here.
        CoinPageBtnPressed();
    }

    //EquipThemeBtnPressed
    public void EquipThemeBtnPressed()
    {
        // Marks the previewed theme as equipped and saves it through GrowthManagerKit.
        // Left/RightPackBtnPressed compare against curEquippedThemeType to keep the mark in sync.
        equippedSprite.alpha = 1;

        curEquippedThemeType = themeAll[curThemeIndex];
        GrowthManagerKit.SetCurTheme(curEquippedThemeType);
    }

    //BuyBtnPressed
    public void BuyBtnPressed(UIStoreBtnEvent.ButtonName Item)
    {
        // The status becomes Processing before the switch, including cases that start no purchase.
        purchaseStaus = PurchaseStaus.Processing;
        switch (Item)
        {
            // Item1 through Item5 buy items[0] through items[4].
            case UIStoreBtnEvent.ButtonName.Item1:
                Debug.Log(items[0].Id);
                Unibiller.initiatePurchase(items[0]);
                break;
            case UIStoreBtnEvent.ButtonName.Item2:
                Debug.Log(items[1].Id);
                Unibiller.initiatePurchase(items[1]);
                break;
            case UIStoreBtnEvent.ButtonName.Item3:
                Debug.Log(items[2].Id);
                Unibiller.initiatePurchase(items[2]);
                break;
            case UIStoreBtnEvent.ButtonName.Item4:
                Debug.Log(items[3].Id);
                Unibiller.initiatePurchase(items[3]);
                break;
            case UIStoreBtnEvent.ButtonName.Item5:
                Debug.Log(items[4].Id);
                Unibiller.initiatePurchase(items[4]);
                break;
            case UIStoreBtnEvent.ButtonName.Item6:
                Unibiller.initiatePurchase(items[7]);
                break;
            case UIStoreBtnEvent.ButtonName.Item7:
				break;
            case UIStoreBtnEvent.ButtonName.Item8:
				break;
            case UIStoreBtnEvent.ButtonName.Store_ChristmasPack:
				break;
            // The potion packs map to items[5] (big) and items[6] (small).
            case UIStoreBtnEvent.ButtonName.Store_PotionpackBig:
                Debug.Log(items[5].Id);
                Unibiller.initiatePurchase(items[5]);
                break;
            case UIStoreBtnEvent.ButtonName.Store_PotionpackSmall:
                Debug.Log(items[6].Id);
                Unibiller.initiatePurchase(items[6]);
                break;

            default:
                break;
        }
    }

    //LeftPackBtnPressed
    public void LeftPackBtnPressed()
    {
        // Steps back one theme, swaps the preview texture, then re-evaluates the unlock button and
        // the equipped mark for the new index.
        bool isMatching = true;

        //change button left
        curThemeIndex--;
        // With themeNum 2, index 0 becomes -1, which wraps to 1.
        if (curThemeIndex < 0)
        {
            curThemeIndex = themeNum - 1;
        }

        //change texture
        themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];

        // The unlock button is shown only for themes GrowthManagerKit reports as locked.
        isMatching = GrowthManagerKit.IsThemeUnlocked(themeAll[curThemeIndex]);
        if (isMatching)
        {
            unlockThemeBtn.SetActive(false);
        }
        else
        {
            unlockThemeBtn.SetActive(true);
        }

        if (curEquippedThemeType == themeAll[curThemeIndex])
        {
            equippedSprite.alpha = 1;
        }
        else
        {
            equippedSprite.alpha = 0;
        }
    }

    //RightPackBtnPressed
    public void RightPackBtnPressed()
    {
        // Mirrors LeftPackBtnPressed, moving one theme forward.
        bool isMatching = true;

        //change button right
        curThemeIndex++;
        // With themeNum 2, index 1 becomes 2, which wraps to 0.
        if (curThemeIndex > themeNum - 1)
        {
            curThemeIndex = 0;
        }

        //change texture
        themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];

        isMatching = GrowthManagerKit.IsThemeUnlocked(themeAll[curThemeIndex]);
        if (isMatching)
        {
            unlockThemeBtn.SetActive(false);
        }
        else
        {
            unlockThemeBtn.SetActive(true);
        }

        if (curEquippedThemeType == themeAll[curThemeIndex])
        {
            equippedSprite.alpha = 1;
        }
        else
        {
            equippedSprite.alpha = 0;
        }
    }

    // Get the index
    private int GetThemeindex(CRThemeType type)
    {
        // ThemeNormal maps to 0 and ThemeChristmas to 1. Any other type falls to 0.
        int index = 0;
        switch (type)
        {
            case CRThemeType.ThemeNormal:
                index = 0;
                break;
            case CRThemeType.ThemeChristmas:
                index = 1;
                break;

            default:
                break;
        }

        return index;
    }

    private void ActivateWebView()
    {
        WebMediator.LoadUrl("https://minecraft.net/login");
        // A top margin of one seventh of the screen height leaves a strip uncovered; for example,
        // a 1120-pixel screen gives 160.
        WebMediator.SetMargin(0, Screen.height / 7, 0, 0);
        WebMediator.Show();
    }

    private void DeactivateWebView()
    {
        WebMediator.Hide();
        // Loading a blank page after hiding replaces the page that ActivateWebView opened.
        WebMediator.LoadUrl("about:blank");
    }

    //Sprint Potion Data
    private void InitThemeData()
    {
        //init sprint potion door
        themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum().ToString();

        //Init theme
        curEquippedThemeType = GrowthManagerKit.GetCurTheme();
        // The theme page opens on the equipped theme's texture.
        curThemeIndex = GetThemeindex(curEquippedThemeType);
        themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
        // The unlock button starts hidden; Left/RightPackBtnPressed re-evaluate it on each move.
        unlockThemeBtn.SetActive(false);

        // disable flame dress(Santa bag)
        if (GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemeChristmas))
        {
            // Once the Christmas theme is unlocked, its buy button is disabled and its sprite is
            // tinted white.
            themeSantaBuyBtn.isEnabled = false;
            mInstance.themeSantaBuyBtn.GetComponentInChildren<UISprite>().color = Color.white;
        }
    }

    // Purchase status
    public enum PurchaseStaus
    {
        /// <summary>
        /// The possible states of purchaseStaus.
        /// </summary>
        Nil,
        Processing,
        Successful,
        Failed
    }
}
