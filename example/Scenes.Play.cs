// Scene "Game", the play side: heroes, enemies and bosses, the spell area (ring, vertices, cards), the
// in-game labels and the in-game menus (pause, continue, result, upgrades, game complete), as the scene
// file holds them. World positions are screen positions (1080x1920, origin bottom-left).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public static partial class Scenes
{
	// The scene's pointer events on the vertices (an event trigger each: pointer down starts a shape,
	// pointer enter continues it), sent from the mouse before the vertices' own Update.
	public class VertexTouch : MonoBehaviour
	{
		/// <summary>
		/// Filled by BuildPlay with the eight vertices in order, Vertex1 to Vertex8.
		/// </summary>
		public List<Vertex> vertices;
		/// <summary>
		/// Whether the pointer was over each vertex on the previous Update, indexed like vertices.
		/// </summary>
		bool[] over;

		void Update ()
		{
			// Sized once, from the vertex count at the first Update.
			if (over == null)
				over = new bool[vertices.Count];
			// Touches count only while there is an event system and the left button is held.
			bool held = EventSystem.current != null && Input.GetMouseButton (0);
			Vector3 m = Input.mousePosition;
			for (int i = 0; i < vertices.Count; i++) {
				RectTransform rt = (RectTransform)vertices[i].transform;
				// A vertex is hit when the pointer lies inside its RectTransform's box around its
				// position. With sizeDelta 140 that is 70 px either side, so Vertex1 at (540, 950)
				// is hit for x 470 to 610.
				bool now = held && vertices[i].gameObject.activeInHierarchy
					&& System.Math.Abs (m.x - rt.position.x) <= rt.sizeDelta.x / 2 && System.Math.Abs (m.y - rt.position.y) <= rt.sizeDelta.y / 2;
				// The frame of the press starts a shape. After that, only the frame the pointer
				// enters a vertex continues it, so staying over one vertex isn't counted again.
				if (now && Input.GetMouseButtonDown (0))
					vertices[i].onStartDraw ();
				else if (now && !over[i])
					vertices[i].onDrawContinue ();
				// Updated for every vertex each frame, so leaving one and coming back counts as a
				// new entry.
				over[i] = now;
			}
		}
	}

	/// <summary>
	/// Centre and radius of the ring that every vertex layout is laid around.
	/// </summary>
	static readonly Vector3 ringCentre = new Vector3 (540f, 620f, 0f);
	const float ringRadius = 330f;
	/// <summary>
	/// Same order as the hero objects: witch, mage, racoon, white witch.
	/// </summary>
	static readonly string[] heroIds = { Game.KEY_WITCH, Game.KEY_MAGE, Game.KEY_RACOON, Game.KEY_WHITE_WITCH };

	static Sprite PSprite ()
	{
		// A 1 by 1 texture with a centred pivot at 32 pixels per unit. Each call makes a new
		// sprite.
		return Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f), 32f);
	}

	static List<Sprite> PSprites (int n)
	{
		List<Sprite> l = new List<Sprite> ();
		for (int i = 0; i < n; i++)
			l.Add (PSprite ());
		return l;
	}

	// An animator whose states (half a second each) need no events; the first one plays on enable.
	static Animator PAnim (GameObject go, params string[] states)
	{
		Animator a = go.AddComponent<Animator> ();
		foreach (string s in states)
			a.AddState (s, 0.5f);
		// The first name is the default state, so flames and dots given heroIds start in the
		// witch's state.
		a.defaultState = states[0];
		return a;
	}

	static CustomButton PCustomBtn (string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		return Btn (name, parent, onClick).gameObject.AddComponent<CustomButton> ();
	}

	// Vertex i (0-based) of a polygon of n sides around the ring, vertex 1 on top, going clockwise.
	static Vector3 PCorner (Vector3 centre, float radius, int n, int i)
	{
		// The angle starts at 90 degrees and drops by 360/n for each vertex. For n 4 around (540,
		// 620) with radius 330: i 0 gives (540, 950), i 1 gives (870, 620), i 2 gives (540, 290)
		// and i 3 gives (210, 620).
		double a = System.Math.PI / 2 - i * 2 * System.Math.PI / n;
		return centre + new Vector3 ((float)(radius * System.Math.Cos (a)), (float)(radius * System.Math.Sin (a)), 0f);
	}

	static Animator PCharacterAnimator (GameObject go)
	{
		Animator a = go.AddComponent<Animator> ();
		// Idle loops onto itself every second. Attack and Hit return to Idle after firing their
		// sound events partway through, at 0.3 s and 0.05 s.
		a.AddState ("Idle", 1f, "Idle");
		a.AddState ("Run", 0.5f, "Run");
		a.AddState ("Attack", 0.6f, "Idle", (0.3f, "playAttkSnd"));
		a.AddState ("Hit", 0.5f, "Idle", (0.05f, "playHitSnd"));
		a.AddBranch ("Hit", "Dead", "Dead");
		a.AddBranch ("Idle", "Dead", "Dead");  // killed while still running in, it dies once it stands
		// Dead has no next state and fires revive at its very end, 0.8 s in.
		a.AddState ("Dead", 0.8f, null, (0.8f, "revive"));
		a.defaultState = "Idle";
		return a;
	}

	static Character PEnemy (string name, Transform parent, int dataId, Transform fightSpot)
	{
		// Enemies start inactive at x 1300, past the right edge of the 1080-wide screen, and carry
		// the fight spot at x 830.
		GameObject go = At (name, parent, 1300f, 1250f, false);
		go.AddComponent<SpriteRenderer> ();
		Animator a = PCharacterAnimator (go);
		Character c = go.AddComponent<Character> ();
		c.mAnimator = a;
		go.AddComponent<Enemy> ();
		c.dataId = dataId;
		c.attkPower = 1;
		c.figthPos = fightSpot;
		// Each enemy gets its own attack effect and dust child, each with a one-state animator.
		c.attackVfxAnim = PAnim (Make ("AttackVfx", go.transform), "Attack");
		c.dustStop = PAnim (Make ("DustStop", go.transform), "DustStop");
		return c;
	}

	/// <summary>
	/// Builds the play side in an order that some references need. The vertex relay comes before
	/// the vertices, and the pause button exists before the pause manager that later takes its
	/// click.
	/// </summary>
	static partial void BuildPlay ()
	{
		// ---- Touch relay first, so it runs before the vertices each frame
		VertexTouch touch = Add<VertexTouch> ("VertexTouch");
		// Starts empty; the vertex loop further down fills it.
		touch.vertices = new List<Vertex> ();

		Add<Game> ("Game");
		Add<GeneralData> ("GeneralData");
		Add<DataSC> ("DataSC");
		Add<SpellMaker> ("SpellMaker");
		Add<SpellLists> ("SpellLists");
		Add<ShapeValidator> ("ShapeValidator");
		Add<ScreenTaker> ("ScreenTaker");
		Add<SoundFX> ("SoundFX");
		Add<BestScore> ("BestScore");
		// The canvas component is handed to every vertex.
		Canvas canvas = Canvas.GetComponent<Canvas> ();

		// ---- Backgrounds, one per level, with their decorations
		BackgroundMngr backgrounds = Add<BackgroundMngr> ("BackgroundMngr");
		// Index 0 to 4 holds Background1 to Background5.
		backgrounds.backgroundList = new List<GameObject> ();
		for (int i = 1; i <= 5; i++)
			backgrounds.backgroundList.Add (At ("Background" + i, World, 540f, 960f, i == 1));
		Transform forest = backgrounds.backgroundList[0].transform;
		ForestRay rayA = At ("ForestRayA", forest, 300f, 1500f).AddComponent<ForestRay> ();
		ForestRay rayB = At ("ForestRayB", forest, 800f, 1500f).AddComponent<ForestRay> ();
		// Both rays get an Off state and a one-second Ray state that falls back to Off and fires
		// animEnd at its end.
		foreach (ForestRay r in new[] { rayA, rayB }) {
			Animator a = r.gameObject.AddComponent<Animator> ();
			a.AddState ("Off", 0f);
			a.AddState ("Ray", 1f, "Off", (1f, "animEnd"));
		}
		rayA.playOnStart = true;
		// Each ray points at the other's animator, and only rayA is set to play at start.
		rayA.otherRay = rayB.GetComponent<Animator> ();
		rayB.otherRay = rayA.GetComponent<Animator> ();
		GameObject rainbow = At ("Rainbow", backgrounds.backgroundList[1].transform, 540f, 1600f);
		rainbow.AddComponent<SpriteRenderer> ();
		rainbow.AddComponent<RainbowVFX> ();
		Animator rainbowAnim = rainbow.AddComponent<Animator> ();
		rainbowAnim.AddState ("Rainbow", 3f, null, (3f, "animationEnd"));
		rainbowAnim.defaultState = "Rainbow";
		// The desert ball sits in the third background, with start and end points beyond both
		// screen edges, at x -100 and x 1180.
		DesertBall ball = At ("DesertBall", backgrounds.backgroundList[2].transform, 0f, 1300f).AddComponent<DesertBall> ();
		ball.initPos = At ("DesertBallStart", backgrounds.backgroundList[2].transform, -100f, 1300f).transform;
		ball.endPos = At ("DesertBallEnd", backgrounds.backgroundList[2].transform, 1180f, 1300f).transform;

		// ---- Heroes
		GameObject heroes = At ("Heroes", World, 540f, 1150f);
		Transform heroFinal = At ("HeroFinalPos", World, 250f, 1250f).transform;
		// setParts and staffPart are filled on the first pass only, but every pass hands them to
		// its hero.
		List<Animator> setParts = new List<Animator> ();
		SetPart staffPart = null;
		List<Hero> heroList = new List<Hero> ();
		string[] heroNames = { "HeroWitch", "HeroMage", "HeroRacoon", "HeroWhiteWitch" };
		for (int h = 0; h < 4; h++) {
			GameObject go = At (heroNames[h], heroes.transform, 540f, 1150f, false);
			go.AddComponent<SpriteRenderer> ();
			Animator a = go.AddComponent<Animator> ();
			a.AddState ("Idle", 1f, "Idle");
			a.AddState ("Attack", 0.6f, "Idle", (0.3f, "playAttkSnd"));
			// The hero's Hit state also fires showGrave at its end, 0.6 s in.
			a.AddState ("Hit", 0.6f, "Idle", (0.05f, "playHitSnd"), (0.6f, "showGrave"));
			a.AddState ("Entrance", 0.5f, "Idle");
			a.AddState ("SS", 1f, "Idle");
			// A state named from the hero id, such as the witch id followed by _Locked, with no
			// next state.
			a.AddState (heroIds[h] + "_Locked", 1f);
			a.defaultState = "Idle";
			Hero hero = go.AddComponent<Hero> ();
			SetAdmin set = go.AddComponent<SetAdmin> ();
			StaffsMngr staffs = go.AddComponent<StaffsMngr> ();
			HeroElements elements = go.AddComponent<HeroElements> ();
			hero.mAnimator = a;
			hero.mSetAdmin = set;
			hero.mStaffMngr = staffs;
			hero.mHeroElements = elements;
			elements.lineMat = new Material ();
			elements.ringImageList = PSprites (5);
			hero.attackVfxAnim = PAnim (Make ("AttackVfx", go.transform), heroIds[h], "Attack");
			GameObject grave = Make ("Grave", go.transform, false);
			grave.AddComponent<Grave> ();
			// The grave's one-second state fires callResult at its end.
			grave.AddComponent<Animator> ().AddState ("Grave", 1f, null, (1f, "callResult"));
			hero.grave = grave;
			if (h == 0) {
				// The outfit (hat, robe, shirt, staff) the set manager moves onto the hero in use.
				Transform charSet = Make ("CharSet", go.transform).transform;
				foreach (string part in new[] { "SetHat", "SetRobe", "SetShirt", "SetStaff" }) {
					GameObject p = Make (part, charSet);
					p.AddComponent<SpriteRenderer> ().sprite = PSprite ();
					setParts.Add (PAnim (p, "Idle", "Attack", "Hit", "Entrance", "SS"));
					staffPart = p.AddComponent<SetPart> ();
				}
			}
			// Every hero's SetAdmin gets the same list of four part animators. staffPart is the
			// last SetPart made, the SetStaff one, because each pass of the part loop overwrites
			// it.
			set.setListAnim = setParts;
			staffs.staffPart = staffPart;
			// Staff keys join the hero id and the staff key with an underscore, so each hero has
			// its own three keys.
			staffs.cChar_LuckStaff = heroIds[h] + "_" + Game.KEY_STAFF_LUCK;
			staffs.cChar_ssStaff = heroIds[h] + "_" + Game.KEY_STAFF_SS;
			staffs.cChar_powerStaff = heroIds[h] + "_" + Game.KEY_STAFF_POWER;
			heroList.Add (hero);
		}

		// ---- Enemies: a pool of three for each base, a boss for each level
		Transform fightSpot = At ("EnemyFightSpot", World, 830f, 1250f).transform;
		Transform enemies = Make ("Enemies", World).transform;
		EnemyPool pool = Add<EnemyPool> ("EnemyPool");
		BossManager bosses = Add<BossManager> ("BossManager");
		bosses.bossList = new List<Character> ();
		// Each row is one level: three pool enemies, then its boss in the last column.
		string[][] names = {
			new[] { "Goblin", "Slime", "Orc", "BossTroll" },
			new[] { "Skeleton", "Bat", "Wolf", "BossMinotaur" },
			new[] { "Mummy", "Scorpion", "SandWorm", "BossPharaoh" },
			new[] { "Ghost", "Gargoyle", "DarkKnight", "BossLich" },
			new[] { "Imp", "Demon", "FireGolem", "BossDragon" } };
		List<Character>[] pools = new List<Character>[5];
		for (int k = 0; k < 5; k++) {
			pools[k] = new List<Character> ();
			for (int e = 0; e < 3; e++)
				pools[k].Add (PEnemy (names[k][e], enemies, 4 * k + e + 1, fightSpot));
			bosses.bossList.Add (PEnemy (names[k][3], enemies, 4 * k + 4, fightSpot));
		}
		pool.enPool_Base4 = pools[0];
		pool.enPool_Base5 = pools[1];
		pool.enPool_Base6 = pools[2];
		pool.enPool_Base7 = pools[3];
		pool.enPool_Base8 = pools[4];
		// The current pool starts as the first level's.
		pool.enList = pools[0];
		// orc and mino are picked by position: Orc is pools[0][2], and BossMinotaur is
		// bossList[1].
		pool.orc = pools[0][2];
		pool.mino = bosses.bossList[1];

		// ---- Spell area: ring, vertex layouts of bases 4 to 8, vertices, flames and dots
		GameObject spellArea = At ("SpellArea", World, 0f, 0f);
		At ("SpellAreaFinalPos", World, 0f, 0f);
		GameObject ring = At ("Ring", spellArea.transform, ringCentre.x, ringCentre.y);
		SpriteRenderer ringImg = ring.AddComponent<SpriteRenderer> ();
		RingMngr ringMngr = ring.AddComponent<RingMngr> ();
		ringMngr.darkArea = At ("RingDarkArea", ring.transform, ringCentre.x, ringCentre.y);
		// The white area and the success effect start inactive, while the dark area is active.
		ringMngr.whiteArea = At ("RingWhiteArea", ring.transform, ringCentre.x, ringCentre.y, false);
		ringMngr.succesEffect = PAnim (At ("RingSuccessEffect", ring.transform, ringCentre.x, ringCentre.y, false), "RingSuccessEffect");

		BaseManager baseManager = Add<BaseManager> ("BaseManager");
		baseManager.RingImg = ringImg;
		baseManager.ringImageList = PSprites (5);
		baseManager.colorAlphaFull = new Color (1f, 1f, 1f, 1f);
		baseManager.colorAlphaMedium = new Color (1f, 1f, 1f, 0.5f);
		baseManager.vertexPosList = new List<VertexPositions> ();
		baseManager.vertexButtonList = new List<GameObject> ();
		baseManager.flameList = new List<Transform> ();
		baseManager.spellDotsList = new List<Transform> ();
		Transform layouts = Make ("VertexLayouts", spellArea.transform).transform;
		// Layouts for bases 4 to 8 go in at index n-4. Each holds n points named from 1, for
		// example Base6Point1 to Base6Point6.
		for (int n = 4; n <= 8; n++) {
			VertexPositions layout = Add<VertexPositions> ("Base" + n + "Layout", layouts);
			layout.vertexPosList = new List<Transform> ();
			for (int i = 0; i < n; i++) {
				Vector3 p = PCorner (ringCentre, ringRadius, n, i);
				layout.vertexPosList.Add (At ("Base" + n + "Point" + (i + 1), layout.transform, p.x, p.y).transform);
			}
			baseManager.vertexPosList.Add (layout);
		}

		VertexConnector connector = Add<VertexConnector> ("VertexConnector");
		connector.posList = new List<RectTransform> ();
		connector.buttonsList = new List<RectTransform> ();
		connector.flamesList = new List<GameObject> ();
		connector.spellDotList = new List<GameObject> ();
		// Three vertex sizes; sizeBig is the one given to every vertex box below.
		connector.sizeBig = 140;
		connector.sizeSmall = 110;
		connector.sizeSmaller = 100;
		connector.LINE_R = Add<LineRenderer> ("DrawnLine", spellArea.transform);
		// The eight vertices sit on the base-8 corners, so Vertex1 is on top at (540, 950) and
		// Vertex3 is at (870, 620).
		for (int i = 1; i <= 8; i++) {
			Vector3 p = PCorner (ringCentre, ringRadius, 8, i - 1);
			// Vertices, flames and dots all start inactive at the same point.
			GameObject v = At ("Vertex" + i, spellArea.transform, p.x, p.y, false);
			v.AddComponent<Image> ();
			Vertex vertex = v.AddComponent<Vertex> ();
			vertex.mVertexPos = i;
			vertex.canvas = canvas;
			// The touch radius reaches this point, 70 px from the vertex's centre.
			vertex.rightBorderPos = (RectTransform)At ("Border", v.transform, p.x + 70f, p.y).transform;
			((RectTransform)v.transform).sizeDelta = new Vector2 (connector.sizeBig, connector.sizeBig);
			// The box set just above is 140 on a side, so VertexTouch's hit test reaches the same
			// 70 px as the border. The same RectTransform goes into the relay and both connector
			// lists.
			touch.vertices.Add (vertex);
			connector.posList.Add ((RectTransform)v.transform);
			connector.buttonsList.Add ((RectTransform)v.transform);
			baseManager.vertexButtonList.Add (v);

			GameObject flame = At ("Flame" + i, spellArea.transform, p.x, p.y, false);
			PAnim (flame, heroIds);
			connector.flamesList.Add (flame);
			baseManager.flameList.Add (flame.transform);

			GameObject dot = At ("SpellDot" + i, spellArea.transform, p.x, p.y, false);
			dot.AddComponent<SpriteRenderer> ();
			PAnim (dot, heroIds);
			connector.spellDotList.Add (dot);
			baseManager.spellDotsList.Add (dot.transform);
		}
		// The connector's mVertexSim is Vertex1.
		connector.mVertexSim = connector.posList[0].GetComponent<Vertex> ();
		connector.ssDotA = At ("SSDotA", spellArea.transform, 0f, 0f, false);
		connector.ssDotB = At ("SSDotB", spellArea.transform, 0f, 0f, false);
		// Both soul strike dots start inactive at the origin with one RedSSDot state.
		PAnim (connector.ssDotA, "RedSSDot");
		PAnim (connector.ssDotB, "RedSSDot");
		Add<NonDrawingGraphic> ("DrawArea", Canvas);

		// ---- Cards: one per base, the shape drawn across the card's own corners
		GameObject cardsContainer = At ("Cards", World, 540f, 1600f);
		CardsManager cards = Add<CardsManager> ("CardsManager");
		cards.cardsContainer = cardsContainer;
		cards.cardList = new List<GameObject> ();
		cards.cardGlow = At ("CardGlow", cardsContainer.transform, 540f, 1600f, false);
		cards.cardShine = At ("CardShine", cardsContainer.transform, 540f, 1600f, false);
		Card[] cardOf = new Card[5];
		for (int n = 4; n <= 8; n++) {
			// Only CardBase4 starts active, and cardOf holds each card at index n-4.
			GameObject go = At ("CardBase" + n, cardsContainer.transform, 540f, 1600f, n == 4);
			go.AddComponent<SpriteRenderer> ();
			Animator a = go.AddComponent<Animator> ();
			a.AddState ("Flip", 0.5f, null, (0.5f, "flipEnd"));
			a.defaultState = "Flip";
			Card card = go.AddComponent<Card> ();
			card.mAnim = a;
			card.cardSprite = PSprite ();
			card.ssCardSprite = PSprite ();
			card.lineRColor = Color.white;
			card.lineR = Add<LineRenderer> ("CardLine", go.transform);
			card.vertexPosList = new List<Transform> ();
			for (int i = 0; i < n; i++) {
				// Corners are laid around the card centre (540, 1600) with radius 80, so
				// CardBase4's first point is (540, 1680).
				Vector3 p = PCorner (new Vector3 (540f, 1600f, 0f), 80f, n, i);
				card.vertexPosList.Add (At ("CardPoint" + (i + 1), go.transform, p.x, p.y).transform);
			}
			cards.cardList.Add (go);
			cardOf[n - 4] = card;
		}
		cards.cardBase4 = cardOf[0];
		cards.cardBase5 = cardOf[1];
		cards.cardBase6 = cardOf[2];
		cards.cardBase7 = cardOf[3];
		cards.cardBase8 = cardOf[4];
		// The current and old card both start as the base-4 card, which CardShape reads for show.
		cards.cCard = cards.cCard_old = cardOf[0];
		Add<TextureDraw> ("LineTexture").Card = cardOf[0].gameObject;

		// ---- World effects: lightning and flash, loot, damage label, heart drop, set particles
		GameObject lightning = At ("Lightning", World, 830f, 1350f, false);
		lightning.AddComponent<Lightning> ();
		Animator lightningAnim = lightning.AddComponent<Animator> ();
		lightningAnim.AddState ("Off", 0f);
		// The strike lasts 0.5 s, fires endStrike, then falls back to Off. LevelManager keeps this
		// animator.
		lightningAnim.AddState ("LightningStrike", 0.5f, "Off", (0.5f, "endStrike"));
		GameObject flash = At ("FlashArea", World, 540f, 960f);
		// The flash renderer starts disabled, while its object stays active.
		flash.AddComponent<SpriteRenderer> ().enabled = false;
		flash.AddComponent<FlashArea> ();

		LootManager loot = Add<LootManager> ("LootManager");
		loot.coin = At ("Coin", World, 830f, 1250f, false);
		loot.coinSprt = loot.coin.AddComponent<SpriteRenderer> ();
		loot.initPos = At ("LootInitPos", World, 830f, 1300f).transform;
		loot.dropJumpPosLeft = At ("LootDropLeft", World, 700f, 1200f).transform;
		loot.dropJumpPosRight = At ("LootDropRight", World, 960f, 1200f).transform;
		loot.coinList = new List<GameObject> ();
		// Five loose coins beside the single coin, all inactive at the enemy's spot.
		for (int i = 1; i <= 5; i++) {
			GameObject c = At ("Coin" + i, World, 830f, 1250f, false);
			c.AddComponent<SpriteRenderer> ();
			loot.coinList.Add (c);
		}

		// ---- In-game HUD (the main menu shows it as the game starts)
		GameObject hud = Make ("IngameHUD", Canvas, false);
		// The pause button is made here without a listener. The pause manager is created further
		// down, where pauseGame is attached.
		Button pauseButton = Btn ("PauseButton", hud.transform, null);
		Slider timeSlider = Add<Slider> ("TimeSlider", hud.transform);
		timeSlider.minValue = 0;
		timeSlider.maxValue = 100;
		// The time slider starts full, which show prints as TimeSlider: 100 / 100.
		timeSlider.value = 100;
		TextMeshProUGUI score = Label ("Score", hud.transform, "0");
		SSManager ss = Add<SSManager> ("SSManager");
		ss.ssBar = Add<Slider> ("SoulStrikeBar", hud.transform);
		ss.ssBar.minValue = 0;
		// The soul strike bar starts at 0; its maximum isn't set here.
		ss.ssBar.value = 0;

		LevelManager level = Add<LevelManager> ("LevelManager");
		level.witch = heroList[0].gameObject;
		// The first enemy is the Goblin from the first level's pool.
		level.currentEnemy = pools[0][0];
		level.cam = Find ("Main Camera");
		level.timeSlider = timeSlider;
		level.counterText = score;
		// Two hearts that start inactive; show counts only the active ones.
		level.heartList = new List<GameObject> { At ("Heart1", hud.transform, 60f, 1700f, false), At ("Heart2", hud.transform, 140f, 1700f, false) };
		level.heartDrop = At ("HeartDrop", World, 250f, 1300f, false).AddComponent<SpriteRenderer> ();
		level.heartInitPos = At ("HeartInitPos", World, 250f, 1350f).transform;
		level.damageLabel = At ("DamageLabel", World, 830f, 1350f, false).AddComponent<TextMeshPro> ();
		level.lightningEffect = lightningAnim;
		level.ssDarkArea = At ("SSDarkArea", World, 540f, 960f, false);
		level.silverParticles = At ("SilverParticles", World, 250f, 1250f, false);
		level.goldParticles = At ("GoldParticles", World, 250f, 1250f, false);
		level.loading = Make ("Loading", Canvas, false);
		Label ("LoadingText", level.loading.transform, "Loading...");
		Menu (level.loading);

		// ---- Labels over the play: flash, soul strike, best score, new base, danger
		UxManager ux = Add<UxManager> ("UxManager");
		ux.whiteFlashObj = Make ("WhiteFlash", Canvas, false);
		ux.whiteFlash = ux.whiteFlashObj.AddComponent<Image> ();
		// Sliding labels use one path: they enter at x 1400, right of the screen, stop at 540 and
		// leave to -400.
		ux.ssInitPos = At ("SSLabelInitPos", Canvas, 1400f, 1100f).transform;
		ux.ssEndPos = At ("SSLabelEndPos", Canvas, 540f, 1100f).transform;
		ux.ssEndPosLeft = At ("SSLabelExitPos", Canvas, -400f, 1100f).transform;
		ux.ssLabel = At ("SoulStrikeLabel", Canvas, 1400f, 1100f, false).transform;
		Label ("SoulStrikeLabelText", ux.ssLabel, "Soul Strike!");
		ux.bestScoreLabel = At ("BestScoreLabel", Canvas, 540f, 1500f, false).AddComponent<Image> ();
		Label ("BestScoreLabelText", ux.bestScoreLabel.transform, "New best score!");
		ux.bestScoreInitPos = At ("BestScoreInitPos", Canvas, 540f, 1500f).transform;
		ux.bestScoreEndPos = At ("BestScoreEndPos", Canvas, 540f, 1650f).transform;
		// The new-base spell area starts below the screen at y -400 and ends at the ring centre.
		ux.newBaseSpellArea = At ("NewBaseSpellArea", World, ringCentre.x, -400f, false).transform;
		ux.newBaseSpellArea.gameObject.AddComponent<SpriteRenderer> ();
		ux.newBaseSpellAreaInitPos = At ("NewBaseSpellAreaInitPos", World, ringCentre.x, -400f).transform;
		ux.newBaseSpellAreaEndPos = At ("NewBaseSpellAreaEndPos", World, ringCentre.x, ringCentre.y).transform;
		ux.newBaseLabel = At ("NewBaseLabel", Canvas, 1400f, 1100f, false).transform;
		// Its states are Base5 to Base8, with Base5 as the default.
		PAnim (ux.newBaseLabel.gameObject, "Base5", "Base6", "Base7", "Base8");
		Label ("NewBaseLabelText", ux.newBaseLabel, "New base!");
		ux.newBaseInitPos = At ("NewBaseInitPos", Canvas, 1400f, 1100f).transform;
		ux.newBaseEndPos = At ("NewBaseEndPos", Canvas, 540f, 1100f).transform;
		ux.newBaseExitPos = At ("NewBaseExitPos", Canvas, -400f, 1100f).transform;
		ux.dangerLabel = At ("DangerLabel", Canvas, 540f, 1100f, false).AddComponent<Image> ();
		Label ("DangerLabelText", ux.dangerLabel.transform, "Danger!");

		// ---- Gesture and soul strike tutorial (hand tracing 1-4-2 on the base 4 layout)
		TutorialManager tuto = Add<TutorialManager> ("TutorialManager");
		tuto.tutoriaObj = Make ("GestureTutorial", World, false);
		Menu (tuto.tutoriaObj);
		tuto.fadePanel = At ("TutorialFadePanel", World, 540f, 960f, false).AddComponent<SpriteRenderer> ();
		tuto.hand = Add<SpriteRenderer> ("TutorialHand", tuto.tutoriaObj.transform);
		tuto.lineA = Add<SpriteRenderer> ("TutorialLineA", tuto.tutoriaObj.transform);
		tuto.lineB = Add<SpriteRenderer> ("TutorialLineB", tuto.tutoriaObj.transform);
		tuto.circle1 = Add<SpriteRenderer> ("TutorialCircle1", tuto.tutoriaObj.transform);
		tuto.circle2 = Add<SpriteRenderer> ("TutorialCircle2", tuto.tutoriaObj.transform);
		// The tutorial points are base-4 layout indices 0, 1 and 3, which are the points at (540,
		// 950), (870, 620) and (210, 620).
		tuto.vertexPos_1 = baseManager.vertexPosList[0].vertexPosList[0];
		tuto.vertexPos_2 = baseManager.vertexPosList[0].vertexPosList[1];
		tuto.vertexPos_4 = baseManager.vertexPosList[0].vertexPosList[3];
		tuto.elementsToHide = new List<GameObject> ();
		Label ("TutorialText", tuto.tutoriaObj.transform, "Follow the hand (shape 1 - 4 - 2; soul strike 4 - 2)");

		// ---- Defence: the shield button to tap during a boss attack
		Defence_M defence = Add<Defence_M> ("Defence_M");
		defence.tapButtonPos = At ("DefenceButtonPos", Canvas, 540f, 300f).transform;
		defence.tapButton = Btn ("DefenceButton", Canvas, defence.onTapButtonClick).gameObject;
		// The shield button starts inactive; its click goes to defence.onTapButtonClick.
		defence.tapButton.SetActive (false);
		defence.tapHand = At ("DefenceHand", Canvas, 600f, 250f, false).AddComponent<Image> ();
		defence.fillSprite = At ("DefenceFill", Canvas, 540f, 450f, false);
		defence.tapFillInitPos = At ("DefenceFillInitPos", Canvas, 540f, 450f).transform;
		defence.tapFillFinalPos = At ("DefenceFillFinalPos", Canvas, 540f, 750f).transform;
		defence.numLabelList = new List<TextMeshPro> ();
		// Nine number labels, all placed at the origin.
		for (int i = 1; i <= 9; i++)
			defence.numLabelList.Add (At ("DefenceNum" + i, World, 0f, 0f).AddComponent<TextMeshPro> ());
		defence.defenceDot = At ("DefenceDot", World, 0f, 0f, false);
		defence.defenceDotGlow = At ("DefenceDotGlow", World, 0f, 0f, false);
		PAnim (defence.defenceDotGlow, "Dot");
		defence.defLabelInit = At ("DefenceLabelInitPos", Canvas, 1400f, 1100f).transform;
		defence.defLabelEndFirst = At ("DefenceLabelMidPos", Canvas, 540f, 1100f).transform;
		defence.defLabelEnd = At ("DefenceLabelExitPos", Canvas, -400f, 1100f).transform;
		defence.defenceLabel = At ("DefenceLabel", Canvas, 1400f, 1100f, false).AddComponent<Image> ();
		Label ("DefenceLabelText", defence.defenceLabel.transform, "Defend!");
		// The shield starts active, in its Idle state.
		defence.shieldAnim = PAnim (At ("Shield", World, 250f, 1250f), "Idle", "ShieldSpell");

		// ---- Pause and game over
		PauseManager pause = Add<PauseManager> ("PauseManager");
		pause.pauseCanvas = Make ("PauseMenu", Canvas, false);
		Menu (pause.pauseCanvas);
		pause.pauseCanvas.AddComponent<BackKey> ().menus = BackKey.menusEnum.Pause;
		Btn ("PauseContinueButton", pause.pauseCanvas.transform, pause.continueGame);
		Btn ("PauseMainMenuButton", pause.pauseCanvas.transform, pause.gotoMainMenuFromPause);
		Btn ("PauseRetryButton", pause.pauseCanvas.transform, pause.retryGame);
		Btn ("PauseResetButton", pause.pauseCanvas.transform, pause.resetGame);
		pause.timeLabel = Add<Text> ("PauseTimeLabel", pause.pauseCanvas.transform);
		pause.gameOverCanvas = Make ("GameOverMenu", Canvas, false);
		Menu (pause.gameOverCanvas);
		// Attached now that the pause manager exists.
		pauseButton.onClick.AddListener (pause.pauseGame);

		// ---- Continue (revive with coins or a video)
		Continue cont = Add<Continue> ("Continue");
		cont.continueMenu = Make ("ContinueMenu", Canvas, false);
		Menu (cont.continueMenu);
		// Continue is the only play-side menu besides pause with a BackKey.
		cont.continueMenu.AddComponent<BackKey> ().menus = BackKey.menusEnum.Continue;
		cont.coinsText = Label ("ContinueCost", cont.continueMenu.transform);
		cont.payWithCoinsBttn = PCustomBtn ("ContinueCoinsButton", cont.continueMenu.transform, cont.onPayWithGoldClick);
		cont.payWithVideoBttn = PCustomBtn ("ContinueVideoButton", cont.continueMenu.transform, cont.onPayWithVideo);
		Btn ("ContinueCloseButton", cont.continueMenu.transform, cont.close);
		// The used-video marker starts inactive inside the continue menu.
		cont.usedVideoReviveImg = Make ("VideoReviveUsed", cont.continueMenu.transform, false);

		// ---- Result screen (score, best, chest, share)
		ResultScreen result = playResult = Add<ResultScreen> ("ResultScreen");
		// The result screen is also kept in playResult for WirePlay.
		result.resultMenu = Make ("ResultMenu", Canvas, false);
		Menu (result.resultMenu);
		Transform rm = result.resultMenu.transform;
		result.menuCanvasGroup = result.resultMenu.AddComponent<CanvasGroup> ();
		result.blackPanel = Make ("ResultBlackPanel", rm, false);
		result.fadePanel = Add<Image> ("ResultFadePanel", rm);
		// The result panel starts below the screen at y -600, and its end position is the screen
		// centre, y 960.
		result.mTrans = At ("ResultPanel", rm, 540f, -600f).transform;
		result.endPos = At ("ResultPanelEndPos", rm, 540f, 960f).transform;
		result.scoreNum = Label ("ResultScore", result.mTrans);
		result.bestNum = Label ("ResultBest", result.mTrans);
		Btn ("ResultRetryButton", result.mTrans, result.rerty);
		result.backButton = Btn ("ResultMenuButton", result.mTrans, result.goToMainMenu).gameObject;
		result.facebookBttn = PCustomBtn ("ShareFacebookButton", result.mTrans, result.shareToFacebook);
		result.twitterBttn = PCustomBtn ("ShareTwitterButton", result.mTrans, result.shareToTwitter);
		result.shareBttn = PCustomBtn ("ShareButton", result.mTrans, result.openShareDialog);
		result.shareBttnImg = result.shareBttn.GetComponent<Image> ();
		// Reads GooglePlay.Ins at click time. This same button is what WireMenus finds as
		// LeaderboardButton.
		result.leaderBttn = PCustomBtn ("LeaderboardButton", result.mTrans, () => GooglePlay.Ins.showLeaders ());
		result.waterMark = Make ("WaterMark", rm, false);
		result.shareArea = (RectTransform)Make ("ShareArea", rm).transform;
		// The chest starts inactive with no listener; its click is attached once ChestButton
		// exists. It is the ResultChest that WireMenus looks up.
		GameObject chest = Btn ("ResultChest", result.mTrans, null).gameObject;
		chest.SetActive (false);
		ChestButton chestButton = chest.AddComponent<ChestButton> ();
		chest.GetComponent<Button> ().onClick.AddListener (chestButton.onChestClick);
		chestButton.chestShine = Make ("ChestShine", chest.transform, false);
		Animator chestAnim = chest.AddComponent<Animator> ();
		// Entrance and Open each fire an event at their 0.8 s end. Exit has none, and none of the
		// three has a next state.
		chestAnim.AddState ("ChestEntrance", 0.8f, null, (0.8f, "showShine"));
		chestAnim.AddState ("Open", 0.8f, null, (0.8f, "openComplete"));
		chestAnim.AddState ("Exit", 0.5f);
		chestAnim.defaultState = "ChestEntrance";
		result.chestObj = chest;

		// ---- Upgrades between levels
		UpgradesMngr upgrades = Add<UpgradesMngr> ("UpgradesMngr");
		upgrades.upgradesMenu = Make ("UpgradesMenu", Canvas, false);
		Menu (upgrades.upgradesMenu);
		Transform um = upgrades.upgradesMenu.transform;
		upgrades.upgradesMenuCanvasGroup = Add<CanvasGroup> ("UpgradesFlash", um);
		upgrades.mTitleLabel = Label ("UpgradesTitle", um);
		upgrades.mDescLabel = Label ("UpgradeDesc", um);
		upgrades.cursor = Make ("UpgradeCursor", um);
		string[] upNames = { "UpgradeCoinsButton", "UpgradeTimeButton", "UpgradeSoulStrikeButton" };
		string[] upKeys = { "UPGRADE_COINS_DESC", "UPGRADE_TIME_DESC", "UPGRADE_SS_DESC" };
		int[] upCosts = { 50, 80, 80 };
		// Names, description keys and costs are parallel arrays. Button i gets id i+1, cost 50, 80
		// or 80, and local x -300 + 300i: -300, 0 and 300.
		for (int i = 0; i < 3; i++) {
			Button b = Btn (upNames[i], um, null);
			b.transform.localPosition = new Vector3 (-300f + 300f * i, 0f, 0f);
			Upgrade u = b.gameObject.AddComponent<Upgrade> ();
			u.mId = i + 1;
			u.mDesc = upKeys[i];
			u.mCost = upCosts[i];
			// u is declared inside the loop body, so each lambda captures its own upgrade rather
			// than the last one.
			b.onClick.AddListener (() => upgrades.selectUpgrade (u));
			b.onClick.AddListener (upgrades.onClickSound);
			// The coins upgrade is selected before any click.
			if (i == 0)
				upgrades.mUpgradeSelected = u;
		}
		upgrades.payWithCoinsBttn = PCustomBtn ("UpgradeBuyButton", um, upgrades.onPayWithGoldClick);
		upgrades.payWithCoinsTxt = Label ("UpgradeCost", upgrades.payWithCoinsBttn.transform);
		upgrades.payWithVideoBttn = PCustomBtn ("UpgradeVideoButton", um, upgrades.onPayWithVideoClick);
		Btn ("UpgradeSkipButton", um, upgrades.hideUpgradesMenu);

		// ---- Game complete
		GameComplete_M complete = playComplete = Add<GameComplete_M> ("GameComplete_M");
		// The game-complete manager is also kept in playComplete for WirePlay.
		complete.gameCompleteObj = Make ("GameComplete", Canvas, false);
		Menu (complete.gameCompleteObj);
		Transform gc = complete.gameCompleteObj.transform;
		complete.gameCompleteMenu = Add<CanvasGroup> ("GameCompleteMenu", gc);
		complete.heroImage = Add<Image> ("GameCompleteHero", gc);
		complete.heroSprites = PSprites (4);
		complete.topText = Label ("GameCompleteTitle", gc);
		complete.bottomText = Label ("GameCompleteText", gc);
		complete.blackPanel = Add<Image> ("GameCompleteBlackPanel", gc);
		// The bronze, silver and gold stars are named sprites, so show prints which one an image
		// holds.
		complete.bronceStar = MSprite ("BronzeStar");
		complete.silverStar = MSprite ("SilverStar");
		complete.goldStar = MSprite ("GoldStar");
		Btn ("GameCompleteSkipButton", gc, complete.onSkipClick);

		// ---- Data screen (cheats menu switches it on)
		DataScreen data = Add<DataScreen> ("DataScreen");
		// The data screen starts inactive.
		data.dataScreenMenu = Make ("DataScreenMenu", Canvas, false);
		Menu (data.dataScreenMenu);
		Transform dm = data.dataScreenMenu.transform;
		data.SpellDataLabel = Label ("DataSpellLines", dm);
		data.SpellTimeLabel = Label ("DataSpellTime", dm);
		data.SpellTimeLabelFinal = Label ("DataSpellTimeFinal", dm);
		data.SpellTimeLabelCounter = Label ("DataSpellTimeCounter", dm);
		data.SpellTimeLabelUpgrade = Label ("DataSpellTimeUpgrade", dm);
		data.SpellTimeLabelGameComplete = Label ("DataSpellTimeGameComplete", dm);
	}

	static GameComplete_M playComplete;
	static ResultScreen playResult;

	/// <summary>
	/// Fills in two references to menu-side objects by name: the main menu star and the chest
	/// popup. Each is set only when found, so a missing one leaves the field unchanged.
	/// </summary>
	static partial void WirePlay ()
	{
		GameObject star = Find ("MainMenuStar");
		if (star != null)
			playComplete.starImage = star.GetComponent<Image> ();
		GameObject chestMenu = Find ("ChestMenu");
		if (chestMenu != null)
			playResult.chestMenu = chestMenu;
	}
}
