/*
 * Each test starts a run with Play.Start, sets saves, fields or singletons directly, and drives
 * the game with Play.Do commands such as click, wait and quit. It then asserts on singleton state,
 * UILabel text, PlayerPrefs strings and Engine.Exceptions. Tests that restart on saved data write
 * PlayerPrefs, save, and start again with keepSaves so the same prefs file is read back. Random
 * outcomes are pinned by seeding UnityEngine.Random just before the action, and CSShopUI's private
 * static sale flag is cleared by reflection. All of this shares static state, so it relies on the
 * assembly-wide setting that turns off test parallelization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules the jobs rest on, each checked on the Game scene that Play.Start builds, with the values
/// the game's code computes.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Reads CSGUIManager.Instance on every use rather than storing it, so after a Play.Start it
	/// gives whatever Instance holds for the new run.
	/// </summary>
	static CSGUIManager Gui { get { return CSGUIManager.Instance; } }

	/// <summary>
	/// Throws if the named object has no UILabel, since GetComponent then returns null before .text
	/// is read.
	/// </summary>
	static string Text(string name) { return Play.Obj(name).GetComponent<UILabel>().text; }

	/// <summary>A next start after time away: the given saves are written, then the game starts on them.</summary>
	static void StartAfterAway(int coins, int regenLimit, int offlineLevel, double minutesAway)
	{
		// This first start only provides a fresh prefs file and loaded PlayerPrefs to write the
		// saves into.
		Play.Start();
		PlayerPrefs.SetInt(PContants.KEY_COINS_AVAILABLE, coins);
		PlayerPrefs.SetInt(PContants.KEY_COIN_REGEN_LIMIT, regenLimit);
		PlayerPrefs.SetInt(PContants.KEY_UPGRADES_LEVEL_OFFLINEREGENTIMER, offlineLevel);
		// The quit time is stored as DateTime.ToBinary text set minutesAway in the past, so the
		// next start sees that much time away.
		PlayerPrefs.SetString(PContants.KEY_PAUSEQUIT_TIME, DateTime.Now.AddMinutes(-minutesAway).ToBinary().ToString());
		// Writes the values to the file, so the PlayerPrefs.Reload inside the next Play.Start
		// reads them back.
		PlayerPrefs.Save();
		// keepSaves keeps PrefsFile, so this run starts on the values just written rather than on
		// a new file.
		Play.Start(keepSaves: true);
	}

	[Fact]
	public void LevelUpRaisesRequirementAndCarriesExcess()
	{
		Play.Start();
		// The wait lets the game's own frames act on the new progress; the level-up is checked
		// only after it.
		Gui.LevelUpCurProgress = 45;
		Play.Do("wait 0.1");
		// 40 + 40/2 + (int)(3.95*2) = 67; the 5 over 40 carries
		Assert.Equal(2, CSGUIManager.GameLevel);
		Assert.Equal(67, CSGUIManager.LevelUpReqProgress);
		Assert.Equal(5, Gui.LevelUpCurProgress);
		Assert.Equal(LevelUpPrizes.GiantCoin, Gui.LevelPrize);
		Assert.Equal("Level:2", Text("LevelLabel"));
		Assert.Equal("5/67", Text("LevelProgressLabel"));

		// exactly at the requirement levels up; going to level 4 the multiplier is 2: 100 + 100/4 + 8
		CSGUIManager.GameLevel = 3;
		// Sets up the boundary case where current progress equals the requirement exactly.
		CSGUIManager.LevelUpReqProgress = 100;
		Gui.LevelUpCurProgress = 100;
		Play.Do("wait 0.1");
		Assert.Equal(4, CSGUIManager.GameLevel);
		// 100 + 100/4 + 8 = 133.
		Assert.Equal(133, CSGUIManager.LevelUpReqProgress);
		// 100 - 100 leaves nothing to carry.
		Assert.Equal(0, Gui.LevelUpCurProgress);
		Assert.Equal(LevelUpPrizes.Plus1CoinRegen, Gui.LevelPrize);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void WelcomeBackTopsUpSavedCoinsToRegenLimit()
	{
		// A local function, because each StartAfterAway loads a new scene and the welcome UI must
		// be looked up again.
		CSWellComeBackUI Welcome() { return Play.Find<CSWellComeBackUI>(); }

		// 65 minutes at offline level 1 give 65/9 = 7 coins
		StartAfterAway(45, 50, 1, 65);   // 45 + 7 capped at 50; gained 5
		Assert.Equal(50, Gui.RegenLimit);
		Assert.Equal(50, Gui.CoinsAvailable);
		Assert.Equal("5", Welcome().offlineCoinsGained.text);

		StartAfterAway(30, 50, 1, 65);   // under the limit after the bonus
		// 30 + 7 = 37 stays under 50, so the full 7 is shown.
		Assert.Equal(37, Gui.CoinsAvailable);
		Assert.Equal("7", Welcome().offlineCoinsGained.text);

		StartAfterAway(60, 50, 1, 65);   // above the limit: kept, nothing gained
		Assert.Equal(60, Gui.CoinsAvailable);
		Assert.Equal("Regen Limit Full", Welcome().offlineCoinsGained.text);

		StartAfterAway(45, 42, 1, 65);   // a stored limit below 50 shifts: 42 -> 52
		Assert.Equal(52, Gui.RegenLimit);
		Assert.Equal(52, Gui.CoinsAvailable);
		// With the shifted limit of 52, 45 + 7 = 52 just reaches it, and the limit label reads
		// "<limit> Coins".
		Assert.Equal("52 Coins", Welcome().regenLimit.text);
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void OfflineCoinsFollowOfflineTimerUpgrade()
	{
		// minutes away / (10 - OfflineRegenTimer level), from 0 coins under a limit of 50
		foreach (var c in new (int level, double mins, int coins)[] { (1, 65, 7), (2, 65, 8), (5, 65, 13), (1, 8, 0), (2, 8, 1) })
		{
			// Integer division: 65/9 = 7, 65/8 = 8, 65/5 = 13, 8/9 = 0 and 8/8 = 1, each starting
			// from 0 coins under the limit of 50.
			StartAfterAway(0, 50, c.level, c.mins);
			Assert.Equal(c.coins, Gui.CoinsAvailable);
		}
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void SpecialCoinBucketsFollowWeights()
	{
		Play.Start();
		CSSpecialCoinsProbManager p = CSSpecialCoinsProbManager.Instance;
		// bonus [0,4), xp [4,6), giant [6,11), gift [11,12), shower [12,16), rainbow [16,21), bucks 21, diamond 22
		var buckets = new List<GameObject>();
		// The weights add up to 4+2+5+1+4+5+1+1 = 23, and list index n holds the prefab for draw
		// n, so the order here must match the manager's ranges.
		foreach (var (prefab, weight) in new[] { (p.bonusCoinPrefab, 4), (p.xpCoinPrefab, 2), (p.gaintCoinPrefab, 5), (p.giftCoinPrefab, 1),
			(p.showerCoinPrefab, 4), (p.rainbowCoinPrefab, 5), (p.bucksCoinPrefab, 1), (p.diamondCoinPrefab, 1) })
			buckets.AddRange(Enumerable.Repeat(prefab, weight));

		// the draws the manager will make, then the coins it picks for them
		UnityEngine.Random.InitState(11);
		// The upper bound is exclusive, so the draws run from 0 to 22.
		int[] draws = Enumerable.Range(0, 300).Select(i => UnityEngine.Random.Range(0, 23)).ToArray();
		// Makes sure all 23 indices occur, so every bucket boundary is checked at least once.
		Assert.Equal(23, draws.Distinct().Count());
		// Reseeding replays the same sequence, so the match holds only if each
		// GetRandomSpCoinPrefab call uses one Range(0, 23) draw.
		UnityEngine.Random.InitState(11);
		foreach (int n in draws)
			Assert.Same(buckets[n], p.GetRandomSpCoinPrefab());

		// Cave coins depend on colour alone, with no random draw.
		Assert.Same(p.bonusCoinPrefab, p.GetCaveCoin(PrizeColorType.Red));
		Assert.Same(p.bucksCoinPrefab, p.GetCaveCoin(PrizeColorType.Green));
		Assert.Same(p.diamondCoinPrefab, p.GetCaveCoin(PrizeColorType.Yellow));
		Assert.Same(p.rainbowCoinPrefab, p.GetCaveCoin(PrizeColorType.Blue));
	}

	[Fact]
	public void PrizeLookupByNameAndColour()
	{
		Play.Start();
		CSPrizesPool pool = CSPrizesPool.Instance;
		for (int t = 0; t < 10; t++)
			for (int c = 0; c < 4; c++)
			{
				// Names come from the enum names, lowercased; for example Dragon and Yellow give
				// "prize_dragon_yellow". The loops cover 10 prize types and 4 colours.
				string name = ("prize_" + (PrizeType)t + "_" + (PrizeColorType)c).ToLower();
				Assert.Equal(name, pool.GetPrizeGameObject((PrizeType)t, (PrizeColorType)c).name);
				// The string lookup also resolves a name that still carries the "(Clone)" suffix.
				Assert.Equal(name, pool.GetPrizeGameObject(name + "(Clone)").name);   // a saved table gift's name
			}
		// A name with the colour before the type is also accepted.
		Assert.Equal("prize_dragon_yellow", pool.GetPrizeGameObject("YellowDragon").name);
		// An unknown name yields null rather than throwing.
		Assert.Null(pool.GetPrizeGameObject("gold_coin_red"));
	}

	[Fact]
	public void PrizeScoreUpdatesMustStayAtOrAboveZero()
	{
		Play.Start();
		CSPrizesManager pm = CSPrizesManager.Instance;
		pm.UpdatePrizesScore(PrizeType.Heart, PrizeColorType.Yellow, UpdationType.Addition, 2);
		// Scores are kept per prize type as an array indexed by colour, where Yellow is index 2,
		// and are saved as comma-joined text.
		Assert.Equal(new[] { 0, 0, 2, 0 }, pm.GetPrizeScores(PrizeType.Heart));
		Assert.Equal("0,0,2,0", PlayerPrefs.GetString(PContants.KEY_PRIZES_SCORES_HEART));

		// An amount of zero is rejected.
		Assert.False(pm.IsValidUpdation(PrizeType.Heart, 2, UpdationType.Addition, 0));
		// Subtracting more than the 2 held would go below zero.
		Assert.False(pm.IsValidUpdation(PrizeType.Heart, 2, UpdationType.Subtraction, 3));
		// Ring's count at index 2 is 0, so subtracting 1 fails.
		Assert.False(pm.IsValidUpdation(PrizeType.Ring, 2, UpdationType.Subtraction, 1));   // another prize's count
		Assert.True(pm.IsValidUpdation(PrizeType.Heart, 2, UpdationType.Subtraction, 2));
		Assert.True(pm.IsValidUpdation(PrizeType.Heart, 2, UpdationType.Addition, -5));    // the sign is ignored

		pm.UpdatePrizesScore(PrizeType.Heart, PrizeColorType.Yellow, UpdationType.Subtraction, 3);   // rejected
		Assert.Equal(2, pm.GetPrizeScore(PrizeType.Heart, PrizeColorType.Yellow));
		// The sign is ignored here too: -2 subtracts 2, leaving 0.
		pm.UpdatePrizesScore(PrizeType.Heart, PrizeColorType.Yellow, UpdationType.Subtraction, -2);
		Assert.Equal(0, pm.GetPrizeScore(PrizeType.Heart, PrizeColorType.Yellow));
	}

	[Fact]
	public void UpgradeCardsAskPriceAndPrizesByLevel()
	{
		Play.Start();
		// Closes the welcome-back popup that a fresh start shows, so later clicks reach the HUD.
		Play.Do("click WelcomeBackUI CrossClicked");
		CSUpgradesManager up = CSUpgradesManager.Instance;
		// levels: bonus 1, xp 2, gift 3, shower 4, giant 5 (maxed)
		UpgradeType[] types = { UpgradeType.XPCoin, UpgradeType.GiftCoin, UpgradeType.ShowerCoin, UpgradeType.GiantCoin };
		// types[i] is upgraded i + 1 times from level 1: XP to 2, Gift to 3, Shower to 4 and Giant
		// to 5, while Bonus stays at 1.
		for (int i = 0; i < types.Length; i++)
			for (int k = 0; k <= i; k++)
				up.PerformUpgrade(types[i]);
		Gui.BucksAvailable = 20;
		// the XP card's three prizes at its count (3), the bonus card's missing its third
		CSUpgradeCell xp = Play.Obj("UpgradeXPCoin").GetComponent<CSUpgradeCell>();
		CSUpgradeCell bonus = Play.Obj("UpgradeBonusCoin").GetComponent<CSUpgradeCell>();
		foreach (var (t, c) in new[] { (xp.prizeType1, xp.prizeColor1), (xp.prizeType2, xp.prizeColor2), (xp.prizeType3, xp.prizeColor3) })
			CSPrizesManager.Instance.UpdatePrizesScore(t, c, UpdationType.Addition, 3);
		// The bonus card gets only its first two prizes, so it lacks the third.
		CSPrizesManager.Instance.UpdatePrizesScore(bonus.prizeType1, bonus.prizeColor1, UpdationType.Addition, 1);
		CSPrizesManager.Instance.UpdatePrizesScore(bonus.prizeType2, bonus.prizeColor2, UpdationType.Addition, 1);
		// Opens the upgrades panel so the cards fill their labels with the current counts and
		// prices.
		Play.Do("click HudUI SpecialCoinsClicked");

		// price = count*3 + level + 1 (19 shown as 20); count 1, 3, 5, 10
		Assert.Equal("20/5", Text("UpgradeBonusCoinBucksPrice"));
		// XP at level 2 with count 3 costs 3*3 + 2 + 1 = 12; Shower at level 4 with count 10 costs
		// 10*3 + 4 + 1 = 35.
		Assert.Equal("20/12", Text("UpgradeXPCoinBucksPrice"));
		Assert.Equal("20/20", Text("UpgradeGiftCoinBucksPrice"));
		Assert.Equal("20/35", Text("UpgradeShowerCoinBucksPrice"));
		Assert.Equal("1/1", Text("UpgradeBonusCoinPrize1Count"));
		Assert.Equal("3/3", Text("UpgradeXPCoinPrize1Count"));
		Assert.Equal("0/5", Text("UpgradeGiftCoinPrize1Count"));
		Assert.Equal("0/10", Text("UpgradeShowerCoinPrize1Count"));
		// A maxed card shows an empty count.
		Assert.Equal("", Text("UpgradeGiantCoinPrize1Count"));
		Assert.True(Play.Obj("UpgradeGiantCoinMaxedOut").activeSelf);
		// The reply shows the buy button is absent from the scene while the card is maxed.
		Assert.Equal("no object named UpgradeGiantCoinBuyButton", Play.Do("click UpgradeGiantCoinBuyButton"));	// maxed: no buy

		Play.Do("click UpgradeGiftCoinBuyButton");      // 20 bucks buy the price of 20
		Assert.Equal(4, up.GetUpgradeLevel(UpgradeType.GiftCoin));
		Assert.Equal(0, Gui.BucksAvailable);
		// At level 4 the count is 10, so the price is 10*3 + 4 + 1 = 35, and the 20 bucks were all
		// spent.
		Assert.Equal("0/35", Text("UpgradeGiftCoinBucksPrice"));

		Play.Do("click UpgradeBonusCoinUpgradeButton"); // one prize short: no upgrade
		Assert.Equal(1, up.GetUpgradeLevel(UpgradeType.BonusCoin));
		Play.Do("click UpgradeXPCoinUpgradeButton");    // each prize spends the count of level 2
		Assert.Equal(3, up.GetUpgradeLevel(UpgradeType.XPCoin));
		// Each of the three prizes drops from 3 to 3 - 3 = 0.
		Assert.Equal(0, CSPrizesManager.Instance.GetPrizeScore(xp.prizeType3, xp.prizeColor3));
		// The card now shows the count needed at level 3.
		Assert.Equal("0/5", Text("UpgradeXPCoinPrize1Count"));
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void CastleOpensOnlyWhenThePreviousIsComplete()
	{
		Play.Start();
		Play.Do("click WelcomeBackUI CrossClicked");
		CSQuestsManager q = CSQuestsManager.Instance;
		// All nine Bala cells are opened, but Abbott only gets cells 0 to 7, leaving cell 8
		// locked.
		for (int i = 0; i < 9; i++)
			q.UnlockQuestCell(QuestType.CastleBala, i);
		for (int i = 0; i < 8; i++)
			q.UnlockQuestCell(QuestType.CastleAbbott, i);
		CSUnlockCellUI last = CSQuestUI.Instance.GetCellModel(QuestType.CastleAbbott, 8);
		// Gives exactly the required count of cell 8's prize, so unlocking it should spend all of
		// it.
		CSPrizesManager.Instance.UpdatePrizesScore(last.prizeType, last.color_, UpdationType.Addition, last.reqCount);

		Play.Do("click HudUI PuzzlesBtnClicked");
		CSQuestMapUI map = CSQuestMapUI.Instance;
		Assert.True(q.IsQuestLocked(QuestType.CastleAbbott));   // its last cell is locked
		Assert.True(q.IsQuestUnlocked(QuestType.CastleBala));
		Assert.True(map.BalaLock.activeSelf);
		Assert.False(map.HissarLock.activeSelf);
		Play.Do("click QuestMap(Clone) BalaClicked");
		// The unlock UI stays off, and the reply to "show" carries the popup text instead.
		Assert.False(CSQuestUI.Instance.unlockUI);
		Assert.Contains("Complete previous castle to unlock.", Play.Do("show"));

		// Dismisses the popup, opens Abbott and unlocks its last cell.
		Play.Do("click QuestPopUpUI OkClicked", "click QuestMap(Clone) AbbottClicked", "click AbbottCell8 UnlockCellClicked");
		Assert.True(q.IsQuestUnlocked(QuestType.CastleAbbott));
		Assert.False(map.BalaLock.activeSelf);
		Assert.Equal(0, CSPrizesManager.Instance.GetPrizeScore(last.prizeType, last.color_));
		// The Abbott cells are saved as nine comma-joined flags.
		Assert.Equal("1,1,1,1,1,1,1,1,1", PlayerPrefs.GetString(PContants.KEY_QUEST_CELLS_ABBOTT));
		// Lets the frames after the unlock run, so any error in them is counted in
		// Engine.Exceptions.
		Play.Do("wait 2");
		Assert.Equal(0, Engine.Exceptions);
	}

	[Fact]
	public void SlotPaysBestMatchingLine()
	{
		Play.Start();
		Play.Do("click WelcomeBackUI CrossClicked", "click SlotUIController OpenSlotMachine");
		// Each spin costs 1 buck, as the bucks check below subtracts, so 10 is enough for the six
		// cases.
		Gui.BucksAvailable = 10;
		// seeds whose outcome (the wheels' stops) is given; Lemon 0, Melon 40, Bar 80, Orange 200
		var cases = new (int seed, string wheels, int rainbow, int diamonds, int bucks, int coins)[] {
			(1703, "0|0|0", 15, 0, 0, 0),   // the triple beats the double
			(115, "0|0|40", 2, 0, 0, 0),
			(35, "80|0|0", 0, 1, 0, 0),        // lemons not on the first two wheels
			(4988, "40|40|40", 0, 0, 20, 0),
			(1291, "0|40|0", 0, 0, 0, 2),      // no line: 2 coins
			(1373, "200|200|0", 0, 0, 0, 2) };
		foreach (var c in cases)
		{
			// A snapshot taken before each spin, so payouts are checked as differences.
			int rainbow = Gui.RainbowCoinsAvailable, diamonds = Gui.DiamondsAvailable, bucks = Gui.BucksAvailable, coins = Gui.CoinsAvailable;
			// Seeding right before the click fixes the wheels' stops for this case.
			UnityEngine.Random.InitState(c.seed);
			Play.Do("click SlotSpinButton");
			Assert.Equal(c.wheels, string.Join("|", Enumerable.Range(1, 3).Select(i => Play.Obj("SlotWheel" + i).GetComponent<CSSlotWheelScript>().endPosition)));
			// Gives the wheels time to stop and the payout to be applied.
			Play.Do("wait 8");
			Assert.Equal(rainbow + c.rainbow, Gui.RainbowCoinsAvailable);
			Assert.Equal(diamonds + c.diamonds, Gui.DiamondsAvailable);
			Assert.Equal(bucks - 1 + c.bucks, Gui.BucksAvailable);
			Assert.Equal(coins + c.coins, Gui.CoinsAvailable);
			// The label shows "x" followed by the total paid across all four currencies.
			Assert.Equal("x" + (c.rainbow + c.diamonds + c.bucks + c.coins), Text("SlotPrizeAmount"));
		}
		Assert.Equal(0, Engine.Exceptions);
	}

	/// <summary>The shop decides its sale mode once a run; this lets the next ask decide again.</summary>
	static void RedecideSale()
	{
		// If the field is missing, GetField returns null and SetValue throws.
		typeof(CSShopUI).GetField("saleDecided", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void ShopSaleModePicksProductAndCredit()
	{
		Play.Start();
		Play.Do("click WelcomeBackUI CrossClicked");
		// On days without the event, the expected mode depends on whether today is a weekend.
		bool weekend = DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday;
		try
		{
			foreach (bool eventOn in new[] { true, false })
			{
				// The sale window is a single day, today or tomorrow, so only the first pass is
				// inside it.
				DateTime day = eventOn ? DateTime.Today : DateTime.Today.AddDays(1);
				CSEventManager ev = CSEventManager.Instance;
				ev.saleStartMonth = ev.saleEndMonth = day.Month;
				ev.saleStartDay = ev.saleEndDay = day.Day;
				RedecideSale();
				// The event sale takes precedence over the weekend sale.
				SaleOffer mode = eventOn ? SaleOffer.EventSale : weekend ? SaleOffer.WeekendSale : SaleOffer.None;
				Assert.Equal(mode, CSShopUI.GetSaleMode());
				Play.Do("click HudUI CoinShopClicked none");
				Assert.Equal(eventOn, Play.Obj("ShopEventSaleStrip").activeSelf);
				Assert.Equal(mode == SaleOffer.WeekendSale, Play.Obj("ShopWeekendSaleStrip").activeSelf);
				Assert.Equal(eventOn, Play.Obj("ShopCell310CoinsEventAmount").activeSelf);
				Assert.Equal(mode == SaleOffer.WeekendSale, Play.Obj("ShopCell310CoinsWeekendPrice").activeSelf);

				// The tag for the mode is part of the product id; the id queued with Store.PayNext
				// must match the one the shop asks for.
				string tag = eventOn ? "s50" : weekend ? "s20" : "s0";
				int coins = Gui.CoinsAvailable, bucks = Gui.BucksAvailable;
				Store.PayNext("com.brivonia.coin.rainbow.google." + tag + (eventOn ? "_a465" : "_a310"));
				Play.Do("click ShopUI Buy310Coins");
				// During the event the same purchase credits 465 coins instead of 310.
				Assert.Equal(coins + (eventOn ? 465 : 310), Gui.CoinsAvailable);
				Assert.Equal("Thank you. Your purchase was successful.", Text("ShopStatusLabel"));
				Store.PayNext("com.brivonia.coin.rainbow.bucks.google." + tag + (eventOn ? "_a15" : "_a10"));
				Play.Do("click ShopUI Buy10Bucks");
				Assert.Equal(bucks + (eventOn ? 15 : 10), Gui.BucksAvailable);
				// Closes the shop before the next pass opens it again.
				Play.Do("click ShopUI CrossClick");
			}
			Assert.True(Gui.IsPayingUser);
			Assert.Equal("TRUE", PlayerPrefs.GetString(PContants.KEY_USER_DID_ANY_PURCHASE));
			Assert.Equal(0, Engine.Exceptions);
		}
		finally
		{
			// Runs even when an assert fails, so the next test decides the sale mode afresh.
			RedecideSale();
		}
	}

	[Fact]
	public void PlayerPrefsXRoundTripsThroughTheSaveFile()
	{
		Play.Start();
		CSPlayerPrefsX.SetIntArray("t_ints", new[] { 3, -1, 0, 12 });
		// An empty array is stored so it can be told apart from a missing key.
		CSPlayerPrefsX.SetIntArray("t_none", new int[0]);
		CSPlayerPrefsX.SetVector3("t_pos", new Vector3(1.5f, -2.25f, 0.001f));
		CSPlayerPrefsX.SetQuaternion("t_rot", Quaternion.Euler(10, 20, 30));
		CSPlayerPrefsX.SetBool("t_off", false);
		CSPlayerPrefsX.SetBool("t_on", true);
		PlayerPrefs.Save();
		// Save followed by Reload makes the reads below come from the file rather than from
		// memory.
		PlayerPrefs.Reload();

		// A missing key gives the default value repeated for the given length: three 7s.
		Assert.Equal(new[] { 7, 7, 7 }, CSPlayerPrefsX.GetIntArray("t_missing", 7, 3));
		// A stored array comes back as it was, with the default and length ignored.
		Assert.Equal(new[] { 3, -1, 0, 12 }, CSPlayerPrefsX.GetIntArray("t_ints", 7, 9));
		// A stored empty array stays empty and is not filled with defaults.
		Assert.Empty(CSPlayerPrefsX.GetIntArray("t_none", 7, 3));
		Assert.Equal(new Vector3(1.5f, -2.25f, 0.001f), CSPlayerPrefsX.GetVector3("t_pos"));
		Assert.Equal(Quaternion.Euler(10, 20, 30), CSPlayerPrefsX.GetQuaternion("t_rot"));
		Assert.False(CSPlayerPrefsX.GetBool("t_off", true));
		Assert.True(CSPlayerPrefsX.GetBool("t_on", false));
		// A missing bool returns the default passed in.
		Assert.True(CSPlayerPrefsX.GetBool("t_missing", true));
	}

	[Fact]
	public void SavedTableItemsComeBackIncludingEventItems()
	{
		Play.Start();
		Play.Do("click WelcomeBackUI CrossClicked");
		// Event items and a prize are placed at chosen positions and rotations so their restore
		// can be checked exactly.
		Object.Instantiate(Gui.event_candy_prefab, new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0));
		Object.Instantiate(Gui.event_hat_prefab, new Vector3(-4, 5, 6), Quaternion.identity);
		Object.Instantiate(CSPrizesPool.Instance.GetPrizeGameObject(PrizeType.Dragon, PrizeColorType.Blue), new Vector3(7, 8, 9), Quaternion.identity);
		string[] tags = { "Coin", "BonusCoin", "RainbowCoin", "TableGift", "SantaGift" };
		int[] counts = tags.Select(Play.Count).ToArray();
		string[] gifts = Gifts();

		// Ends the run; the next start with keepSaves must rebuild the table from what was saved.
		Play.Do("quit");
		Play.Start(keepSaves: true);
		Assert.Equal(counts, tags.Select(Play.Count).ToArray());
		Assert.Equal(gifts, Gifts());
		GameObject candy = Found("candy(Clone)", new Vector3(1, 2, 3));
		Assert.Equal(Quaternion.Euler(0, 90, 0), candy.transform.rotation);
		Found("hat(Clone)", new Vector3(-4, 5, 6));
		Found("prize_dragon_blue(Clone)", new Vector3(7, 8, 9));
		Assert.Equal(0, Engine.Exceptions);
	}

	static string[] Gifts()
	{
		// Strips "(Clone)" and sorts, so the gifts compare as a set of names regardless of scene
		// order.
		return GameObject.FindGameObjectsWithTag("TableGift").Select(g => g.name.Replace("(Clone)", "")).OrderBy(n => n).ToArray();
	}

	static GameObject Found(string name, Vector3 position)
	{
		// Prize names are searched under the TableGift tag and all other names under SantaGift;
		// Vector3.Equals compares exactly, with no tolerance.
		GameObject go = GameObject.FindGameObjectsWithTag(name.StartsWith("prize") ? "TableGift" : "SantaGift")
			.FirstOrDefault(g => g.name == name && g.transform.position.Equals(position));
		// The message names the item and position that were not found.
		Assert.True(go != null, name + " at " + position + " is not on the table");
		return go;
	}
}
