/*
 * Holds app-wide constants and two static counters for items on the board. The constants cover a
 * level-up prize count, marker strings for unset and boolean values, an upgrade-level cap, and
 * store product ids grouped by currency, with prices for only some of them. The counters, for
 * special coins and gifts, are plain static ints shared by every caller for the whole app run.
 * They are read through properties and changed only through their Update methods, which take the
 * amount as a size and the operation as the direction, and never let a count stay below zero.
 */
using UnityEngine;
  
/// <summary>
/// Public class for holding game constants like tags, etc. 
/// </summary>
public static class GConstants
{

    public const int AVAILABLE_LEVELUP_PRIZES = 4;

    /// <summary>
    /// These are compile-time constants, so they are built into calling code and compared by value
    /// as ordinary strings.
    /// </summary>
    public const string STRING_NOT_INITIALIZED = "EMPTY";
    public const string STRING_BOOL_TRUE = "TRUE";
    public const string STRING_BOOL_FALSE = "FALSE";
    
    public const int MAX_UPGRADE_LEVEL = 5; //Maximum UpgradeLevel possible for each Star.

    //IAP Constants Start
    //Money Product_Id :
    public const string kProd_Id_Coins_S0_a50        = "com.brivonia.coin.rainbow.google.s0_a50";
    public const string kProd_Id_Coins_S0_a310       = "com.brivonia.coin.rainbow.google.s0_a310";
    public const string kProd_Id_Coins_S0_a800       = "com.brivonia.coin.rainbow.google.s0_a800";
    public const string kProd_Id_Coins_S0_a2200       = "com.brivonia.coin.rainbow.google.s0_a2200";
    public const string kProd_Id_Coins_S50_a75       = "com.brivonia.coin.rainbow.google.s50_a75";
    public const string kProd_Id_Coins_S50_a465      = "com.brivonia.coin.rainbow.google.s50_a465";
    public const string kProd_Id_Coins_S50_a1200      = "com.brivonia.coin.rainbow.google.s50_a1200";
    public const string kProd_Id_Coins_S50_a3300      = "com.brivonia.coin.rainbow.google.s50_a3300";
    public const string kProd_Id_Coins_S20_a310      = "com.brivonia.coin.rainbow.google.s20_a310";
    public const string kProd_Id_Coins_S20_a800      = "com.brivonia.coin.rainbow.google.s20_a800";
    public const string kProd_Id_Coins_S20_a2200     = "com.brivonia.coin.rainbow.google.s20_a2200";
    /// <summary>
    /// Price constants exist only for the S0 ids of each group; the S50 and S20 ids have none here.
    /// </summary>
    public const float kProd_Price_Coins_S0_a50 = 0.99F;
    public const float kProd_Price_Coins_S0_a310 = 4.99F;
    public const float kProd_Price_Coins_S0_a800 = 9.99F;
    public const float kProd_Price_Coins_S0_a2200 = 19.99F;

    public const string kProd_Id_RainbowCoins_S0_a2     = "com.brivonia.coin.rainbow.rainbowcoin.google.s0_a2";
    public const string kProd_Id_RainbowCoins_S0_a10    = "com.brivonia.coin.rainbow.rainbowcoin.google.s0_a10";
    public const string kProd_Id_RainbowCoins_S50_a3    = "com.brivonia.coin.rainbow.rainbowcoin.google.s50_a3";
    public const string kProd_Id_RainbowCoins_S50_a15   = "com.brivonia.coin.rainbow.rainbowcoin.google.s50_a15";
    public const string kProd_Id_RainbowCoins_S20_a10   = "com.brivonia.coin.rainbow.rainbowcoin.google.s20_a10";
    public const float kProd_Price_RainbowCoins_S0_a2    = 0.99F;
    public const float kProd_Price_RainbowCoins_S0_a10    = 3.99F;

    public const string kProd_Id_Bucks_S0_a10       = "com.brivonia.coin.rainbow.bucks.google.s0_a10";
    public const string kProd_Id_Bucks_S0_a30       = "com.brivonia.coin.rainbow.bucks.google.s0_a30";
    public const string kProd_Id_Bucks_S0_a80       = "com.brivonia.coin.rainbow.bucks.google.s0_a80";
    public const string kProd_Id_Bucks_S50_a15      = "com.brivonia.coin.rainbow.bucks.google.s50_a15";
    public const string kProd_Id_Bucks_S50_a45      = "com.brivonia.coin.rainbow.bucks.google.s50_a45";
    public const string kProd_Id_Bucks_S50_a120     = "com.brivonia.coin.rainbow.bucks.google.s50_a120";
    public const string kProd_Id_Bucks_S20_a10      = "com.brivonia.coin.rainbow.bucks.google.s20_a10";
    public const string kProd_Id_Bucks_S20_a30      = "com.brivonia.coin.rainbow.bucks.google.s20_a30";
    public const string kProd_Id_Bucks_S20_a80      = "com.brivonia.coin.rainbow.bucks.google.s20_a80";
    public const float kProd_Price_Bucks_S0_a10 = 1.99F;
    public const float kProd_Price_Bucks_S0_a30 = 4.99F;
    public const float kProd_Price_Bucks_S0_a80 = 9.99F;

