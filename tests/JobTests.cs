/*
 * Drives the whole game through the Play host and checks what it shows and stores. Each xUnit test
 * starts a scene, feeds it text commands (clicks, taps, keys, waits, collisions, going on- or
 * offline), then asserts on label texts, which objects are active, counts by tag, saved
 * PlayerPrefs, clips heard and the managers' state. The short helpers at the top wrap those
 * queries. Begin seeds UnityEngine.Random and closes the welcome screen, so later counts repeat
 * from run to run. Dev works the dev panel to set balances and levels. Static state (PlayerPrefs,
 * AudioSource.Played, Store, the table counters, reachability) outlives a test, so Start resets
 * the parts a new process would start fresh, and every test calls Done.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using C = PrizeColorType;
using P = PrizeType;

/// <summary>One test a job that the game offers: the game as the player joins it, and what its code computed.</summary>
public class JobTests
{
	static CSGUIManager Gui => CSGUIManager.Instance;
	static int Coins => Gui.CoinsAvailable;
	static string L(string name) => Play.Obj(name).GetComponent<UILabel>().text;
	static void Is(string text, string label) => Assert.Equal(text, L(label));
	static void Hud(string coins) => Is(coins, "AvailableCoinsLabel");
	static void Eq(object expected, object actual) => Assert.Equal(expected, actual);
	static void Ok(bool condition) => Assert.True(condition);
	/// <summary>
	/// Uses Object's bool conversion, so a missing or destroyed object counts as off instead of
	/// throwing; activeInHierarchy also needs every parent to be active.
	/// </summary>
	static bool On(string name) { GameObject go = Play.Obj(name); return go && go.activeInHierarchy; }
	/// <summary>
	/// The name is passed as the assertion message, so a failure says which object was wrong.
	/// </summary>
	static void Yes(params string[] names) { foreach (string n in names) Assert.True(On(n), n); }
	static void No(params string[] names) { foreach (string n in names) Assert.False(On(n), n); }
	static int N(string tag) => Play.Count(tag);
	/// <summary>
	/// AudioSource.Played is static and grows across frames and tests, so a test clears it right
	/// before the action whose sounds it checks.
	/// </summary>
	static void Quiet() => AudioSource.Played.Clear();
	static bool Heard(string clip) => AudioSource.Played.Contains(clip);
	static string Anim(string name) => Play.Obj(name).GetComponent<Animation>().playing;
	static int Prize(P t, C c) => CSPrizesManager.Instance.GetPrizeScore(t, c);
	static int Level(UpgradeType t) => CSUpgradesManager.Instance.GetUpgradeLevel(t);
	/// <summary>
	/// Reads 0 when the key has never been saved, as GetFloat's default.
	/// </summary>
	static float Progress => PlayerPrefs.GetFloat(PContants.KEY_PRIZE_DROP_PROGRESS);
	static GameObject Spawn(GameObject prefab) => UnityEngine.Object.Instantiate(prefab);

	/// <summary>
	/// Only the first space-separated word is matched; the rest passes through unchanged, so "wait
	/// 0.5" stays as it is while "PopUpUI OkClicked" becomes "click PopUpUI OkClicked".
	/// </summary>
	static readonly string[] verbs = { "tap", "key", "enter", "hit", "leave", "gui", "wait", "pause", "resume", "online", "offline" };
	// Player commands; one with no verb is a click: "HudUI MenuClicked".
	static void Do(params string[] commands) => Play.Do(commands.Select(c => verbs.Contains(c.Split(' ')[0]) ? c : "click " + c).ToArray());

	// An item (a new one of the prefab, when given) falls into the front collector.
	static void In(string tag, GameObject prefab = null) { if (prefab) Spawn(prefab); Do("enter Collector " + tag); }

	// A new run, online; the table counts start at 0 as in a new process.
	static void Start(string scene = "Game", bool keepSaves = false)
	{
		// internetReachability is a static property that the offline commands of other tests leave
		// behind, so each run sets it back.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GConstants.UpdateSpecialCoinsCount(UpdationType.Subtraction, GConstants.SpecialCoinsOnTable);
		GConstants.UpdateGiftsCount(UpdationType.Subtraction, GConstants.GiftsOnTable);
		// keepSaves is false except in SaveAndRestore, which passes true and expects the coins,
		// level and table of the run before it.
		Play.Start(scene, keepSaves);
	}

	// A first launch with the welcome-back screen closed.
	static void Begin()
	{
		// Seeding before Start matters: the scene draws from Random while loading (the level
		// prize), so the same seed gives the same table and prizes every run.
		UnityEngine.Random.InitState(1);
		Start();
		// Waiting 0.1 s lets the close finish before the caller's commands; StartAndFirstLaunch
		// shows taps are ignored while this screen is up.
		Do("WelcomeBackUI CrossClicked", "wait 0.1");
	}

	// The dev panel: pick the item, step the amount from 1 to `amount`, award, close.
	static void Dev(string item, int amount)
	{
		// The panel's amount starts at 1, so only amount - 1 steps are clicked: Dev("Bucks", 3)
		// clicks IncreaseClick twice, Dev("Coins", -145) clicks DecreaseClick 146 times, and
		// Dev(x, 1) clicks no step.
		string step = amount > 1 ? "DevItems IncreaseClick" : "DevItems DecreaseClick";
		Do(new[] { "DevButton", "DevItemPopup" + item }.Concat(Enumerable.Repeat(step, Math.Abs(amount - 1)))
			.Concat(new[] { "DevItems AwardClick", "DevPanel CrossClick", "wait 0.1" }).ToArray());
	}

	// What a run prints on standard output and error.
	static string Printed(Action run)
	{
		// Both streams go to one writer, because Debug logging writes to Console.Error while
		// OpenURL writes to Console.Out; the finally restores them even if run throws, so later
		// tests still print normally.
		TextWriter stdout = Console.Out, stderr = Console.Error;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		Console.SetError(text);
		try { run(); }
		finally { Console.SetOut(stdout); Console.SetError(stderr); }
		return text.ToString();
	}

	/// <summary>
	/// A nonzero Engine.Exceptions fails the test even when every other assertion passed.
	/// </summary>
	static void Done() => Eq(0, Engine.Exceptions);

	/// <summary>
	/// Loading is a scene of its own that hands over to Game within half a second; the first launch
	/// then shows its starting values and ignores taps until the welcome screen is closed.
	/// </summary>
	[Fact]
	public void StartAndFirstLaunch()
	{
		// Starts from Loading instead of Game, so the scene change is checked too.
		Start("Loading");
		Eq("Loading", Engine.SceneName); Assert.NotEmpty(L("LoadingTip"));
		Do("wait 0.5");
		Eq("Game", Engine.SceneName);
		Hud("150"); Is("Level:1", "LevelLabel"); Is("0/40", "LevelProgressLabel");
		Eq(50, Gui.RegenLimit); Eq(1, Level(UpgradeType.BonusCoin)); Eq(8, N("Coin")); Eq(2, N("TableGift"));
		Yes("WelcomeBackUI"); Is("Regen Limit Full", "WelcomeBackCoinsGained"); Is("50 Coins", "WelcomeBackRegenLimit");
		Do("WelcomeBackUI InfoClicked");
		Is("Regeneration Rates!", "PopUpTitle");
		Do("PopUpUI OkClicked", "tap");
		Hud("150");	// no taps under the welcome screen
		Do("WelcomeBackUI CrossClicked", "wait 0.1", "tap");
		// Only the tap after closing cost a coin: 150 - 1 = 149.
		No("WelcomeBackUI"); Hud("149");
		Done();
	}

	[Fact]
	public void DropCoinsByTapping()
	{
		Begin();
		// Five taps cost five coins (150 to 145) and add five coins to the 8 already on the table
		// (13), leaving no filled star.
		Do("tap", "tap", "tap", "tap", "tap");
		Hud("145"); Is("6", "CoinsDroppedLabel"); No("FilledStar1");
		Eq(13, N("Coin"));
		Quiet();
		Do("tap");	// no star left: an empty tap, a warning every second one
		Hud("145");
		Ok(Heard("sfx_empty_tap") && Play.Obj("EmptyStar").GetComponent<TweenRotation>().enabled);
		Quiet();
		Do("tap");
		Ok(!Heard("sfx_empty_tap"));
		Do("wait 5.5");
		Yes("FilledStar5"); Ok(Heard("sfx_star_recharged"));
		// From 145, an award of -145 brings the balance to 0.
		Dev("Coins", -145);
		Do("tap");	// no coins: the out-of-coins screen
		Yes("OutOfCoinsUI");
		Done();
	}

	[Fact]
	public void CollectAtFrontEdge()
	{
		Begin();
		float power = Gui.ShakePower;
		In("Coin");
		Hud("151"); Is("1/40", "LevelProgressLabel"); Yes("CoinPopUpSingleCoin");
		// The prize-drop progress is checked in PlayerPrefs right after the collection; the shake
		// power is compared with the value read before it.
		Eq(21f, Progress); Ok(Gui.ShakePower > power);
		In("BigGoldCoin", Gui.big_gold_coin_prefab);
		// A big gold coin adds 8 coins (151 to 159) and 8 XP (1 to 9).
		Hud("159"); Is("9/40", "LevelProgressLabel"); Yes("CoinPopUpDoubleCoin");
		In("TableGift");	// the newest gift: prize_princescap_green, layer 9
		// The gift adds one coin (159 to 160) and the table's gift count drops from 2 to 1.
		Eq(1, Prize(P.PrincesCap, C.Green)); Eq(1, GConstants.GiftsOnTable); Eq(160, Coins);
		Yes("PrizePopUpGreen"); No("QuestAvailBadge");
		In("RainbowCoin");
		In("RainbowCoin", Gui.rainbowcoin_prefab);	// 4 rainbow coins unlock Abbott's cell 3
		Is("4", "RainbowCoinsLabel"); Is("1", "QuestAvailCount"); Yes("QuestAvailBadge");
		Done();
	}

	[Fact]
	public void SpecialCoinsGiveTheirUpgradeLevelRewards()
	{
		Begin();
		// Three bucks buy the DiamondCoin upgrade below, so DiamondCoin is at level 2 when it is
		// collected later.
		Dev("Bucks", 3);
		Do("HudUI SpecialCoinsClicked", "UpgradeDiamondCoinBuyButton", "UpgradesUI CrossClicked");
		int coins = Coins, xp = Gui.LevelUpCurProgress;
		In("BonusCoin");	// 2 coins and 2 XP a level
		Eq(coins + 2, Coins); Eq(xp + 2, Gui.LevelUpCurProgress); Eq(1, GConstants.SpecialCoinsOnTable);
		Yes("SpecialPopUpBonusCoin");
		In("BonusXP15", Gui.XP_coin_prefab);	// 5 + 5 XP a level
		// 12 = 2 XP from the BonusCoin at level 1 plus 10 from the XP coin at level 1.
		Eq(xp + 12, Gui.LevelUpCurProgress);
		In("CoinGift", Gui.coin_gift_coin_prefab);	// level 1: a gift
		Eq(3, N("TableGift"));
		int table = N("Coin");
		In("CoinShower", Gui.coin_shower_coin_prefab);	// 4 + 2 coins a level, and a mojo coin
		// At level 1 the shower adds 4 + 2 × 1 = 6 table coins.
		Eq(table + 6, N("Coin")); Eq(1, N("BonusXP15"));
		In("GiantCoin", Gui.gaint_coin_prefab);
		Do("wait 2.5");	// a big coin a level
		Eq(1, N("BigGoldCoin"));
		In("BucksCoin", Gui.buckscoin_prefab);
		In("DiamondCoin", Gui.diamondcoin_prefab);
		Eq(1, Gui.BucksAvailable);	// 0 + BucksCoin level 1
		Eq(3, Gui.DiamondsAvailable);	// 1 + DiamondCoin level 2
		Eq(coins + 8, Coins);
		Done();
	}

	[Fact]
	public void ItemsFallingOffTheSides()
	{
		Begin();
		Quiet();
		Do("hit LeftCatcher TableGift");
		Eq(1, GConstants.GiftsOnTable); Eq(1, N("TableGift")); Ok(Heard("sfx_gift_fell_off"));
		Do("hit RightCatcher BonusCoin");
		Eq(1, GConstants.SpecialCoinsOnTable); Eq(0, N("BonusCoin"));
		Do("hit LeftCatcher Coin");
		// Compared to three decimal places, since float progress may not equal 20.4 exactly.
		Assert.Equal(20.4f, Progress, 3);
		Eq(7, N("Coin"));
		float power = Gui.ShakePower;
		Do("hit RightCatcher FortWalls");	// ignored
		Ok(Play.Obj("Walls")); Eq(power, Gui.ShakePower);
		Done();
	}

	/// <summary>
	/// Sums the tag counts of the eight special coin kinds; TableSpawns waits until this sum
	/// changes.
	/// </summary>
	static int Specials() => new[] { "BonusCoin", "BonusXP15", "CoinGift", "CoinShower", "GiantCoin", "RainbowCoin", "BucksCoin", "DiamondCoin" }.Sum(N);

	[Fact]
	public void TableSpawns()
	{
		Begin();
		// With progress at 99.5, the next collected coin pushes it to 100 or more.
		PlayerPrefs.SetFloat(PContants.KEY_PRIZE_DROP_PROGRESS, 99.5f);
		In("Coin");	// progress reaches 100: a gift drops
		Eq(3, N("TableGift")); Eq(3, GConstants.GiftsOnTable); Eq(0f, Progress);
		In("BonusCoin");
		// 58 increase steps take the level from 1 to 60.
		Dev("Level", 59);	// level 60: 3 special coins allowed, a better chance
		int before = Specials(), coins = N("Coin");
		// Polls one second at a time for at most 60 s and stops at the first change, so the checks
		// below expect exactly one new special coin, taken from the table coins.
		for (int i = 0; i < 60 && Specials() == before; i++)
			Do("wait 1");
		Eq(before + 1, Specials()); Eq(coins - 1, N("Coin"));	// a table coin turned special
		Done();
	}

	[Fact]
	public void CoinRegenerationAndLevelUp()
	{
		Begin();
		Is("Limit Full", "RegenTimerLabel");
		Eq(LevelUpPrizes.Plus1CoinRegen, Gui.LevelPrize);	// drawn at load
		Quiet();
		Dev("Exp", 45);
		Is("Level:2", "LevelLabel"); Is("5/67", "LevelProgressLabel"); Yes("LevelUpUI");	// 40 + 40/2 + (int)(3.95*2), 5 carried
		Eq("GiantCoin", Play.Obj("LevelPrizeSprite").GetComponent<UISprite>().spriteName);
		Eq("WallsAnimationSmall", Anim("Walls")); Ok(Heard("sfx_level_up")); Eq(1, N("BonusXP15"));
		Eq(51, Gui.RegenLimit); Eq(1, N("CoinShower"));	// the prize: + RegenCoin level, and a shower coin
		// HUD shows 46 after one coin is regenerated, so the balance here is 45, below the limit
		// of 51, which starts the 30 s timer.
		Dev("Coins", -105);
		Is("00:30", "RegenTimerLabel");
		// 30 / 0.35 = 85.7 s, so 86 s is the first whole second after one coin is regenerated.
		Do("wait 86");	// 30 s at 0.35 speed
		Hud("46");
		Done();
	}

	[Fact]
	public void TablePowers()
	{
		Begin();
		Dev("Rainbow", 2);
		Quiet();
		Do("PowerGroup ThunderClicked");	// 10 power: not enough
		Ok(Heard("sfx_empty_bar")); Eq(10f, Gui.ShakePower);
		Do("PowerGroup RainbowClicked");
		// A full slider means the rainbow coin filled the power bar; the label goes from 4 to 3.
		Eq(1f, Play.Obj("PowerBar").GetComponent<UISlider>().value); Is("3", "RainbowCoinsLabel");
		Do("PowerGroup ThunderClicked");
		Assert.InRange(Gui.ShakePower, 2f, 3f);
		Eq(1f, iTween.LastShakeZ);	// the full shake
		// Ten increase steps take the level from 1 to 12, enough for both walls and dozer.
		Dev("Level", 11);	// walls from level 4, dozer from 12
		Do("PowerGroup RainbowClicked", "PowerGroup WallsClicked");
		Eq("WallsAnimationLarge", Anim("Walls"));
		Do("PowerGroup RainbowClicked", "PowerGroup DozerClicked");
		Eq("DozerLarge", Anim("Dozer"));
		Do("wait 3.5", "PowerGroup RainbowClicked", "PowerGroup StormClicked", "wait 1");
		// Four RainbowClicked clicks have each used one coin: 4 down to 0.
		Yes("Storm(Clone)"); Is("0", "RainbowCoinsLabel");
		Do("wait 10");	// 10 s at full power
		No("Storm(Clone)"); Ok(!CSDozerController.IsDozerAnimPlaying);
		Done();
	}

	/// <summary>
	/// A fingerprint of the table: each ObjTags name with its count, then each gift's name without
	/// "(Clone)" and its position, sorted so spawn order does not matter. Vector3.ToString prints
	/// one decimal, so tiny position shifts do not change it.
	/// </summary>
	static string Table() => string.Join(";", Enum.GetNames(typeof(ObjTags)).Select(t => t + N(t)))
		+ string.Join(";", GameObject.FindGameObjectsWithTag("TableGift").Select(g => g.name.Replace("(Clone)", "") + g.transform.position).OrderBy(s => s));

	[Fact]
	public void SaveAndRestore()
	{
		Begin();
		Dev("Exp", 45);
		Spawn(Gui.event_candy_prefab);
		Spawn(Gui.event_hat_prefab);
		Do("tap", "wait 0.1");
		int coins = Coins;
		string table = Table();
		// The pause is taken before the restart, and the restart reloads what it left.
		Do("pause");
		Start(keepSaves: true);
		Hud(coins.ToString()); Is("Level:2", "LevelLabel"); Is("5/67", "LevelProgressLabel"); Yes("WelcomeBackUI");
		Eq(table, Table());	// every item, event items too, gifts in place
		Eq(N("TableGift"), GConstants.GiftsOnTable);
		Do("WelcomeBackUI CrossClicked", "wait 0.1");
		// Sets the balance to exactly 40 whatever it was.
		Dev("Coins", 40 - coins);
		Do("pause");
		// The quit time is stored as DateTime.ToBinary text; moving it 25 minutes back makes the
		// resume count 25 minutes away.
		PlayerPrefs.SetString(PContants.KEY_PAUSEQUIT_TIME, DateTime.Now.AddMinutes(-25).ToBinary().ToString());
		Do("resume");	// 25 min away: a coin per 10 - 1 min
		// 40 + the 2 coins shown as gained = 42.
		Eq(42, Coins); Yes("WelcomeBackUI"); Is("2", "WelcomeBackCoinsGained");
		Done();
	}

	[Fact]
	public void Shop()
	{
		Begin();
		Do("HudUI CoinShopClicked none");
		Yes("ShopUI"); Is("150", "ShopCoinsCount");
		// The expected amounts below depend on whether the shop shows the event sale, so the test
		// holds either way.
		bool ev = On("ShopEventSaleStrip");	// the sale mode, as the shop shows it
		Eq(ev, On("ShopCell50CoinsEventAmount"));
		Do("ShopUI Buy50Coins");
		// Nothing was readied with PayNext, so the store declines the payment.
		Is("Purchase failer! Details: PaymentDeclined", "ShopStatusLabel"); No("ShopLoader");
		Do("offline", "ShopUI Buy50Coins");
		Is("No Internet!", "ShopStatusLabel");
		Eq(150, Coins); Ok(!Gui.IsPayingUser);
		// Each PayNext readies one paid purchase of that product id, the event one or the normal
		// one, to match what the shop will ask for.
		Store.PayNext(ev ? GConstants.kProd_Id_Coins_S50_a75 : GConstants.kProd_Id_Coins_S0_a50);
		Store.PayNext(ev ? GConstants.kProd_Id_Diamonds_S50_a6 : GConstants.kProd_Id_Diamonds_S0_a4);
		Do("online", "ShopUI Buy50Coins", "ShopUI Buy4Diamonds");
		// Event: 150 + 75 = 225 coins and 1 + 6 = 7 diamonds; otherwise 150 + 50 = 200 and 1 + 4 =
		// 5.
		Eq(ev ? 225 : 200, Coins); Eq(ev ? 7 : 5, Gui.DiamondsAvailable);	// event sale: x1.5
		Is(Coins.ToString(), "ShopCoinsCount"); Is("Thank you. Your purchase was successful.", "ShopStatusLabel");
		Ok(Gui.IsPayingUser); Eq("TRUE", PlayerPrefs.GetString(PContants.KEY_USER_DID_ANY_PURCHASE));
		int coins = Coins;
		AdNetwork.ReadyVideo();
		Do("ShopUI FreeCoinsClick");
		Eq(coins + 20, Coins);
		Do("ShopUI CrossClick", "wait 0.1", "tap");	// taps come back
		// The free video gave 20 coins and the later tap took one back: coins + 19.
		No("ShopUI"); Eq(coins + 19, Coins);
		Done();
	}

	[Fact]
	public void OutOfCoins()
	{
		Begin();
		// 150 coins plus an award of -150 leaves 0.
		Dev("Coins", -150);
		Do("HudUI ShowOutOfCoins");
		Yes("OutOfCoinsUI"); Is("00:30", "OutOfCoinsTimer");
		Do("OutOfCoinsUI FreeCoinsClicked");
		Is("No Videos Available!", "OutOfCoinsStatusLabel");
		Do("offline", "OutOfCoinsUI FreeCoinsClicked");
		Is("No Internet!", "OutOfCoinsStatusLabel");
		AdNetwork.ReadyVideo();
		Do("online", "OutOfCoinsUI EarnCoinClicked");	// a video can be had: no earning
		Is("Not Available!", "OutOfCoinsStatusLabel");
		Do("OutOfCoinsUI FreeCoinsClicked", "OutOfCoinsUI EarnCoinClicked");
		Eq(20, Coins); No("OutOfCoinsUI"); Yes("EarnCoinsUI");
		Do("EarnCoinsUI Close", "HudUI ShowOutOfCoins", "OutOfCoinsUI BuyMoreClicked");
		Yes("ShopUI"); No("OutOfCoinsUI");
		Done();
	}

	[Fact]
	public void SlotMachine()
	{
		Begin();
		Do("SlotUIController OpenSlotMachine", "SlotBetButton");
		Ok(!CSHudUI.TableCamera.enabled); Is("x2", "SlotBetAmount");
		Do("SlotBetButton", "SlotBetButton", "SlotSpinButton", "SlotSpinButton");
		Eq(1, Gui.BucksAvailable);	// x1, once: the button is off while the wheels turn
		Func<int[]> purse = () => new[] { Coins, Gui.RainbowCoinsAvailable, Gui.BucksAvailable, Gui.DiamondsAvailable, Gui.ChristmasPointsAvailable };
		int[] before = purse();
		Do("wait 8");
		// Subtracts the before values slot by slot and keeps only those that changed.
		int[] won = purse().Zip(before, (a, b) => a - b).Where(d => d != 0).ToArray();
		Assert.Single(won);	// one prize, the one the prize label shows
		Is("x" + won[0], "SlotPrizeAmount");
		// A negative award of the whole balance leaves no bucks.
		Dev("Bucks", -Gui.BucksAvailable);
		Do("SlotSpinButton", "BuyBucksUI FreeSpinClicked");	// no bucks
		Yes("BuyBucksUI"); Is("No Videos available!", "BuyBucksVideoLabel");
		AdNetwork.ReadyVideo();
		Do("BuyBucksUI FreeSpinClicked");
		No("BuyBucksUI"); Is("Free\nSpin", "SlotSpinLabel");
		Do("SlotSpinButton");	// free
		No("BuyBucksUI"); Is("Spin", "SlotSpinLabel");
		Do("wait 8", "SlotPayTableButton");
		Ok(Play.Obj("PayTable(Clone)"));
		Do("PayTable(Clone) CrossClick", "SlotMachine(Clone) CrossClicked");
		Ok(!Play.Obj("SlotMachine(Clone)") && CSHudUI.TableCamera.enabled); Yes("MenuUI");
		Done();
	}

	[Fact]
	public void Upgrades()
	{
		Begin();
		Do("HudUI SpecialCoinsClicked");
		Yes("UpgradesCoinsTable"); Is("2/5", "UpgradeBonusCoinBucksPrice");	// level 1: 1 of each prize, or 1*3 + 2 bucks
		Do("UpgradeBonusCoinBuyButton");	// short of bucks: the shop
		Yes("ShopUI"); No("UpgradesUI");
		Do("ShopUI CrossClick");
		Yes("UpgradesUI");
		Dev("Bucks", 10);
		Do("UpgradeBonusCoinBuyButton");
		// The label read 2/5: 2 bucks held, price 5. With 10 more, 12 - 5 = 7; the next price, 12,
		// shows as 7/12.
		Eq(2, Level(UpgradeType.BonusCoin)); Eq(7, Gui.BucksAvailable);
		Is("7/12", "UpgradeBonusCoinBucksPrice");	// level 2: 3 of each, or 3*3 + 3
		Do("UpgradesUI CrossClicked", "DevButton", "DevPrize AwardAllClick", "DevPanel CrossClick");
		Do("HudUI SpecialCoinsClicked", "UpgradeXPCoinUpgradeButton");	// card 1: red Ring, Sword, Helmet
		Eq(2, Level(UpgradeType.XPCoin)); Eq(0, Prize(P.Sword, C.Red));
		Is("0/3", "UpgradeXPCoinPrize2Count"); Is("10", "UpgradeAvailCount");	// the ten cards still at level 1
		Do("UpgradeBonusCoin InfoClicked");
		Is("Bonus Coin", "PopUpTitle"); Is("When collected awards you: \n4 Coins,4 XP.", "PopUpBody");
		Do("PopUpUI OkClicked", "UpgradesUI TaggleClicked");
		Yes("UpgradesUpgradesTable"); No("UpgradesCoinsTable");
		Do("UpgradesUI CrossClicked");
		No("UpgradesUI");
		Done();
	}

	[Fact]
	public void CastleQuests()
	{
		Begin();
		// One diamond plus one awarded gives the 2 that cell 4 costs, leaving 0.
		Dev("Diamonds", 1);
		Do("HudUI PuzzlesBtnClicked", "QuestMap(Clone) BalaClicked");
		Yes("QuestMapBalaLock", "QuestArrowAbbott"); Is("Castle Locked!", "QuestPopUpTitle");
		Do("QuestPopUpUI OkClicked", "QuestMap(Clone) AbbottClicked", "AbbottCell0 UnlockCellClicked");
		Is("Castle Abbott", "UnlockQuestName"); Is("Not Enough Prizes!", "QuestPopUpTitle");	// 2 red pyramids asked, none had
		Do("QuestPopUpUI OkClicked", "AbbottCell4 UnlockCellClicked");	// 2 diamonds
		Eq(0, Gui.DiamondsAvailable); Is("Unlocked", "AbbottCell4Count");
		Do("UnlockPanel(Clone) CrossClick", "QuestMap(Clone) CrossClicked");
		// The rest: 2 of each prize, 10 bucks, 4 rainbow coins, 40 coins dropped, BonusCoin level 2 (5 bucks)
		Dev("Bucks", 13);
		Dev("Rainbow", 2);
		Do("DevButton", "DevPrize IncreaseClick", "DevPrize AwardAllClick", "DevScore IncreaseClick", "DevScore IncreaseClick");
		Do(Enumerable.Repeat("DevScore AwardClick", 13).Append("DevPanel CrossClick").ToArray());
		Do("HudUI SpecialCoinsClicked", "UpgradeBonusCoinBuyButton", "UpgradesUI CrossClicked", "HudUI PuzzlesBtnClicked", "QuestMap(Clone) AbbottClicked");
		// Unlocks every cell but 4, which was already unlocked, then waits 2 s.
		Do(new[] { 0, 1, 2, 3, 5, 6, 7, 8 }.Select(i => "AbbottCell" + i + " UnlockCellClicked").Append("wait 2").ToArray());
		Ok(CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleAbbott));
		Yes("UnlockQuestUnlockedBanner", "QuestArrowBala"); No("QuestMapBalaLock");
		Eq(0, Gui.BucksAvailable + Gui.RainbowCoinsAvailable + Prize(P.Pyramid, C.Red));
		Eq(40, Play.Find<CSGameManager>().numCoinsDropped);	// a threshold, not spent
		Do("UnlockPanel(Clone) CrossClick", "QuestMap(Clone) CrossClicked");
		Dev("Rainbow", 1);
		Dev("Level", 3);
		Do("PowerGroup RainbowClicked", "PowerGroup WallsClicked");
		Eq("WallsAnimationMegaLarge", Anim("Walls"));	// Abbott's perk: super walls
		// Reads Bala's second cell (inactive ones counted) and edits its requirement directly, so
		// the test needs no further setup.
		CSUnlockCellUI twin = Play.Find<CSQuestUI>().balaCells.GetComponentsInChildren<CSUnlockCellUI>(true)[1];
		twin.unlockType_ = CellUnlockType.Diamonds;	// two cells of 3 diamonds each
		twin.reqCount = 3;
		Dev("Diamonds", 3);
		// Cell 3 takes all 3 diamonds, so cell 1, asking another 3, fails.
		Do("HudUI PuzzlesBtnClicked", "QuestMap(Clone) BalaClicked", "BalaCell3 UnlockCellClicked", "BalaCell1 UnlockCellClicked");
		Eq(0, Gui.DiamondsAvailable); Is("Not Enough Diamonds!", "QuestPopUpTitle");
		Done();
	}

	[Fact]
	public void PrizesScreen()
	{
		Begin();
		In("TableGift");
		In("TableGift");
		Do("PrizesUIController OpenPrizesUI MenuUI");
		// Each of the two gifts added one coin: 150 + 2 = 152.
		Is("x1", "PyramidRedCount"); Is("x1", "PrincesCapGreenCount"); Is("152", "PrizesCoinsCount");
		Do("PyramidSellRed", "PyramidSellRed");	// the button is off at zero
		// Selling one red pyramid took the coins from 152 to 164.
		Eq(164, Coins); Eq(3, Gui.BucksAvailable);
		Is("x0", "PyramidRedCount"); Is("164", "PrizesCoinsCount");
		Do("PrizeRowPyramid BonusClicked");
		Is("Trade!", "PopUpTitle");
		Do("PopUpUI OkClicked", "PrizesScreen(Clone) CrossClick");
		Ok(!Play.Obj("PrizesScreen(Clone)")); Yes("MenuUI");
		Do("PrizesUIController OpenPrizesUI MenuUI", "key escape", "wait 0.1");	// the pop-up's close turned the back key on
		Ok(!Play.Obj("PrizesScreen(Clone)")); Yes("MenuUI"); Ok(!Play.Find<CSGameManager>().tableTapEnabled);
		Do("key escape", "key escape");
		Yes("QuitUI");
		Done();
	}

	[Fact]
	public void Wheel()
	{
		Begin();
		Do("Wheel OpenWheel");
		Ok(Play.Obj("WheelScreen(Clone)") && !CSHudUI.TableCamera.enabled && !Play.Find<CSGameManager>().tableTapEnabled);
		Do("Wheel CloseWheel");
		Ok(!Play.Obj("WheelScreen(Clone)") && CSHudUI.TableCamera.enabled);
		// After closing, the navigation stack's top is the menu.
		Yes("MenuUI"); Eq(Play.Obj("MenuUI"), CSNavigation.Instance.Top);
		Done();
	}

	[Fact]
	public void MenuBackKeyAndQuit()
	{
		Begin();
		Do("HudUI MenuClicked");
		Yes("MenuUI");
		Do("key escape");	// closes the top screen only
		No("MenuUI", "QuitUI");
		Do("HudUI SpecialCoinsClicked", "UpgradeBonusCoin InfoClicked", "key escape");	// a pop-up: it alone closes
		No("PopUpUI"); Yes("UpgradesUI");
		Do("key escape");
		No("UpgradesUI", "QuitUI");
		Do("HudUI ShowOutOfCoins", "wait 1", "key escape");	// closed by itself at the regen limit: nothing open
		No("OutOfCoinsUI"); Yes("QuitUI");
		Do("QuitUI CrossClick", "wait 0.1", "tap");
		No("QuitUI");
		// The URL is only checked in the captured output of Application.OpenURL; nothing is
		// opened.
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Games", Printed(() => Do("key escape", "QuitUI MoreGamesClick")));
		Do("tap", "QuitUI OkClick");	// no taps behind the dialog
		// Of the taps, only the one before the dialog reopened cost a coin: 150 - 1 = 149, written
		// by Quit's save.
		Ok(Engine.HasQuit); Eq(149, PlayerPrefs.GetInt(PContants.KEY_COINS_AVAILABLE));	// saved on quit
		Done();
	}

	[Fact]
	public void DevPanel()
	{
		Begin();
		Dev("Coins", 5);
		// 150 + 5 = 155.
		Hud("155");
		Dev("Level", 2);
		// Level 1 + 2 = 3.
		Is("Level:3", "LevelLabel");
		Do("DevButton", "DevPrizePopupHeart", "DevPrizeColorPopupBlue", "DevPrize IncreaseClick", "DevPrize AwardClick");
		// One increase step sets the amount to 2, and awarding it gives 2 blue hearts.
		Eq(2, Prize(P.Heart, C.Blue)); Is("2", "DevPrizeCurrent");
		Do("DevPrize AwardAllClick", "DevPrize SpawnClick");
		// Award all adds another 2 to every prize, so blue hearts go from 2 to 4 and red dragons
		// to 2.
		Eq(4, Prize(P.Heart, C.Blue)); Eq(2, Prize(P.Dragon, C.Red)); Ok(Play.Obj("prize_heart_blue(Clone)"));
		Do("DevScore IncreaseClick", "DevScore AwardClick", "DevPanel CrossClick");
		Is("3", "DevScoreCurrent"); No("DevPanel");
		Eq(3, PlayerPrefs.GetInt(PContants.KEY_TOTAL_COINS_DROPPED));
		Done();
	}

	[Fact]
	public void ChristmasEvent()
	{
		Begin();
		CSEventManager ev = CSEventManager.Instance;
		ev.awardStartMonth = ev.awardStartDay = 1; ev.awardEndMonth = 12; ev.awardEndDay = 31;	// on all year
		int santa = N("SantaGift");
		PlayerPrefs.SetFloat(PContants.KEY_PRIZE_DROP_PROGRESS, 99.5f);
		In("Coin");	// a gift; 60 more of progress bring an event item
		// Each coin is spawned anew from the gold coin prefab, so the table's own coins are not
		// used up.
		for (int i = 0; i < 60; i++)
			In("Coin", Gui.gold_coin_prefab);
		Eq(santa + 1, N("SantaGift")); Yes("Snow(Clone)");
		In("SantaGift");
		Yes("SantaBanner(Clone)"); Ok(!Play.Find<CSGameManager>().tableTapEnabled);
		// Drops every SantaGift off the left side, one a command, until none is left.
		while (N("SantaGift") > 0)
			Do("hit LeftCatcher SantaGift");
		No("Snow(Clone)");
		Do("SantaBanner(Clone) Close", "key escape");
		Yes("QuitChristmasItem");
		Do("QuitUI CrossClick");
		DateTime other = DateTime.Now.AddDays(2);	// off today
		ev.awardStartMonth = ev.awardEndMonth = other.Month; ev.awardStartDay = ev.awardEndDay = other.Day;
		Do("key escape");
		Yes("QuitUI"); No("QuitChristmasItem");
		Eq(CSShopUI.GetSaleMode() == SaleOffer.EventSale, On("HudEventSaleStrip"));
		Done();
	}

	[Fact]
	public void SmallSceneScripts()
	{
		Begin();
		// The scene's own script set the aspect, not the camera's default.
		Eq(1.6f, Camera.main.aspect);
		Collider coin = GameObject.FindGameObjectsWithTag("Coin").Last().GetComponent<Collider>();
		PhysicMaterial first = coin.material;
		Do("hit TableSurface Coin");
		Eq("TableSurfaceFriction", coin.material.name);
		Do("leave TableSurface Coin");
		Eq(first, coin.material);
		GameObject sparks = Spawn(Gui.gaint_coin_prefab).GetComponent<CSGiantCoin>().particlesSFX;
		Ok(!sparks.activeSelf);
		Do("hit giant_coin(Clone) Coin");
		Ok(sparks.activeSelf);
		Dev("Exp", 40);
		Eq("LevelUpAnimation", Anim("LevelUpUI"));
		Do("SlotUIController OpenSlotMachine", "SlotSpinButton", "wait 0.45");
		Yes("SlotLightsTop0", "SlotLightsBottom7"); No("SlotLightsTop1", "SlotLightsBottom0");
		Do("wait 8", "SlotMachine(Clone) CrossClicked", "PrizesUIController OpenPrizesUI none", "wait 0.1");
		Camera cells = Play.Obj("PrizesCellsCamera").GetComponent<Camera>();
		Ok(cells.enabled && cells.rect.width > 0 && cells.rect.height > 0);	// the list's own rect
		// Checks the Game scene here before the rest of the test loads other scenes.
		Done();

		Assert.Contains("Level :2  ''''''  XP:67", Printed(() => Start("Tools")));	// ClearPrefs
		Assert.Contains("OpenURL https://www.assetstore.unity3d.com/#/content/13868", Printed(() => Do("gui Asset Store Link")));
		Do("key n", "key n", "wait 5");
		// Checked to one decimal, since the object may not land exactly on 5.
		Assert.Equal(5f, Play.Obj("SeveralPositions").transform.position.x, 1);
		Do("key p", "key p", "wait 5");	// back to 5, then 0
		Assert.Equal(0f, Play.Obj("SeveralPositions").transform.position.x, 1);
		Do("RampChanger", "PuzzleCell");
		Yes("Ramp2", "PuzzleUnlockPanel"); No("Ramp1");
		Assert.NotEqual(Quaternion.identity, Play.Obj("RotatingObject").transform.rotation);
		Done();
	}
}
