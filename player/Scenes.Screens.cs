/*
 * Builds the Game scene's screens as top-level objects and points each screen script at its
 * labels, sprites, tweens, buttons and sibling screens. It then deactivates every screen except
 * the two pop-ups and the dev button. The helpers below build repeated pieces: back-close
 * behaviour, fading status labels, popup lists whose entries are clickable objects, shop packs and
 * upgrade cards. Fields that need the game manager or the GUI manager are filled in a Later
 * callback, because the table part builds those after this one.
 */
using UnityEngine;

/// <summary>
/// The Game scene's screens: menu, shop, out of coins, earn, welcome back, upgrades, quit, buy bucks,
/// pop-ups and the dev panel. The screens start hidden (the pop-ups hide themselves in Awake); the game opens them.
/// </summary>
public static partial class Scenes
{
	static void BuildScreens()
	{
		// Menu and earn screen: closed by their back button.
		GameObject menu = Obj("MenuUI");
		BackClose(menu, true);
		Label("MenuTitle", menu, "Menu");
		GameObject earn = Obj("EarnCoinsUI");
		BackClose(earn, true);
		Label("EarnCoinsTitle", earn, "Earn Coins");

		// Shop
		GameObject shop = Obj("ShopUI");
		CSShopUI shopUI = Add<CSShopUI>(shop);
		// noVideosLbl holds the label's TweenAlpha, not the UILabel itself.
		shopUI.noVideosLbl = FadingLabel("ShopStatusLabel", shop);
		shopUI.eventSaleStrip = Label("ShopEventSaleStrip", shop, "Christmas Sale! +50% on every pack").gameObject;
		shopUI.weekendSaleStrip = Label("ShopWeekendSaleStrip", shop, "Weekend Sale! 20% Off").gameObject;
		shopUI.statsController = Stats("Shop", shop, false);
		// Twelve packs in order. Each event amount is half again the normal one (50 to 75, 310 to
		// 465), and only the three $0.99 packs have no weekend price.
		shopUI.cellControllers = new CSShopCell[]
		{
			ShopCell("50Coins", shop, "50 Coins", "75 Coins", "$0.99", false),
			ShopCell("310Coins", shop, "310 Coins", "465 Coins", "$4.99", true),
			ShopCell("800Coins", shop, "800 Coins", "1200 Coins", "$9.99", true),
			ShopCell("2200Coins", shop, "2200 Coins", "3300 Coins", "$19.99", true),
			ShopCell("2RainbowCoins", shop, "2 Rainbow Coins", "3 Rainbow Coins", "$0.99", false),
			ShopCell("10RainbowCoins", shop, "10 Rainbow Coins", "15 Rainbow Coins", "$3.99", true),
			ShopCell("10Bucks", shop, "10 Bucks", "15 Bucks", "$1.99", true),
			ShopCell("30Bucks", shop, "30 Bucks", "45 Bucks", "$4.99", true),
			ShopCell("80Bucks", shop, "80 Bucks", "120 Bucks", "$9.99", true),
			ShopCell("4Diamonds", shop, "4 Diamonds", "6 Diamonds", "$0.99", false),
			ShopCell("30Diamonds", shop, "30 Diamonds", "45 Diamonds", "$4.99", true),
			ShopCell("100Diamonds", shop, "100 Diamonds", "150 Diamonds", "$11.99", true),
		};
		// The loading indicator is a child of the shop and is itself inactive, so showing the shop
		// leaves it hidden.
		CSLoadingUI loader = Add<CSLoadingUI>(Obj("ShopLoader", shop));
		loader.loading = Label("ShopLoaderLabel", loader.gameObject, "Loading");
		loader.gameObject.SetActive(false);
		shopUI.loader_ref = loader;

		// Out of coins
		GameObject outOfCoins = Obj("OutOfCoinsUI");
		CSOutOfCoinsUI outOfCoinsUI = Add<CSOutOfCoinsUI>(outOfCoins);
		BackClose(outOfCoins, true);
		// The out-of-coins script holds the shop and earn-coins screen objects themselves;
		// crazyRotateUI is the earn screen.
		outOfCoinsUI.shopUI = shop;
		outOfCoinsUI.crazyRotateUI = earn;
		outOfCoinsUI.noVideosLbl = FadingLabel("OutOfCoinsStatusLabel", outOfCoins);
		outOfCoinsUI.timerLbl = Label("OutOfCoinsTimer", outOfCoins);
		outOfCoinsUI.earnBtnBg = Sprite("OutOfCoinsEarnButton", outOfCoins);
		// earnBtn and earnBtnBg are the same object, held once as a GameObject and once as its
		// sprite.
		outOfCoinsUI.earnBtn = outOfCoinsUI.earnBtnBg.gameObject;

		// Welcome back
		GameObject welcome = Obj("WelcomeBackUI");
		CSWellComeBackUI welcomeUI = Add<CSWellComeBackUI>(welcome);
		BackClose(welcome, true);
		welcomeUI.offlineCoinsGained = Label("WelcomeBackCoinsGained", welcome);
		welcomeUI.min = Label("WelcomeBackOfflineTimer", welcome);
		welcomeUI.sec = Label("WelcomeBackOnlineTimer", welcome);
		welcomeUI.regenLimit = Label("WelcomeBackRegenLimit", welcome);
		welcomeUI.animal = Sprite("WelcomeBackAnimal", welcome);
		welcomeUI.christmasItem = Label("WelcomeBackChristmasItem", welcome, "Christmas Gift!").gameObject;

		// Upgrades: two tabs of cards, each card with its three prizes
		GameObject upgrades = Obj("UpgradesUI");
		CSUpgradesUI upgradesUI = Add<CSUpgradesUI>(upgrades);
		BackClose(upgrades, true);
		// The cards sit under two tables. Only the coins table starts active, so the Special Coins
		// tab's cards show first.
		upgradesUI.cellsCamera = Obj("UpgradesCellsCamera", upgrades);
		Add<UIDraggableCamera>(upgradesUI.cellsCamera);
		GameObject tabs = Obj("UpgradesTabs", upgrades);
		upgradesUI.tabAnim = Tween<TweenScale>(tabs, 0.3f);
		upgradesUI.tabAnim.from = new Vector3(0.8f, 0.8f, 1f);
		upgradesUI.specialCoinTab = Label("UpgradesCoinsTab", tabs, "Special Coins").gameObject;
		upgradesUI.specialUpgradesTab = Label("UpgradesUpgradesTab", tabs, "Special Upgrades").gameObject;
		upgradesUI.specialCoinsTable = Obj("UpgradesCoinsTable", upgrades);
		upgradesUI.specialUpgradesTable = Obj("UpgradesUpgradesTable", upgrades);
		UpgradeType[] coinTypes = { UpgradeType.BonusCoin, UpgradeType.XPCoin, UpgradeType.GiftCoin, UpgradeType.ShowerCoin,
			UpgradeType.GiantCoin, UpgradeType.RegenCoin, UpgradeType.BucksCoin, UpgradeType.DiamondCoin };
		UpgradeType[] upgradeTypes = { UpgradeType.SpecialChip, UpgradeType.GiftRegen, UpgradeType.OnlineRegenTimer, UpgradeType.OfflineRegenTimer };
		upgradesUI.specialCoinControllers = new CSUpgradeCell[coinTypes.Length];
		// Card numbers run on across both tables: 0 to 7 for the coins, 8 to 11 for the upgrades.
		// The twelve cards therefore take prizes 0 to 35 with no overlap.
		for (int i = 0; i < coinTypes.Length; i++)
			upgradesUI.specialCoinControllers[i] = UpgradeCard(coinTypes[i], i, upgradesUI.specialCoinsTable, upgrades);
		upgradesUI.specialUpgradeControllers = new CSUpgradeCell[upgradeTypes.Length];
		for (int i = 0; i < upgradeTypes.Length; i++)
			upgradesUI.specialUpgradeControllers[i] = UpgradeCard(upgradeTypes[i], coinTypes.Length + i, upgradesUI.specialUpgradesTable, upgrades);
		upgradesUI.specialUpgradesTable.SetActive(false);

		// Quit
		GameObject quit = Obj("QuitUI");
		Add<CSQuitUI>(quit).christmasItem = Label("QuitChristmasItem", quit, "Christmas Gift!").gameObject;
		BackClose(quit, true);
		Label("QuitQuestion", quit, "Do you want to quit?");

		// Buy bucks
		GameObject buyBucks = Obj("BuyBucksUI");
		CSBuyBucksUI buyBucksUI = Add<CSBuyBucksUI>(buyBucks);
		buyBucksUI.menuUI_ = menu;
		Label("BuyBucksTitle", buyBucks, "Out of Bucks");
		// videoLabel takes the fading label's UILabel, whereas the shop and out-of-coins scripts
		// take its tween.
		buyBucksUI.videoLabel = FadingLabel("BuyBucksVideoLabel", buyBucks).GetComponent<UILabel>();

		// Pop-ups: built shown, they hide themselves in Awake
		GameObject popUp = Obj("PopUpUI");
		CSPopUpUI popUpUI = Add<CSPopUpUI>(popUp);
		popUpUI.titleLbl = Label("PopUpTitle", popUp);
		popUpUI.bodyLbl = Label("PopUpBody", popUp);
		GameObject questPopUp = Obj("QuestPopUpUI");
		CSQuestPopUpUI questPopUpUI = Add<CSQuestPopUpUI>(questPopUp);
		questPopUpUI.titleLbl = Label("QuestPopUpTitle", questPopUp);
		questPopUpUI.bodyLbl = Label("QuestPopUpBody", questPopUp);

		// Dev panel and the button that opens it
		GameObject dev = Obj("DevPanel");
		Add<CSDevController>(dev);
		CSDevIteams devItems = Add<CSDevIteams>(Obj("DevItems", dev));
		// The item popup lists six fields. The prize and colour popups list every name of their
		// enums, in declaration order.
		devItems.itemPopup = Popup("DevItemPopup", devItems.gameObject, devItems, "ItemChanged", "Coins", "Diamonds", "Bucks", "Rainbow", "Level", "Exp");
		devItems.updateAmountLbl = Label("DevItemsAmount", devItems.gameObject);
		devItems.curAmountLbl = Label("DevItemsCurrent", devItems.gameObject);
		CSDevPrize devPrize = Add<CSDevPrize>(Obj("DevPrize", dev));
		devPrize.prizePopup = Popup("DevPrizePopup", devPrize.gameObject, devPrize, "PrizeChanged", System.Enum.GetNames(typeof(PrizeType)));
		devPrize.colorPopup = Popup("DevPrizeColorPopup", devPrize.gameObject, devPrize, "ColorChanged", System.Enum.GetNames(typeof(PrizeColorType)));
		devPrize.updateAmountLbl = Label("DevPrizeAmount", devPrize.gameObject);
		devPrize.curAmountLbl = Label("DevPrizeCurrent", devPrize.gameObject);
		CSDevScore devScore = Add<CSDevScore>(Obj("DevScore", dev));
		devScore.updateAmountLbl = Label("DevScoreAmount", devScore.gameObject);
		devScore.curAmountLbl = Label("DevScoreCurrent", devScore.gameObject);
		// The dev button is built outside the dev panel and keeps that panel as devDlg; the loop
		// below leaves the button active.
		CSDevEnabler devEnabler = Add<CSDevEnabler>(Obj("DevButton"));
		devEnabler.isDevEnabled = true;
		devEnabler.devDlg = dev;

		// The pop-ups and the dev button are absent from this list and stay active.
		foreach (GameObject screen in new[] { menu, earn, shop, outOfCoins, welcome, upgrades, quit, buyBucks, dev })
			screen.SetActive(false);

		// The game manager and GUI manager come from the table part. One throws
		// KeyNotFoundException if either is missing when this runs.
		Later(() =>
		{
			shopUI.game_manager_ref = One<CSGameManager>();
			shopUI.guiManager_ref = One<CSGUIManager>();
			welcomeUI.game_manager_ref = One<CSGameManager>();
			welcomeUI.guiManager_ref = One<CSGUIManager>();
		});
	}