    public const string kProd_Id_Diamonds_S0_a4        = "com.brivonia.coin.rainbow.diamonds.google.s0_a4";
    public const string kProd_Id_Diamonds_S0_a30       = "com.brivonia.coin.rainbow.diamonds.google.s0_a30";
    public const string kProd_Id_Diamonds_S0_a100      = "com.brivonia.coin.rainbow.diamonds.google.s0_a100";
    public const string kProd_Id_Diamonds_S50_a6       = "com.brivonia.coin.rainbow.diamonds.google.s50_a6";
    public const string kProd_Id_Diamonds_S50_a45      = "com.brivonia.coin.rainbow.diamonds.google.s50_a45";
    public const string kProd_Id_Diamonds_S50_a150     = "com.brivonia.coin.rainbow.diamonds.google.s50_a150";
    public const string kProd_Id_Diamonds_S20_a30      = "com.brivonia.coin.rainbow.diamonds.google.s20_a30";
    public const string kProd_Id_Diamonds_S20_a100     = "com.brivonia.coin.rainbow.diamonds.google.s20_a100";
    public const float kProd_Price_Diamonds_S0_a4 = 0.99F;
    public const float kProd_Price_Diamonds_S0_a30 = 4.99F;
    public const float kProd_Price_Diamonds_S0_a100= 11.99F;
   //IAP Constants End


	public static int SpecialCoinsOnTable
	{
		get
		{ 
			return specialCoinsCount_; 
		}
	} 
	/// <summary>
	/// Starts at 0 and lasts for the whole app run; only UpdateSpecialCoinsCount writes it, and it
	/// is clamped so it is never left negative.
	/// </summary>
	private static int specialCoinsCount_ = 0; //No. of Special Coins on the board

    /// <summary>
    /// Applies amount in the direction given by operation: Addition adds, and every other value
    /// subtracts. A negative amount is logged as an error and then its absolute value is used, so
    /// Addition with -3 still adds 3.
    /// </summary>
    public static void UpdateSpecialCoinsCount(UpdationType operation, int amount = 1)
	{
		if(amount < 0)
		{
			Debug.LogError("Warning! Amount should be positive.");
		}
		amount = Mathf.Abs(amount);
		if(operation == UpdationType.Addition)
		{
			specialCoinsCount_ = specialCoinsCount_ + amount;
		}
		else
		{
			specialCoinsCount_ = specialCoinsCount_ - amount;
		}
		
		//Sanity Check:
		if(specialCoinsCount_ < 0)
		{
			// Taking away more than are counted, e.g. 5 from 2, gives -3; this is logged and the
			// count is reset to 0.
			Debug.LogError("Warning! This should not happen.");
			specialCoinsCount_ = 0;
		}

		// Logged on each call, so every change to the count shows in the console.
		Debug.LogWarning("Updated special coins count: " + specialCoinsCount_);
	}

	//=======Functions for gifts
	public static int GiftsOnTable
	{
		get{ return giftsCount_; }
	}
	/// <summary>
	/// Only UpdateGiftsCount writes this; it starts at 0.
	/// </summary>
	private static int giftsCount_ = 0; //No. of Gifts on the board
	/// <summary>
	/// Same rules as UpdateSpecialCoinsCount, applied to gifts: the size comes from amount, the
	/// direction from operation, and the count is clamped at 0, but the new value is not logged.
	/// </summary>
	public static void UpdateGiftsCount(UpdationType operation, int amount = 1)
	{
		if(amount < 0)
		{
			Debug.LogError("Warning! Amount should be positive.");
		}
		amount = Mathf.Abs(amount);
		if(operation == UpdationType.Addition)
		{
			giftsCount_ = giftsCount_ + amount;
		}
		else
		{
			giftsCount_ = giftsCount_ - amount;
		}
		
		//Sanity Check:
		if(giftsCount_ < 0)
		{
			Debug.LogError("Warning! This should not happen.");
			giftsCount_ = 0;
		}
	}
	//===========
}
