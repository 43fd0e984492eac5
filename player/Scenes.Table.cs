/*
 * Builds the Game scene's table part in dependency order: the singleton managers first, then the
 * prefabs and effects, the camera and table objects, the game and GUI managers, the HUD and
 * pop-ups, and finally the references that tie the scripts together. Prefabs are made once and
 * handed to every script that spawns them, so the GUI manager, probability manager and collector
 * share the same coin objects. TableItem, PrizeItemName, Effect and CollectionPopUp are the
 * building helpers. Every coin, prize and event item shares the one static coinFriction material,
 * which the table surface's material swapper also receives.
 */
using UnityEngine;

/// <summary>
/// The Game scene's last part: the managers, the HUD, the table (coin slot, collector, side catchers,
/// walls, dozer, storm), the main camera, and the coins, prizes and effects that the scripts instantiate.
/// The table runs along z from the collector at the front (z -10) to the coin slot and dozer at the back.
/// </summary>
public static partial class Scenes
{
	static void BuildTable()
	{
		// Managers whose Instance the others' Awake, OnEnable and Start reach: built first
		CSEventManager events = Add<CSEventManager>(Obj("EventManager"));
		// Both windows run from 1 December to 31 December. In CSEventManager's month * 100 + day
		// form that is 1201 to 1231, so start is not after end and the window does not wrap over
		// the new year.
		events.awardStartMonth = events.saleStartMonth = 12;
		events.awardStartDay = events.saleStartDay = 1;
		events.awardEndMonth = events.saleEndMonth = 12;
		events.awardEndDay = events.saleEndDay = 31;
		CSSoundManager sound = Add<CSSoundManager>(Obj("SoundManager"));
		// Slot i gets the clip named after the SoundEffects member with value i, so an index
		// matches its enum value. An index with no member gets "sfx_unused" + i, so no slot is
		// left without a clip.
		sound.effects = new AudioClip[52];
		for (int i = 0; i < sound.effects.Length; i++)
			sound.effects[i] = Clip(System.Enum.IsDefined(typeof(SoundEffects), i) ? ((SoundEffects)i).ToString() : "sfx_unused" + i);
		// The three music slots are named by casting 0, 1 and 2 to MusicType. A value with no
		// member would give its digits as the name.
		sound.music = new AudioClip[3];
		for (int i = 0; i < sound.music.Length; i++)
			sound.music[i] = Clip(((MusicType)i).ToString());
		Add<CSNavigation>(Obj("Navigation")).quitUI = Get("QuitUI");
		// Twenty coins per completed coins video, the same as the field's own default.
		Add<CSAdsManager>(Obj("AdsManager")).coinsReward = 20;
		Add<CSUpgradesManager>(Obj("UpgradesManager"));
		Add<CSPrizesManager>(Obj("PrizesManager"));
		Add<CSQuestsManager>(Obj("QuestsManager"));

		// Prefabs: coins, special coins (tag = ObjTags), prizes (layer 8 + PrizeType), event items
		GameObject goldCoin = Prefab(TableItem("gold_coin", ObjTags.Coin, null, Vector3.zero));
		GameObject bigGoldCoin = Prefab(TableItem("big_gold_coin", ObjTags.BigGoldCoin, null, Vector3.zero));
		GameObject bonusCoin = Prefab(TableItem("bonus_coin", ObjTags.BonusCoin, null, Vector3.zero));
		GameObject xpCoin = Prefab(TableItem("bonus_xp_coin", ObjTags.BonusXP15, null, Vector3.zero));
		GameObject giftCoin = Prefab(TableItem("gift_coin", ObjTags.CoinGift, null, Vector3.zero));
		GameObject showerCoin = Prefab(TableItem("shower_coin", ObjTags.CoinShower, null, Vector3.zero));
		GameObject rainbowCoin = Prefab(TableItem("rainbow_coin", ObjTags.RainbowCoin, null, Vector3.zero));
		GameObject bucksCoin = Prefab(TableItem("bucks_coin", ObjTags.BucksCoin, null, Vector3.zero));
		GameObject diamondCoin = Prefab(TableItem("diamond_coin", ObjTags.DiamondCoin, null, Vector3.zero));
		// Unlike the other coins, this one is made a prefab only after its CSGiantCoin and hidden
		// particle child are attached. After that, the giantCoin object itself is what the
		// probability and GUI managers receive.
		GameObject giantCoin = TableItem("giant_coin", ObjTags.GiantCoin, null, Vector3.zero);
		CSGiantCoin giant = Add<CSGiantCoin>(giantCoin);
		giant.particlesSFX = Obj("GiantCoinParticles", giantCoin);
		giant.particlesSFX.SetActive(false);
		Prefab(giantCoin);
		// There are 10 prize types with 4 colours each, 40 prefabs in all. Type t sits on layer 8
		// + t, so type 0 is on layer 8 and type 9 on layer 17. The outer index is what the
		// PrizesPool assignments below follow.
		GameObject[][] prizes = new GameObject[10][];
		for (int t = 0; t < 10; t++)
		{
			prizes[t] = new GameObject[4];
			for (int c = 0; c < 4; c++)
				prizes[t][c] = Prefab(TableItem(PrizeItemName(t, c), ObjTags.TableGift, null, Vector3.zero, 8 + t));
		}
		// Candy and hat share the SantaGift tag, so only their names tell them apart.
		GameObject candy = Prefab(TableItem("candy", ObjTags.SantaGift, null, Vector3.zero));
		GameObject hat = Prefab(TableItem("hat", ObjTags.SantaGift, null, Vector3.zero));

		// The default table of a first launch: gold coins, 2 special coins and 2 gifts (the counts CSGUIManager adds)
		GameObject defaultTable = Obj("DefaultTableCoins");
		// Eight gold coins named gold_coin_1 to gold_coin_8. x = -7 + 2i steps from -7 to 7, and z
		// = 2 + 4 * (i % 3) cycles through 2, 6 and 10. For example, i = 4 gives x 1 and z 6.
		for (int i = 0; i < 8; i++)
			TableItem("gold_coin_" + (i + 1), ObjTags.Coin, defaultTable, new Vector3(-7 + 2 * i, 1, 2 + 4 * (i % 3)));
		TableItem("bonus_coin", ObjTags.BonusCoin, defaultTable, new Vector3(-4, 1, 14));
		TableItem("rainbow_coin", ObjTags.RainbowCoin, defaultTable, new Vector3(4, 1, 14));
		// Each layer follows the prefabs' 8 + type rule: type 0 goes on layer 8 and type 1 on
		// layer 9.
		TableItem(PrizeItemName(0, 0), ObjTags.TableGift, defaultTable, new Vector3(-5, 1, 19), 8);
		TableItem(PrizeItemName(1, 1), ObjTags.TableGift, defaultTable, new Vector3(5, 1, 19), 9);
		Prefab(defaultTable);

		// Effects and banners the scripts instantiate
		GameObject prizeEffect = Effect("PrizeDropEffect");
		GameObject[] specialCoinEffects = { Effect("SpecialCoinEffect1"), Effect("SpecialCoinEffect2"), Effect("SpecialCoinEffect3") };
		GameObject snow = Effect("Snow");
		// Over 5 s the storm sweeps along z from 9.13 to -20 at a fixed height, passing the
		// collector at z -10. Its prefab becomes the desert storm's stormPrefab.
		GameObject stormGo = Obj("Storm");
		TweenPosition stormTween = Tween<TweenPosition>(stormGo, 5f);
		stormTween.from = new Vector3(0, -2.09f, 9.13f);
		stormTween.to = new Vector3(0, -2.09f, -20f);
		GameObject storm = Prefab(stormGo);
		// Because enableTap is set, closing the banner calls CSGameManager.EnableDelayedTap. The
		// banner prefab goes to the collector.
		UILabel santaLabel = Label("SantaBanner", null, "Santa's gift collected!");
		Add<CSBackBtnClose>(santaLabel.gameObject).enableTap = true;
		GameObject santaBanner = Prefab(santaLabel.gameObject);

		// Main camera: straight down over the table
		GameObject cameraGo = Obj("MainCamera", null, "MainCamera");
		// Placed 30 above the table and turned 90 degrees about x, so it looks down the y axis.
		cameraGo.transform.localPosition = new Vector3(0, 30, 0);
		cameraGo.transform.localRotation = Quaternion.Euler(90, 0, 0);
		Add<Camera>(cameraGo).orthographicSize = 48;
		Add<CSFixedAspectRatio>(cameraGo);

		// Table: surface, coin slot (above everything a tap's ray could meet first), walls, dozer, storm
		GameObject table = Obj("Table");
		// A 28 by 1 by 56 box centred at z 17 spans x from -14 to 14 and z from -11 to 45. That
		// covers the collector at z -10 and the coin slot at z 32.
		GameObject surface = Obj("TableSurface", table, new Vector3(0, 0, 17));
		Box(surface, new Vector3(28, 1, 56));
		// The surface gets its own friction material, while coins use the shared coinFriction.
		CSChangeMaterialOnCoin swap = Add<CSChangeMaterialOnCoin>(surface);
		swap.materials = new PhysicMaterial { name = "TableSurfaceFriction" };
		swap.coin_materials = coinFriction;
		// Tagged Instantiate_Position, at height 12 over z 32, near the back of the surface.
		// TapHere sits half a unit above it.
		GameObject slot = Obj("CoinSlot", table, new Vector3(0, 12, 32));
		slot.tag = "Instantiate_Position";
		Box(slot, new Vector3(12, 1, 4));
		GameObject tapHere = Obj("TapHere", table, new Vector3(0, 12.5f, 32));
		Add<Renderer>(tapHere);

		// The walls sit at z -8, two units behind the collector. The same Animation, with its four
		// clips, is given to both the GUI manager and the collector as animation_of_walls.
		GameObject walls = Obj("Walls", table, new Vector3(0, 1, -8));
		walls.tag = "FortWalls";
		Box(walls, new Vector3(28, 2, 1));
		Animation wallsAnim = Add<Animation>(walls);
		wallsAnim.AddClip("WallsAnimationSmall", 5f);
		wallsAnim.AddClip("WallsAnimationLarge", 8f);
		wallsAnim.AddClip("WallsAnimationMegaSmall", 8f);
		wallsAnim.AddClip("WallsAnimationMegaLarge", 12f);

		// The start position equals dozerIdle.from, so the idle tween begins without a jump. Each
		// 2 s leg moves 12.2 units forward in z (43.22 to 31.02) and drops 0.85 in y (10.58 to
		// 9.73), then PingPong brings it back.
		GameObject dozerGo = Obj("Dozer", table, new Vector3(0, 10.58f, 43.22f));
		CSDozerController dozer = Add<CSDozerController>(dozerGo);
		dozer.normalTex = new Texture { name = "DozerNormal" };
		dozer.glowTex = new Texture { name = "DozerGlow" };
		// normalTex is the renderer's starting texture. glowTex is kept on the controller.
		Add<Renderer>(dozerGo).material.mainTexture = dozer.normalTex;
		Animation dozerAnim = Add<Animation>(dozerGo);
		// All four dozer clips share DozerAnimFinish as their third argument.
		dozerAnim.AddClip("DozerLarge", 3f, "DozerAnimFinish");
		dozerAnim.AddClip("DozerSmall", 2f, "DozerAnimFinish");
		dozerAnim.AddClip("MagicDozerLarge", 3.5f, "DozerAnimFinish");
		dozerAnim.AddClip("MagicDozerSmall", 2.5f, "DozerAnimFinish");
		TweenPosition dozerIdle = Tween<TweenPosition>(dozerGo, 2f);
		dozerIdle.from = new Vector3(0, 10.58f, 43.22f);
		dozerIdle.to = new Vector3(0, 9.73f, 31.02f);
		dozerIdle.style = UITweener.Style.PingPong;
		dozerIdle.enabled = true;

		CSDesertStorm desertStorm = Add<CSDesertStorm>(Obj("DesertStorm", table, new Vector3(0, 5, 10)));
		desertStorm.stormPrefab = storm;

		// Front collector and side catchers
		CSCoin_Donater collector = Add<CSCoin_Donater>(Obj("Collector", table, new Vector3(0, 0, -10)));
		Box(collector.gameObject, new Vector3(30, 6, 2), true);
		// Each catcher is a 2 by 6 by 56 box at x ±15 and z 17. Its x range of 14 to 16 lies just
		// outside the surface's ±14 edge and runs its full length.
		CSCoin_Destroyer left = Add<CSCoin_Destroyer>(Obj("LeftCatcher", table, new Vector3(-15, 0, 17)));
		CSCoin_Destroyer right = Add<CSCoin_Destroyer>(Obj("RightCatcher", table, new Vector3(15, 0, 17)));

		// Game managers
		CSGameManager game = Add<CSGameManager>(Obj("GameManager"));
		CSGUIManager gui = Add<CSGUIManager>(Obj("GUIManager"));
		Add<CSGameSaver>(Obj("GameSaver")).gui_manager_ref = gui;

		// Prize_One to Prize_Ten take prize types 0 to 9 in order, each holding its 4 colours.
		CSPrizesPool pool = Add<CSPrizesPool>(Obj("PrizesPool"));
		pool.Prize_One = prizes[0];
		pool.Prize_Two = prizes[1];
		pool.Prize_Three = prizes[2];
		pool.Prize_Four = prizes[3];
		pool.Prize_Five = prizes[4];
		pool.Prize_Six = prizes[5];
		pool.Prize_Seven = prizes[6];
		pool.Prize_Eight = prizes[7];
		pool.Prize_Nine = prizes[8];
		pool.Prize_Ten = prizes[9];
		// The CSUpgradesUI that One returns is also given to the HUD and the availability checker.
		pool.upgradeUIController = One<CSUpgradesUI>();

		CSSpecialCoinsProbManager prob = Add<CSSpecialCoinsProbManager>(Obj("SpecialCoinsProbManager"));
		prob.bonusCoinPrefab = bonusCoin;
		prob.xpCoinPrefab = xpCoin;
		prob.giftCoinPrefab = giftCoin;
		prob.showerCoinPrefab = showerCoin;
		// This field takes the giantCoin object built above.
		prob.gaintCoinPrefab = giantCoin;
		prob.rainbowCoinPrefab = rainbowCoin;
		prob.bucksCoinPrefab = bucksCoin;
		prob.diamondCoinPrefab = diamondCoin;
		prob.event_candy_prefab = candy;
		prob.event_hat_prefab = hat;

		CSKarmaParticlesManager karma = Add<CSKarmaParticlesManager>(Obj("KarmaParticlesManager"));
		karma.thunderEffect = Effect("ThunderEffect");
		karma.preThunderEffect = Effect("PreThunderEffect");
		karma.superThunderEffect = Effect("SuperThunderEffect");
		karma.postThunderEffect = Effect("PostThunderEffect");
		karma.preThunderSound = Clip("sfx_pre_thunder");
		karma.dozerEffect33 = Effect("DozerEffect33");
		karma.dozerEffect66 = Effect("DozerEffect66");
		karma.dozerObj = dozerGo;

		// HUD, under a root of its own built after the managers (its sale strip's OnEnable reads CSEventManager)
		GameObject hudGo = Obj("HudUI", Obj("HudRoot"));
		CSHudUI hud = Add<CSHudUI>(hudGo);
		hud.menuUI = Get("MenuUI");
		hud.specialCoinsUI = One<CSUpgradesUI>().gameObject;
		hud.shopUI = One<CSShopUI>().gameObject;
		hud.outOfCoinsUIController = One<CSOutOfCoinsUI>();
		hud.outOfCoinsUI = hud.outOfCoinsUIController.gameObject;
		hud.wellcomeBackUI = One<CSWellComeBackUI>().gameObject;
		hud.puzzlesUIPrefab = One<CSQuestMapUI>().gameObject;
		hud.game_manager_ref = game;
		hud.gui_manager_ref = gui;
		hud.availableCoinsLbl = Label("AvailableCoinsLabel", hudGo);
		Bounce(hud.availableCoinsLbl);
		hud.manaCountLabel = Label("RainbowCoinsLabel", hudGo);
		Bounce(hud.manaCountLabel);
		hud.levelLbl = Label("LevelLabel", hudGo);
		hud.levelPregress = Label("LevelProgressLabel", hudGo);
		hud.coinsDropped = Label("CoinsDroppedLabel", hudGo);
		hud.regenTimerLbl = Label("RegenTimerLabel", hudGo);
		hud.levelProgressBar = Add<UISlider>(Obj("LevelProgressBar", hudGo));
		hud.levelPrize = Sprite("LevelPrizeSprite", hudGo);
		// Five filled stars, each scaling in from zero over 0.3 s. The empty star spins a full 360
		// degrees and flashes from red over 0.5 s.
		hud.filledStars = new GameObject[5];
		for (int i = 0; i < hud.filledStars.Length; i++)
		{
			hud.filledStars[i] = Sprite("FilledStar" + (i + 1), hudGo, "Star").gameObject;
			Tween<TweenScale>(hud.filledStars[i], 0.3f).from = Vector3.zero;
		}
		hud.emptyStar = Sprite("EmptyStar", hudGo, "EmptyStar").gameObject;
		Tween<TweenRotation>(hud.emptyStar, 0.5f).to = new Vector3(0, 0, 360);
		TweenColor emptyStarFlash = Tween<TweenColor>(hud.emptyStar, 0.5f);
		emptyStarFlash.from = new Color(1, 0, 0);
		hud.manaEffect = Obj("RainbowCoinsEffect", hudGo);
		hud.manaEffect.SetActive(false);
		hud.menuParticles = Obj("MenuParticles", hudGo);
		hud.menuParticles.SetActive(false);
		// Starts hidden, with a 2 s LevelUpAnimation clip and CSPlayAnimation attached.
		UILabel levelUp = Label("LevelUpUI", hudGo, "Level Up!");
		Add<Animation>(levelUp.gameObject).AddClip("LevelUpAnimation", 2f);
		Add<CSPlayAnimation>(levelUp.gameObject);
		hud.levelUpUI = levelUp.gameObject;
		hud.levelUpUI.SetActive(false);
		CSHudSaleEnabler saleStrip = Add<CSHudSaleEnabler>(Obj("HudSaleStrip", hudGo));
		saleStrip.eventSaleStrip = Label("HudEventSaleStrip", saleStrip.gameObject, "Christmas Sale!").gameObject;

		CSPowerGroup power = Add<CSPowerGroup>(Obj("PowerGroup", hudGo));
		hud.powerCtrl = power;
		power.gui_manager_ref = gui;
		power.coinDen_manager_ref = collector;
		power.dozer_manager_ref = dozer;
		power.particlesManager = karma;
		power.powerBar = Add<UISlider>(Obj("PowerBar", power.gameObject));
		GameObject karmaBtns = Obj("KarmaButtons", power.gameObject);
		// The buttons start at the in position. The 0.3 s tween moves them between (0, -60) and
		// 120 units to the right. Both button sprites start as Locked.
		power.karmaBtnsInPos = new Vector3(0, -60, 0);
		power.karmaBtnsOutPos = new Vector3(120, -60, 0);
		karmaBtns.transform.localPosition = power.karmaBtnsInPos;
		power.karmaBtnsTween = Tween<TweenPosition>(karmaBtns, 0.3f);
		power.wallsBtnSprite = Sprite("WallsButton", karmaBtns, "Locked");
		power.dozerBtnSprite = Sprite("DozerButton", karmaBtns, "Locked");

		CSAvailabiltyChecker checker = Add<CSAvailabiltyChecker>(Obj("AvailabilityChecker"));
		checker.upgradeUIController = One<CSUpgradesUI>();
		checker.gameManager_ref = game;
		checker.guiManager_ref = gui;
		CSQuestAvailStrip questStrip = Add<CSQuestAvailStrip>(Obj("QuestAvailStrip", hudGo));
		// The count label is a child of the badge, so it hides with it. Both badges start hidden.
		questStrip.badge = Sprite("QuestAvailBadge", questStrip.gameObject, "Badge").gameObject;
		questStrip.countLbl = Label("QuestAvailCount", questStrip.badge);
		questStrip.badge.SetActive(false);
		checker.questAvailDisplay = questStrip;
		CSUpgradeAvailStrip upgradeStrip = Add<CSUpgradeAvailStrip>(Obj("UpgradeAvailStrip", hudGo));
		upgradeStrip.badge = Sprite("UpgradeAvailBadge", upgradeStrip.gameObject, "Badge").gameObject;
		upgradeStrip.countLbl = Label("UpgradeAvailCount", upgradeStrip.badge);
		upgradeStrip.badge.SetActive(false);
		checker.upgradeAvailDisplay = upgradeStrip;

		// Collection pop-ups: each rises, then fades out and hides through its tweens' callbacks
		CSCollectionPopUps popUps = Add<CSCollectionPopUps>(Obj("CollectionPopUps", Get("UIRoot")));
		// The index i is cast to CoinPopUp for the object and sprite names, so this text array
		// must follow CoinPopUp's order from 0 to 3.
		string[] coinPopUps = { "Coin!", "Double Coins!", "Triple Coins!", "Multi Coins!" };
		popUps.CoinPopUps = new GameObject[coinPopUps.Length];
		for (int i = 0; i < coinPopUps.Length; i++)
		{
			GameObject go = Sprite("CoinPopUp" + (CoinPopUp)i, popUps.gameObject, ((CoinPopUp)i).ToString()).gameObject;
			Add<UILabel>(go).text = coinPopUps[i];
			popUps.CoinPopUps[i] = CollectionPopUp(go, popUps, "CoinPopUpReachedTop", "AlphaFinished");
		}
		// One pop-up per PrizeColorType 0 to 3, matching the four prize colours.
		popUps.PrizePopUps = new GameObject[4];
		for (int c = 0; c < 4; c++)
		{
			string colour = ((PrizeColorType)c).ToString();
			popUps.PrizePopUps[c] = CollectionPopUp(Label("PrizePopUp" + colour, popUps.gameObject, colour + " Prize!").gameObject,
				popUps, "PrizePopUpReachedTop", "PrizeAlphaFinished");
		}
		// Entry i is named after ObjTags value i + 2, so index 0 pairs with value 2 and index 9
		// with value 11. "XP Coin!" is listed twice, so two consecutive tags share that text.
		string[] specials = { "Bonus Coin!", "XP Coin!", "XP Coin!", "Gift Coin!", "Coin Shower!", "Coin Walls!", "Giant Coin!", "Rainbow Coin!", "Bucks Coin!", "Diamond Coin!" };
		popUps.SpecialPopUps = new GameObject[specials.Length];
		for (int i = 0; i < specials.Length; i++)
			popUps.SpecialPopUps[i] = CollectionPopUp(Label("SpecialPopUp" + (ObjTags)(i + 2), popUps.gameObject, specials[i]).gameObject,
				popUps, "SpecialPopUpReachedTop", "SpecialAlphaFinished");
		// Over 1 s the box rises from height 2.34 to 8 at z -9.7, just behind the collector, then
		// calls PrizeBoxReachedTop. It starts hidden.
		popUps.prizeBox = Obj("PrizeBox", popUps.gameObject);
		TweenPosition boxRise = Tween<TweenPosition>(popUps.prizeBox, 1f);
		boxRise.from = new Vector3(0, 2.34f, -9.7f);
		boxRise.to = new Vector3(0, 8f, -9.7f);
		OnFinished(boxRise, popUps, "PrizeBoxReachedTop");
		popUps.prizeBox.SetActive(false);
		popUps.presentBoxHeartsPrefab = Effect("PresentBoxHearts");

		// References between the table's scripts
		game.GUI_Manager_ref = gui;
		// Both entries are the same gold coin prefab.
		game.coin = new[] { goldCoin, goldCoin };
		game.tapHere_ref = tapHere;
		game.sound_manager = sound;
		game.hud_manager = hud;

		gui.hudManagerRef = hud;
		gui.gameManagerRef = game;
		// model and tableModel are both the table root, and the collector's model is the same root
		// as well.
		gui.model = table;
		gui.tableModel = table;
		gui.gold_coin_prefab = goldCoin;
		gui.big_gold_coin_prefab = bigGoldCoin;
		gui.gaint_coin_prefab = giantCoin;
		gui.bonus_coin_prefab = bonusCoin;
		gui.XP_coin_prefab = xpCoin;
		gui.coin_gift_coin_prefab = giftCoin;
		gui.coin_shower_coin_prefab = showerCoin;
		gui.rainbowcoin_prefab = rainbowCoin;
		gui.buckscoin_prefab = bucksCoin;
		gui.diamondcoin_prefab = diamondCoin;
		gui.event_candy_prefab = candy;
		gui.event_hat_prefab = hat;
		gui.animation_of_walls = wallsAnim;
		gui.sound_manager = sound;
		gui.defaultCoins = defaultTable;
		gui.snowPrefab = snow;

		collector.bigGoldCoin = bigGoldCoin;
		collector.GoldCoin = goldCoin;
		collector.prizes_effect = prizeEffect;
		collector.specialCoinEffects = specialCoinEffects;
		collector.model = table;
		collector.animation_of_walls = wallsAnim;
		collector.GUI_Manager_ref = gui;
		collector.game_Manager_ref = game;
		collector.hudManagerRef = hud;
		collector.sound_manager = sound;
		collector.santaUIPrefab = santaBanner;

		// The two catchers get identical boxes and references.
		foreach (CSCoin_Destroyer catcher in new[] { left, right })
		{
			Box(catcher.gameObject, new Vector3(2, 6, 56));
			catcher.GUI_Manager_ref = gui;
			catcher.sound_Manager_ref = sound;
			catcher.coin_Donater_ref = collector;
		}
		dozer.gui_manager_ref = gui;
		desertStorm.gui_manager_ref = gui;
	}