	/// <summary>
	/// Every call in this file passes true for enableTap.
	/// </summary>
	static void BackClose(GameObject screen, bool enableTap)
	{
		Add<CSBackBtnClose>(screen).enableTap = enableTap;
	}

	/// <summary>A status label that fades out when its script plays it.</summary>
	static TweenAlpha FadingLabel(string name, GameObject parent)
	{
		// Fades from fully opaque to transparent over three seconds; Program's show skips labels
		// whose alpha has reached 0.
		TweenAlpha fade = Tween<TweenAlpha>(Label(name, parent).gameObject, 3f);
		fade.from = 1f;
		fade.to = 0f;
		return fade;
	}

	/// <summary>A popup list showing its first item, with an object per item (the list's name + the item) that selects it.</summary>
	static UIPopupList Popup(string name, GameObject parent, MonoBehaviour owner, string onChange, params string[] items)
	{
		UIPopupList list = Add<UIPopupList>(Obj(name, parent));
		// The list starts on its first item, so at least one item is needed; an empty list throws
		// IndexOutOfRangeException.
		list.value = items[0];
		foreach (string item in items)
		{
			// Each entry object is named by the list name plus the item, e.g. DevItemPopupCoins, a
			// name the click command can address.
			PopupItem entry = Add<PopupItem>(Obj(name + item, list.gameObject));
			entry.list = list;
			entry.item = item;
			// All entries of a list share the owner's handler; they differ only in the item they
			// write into the list.
			entry.onChange = new EventDelegate(owner, onChange);
		}
		return list;
	}

