/*
 * Gathers the key strings for game state: currency amounts, level progress, prize scores per
 * prize, quest cells per castle, upgrade levels per upgrade, and per-prefab entries. The fields
 * are static but neither const nor readonly, so any code can reassign one at run time and every
 * later reader sees the new text. The groups follow the blank lines.
 */
using UnityEngine;

public static class PContants
{
	/// <summary>
	/// The text here reads PREV rather than PAUSEQUIT, so when tracing stored data, search for the
	/// string value and not the field name.
	/// </summary>
	public static string KEY_PAUSEQUIT_TIME = "KEY_PREV_QUIT_TIME";
	public static string KEY_COINS_AVAILABLE = "KEY_COINS_AVAILABLE";
	public static string KEY_RAINBOWCOINS_AVAILABLE = "KEY_RAINBOWCOINS_AVAILABLE";
	public static string KEY_BUCKS_AVAILABLE = "KEY_BUCKS_AVAILABLE";
	public static string KEY_DIAMONDS_AVAILABLE = "KEY_DIAMONDS_AVAILABLE";
	public static string KEY_CHRISTMASPOINTS_AVAILABLE = "KEY_CHRISTMASPOINTS_AVAILABLE";
	public static string KEY_GAME_LEVEL = "KEY_GAME_LEVEL";
	public static string KEY_LEVEL_CUR_PROGRESS = "KEY_LEVEL_CUR_PROGRESS";
	public static string KEY_LEVEL_REQ_PROGRESS = "KEY_LEVEL_REQ_PROGRESS";
	public static string KEY_COIN_REGEN_LIMIT = "KEY_COIN_REGEN_LIMIT";
	public static string KEY_SHAKE_POWER = "KEY_SHAKE_POWER";
	public static string KEY_LEVEL_UP_PRIZE = "KEY_LEVEL_UP_PRIZE";
	public static string KEY_USER_DID_ANY_PURCHASE = "KEY_USER_DID_ANY_PURCHASE";
	/// <summary>
	/// Unlike its neighbours, this value has no KEY_ prefix; it is the same text as the game
	/// manager's numCoinsDropped field read by the availability checker.
	/// </summary>
	public static string KEY_TOTAL_COINS_DROPPED = "numCoinsDropped";
	public static string KEY_PRIZE_DROP_PROGRESS = "KEY_PRIZE_DROP_PROGRESS";
	public static string KEY_CRAZY_ROTATE_INFO_SHOWN = "KEY_CRAZY_ROTATE_INFO_SHOWN";

	/// <summary>
	/// Ten prize keys, one per prize name. CSPrizesManager scores are looked up by prize type and
	/// colour, and nothing here ties the two together.
	/// </summary>
	public static string KEY_PRIZES_SCORES_PYRAMID = "KEY_PRIZES_SCORES_PYRAMID";
	public static string KEY_PRIZES_SCORES_PRINCESCAP = "KEY_PRIZES_SCORES_PRINCESCAP";
	public static string KEY_PRIZES_SCORES_HEART = "KEY_PRIZES_SCORES_HEART";
	public static string KEY_PRIZES_SCORES_RING = "KEY_PRIZES_SCORES_RING";
	public static string KEY_PRIZES_SCORES_SWORD = "KEY_PRIZES_SCORES_SWORD";
	public static string KEY_PRIZES_SCORES_HELMET = "KEY_PRIZES_SCORES_HELMET";
	public static string KEY_PRIZES_SCORES_CHALICE = "KEY_PRIZES_SCORES_CHALICE";
	public static string KEY_PRIZES_SCORES_REGALCHAIR = "KEY_PRIZES_SCORES_REGALCHAIR";
	public static string KEY_PRIZES_SCORES_BAGOFGOLD = "KEY_PRIZES_SCORES_BAGOFGOLD";
	public static string KEY_PRIZES_SCORES_DRAGON = "KEY_PRIZES_SCORES_DRAGON";

	/// <summary>
	/// One key per castle, matching the CastleAbbott, CastleBala and CastleHissar quest types.
	/// </summary>
	public static string KEY_QUEST_CELLS_ABBOTT = "KEY_QUEST_CELLS_ABBOTT";
	public static string KEY_QUEST_CELLS_BALA = "KEY_QUEST_CELLS_BALA";
	public static string KEY_QUEST_CELLS_HISSAR = "KEY_QUEST_CELLS_HISSAR";

