/*
 * Keeps the player's level for each upgrade kind in public int fields, loaded from and saved to
 * PlayerPrefs under one key per kind. LoadUpgrades must run before levels are read, since until
 * then each field holds its serialized value; a key with no stored value reads as level 1.
 * GetUpgradeLevel maps an UpgradeType, or its int value, to the matching field. PerformUpgrade
 * raises one field by one and writes it back, but only while the field is below
 * GConstants.MAX_UPGRADE_LEVEL. The most recently awoken instance is reachable through the static
 * Instance.
 */
using UnityEngine;

public class CSUpgradesManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, and each new instance overwrites it, so other code reaches the last one to
	/// wake.
	/// </summary>
	public static CSUpgradesManager Instance;

	public int upgrade_level_BonusCoin;
	public int upgrade_level_XPCoin;
	public int upgrade_level_GiftCoin;
	public int upgrade_level_ShowerCoin;
	public int upgrade_level_GiantCoin;
	public int upgrade_level_RegenCoin;
	public int upgrade_level_BucksCoin;
	public int upgrade_level_DiamondCoin;
	public int upgrade_level_SpecialCoinsRegen;
	public int upgrade_level_GiftRegen;
	public int upgrade_level_OnlineRegenTimer;
	public int upgrade_level_OfflineRegenTimer;

	/// <summary>
	/// Level that LoadUpgrades gives any key that has never been written.
	/// </summary>
	int defaultLevel = 1;


	void Awake ()
	{
		Instance = this;
	}

	public void LoadUpgrades()
	{
		upgrade_level_BonusCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_BOUNUSCOIN, defaultLevel);
		upgrade_level_XPCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_XPCOIN, defaultLevel);
		upgrade_level_GiftCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_GIFTCOIN, defaultLevel);
		upgrade_level_ShowerCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_SHOWERCOIN, defaultLevel);
		upgrade_level_GiantCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_GIANTCOIN, defaultLevel);
		upgrade_level_RegenCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_REGENCOIN, defaultLevel);
		upgrade_level_BucksCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_BUCKSCOIN, defaultLevel);
		upgrade_level_DiamondCoin = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_DIAMONDCOIN, defaultLevel);
		upgrade_level_SpecialCoinsRegen = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_SPECIALCOINS, defaultLevel);
		upgrade_level_GiftRegen = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_GIFTSREGEN, defaultLevel);
		upgrade_level_OnlineRegenTimer = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_ONLINEREGENTIMER, defaultLevel);
		upgrade_level_OfflineRegenTimer = PlayerPrefs.GetInt (PContants.KEY_UPGRADES_LEVEL_OFFLINEREGENTIMER, defaultLevel);
    }

    /// <summary>
    /// Int overload for callers holding the enum as a number. For example, 0 gives the BonusCoin
    /// level, while a value outside UpgradeType, or ChristmasCoin, falls to the default branch and
    /// yields -1.
    /// </summary>
    public int GetUpgradeLevel(int upgType_)
    {
        return GetUpgradeLevel((UpgradeType)upgType_);
    }

    public int GetUpgradeLevel(UpgradeType upgType_)
	{
		// Stays -1 when the type has no field here, such as ChristmasCoin, so callers can tell an
		// unknown type from a real level.
		int lvl = -1;

		switch (upgType_)
		{
			case UpgradeType.BonusCoin:
				lvl = upgrade_level_BonusCoin;
				break;
			case UpgradeType.XPCoin:
				lvl = upgrade_level_XPCoin;
				break;
			case UpgradeType.GiftCoin:
				lvl = upgrade_level_GiftCoin;
				break;
			case UpgradeType.ShowerCoin:
				lvl = upgrade_level_ShowerCoin;
				break;
			case UpgradeType.GiantCoin:
				lvl = upgrade_level_GiantCoin;
				break;
			case UpgradeType.RegenCoin:
				lvl = upgrade_level_RegenCoin;
				break;
			case UpgradeType.BucksCoin:
				lvl = upgrade_level_BucksCoin;
				break;
			// SpecialChip reads the SpecialCoinsRegen field, matching the SPECIALCOINS key used
			// when loading and saving.
			case UpgradeType.SpecialChip:
				lvl = upgrade_level_SpecialCoinsRegen;
				break;
			case UpgradeType.GiftRegen:
				lvl = upgrade_level_GiftRegen;
				break;
			case UpgradeType.OnlineRegenTimer:
				lvl = upgrade_level_OnlineRegenTimer;
				break;
			case UpgradeType.OfflineRegenTimer:
				lvl = upgrade_level_OfflineRegenTimer;
				break;
			case UpgradeType.DiamondCoin:
				lvl = upgrade_level_DiamondCoin;
				break;

			default:
				Debug.LogError ("Upgraded type not implemented yet: " + upgType_);
				break;
		}

		return lvl;
	}



	/// <summary>
	/// Each case checks the current level, increments the field and stores the new value under the
	/// same key LoadUpgrades reads, so a later load returns it. A level one below the maximum
	/// becomes the maximum, and a level already at the maximum is left unchanged with only an error
	/// logged. Types without a case, like ChristmasCoin, only log.
	/// </summary>
	public void PerformUpgrade(UpgradeType upgType_)
	{
		switch (upgType_)
		{
			case UpgradeType.BonusCoin:
				if (IsValidUpgradation (upgrade_level_BonusCoin))
				{
					upgrade_level_BonusCoin++;
					
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_BOUNUSCOIN, upgrade_level_BonusCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.XPCoin:
				if (IsValidUpgradation (upgrade_level_XPCoin))
				{
					upgrade_level_XPCoin++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_XPCOIN, upgrade_level_XPCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.GiftCoin:
				if (IsValidUpgradation (upgrade_level_GiftCoin))
				{
					upgrade_level_GiftCoin++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_GIFTCOIN, upgrade_level_GiftCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.ShowerCoin:
				if (IsValidUpgradation (upgrade_level_ShowerCoin))
				{
					upgrade_level_ShowerCoin++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_SHOWERCOIN, upgrade_level_ShowerCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.GiantCoin:
				if (IsValidUpgradation (upgrade_level_GiantCoin))
				{
					upgrade_level_GiantCoin++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_GIANTCOIN, upgrade_level_GiantCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.RegenCoin:
				if (IsValidUpgradation (upgrade_level_RegenCoin))
				{
					upgrade_level_RegenCoin++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_REGENCOIN, upgrade_level_RegenCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.BucksCoin:
				if (IsValidUpgradation (upgrade_level_BucksCoin))
				{
					upgrade_level_BucksCoin++;
					
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_BUCKSCOIN, upgrade_level_BucksCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.DiamondCoin:
				if (IsValidUpgradation (upgrade_level_DiamondCoin))
				{
					upgrade_level_DiamondCoin++;
					
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_DIAMONDCOIN, upgrade_level_DiamondCoin);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.SpecialChip:
				if (IsValidUpgradation (upgrade_level_SpecialCoinsRegen))
				{
					upgrade_level_SpecialCoinsRegen++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_SPECIALCOINS, upgrade_level_SpecialCoinsRegen);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;

			case UpgradeType.GiftRegen:
				if (IsValidUpgradation (upgrade_level_GiftRegen))
				{
					upgrade_level_GiftRegen++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_GIFTSREGEN, upgrade_level_GiftRegen);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.OnlineRegenTimer:
				if (IsValidUpgradation (upgrade_level_OnlineRegenTimer))
				{
					upgrade_level_OnlineRegenTimer++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_ONLINEREGENTIMER, upgrade_level_OnlineRegenTimer);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;
			case UpgradeType.OfflineRegenTimer:
				if (IsValidUpgradation (upgrade_level_OfflineRegenTimer))
				{
					upgrade_level_OfflineRegenTimer++;
					PlayerPrefs.SetInt (PContants.KEY_UPGRADES_LEVEL_OFFLINEREGENTIMER, upgrade_level_OfflineRegenTimer);
				}
				else
					Debug.LogError ("Tried to upgrade to invalid level.");
				break;

			default:
				Debug.LogError ("Upgrade not implemented yet: " + upgType_);
				break;
		}
	}

	/// <summary>
	/// True only while currentLvl is strictly below the maximum, so the highest level
	/// PerformUpgrade can reach is exactly GConstants.MAX_UPGRADE_LEVEL.
	/// </summary>
	bool IsValidUpgradation(int currentLvl)
	{
        return currentLvl < GConstants.MAX_UPGRADE_LEVEL;
	}



	// Helpers:
	public int GetOnlineTimerDuration(int level = -1)
	{
		// -1, the default, means use the stored online regen timer level, which lets callers also
		// look up any other level.
		if (level == -1)
			level = upgrade_level_OnlineRegenTimer;

		// Levels 2 to 5 lower the value: 2 gives 28, 3 gives 25, 4 gives 20 and 5 gives 15. Level
		// 1 and any level outside 2 to 5, such as 0 or 6, keep 30.
		int secs = 30;
		if (level == 2) secs = 28;
		else if (level == 3) secs = 25;
		else if (level == 4) secs = 20;
		else if (level == 5) secs = 15;

		return secs;
	}
}