	/// <summary>An entry of a popup list's menu: a click selects it and calls the list's On Value Change.</summary>
	class PopupItem : MonoBehaviour
	{
		public UIPopupList list;
		public string item;
		public EventDelegate onChange;

		void OnClick()
		{
			// The value is set before the handler runs, so the handler reads the newly chosen
			// item.
			list.value = item;
			onChange.Execute();
		}
	}

	/// <summary>A shop pack: its normal and event-sale art, and its price strips (weekend ones for packs with a weekend product).</summary>
	static CSShopCell ShopCell(string pack, GameObject shop, string amount, string eventAmount, string price, bool weekendSale)
	{
		string name = "ShopCell" + pack;
		CSShopCell cell = Add<CSShopCell>(Obj(name, shop));
		cell.saleNoneObj = Label(name + "Amount", cell.gameObject, amount).gameObject;
		cell.saleEventObj = Label(name + "EventAmount", cell.gameObject, eventAmount + " (+50%)").gameObject;
		cell.nonWeekendSaleObj = Label(name + "Price", cell.gameObject, price).gameObject;
		// Packs without a weekend product get no weekend price object, so their weekendSaleObj
		// stays unset; nonWeekSaleCell marks them.
		cell.nonWeekSaleCell = !weekendSale;
		if (weekendSale)
			cell.weekendSaleObj = Label(name + "WeekendPrice", cell.gameObject, price + " (20% Off)").gameObject;
		return cell;
	}

