// Scene "Game", the menu side: the managers of data, language, sound, store, ads and Google Play, the main menu
// (logo, gold, hero choice, play and story), the shop carousel, the coin store and the popups (settings, about,
// story, cheats, base jump, promo, notices), as the scene file holds them. Positions are screen positions.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;

public static partial class Scenes
{
	/// <summary>
	/// These managers are kept in fields because WireMenus completes them later with objects it
	/// looks up by name.
	/// </summary>
	static MainMenuManager menuMain;
	static CharacterSelection menuHeroes;
	static GooglePlay menuGooglePlay;
	static UnityAds_M menuAds;
	static WatchAdForCoins menuChest;
	static SetManager menuSet;

	/// <summary>
	/// Makes a sprite that carries only a name. That is enough for Show to print it in brackets,
	/// for example [BuyLocked], when it sits on an enabled Image.
	/// </summary>
	static Sprite MSprite (string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>
	/// Names are numbered from 1, so MSprites ("Flag", 7) gives Flag1 to Flag7; an n of 0 gives an
	/// empty list.
	/// </summary>
	static List<Sprite> MSprites (string name, int n)
	{
		List<Sprite> l = new List<Sprite> ();
		for (int i = 1; i <= n; i++)
			l.Add (MSprite (name + i));
		return l;
	}

	// A menu or popup: an inactive child of the canvas.
	static GameObject MPopup (string name, BackKey.menusEnum? backKey = null)
	{
		// The popup is created inactive under the canvas. A BackKey is attached only when a menu
		// kind is passed, so popups made without one get none.
		GameObject go = Make (name, Canvas, false);
		Menu (go);
		if (backKey != null)
			go.AddComponent<BackKey> ().menus = backKey.Value;
		return go;
	}

	// A button with the project's CustomButton look (its own image in every slot).
	static CustomButton MCustom (string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		// All four image slots share the button's single Image, so any state the CustomButton
		// shows lands on that one image.
		Button b = Btn (name, parent, onClick);
		CustomButton c = b.gameObject.AddComponent<CustomButton> ();
		c.image = c.backgroundImg = c.iconImg = c.pressedIconImg = b.GetComponent<Image> ();
		return c;
	}

	/// <summary>
	/// Without an onClick, the toggle's own onToggleClick handles the click; the Google Play toggle
	/// passes its connection handler instead. The toggle image is the button's image, and each
	/// toggle gets its own four On and Off sprites.
	/// </summary>
	static CustomToggle MToggle (string name, Transform parent, CustomToggle.toggleTypeEnum type, UnityEngine.Events.UnityAction onClick = null)
	{
		CustomButton c = MCustom (name, parent, null);
		CustomToggle t = c.gameObject.AddComponent<CustomToggle> ();
		t.toggleImage = c.image;
		t.toggleType = type;
		t.onSprt_normal = MSprite ("On");
		t.onSprt_pressed = MSprite ("OnPressed");
		t.offSprt_normal = MSprite ("Off");
		t.offSprt_pressed = MSprite ("OffPressed");
		c.GetComponent<Button> ().onClick.AddListener (onClick ?? t.onToggleClick);
		return t;
	}

	// One carousel entry: an image with a collider that RayCheck's ray finds, and its shop data.
	static Unlockable MItem (string name, Transform parent, string locName, int price)
	{
		// The 200 by 200 collider sets the item's hit area. Both localisation keys are built from
		// locName, so SILVER_HAT gives ITEM_SILVER_HAT_NAME and ITEM_SILVER_HAT_DESC.
		GameObject go = Make (name, parent);
		go.tag = "UnlockeableButton";
		Image img = go.AddComponent<Image> ();
		go.AddComponent<BoxCollider2D> ().size = new Vector2 (200f, 200f);
		Unlockable u = go.AddComponent<Unlockable> ();
		u.itemImage = img;
		u.locKey = "ITEM_" + locName + "_NAME";
		u.locDescKey = "ITEM_" + locName + "_DESC";
		u.itemPrice = price;
		UnlockableConnector conn = go.AddComponent<UnlockableConnector> ();
		// The connector points at the same Unlockable and Image as the item itself.
		conn.unlockable = u;
		conn.img = img;
		return u;
	}

	/// <summary>
	/// An outfit part is an item flagged as a set part, with its slot type, part id and value.
	/// </summary>
	static Unlockable MPart (string name, Transform parent, string locName, int price, Unlockable.partTypeEnum type, Unlockable.partIdEnum id, string val)
	{
		Unlockable u = MItem (name, parent, locName, price);
		u.isPartSet = true;
		u.partSetType = type;
		u.partSetId = id;
		u.partSetVal = val;
		return u;
	}

	static Unlockable MStaff (string name, Transform parent, string locName, Unlockable.staffTypeEnum id, string val)
	{
		// Every staff is priced at 400.
		Unlockable u = MItem (name, parent, locName, 400);
		u.isStaff = true;
		u.staffSetId = id;
		u.staffVal = val;
		return u;
	}

	static Unlockable MHeroItem (string name, Transform parent, string locName, int price, int mageId, string heroKey)
	{
		// The mage id follows the positions in the hero list WireMenus builds (Witch 0, Mage 1,
		// Racoon 2, White Witch 3), not the carousel order.
		Unlockable u = MItem (name, parent, locName, price);
		u.isMage = true;
		u.mageId = mageId;
		u.dataKey = heroKey;
		return u;
	}

	static Unlockable MOffer (string name, Transform parent, string locName, int iapId)
	{
		// Store offers carry price 0 and are told apart by their iapId.
		Unlockable u = MItem (name, parent, locName, 0);
		u.isIap = true;
		u.iapId = iapId;
		return u;
	}

	/// <summary>
	/// Builds every menu-side object and hands its parts to the managers as fields. Later blocks
	/// reference managers from the first block (settings.showSettings, shop.callMenu,
	/// restore.showRestoreMenu and others), so that block must stay ahead of them.
	/// </summary>
	static partial void BuildMenus ()
	{
		// ---- Managers. MainMenuManager first: its Escape check sees a menu open before that menu's BackKey closes it.
		MainMenuManager mm = menuMain = Add<MainMenuManager> ("MainMenuManager");
		Add<DataManager> ("DataManager");
		Add<LocalizationManager> ("LocalizationManager");
		LocalizationLabels locLabels = Add<LocalizationLabels> ("LocalizationLabels");
		Add<Analytics_M> ("Analytics_M");
		Add<UIManager> ("UIManager").eventSystem = Find ("EventSystem");
		Add<SwipeManager> ("SwipeManager");
		MusicManager music = Add<MusicManager> ("MusicManager");
		music.ingameAS = Add<AudioSource> ("IngameMusic", music.transform);
		IAP_M iap = Add<IAP_M> ("IAP_M");
		PromoPopup promo = Add<PromoPopup> ("PromoPopup_M");
		RestorePurchases restore = Add<RestorePurchases> ("RestorePurchases");
		GoldSetNotif goldNotif = Add<GoldSetNotif> ("GoldSetNotif");
		GooglePlay gp = menuGooglePlay = Add<GooglePlay> ("GooglePlay");
		UnityAds_M ads = menuAds = Add<UnityAds_M> ("UnityAds_M");
		WatchAdForCoins chest = menuChest = Add<WatchAdForCoins> ("WatchAdForCoins");
		SettingsGame settings = Add<SettingsGame> ("SettingsGame");
		About about = Add<About> ("About");
		StoryManager story = Add<StoryManager> ("StoryManager");
		TestConfig cheats = Add<TestConfig> ("TestConfig");
		SpellBaseJump baseJump = Add<SpellBaseJump> ("SpellBaseJump");
		LangManager lang = Add<LangManager> ("LangManager");
		CharacterSelection heroes = menuHeroes = Add<CharacterSelection> ("CharacterSelection");
		menuSet = Add<SetManager> ("SetManager");
		UnlockablesManager shop = Add<UnlockablesManager> ("UnlockablesManager");
		BuyButton buy = Add<BuyButton> ("BuyButton");
		UnlockableSetImages setImages = Add<UnlockableSetImages> ("UnlockableSetImages");

		// ---- Main menu: logo, gold, hero choice, play and story, the top buttons, the base-jump banner
		GameObject main = Make ("MainMenu", Canvas);
		// The main menu is its own BackKey target, the MainMenu kind, and the only entry in
		// mainMenuItems.
		Menu (main);
		main.AddComponent<BackKey> ().menus = BackKey.menusEnum.MainMenu;
		mm.mainMenuItems = new List<GameObject> { main };
		mm.gameCam = Find ("Main Camera").transform;
		mm.logoInitPos = At ("LogoInitPos", Canvas, 540f, 1600f).transform;
		GameObject logo = At ("Logo", Canvas, 540f, 2200f);
		mm.logoTitle = (RectTransform)logo.transform;
		mm.logoRenderer = logo.AddComponent<Image> ();
		GameObject gold = At ("GoldImage", Canvas, 900f, 1850f);
		mm.goldImage = (RectTransform)gold.transform;
		mm.goldContainer = gold.AddComponent<CanvasGroup> ();
		// The gold counter, top buttons, play buttons, hero choice and base-jump banner all start
		// at alpha 0, so none of them shows until something raises its alpha.
		mm.goldContainer.alpha = 0f;
		mm.currGoldText = Label ("GoldLabel", gold.transform, "0");
		// The gold sprite button and the world-side gold counter start inactive at the same point
		// as the gold image (900, 1850).
		mm.goldSpriteButton = (RectTransform)At ("GoldSpriteButton", Canvas, 900f, 1850f, false).transform;
		mm.goldCounterSprite = At ("GoldCounter", World, 900f, 1850f, false).transform;
		mm.goldCounterSpriteText = Add<TextMeshPro> ("GoldCounterText", mm.goldCounterSprite);
		mm.fadePanel = Add<CanvasGroup> ("FadePanel", Canvas);
		GameObject dust = At ("EntranceDust", World, 540f, 1100f);
		// The dust animator has a single 0.5 s state, DustStop.
		dust.AddComponent<Animator> ().AddState ("DustStop", 0.5f);
		mm.entranceDust = dust;

		GameObject top = Make ("TopButtons", main.transform);
		mm.topButtons = top.AddComponent<CanvasGroup> ();
		mm.topButtons.alpha = 0f;
		mm.settingsImg = (RectTransform)MCustom ("SettingsButton", top.transform, settings.showSettings).transform;
		mm.tutorialImg = (RectTransform)MCustom ("AboutButton", top.transform, about.showAbout).transform;
		// The achievement and leaderboard buttons sit in their own group under the top buttons,
		// and mm keeps that group as googlePlayImg.
		mm.googlePlayImg = (RectTransform)Make ("GooglePlayButtons", top.transform).transform;
		MCustom ("AchievementsButton", mm.googlePlayImg, gp.showAchievements);
		gp.leadersBtn = MCustom ("MenuLeaderboardButton", mm.googlePlayImg, gp.showLeaders);
		MCustom ("ShopButton", top.transform, shop.callMenu);
		lang.langButton = MCustom ("LanguageButton", top.transform, lang.onLangClick);
		// Seven flags each for normal and pressed, so the two lists line up by index.
		lang.flagNormalList = MSprites ("Flag", 7);
		lang.flagPressedList = MSprites ("FlagPressed", 7);
		Btn ("CheatButton", top.transform, cheats.onCheatButtonClick);

		GameObject play = Make ("PlayButtons", main.transform);
		mm.playBtns = (RectTransform)play.transform;
		mm.playButtons = play.AddComponent<CanvasGroup> ();
		mm.playButtons.alpha = 0f;
		shop.playBtns = play;
		// The play group is held by both the main menu (as transform and canvas group) and the
		// shop (as playBtns). The play and story buttons are stored on the hero choice.
		heroes.playButton = MCustom ("PlayButton", play.transform, mm.loadGame);
		heroes.storyButton = MCustom ("StoryButton", play.transform, story.initStoryA);

		GameObject choose = Make ("ChooseButtons", main.transform);
		mm.chooseButtons = choose.AddComponent<CanvasGroup> ();
		mm.chooseButtons.alpha = 0f;
		mm.heroVerticalPos = At ("HeroStatsPos", choose.transform, 540f, 850f).transform;
		mm.leftArrowPos = At ("PrevHeroPos", choose.transform, 200f, 1150f).transform;
		mm.rightArrowPos = At ("NextHeroPos", choose.transform, 880f, 1150f).transform;
		heroes.prevBttn = Btn ("PrevHeroButton", choose.transform, heroes.prevChar);
		heroes.nextBttn = Btn ("NextHeroButton", choose.transform, heroes.nextChar);
		mm.leftArrowObj = heroes.prevBttn.transform;
		mm.rightArrowObj = heroes.nextBttn.transform;
		// The hero arrows are shared by the main menu (for placing them), the hero choice and the
		// shop.
		shop.arrowCharSelLeft = heroes.prevBttn.gameObject;
		shop.arrowCharSelRight = heroes.nextBttn.gameObject;
		heroes.statsImage = Add<Image> ("HeroStats", choose.transform);
		mm.statsObj = heroes.statsImage.transform;
		heroes.statsList = MSprites ("Stats", 4);
		heroes.difficultyLabel = Label ("DifficultyLabel", choose.transform);
		heroes.difficultyLabelPos = At ("DifficultyLabelPos", choose.transform, 540f, 750f).transform;
		heroes.unlockBttn = Btn ("UnlockHeroButton", choose.transform, heroes.unlockCharacter).gameObject;
		Label ("UnlockHeroLabel", heroes.unlockBttn.transform, "Unlock");
		heroes.blackFade = Add<SpriteRenderer> ("HeroChangeFade", World);
		heroes.whiteWithColor = new Color (1f, 1f, 1f, 1f);
		heroes.mageColor = new Color (0.6f, 0.2f, 0.8f, 1f);
		heroes.racoonColor = new Color (0.9f, 0.3f, 0.1f, 1f);
		// Both fonts are bare named assets.
		locLabels.defaultFont = new TMP_FontAsset { name = "DefaultFont" };
		locLabels.chineseFont = new TMP_FontAsset { name = "ChineseFont" };
		Add<Image> ("MainMenuStar", main.transform);

		GameObject banner = Make ("BaseJumpBanner", main.transform);
		mm.baseJumpBanner = banner.AddComponent<CanvasGroup> ();
		mm.baseJumpBanner.alpha = 0f;
		baseJump.bannerContainer = Btn ("BaseJumpBannerButton", banner.transform, baseJump.onBaseJumpClick).gameObject;
		// The banner button starts inactive inside a group at alpha 0, so both must change before
		// the banner shows.
		baseJump.bannerContainer.SetActive (false);
		baseJump.bannerText = Label ("BaseJumpBannerText", baseJump.bannerContainer.transform);
		// The base-jump popup gets no menu kind, so it has no BackKey.
		baseJump.bannerPopupObj = MPopup ("BaseJumpPopup");
		Transform bp = baseJump.bannerPopupObj.transform;
		baseJump.bannerPopupTxt = Label ("BaseJumpPopupText", bp);
		baseJump.payWithCoinsBttn = MCustom ("BaseJumpCoinsButton", bp, baseJump.onPayWithCoinsClick);
		Label ("BaseJumpCoinsPrice", baseJump.payWithCoinsBttn.transform, "100");
		baseJump.payWithVideoBttn = MCustom ("BaseJumpVideoButton", bp, baseJump.onPayWithVideoClick);
		Btn ("BaseJumpCloseButton", bp, baseJump.hideBannerPopup);

		// ---- Unlock notice (after a played game), promo, gold-set notice, restore
		mm.unlockNotif = MPopup ("UnlockNotif");
		// The unlock notice has three labels for title, description and coins, and separate accept
		// and close handlers.
		mm.unlockNotifText = Label ("UnlockNotifTitle", mm.unlockNotif.transform);
		mm.unlockNotifDesc = Label ("UnlockNotifDesc", mm.unlockNotif.transform);
		mm.unlockNotifAmount = Label ("UnlockNotifCoins", mm.unlockNotif.transform);
		Btn ("UnlockNotifAcceptButton", mm.unlockNotif.transform, mm.onUnlockNotifAcept);
		Btn ("UnlockNotifCloseButton", mm.unlockNotif.transform, mm.onUnlockNotifClose);

		promo.promoMenu = MPopup ("PromoPopup");
		promo.titleLabel = Label ("PromoTitle", promo.promoMenu.transform);
		promo.descLabel = Label ("PromoDesc", promo.promoMenu.transform);
		promo.priceLabel = Label ("PromoPrice", promo.promoMenu.transform);
		Btn ("PromoBuyButton", promo.promoMenu.transform, promo.onBuyClick);
		Btn ("PromoCloseButton", promo.promoMenu.transform, promo.onCloseClick);

		goldNotif.goldSetNotifMenu = MPopup ("GoldSetNotice");
		Label ("GoldSetNoticeText", goldNotif.goldSetNotifMenu.transform, "The gold outfit is in the shop now!");
		Btn ("GoldSetNoticeButton", goldNotif.goldSetNotifMenu.transform, goldNotif.onMarkClick);
		Btn ("GoldSetNoticeCloseButton", goldNotif.goldSetNotifMenu.transform, goldNotif.hideMenu);

		restore.restoreMenu = MPopup ("RestoreMenu");
		Btn ("RestoreConfirmButton", restore.restoreMenu.transform, restore.restorePurchases);
		Btn ("RestoreCloseButton", restore.restoreMenu.transform, restore.hideRestoreMenu);

		// ---- Shop: the carousel under its focus point, the item panel, the buy button
		shop.unlockablesMenu = MPopup ("ShopMenu", BackKey.menusEnum.Unlockables);
		// The shop, coin store, chest, settings and about popups are given menu kinds for their
		// BackKey; the others above and below are not.
		Transform sm = shop.unlockablesMenu.transform;
		shop.blackFade = Add<Image> ("ShopFade", Canvas);
		shop.blackFade.color = new Color (0f, 0f, 0f, 0f);
		// The carousel's content is ShopItems, so the items added to it below become its pages in
		// creation order. Each page change calls shop.itemChange.
		HorizontalScrollSnap snap = shop.horizontalScrollSnap = Add<HorizontalScrollSnap> ("ShopCarousel", sm);
		snap.focus = At ("ShopFocus", sm, 540f, 1100f).transform;
		snap.content = At ("ShopItems", snap.transform, 540f, 1100f).transform;
		snap.NextButton = Btn ("ShopNextButton", sm, shop.nextUnlock).gameObject;
		snap.PrevButton = Btn ("ShopPrevButton", sm, shop.prevUnlock).gameObject;
		snap.onPageChange.AddListener (shop.itemChange);
		// The drag area drives the same scroll snap as the arrow buttons.
		Add<ExtraScroll> ("ShopDragArea", sm).scrollSnap = snap;
		shop.itemContainer = snap.content.gameObject;
		shop.itemsContainer = snap.content;
		// The shop ray runs from y 1400 down to its end point at y 900. It crosses the carousel
		// focus at y 1100, where the current item sits.
		RayCheck ray = At ("ShopRay", sm, 540f, 1400f).AddComponent<RayCheck> ();
		shop.buttonCheckPos = ray.transform;
		shop.buttonEndPos = At ("ShopRayEnd", ray.transform, 540f, 900f).transform;

		Transform items = snap.content;
		// The promo pack is the carousel's first page (index 0).
		MOffer ("ShopItemPromoPack", items, "PROMO_PACK", 9);
		Unlockable silverHat = MPart ("ShopItemSilverHat", items, "SILVER_HAT", 300, Unlockable.partTypeEnum.HAT, Unlockable.partIdEnum.SILVER_HAT, Game.SILVER_PART_VAL);
		Unlockable silverRobe = MPart ("ShopItemSilverRobe", items, "SILVER_ROBE", 300, Unlockable.partTypeEnum.ROBE, Unlockable.partIdEnum.SILVER_ROB, Game.SILVER_PART_VAL);
		Unlockable silverShirt = MPart ("ShopItemSilverShirt", items, "SILVER_SHIRT", 300, Unlockable.partTypeEnum.SHIRT, Unlockable.partIdEnum.SILVER_SHIRT, Game.SILVER_PART_VAL);
		// Items 4, 5 and 6 are the heroes CharacterSelection.unlockCharacter opens the shop at.
		MHeroItem ("ShopItemMage", items, "MAGE", 1000, 1, Game.KEY_MAGE);
		// The White Witch gets id 3 and the Racoon id 2, although the Racoon comes later in the
		// carousel.
		MHeroItem ("ShopItemWhiteWitch", items, "WHITE_WITCH", 1500, 3, Game.KEY_WHITE_WITCH);
		MHeroItem ("ShopItemRacoon", items, "RACOON", 2500, 2, Game.KEY_RACOON);
		Unlockable luck = MStaff ("ShopItemStaffLuck", items, "STAFF_LUCK", Unlockable.staffTypeEnum.LUCK_STAFF, Game.STAFF_LUCK_VAL);
		Unlockable soul = MStaff ("ShopItemStaffSoul", items, "STAFF_SS", Unlockable.staffTypeEnum.SS_STAFF, Game.STAFF_SS_VAL);
		Unlockable power = MStaff ("ShopItemStaffPower", items, "STAFF_POWER", Unlockable.staffTypeEnum.POWER_STAFF, Game.STAFF_POWER_VAL);
		MOffer ("ShopItemNoAds", items, "NO_ADS", 4);
		MOffer ("ShopItemDoubleCoins", items, "DOUBLE_COINS", 5);
		MOffer ("ShopItemNoAdsDoubleCoins", items, "NO_ADS_DOUBLE_COINS", 6);

		// The gold items wait here until the silver outfit is owned.
		shop.goldSetContainer = Make ("ShopGoldItems", sm);
		// The gold items are parented to the shop menu, outside the carousel content, so they are
		// not pages yet.
		Transform parked = shop.goldSetContainer.transform;
		shop.fullGoldSetItem = MItem ("ShopItemGoldSet", parked, "FULL_GOLD_SET", 0).gameObject;
		Unlockable goldHat = MPart ("ShopItemGoldHat", parked, "GOLD_HAT", 600, Unlockable.partTypeEnum.HAT, Unlockable.partIdEnum.GOLD_HAT, Game.GOLD_PART_VAL);
		Unlockable goldRobe = MPart ("ShopItemGoldRobe", parked, "GOLD_ROBE", 600, Unlockable.partTypeEnum.ROBE, Unlockable.partIdEnum.GOLD_ROBE, Game.GOLD_PART_VAL);
		Unlockable goldShirt = MPart ("ShopItemGoldShirt", parked, "GOLD_SHIRT", 600, Unlockable.partTypeEnum.SHIRT, Unlockable.partIdEnum.GOLD_SHIRT, Game.GOLD_PART_VAL);
		shop.goldHatItem = goldHat.gameObject;
		shop.goldRobeItem = goldRobe.gameObject;
		shop.goldShirtItem = goldShirt.gameObject;
		// Every parked child is switched off, the full gold set item included.
		foreach (Transform t in parked)
			t.gameObject.SetActive (false);

		shop.itemNameText = Label ("ItemName", sm);
		shop.itemDescText = Label ("ItemDesc", sm);
		shop.itemPriceObj = Make ("ItemPrice", sm);
		shop.itemPriceText = Label ("ItemPriceText", shop.itemPriceObj.transform);
		shop.iapPriceObj = Make ("ItemStorePrice", sm, false);
		shop.iapPriceText = Label ("ItemStorePriceText", shop.iapPriceObj.transform);
		// The buy button's image is the one shared by its CustomButton slots. BuyButton swaps it
		// among the six named lock, equip and unequip sprites.
		buy.buyBttn = MCustom ("ShopBuyButton", sm, shop.onUnlockClick);
		buy.buttonImg = buy.buyBttn.image;
		buy.lockImg = MSprite ("BuyLocked");
		buy.lockPressedImg = MSprite ("BuyLockedPressed");
		buy.equipImg = MSprite ("BuyEquip");
		buy.equipPressedImg = MSprite ("BuyEquipPressed");
		buy.unequipImg = MSprite ("BuyUnequip");
		buy.unequipPressedImg = MSprite ("BuyUnequipPressed");
		Btn ("ShopCoinStoreButton", sm, iap.openMenu);
		Btn ("ShopCloseButton", sm, shop.hideMenu);

		// Both sets are listed in hat, robe, shirt order, and they reference the carousel items'
		// own images.
		setImages.silverSet = new List<Image> { silverHat.itemImage, silverRobe.itemImage, silverShirt.itemImage };
		setImages.goldSet = new List<Image> { goldHat.itemImage, goldRobe.itemImage, goldShirt.itemImage };
		setImages.luckStaff = luck.itemImage;
		setImages.ssStaff = soul.itemImage;
		setImages.powerStaff = power.itemImage;
		// Each hero gets four outfit sprites per metal and three staff sprites.
		setImages.witchSprites_S = MSprites ("WitchSilver", 4);
		setImages.witchSprites_G = MSprites ("WitchGold", 4);
		setImages.witchSprites_Staffs = MSprites ("WitchStaff", 3);
		setImages.mageSprites_S = MSprites ("MageSilver", 4);
		setImages.mageSprites_G = MSprites ("MageGold", 4);
		setImages.mageSprites_Staffs = MSprites ("MageStaff", 3);
		setImages.racoonSprites_S = MSprites ("RacoonSilver", 4);
		setImages.racoonSprites_G = MSprites ("RacoonGold", 4);
		setImages.racoonSprites_Staffs = MSprites ("RacoonStaff", 3);
		setImages.wwSprites_S = MSprites ("WhiteWitchSilver", 4);
		setImages.wwSprites_G = MSprites ("WhiteWitchGold", 4);
		setImages.wwSprites_Staffs = MSprites ("WhiteWitchStaff", 3);

		// ---- Coin store (coin packs ask the store)
		iap.iapMenu = MPopup ("CoinStore", BackKey.menusEnum.IapPopup);
		// The coin store closes through iap.closeMenu and opens the restore popup, which is the
		// same one the settings menu opens.
		Transform cs = iap.iapMenu.transform;
		iap.coinPacks = new List<IAP_Bttn> ();
		string[] packNames = { "CoinPackSmallButton", "CoinPackMediumButton", "CoinPackBigButton" };
		int[] packCoins = { GeneralData.IAP_SMALL_BAG, GeneralData.IAP_MEDIUM_BAG, GeneralData.IAP_BIG_BAG };
		// Names and coin amounts are parallel arrays indexed together. Each label name swaps
		// Button for Label, for example CoinPackSmallLabel.
		for (int i = 0; i < 3; i++) {
			Button b = Btn (packNames[i], cs, null);
			IAP_Bttn pack = b.gameObject.AddComponent<IAP_Bttn> ();
			pack.coinsAmount = packCoins[i];
			pack.textLabel = Label (packNames[i].Replace ("Button", "Label"), b.transform);
			// The listener is attached only after IAP_Bttn exists, because it targets that pack's
			// onIapClick.
			b.onClick.AddListener (pack.onIapClick);
			iap.coinPacks.Add (pack);
		}
		Btn ("CoinStoreRestoreButton", cs, restore.showRestoreMenu);
		Btn ("CoinStoreCloseButton", cs, iap.closeMenu);

		// ---- Chest video popup of the result screen
		chest.chestMenu = MPopup ("ChestMenu", BackKey.menusEnum.WatchAd);
		// The chest popup's title is fixed text rather than a localisation key.
		chest.title = Label ("ChestTitle", chest.chestMenu.transform, "Watch a video for coins");
		// One video button is handed to both the chest and the ads manager, and its Button is kept
		// separately as adButton.
		chest.payWithVideoBttn = ads.watchAddToCoinsBttn = MCustom ("ChestVideoButton", chest.chestMenu.transform, chest.onWatchAdClick);
		chest.adButton = chest.payWithVideoBttn.GetComponent<Button> ();
		Btn ("ChestCloseButton", chest.chestMenu.transform, chest.hideChestMenu);

		// ---- Settings: the six toggles (the restore and haptic buttons are hidden on this platform)
		settings.settingsMenu = MPopup ("SettingsMenu", BackKey.menusEnum.SettingsMenu);
		// The list order fixes the indices: 5 is the haptic toggle, read just below. The Google
		// Play toggle is also stored on gp from inside the initializer.
		Transform st = settings.settingsMenu.transform;
		settings.toggeList = new List<CustomToggle> {
			MToggle ("MusicToggle", st, CustomToggle.toggleTypeEnum.Music),
			MToggle ("SoundToggle", st, CustomToggle.toggleTypeEnum.SFX),
			MToggle ("NotificationsToggle", st, CustomToggle.toggleTypeEnum.Notifications),
			(gp.googlePlayBtn = MToggle ("GooglePlayToggle", st, CustomToggle.toggleTypeEnum.GooglePlay, gp.toggleConnection)),
			MToggle ("TutorialToggle", st, CustomToggle.toggleTypeEnum.Tuto),
			MToggle ("HapticToggle", st, CustomToggle.toggleTypeEnum.Haptic)
		};
		settings.hapticBttn = settings.toggeList[5].gameObject;
		// The settings restore button opens the same restore popup as the coin store's.
		settings.restoreBttn = Btn ("SettingsRestoreButton", st, restore.showRestoreMenu).gameObject;
		Btn ("SettingsCloseButton", st, settings.hideSettings);

		// ---- About
		about.aboutMenu = MPopup ("AboutMenu", BackKey.menusEnum.AboutMenu);
		// The about sections hold an Accordion, the how-to-play, more-games and rate buttons, and
		// a close button.
		Transform ab = about.aboutMenu.transform;
		Add<Accordion> ("AboutSections", ab);
		// The lambda reads TutorialManager.Ins at click time, so the tutorial manager built on the
		// play side need not exist when this button is made.
		Btn ("HowToPlayButton", ab, () => TutorialManager.Ins.onHowToPlayClick ());
		Btn ("MoreGamesButton", ab, about.openMoreGames);
		Btn ("RateButton", ab, mm.openAppStoreLink);
		Btn ("AboutCloseButton", ab, about.hideAbout);

		// ---- Story pages
		story.storyMenu = MPopup ("StoryMenu");
		// The story popup also carries a canvas group at alpha 0, and its image starts inactive.
		Transform sy = story.storyMenu.transform;
		story.canvasGroup = story.storyMenu.AddComponent<CanvasGroup> ();
		story.canvasGroup.alpha = 0f;
		story.storyImg = Add<Image> ("StoryImage", sy, false);
		story.textUp = Label ("StoryTextUp", sy);
		story.textDown = Label ("StoryTextDown", sy);
		Btn ("StoryNextButton", sy, story.onNextClick);
		Button skip = Btn ("StorySkipButton", sy, story.skipStory);
		story.skipLabel = Label ("SkipLabel", skip.transform);
		story.skipText = story.skipLabel.gameObject;

		// ---- Cheats
		cheats.cheatsMenu = MPopup ("CheatsMenu");
		// Each cheat label sits on its own button's transform, so the button shows the current
		// mode.
		Transform ch = cheats.cheatsMenu.transform;
		cheats.dataModeText = Label ("CheatDataModeLabel", Btn ("CheatDataModeButton", ch, cheats.togleDataMode).transform);
		Btn ("CheatGoldButton", ch, cheats.giveCoins);
		Btn ("CheatResetButton", ch, cheats.resetSavedData);
		cheats.lineRenBttnText = Label ("CheatLineRendererLabel", Btn ("CheatLineRendererButton", ch, cheats.onActivateLineRenderer_Click).transform);
		cheats.dataScreenModeText = Label ("CheatDataScreenLabel", Btn ("CheatDataScreenButton", ch, cheats.onActivateDataScreen_Click).transform);
		Btn ("CheatsCloseButton", ch, cheats.hideCheatsMenu);

		// ---- Extras: frame rate label, log viewer, haptic example, link text
		Add<FPSDisplay> ("FPSDisplay").fpsLabel = Label ("FPSLabel", Canvas);
		// The log viewer is a root object with the reporter and its GUI.
		GameObject log = Make ("LogViewer");
		log.AddComponent<Reporter> ();
		log.AddComponent<ReporterGUI> ();
		Add<iOSHapticFeedbackExample> ("HapticExample");
		TextPic link = Add<TextPic> ("LinkText", Canvas);
		// The text holds two links, rules and credits. The tap command reaches them through
		// TextPic.ClickHref, for example tap rules.
		link.text = "Read the <a href=rules>rules</a> or the <a href=credits>credits</a>.";
		link.gameObject.AddComponent<testHref> ().textPic = link;
	}

	/// <summary>
	/// Works like FindActive in Commands but without the active check; a missing object gives null.
	/// </summary>
	static T MFind<T> (string name) where T : Component
	{
		GameObject go = Find (name);
		return go == null ? null : go.GetComponent<T> ();
	}

	/// <summary>
	/// Completes the menu managers with play-side objects found by name, so every name here must
	/// match one made in Scenes.Play.cs. A name that isn't found leaves a null field or a null list
	/// entry.
	/// </summary>
	static partial void WireMenus ()
	{
		menuMain.mage = MFind<Transform> ("Heroes");
		menuMain.mageFinalPos = MFind<Transform> ("HeroFinalPos");
		menuMain.spellArea = MFind<Transform> ("SpellArea");
		menuMain.spellAreaFinalPos = MFind<Transform> ("SpellAreaFinalPos");
		menuMain.ingameItems = new List<GameObject> ();
		// IngameHUD is added only when found, so ingameItems can stay empty.
		if (Find ("IngameHUD") != null)
			menuMain.ingameItems.Add (Find ("IngameHUD"));

		menuHeroes.charList = new List<GameObject> ();
		// The list order is witch, mage, racoon, white witch, matching the mage ids given to the
		// shop's hero items.
		foreach (string h in new[] { "HeroWitch", "HeroMage", "HeroRacoon", "HeroWhiteWitch" })
			menuHeroes.charList.Add (Find (h));
		menuHeroes.backgroundList = new List<GameObject> ();
		// Only Background1 to Background4 are looked up for the hero choice, one per hero.
		for (int i = 1; i <= 4; i++)
			menuHeroes.backgroundList.Add (Find ("Background" + i));
		menuSet.charSet = MFind<Transform> ("CharSet");

		menuChest.chestObj = Find ("ResultChest");
		// LeaderboardButton and ContinueVideoButton are made on the play side with a CustomButton,
		// which is what these lookups ask for.
		menuGooglePlay.leadersBtnRes = MFind<CustomButton> ("LeaderboardButton");
		menuAds.continueBttn = MFind<CustomButton> ("ContinueVideoButton");
		Transform resultPanel = MFind<Transform> ("ResultPanel");
		if (resultPanel != null)
			Btn ("ResultShopButton", resultPanel, () => UnlockablesManager.Ins.callMenuFromGame ());
	}
}
