// Play: each launched as a player launches the game and played with typed commands.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// Each test launches its own session, plays it with typed commands, and checks both the printed
/// show text and the live game objects. Most tests end by asserting that Host.Errors is empty.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// Takes the named value, keeps the part before its first space and parses it, so "10 / 10"
	/// gives 10. A missing value makes the Split call throw a NullReferenceException.
	/// </summary>
	static int Number (string shown, string name)
	{
		return int.Parse (Value (shown, name).Split (' ')[0]);
	}

	/// <summary>
	/// The "menus" value is split on ", " and must contain the whole name, so "UpgradesMenu" is not
	/// matched by part of another entry.
	/// </summary>
	static bool Menu (string shown, string menu)
	{
		return Value (shown, "menus").Split (", ").Contains (menu);
	}

	// Plays as a player does until what `show` prints fulfils `done`, and returns that: draws the shape on the card
	// (or the two soul strike dots); with none to draw, taps the shield button if it is there.
	static string PlayUntil (Session s, Func<string, bool> done, int looks = 400)
	{
		// Each pass makes one move, so looks caps the number of moves. The test fails when that
		// cap is reached.
		for (int i = 0; i < looks; i++) {
			string shown = s.Show ();
			// The check comes before any move, so a state that already fulfils done returns
			// without playing.
			if (done (shown))
				return shown;
			string card = Value (shown, "card");
			// Strips the suffix so soul strike dots are drawn as a two-point shape: "4 2 (soul
			// strike dots)" is drawn as "4 2". With no card shown, it taps DefenceButton; the tap
			// may find nothing and reports that rather than failing.
			s.Do (card == null ? "tap DefenceButton" : "draw " + card.Replace (" (soul strike dots)", ""));
		}
		// A fresh show is added to the message so the state at the failure can be read.
		throw new Xunit.Sdk.XunitException ("not reached while playing:\n" + s.Show ());
	}

	// PlayUntil, skipping the upgrades between levels.
	static string PlayOn (Session s, Func<string, bool> done)
	{
		string shown;
		// Each inner PlayUntil also stops at the upgrades menu. When done is still unmet there,
		// the upgrades are skipped and play goes on. There is no outer bound: the loop ends only
		// when done holds or the inner call throws.
		while (!done (shown = PlayUntil (s, sh => done (sh) || Menu (sh, "UpgradesMenu"), 1000)))
			s.Do ("tap UpgradeSkipButton");
		return shown;
	}

	// A launch with the tutorial switched off (saved as its settings toggle saves it) and whatever else `saved` saves.
	static Session Launch (int seed = 1, Action saved = null)
	{
		// The prefs file is pointed at the session's own file before any write. All writes happen
		// before Start, so the game sees them from its first frame.
		Session s = new Session (seed, false);
		PlayerPrefs.FilePath = s.Prefs;
		PlayerPrefs.SetInt (DataManager.KEY_TUTO_ACTIVE, 1);
		// A null saved writes nothing beyond the tutorial key.
		saved?.Invoke ();
		s.Start (seed);
		return s;
	}

	// Notes frame by frame whether something shown for a moment (a shake, a flash) was seen.
	class Watch : MonoBehaviour
	{
		/// <summary>
		/// Polled once a frame by LateUpdate.
		/// </summary>
		public Func<bool> shows;
		/// <summary>
		/// Latches: once true, it stays true for the Watch's lifetime.
		/// </summary>
		public bool seen;

		/// <summary>
		/// LateUpdate runs after every Update of the frame, so a state set and cleared between
		/// frames is still sampled.
		/// </summary>
		void LateUpdate ()
		{
			seen |= shows ();
		}
	}

	static Watch Watching (Func<bool> shows)
	{
		// Created as a fresh scene object, so it watches from its creation on, and later moves are
		// observed.
		Watch w = new GameObject ("TestWatch").AddComponent<Watch> ();
		w.shows = shows;
		return w;
	}

	/// <summary>
	/// Re-read on every access, so it names the new enemy once one replaces the old. Tests copy it
	/// to a local to keep the old one.
	/// </summary>
	static Character Enemy => LevelManager.Ins.currentEnemy;

	// The player waits for the main menu to come in, closes the popups it may bring (from the second start), taps play
	// and waits for the first shape.
	static string Play (Session s)
	{
		// The popup close taps are made even when those popups are absent; a tap with no target
		// reports "nothing to tap" instead of failing.
		s.Do ("wait 2", "tap PromoCloseButton", "tap UnlockNotifCloseButton", "tap ShopCloseButton", "wait 1");
		// The four-second wait gives the first enemy and card time to come in before the show is
		// returned.
		return s.Do ("tap PlayButton", "wait 4", "show");
	}

	// The two soul strike dots on the card, or null.
	static string SoulStrikeDots (string shown)
	{
		string card = Value (shown, "card");
		// The suffix " (soul strike dots)" is 19 characters long. Five space-separated words means
		// two dot numbers plus the three suffix words, so "4 2 (soul strike dots)" gives "4 2".
		return card != null && card.EndsWith (" (soul strike dots)") && card.Split (' ').Length == 5 ? card.Substring (0, card.Length - 19) : null;
	}

	[Fact]
	public void DrawnShapeHurtsKillsPaysAndNextEnemyComes ()
	{
		using Session s = Launch ();
		string shown = Play (s);
		// The witch has reached the hero's final position by the time the first card shows.
		Assert.Equal (Scenes.Find ("HeroFinalPos").transform.position.x, LevelManager.Ins.witch.transform.position.x);
		Character first = Enemy;
		Assert.True (first.isOnPos);
		Assert.Equal (first.totalLife, first.life);
		// One correct draw takes exactly one life.
		s.Do ("draw " + Value (shown, "card"), "wait 1");
		Assert.Equal (first.totalLife - 1, first.life);
		// The score rises only when the enemy dies. first still holds the dead enemy, so its score
		// and zero life can be checked.
		shown = PlayUntil (s, sh => Number (sh, "Score") > 0);
		Assert.Equal (first.score, Number (shown, "Score"));
		Assert.Equal (0, first.life);
		// Waits for a new enemy that is in place and has a card; Enemy now refers to that one.
		shown = PlayUntil (s, sh => Value (sh, "card") != null && Enemy.isOnPos && Enemy.life > 0);
		Assert.Equal (Enemy.totalLife, Enemy.life);
		Assert.True (Number (shown, "GoldCounterText") > 0);
		// The shown gold equals the saved "Gold", so the kill's pay has already been saved.
		Assert.Equal (Number (shown, "GoldCounterText"), PlayerPrefs.GetInt ("Gold"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void WrongShapeShakesKeepsShapeAndTimeOutCostsAHeartThenTheContinue ()
	{
		// A full silver outfit worn gives one heart.
		using Session s = Launch (1, () => {
			foreach (string part in new[] { Game.KEY_HAT, Game.KEY_ROBE, Game.KEY_SHIRT })
				PlayerPrefs.SetString (Game.KEY_WITCH + part, Game.SILVER_PART_VAL);
		});
		string shown = Play (s);
		string card = Value (shown, "card");
		Vector3 rest = Camera.main.transform.position;
		// The rest position is taken before the wrong draw. Only x and y are compared, so any
		// shake moving the camera on screen is caught.
		Watch shake = Watching (() => Camera.main.transform.position.x != rest.x || Camera.main.transform.position.y != rest.y);
		// Reverses the points and drops the first of the reversed list: "1 4 2" becomes "2 4 1"
		// and then "4 1", a shape that is not the card's.
		s.Do ("draw " + string.Join (" ", card.Split (' ').Reverse ().Skip (1)));
		Assert.True (shake.seen);
		// After a wrong shape, the card stays the same and the enemy is unhurt.
		Assert.Equal (card, Value (s.Show (), "card"));
		Assert.Equal (Enemy.totalLife, Enemy.life);

		// Read from the show taken before the wrong draw.
		Assert.Equal ("1", Value (shown, "hearts"));
		// Six seconds without drawing runs out the time. The one heart is spent instead of the
		// continue menu showing, and the same card stays.
		shown = s.Do ("wait 6", "show");
		Assert.Equal ("0", Value (shown, "hearts"));
		Assert.False (Menu (shown, "ContinueMenu"));
		Assert.Equal (card, Value (shown, "card"));
		// With no heart left, the next time out brings the continue menu.
		shown = s.Do ("wait 8", "show");
		Assert.True (Menu (shown, "ContinueMenu"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void GestureTutorialShowsTheHandUntilDrawnAndNotWhenOff ()
	{
		// Built without Launch, so the tutorial key is not written and the gesture tutorial shows,
		// with the fixed first card "1 4 2".
		using (Session s = new Session ()) {
			string shown = Play (s);
			Assert.True (Menu (shown, "GestureTutorial"));
			Assert.Equal ("1 4 2", Value (shown, "card"));
			Assert.True (Scenes.Find ("TutorialHand").activeInHierarchy);
			// Ten seconds of waiting does not end in the continue menu while the tutorial hand is
			// up.
			shown = s.Do ("wait 10", "show");
			Assert.True (Menu (shown, "GestureTutorial"));
			Assert.False (Menu (shown, "ContinueMenu"));
			shown = s.Do ("draw 1 4 2", "wait 1", "show");
			Assert.False (Menu (shown, "GestureTutorial"));
			Assert.Equal (Enemy.totalLife - 1, Enemy.life);
		}
		// Launch writes the tutorial key, and neither the tutorial nor its hand appears.
		using (Session s = Launch ()) {
			string shown = Play (s);
			Assert.False (Menu (shown, "GestureTutorial"));
			Assert.False (Scenes.Find ("TutorialHand").activeInHierarchy);
		}
	}

	[Fact]
	public void FullBarGivesSoulStrikeWithTwoPointShapesUntilItsTimeEnds ()
	{
		using Session s = new Session ();
		Play (s);
		string shown = PlayUntil (s, sh => Number (sh, "SoulStrikeBar") > 0);
		int bar = Number (shown, "SoulStrikeBar");
		// Waits for the bar's next change after the first non-zero value; the assertion requires
		// that change to be exactly +1.
		shown = PlayUntil (s, sh => Number (sh, "SoulStrikeBar") != bar);
		Assert.Equal (bar + 1, Number (shown, "SoulStrikeBar"));
		// The first soul strike of a game with the tutorial on: the hand shows 4-2.
		shown = PlayUntil (s, sh => SoulStrikeDots (sh) != null);
		Assert.Equal ("10 / 10", Value (shown, "SoulStrikeBar"));
		Assert.Equal ("4 2", SoulStrikeDots (shown));
		Assert.True (Menu (shown, "GestureTutorial"));
		Character enemy = Enemy;
		int life = enemy.life;
		// Drawing the two dots takes exactly one life, and the tutorial closes.
		shown = s.Do ("draw 4 2", "show");
		Assert.Equal (life - 1, enemy.life);
		Assert.False (Menu (shown, "GestureTutorial"));
		// The first soul strike draw saves that its tutorial was viewed.
		Assert.Equal (1, PlayerPrefs.GetInt (DataManager.KEY_SS_TUTO_VIEWED));
		// After 1.5 seconds the next dots are on the card, and they hurt just as the first did.
		shown = s.Do ("wait 1.5", "show");
		life = Enemy.life;
		s.Do ("draw " + SoulStrikeDots (shown));
		Assert.Equal (life - 1, Enemy.life);
		// Not drawing lets the soul strike's time run out (it stands still between rounds).
		for (int i = 0; i < 20 && SoulStrikeDots (shown) != null; i++)
			shown = s.Do ("wait 1", "show");
		Assert.Null (SoulStrikeDots (shown));
		Assert.True (Number (shown, "SoulStrikeBar") < 10);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void DangerLabelBringsTheBossWhoseDefenceIsBlockedByTapsOrHitsTheHero ()
	{
		using Session s = Launch ();
		Play (s);
		PlayUntil (s, sh => sh.Contains ("DangerLabelText: Danger!"));
		// When the danger label shows, enemyCount has reached MONSTERS_TO_KILL.
		Assert.Equal (GeneralData.MONSTERS_TO_KILL, LevelManager.Ins.enemyCount);
		// The boss is known by its name prefix. Play continues until it stands in place.
		PlayUntil (s, sh => Enemy.name.StartsWith ("Boss") && Enemy.isOnPos);
		Assert.True (BossManager.Ins.isBossActive);
		Assert.Equal (6, Enemy.totalLife);

		// A boss defends: the shield button is tapped as soon as it shows, as often as needed.
		PlayOn (s, sh => sh.Contains ("DefenceLabelText: Defend!"));
		int taps = 0;
		// At most 30 tries. A tap counts only when the shield button was there, and tapping stops
		// once tapsToFill taps are made.
		for (int i = 0; i < 30 && taps < Defence_M.Ins.tapsToFill; i++)
			if (!s.Do ("tap DefenceButton").Contains ("nothing to tap"))
				taps++;
		Assert.Equal (Defence_M.Ins.tapsToFill, taps);
		// Two seconds after the shield fills, the hero is alive and no continue menu has come.
		string shown = s.Do ("wait 2", "show");
		Assert.False (Menu (shown, "ContinueMenu"));
		Assert.False (LevelManager.Ins.CurrentHero.getDeadStatus ());
		Assert.Equal (1, PlayerPrefs.GetInt (DataManager.KEY_DEFENCE_TUTO_VIEWED));

		// The next defence is let go: the hero is hit.
		PlayOn (s, sh => sh.Contains ("DefenceLabelText: Defend!"));
		// With no taps, five seconds bring the continue menu.
		shown = s.Do ("wait 5", "show");
		Assert.True (Menu (shown, "ContinueMenu"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void BossOpensUpgradesThenTheNewBaseAndTheLastBossTheGameComplete ()
	{
		using Session s = Launch (2, () => PlayerPrefs.SetInt ("Gold", 100));  // soul strike is on as the last boss dies
		Play (s);
		string shown = PlayUntil (s, sh => Menu (sh, "UpgradesMenu"));
		// Beating the first boss saves the stage-jump value as 1.
		Assert.Equal (1, PlayerPrefs.GetInt (Game.KEY_WITCH + DataManager.STAGE_JUMP_2));
		// The time upgrade is chosen and its video is tapped twice. Splitting on the message and
		// subtracting one counts how often it appears: one appearance gives two parts, so 1.
		string ad = s.Do ("tap UpgradeTimeButton", "tap UpgradeVideoButton", "tap UpgradeVideoButton", "wait 1");
		Assert.Equal (1, ad.Split ("Ad: rewardedVideo shown").Length - 1);
		Assert.Contains ("Ad: rewardedVideo shown", ad);
		shown = s.Show ();
		Assert.False (Menu (shown, "UpgradesMenu"));
		shown = s.Do ("wait 1", "show");
		Assert.Equal ("New base!", Value (shown, "NewBaseLabelText"));
		// The new base swaps the backgrounds: Background2 is active and Background1 is inactive.
		Assert.True (Scenes.Find ("Background2").activeSelf);
		Assert.False (Scenes.Find ("Background1").activeSelf);
		// The first ordinary enemy of the new base, in place with a card.
		shown = PlayUntil (s, sh => Value (sh, "card") != null && !Enemy.name.StartsWith ("Boss") && Enemy.isOnPos);
		Assert.True (Scenes.Find ("Vertex5").activeInHierarchy);
		// Catches any frame where the spell time includes the bonus from the time upgrade chosen
		// above.
		Watch longer = Watching (() => LevelManager.Ins.timeResult == LevelManager.Ins.spellTime + GeneralData.SPELL_TIME_MODIFIER);

		// Level 2's upgrade with gold.
		shown = PlayUntil (s, sh => Menu (sh, "UpgradesMenu"));
		Assert.True (longer.seen);
		int gold = PlayerPrefs.GetInt ("Gold");
		// Buy is tapped twice, yet only 50 gold is taken, so the second tap buys nothing.
		s.Do ("tap UpgradeCoinsButton", "tap UpgradeBuyButton", "tap UpgradeBuyButton", "wait 1");
		Assert.Equal (gold - 50, PlayerPrefs.GetInt ("Gold"));
		Assert.True (UpgradesMngr.Ins.PASIVE_COINS_RATE);
		Assert.False (Menu (s.Show (), "UpgradesMenu"));

		shown = PlayOn (s, sh => Menu (sh, "GameComplete"));
		int score = Number (shown, "Score");
		// After going to the background and back, the menus value is exactly "GameComplete", so no
		// pause menu is added on top.
		Assert.Equal ("GameComplete", Value (s.Do ("wait 5", "background", "foreground", "show"), "menus"));
		shown = s.Do ("tap GameCompleteSkipButton", "wait 3", "show");
		Assert.False (Menu (shown, "GameComplete"));
		// Skipping the game complete screen sends play back to level 1 and keeps the score.
		Assert.Equal (1, Game.c_Level);
		Assert.Equal (score, Number (shown, "Score"));
		// One game complete takes DECREASE_TIME_MODIFIER percent off each spell's time.
		Watch shorter = Watching (() => Math.Abs (LevelManager.Ins.timeResult - LevelManager.Ins.spellTime * (100 - GeneralData.DECREASE_TIME_MODIFIER) / 100) < 1);
		PlayUntil (s, sh => Number (sh, "Score") > score);
		Assert.True (shorter.seen);
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void ContinueWithCoinsCostsMoreEachTimeOneVideoALevelAndCloseEndsInTheResult ()
	{
		using Session s = Launch (1, () => PlayerPrefs.SetInt ("Gold", 100));
		Play (s);
		// Eight seconds without drawing lead to the continue menu; the first continue costs 30.
		string shown = s.Do ("wait 8", "show");
		Assert.True (Menu (shown, "ContinueMenu"));
		Assert.Equal ("30", Value (shown, "ContinueCost"));
		shown = s.Do ("tap ContinueCoinsButton", "wait 1", "show");
		Assert.False (Menu (shown, "ContinueMenu"));
		// 100 saved minus the 30 spent.
		Assert.Equal (70, PlayerPrefs.GetInt ("Gold"));
		Assert.NotNull (Value (shown, "card"));

		shown = s.Do ("wait 8", "show");
		// The second continue costs 60, twice the first.
		Assert.Equal ("60", Value (shown, "ContinueCost"));
		Assert.Contains ("Ad: rewardedVideo shown", s.Do ("tap ContinueVideoButton"));
		shown = s.Do ("wait 1", "show");
		Assert.False (Menu (shown, "ContinueMenu"));

		shown = s.Do ("wait 8", "show");
		Assert.True (Menu (shown, "ContinueMenu"));
		// After the one video continue is used, its marker shows and the video button is gone.
		Assert.True (Scenes.Find ("VideoReviveUsed").activeSelf);
		Assert.Contains ("nothing to tap", s.Do ("tap ContinueVideoButton"));
		// Closing the continue menu leaves a grave and brings the result menu.
		shown = s.Do ("tap ContinueCloseButton", "wait 3", "show");
		Assert.True (Scenes.Find ("Grave").activeInHierarchy);
		Assert.True (Menu (shown, "ResultMenu"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void PauseFreezesAndResumesMainMenuCountsAnInterstitialRetryResetAndBackgroundPause ()
	{
		using Session s = Launch ();
		Play (s);
		string shown = s.Do ("tap PauseButton", "show");
		Assert.True (Menu (shown, "PauseMenu"));
		string time = Value (shown, "TimeSlider");
		// While paused, three seconds leave the time slider unchanged. After resuming, it moves
		// again.
		Assert.Equal (time, Value (s.Do ("wait 3", "show"), "TimeSlider"));
		shown = s.Do ("tap PauseContinueButton", "show");
		Assert.False (Menu (shown, "PauseMenu"));
		Assert.NotEqual (time, Value (shown, "TimeSlider"));

		// Going to the background and back opens the pause menu.
		Assert.True (Menu (s.Do ("background", "foreground", "show"), "PauseMenu"));
		LevelManager before = LevelManager.Ins;
		shown = s.Do ("tap PauseRetryButton", "wait 3", "show");
		// Retry builds a new LevelManager, returns to the main menu, and restores the time scale
		// to 1.
		Assert.NotSame (before, LevelManager.Ins);
		Assert.True (Menu (shown, "MainMenu"));
		Assert.Equal (1f, Time.timeScale);

		Play (s);
		shown = s.Do ("tap PauseButton", "tap PauseResetButton", "wait 3", "show");
		Assert.True (Menu (shown, "MainMenu"));
		Assert.Equal (1f, Time.timeScale);

		Play (s);
		shown = s.Do ("tap PauseButton", "tap PauseMainMenuButton", "wait 2", "show");
		Assert.True (Menu (shown, "MainMenu"));
		Assert.Null (Value (shown, "card"));
		// Leaving a game for the main menu counts one game toward interstitials.
		Assert.Equal (1, PlayerPrefs.GetInt (DataManager.INTERSTITIALS_TO_COUNTER));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void ResultShowsScoreAndBestChestPaysAVideoShareGivesCoinsOnce ()
	{
		using Session s = Launch ();
		Play (s);
		PlayUntil (s, sh => Number (sh, "Score") > 0);
		// Letting the time run out and closing the continue menu ends the game in the result menu.
		string shown = s.Do ("wait 8", "tap ContinueCloseButton", "wait 3", "show");
		Assert.True (Menu (shown, "ResultMenu"));
		int score = LevelManager.Ins.mScore;
		Assert.Equal (score.ToString (), Value (shown, "ResultScore"));
		// In the first game, the score is also the best, and it is saved as "Best".
		Assert.Equal (score.ToString (), Value (shown, "ResultBest"));
		Assert.Equal (score, PlayerPrefs.GetInt ("Best"));
		// s.Out holds everything the session has printed, so the score submission made earlier is
		// found there.
		Assert.Contains ("GooglePlay: score " + score + " submitted", s.Out.ToString ());
		Assert.Contains ("GooglePlay: leaderboards UI", s.Do ("tap LeaderboardButton"));

		int gold = PlayerPrefs.GetInt ("Gold");
		// Each share is followed by background and foreground, a return from the share. Only the
		// first share pays: gold stays at one SHARE_COINS_TO_GIVE after all three.
		string share = s.Do ("tap ShareFacebookButton", "background", "foreground");
		Assert.Matches ("Share: .*" + score + ".* image \\d+x\\d+", share);
		Assert.Equal (gold + GeneralData.SHARE_COINS_TO_GIVE, PlayerPrefs.GetInt ("Gold"));
		Assert.Contains ("Share: ", s.Do ("tap ShareTwitterButton", "background", "foreground"));
		Assert.Contains ("Share: ", s.Do ("tap ShareButton", "background", "foreground"));
		Assert.Equal (gold + GeneralData.SHARE_COINS_TO_GIVE, PlayerPrefs.GetInt ("Gold"));

		// Retry: a new game, in which beating the best shows its label.
		shown = s.Do ("tap ResultRetryButton", "wait 4", "show");
		Assert.False (Menu (shown, "ResultMenu"));
		Assert.Equal ("0", Value (shown, "Score"));
		// The retried game is played until its score passes the saved best and the label shows.
		PlayUntil (s, sh => sh.Contains ("BestScoreLabelText: New best score!"));
		Assert.True (LevelManager.Ins.mScore > score);

		// The chest comes by chance: games are retried until it does; it opens to a video for coins.
		GameObject chest = Scenes.Find ("ResultChest");
		s.Do ("wait 8", "tap ContinueCloseButton", "wait 3");
		// Up to fifteen retries, each letting the time run out, until the chest shows on the
		// result screen.
		for (int i = 0; i < 15 && !chest.activeInHierarchy; i++)
			s.Do ("tap ResultRetryButton", "wait 12", "tap ContinueCloseButton", "wait 3");
		gold = PlayerPrefs.GetInt ("Gold");
		shown = s.Do ("tap ResultChest", "wait 1", "show");
		Assert.True (Menu (shown, "ChestMenu"));
		Assert.Contains ("Ad: rewardedVideo shown", s.Do ("tap ChestVideoButton", "wait 1"));
		// Watching the chest's video adds chestCoinstoGive to the saved gold.
		Assert.Equal (gold + GeneralData.chestCoinstoGive, PlayerPrefs.GetInt ("Gold"));
		shown = s.Do ("tap ResultMenuButton", "wait 2", "show");
		Assert.True (Menu (shown, "MainMenu"));
		Assert.Empty (Host.Errors);
	}

	// Plays a game to its result screen by letting the time run out, and back to the main menu.
	static string LoseAGame (Session s)
	{
		// Returns all output of both calls joined, so callers can search the whole game for ad
		// messages.
		return Play (s) + s.Do ("wait 8", "tap ContinueCloseButton", "wait 3", "tap ResultMenuButton", "wait 2");
	}

	[Fact]
	public void InterstitialsFollowTheCountAndNoAdsSkipsThem ()
	{
		using (Session s = Launch ()) {
			// The first lost game shows no interstitial and leaves the counter at 1.
			Assert.DoesNotContain ("Ad: interstitial shown", LoseAGame (s));
			Assert.Equal (1, PlayerPrefs.GetInt (DataManager.INTERSTITIALS_TO_COUNTER));
			string ads = LoseAGame (s) + LoseAGame (s);
			Assert.Contains ("Ad: interstitial shown", ads);
			// Within two more games an interstitial is shown, and the counter is then below 2.
			Assert.True (PlayerPrefs.GetInt (DataManager.INTERSTITIALS_TO_COUNTER) < 2);
			Assert.Empty (Host.Errors);
		}
		// With no-ads bought, the counter still counts to 3 over three games, but no interstitial
		// appears.
		using (Session s = Launch (1, () => PlayerPrefs.SetInt (IAP_M.ID_NO_ADS, 1))) {
			string ads = LoseAGame (s) + LoseAGame (s) + LoseAGame (s);
			Assert.DoesNotContain ("Ad: interstitial shown", ads);
			Assert.Equal (3, PlayerPrefs.GetInt (DataManager.INTERSTITIALS_TO_COUNTER));
		}
	}

	[Fact]
	public void DecorationsLightningFlashFpsLineTextureHapticsLinkAndLogViewer ()
	{
		using Session s = Launch ();
		Assert.StartsWith ("60 fps", Value (s.Do ("wait 2", "show"), "FPSLabel"));
		// Clicks at these screen points give different haptics.
		Assert.Contains ("Haptic: SelectionChange", s.Do ("click 150 25"));
		Assert.Contains ("Haptic: Failure", s.Do ("click 150 385"));
		s.Do ("tap rules");
		Assert.Contains ("Log: Click on the rules", s.Show ());
		// The card's line texture is read from the renderer's material; its width must be 48.
		Texture2D lines = (Texture2D)Scenes.Find ("CardBase4").GetComponent<Renderer> ().material.mainTexture;
		Assert.Equal (48, lines.width);

		Animator ray = Scenes.Find ("ForestRayA").GetComponent<Animator> ();
		// Set up before Play so the ray animation is caught whenever it runs during the start.
		Watch rays = Watching (() => ray.GetCurrentAnimatorStateInfo (0).fullPathHash == Animator.StringToHash ("Base Layer.Ray"));
		Play (s);
		Assert.True (rays.seen);
		// Soul strike ends in lightning and a flash.
		string shown = PlayUntil (s, sh => SoulStrikeDots (sh) != null);
		GameObject lightning = Scenes.Find ("Lightning");
		SpriteRenderer flash = Scenes.Find ("FlashArea").GetComponent<SpriteRenderer> ();
		// Both watches are set up as the dots appear; the loop below then waits until the soul
		// strike ends.
		Watch strike = Watching (() => lightning.activeInHierarchy);
		Watch flashed = Watching (() => flash.enabled);
		for (int i = 0; i < 20 && SoulStrikeDots (shown) != null; i++)
			shown = s.Do ("wait 1", "show");
		Assert.True (strike.seen && flashed.seen);

		// Level 2's rainbow crosses the sky once.
		GameObject rainbow = Scenes.Find ("Rainbow");
		// Skipping the level's upgrades starts level 2. Its rainbow is active one second later and
		// gone after three more.
		PlayUntil (s, sh => Menu (sh, "UpgradesMenu"));
		s.Do ("tap UpgradeSkipButton", "wait 1");
		Assert.True (rainbow.activeInHierarchy);
		s.Do ("wait 3");
		Assert.False (rainbow.activeInHierarchy);
		Assert.Empty (Host.Errors);
	}
	[Fact]
	public void StoryGameLostAfterBase6PlaysPages5To9ThenTheResult ()
	{
		using Session s = Launch ();
		// Starts a story game and skips its opening.
		s.Do ("wait 2", "tap StoryButton", "wait 1", "tap StorySkipButton", "wait 4");
		// Plays through the upgrades until the story flag for level 6 is set; the game is then on
		// base 3.
		PlayOn (s, sh => StoryManager.Ins.showStoryLevel6);
		Assert.Equal (3, Game.c_Base);
		Assert.True (Menu (s.Do ("wait 40", "show"), "ContinueMenu"));
		s.Do ("tap ContinueCloseButton");
		var pages = new System.Collections.Generic.List<string> ();
		string shown;
		// Up to sixty taps on next until the result menu. Each new StoryTextUp text is kept once,
		// in order of first showing.
		for (int i = 0; i < 60 && !Menu (shown = s.Do ("tap StoryNextButton", "wait 1", "show"), "ResultMenu"); i++)
			if (Value (shown, "StoryTextUp") is string text && !pages.Contains (text))
				pages.Add (text);
		// The collected pages must be exactly dialogs 5 to 9, in that order, as localized.
		Assert.Equal (new[] { 5, 6, 7, 8, 9 }.Select (n => LocalizationManager.Ins.GetLocalizedValue ("STORY_DIALOG_" + n)), pages);
		Assert.True (Menu (s.Show (), "ResultMenu"));
		Assert.Empty (Host.Errors);
	}
}
