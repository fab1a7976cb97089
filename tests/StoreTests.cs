/*
 * Covers the store: browsing, unlocking, equipping and exporting skins, page and theme switching,
 * purchases through the billing layer, the upload web view, drag-to-rotate, weapon upgrades and
 * weapon entries. Store builds the objects UIStoreDirector.Start reads and runs one frame; Shop
 * adds the purchase parts and returns the buy button. Billing callbacks and plugin answers are
 * static, so Clean resets them before and after each test. Paid replaces the billing service with
 * one whose Purchase always returns true.
 */
using System.IO;
using UnityEngine;
using Xunit;
using B = UIStoreBtnEvent.ButtonName;

public class StoreTests : EngineTest
{
	class Paid : BillingService
	{
		public override bool Purchase(PurchasableItem item) { return true; }
	}

	public StoreTests() { Clean(); }

	public override void Dispose() { Clean(); base.Dispose(); }

	static void Clean()
	{
		Unibiller.onBillerReady = null;
		Unibiller.onTransactionsRestored = null;
		Unibiller.onPurchaseCancelled = null;
		Unibiller.onPurchaseFailed = null;
		Unibiller.onPurchaseComplete = null;
		Unibiller.billing = new BillingService();
		PluginAnswers.Clear();
	}

	static GameObject Go(string n) { return new GameObject(n); }

	static UIImageButton Btn(string n)
	{
		UIImageButton b = Add<UIImageButton>(n);
		b.gameObject.AddComponent<UISprite>();
		return b;
	}

