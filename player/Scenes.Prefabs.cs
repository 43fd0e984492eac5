/*
 * Builds the Game scene's UI root, its orthographic camera and the slot, prizes, quest and wheel
 * controllers. It gives those controllers prefabs built here: the slot machine, its pay table, the
 * prizes screen, the unlock panel, three castle cell grids and the wheel screen, and it also
 * builds the quest map prefab. Each prefab is first assembled in the scene with the shared
 * helpers, then handed to Prefab, which takes it out of the scene. This part runs before the
 * screens and the table are built, so controller fields that point at the HUD, the game manager or
 * the buy-bucks screen are filled in a Later callback.
 */
using UnityEngine;

/// <summary>
/// The Game scene's first part: the slot machine, prizes, quest and wheel controllers and the screens they instantiate.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Indexed by colour number and used for object names. Index 2 builds objects named Yellow,
	/// while the third sell button calls SellPinkClicked and the third count label goes into
	/// pinkCount.
	/// </summary>
	static readonly string[] prizeColourNames = { "Red", "Green", "Yellow", "Blue" };

	static void BuildScreenPrefabs()
	{
		// Scene objects: the UI camera and the controllers
		GameObject root = Obj("UIRoot");
		Camera uiCamera = Add<Camera>(Obj("UICamera", root));
		// An orthographic size is half the view's height in world units, so half the screen height
		// makes one unit one pixel: a 720-pixel-high screen gives a size of 360.
		uiCamera.orthographicSize = Screen.height / 2f;	// the UI is laid out in pixels

		CSSlotUIController slotCtrl = Add<CSSlotUIController>(Obj("SlotUIController", root));
		slotCtrl.uiCamera_ = uiCamera;
		slotCtrl.payTableParent = Obj("PayTableParent", slotCtrl.gameObject);
		slotCtrl.slotMachinePrefab = SlotMachinePrefab();
		slotCtrl.payTablePrefab = PayTablePrefab();

		CSPrizesUIController prizesCtrl = Add<CSPrizesUIController>(Obj("PrizesUIController", root));
		prizesCtrl.sourceCam = uiCamera;
		prizesCtrl.prizesPrefab = PrizesScreenPrefab();

		CSQuestUI questUI = Add<CSQuestUI>(Obj("QuestUI", root));
		questUI.unlockUIPrefab = UnlockPanelPrefab();
		// The three grids differ in reqCount (2, 3, 4), in the prizes on their corner cells and in
		// the order of the five other unlock kinds. CastleCellsPrefab turns each of these into a
		// required count.
		questUI.abbottCells = CastleCellsPrefab("Abbott", 2, new[] { PrizeType.Pyramid, PrizeType.PrincesCap, PrizeType.Heart, PrizeType.Ring },
			new[] { CellUnlockType.Bucks, CellUnlockType.RainbowCoins, CellUnlockType.Diamonds, CellUnlockType.CoinsDropped, CellUnlockType.SpecialsUpgrade });
		questUI.balaCells = CastleCellsPrefab("Bala", 3, new[] { PrizeType.Sword, PrizeType.Helmet, PrizeType.Chalice, PrizeType.RegalChair },
			new[] { CellUnlockType.RainbowCoins, CellUnlockType.Diamonds, CellUnlockType.CoinsDropped, CellUnlockType.SpecialsUpgrade, CellUnlockType.Bucks });
		questUI.hissarCells = CastleCellsPrefab("Hissar", 4, new[] { PrizeType.BagOfGold, PrizeType.Dragon, PrizeType.Pyramid, PrizeType.Heart },
			new[] { CellUnlockType.Diamonds, CellUnlockType.CoinsDropped, CellUnlockType.SpecialsUpgrade, CellUnlockType.Bucks, CellUnlockType.RainbowCoins });
		// The map prefab is not stored in a field; it stays among the built objects, where Get and
		// One can still find it.
		QuestMapPrefab();

		CSWheel wheel = Add<CSWheel>(Obj("Wheel", root));
		// Built without a parent, so the wheel prefab is a top-level object.
		GameObject wheelScreen = Obj("WheelScreen");
		Add<UILabel>(wheelScreen).text = "Wheel";
		wheel.wheelPrefab = Prefab(wheelScreen);

		// References into the later parts: the buy-bucks screen, the menu, the game manager and the HUD
		Later(() =>
		{
			CSHudUI hud = One<CSHudUI>();
			CSGameManager game = One<CSGameManager>();
			slotCtrl.game_manager_ref = game;
			slotCtrl.hudController = hud;
			slotCtrl.menuUI = hud.menuUI;
			slotCtrl.outOfBucksUI = One<CSBuyBucksUI>().gameObject;
			prizesCtrl.game_manager_ref_ = game;
			wheel.menuUI = hud.menuUI;
		});
	}

	// Slot machine: CSSlotUI on the root, CSSlotManager with its wheels, lights, icons and stats
	static GameObject SlotMachinePrefab()
	{
		GameObject go = Obj("SlotMachine");
		CSSlotUI ui = Add<CSSlotUI>(go);
		// Each of the three buttons calls its named method on CSSlotUI. The bet-amount and spin
		// labels are built as children of their buttons.
		ui.bgBgBet = PrefabButton("SlotBetButton", go, ui, "BetClicked");
		ui.betAmountLbl = Label("SlotBetAmount", ui.bgBgBet.gameObject, "x1");
		ui.bgBgSpin = PrefabButton("SlotSpinButton", go, ui, "SpinClicked");
		ui.spinBtnLbl = Label("SlotSpinLabel", ui.bgBgSpin.gameObject, "Spin");
		ui.bgBgPay = PrefabButton("SlotPayTableButton", go, ui, "PayTableClicked");
		ui.crossAnchor = Add<UIAnchor>(Obj("SlotCloseButton", go));
		// Unlike the shop and prizes counters, the slot's counters get slide tweens.
		ui.inventoryController = Stats("Slot", go, true);

		CSSlotManager slot = Add<CSSlotManager>(Obj("SlotManager", go));
		// The UI and the manager point at each other and share one set of counters.
		ui.slotManager = slot;
		slot.uiRef = ui;
		slot.inventoryController = ui.inventoryController;
		// Three wheels, each a child object carrying its own CSSlotWheelScript.
		slot.wheels = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			slot.wheels[i] = Obj("SlotWheel" + (i + 1), slot.gameObject);
			Add<CSSlotWheelScript>(slot.wheels[i]);
		}
		// Nine symbols, 40 degrees apart: Lemon, Tarbooz, Bar, Banana, Bengun, Orange, BigWin, Seven, Cherry
		slot.rotatePositions = new float[] { 0, 40, 80, 120, 160, 200, 240, 280, 320 };
		// These two arrays split the nine indexes of rotatePositions. Indexes 2, 3 and 4 are the
		// angles 80, 120 and 160, the three symbols that also have single-symbol entries in
		// matches; the other six indexes form the second array.
		slot.prizesPositions = new[] { 2, 3, 4 };
		slot.emptyPositions = new[] { 0, 1, 5, 6, 7, 8 };
		// Each entry holds three wheel angles from rotatePositions (or *) joined by |, then a
		// colon and a CombinationType as its integer. For example, "0|0|0:" plus LemonTriple pairs
		// three wheels at 0 degrees with that value.
		slot.matches = new[]
		{
			"0|0|*:" + (int)CombinationType.LemonDouble,
			"0|0|0:" + (int)CombinationType.LemonTriple,
			"40|40|*:" + (int)CombinationType.TarboozDouble,
			"40|40|40:" + (int)CombinationType.TarbbozTriple,
			"80|*|*:" + (int)CombinationType.BarSingle,
			"120|*|*:" + (int)CombinationType.BananaSingle,
			"160|*|*:" + (int)CombinationType.BengunSingle,
			"200|200|200:" + (int)CombinationType.OrangeTriple,
			"240|240|240:" + (int)CombinationType.BigWinTriple,
			"280|280|280:" + (int)CombinationType.SevenTriple,
			"320|320|320:" + (int)CombinationType.CherryTripple,
		};
		slot.coinDrop = Clip("slot_coin_drop");
		slot.winner = Clip("slot_winner");
		slot.startSpinning = Clip("slot_start_spinning");

		slot.snowFlake = Sprite("SlotSnowFlake", slot.gameObject, "SnowFlake").gameObject;
		// The prize amount and the five currency icons are children of SlotWonPrize, so they show
		// and hide with it.
		slot.wonPrize = Obj("SlotWonPrize", slot.gameObject);
		slot.prizeAmount = Label("SlotPrizeAmount", slot.wonPrize);
		slot.iconRainbow = Sprite("SlotIconRainbow", slot.wonPrize, "RainbowCoin").gameObject;
		slot.iconCoin = Sprite("SlotIconCoin", slot.wonPrize, "Coin").gameObject;
		slot.iconBucks = Sprite("SlotIconBucks", slot.wonPrize, "Bucks").gameObject;
		slot.iconDiamond = Sprite("SlotIconDiamond", slot.wonPrize, "Diamond").gameObject;
		slot.iconXmas = Sprite("SlotIconXmas", slot.wonPrize, "ChristmasPoint").gameObject;

		// The two rows of eight lights are set to play in opposite directions.
		slot.lightsTop = PrefabLights("SlotLightsTop", slot.gameObject, PlayDirection.Forward);
		slot.lightsBot = PrefabLights("SlotLightsBottom", slot.gameObject, PlayDirection.Reverse);
		// A one-second ping-pong between the default start and 10 units up; like every tween built
		// with Tween, it stays disabled until a script enables it.
		slot.angelHover = Tween<TweenPosition>(Obj("SlotAngel", slot.gameObject), 1f);
		slot.angelHover.style = UITweener.Style.PingPong;
		slot.angelHover.to = new Vector3(0, 10, 0);
		slot.grandWinParticles = Obj("SlotGrandWinParticles", slot.gameObject);
		slot.smallWinParticles = Obj("SlotSmallWinParticles", slot.gameObject);
		// Both particle objects start inactive.
		slot.grandWinParticles.SetActive(false);
		slot.smallWinParticles.SetActive(false);
		return Prefab(go);
	}

	/// <summary>A button whose click calls target.method while its collider is on.</summary>
	static UISprite PrefabButton(string name, GameObject parent, MonoBehaviour target, string method)
	{
		// A 120 by 60 box collider makes the button clickable. Program's click command refuses the
		// button while this collider is disabled.
		UISprite sprite = Sprite(name, parent, "GlassyButton");
		Box(sprite.gameObject, new Vector3(120, 60, 1));
		Add<UIButton>(sprite.gameObject).onClick.Add(new EventDelegate(target, method));
		return sprite;
	}

	static CSLightAnim PrefabLights(string name, GameObject parent, PlayDirection direction)
	{
		CSLightAnim anim = Add<CSLightAnim>(Obj(name, parent));
		anim.direction = direction;
		// Eight light sprites per row, named by the row name and index, e.g. SlotLightsTop0 to
		// SlotLightsTop7.
		anim.lights = new GameObject[8];
		for (int i = 0; i < anim.lights.Length; i++)
			anim.lights[i] = Sprite(name + i, anim.gameObject, "Light").gameObject;
		return anim;
	}

	/// <summary>The four currency counters (shop, slot, prizes screen) with their bounces and, for the slot, the slides that end in the ...AnimComplete callbacks.</summary>
	static CSShopStats Stats(string prefix, GameObject parent, bool withMoves)
	{
		// Names take the prefix, e.g. SlotCoinsCount for the slot's coin label. Each label gets a
		// 0.3-second bounce that starts at 1.3 times its size.
		CSShopStats stats = Add<CSShopStats>(Obj(prefix + "Stats", parent));
		stats.coinsCount = Label(prefix + "CoinsCount", stats.gameObject);
		stats.rainbowCount = Label(prefix + "RainbowCount", stats.gameObject);
		stats.bucksCount = Label(prefix + "BucksCount", stats.gameObject);
		stats.diamondCount = Label(prefix + "DiamondsCount", stats.gameObject);
		stats.coinsAnim = Bounce(stats.coinsCount);
		stats.rainbowAnim = Bounce(stats.rainbowCount);
		stats.bucksAnim = Bounce(stats.bucksCount);
		stats.diamondAnim = Bounce(stats.diamondCount);
		if (withMoves)
		{
			stats.coinMoveAnim = PrefabSlide(prefix + "CoinMove", stats, "CoinAnimComplete");
			stats.rainbowMoveAnim = PrefabSlide(prefix + "RainbowMove", stats, "RainbowAnimComplete");
			stats.buckMoveAnim = PrefabSlide(prefix + "BucksMove", stats, "BucksAnimComplete");
			stats.diamondMoveAnim = PrefabSlide(prefix + "DiamondMove", stats, "DiamondAnimComplete");
		}
		return stats;
	}

	static TweenPosition PrefabSlide(string name, CSShopStats stats, string callback)
	{
		// The moving sprite uses its own object name as its sprite name. It slides in from 200
		// units below over the default 0.5 seconds, and its end calls the given ...AnimComplete
		// method on the stats.
		TweenPosition tween = Tween<TweenPosition>(Sprite(name, stats.gameObject, name).gameObject);
		tween.from = new Vector3(0, -200, 0);
		OnFinished(tween, stats, callback);
		return tween;
	}

	static GameObject PayTablePrefab()
	{
		GameObject go = Obj("PayTable");
		Add<CSPaytableUI>(go);
		Add<UILabel>(go).text = "Bar first: 1 diamond, Banana first: 15 coins, Bengun first: 3 bucks; "
			+ "2/3 Lemons: 2/15 rainbow coins; 2 Melons: 50 coins, 3: 20 bucks; 3 Oranges: 100 christmas points; "
			+ "3 Big Wins: 20 diamonds; 3 Sevens: 500 coins; 3 Cherries: 1000 coins; else 2 coins";
		return Prefab(go);
	}

	// Prizes screen: ten rows of four colour counts with their sell buttons, and the viewport camera
	static GameObject PrizesScreenPrefab()
	{
		GameObject go = Obj("PrizesScreen");
		CSPrizesUI ui = Add<CSPrizesUI>(go);
		ui.bgAnchor = Add<UIAnchor>(Obj("PrizesBackground", go));
		ui.statsController = Stats("Prizes", go, false);

		// The cells camera's viewport spans the rectangle between the two corner objects, from
		// (-300, 200) to (300, -250), which is 600 by 450 units.
		GameObject cam = Obj("PrizesCellsCamera", go);
		Add<Camera>(cam);
		UIViewport viewport = Add<UIViewport>(cam);
		viewport.topLeft = Obj("PrizesViewTopLeft", go, new Vector3(-300, 200, 0)).transform;
		viewport.bottomRight = Obj("PrizesViewBottomRight", go, new Vector3(300, -250, 0)).transform;
		ui.cells_camera = cam.transform;

		// Ten rows, one per PrizeType value 0 to 9, placed 50 units apart from y 0 down to y -450.
		// Each row and its labels are named after the type.
		for (int t = 0; t < 10; t++)
		{
			string type = ((PrizeType)t).ToString();
			CSPrizeCellUI row = Add<CSPrizeCellUI>(Obj("PrizeRow" + type, go, new Vector3(0, -50 * t, 0)));
			row.parenScript = ui;
			row.myPrizeType = (PrizeType)t;
			row.redCount = Label(type + "RedCount", row.gameObject);
			row.greenCount = Label(type + "GreenCount", row.gameObject);
			row.pinkCount = Label(type + "YellowCount", row.gameObject);
			row.blueCount = Label(type + "BlueCount", row.gameObject);
			row.sellBtns = new GameObject[4];
			// Sell buttons are named by colour but call Sell plus a colour plus Clicked, with Pink
			// for index 2. For PrizeType 0, the third button is named ...SellYellow and calls
			// SellPinkClicked.
			for (int c = 0; c < 4; c++)
				row.sellBtns[c] = PrefabButton(type + "Sell" + prizeColourNames[c], row.gameObject, row, "Sell" + (c == 2 ? "Pink" : prizeColourNames[c]) + "Clicked").gameObject;
		}
		return Prefab(go);
	}

	// Quest map (the HUD's puzzlesUIPrefab): the castle locks and the current-quest arrows
	static GameObject QuestMapPrefab()
	{
		GameObject go = Obj("QuestMap");
		CSQuestMapUI map = Add<CSQuestMapUI>(go);
		// Only Bala and Hissar get lock labels; Abbott has none.
		map.BalaLock = Label("QuestMapBalaLock", go, "Locked").gameObject;
		map.HissarLock = Label("QuestMapHissarLock", go, "Locked").gameObject;
		map.arrowController = Add<CSCurQuestArrow>(Obj("QuestMapArrows", go));
		map.arrowController.abbotArrow = Label("QuestArrowAbbott", map.arrowController.gameObject, "Next: Castle Abbott").gameObject;
		map.arrowController.balaArrow = Label("QuestArrowBala", map.arrowController.gameObject, "Next: Castle Bala").gameObject;
		map.arrowController.hissarArrow = Label("QuestArrowHissar", map.arrowController.gameObject, "Next: Castle Hissar").gameObject;
		return Prefab(go);
	}

	static GameObject UnlockPanelPrefab()
	{
		GameObject go = Obj("UnlockPanel");
		CSUnlockUIRefs refs = Add<CSUnlockUIRefs>(go);
		refs.castleAbbott = Sprite("UnlockCastleAbbott", go, "CastleAbbott").gameObject;
		refs.castleBala = Sprite("UnlockCastleBala", go, "CastleBala").gameObject;
		refs.castleHissar = Sprite("UnlockCastleHissar", go, "CastleHissar").gameObject;
		refs.questNameLbl = Label("UnlockQuestName", go);
		refs.questDescLbl = Label("UnlockQuestDesc", go);
		refs.questUnlockedObj = Label("UnlockQuestUnlockedBanner", go, "Castle Unlocked!").gameObject;
		return Prefab(go);
	}

	/// <summary>Nine cells: 0, 2, 6 and 8 by prize (reqCount each), 1, 3, 4, 5 and 7 by the given kinds in that order.</summary>
	static GameObject CastleCellsPrefab(string castle, int reqCount, PrizeType[] prizes, CellUnlockType[] others)
	{
		GameObject go = Obj("Castle" + castle + "Cells");
		// prize and other count how many entries of each array have been used. The four corners
		// use all of prizes and the five other cells all of others, so shorter arrays would throw
		// IndexOutOfRangeException.
		int prize = 0, other = 0;
		for (int i = 0; i < 9; i++)
		{
			// Column i % 3 and row i / 3 place the cells 120 units apart around the centre: cell 0
			// at (-120, 120), cell 4 at (0, 0), cell 5 at (120, 0).
			GameObject cellGo = Obj(castle + "Cell" + i, go, new Vector3(-120 + 120 * (i % 3), 120 - 120 * (i / 3), 0));
			CSUnlockCellUI cell = Add<CSUnlockCellUI>(cellGo);
			// Each cell's click calls its own UnlockCellClicked. The 110-unit collider leaves 10
			// units between neighbours.
			Add<UIButton>(cellGo).onClick.Add(new EventDelegate(cell, "UnlockCellClicked"));
			Box(cellGo, new Vector3(110, 110, 1));
			cell.cellIndex = i;
			cell.cellBg = Sprite(castle + "Cell" + i + "Bg", cellGo, "CellBg").gameObject;
			cell.countLbl = Label(castle + "Cell" + i + "Count", cellGo);
			cell.tick = Sprite(castle + "Cell" + i + "Tick", cellGo, "Tick").gameObject;
			cell.unlockStamp = Sprite(castle + "Cell" + i + "Stamp", cellGo, "UnlockStamp").gameObject;
			// The stamp's tween starts at twice its size. The cell's own scale-down shrinks it to
			// nothing in 0.6 seconds, then calls QuestUnlockAnimFinished.
			Tween<TweenScale>(cell.unlockStamp, 0.3f).from = new Vector3(2, 2, 2);
			cell.scaleDownAnim = Tween<TweenScale>(cellGo, 0.6f);
			cell.scaleDownAnim.to = Vector3.zero;
			OnFinished(cell.scaleDownAnim, cell, "QuestUnlockAnimFinished");

			if (i == 0 || i == 2 || i == 6 || i == 8)
			{
				cell.unlockType_ = CellUnlockType.Prize;
				cell.prizeType = prizes[prize];
				// A corner's colour is its order among the corners, so the four corners hold
				// PrizeColorType 0, 1, 2 and 3.
				cell.color_ = (PrizeColorType)prize;
				cell.reqCount = reqCount;
				prize++;
				continue;
			}
			cell.unlockType_ = others[other++];
			// Counts scale with reqCount. For Bala (3) that is 15 bucks, 6 rainbow coins, 3
			// diamonds and 60 dropped coins.
			switch (cell.unlockType_)
			{
				case CellUnlockType.Bucks: cell.reqCount = 5 * reqCount; break;
				case CellUnlockType.RainbowCoins: cell.reqCount = 2 * reqCount; break;
				case CellUnlockType.Diamonds: cell.reqCount = reqCount; break;
				case CellUnlockType.CoinsDropped: cell.reqCount = 20 * reqCount; break;
				case CellUnlockType.SpecialsUpgrade:
					// The specials-upgrade cell names an UpgradeType by reqCount - 2: 0 for
					// Abbott, 1 for Bala, 2 for Hissar.
					cell.upgradeType = (UpgradeType)(reqCount - 2);
					cell.reqCount = reqCount;
					break;
			}
		}
		return Prefab(go);
	}
}
