/*
 * Sells currency packs through Unity IAP and runs the shop screen. A sale mode is chosen once per
 * run and kept in static fields: an active event sale wins, otherwise Saturday or Sunday gives the
 * weekend sale, else none. The cells, the sale strips and the product id behind each buy button
 * all follow that mode. A buy button sends an id and price to Purchase, which shows the loader and
 * asks CSIAPPurchaser to buy. Its listener lists, hooked up by Initialize, call back into
 * PurchaseComplete or a failure handler, and every outcome is reported through one fading status
 * label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class CSShopUI : MonoBehaviour
{
    /// <summary>
    /// Static, so the id and price of the last started purchase are shared by every shop instance;
    /// both are set in Purchase just before the store request.
    /// </summary>
    static string currentPid = string.Empty;
    public CSGameManager game_manager_ref;

    public TweenAlpha noVideosLbl;

    public CSGUIManager guiManager_ref;

    static float currentItemPrice;

    public CSHudUI hud_manager;
    public CSLoadingUI loader_ref;

    public GameObject previousUI;

    public GameObject cellsRoot;

    public CSShopStats statsController;

    public static bool showCoins = true;

    /// <summary>
    /// Read by OnEnable, every Buy method and PurchaseComplete. It is only valid once
    /// DecideSaleMode has run, through Initialize or GetSaleMode.
    /// </summary>
    static SaleOffer saleMode_;

    public CSShopCell[] cellControllers;

    public string googleKey = "YOUR_GOOGLE_PLAY_KEY";

    public GameObject eventSaleStrip;
    public GameObject weekendSaleStrip;

    /// <summary>
    /// Caches the sale decision for the whole run, so a day change or an event that starts or ends
    /// later is not picked up until the static state is reset.
    /// </summary>
    static bool saleDecided = false;

    static Dictionary<string, int> dd;

    /// <summary>
    /// Raised after a completed purchase with the kind of check listeners should run.
    /// </summary>
    public static event ItemAwarded OnItemAwarded;

    /// <summary>
    /// Connects this shop's handlers to the purchaser's static listener lists and makes sure a sale
    /// mode exists before OnEnable reads it.
    /// </summary>
    public void Initialize()
    {
        CSIAPPurchaser.networkUnavailableListeners += NetworkUnavailable;
        CSIAPPurchaser.purchasesDisabledListeners += PurchasesDisabled;
        CSIAPPurchaser.purchaseSuccessListeners += PurchaseComplete;
        CSIAPPurchaser.purchaseFailedListeners += PurchaseFailed;
        CSIAPPurchaser.purchaseCanceledListeners += PurchaseCanceled;

        if (!saleDecided)
            DecideSaleMode();
    }

    static void DecideSaleMode()
    {
        saleMode_ = SaleOffer.None;

        // Uses the device's local date only; the time of day plays no part.
        System.DateTime now = System.DateTime.Today;

        bool isWeekend = now.DayOfWeek == System.DayOfWeek.Saturday || now.DayOfWeek == System.DayOfWeek.Sunday;

        // The event sale takes precedence: on a weekend with a valid event sale, the mode is
        // EventSale.
        if (CSEventManager.Instance.IsEventSaleValid())
            saleMode_ = SaleOffer.EventSale;
        else if (isWeekend)
            saleMode_ = SaleOffer.WeekendSale;
        else
            saleMode_ = SaleOffer.None;

        saleDecided = true;
    }

    /// <summary>
    /// Lets other screens read the sale mode without an initialized shop; the first caller triggers
    /// the decision.
    /// </summary>
    public static SaleOffer GetSaleMode()
    {
        if (!saleDecided)
            DecideSaleMode();

        return saleMode_;
    }

    void OnEnable()
    {
        // Hides the status label on open by stopping its tween and zeroing the label alpha, so a
        // message from the last visit does not reappear.
        noVideosLbl.enabled = false;
        noVideosLbl.gameObject.GetComponent<UILabel>().alpha = 0;

        UpdateForSale();
        UpdateSaleStrips();
    }

    void UpdateForSale()
    {
        // Each cell is told the current mode, so its shown amounts and offers match the id the
        // matching Buy method will send.
        foreach (CSShopCell cell in cellControllers)
            cell.UpdateCell(saleMode_);
    }

    void UpdateSaleStrips()
    {
        bool eventSaleActive = saleMode_ == SaleOffer.EventSale;
        eventSaleStrip.SetActive(eventSaleActive);

        bool weekendSaleActive = saleMode_ == SaleOffer.WeekendSale;
        weekendSaleStrip.SetActive(weekendSaleActive);
    }

    /// <summary>
    /// Small packs have no weekend variant: the weekend sale buys the same base id as no sale.
    /// During an event, the id for 75 coins is bought at the same price.
    /// </summary>
    public void Buy50Coins()
    {
        if (saleMode_ == SaleOffer.None || saleMode_ == SaleOffer.WeekendSale)
            Purchase("com.brivonia.coin.rainbow.google.s0_a50", 0.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.google.s50_a75", 0.99f);
    }

    /// <summary>
    /// Three ids for one button: the base id, the event id (465 = 310 x 1.5) and the weekend id.
    /// The weekend id grants the same 310 coins in PurchaseComplete, because the multiplier there
    /// is only above 1 for the event sale.
    /// </summary>
    public void Buy310Coins()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.google.s0_a310", 4.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.google.s50_a465", 4.99f);
        else
            Purchase("com.brivonia.coin.rainbow.google.s20_a310", 4.99f);
    }

    public void Buy800Coins()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.google.s0_a800", 9.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.google.s50_a1200", 9.99f);
        else
            Purchase("com.brivonia.coin.rainbow.google.s20_a800", 9.99f);
    }

    public void Buy2200Coins()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.google.s0_a2200", 19.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.google.s50_a3300", 19.99f);
        else
            Purchase("com.brivonia.coin.rainbow.google.s20_a2200", 19.99f);
    }

    /// <summary>
    /// Like Buy50Coins, the weekend sale falls back to the base id; the event id grants 3 instead
    /// of 2.
    /// </summary>
    public void Buy2RainbowCoins()
    {
        if (saleMode_ == SaleOffer.None || saleMode_ == SaleOffer.WeekendSale)
            Purchase("com.brivonia.coin.rainbow.rainbowcoin.google.s0_a2", 0.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.rainbowcoin.google.s50_a3", 0.99f);
    }

    public void Buy10RainbowCoins()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.rainbowcoin.google.s0_a10", 3.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.rainbowcoin.google.s50_a15", 3.99f);
        else
            Purchase("com.brivonia.coin.rainbow.rainbowcoin.google.s20_a10", 3.99f);
    }

    public void Buy10Bucks()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s0_a10", 1.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s50_a15", 1.99f);
        else
            Purchase("com.brivonia.coin.rainbow.bucks.google.s20_a10", 1.99f);
    }

    public void Buy30Bucks()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s0_a30", 4.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s50_a45", 4.99f);
        else
            Purchase("com.brivonia.coin.rainbow.bucks.google.s20_a30", 4.99f);
    }

    public void Buy80Bucks()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s0_a80", 9.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.bucks.google.s50_a120", 9.99f);
        else
            Purchase("com.brivonia.coin.rainbow.bucks.google.s20_a80", 9.99f);
    }

    /// <summary>
    /// Event id grants 6 diamonds (4 x 1.5); weekend uses the base id.
    /// </summary>
    public void Buy4Diamonds()
    {
        if (saleMode_ == SaleOffer.None || saleMode_ == SaleOffer.WeekendSale)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s0_a4", 0.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s50_a6", 0.99f);
    }

    public void Buy30Diamonds()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s0_a30", 4.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s50_a45", 4.99f);
        else
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s20_a30", 4.99f);
    }

    /// <summary>
    /// This pack costs 11.99 in every mode, and only the amount credited changes.
    /// </summary>
    public void Buy100Diamonds()
    {
        if (saleMode_ == SaleOffer.None)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s0_a100", 11.99f);
        else if (saleMode_ == SaleOffer.EventSale)
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s50_a150", 11.99f);
        else
            Purchase("com.brivonia.coin.rainbow.diamonds.google.s20_a100", 11.99f);
    }

    #region Purchase
    /// <summary>
    /// The price is stored but not sent to the purchaser; only the product id identifies what is
    /// bought.
    /// </summary>
    public void Purchase(string pid, float price)
    {
        // Checks only that the device reports some network route. Without one, no loader is shown
        // and no store call is made.
        if (IsInternetAvailable())
        {
            // The loader stays up until a completion, failure or cancel callback hides it, and
            // while it shows, CrossClick refuses to close the shop.
            loader_ref.Show();

            currentItemPrice = price;
            currentPid = pid;
            CSIAPPurchaser.getInstance().BuyProductID(pid);

        }
        else
        {
            ShowStatusLabel("No Internet!");
        }
    }
    #endregion

    #region Call Back Methods
    /// <summary>
    /// Credits the purchased product. The amount is the base size times the multiplier for the
    /// current sale mode, not a number read from the id. Example: during an event, a purchase of id
    /// s50_a465 adds (int)(310 x 1.5) = 465 coins; on a weekend, s20_a310 adds 310.
    /// </summary>
    public void PurchaseComplete(PurchaseEventArgs args)
    {
        try
        {
            bool _updateGoldlabel = false;
            bool _updateRainbowCoinLbl = false;
            bool _updateBucksLbl = false;
            bool _updateDiamondLbl = false;

            // Only the event sale raises amounts; the weekend sale's ids grant the base size here.
            float offerMultiplier = saleMode_ == SaleOffer.EventSale ? 1.5f : 1.0f;

            var quest_check_type = CheckType.Quests;

            // Each case groups every sale variant of one pack, so the same branch serves base,
            // weekend and event ids.
            switch (args.purchasedProduct.definition.id)
            {
                case "com.brivonia.coin.rainbow.google.s0_a50":    //Default
                case "com.brivonia.coin.rainbow.google.s50_a75":   //Event
                    guiManager_ref.CoinsAvailable += (int)(50 * offerMultiplier);
                    _updateGoldlabel = true;
                    break;
                case "com.brivonia.coin.rainbow.google.s0_a310":   //Default
                case "com.brivonia.coin.rainbow.google.s20_a310":  // Special Offer
                case "com.brivonia.coin.rainbow.google.s50_a465":  // Event
                    guiManager_ref.CoinsAvailable += (int)(310 * offerMultiplier);
                    _updateGoldlabel = true;
                    break;
                case "com.brivonia.coin.rainbow.google.s0_a800":   //Default
                case "com.brivonia.coin.rainbow.google.s20_a800":  // Special Offer
                case "com.brivonia.coin.rainbow.google.s50_a1200": // Event
                    guiManager_ref.CoinsAvailable += (int)(800 * offerMultiplier);
                    _updateGoldlabel = true;
                    break;
                case "com.brivonia.coin.rainbow.google.s0_a2200":  //Default
                case "com.brivonia.coin.rainbow.google.s20_a2200": // Special offer
                case "com.brivonia.coin.rainbow.google.s50_a3300": // Event
                    guiManager_ref.CoinsAvailable += (int)(2200 * offerMultiplier);
                    _updateGoldlabel = true;
                    break;
                case "com.brivonia.coin.rainbow.rainbowcoin.google.s0_a2":	//Default
                case "com.brivonia.coin.rainbow.rainbowcoin.google.s50_a3":   //Event
                    guiManager_ref.RainbowCoinsAvailable += (int)(2 * offerMultiplier);
                    _updateRainbowCoinLbl = true;
                    break;
                case "com.brivonia.coin.rainbow.rainbowcoin.google.s0_a10": //Default
                case "com.brivonia.coin.rainbow.rainbowcoin.google.s20_a10":    //Special offer
                case "com.brivonia.coin.rainbow.rainbowcoin.google.s50_a15":   //Event
                    guiManager_ref.RainbowCoinsAvailable += (int)(10 * offerMultiplier);
                    _updateRainbowCoinLbl = true;
                    break;
                case "com.brivonia.coin.rainbow.bucks.google.s0_a10":  //Default
                case "com.brivonia.coin.rainbow.bucks.google.s20_a10": //Special offer
                case "com.brivonia.coin.rainbow.bucks.google.s50_a15": //Event
                    guiManager_ref.BucksAvailable += (int)(10 * offerMultiplier);
                    _updateBucksLbl = true;
				// Only bucks purchases ask listeners to check upgrades as well as quests; every
				// other pack keeps the default Quests check.
				quest_check_type = CheckType.UpgradesAndQuests;
                    break;
                case "com.brivonia.coin.rainbow.bucks.google.s0_a30":  //Default
                case "com.brivonia.coin.rainbow.bucks.google.s20_a30": //Special offer
                case "com.brivonia.coin.rainbow.bucks.google.s50_a45": //Event
                    guiManager_ref.BucksAvailable += (int)(30 * offerMultiplier);
                    _updateBucksLbl = true;
				quest_check_type = CheckType.UpgradesAndQuests;
                    break;
                case "com.brivonia.coin.rainbow.bucks.google.s0_a80":  //Default
                case "com.brivonia.coin.rainbow.bucks.google.s20_a80": //Special offer
                case "com.brivonia.coin.rainbow.bucks.google.s50_a120":    //Event
                    guiManager_ref.BucksAvailable += (int)(80 * offerMultiplier);
                    _updateBucksLbl = true;
				quest_check_type = CheckType.UpgradesAndQuests;
                    break;
                case "com.brivonia.coin.rainbow.diamonds.google.s0_a4": //Default
                case "com.brivonia.coin.rainbow.diamonds.google.s50_a6":   //Event
                    guiManager_ref.DiamondsAvailable += (int)(4 * offerMultiplier);
                    _updateDiamondLbl = true;
                    break;
                case "com.brivonia.coin.rainbow.diamonds.google.s0_a30":   // Default
                case "com.brivonia.coin.rainbow.diamonds.google.s20_a30":  // Special Offer
                case "com.brivonia.coin.rainbow.diamonds.google.s50_a45":  // Event
                    guiManager_ref.DiamondsAvailable += (int)(30 * offerMultiplier);
                    _updateDiamondLbl = true;
                    break;
                case "com.brivonia.coin.rainbow.diamonds.google.s0_a100":  // Default
                case "com.brivonia.coin.rainbow.diamonds.google.s50_a150": // Event
                case "com.brivonia.coin.rainbow.diamonds.google.s20_a100": // Special offer
                    guiManager_ref.DiamondsAvailable += (int)(100 * offerMultiplier);
                    _updateDiamondLbl = true;
                    break;
                // An unknown id credits nothing, but the save, the success message and the event
                // below still run.
                default:
                    Debug.LogError("InApp key not imlemented yet!");
                    break;
            }
            // Writes PlayerPrefs to disk right after the credit, so the new balance outlives a
            // crash or a killed app.
            PlayerPrefs.Save();
            loader_ref.Hide();
            ShowStatusLabel("Thank you. Your purchase was successful.");
            // Set on every completed purchase and never cleared here.
            guiManager_ref.IsPayingUser = true;

            // Each flag refreshes only the stat label of the currency that changed.
            statsController.UpdateLabels(_updateGoldlabel, _updateRainbowCoinLbl, _updateBucksLbl, _updateDiamondLbl);
			CheckQuestUpAvailability (quest_check_type);
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Fetal Error! " + ex.Message);
        }
    }

    /// <summary>
    /// Forwards the check type to every OnItemAwarded subscriber.
    /// </summary>
    void CheckQuestUpAvailability(CheckType checkType)
    {
        OnItemAwarded.Invoke(checkType);
    }

    /// <summary>
    /// Like PurchasesDisabled, this only shows a message and leaves the loader as it is.
    /// </summary>
    public void NetworkUnavailable()
    {
        ShowStatusLabel("No Internet!");
    }

    public void PurchasesDisabled()
    {
        ShowStatusLabel("Purchases Disabled!");
    }

    /// <summary>
    /// Shows the store's failure reason enum name to the player and hides the loader, which lets
    /// the shop be closed again.
    /// </summary>
    public void PurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        print("Purchase failed with error:" + failureReason.ToString());
        ShowStatusLabel("Purchase failer! Details: " + failureReason.ToString());
        loader_ref.Hide();
    }

    public void PurchaseCanceled()
    {
        ShowStatusLabel("Purchase Canceled.");
        loader_ref.Hide();
    }
    #endregion

    #region FreeCoins

    /// <summary>
    /// Needs both a network route and a ready coin video. The ads manager is given the status
    /// label's object, this object and the name of UpdateLblOnFreeVideo.
    /// </summary>
    public void FreeCoinsClick()
    {
        if (IsInternetAvailable())
        {
            if (CSAdsManager.Instance.IsVideoAvailable(VideoRewardType.Coins))
                CSAdsManager.Instance.PlayVideo(noVideosLbl.gameObject, VideoRewardType.Coins, this.gameObject, "UpdateLblOnFreeVideo");
            else
                ShowStatusLabel("No Videos Available!");
        }
        else
        {
            ShowStatusLabel("No Internet!");
        }
    }

    /// <summary>
    /// Only refreshes the gold label; no coin amount is added in this method.
    /// </summary>
    public void UpdateLblOnFreeVideo()
    {
        statsController.UpdateLabels(true, false, false, false);
    }

    #endregion
    /// <summary>
    /// Sets the text on the UILabel beside the tween, then restarts the fade from its beginning, so
    /// a second message replays the full fade. Does nothing if the tween reference is missing.
    /// </summary>
    void ShowStatusLabel(string str)
    {
        if (noVideosLbl != null)
        {
            noVideosLbl.gameObject.GetComponent<UILabel>().text = str;
            noVideosLbl.ResetToBeginning();
            noVideosLbl.enabled = true;
        }
    }

    /// <summary>
    /// Closing is blocked while the purchase loader shows, so a pending purchase keeps the shop
    /// open for its callback.
    /// </summary>
    public void CrossClick()
    {
        if (!loader_ref.IsShowing())
        {
            gameObject.SetActive(false);
            // The shop is popped from the navigation stack before any previous screen is pushed,
            // keeping the stack order matched to what is visible.
            CSNavigation.Instance.Pop(gameObject);

            if (previousUI)
            {
                previousUI.SetActive(true);
                CSNavigation.Instance.Push(previousUI);
                // Clearing the reference makes the next close skip this screen unless the opener
                // sets it again.
                previousUI = null;
            }
            else
            {
                // With no screen to return to, control goes back to the game through its
                // delayed-tap enable.
                game_manager_ref.EnableDelayedTap();
            }
        }
    }

    /// <summary>
    /// Checks only that the device reports a network route; it does not test that the store can
    /// actually be reached.
    /// </summary>
    bool IsInternetAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    #region keyboard Input
    void Update()
    {
        // Escape acts like the close button, including the block while the loader shows.
        if (Input.GetKeyDown("escape"))
        {
            CrossClick();
        }
    }
    #endregion
}
