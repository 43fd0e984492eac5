/*
 * Counts how many upgrades and quest cells the player can afford right now and passes each count
 * to its own display strip. Counts are refreshed whenever any of seven sources raises
 * OnItemAwarded, and once 1.2 seconds after Start. Subscriptions are added in OnEnable and removed
 * in OnDisable. The upgrade count adds up affordable cells from two controller arrays. The quest
 * count looks only at the first castle, in the order Abbott, Bala, Hissar, that is still locked.
 */
using UnityEngine;
using I2.MiniGames;

public class CSAvailabiltyChecker : MonoBehaviour 
{
    public CSUpgradesUI         upgradeUIController;
    public CSGameManager        gameManager_ref;
    public CSGUIManager         guiManager_ref;
    public CSQuestAvailStrip    questAvailDisplay;
    public CSUpgradeAvailStrip  upgradeAvailDisplay;

    /// <summary>
    /// Set in Awake, so if several checkers exist, the last one to wake is the one reachable here.
    /// </summary>
    public static CSAvailabiltyChecker Instance;

    void Awake() 
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable; a new source needs both
        // lines, or a disabled checker stays subscribed.
        CSCoin_Donater.OnItemAwarded            += CheckAvailability;
        CSShopUI.OnItemAwarded                  += CheckAvailability;
        CSSlotManager.OnItemAwarded             += CheckAvailability;
        MiniGame_Controller.OnItemAwarded       += CheckAvailability;
        CSUnlockCellUI.OnItemAwarded            += CheckAvailability;
        CSUpgradeCell.OnItemAwarded             += CheckAvailability;
        CSGameManager.OnItemAwarded             += CheckAvailability;
    }

    void OnDisable()
    {
        CSCoin_Donater.OnItemAwarded -= CheckAvailability;
        CSShopUI.OnItemAwarded -= CheckAvailability;
        CSSlotManager.OnItemAwarded -= CheckAvailability;
        MiniGame_Controller.OnItemAwarded -= CheckAvailability;
        CSUnlockCellUI.OnItemAwarded -= CheckAvailability;
        CSUpgradeCell.OnItemAwarded -= CheckAvailability;
        CSGameManager.OnItemAwarded -= CheckAvailability;
    }

    void Start()
    {
        // Invoke looks up the method by its string name, so renaming UpdateFirstTime without
        // changing this string silently stops the first refresh.
        Invoke("UpdateFirstTime", 1.2f);
    }

    void UpdateFirstTime()
    {
        // Unlike CheckAvailability, this counts quest cells without first checking whether
        // CastleHissar is still locked.
        questAvailDisplay.UpdateUpgradeAvail(GetQuestCellsAvailable());
        upgradeAvailDisplay.UpdateUpgradeAvail(GetUpgradesAvailable());
    }
	
    public void CheckAvailability(CheckType checkType)
    {
        if(checkType == CheckType.Quests || checkType == CheckType.UpgradesAndQuests)
        {
            int QstAvail = 0;
            // Quest cells are counted only while CastleHissar is still locked; otherwise the strip
            // is set to 0 and GetQuestCellsAvailable is not called.
            if(CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleHissar))
                QstAvail = GetQuestCellsAvailable();

            questAvailDisplay.UpdateUpgradeAvail(QstAvail);
        }

        if(checkType == CheckType.Upgrades || checkType == CheckType.UpgradesAndQuests)
        {
            int AvailUpgrades = GetUpgradesAvailable();
            upgradeAvailDisplay.UpdateUpgradeAvail(AvailUpgrades);
        }
    }

    public int GetUpgradesAvailable()
    {
        // Sums the affordable cells from both arrays, e.g. 2 affordable coin cells plus 1
        // affordable upgrade cell gives 3.
        int availCoins = CalculateUpgradesAvail(upgradeUIController.GetSpecialCoinControllers());
        int availUpgrade = CalculateUpgradesAvail(upgradeUIController.GetSpecialUpgradeControllers());
        return availCoins + availUpgrade;
    }

    /// <summary>
    /// Returns 0 for an empty array; each cell is tested on its own through CanUpgrade.
    /// </summary>
    public int CalculateUpgradesAvail(CSUpgradeCell[] allControllers){
        int totalItems = allControllers.Length;
        int totalAvail = 0;
        for (int i = 0; i < totalItems; i++) {
            if(CanUpgrade(allControllers[i]))
                totalAvail +=1;
        }
        return totalAvail;
    }

    public bool CanUpgrade(CSUpgradeCell upgradeCtrl)
    {
        // Cells at or above GConstants.MAX_UPGRADE_LEVEL never count as available, whatever the
        // player owns.
        int curLevel = CSUpgradesManager.Instance.GetUpgradeLevel( upgradeCtrl.myUpgradeType_ );
        if(curLevel >= GConstants.MAX_UPGRADE_LEVEL)
            return false;

        int                 buyCount = upgradeCtrl.CalculateRequiredCount( curLevel );
        int                 curBuyPrice = upgradeCtrl.CalculateBuyPrice(buyCount, curLevel);

        // Enough bucks is enough on its own; the prize scores are checked only when bucks fall
        // short.
        if(curBuyPrice <= guiManager_ref.BucksAvailable)
            return true;

        int     p1current       = CSPrizesManager.Instance.GetPrizeScore(upgradeCtrl.prizeType1, upgradeCtrl.prizeColor1);
        int     p2current       = CSPrizesManager.Instance.GetPrizeScore(upgradeCtrl.prizeType2, upgradeCtrl.prizeColor2);
        int     p3current       = CSPrizesManager.Instance.GetPrizeScore(upgradeCtrl.prizeType3, upgradeCtrl.prizeColor3);

        // Each of the three prize scores must reach buyCount, e.g. with buyCount 3 and scores 5,
        // 3, 2 the upgrade is unavailable because the third is below 3.
        if (p1current < buyCount || p2current < buyCount 
            || p3current < buyCount) 
        {
            return false;
        }

        return true;
    }

    public int GetQuestCellsAvailable()
    {
        // Every branch that goes on to count cells overwrites this starting value, so only the
        // first locked castle in Abbott, Bala, Hissar order is ever counted.
        QuestType qType = QuestType.CastleAbbott;

        if( CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleAbbott) ) {
            qType = QuestType.CastleAbbott;
        } else if( CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleBala) ) {
            qType = QuestType.CastleBala;
        } else if( CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleHissar) ) {
            qType = QuestType.CastleHissar;
        } else {
            Debug.LogWarning("All quests have been unlocked.");
            return 0;
        }

        CSUnlockCellUI[]    allCtrls = CSQuestUI.Instance.GetAllCellModels(qType);
        int unlockItems = 0;
        int allItems = allCtrls.Length;
        // Position i is both the index into the cell array and the quest cell index, so the array
        // order must match the quest's cell numbering.
        for (int i = 0; i < allItems; i++) 
        {
            // Cells that are already unlocked are skipped, so only locked, affordable cells add to
            // the count.
            if(CSQuestsManager.Instance.IsQuestCellLocked(qType, i))
            {
                if(CanUnlockQuestCell(allCtrls[i]))
                    unlockItems +=1;
            }
        }

        return unlockItems;
    }

    public bool CanUnlockQuestCell(CSUnlockCellUI cellCtrl)
    {
        int availCount = 0;
        // Each unlock type reads a different resource, and that amount is compared with the same
        // reqCount.
        switch (cellCtrl.unlockType_) 
        {
            case CellUnlockType.Prize:
                availCount = CSPrizesManager.Instance.GetPrizeScore(cellCtrl.prizeType, cellCtrl.color_);
                break;
            case CellUnlockType.CoinsDropped:
                availCount = gameManager_ref.numCoinsDropped;
                break;
            case CellUnlockType.Bucks:
                availCount = guiManager_ref.BucksAvailable;
                break;
            case CellUnlockType.RainbowCoins:
                availCount = guiManager_ref.RainbowCoinsAvailable;
                break;
            case CellUnlockType.Diamonds:
                availCount = guiManager_ref.DiamondsAvailable;
                break;

            case CellUnlockType.SpecialsUpgrade:
                // For this type the current upgrade level is the amount, so the cell counts once
                // that level reaches reqCount.
                availCount = CSUpgradesManager.Instance.GetUpgradeLevel(cellCtrl.upgradeType);
                break;

            default:
                // availCount stays 0 here, so an unhandled type counts as unlockable only when
                // reqCount is 0 or less.
                Debug.LogError("type not handled "+cellCtrl.unlockType_);
                break;
        }

        // Greater than or equal to required.
        return (availCount >= cellCtrl.reqCount);
    }
}
