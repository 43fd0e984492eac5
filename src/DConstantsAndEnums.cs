/*
 * Shared delegates, constants and enums for the game: callback signatures for awards, network loss
 * and Unity IAP purchase results, starting profile values and unlock levels in DConstants, and the
 * enums used across screens.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public delegate void ItemAwarded(CheckType checkType);

public delegate void NetworkUnvailable();

public delegate void PurchaseSuccess(PurchaseEventArgs args);

public delegate void PurchaseFailed(Product product, PurchaseFailureReason failureReason);

public delegate void PurchaseCanceled();

public delegate void PurchasesDisabled();

/// <summary>
/// All values are const, so they are fixed at compile time and can be used in switch cases and
/// attribute arguments.
/// </summary>
public static class DConstants
{
    // get profile constatns (CSPlayerProfile):
    public const int STARTING_COINS = 150;
    public const int STARTING_SHAKE_POWER = 10;
    public const int STARTING_COIN_SHOWER_COINS = 4;
    public const int STARTING_RAINBOW_COINS = 2;
    public const int STARTING_BUCKS = 2;
    public const int STARTING_DIAMONDS = 1;
    public const int STARTING_REGEN_LIMIT = 50;

    public const int PRIZE_CELL_COINS = 12;
    public const int PRIZE_CELL_BUCKS = 1;



    // level check cosntants:
    public const int WALLS_UNLOCK_LEVEL = 4;
    public const int DOZER_UNLOCK_LEVEL = 12;


    public const int NOTIF_COIN_THRESH = 1;
    /// <summary>
    /// Each power threshold exists twice, as a fraction and as a whole percentage (0.33 matches 33
    /// and 0.66 matches 66), so both forms must change together.
    /// </summary>
    public const float POWER_THRESH_SMALL_F = 0.33f;
    public const float POWER_THRESH_LARGE_F = 0.66f;
    public const int POWER_THRESH_SMALL_I = 33;
    public const int POWER_THRESH_LARGE_I = 66;
}

public enum MusicType
{
	BG_MUSIC_GAME,
	BG_MUSIC_SLOT,
	BG_MUSIC_QUEST
}

public enum CoinPopUp
{
	SingleCoin,
	DoubleCoin,
	TripleCoin,
	MultiCoin,
	None
}

public enum UpdationType
{
	// For Updation:	(Addition/Subtraction)
	Addition,
	Subtraction
}

public enum CheckType
{
	Upgrades = 0,
	Quests,
	UpgradesAndQuests
}

/// <summary>
/// Unlike AnimationOrTween.Direction, Forward here is 0 and Reverse is 1, so a value cannot be cast
/// from one enum to the other.
/// </summary>
public enum PlayDirection
{
	Forward = 0,
	Reverse
}

public enum SaleOffer
{
	None = 0,
	WeekendSale,
	EventSale
}

public enum ObjTags
{
	Coin = 0,
	BigGoldCoin,
	BonusCoin,
	BonusXP15,
	BonusXp30,
	CoinGift,
	CoinShower,
	CoinWalls,
	GiantCoin,
	RainbowCoin,
	BucksCoin,
	DiamondCoin,
	SantaGift,
	IgnoreCollider,
	TableGift
}

/// <summary>
/// Animation type for combos.
/// </summary>
public enum CombinationType
{
	LemonDouble = 0,
	LemonTriple,
	TarboozDouble,
	TarbbozTriple,
	BarSingle,
	BananaSingle,
	BengunSingle,
	
	OrangeTriple,
	BigWinTriple,
	SevenTriple,
    CherryTripple,
}



// For upgrade levels:
public enum UpgradeLevel
{
	/// <summary>
	/// Maxed is a separate value from GConstants.MAX_UPGRADE_LEVEL, which is the limit
	/// CSUpgradesManager checks.
	/// </summary>
	Maxed = 5
}

// For Bet type:
public enum BetType
{
	Normal = 0,
	High,
	Highest
}

// For Prizes:
public enum CellUnlockType
{
	None = 0,
	
	// Card based:
	Prize,
	
	// Better items:
	RainbowCoins,
	CoinsDropped,
	SpecialsUpgrade,
	Bucks,
	Diamonds
}

// prizes:
public enum PrizeType
{
	Pyramid = 0,
	PrincesCap,
	Heart,
	Ring,
	Sword,
	Helmet,
	Chalice,
	RegalChair,
	BagOfGold,
	Dragon
}

public enum PrizeColorType
{
	Red = 0,
	Green,
	Yellow,
	Blue
}

// wheel rewards:
public enum WheelReward
{
	Coins = 0,
	RainbowCoins,
	Bucks,
	Diamonds
}

/// <summary>
/// Crazy Color ---> Yellow - Orange - Red - Purple - Blue - Green
/// </summary>
public enum CrazyColorType
{
	Yellow,
	Orange,
	Red,
	Purple,
	Blue,
	Green
}

public enum QuestType
{
	CastleAbbott,
	CastleBala,
	CastleHissar
}

/// <summary>
/// Order matters: CSUpgradesManager.GetUpgradeLevel(int) casts raw ints to this enum, so 0 is
/// BonusCoin and 9 is SpecialChip. ChristmasCoin has no level field in CSUpgradesManager and reads
/// as -1.
/// </summary>
public enum UpgradeType
{
	// coins...
	BonusCoin = 0,
	XPCoin,
	GiftCoin,
	ShowerCoin,
	GiantCoin,
	RegenCoin,
	BucksCoin,
	DiamondCoin,
	ChristmasCoin,
	// special chips...
	SpecialChip,
	GiftRegen,
	OnlineRegenTimer,
	OfflineRegenTimer
}


public enum VideoRewardType
{
    Coins = 0,
    WheelSpin,
    SlotSpin
}

public enum LevelUpPrizes
{
    XPCoin = 0,
    GiantCoin,
    CoinShower,
    Plus1CoinRegen,
    Bucks,
    Daimond
}