	/// <summary>
	/// The text keeps the BOUNUSCOIN spelling, so any code that builds or compares this key must
	/// use the same spelling.
	/// </summary>
	public static string KEY_UPGRADES_LEVEL_BOUNUSCOIN = "KEY_UPGRADES_LEVEL_BOUNUSCOIN";
	public static string KEY_UPGRADES_LEVEL_XPCOIN = "KEY_UPGRADES_LEVEL_XPCOIN";
	public static string KEY_UPGRADES_LEVEL_GIFTCOIN = "KEY_UPGRADES_LEVEL_GIFTCOIN";
	public static string KEY_UPGRADES_LEVEL_SHOWERCOIN = "KEY_UPGRADES_LEVEL_SHOWERCOIN";
	public static string KEY_UPGRADES_LEVEL_GIANTCOIN = "KEY_UPGRADES_LEVEL_GIANTCOIN";
	public static string KEY_UPGRADES_LEVEL_REGENCOIN = "KEY_UPGRADES_LEVEL_REGENCOIN";
	public static string KEY_UPGRADES_LEVEL_BUCKSCOIN = "KEY_UPGRADES_LEVEL_BUCKSCOIN";
	public static string KEY_UPGRADES_LEVEL_DIAMONDCOIN = "KEY_UPGRADES_LEVEL_DIAMONDCOIN";
	public static string KEY_UPGRADES_LEVEL_SPECIALCOINS = "KEY_UPGRADES_LEVEL_SPECIALCOINS";
	public static string KEY_UPGRADES_LEVEL_GIFTSREGEN = "KEY_UPGRADES_LEVEL_GIFTSREGEN";
	public static string KEY_UPGRADES_LEVEL_ONLINEREGENTIMER = "KEY_UPGRADES_LEVEL_ONLINEREGENTIMER";
	public static string KEY_UPGRADES_LEVEL_OFFLINEREGENTIMER = "KEY_UPGRADES_LEVEL_OFFLINEREGENTIMER";

	//KEY-VALUES STORAGE FOR PREFABS: POSITION, ROTATION
	public static string KEY_SUF_POS = "_POS_";
    /// <summary>
    /// These values are short fragments bounded by underscores rather than full KEY_ names. The set
    /// also covers scale, total and name, not just the position and rotation named above.
    /// </summary>
    public static string KEY_SUF_ROT = "_ROT_";
	public static string KEY_SUF_SCALE = "_SCALE_";
	public static string KEY_SUF_TOTAL = "_TOTAL_";
	public static string KEY_SUF_NAME = "_NAME_";
	/// <summary>
	/// Per-prefab names for each coin and gift kind. Most match the tags checked by
	/// CSCoin_Destroyer, but the basic, big gold and two XP coins have no such tag there.
	/// </summary>
	public static string KEY_COIN_BASIC = "KEY_COIN_BASIC";
	public static string KEY_BIG_GOLD_COIN = "KEY_BIG_GOLD_COIN";
	public static string KEY_COIN_BONUS = "KEY_COIN_BONUS";
	public static string KEY_COIN_XP15 = "KEY_COIN_XP15";
	public static string KEY_COIN_XP30 = "KEY_COIN_XP30";
	public static string KEY_COIN_GIFT = "KEY_COIN_GIFT";
	public static string KEY_COIN_SHOWER = "KEY_COIN_SHOWER";
	public static string KEY_COIN_WALLS = "KEY_COIN_WALLS";
	public static string KEY_COIN_GIANT = "KEY_COIN_GIANT";
	public static string KEY_TABLE_GIFT = "KEY_TABLE_GIFT";
	public static string KEY_COIN_RAINBOW = "KEY_COIN_RAINBOW";
	public static string KEY_COIN_BUCKS = "KEY_COIN_BUCKS";
	public static string KEY_COIN_DIAMOND = "KEY_COIN_DIAMOND";
	/// <summary>
	/// Event keys, kept apart from the Christmas decoration and award keys below.
	/// </summary>
	public static string KEY_EVENT_AWARD = "KEY_EVENT_AWARD";
	public static string KEY_EVENT_CHRISTMAS = "KEY_EVENT_CHRISTMAS";
	//CHRISTMAS EVENT1
	public static string KEY_CHRISTMAS_DEC_TYPE = "KEY_CHRISTMAS_DEC_TYPE";
	/// <summary>
	/// One flag among the decoration keys, separate from the award-start key that follows.
	/// </summary>
	public static string KEY_CHRISTMAS_SNOW_ENABLED = "KEY_CHRISTMAS_SNOW_ENABLED";
	//CHRISTMAS EVENT2
	public static string KEY_CHRISTMAS_AWARD_START = "KEY_CHRISTMAS_AWARD_START";

}