	/// <summary>
	/// A single shared instance is set on every table item's box and given to the surface as
	/// coin_materials. A change to its properties therefore reaches all coins at once.
	/// </summary>
	static readonly PhysicMaterial coinFriction = new PhysicMaterial { name = "CoinFriction" };

	/// <summary>A coin, prize or event item: tagged, with its rigidbody and collider of the coin material.</summary>
	static GameObject TableItem(string name, ObjTags tag, GameObject parent, Vector3 position, int layer = 0)
	{
		// The tag is the ObjTags name. The layer stays 0 unless a prize passes 8 + type.
		GameObject go = Obj(name, parent, tag.ToString(), layer);
		go.transform.localPosition = position;
		Add<Rigidbody>(go);
		// A flat 1.5 by 0.3 by 1.5 box serves as the coin-sized collider for every item, prizes
		// included.
		Box(go, new Vector3(1.5f, 0.3f, 1.5f)).material = coinFriction;
		return go;
	}

	/// <summary>A prize's name holds its type and colour, as CSCoin_Donater and CSPrizesPool read them: "prize_heart_red".</summary>
	static string PrizeItemName(int type, int colour)
	{
		// The two ints are cast to enum names, joined with underscores and lowercased. Type comes
		// first, then colour.
		return ("prize_" + (PrizeType)type + "_" + (PrizeColorType)colour).ToLower();
	}

	/// <summary>A particle effect or other art that a script instantiates.</summary>
	static GameObject Effect(string name)
	{
		// The prefab is built from a bare named object with no components added.
		return Prefab(Obj(name));
	}

	/// <summary>A hidden pop-up that scales in and rises, calls back at the top, then fades out and calls back.</summary>
	static GameObject CollectionPopUp(GameObject go, CSCollectionPopUps popUps, string reachedTop, string alphaFinished)
	{
		// Scales in from half size over 0.3 s and rises to y 60 over 0.8 s, passing go to
		// reachedTop. It then fades to 0 over 0.5 s, passing go to alphaFinished. It starts
		// inactive.
		Tween<TweenScale>(go, 0.3f).from = new Vector3(0.5f, 0.5f, 1f);
		TweenPosition rise = Tween<TweenPosition>(go, 0.8f);
		rise.to = new Vector3(0, 60, 0);
		OnFinished(rise, popUps, reachedTop, go);
		TweenAlpha fade = Tween<TweenAlpha>(go, 0.5f);
		fade.to = 0f;
		OnFinished(fade, popUps, alphaFinished, go);
		go.SetActive(false);
		return go;
	}
}