	// The store scene: what UIStoreDirector.Start and its buttons use.
	static UIStoreDirector Store()
	{
		UIStoreDirector d = Add<UIStoreDirector>("Store");
		for (int i = 0; i < 20; i++)
		{
			d.hatSkin[i] = new Material();
			d.bodySkin[i] = new Material();
		}
		d.hat = Add<MeshRenderer>("hat").gameObject;
		// All six body slots share one renderer, so any of them shows the chosen body material.
		d.body1 = d.body2 = d.body3 = d.body4 = d.body5 = d.body6 = Add<MeshRenderer>("body").gameObject;
		d.skinDisNameLabel = Add<UILabel>("name");
		d.skinPriceLabel = Add<UILabel>("price");
		d.skinSetUnlockLabel = Add<UILabel>("setLabel");
		d.skinLockSprite = Add<UISprite>("lock").gameObject;
		d.setUnlockBtn = Add<UIImageButton>("set");
		d.exportSkinBtn = Add<UIImageButton>("export");
		d.themeNumLabel = Add<UILabel>("potions");
		d.themeTextrue = Add<UITexture>("theme").gameObject;
		d.themeTextrueArray = new[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		d.themeAll = new[] { CRThemeType.ThemeNormal, CRThemeType.ThemeChristmas };
		d.unlockThemeBtn = Go("unlockTheme");
		d.themeSantaBuyBtn = Btn("santa");
		d.equippedSprite = Add<UISprite>("equipped");
		d.equipPageBtn = Btn("equipPage").gameObject;
		// The page buttons and coin objects are found by name, so only their names matter here.
		Btn("Image Button(CoinPage)");
		Btn("Image Button(SkinPage)");
		Go("View UI(Coins)");
		Go("Panel(Coins)");
		d.skinTipPanel = Go("skinTip");
		d.skinTipLabel = Add<UILabel>("tipLabel");
		d.roleModel = Go("model");
		d.skinPagePanel = Go("skinPage");
		d.equipPagePanel = Go("equipPage");
		d.rootPanel = Go("root");
		d.closeWebViewBtn = Add<UIImageButton>("closeWeb");
		EngineHost.Frame();
		return d;
	}

	/// <summary>
	/// Lock alpha is 0 for an unlocked skin; the set button is disabled only while the skin is
	/// equipped.
	/// </summary>
	static void Skin(UIStoreDirector d, string name, string price, string set, float lockAlpha)
	{
		Assert.Equal(name, d.skinDisNameLabel.text);
		Assert.Equal(price, d.skinPriceLabel.text);
		Assert.Equal(set, d.skinSetUnlockLabel.text);
		Assert.Equal(lockAlpha, d.skinLockSprite.GetComponent<UISprite>().alpha);
		Assert.Equal(set != "Equipped", d.setUnlockBtn.isEnabled);
	}

	[Fact]
	public void SkinsBrowseUnlockSetAndExport()
	{
		ExportSkin export = Add<ExportSkin>("Export");
		export.mSkinTextures = new Texture2D[20];
		for (int i = 0; i < 20; i++)
			export.mSkinTextures[i] = new Texture2D(8, 8);
		UIStoreDirector d = Store();
		Skin(d, "Skin 1", "0", "Equipped", 0);
		// Nineteen steps right reach "Skin 20", which costs 9500 and is locked, so export is off.
		for (int i = 0; i < 19; i++)
			d.RightSkinBtnPressed();
		Skin(d, "Skin 20", "9500", "Unlock", 1);
		Assert.False(d.exportSkinBtn.isEnabled);
		// Browsing wraps: right from Skin 20 goes to Skin 1, and left from Skin 1 goes to Skin 20.
		d.RightSkinBtnPressed();
		Skin(d, "Skin 1", "0", "Equipped", 0);
		d.LeftSkinBtnPressed();
		Assert.Equal("Skin 20", d.skinDisNameLabel.text);
		d.RightSkinBtnPressed();
		d.RightSkinBtnPressed();
		d.RightSkinBtnPressed();
		Skin(d, "Skin 3", "1000", "Unlock", 1);
		// The preview hat uses index 2 of hatSkin for Skin 3.
		Assert.Same(d.hatSkin[2], d.hat.renderer.material);

		UserDataKit.SetCoins(1500);
		// Unlocking costs the price: 1500 - 1000 = 500; a second press equips the skin.
		d.SkinSetUnlockBtnPressed();
		Assert.Equal(500, UserDataKit.GetCoins());
		Skin(d, "Skin 3", "1000", "Set", 0);
		Assert.True(d.exportSkinBtn.isEnabled);
		d.SkinSetUnlockBtnPressed();
		Skin(d, "Skin 3", "1000", "Equipped", 0);
		Assert.Equal("SkinBody_3", GrowthManagerKit.GetCurSettedSkinInfo().mBodyMaterialName);

		string file = Path.Combine(Application.persistentDataPath, "Skin_3.png");
		// The file is deleted first so the export must write it; only its first four header bytes
		// are compared.
		File.Delete(file);
		d.ExportSkinBtnPressed();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file)[..4]);
	}

	[Fact]
	public void TooFewCoinsShowsTipAndUnlocksNothingButExactCoinsUnlock()
	{
		UIStoreDirector d = Store();
		d.RightSkinBtnPressed();
		d.RightSkinBtnPressed();
		UserDataKit.SetCoins(999);
		d.SkinSetUnlockBtnPressed();
		Assert.True(d.skinTipPanel.activeSelf);
		Assert.False(d.roleModel.activeSelf);
		// One coin short shows the red tip with the price and hides the model; coins and skin stay
		// unchanged.
		Assert.Equal("You need get 1000 coins\r\n\r\n to unlock!", d.skinTipLabel.text);
		Assert.Equal(Color.red, d.skinTipLabel.color);
		Assert.Equal(999, UserDataKit.GetCoins());
		Assert.False(GrowthManagerKit.GetSkinItemInfoByName("Skin_3").mIsEnabled);
		Assert.False(GrowthManagerKit.SetCurSettedSkin("Skin_3"));
		Skin(d, "Skin 3", "1000", "Unlock", 1);

		d.CloseSkinTipBtnPressed();
		Assert.False(d.skinTipPanel.activeSelf);
		Assert.True(d.roleModel.activeSelf);

		UserDataKit.SetCoins(1000);
		// Exactly the price unlocks (1000 to 0) but does not equip, so Skin_1 stays current.
		d.SkinSetUnlockBtnPressed();
		Assert.Equal(0, UserDataKit.GetCoins());
		Assert.True(GrowthManagerKit.GetSkinItemInfoByName("Skin_3").mIsEnabled);
		Assert.Equal("Skin_1", GrowthManagerKit.GetCurSettedSkinInfo().mName);
	}

	static void Page(UIStoreDirector d, bool skin, bool coin, bool equip, string coinSprite)
	{
		Assert.Equal(skin, d.skinPagePanel.activeSelf);
		Assert.Equal(skin, d.roleModel.activeSelf);
		// GameObject.Find only finds active objects, so these lines check whether the coin page is
		// shown.
		Assert.Equal(coin, GameObject.Find("Panel(Coins)") != null);
		Assert.Equal(coin, GameObject.Find("View UI(Coins)") != null);
		Assert.Equal(equip, d.equipPagePanel.activeSelf);
		// A "_S" sprite suffix marks the page button that is selected.
		Assert.Equal(coinSprite, GameObject.Find("Image Button(CoinPage)").GetComponent<UISprite>().spriteName);
		Assert.Equal(skin ? "ProfileInfo_S" : "ProfileInfo", GameObject.Find("Image Button(SkinPage)").GetComponent<UIImageButton>().normalSprite);
	}

	[Fact]
	public void PagesThemesAndPotions()
	{
		GrowthManagerKit.AddCurSprintPotionNum(3);
		UIStoreDirector d = Store();
		Assert.Equal(" x 3", d.themeNumLabel.text);
		Assert.Null(GameObject.Find("Panel(Coins)"));
		d.CoinPageBtnPressed();
		Page(d, false, true, false, "CoinPageBtn_S");
		d.EquipPageBtnPressed();
		Page(d, false, false, true, "CoinPageBtn");
		Assert.Equal("ThemePageBtn_S", d.equipPageBtn.GetComponent<UISprite>().spriteName);
		d.SkinPageBtnPressed();
		Page(d, true, false, false, "CoinPageBtn");
		// Both the unlock-theme and the get-coins buttons lead to the coin page.
		d.UnlockThemeBtnPressed();
		Page(d, false, true, false, "CoinPageBtn_S");
		d.SkinPageBtnPressed();
		d.GetCoinsBtnPressed();
		Page(d, false, true, false, "CoinPageBtn_S");

		UITexture theme = d.themeTextrue.GetComponent<UITexture>();
		// Themes wrap over two entries; the locked Christmas theme shows its unlock button and
		// hides the equipped mark.
		d.RightPackBtnPressed();
		Assert.Same(d.themeTextrueArray[1], theme.mainTexture);
		Assert.True(d.unlockThemeBtn.activeSelf);
		Assert.Equal(0, d.equippedSprite.alpha);
		d.RightPackBtnPressed();
		Assert.Same(d.themeTextrueArray[0], theme.mainTexture);
		Assert.False(d.unlockThemeBtn.activeSelf);
		Assert.Equal(1, d.equippedSprite.alpha);
		d.LeftPackBtnPressed();
		Assert.Same(d.themeTextrueArray[1], theme.mainTexture);
		// Going left twice returns to the normal theme, which is then equipped.
		d.LeftPackBtnPressed();
		d.EquipThemeBtnPressed();
		Assert.Equal(CRThemeType.ThemeNormal, GrowthManagerKit.GetCurTheme());
	}

	[Fact]
	public void ChristmasThemeStaysLockedUnlessUnlocked()
	{
		foreach (bool unlocked in new[] { false, true })
		{
			// Each pass starts from a reset host, so only the PlayerPrefs key decides whether
			// Christmas is unlocked.
			EngineHost.Reset();
			if (unlocked)
				PlayerPrefs.SetInt("ThemeUnlocked_ThemeChristmas", 1);
			UIStoreDirector d = Store();
			Assert.Equal(!unlocked, d.themeSantaBuyBtn.isEnabled);
			d.RightPackBtnPressed();
			Assert.Equal(!unlocked, d.unlockThemeBtn.activeSelf);
			d.EquipThemeBtnPressed();
			Assert.Equal(unlocked ? CRThemeType.ThemeChristmas : CRThemeType.ThemeNormal, GrowthManagerKit.GetCurTheme());
		}
	}

	UILabel status;
	UnibillDemo demo;

	// The store with its purchase parts; the returned button buys.
	UIStoreBtnEvent Shop()
	{
		Store();
		demo = Add<UnibillDemo>("Unibill");
		demo.gameObject.AddComponent<AudioSource>();
		demo.coinClips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		status = Add<UILabel>("status");
		status.gameObject.AddComponent<PuchaseStausLabel>();
		return Add<UIStoreBtnEvent>("buy");
	}

	/// <summary>
	/// Clicks buy and waits 1.05 s, just past the 1 s after which the status is expected to change.
	/// </summary>
	static void Buy(UIStoreBtnEvent btn, B name)
	{
		btn.buttonName = name;
		btn.SendMessage("OnClick");
		EngineHost.Run(1.05f);
	}

	/// <summary>
	/// Six coin packs followed by the big and the small potion pack.
	/// </summary>
	static readonly B[] Packs = { B.Item1, B.Item2, B.Item3, B.Item4, B.Item5, B.Item6, B.Store_PotionpackBig, B.Store_PotionpackSmall };

	[Fact]
	public void PurchaseUnpaidFailsInRedClearsAfterSixSecondsAndCreditsNothing()
	{
		UIStoreBtnEvent btn = Shop();
		btn.buttonName = B.Item1;
		btn.SendMessage("OnClick");
		EngineHost.Frame();
		Assert.Equal("Purchase processing...", status.text);
		EngineHost.Run(1f);
		// The default billing service fails, and the red message names the item.
		Assert.Equal("Purchase failed : 1000 Coins", status.text);
		Assert.Equal(Color.red, status.color);
		EngineHost.Run(5.9f);
		Assert.NotEmpty(status.text);
		// The message clears between 5.9 s and 6.1 s after the failure and goes back to white.
		EngineHost.Run(0.2f);
		Assert.Equal("", status.text);
		Assert.Equal(Color.white, status.color);
		foreach (B pack in Packs)
		{
			Buy(btn, pack);
			Assert.StartsWith("Purchase failed : ", status.text);
		}
		Assert.Equal(0, UserDataKit.GetCoins());
		Assert.Equal(0, GrowthManagerKit.GetCurSprintPotionNum());
		Assert.Empty(demo.audio.played);
	}

	[Fact]
	public void PaidPurchasesCreditEachPack()
	{
		Unibiller.billing = new Paid();
		UIStoreBtnEvent btn = Shop();
		// Coins per pack in Packs order; the potion packs add none, so the total ends at 44950.
		int[] coins = { 1000, 2100, 3150, 5300, 11000, 22400, 0, 0 };
		int total = 0;
		for (int i = 0; i < Packs.Length; i++)
		{
			Buy(btn, Packs[i]);
			Assert.Equal(total += coins[i], UserDataKit.GetCoins());
			Assert.Equal("Purchase successful!", status.text);
		}
		// The two potion packs add 23 potions together, and the store label shows them.
		Assert.Equal(23, GrowthManagerKit.GetCurSprintPotionNum());
		Assert.Equal(" x 23", UIStoreDirector.mInstance.themeNumLabel.text);
		// Coin packs play coinClips[0] and potion packs coinClips[2].
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 2, 2 }, demo.audio.played.ConvertAll(c => System.Array.IndexOf(demo.coinClips, c)));
	}

	[Fact]
	public void SkinUploadShowsWebViewAndCloseHidesIt()
	{
		UIStoreDirector d = Store();
		d.SkinUploadBtnPressed();
		Assert.True(WebMediator.installed && WebMediator.shown);
		Assert.EndsWith("/login", WebMediator.url);
		// The second margin is 768 / 7 = 109 by integer division.
		Assert.Equal(new[] { 0, 768 / 7, 0, 0 }, WebMediator.margins);
		Assert.False(d.rootPanel.activeSelf);
		Assert.True(d.closeWebViewBtn.gameObject.activeSelf);
		d.CloseWebViewBtnPressed();
		Assert.False(WebMediator.shown);
		// Closing blanks the page as well as hiding it, and restores the store root.
		Assert.Equal("about:blank", WebMediator.url);
		Assert.True(d.rootPanel.activeSelf);
		Assert.False(d.closeWebViewBtn.gameObject.activeSelf);
	}

	[Fact]
	public void DraggingTurnsTheModel()
	{
		Add<FingerGestures>("Gestures");
		Transform model = Add<UIStoreFingerEvent>("model").transform;
		EngineHost.Frame();
		// A touch begins at x 100 and moves to 110, 150 and 130, a net 30 to the right, which
		// leaves the model's yaw at 350° (10° the other way).
		foreach (float x in new[] { 100f, 110f, 150f, 130f })
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, 50), phase = x == 100 ? TouchPhase.Began : TouchPhase.Moved } };
			EngineHost.Frame();
		}
		Assert.Equal(350f, model.eulerAngles.y, 3);
	}

	[Fact]
	public void UpgradesTakeTheListedCoinsAndRedrawTheSlots()
	{
		UIStoreFrontSprite front = Add<UIStoreFrontSprite>("Front");
		UISprite[] s = new UISprite[12];
		for (int i = 0; i < 12; i++)
			s[i] = Add<UISprite>("slot" + i);
		front.Sprite_AK_1 = s[0]; front.Sprite_AK_2 = s[1]; front.Sprite_AK_3 = s[2];
		front.Sprite_M4_1 = s[3]; front.Sprite_M4_2 = s[4]; front.Sprite_M4_3 = s[5];
		front.Sprite_Deagle_1 = s[6]; front.Sprite_Deagle_2 = s[7]; front.Sprite_Deagle_3 = s[8];
		front.Sprite_Rifle_1 = s[9]; front.Sprite_Rifle_2 = s[10]; front.Sprite_Rifle_3 = s[11];
		UIMenuDirector menu = Add<UIMenuDirector>("Menu");
		UserDataKit.SetCoins(40000);
		EngineHost.Frame();
		// At level 1 the first slot of a weapon is "Null" and the two above it "PanelBack".
		Assert.Equal("Null PanelBack PanelBack", string.Join(" ", System.Array.ConvertAll(s[..3], x => x.spriteName)));
		// Each entry lists the cost to reach level 2, the cost to reach level 3 and the weapon's
		// first slot; together they cost 36000 of the 40000 coins.
		var costs = new[] { (UserDataKit.Weapon_Type.AK, 2000, 15000, 0), (UserDataKit.Weapon_Type.M4, 1500, 8000, 3), (UserDataKit.Weapon_Type.Deagle, 500, 3000, 6), (UserDataKit.Weapon_Type.Rifle, 1000, 5000, 9) };
		int coins = 40000;
		foreach (var (type, toTwo, toThree, slot) in costs)
			foreach (int cost in new[] { toTwo, toThree })
			{
				int level = UserDataKit.GetWeaponLevel(type);
				menu.GenUpgradeEvent(type);
				menu.GenVerifyOKEvent();
				Assert.Equal(coins -= cost, UserDataKit.GetCoins());
				Assert.Equal(level + 1, UserDataKit.GetWeaponLevel(type));
				// Each upgrade fills the slot at the old level, and the top slot stays "PanelBack"
				// until the second upgrade.
				Assert.Equal("Null", s[slot + level].spriteName);
				Assert.Equal(level == 1 ? "PanelBack" : "Null", s[slot + 2].spriteName);
			}
	}

	[Fact]
	public void WeaponEntryShowsItsInfoAndHidesUpgradeWhenItCant()
	{
		UIDraggableCamera view = Add<UIDraggableCamera>("View Camera");
		foreach (bool can in new[] { true, false })
		{
			UIStoreWeaponPrefab w = Add<UIStoreWeaponPrefab>("Entry");
			UIDragCamera drag = w.gameObject.AddComponent<UIDragCamera>();
			w.wpType = UIStoreWeaponPrefab.WPType.WPType_WeaponPrefab;
			w.gItemInfo = new GItemInfo { mCanUpgrade = can, mNameDisplay = "AK47", mPrice = 2000, mLogoSpriteName = "logo", mWeaponLevelSpriteName = "lv", mPowerSpriteName = "pw", mClipSpriteName = "clip", mFireRateSpriteName = "rate" };
			w.nameLabel = Add<UILabel>("n", w.gameObject).gameObject;
			w.priceLabel = Add<UILabel>("p", w.gameObject).gameObject;
			UISprite[] s = new UISprite[5];
			for (int i = 0; i < 5; i++)
				s[i] = Add<UISprite>("s" + i, w.gameObject);
			w.logoSprite = s[0].gameObject; w.levelSprite = s[1].gameObject; w.powerSprite = s[2].gameObject; w.clipsSprite = s[3].gameObject; w.rateSprite = s[4].gameObject;
			w.upgradeBtn = Go("up");
			w.coinSprite = Go("coin");
			EngineHost.Frame();
			// The entry's drag script is expected to find the camera named "View Camera".
			Assert.Same(view, drag.draggableCamera);
			Assert.Equal("AK47", w.nameLabel.GetComponent<UILabel>().text);
			Assert.Equal("2000", w.priceLabel.GetComponent<UILabel>().text);
			Assert.Equal("logo lv pw clip rate", string.Join(" ", System.Array.ConvertAll(s, x => x.spriteName)));
			// When the item cannot be upgraded, the upgrade button, price and coin icon are all
			// hidden.
			Assert.Equal(can, w.upgradeBtn.activeSelf);
			Assert.Equal(can, w.priceLabel.activeSelf);
			Assert.Equal(can, w.coinSprite.activeSelf);
		}
	}
}
