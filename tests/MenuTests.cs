// The menus, each driven from the start with the commands a player types.
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A launch with the main menu's entrance done.
	static Session Launch ()
	{
		Session s = new Session ();
		s.Do ("wait 1");
		return s;
	}

	/// <summary>
	/// Starts the same Session again, so what PlayerPrefs holds, whether set by the test or earned
	/// in play, carries into the next launch; the extra second lets the entrance finish, as in
	/// Launch.
	/// </summary>
	static void Relaunch (Session s)
	{
		s.Start ();
		s.Do ("wait 1");
	}

	// The value `show` prints for an object, or null when it isn't shown.
	static string Seen (Session s, string name)
	{
		return Session.Value (s.Show (), name);
	}

	static string Menus (Session s)
	{
		// The `menus` entry lists the open menus, comma-separated and starting with MainMenu, such
		// as "MainMenu, ShopMenu".
		return Seen (s, "menus");
	}

	static string Loc (string key)
	{
		return LocalizationManager.Ins.GetLocalizedValue (key);
	}

	static void NoErrors ()
	{
		// Called last in every test, so errors from any earlier step are caught too, even when all
		// other assertions held.
		Assert.Empty (Host.Errors);
	}

	// Four quick taps on the hidden cheat button, then its gold button: 1000 gold.
	static void CheatGold (Session s)
	{
		// Three taps are not enough, as CheatsMenuButtonsAndDataScreen shows, so all four are
		// needed before CheatGoldButton can be reached.
		s.Do ("tap CheatButton", "tap CheatButton", "tap CheatButton", "tap CheatButton", "tap CheatGoldButton", "tap CheatsCloseButton");
	}

	// Plays until the hero is in the fight, then comes back to the main menu.
	static void PlayOnce (Session s)
	{
		// Leaving through the pause menu after four seconds of play is enough for the next launch
		// to show the unlock notice, which other tests rely on.
		s.Do ("tap PlayButton", "wait 4", "tap PauseButton", "tap PauseMainMenuButton", "wait 1");
	}

	[Fact]
	public void StartShowsMainMenuThenPromoRateAndUnlockNotice ()
	{
		using Session s = Launch ();
		Assert.Equal ("MainMenu", Menus (s));
		Assert.Equal ("0", Seen (s, "GoldLabel"));
		Assert.Null (Seen (s, "MainMenuStar"));
		// Marks the witch's game as completed once; nothing changes until a relaunch reads it, and
		// then the bronze star and the promo popup appear.
		PlayerPrefs.SetInt (Game.KEY_WITCH + DataManager.GAME_COMPLETED_TIMES, 1);
		Relaunch (s);
		Assert.Equal ("[BronzeStar]", Seen (s, "MainMenuStar"));
		Assert.Equal ("MainMenu, PromoPopup", Menus (s));
		// The rate dialog is not open on the second launch, but it is by the fifth, with three
		// answers offered.
		Assert.Null (NativeDialogs.Open);
		Relaunch (s);
		Relaunch (s);
		Relaunch (s);
		Assert.Equal (Loc (LocKeys.RATE_POPUP_TITLE) + " [Yes/No/Later]", NativeDialogs.Open);
		// The unlock notice is absent until a game has been played, and it appears on the first
		// launch after that game.
		s.Do ("tap PromoCloseButton");
		Assert.DoesNotContain ("UnlockNotif", Menus (s));
		PlayOnce (s);
		Relaunch (s);
		Assert.Contains ("UnlockNotif", Menus (s));
		Assert.Equal (Loc (LocKeys.UNLOCK_NOTIF_TITLE), Seen (s, "UnlockNotifTitle"));
		NoErrors ();
	}

	[Fact]
	public void HeroChoiceWrapsAndLockedHeroesCannotPlay ()
	{
		using Session s = Launch ();
		Assert.Equal ("[Stats1]", Seen (s, "HeroStats"));
		// The second hero has its own stats and background, is labelled hard, and is locked, so
		// its Play and Story buttons are not tappable and Do reports that instead of failing.
		s.Do ("tap NextHeroButton", "wait 1");
		Assert.Equal ("[Stats2]", Seen (s, "HeroStats"));
		Assert.True (CharacterSelection.Ins.backgroundList[1].activeSelf);
		Assert.False (CharacterSelection.Ins.backgroundList[0].activeSelf);
		Assert.Equal (Loc (LocKeys.DIFFICULTY_HARD_WORD), Seen (s, "DifficultyLabel"));
		Assert.Equal ("Unlock", Seen (s, "UnlockHeroLabel"));
		Assert.Contains ("nothing to tap: PlayButton", s.Do ("tap PlayButton"));
		Assert.Contains ("nothing to tap: StoryButton", s.Do ("tap StoryButton"));
		// Two steps back from the second hero pass the first and wrap to the fourth, and one step
		// forward from the fourth gives the first again, so the four heroes form a ring.
		s.Do ("tap PrevHeroButton", "wait 1", "tap PrevHeroButton", "wait 1");
		Assert.Equal ("[Stats4]", Seen (s, "HeroStats"));
		Assert.Equal (Loc (LocKeys.DIFFICULTY_EASY_WORD), Seen (s, "DifficultyLabel"));
		s.Do ("tap NextHeroButton", "wait 1");
		Assert.Equal ("[Stats1]", Seen (s, "HeroStats"));
		Assert.Null (Seen (s, "UnlockHeroLabel"));
		// Browsing alone does not change the chosen hero, which stays the witch.
		Assert.Equal (Game.H_WITCH, Game.c_Hero);
		NoErrors ();
	}

	[Fact]
	public void UnlockHeroOpensItsShopItemAndBuysWithGold ()
	{
		using Session s = Launch ();
		s.Do ("tap NextHeroButton", "wait 1", "tap UnlockHeroButton", "wait 1");
		Assert.Equal (Loc ("ITEM_MAGE_NAME"), Seen (s, "ItemName"));
		// With no gold, buying the mage opens the coin store on top of the shop instead of buying.
		s.Do ("tap ShopBuyButton");
		Assert.Equal ("MainMenu, ShopMenu, CoinStore", Menus (s));
		s.Do ("tap CoinStoreCloseButton", "tap ShopCloseButton", "wait 1");
		CheatGold (s);
		s.Do ("tap UnlockHeroButton", "wait 1");
		// The mage takes all of the 1000 cheat gold, leaving 0, and buying it fires the mage
		// achievement.
		Assert.Contains ("achievement " + AchievementManager.KEY_UNLOCK_MAGE + " unlocked", s.Do ("tap ShopBuyButton", "wait 1"));
		Assert.Equal ("0", Seen (s, "GoldLabel"));
		s.Do ("tap ShopCloseButton", "wait 1");
		Assert.Equal ("[Stats2]", Seen (s, "HeroStats"));
		Assert.Null (Seen (s, "UnlockHeroLabel"));
		s.Do ("tap PlayButton", "wait 4");
		Assert.Equal (Game.S_INGAME, Game.state);
		NoErrors ();
	}

	[Fact]
	public void ShopPagesBuysEquipsAndRefusesPaidOffers ()
	{
		using Session s = Launch ();
		CheatGold (s);
		s.Do ("tap ShopButton", "wait 1");
		Assert.Equal ("MainMenu, ShopMenu", Menus (s));
		Assert.Equal (Loc ("ITEM_PROMO_PACK_NAME"), Seen (s, "ItemName"));
		// The first page is the paid promo pack: buying asks the store, which reports it unpaid,
		// and gold is not touched (still 1000 before the hat).
		Assert.Contains ("Store: purchase promo_pack unpaid", s.Do ("tap ShopBuyButton"));
		s.Do ("swipe left", "wait 1");
		Assert.Equal (Loc ("ITEM_SILVER_HAT_NAME"), Seen (s, "ItemName"));
		Assert.Equal ("300", Seen (s, "ItemPriceText"));
		// The hat costs 300, so 1000 drops to 700; after that, each tap of the same button flips
		// between equipped ("BuyUnequip") and not equipped ("BuyEquip").
		s.Do ("tap ShopBuyButton");
		Assert.Equal ("700", Seen (s, "GoldLabel"));
		Assert.Equal ("[BuyUnequip]", Seen (s, "ShopBuyButton"));
		s.Do ("tap ShopBuyButton");
		Assert.Equal ("[BuyEquip]", Seen (s, "ShopBuyButton"));
		// Re-equips the hat, then buys the next two pages, which together cost 600, leaving 100.
		s.Do ("tap ShopBuyButton", "swipe left", "wait 1", "tap ShopBuyButton", "swipe left", "wait 1", "tap ShopBuyButton");
		Assert.Equal ("100", Seen (s, "GoldLabel"));
		s.Do ("swipe left", "wait 1");
		Assert.Equal (Loc ("ITEM_MAGE_NAME"), Seen (s, "ItemName"));
		// 100 gold is short of the mage's 1000, so its button shows the locked state.
		Assert.Equal ("[BuyLocked]", Seen (s, "ShopBuyButton"));
		s.Do ("swipe right", "wait 1");
		Assert.Equal ("[BuyUnequip]", Seen (s, "ShopBuyButton"));
		s.Do ("tap ShopCloseButton", "wait 1");
		// The gold-set notice comes with the first close after these buys; a second visit closes
		// straight back to the main menu.
		Assert.Equal ("MainMenu, GoldSetNotice", Menus (s));
		s.Do ("tap GoldSetNoticeCloseButton", "tap ShopButton", "wait 1", "tap ShopCloseButton", "wait 1");
		Assert.Equal ("MainMenu", Menus (s));
		s.Do ("tap ShopButton", "wait 1", "swipe right", "swipe right", "swipe right", "wait 1");
		Assert.Equal (Loc ("ITEM_PROMO_PACK_NAME"), Seen (s, "ItemName"));
		s.Do ("swipe left", "swipe left", "swipe left", "swipe left", "wait 1");
		Assert.Equal (Loc ("ITEM_FULL_GOLD_SET_NAME"), Seen (s, "ItemName"));
		// Paging through the shop spends nothing.
		Assert.Equal ("100", Seen (s, "GoldLabel"));
		NoErrors ();
	}

	[Fact]
	public void CoinPacksAndPromoAskTheStoreWhichRefuses ()
	{
		using Session s = Launch ();
		s.Do ("tap ShopButton", "wait 1", "tap ShopCoinStoreButton");
		Assert.Equal ("MainMenu, ShopMenu, CoinStore", Menus (s));
		// Each coin pack asks the store, and the store refuses all three.
		string asked = s.Do ("tap CoinPackSmallButton", "tap CoinPackMediumButton", "tap CoinPackBigButton");
		Assert.Contains ("Store: purchase coins_small unpaid", asked);
		Assert.Contains ("Store: purchase coins_medium unpaid", asked);
		Assert.Contains ("Store: purchase coins_big unpaid", asked);
		s.Do ("tap CoinStoreRestoreButton");
		Assert.Contains ("RestoreMenu", Menus (s));
		s.Do ("tap RestoreCloseButton", "tap CoinStoreCloseButton");
		Assert.Equal ("MainMenu, ShopMenu", Menus (s));
		s.Do ("tap ShopCloseButton");
		Relaunch (s);
		// A refused promo purchase leaves gold at 0 and the mage key at 0.
		Assert.Contains ("Store: purchase promo_pack unpaid", s.Do ("tap PromoBuyButton"));
		Assert.Equal ("0", Seen (s, "GoldLabel"));
		Assert.Equal (0, DataManager.Ins.getIntValue (Game.KEY_MAGE));
		NoErrors ();
	}

	[Fact]
	public void SettingsTogglesFlipPersistAndTakeEffect ()
	{
		string[] toggles = { "MusicToggle", "SoundToggle", "NotificationsToggle", "GooglePlayToggle", "TutorialToggle" };
		using Session s = Launch ();
		s.Do ("tap SettingsButton");
		Assert.Equal ("MainMenu, SettingsMenu", Menus (s));
		// Each of the five toggles starts On and one tap turns it Off.
		foreach (string t in toggles) {
			Assert.Equal ("[On]", Seen (s, t));
			s.Do ("tap " + t);
			Assert.Equal ("[Off]", Seen (s, t));
		}
		// Turning music and sound off acts on the audio players at once, not only on the toggles'
		// look.
		Assert.True (MusicManager.Ins.ingameAS.mute);
		Assert.True (SoundFX.Ins.blockSounds);
		// After a restart all five toggles are still Off, so they are stored; with the tutorial
		// off, the next game starts without the gesture tutorial.
		Relaunch (s);
		s.Do ("tap SettingsButton");
		foreach (string t in toggles)
			Assert.Equal ("[Off]", Seen (s, t));
		Assert.True (MusicManager.Ins.ingameAS.mute);
		Assert.False (DataManager.Ins.isTutoActive ());
		s.Do ("tap SettingsCloseButton", "tap PlayButton", "wait 4");
		Assert.DoesNotContain ("GestureTutorial", Menus (s));
		NoErrors ();
	}

	[Fact]
	public void LanguageButtonCyclesSevenLanguages ()
	{
		using Session s = Launch ();
		s.Do ("tap NextHeroButton", "wait 1");
		// Starts in English; one language tap gives Spanish, and the label is reread by stepping
		// off the mage and back.
		Assert.Equal ("Hard", Seen (s, "DifficultyLabel"));
		s.Do ("tap LanguageButton", "tap PrevHeroButton", "wait 1", "tap NextHeroButton", "wait 1");
		Assert.Equal ("[Flag2]", Seen (s, "LanguageButton"));
		Assert.Equal ("Difícil", Seen (s, "DifficultyLabel"));
		// Flags 3 to 7 follow one per tap, and the next tap wraps to flag 1, so seven taps bring
		// English back.
		for (int i = 3; i <= 7; i++) {
			s.Do ("tap LanguageButton");
			Assert.Equal ("[Flag" + i + "]", Seen (s, "LanguageButton"));
		}
		s.Do ("tap LanguageButton");
		Assert.Equal ("[Flag1]", Seen (s, "LanguageButton"));
		Assert.Equal ("Hard", Loc (LocKeys.DIFFICULTY_HARD_WORD));
		NoErrors ();
	}

	[Fact]
	public void AboutOpensMoreGamesAndHowToPlay ()
	{
		using Session s = Launch ();
		s.Do ("tap AboutButton");
		Assert.Equal ("MainMenu, AboutMenu", Menus (s));
		Assert.Contains ("OpenURL https://play.google.com/store/apps/dev?id=", s.Do ("tap MoreGamesButton"));
		// How to play starts a game with the witch, even though the mage was on show, and with the
		// gesture tutorial open.
		s.Do ("tap AboutCloseButton", "tap NextHeroButton", "wait 1", "tap AboutButton", "tap HowToPlayButton", "wait 4");
		Assert.Equal (Game.H_WITCH, Game.c_Hero);
		Assert.Equal (Game.S_INGAME, Game.state);
		Assert.Contains ("GestureTutorial", Menus (s));
		NoErrors ();
	}

	[Fact]
	public void StoryPagesAdvanceThenTheGameStarts ()
	{
		using Session s = Launch ();
		// Two and a half seconds are enough for the first story page to show its text.
		s.Do ("tap StoryButton", "wait 2.5");
		Assert.Equal ("MainMenu, StoryMenu", Menus (s));
		Assert.Equal (Loc ("STORY_DIALOG_1_A"), Seen (s, "StoryTextUp"));
		s.Do ("tap StoryNextButton", "wait 4");
		// The second page's line may sit in either text box, so both are read.
		Assert.Equal (Loc ("STORY_DIALOG_2"), Seen (s, "StoryTextUp") ?? Seen (s, "StoryTextDown"));
		s.Do ("tap StoryNextButton", "wait 4");
		Assert.Equal (Loc ("STORY_DIALOG_3_A"), Seen (s, "StoryTextUp"));
		s.Do ("tap StorySkipButton", "wait 4");
		Assert.DoesNotContain ("StoryMenu", Menus (s));
		Assert.Equal (Game.S_INGAME, Game.state);
		Character enemy = LevelManager.Ins.currentEnemy;
		s.Do ("wait 30");
		Assert.Same (enemy, LevelManager.Ins.currentEnemy);  // the game starts once
		NoErrors ();
	}

	[Fact]
	public void BaseJumpBannerStartsOnStageTwoForGoldOrAVideo ()
	{
		using Session s = Launch ();
		CheatGold (s);
		// Unlocks the stage-two jump for the witch; the banner shows it from the next start.
		PlayerPrefs.SetInt (Game.KEY_WITCH + DataManager.STAGE_JUMP_2, GeneralData.BASE_JUMP_UNLOCK);
		Relaunch (s);
		string banner = s.Show ();  // the banner text blinks every 0.3 s
		// 20 frames of 1/60 s is about 0.33 s, longer than one 0.3 s blink, so one of the two
		// reads holds the banner text.
		Host.RunFrames (20);
		Assert.Contains ("BaseJumpBannerText: " + Loc (LocKeys.START_ON_2), banner + s.Show ());
		s.Do ("wait 1", "tap BaseJumpBannerButton");
		Assert.Contains ("BaseJumpPopup", Menus (s));
		s.Do ("tap BaseJumpCoinsButton", "wait 4");
		// The coin path costs 100 of the 1000 cheat gold and starts the game on stage two.
		Assert.Equal (900, DataManager.Ins.getIntValue (DataManager.Ins.goldKey));
		Assert.Equal (2, Game.c_Level);
		Assert.Equal (Game.S_INGAME, Game.state);
		Relaunch (s);
		s.Do ("wait 1", "tap BaseJumpBannerButton");
		// The video path also starts stage two, but a later plain Play goes back to stage one and
		// its background, so a jump lasts only one game.
		Assert.Contains ("Ad: rewardedVideo shown", s.Do ("tap BaseJumpVideoButton", "wait 4"));
		Assert.Equal (2, Game.c_Level);
		Assert.True (Scenes.Find ("Background2").activeSelf);
		s.Do ("tap PauseButton", "tap PauseMainMenuButton", "wait 1", "tap PlayButton", "wait 4");
		Assert.Equal (1, Game.c_Level);
		Assert.True (Scenes.Find ("Background1").activeSelf);
		NoErrors ();
	}

	[Fact]
	public void GooglePlayConnectsTogglesAndGatesItsScreens ()
	{
		using Session s = Launch ();
		// Google Play is connected from the first launch, so both buttons reach the service.
		Assert.Contains ("GooglePlay: achievements UI", s.Do ("tap AchievementsButton", "tap MenuLeaderboardButton"));
		s.Do ("tap SettingsButton");
		Assert.Equal ("[On]", Seen (s, "GooglePlayToggle"));
		Assert.Contains ("GooglePlay: disconnected", s.Do ("tap GooglePlayToggle"));
		Assert.Equal ("[Off]", Seen (s, "GooglePlayToggle"));
		s.Do ("tap SettingsCloseButton");
		// Once disconnected, neither button reaches the service.
		Assert.DoesNotContain ("GooglePlay:", s.Do ("tap AchievementsButton", "tap MenuLeaderboardButton"));
		// A restart keeps the choice and does not connect on its own; only the toggle connects
		// again.
		s.Start ();
		Assert.DoesNotContain ("GooglePlay: connected", s.Do ("wait 1"));
		s.Do ("tap SettingsButton");
		Assert.Contains ("GooglePlay: connected", s.Do ("tap GooglePlayToggle"));
		Assert.Contains ("GooglePlay: leaderboards UI", s.Do ("tap SettingsCloseButton", "tap MenuLeaderboardButton"));
		// A scene reload keeps what was earned, and the connection's buttons.
		CheatGold (s);
		s.Do ("tap NextHeroButton", "wait 1", "tap UnlockHeroButton", "wait 1", "tap ShopBuyButton", "tap ShopCloseButton", "wait 1");
		// Reset from the pause menu reloads the scene, and the three seconds let it come back.
		s.Do ("tap PlayButton", "wait 4", "tap PauseButton", "tap PauseResetButton", "wait 3");
		Assert.Contains ("GooglePlay: leaderboards UI", s.Do ("tap MenuLeaderboardButton"));
		Assert.Contains (AchievementManager.KEY_UNLOCK_MAGE, s.Do ("tap AchievementsButton"));
		NoErrors ();
	}

	[Fact]
	public void CheatsMenuButtonsAndDataScreen ()
	{
		using Session s = Launch ();
		// Three taps keep the cheats menu shut; the fourth opens it.
		s.Do ("tap CheatButton", "tap CheatButton", "tap CheatButton");
		Assert.Equal ("MainMenu", Menus (s));
		s.Do ("tap CheatButton");
		Assert.Equal ("MainMenu, CheatsMenu", Menus (s));
		Assert.Equal ("Cloud", Seen (s, "CheatDataModeLabel"));
		s.Do ("tap CheatDataModeButton", "tap CheatGoldButton", "tap CheatLineRendererButton", "tap CheatDataScreenButton");
		Assert.Equal ("Local", Seen (s, "CheatDataModeLabel"));
		Assert.Equal ("1000", Seen (s, "GoldLabel"));
		Assert.Equal ("On", Seen (s, "CheatLineRendererLabel"));
		Assert.Equal ("On", Seen (s, "CheatDataScreenLabel"));
		// The reset takes the gold back to 0, but it leaves the data screen on, since that screen
		// still shows in the next game.
		s.Do ("tap CheatResetButton");
		Assert.Equal ("0", Seen (s, "GoldLabel"));
		s.Do ("tap CheatsCloseButton", "tap PlayButton", "wait 4");
		Assert.Contains ("DataScreenMenu", Menus (s));
		// The spell-line readout starts with integer Min and Max values.
		Assert.Matches ("^Min: \\d+  \\|  Max: \\d+", Seen (s, "DataSpellLines"));
		NoErrors ();
	}

	[Fact]
	public void EscapeClosesMenusAndQuitsFromTheMainMenu ()
	{
		using Session s = Launch ();
		// Escape closes each of these menus back to the main menu without bringing up the quit
		// dialog.
		foreach (string open in new[] { "SettingsButton", "AboutButton", "ShopButton" }) {
			s.Do ("tap " + open, "wait 1", "key escape", "wait 1");
			Assert.Equal ("MainMenu", Menus (s));
			Assert.Null (NativeDialogs.Open);
		}
		// On the bare main menu, escape asks whether to quit: No keeps the game running and Yes
		// sets Host.Quitted.
		s.Do ("key escape");
		Assert.Equal (Loc (LocKeys.ANDROID_DIALOG_DESC) + " [Yes/No]", NativeDialogs.Open);
		s.Do ("answer no");
		Assert.False (Host.Quitted);
		s.Do ("key escape", "answer yes");
		Assert.True (Host.Quitted);
		NoErrors ();
	}

	[Fact]
	public void UnlockNoticeCoinsOnceAndRateAnswers ()
	{
		using Session s = Launch ();
		PlayOnce (s);
		Relaunch (s);
		// Accepting pays UNLOCK_NOTIF_COINS on top of 0 gold, and the notice is not shown again.
		s.Do ("tap UnlockNotifAcceptButton");
		Assert.Equal (GeneralData.UNLOCK_NOTIF_COINS.ToString (), Seen (s, "GoldLabel"));
		Relaunch (s);
		Assert.DoesNotContain ("UnlockNotif", Menus (s));
		Relaunch (s);
		Relaunch (s);
		// The fifth launch brings the rate dialog. "Later" puts it off through four quiet starts
		// until it returns on the fifth; Yes opens the store page, and no dialog shows on the
		// start after that.
		s.Do ("answer later");
		for (int i = 0; i < 4; i++)
			Relaunch (s);
		Assert.Null (NativeDialogs.Open);
		Relaunch (s);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", s.Do ("answer yes"));
		Relaunch (s);
		Assert.Null (NativeDialogs.Open);
		NoErrors ();
	}
}
