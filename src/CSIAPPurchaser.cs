/*
 * Wraps in-app purchasing in one lazily created object whose constructor hands every product ID to
 * Store.Initialize once. BuyProductID checks reachability first, then that stored result, and only
 * then calls Store.Purchase with two callbacks. Those callbacks, like the earlier checks, report
 * through static events.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. The single instance initialises the store with the GConstants products
/// when first asked for; each purchase's outcome goes to the static listeners.
/// </summary>
public class CSIAPPurchaser
{
	/// <summary>
	/// The events are static, so listeners subscribe without an instance. Each is null-checked
	/// before raising, since an event with no subscribers is null.
	/// </summary>
	public static event NetworkUnvailable networkUnavailableListeners;
	public static event PurchasesDisabled purchasesDisabledListeners;
	public static event PurchaseSuccess purchaseSuccessListeners;
	public static event PurchaseFailed purchaseFailedListeners;
	public static event PurchaseCanceled purchaseCanceledListeners;

	static CSIAPPurchaser instance;

	/// <summary>
	/// Assigned only in the constructor. If Store.Initialize returns false, every later purchase
	/// goes to the purchases-disabled listeners.
	/// </summary>
	bool storeInitialized;

	/// <summary>
	/// The product IDs are grouped by currency: coins, rainbow coins, bucks and diamonds.
	/// </summary>
	static readonly string[] productIds = {
		GConstants.kProd_Id_Coins_S0_a50, GConstants.kProd_Id_Coins_S0_a310, GConstants.kProd_Id_Coins_S0_a800, GConstants.kProd_Id_Coins_S0_a2200,
		GConstants.kProd_Id_Coins_S50_a75, GConstants.kProd_Id_Coins_S50_a465, GConstants.kProd_Id_Coins_S50_a1200, GConstants.kProd_Id_Coins_S50_a3300,
		GConstants.kProd_Id_Coins_S20_a310, GConstants.kProd_Id_Coins_S20_a800, GConstants.kProd_Id_Coins_S20_a2200,
		GConstants.kProd_Id_RainbowCoins_S0_a2, GConstants.kProd_Id_RainbowCoins_S0_a10, GConstants.kProd_Id_RainbowCoins_S50_a3,
		GConstants.kProd_Id_RainbowCoins_S50_a15, GConstants.kProd_Id_RainbowCoins_S20_a10,
		GConstants.kProd_Id_Bucks_S0_a10, GConstants.kProd_Id_Bucks_S0_a30, GConstants.kProd_Id_Bucks_S0_a80,
		GConstants.kProd_Id_Bucks_S50_a15, GConstants.kProd_Id_Bucks_S50_a45, GConstants.kProd_Id_Bucks_S50_a120,
		GConstants.kProd_Id_Bucks_S20_a10, GConstants.kProd_Id_Bucks_S20_a30, GConstants.kProd_Id_Bucks_S20_a80,
		GConstants.kProd_Id_Diamonds_S0_a4, GConstants.kProd_Id_Diamonds_S0_a30, GConstants.kProd_Id_Diamonds_S0_a100,
		GConstants.kProd_Id_Diamonds_S50_a6, GConstants.kProd_Id_Diamonds_S50_a45, GConstants.kProd_Id_Diamonds_S50_a150,
		GConstants.kProd_Id_Diamonds_S20_a30, GConstants.kProd_Id_Diamonds_S20_a100
	};

	/// <summary>
	/// The constructor is private, so getInstance is the only way to create the object.
	/// </summary>
	CSIAPPurchaser()
	{
		storeInitialized = Store.Initialize(productIds);
	}

	/// <summary>
	/// Created on the first call; later calls return the same object.
	/// </summary>
	public static CSIAPPurchaser getInstance()
	{
		if (instance == null)
			instance = new CSIAPPurchaser();
		return instance;
	}

	/// <summary>
	/// With no internet the network-unavailable listeners hear it, with no store the
	/// purchases-disabled ones; otherwise the store's answer goes to the success, canceled or
	/// failed listeners.
	/// </summary>
	public void BuyProductID(string productId)
	{
		// Reachability is checked before store state, so an offline player hears
		// network-unavailable even when the store failed to initialise.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (networkUnavailableListeners != null)
				networkUnavailableListeners();
		}
		else if (!storeInitialized)
		{
			if (purchasesDisabledListeners != null)
				purchasesDisabledListeners();
		}
		else
		{
			Store.Purchase(productId, OnPurchased, OnPurchaseFailed);
		}
	}

	void OnPurchased(PurchaseEventArgs args)
	{
		if (purchaseSuccessListeners != null)
			purchaseSuccessListeners(args);
	}

	void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		// A user cancel reaches its listeners with no product or reason. Any other reason passes
		// both to the failed listeners.
		if (reason == PurchaseFailureReason.UserCancelled)
		{
			if (purchaseCanceledListeners != null)
				purchaseCanceledListeners();
		}
		else if (purchaseFailedListeners != null)
		{
			purchaseFailedListeners(product, reason);
		}
	}
}