	/// <summary>
	/// An upgrade card; card number n asks for the prizes 3n, 3n+1 and 3n+2 of the 40 (type = p % 10,
	/// colour = p / 10), so no two cards share a prize. The count labels stay when a maxed card
	/// destroys its upgrading widgets, and its Buy and Upgrade buttons go with them.
	/// </summary>
	static CSUpgradeCell UpgradeCard(UpgradeType type, int n, GameObject table, GameObject upgradesUI)
	{
		string name = "Upgrade" + type;
		GameObject go = Obj(name, table);
		CSUpgradeCell cell = Add<CSUpgradeCell>(go);
		cell.upgradesUI = upgradesUI;
		cell.myUpgradeType_ = type;
		// One star per level up to Maxed, all hidden at first.
		cell.stars = new GameObject[(int)UpgradeLevel.Maxed];
		for (int i = 0; i < cell.stars.Length; i++)
		{
			cell.stars[i] = Sprite(name + "Star" + (i + 1), go, "star").gameObject;
			cell.stars[i].SetActive(false);
		}
		// A 0.5-second clip named after the card, e.g. UpgradeBonusCoinUpgraded.
		cell.upgradeAnimation = Add<Animation>(go);
		cell.upgradeAnimation.AddClip(name + "Upgraded", 0.5f);
		cell.maxedOut = Label(name + "MaxedOut", go, "Maxed Out").gameObject;
		cell.maxedOut.SetActive(false);

		cell.upgradingWidgets = Obj(name + "Widgets", go);
		cell.amountLbl = Label(name + "BucksPrice", cell.upgradingWidgets);
		cell.upgradeBtnBg = PrefabButton(name + "UpgradeButton", cell.upgradingWidgets, cell, "UpgradeClicked");
		cell.upgradeBtn = cell.upgradeBtnBg.gameObject;
		// The arrow on the upgrade button bobs 5 units between y -1 and y 4. It is placed at its
		// start point so it does not jump when the tween is first enabled.
		TweenPosition arrow = Tween<TweenPosition>(Sprite(name + "UpgradeArrow", cell.upgradeBtn).gameObject);
		arrow.style = UITweener.Style.PingPong;
		arrow.from = new Vector3(43.3f, -1f, 0f);
		arrow.to = new Vector3(43.3f, 4f, 0f);
		arrow.transform.localPosition = arrow.from;
		cell.buyBtn = PrefabButton(name + "BuyButton", cell.upgradingWidgets, cell, "BuyClicked").gameObject;

		// The count labels go under the card itself, and the ticks under the widgets object.
		UILabel[] counts = new UILabel[3];
		GameObject[] ticks = new GameObject[3];
		for (int k = 0; k < 3; k++)
		{
			counts[k] = Label(name + "Prize" + (k + 1) + "Count", go);
			ticks[k] = Sprite(name + "Prize" + (k + 1) + "Tick", cell.upgradingWidgets, "tick").gameObject;
		}
		// Worked example: card 3 takes prizes 9, 10 and 11, which are type 9 in colour 0 and then
		// types 0 and 1 in colour 1. Card 4 takes types 2, 3 and 4 in colour 1.
		cell.prizeType1 = (PrizeType)((3 * n) % 10);
		cell.prizeColor1 = (PrizeColorType)(3 * n / 10);
		cell.prizeType2 = (PrizeType)((3 * n + 1) % 10);
		cell.prizeColor2 = (PrizeColorType)((3 * n + 1) / 10);
		cell.prizeType3 = (PrizeType)((3 * n + 2) % 10);
		cell.prizeColor3 = (PrizeColorType)((3 * n + 2) / 10);
		cell.countLbl1 = counts[0];
		cell.countLbl2 = counts[1];
		cell.countLbl3 = counts[2];
		cell.tick1 = ticks[0];
		cell.tick2 = ticks[1];
		cell.tick3 = ticks[2];
		return cell;
	}
}
