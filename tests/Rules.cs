// The rules that the menus and play rest on, each group through the game's own code as the scene joins it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules
{
	// Shapes match whatever the start point and direction, closed ones around the loop; defence wants the order.
	[Fact]
	public void ShapesMatchAsDrawnAndDefenceInOrder ()
	{
		int[] open = { 1, 4, 2 };
		Assert.True (ShapeValidator.isValid (open, new[] { 1, 4, 2 }));
		Assert.True (ShapeValidator.isValid (open, new[] { 2, 4, 1 }));
		Assert.False (ShapeValidator.isValid (open, new[] { 4, 2, 1 }));
		Assert.False (ShapeValidator.isValid (open, new[] { 1, 4, 3 }));
		Assert.False (ShapeValidator.isValid (open, new[] { 1, 4, 2, 3 }));

		int[] closed = { 1, 2, 3, 4, 1 };
		Assert.True (ShapeValidator.isValid (closed, new[] { 3, 4, 1, 2, 3 }));
		Assert.True (ShapeValidator.isValid (closed, new[] { 2, 1, 4, 3, 2 }));
		Assert.False (ShapeValidator.isValid (closed, new[] { 1, 2, 3, 4, 5 }));
		Assert.False (ShapeValidator.isValid (closed, new[] { 1, 2, 3, 4, 2 }));
		Assert.False (ShapeValidator.isValid (closed, new[] { 1, 3, 2, 4, 1 }));
		Assert.False (ShapeValidator.isValid (new[] { 1, 2, 3, 4, 5 }, new[] { 3, 4, 5, 1, 2 }));

		int[] repeated = { 1, 2, 3, 1, 4 };
		Assert.True (ShapeValidator.isValid (repeated, new[] { 1, 2, 3, 1, 4 }));
		Assert.True (ShapeValidator.isValid (repeated, new[] { 4, 1, 3, 2, 1 }));
		Assert.False (ShapeValidator.isValid (repeated, new[] { 1, 2, 3, 5, 4 }));
		Assert.False (ShapeValidator.isValid (repeated, new[] { 2, 3, 1, 4, 1 }));

		Assert.True (ShapeValidator.isValidInOrder (open, new[] { 1, 4, 2 }));
		Assert.False (ShapeValidator.isValidInOrder (open, new[] { 2, 4, 1 }));
		Assert.False (ShapeValidator.isValidInOrder (closed, new[] { 2, 3, 4, 1, 2 }));
		Assert.False (ShapeValidator.isValidInOrder (open, new[] { 1, 4 }));
	}

	// A spell has lines + 1 vertices of the base, never the same twice in a row, and only the last may go back to the first.
	[Fact]
	public void SpellsAreDrawableOnTheBase ()
	{
		using var s = new Session (7);
		for (int b = 4; b <= 8; b++)
			for (int lines = 2; lines <= b; lines++)
				for (int n = 0; n < 40; n++) {
					int[] spell = SpellMaker.Ins.getSpell (b, lines);
					string seen = b + "/" + lines + ": " + string.Join (" ", spell);
					Assert.True (spell.Length == lines + 1, seen);
					Assert.True (spell.All (v => v >= 1 && v <= b), seen);
					for (int i = 1; i < spell.Length; i++) {
						Assert.True (spell[i] != spell[i - 1], seen);
						Assert.True (Array.IndexOf (spell, spell[i]) == i || i == spell.Length - 1 && spell[i] == spell[0], seen);
					}
				}
	}

	// Lines drawn from the range the level and the enemies killed give, moved by the hero, within 2..base.
	[Fact]
	public void LineCountFollowsLevelEnemiesAndHero ()
	{
		using var s = new Session (3);
		DataManager.Ins.saveIntValue (DataManager.KEY_TUTO_ACTIVE, 1);
		s.Do ("tap PlayButton", "wait 4");
		LevelManager lm = LevelManager.Ins;
		var cases = new (int level, int killed, int hero, int[] lines)[] {
			(1, 0, 2, new[] { 2, 3 }),
			(1, 0, 4, new[] { 2 }),
			(5, 4, 1, new[] { 4, 5, 6, 7, 8 }),
			(5, 4, 2, new[] { 5, 6, 7, 8 }),
			(5, 4, 4, new[] { 3, 4, 5, 6, 7 }),
		};
		foreach (var c in cases) {
			Game.c_Level = c.level;
			Game.c_Hero = c.hero;
			lm.enemyCount = c.killed;
			SortedSet<int> got = new SortedSet<int> ();
			for (int n = 0; n < 200; n++)
				got.Add (lm.getLinesAmount ());
			Assert.True (c.lines.SequenceEqual (got), c + " gave " + string.Join (",", got));
		}

		// The Witch's table: the time of the row with this base and this line count, 5000 ms for none.
		Game.c_Base_value = 5;
		Assert.Equal (6800f, lm.getSpellTime (4));
		Assert.Equal (5000f, lm.getSpellTime (6));
	}

	// Owning and wearing are saved under the hero's id; the item's first flag decides what a click does.
	[Fact]
	public void OwnershipAndOutfitKeysFollowTheHero ()
	{
		using var s = new Session ();
		DataManager d = DataManager.Ins;
		UnlockablesManager shop = UnlockablesManager.Ins;
		s.Do ("wait 2", "tap NextHeroButton", "wait 1");
		Assert.Equal (Game.H_MAGE, Game.c_Hero);
		Hero mage = LevelManager.Ins.CurrentHero;

		d.saveGold (900);
		Click ("ShopItemSilverHat");
		Click ("ShopItemSilverRobe");
		Click ("ShopItemSilverShirt");
		Assert.Equal (Game.SILVER_PART_VAL, d.getString (Game.KEY_MAGE + Game.KEY_HAT));
		Assert.True (mage.mSetAdmin.haveFullSilver ());
		Assert.False (mage.mSetAdmin.haveFullGold ());

		// Taking a piece off keeps it owned but the worn set is no longer full.
		Click ("ShopItemSilverShirt");
		Assert.Equal ("000", d.getString (Game.KEY_MAGE + Game.KEY_SHIRT));
		Assert.True (d.havePart (Game.KEY_SILVER_SHIRT));
		Assert.False (mage.mSetAdmin.haveFullSilver ());
		Click ("ShopItemSilverShirt");
		Assert.True (mage.mSetAdmin.haveFullSilver ());

		d.saveGold (1800);
		Click ("ShopItemGoldHat");
		Click ("ShopItemGoldRobe");
		Assert.False (shop.ownsFullGold ());
		Assert.False (mage.mSetAdmin.haveFullGold ());
		Click ("ShopItemGoldShirt");
		Assert.Equal (0, Gold ());
		Assert.True (shop.ownsFullGold ());
		Assert.True (mage.mSetAdmin.haveFullGold ());
		Assert.True (mage.mSetAdmin.haveFullSilver ());

		// A staff: bought, worn (its part named for the hero), taken off.
		d.saveGold (400);
		Click ("ShopItemStaffLuck");
		Assert.Equal (0, Gold ());
		Assert.True (d.haveStaff (Game.KEY_STAFF_LUCK));
		Assert.True (mage.mStaffMngr.haveStaff (Game.STAFF_LUCK_VAL));
		Assert.False (mage.mStaffMngr.haveStaff (Game.STAFF_POWER_VAL));
		Assert.Equal (mage.mStaffMngr.cChar_LuckStaff, mage.mStaffMngr.staffPart.partName);
		Click ("ShopItemStaffLuck");
		Assert.False (mage.mStaffMngr.haveStaff (Game.STAFF_LUCK_VAL));
		Assert.Equal ("", mage.mStaffMngr.staffPart.partName);
		Assert.True (d.haveStaff (Game.KEY_STAFF_LUCK));

		// The next hero owns none of it, and too little gold opens the coin store.
		s.Do ("tap NextHeroButton", "wait 1");
		Assert.Equal (Game.H_RACOON, Game.c_Hero);
		Assert.False (d.havePart (Game.KEY_SILVER_HAT));
		Assert.False (d.haveStaff (Game.KEY_STAFF_LUCK));
		Assert.False (shop.ownsFullSilver ());
		Assert.False (LevelManager.Ins.CurrentHero.mSetAdmin.haveFullSilver ());
		Assert.False (LevelManager.Ins.CurrentHero.mStaffMngr.haveStaff (Game.STAFF_LUCK_VAL));
		Click ("ShopItemSilverHat");
		Assert.True (IAP_M.Ins.iapMenu.activeSelf);
		Assert.False (d.havePart (Game.KEY_SILVER_HAT));

		// Flags in the order part, hero, staff, paid offer: the first one set wins.
		Unlockable mixed = new GameObject ("MixedItem").AddComponent<Unlockable> ();
		mixed.itemPrice = 100;
		mixed.isPartSet = mixed.isMage = mixed.isStaff = mixed.isIap = true;
		mixed.partSetId = Unlockable.partIdEnum.GOLD_HAT;
		mixed.partSetType = Unlockable.partTypeEnum.HAT;
		mixed.partSetVal = Game.GOLD_PART_VAL;
		mixed.mageId = 3;
		mixed.dataKey = Game.KEY_WHITE_WITCH;
		mixed.staffSetId = Unlockable.staffTypeEnum.POWER_STAFF;
		mixed.staffVal = Game.STAFF_POWER_VAL;
		mixed.iapId = 4;
		d.saveGold (100);
		string said = Click (mixed, s);
		Assert.True (d.havePart (Game.KEY_GOLD_HAT));
		Assert.Equal (0, d.getIntValue (Game.KEY_WHITE_WITCH));
		mixed.isPartSet = false;
		d.saveGold (100);
		said += Click (mixed, s);
		Assert.Equal (1, d.getIntValue (Game.KEY_WHITE_WITCH));
		Assert.False (d.haveStaff (Game.KEY_STAFF_POWER));
		mixed.isMage = false;
		d.saveGold (100);
		said += Click (mixed, s);
		Assert.True (d.haveStaff (Game.KEY_STAFF_POWER));
		Assert.DoesNotContain ("Store:", said);
		mixed.isStaff = false;
		Assert.Contains ("Store: purchase " + IAP_M.ID_NO_ADS, Click (mixed, s));
	}

	// The next enemy is never the one before, a wrap to the first included.
	[Fact]
	public void NextEnemyIsNeverTheSameTwice ()
	{
		using var s = new Session (5);
		EnemyPool pool = EnemyPool.Ins;
		List<Character> picks = new List<Character> ();
		for (int n = 0; n < 300; n++) {
			Character e = pool.getEnemy ();
			Assert.Equal (new[] { e }, pool.enList.Where (c => c.gameObject.activeSelf));
			picks.Add (e);
		}
		for (int n = 1; n < picks.Count; n++)
			Assert.True (picks[n] != picks[n - 1], "repeat of " + picks[n].name + " at " + n);
		Assert.Equal (pool.enList.Count, picks.Distinct ().Count ());
	}

	// Interstitials after enough counted games, a video every TIMES_TO_SHOW_VIDEO of them.
	[Fact]
	public void InterstitialsFollowTheCountingRules ()
	{
		using var s = new Session (2);
		UnityAds_M ads = UnityAds_M.Ins;
		DataManager d = DataManager.Ins;
		Func<string> show = () => {
			int from = s.Out.ToString ().Length;
			ads.showInterstitial ();
			return s.Out.ToString ().Substring (from);
		};
		ads.increaseInterstitialCounter ();
		for (int i = 0; i < 20; i++)
			Assert.DoesNotContain ("Ad:", show ());
		ads.increaseInterstitialCounter ();
		ads.increaseInterstitialCounter ();
		s.Start (2); // the count is saved, so it still holds after a relaunch
		ads = UnityAds_M.Ins;
		d = DataManager.Ins;
		for (int i = 0; i < GeneralData.TIMES_TO_SHOW_VIDEO; i++) {
			if (i > 0)
				d.saveIntValue (DataManager.INTERSTITIALS_TO_COUNTER, 3);
			Assert.Contains ("Ad: interstitial shown", show ());
			Assert.Equal (0, d.getIntValue (DataManager.INTERSTITIALS_TO_COUNTER));
		}
		d.saveIntValue (DataManager.INTERSTITIALS_TO_COUNTER, 3);
		Assert.Equal ("Ad: rewardedVideo shown" + Environment.NewLine, show ());
		Assert.Equal (0, Gold ());
		Assert.Contains ("Ad: interstitial shown", show ());
	}

	// A stage reached BASE_JUMP_UNLOCK times by this hero offers its jump, the highest first; paying needs 100 gold.
	[Fact]
	public void BaseJumpNeedsTheStageReachedEnoughTimes ()
	{
		using var s = new Session ();
		s.Do ("wait 2");
		SpellBaseJump jump = SpellBaseJump.Ins;
		for (int stage = 2; stage <= 4; stage++) {
			for (int i = 1; i < GeneralData.BASE_JUMP_UNLOCK; i++)
				jump.increaseCounter (stage);
			jump.setBannerType ();
			Assert.Equal (stage > 2, jump.bannerContainer.activeSelf);
			Assert.False (jump.canJumoToBase (jump.getBaseJumpIdentifier (stage)));
			jump.increaseCounter (stage);
			Assert.True (jump.canJumoToBase (jump.getBaseJumpIdentifier (stage)));
			jump.setBannerType ();
			Assert.True (jump.bannerContainer.activeSelf);
			Assert.Equal (stage, jump.stageJumpValue);
		}
		jump.increaseCounter (2);
		jump.setBannerType ();
		Assert.Equal (4, jump.stageJumpValue);

		DataManager.Ins.saveGold (99);
		jump.showBannerPopup ();
		Assert.False (jump.payWithCoinsBttn.GetComponent<Button> ().interactable);
		DataManager.Ins.saveGold (1);
		jump.showBannerPopup ();
		Assert.True (jump.payWithCoinsBttn.GetComponent<Button> ().interactable);
		jump.hideBannerPopup ();

		s.Do ("tap NextHeroButton", "wait 1");
		Assert.False (jump.bannerContainer.activeSelf);
		Assert.False (jump.canJumoToBase (DataManager.STAGE_JUMP_2));
	}

	// A missing key shows the key; every language has every key.
	[Fact]
	public void TextsFallBackToTheKeyAndEveryLanguageHasEveryKey ()
	{
		using var s = new Session ();
		LocalizationManager loc = LocalizationManager.Ins;
		Assert.Equal ("NO_SUCH_KEY", loc.GetLocalizedValue ("NO_SUCH_KEY"));

		string[] keys = Resources.Load<TextAsset> (LocKeys.SC_LOC_EN).text.Split ('\n').Where (l => l.Contains ('=')).Select (l => l.Substring (0, l.IndexOf ('='))).ToArray ();
		foreach (string file in new[] { LocKeys.SC_LOC_EN, LocKeys.SC_LOC_ES, LocKeys.SC_LOC_PO, LocKeys.SC_LOC_FR, LocKeys.SC_LOC_DE, LocKeys.SC_LOC_CS, LocKeys.SC_LOC_CT }) {
			loc.LoadLocalizedText (file);
			Assert.Empty (keys.Where (k => loc.GetLocalizedValue (k) == k || loc.GetLocalizedValue (k) == "").Select (k => file + ":" + k));
		}
	}

	// Only a paid answer grants: a coin pack its coins, the promo pack the silver set, the Mage and its coins.
	[Fact]
	public void APaidStoreGrantsTheCoinPackAndThePromoPack ()
	{
		using var s = new Session ();
		Store.TestPaid = true;
		s.Do ("wait 2", "tap ShopButton", "wait 1", "tap ShopCoinStoreButton");
		Assert.Contains ("Store: purchase " + IAP_M.ID_COINS_BIG + " paid", s.Do ("tap CoinPackBigButton"));
		Assert.Equal (GeneralData.IAP_BIG_BAG, Gold ());
		s.Do ("tap CoinStoreCloseButton");
		Assert.Contains ("Store: purchase " + IAP_M.ID_PROMO + " paid", s.Do ("tap ShopBuyButton"));
		Assert.Equal (GeneralData.IAP_BIG_BAG + GeneralData.PROMO_COINS_TO_GIVE, Gold ());
		Assert.True (UnlockablesManager.Ins.ownsFullSilver ());
		Assert.Equal (1, DataManager.Ins.getIntValue (Game.KEY_MAGE));
	}

	static int Gold ()
	{
		return DataManager.Ins.getIntValue (DataManager.Ins.goldKey);
	}

	// The shop's buy button pressed with this carousel item in focus.
	static void Click (string item)
	{
		UnlockablesManager.Ins.c_Unlockable = Scenes.Find (item).GetComponent<Unlockable> ();
		UnlockablesManager.Ins.onUnlockClick ();
	}

	static string Click (Unlockable item, Session s)
	{
		int from = s.Out.ToString ().Length;
		UnlockablesManager.Ins.c_Unlockable = item;
		UnlockablesManager.Ins.onUnlockClick ();
		return s.Out.ToString ().Substring (from);
	}
}
