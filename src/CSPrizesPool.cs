/*
 * Picks which prize object to hand out, leaning toward prizes the player still needs. Ten
 * inspector arrays hold the prize objects, one per prize type, each with color variants indexed by
 * color. GetFavouredPrize chooses between a quest prize, an upgrade prize and a fully random one.
 * The first two read lock state from CSQuestsManager and counts from CSPrizesManager, and each
 * falls back to another picker when nothing suitable turns up. The region at the end maps prize
 * types and color names to array entries.
 */
using UnityEngine;

public class CSPrizesPool : MonoBehaviour {
    public GameObject[] Prize_One;
    public GameObject[] Prize_Two;
    public GameObject[] Prize_Three;
    public GameObject[] Prize_Four;
    public GameObject[] Prize_Five;
    public GameObject[] Prize_Six;
    public GameObject[] Prize_Seven;
    public GameObject[] Prize_Eight;
    public GameObject[] Prize_Nine;
    public GameObject[] Prize_Ten;
    public CSUpgradesUI upgradeUIController;
    string Prize_One_Name = "Pyramid";
    string Prize_Two_Name = "PrincesCap";
    string Prize_Three_Name = "Heart";
    string Prize_Four_Name = "Ring";
    string Prize_Five_Name = "Sword";
    string Prize_Six_Name = "Helmet";
    string Prize_Seven_Name = "Chalice";
    string Prize_Eight_Name = "RegalChair";
    string Prize_Nine_Name = "BagOfGold";
    string Prize_Ten_Name = "Dragon";

    string Prize_Color_Red = "Red";
    string Prize_Color_Green = "Green";
    string Prize_Color_Yellow = "Yellow";
    string Prize_Color_Blue = "Blue";
    /// <summary>
    /// These sizes drive the random draws: ten arrays, each of which must hold at least four
    /// entries.
    /// </summary>
    int totalPrizesInArray = 4;
    int totalArrays = 10;

    public static CSPrizesPool Instance;
    /// <summary>
    /// Holds the last object GetRandomPrize returned, so the next draw can try to avoid repeating
    /// it.
    /// </summary>
    private GameObject prevRandPrize;
    void Awake()
    {
        Instance = this;
    }

    public GameObject GetFavouredPrize()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 0 to 99. Below 40 gives
        // a quest prize (40%), 40 to 89 gives an upgrade prize (50%), and 90 to 99 gives a random
        // one (10%).
        int favPrize = Random.Range(0, 100);
        if (favPrize < 40)
        {
            Debug.LogWarning("Quest prize");
            return GetQuestPrize();
        }
        else if (favPrize >= 40 && favPrize < 90)
        {
            Debug.LogWarning("Upgrade prize");
            return GetUpgradesRandomPrize();
        }
        else
        {
            Debug.LogWarning("Random prize");
            return GetRandomPrize();
        }
    }

    GameObject GetRandomPrize()
    {
        int i = 0;
        GameObject prizeToReturn = null;
        // The draw is repeated up to three times while the pick equals the previous one. After the
        // third draw it keeps whatever came up, so a repeat is still possible.
        do
        {
            int randomArrayIndex = Random.Range(0, totalArrays);
            int randomPrizeIndex = Random.Range(0, totalPrizesInArray);
            switch (randomArrayIndex)
            {
                case 0:
                    prizeToReturn = Prize_One[randomPrizeIndex];
                    break;
                case 1:
                    prizeToReturn = Prize_Two[randomPrizeIndex];
                    break;
                case 2:
                    prizeToReturn = Prize_Three[randomPrizeIndex];
                    break;
                case 3:
                    prizeToReturn = Prize_Four[randomPrizeIndex];
                    break;
                case 4:
                    prizeToReturn = Prize_Five[randomPrizeIndex];
                    break;
                case 5:
                    prizeToReturn = Prize_Six[randomPrizeIndex];
                    break;
                case 6:
                    prizeToReturn = Prize_Seven[randomPrizeIndex];
                    break;
                case 7:
                    prizeToReturn = Prize_Eight[randomPrizeIndex];
                    break;
                case 8:
                    prizeToReturn = Prize_Nine[randomPrizeIndex];
                    break;
                case 9:
                    prizeToReturn = Prize_Ten[randomPrizeIndex];
                    break;
            }
            i++;
        } while (prizeToReturn == prevRandPrize && i<3);
        prevRandPrize = prizeToReturn;
        return prizeToReturn;
    }

    public GameObject GetQuestPrize()
    {
        // The first locked castle in order is the target. When none is locked, the quest branch is
        // skipped for a 50/50 choice between a random prize and an upgrade prize.
        QuestType targetQuest = QuestType.CastleAbbott;
        if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleAbbott))
        {
            targetQuest = QuestType.CastleAbbott;
        }
        else if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleBala))
        {
            targetQuest = QuestType.CastleBala;
        }
        else if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleHissar))
        {
            targetQuest = QuestType.CastleHissar;
        }
        else
        {
            int randNum = Random.Range(0, 2);
            if (randNum == 0)
            {
                return GetRandomPrize();
            }
            else
            {
                return GetUpgradesRandomPrize();
            }
        }


        GameObject prizeObject = null;
        int loop = 0;
        CSUnlockCellUI cell = null;
        // Only these cell indices of the target quest are tried, at most twice, and the same one
        // can be drawn again. If both draws hit unlocked cells, cell stays null.
        int[] arrayOfCells = { 0, 2, 6, 8 };
        while (loop < 2)
        {
            int rand = Random.Range(0, arrayOfCells.Length);
            int questCell = arrayOfCells[rand];
            if (CSQuestsManager.Instance.IsQuestCellLocked(targetQuest, questCell))
            {
                cell = CSQuestUI.Instance.GetCellModel(targetQuest, questCell);
                break;
            }
            loop++;
        }

        if(cell)
        {
            prizeObject = GetPrizeGameObject(cell.prizeType, cell.color_);
        }

        // This is reached when no locked cell was drawn or its prize could not be mapped, and it
        // falls back the same way as the case where every castle is unlocked.
        if (prizeObject == null)
        {
            Debug.LogError("Error! no quest prize found.");
            int randNum = Random.Range(0, 2);
            if (randNum == 0)
            {
                return GetRandomPrize();
            }
            else
            {
                return GetUpgradesRandomPrize();
            }
        }
        return prizeObject;
    }

    public GameObject GetUpgradesRandomPrize()
    {
        int i = 0;
        GameObject prizeToReturn = null;
        // Makes up to seven attempts (i from 0 to 6). Each picks coin or other upgrade controllers
        // 50/50, then a random cell, and skips any cell already at GConstants.MAX_UPGRADE_LEVEL or
        // whose three prizes are already collected in full.
        for (; i <= 6; i++)
        {
            int random = Random.Range(0, 2);
            CSUpgradeCell[] controllerArray = null;
            if (random == 0)//coin upgrade
            {
                controllerArray = upgradeUIController.GetSpecialCoinControllers();
            }
            else //upgrade
            {
                controllerArray = upgradeUIController.GetSpecialUpgradeControllers();
            }
            int cellIndex = Random.Range(0, controllerArray.Length);
            CSUpgradeCell Cell = controllerArray[cellIndex];
            // The cell's current level comes from CSUpgradesManager and sets how many of each
            // prize the next level needs.
            int upgradeCellLevel = CSUpgradesManager.Instance.GetUpgradeLevel(Cell.myUpgradeType_);
            if (upgradeCellLevel < GConstants.MAX_UPGRADE_LEVEL)
            {
                int prizeIndex = GetAvailableUpgradePrizeIndex(Cell, upgradeCellLevel);
                if (prizeIndex != -1)
                {
                    prizeToReturn = GetUpPrizeWithIndex(Cell, prizeIndex);
                    break;
                }
            }
        }
        // When all seven attempts fail, GetRandomPrize is used instead.
        if (prizeToReturn == null)
        {
            Debug.LogError("Error! no upgrade prize found.");
            prizeToReturn = GetRandomPrize();
        }
        return prizeToReturn;
    }

    public GameObject GetUpPrizeWithIndex(CSUpgradeCell upCellCtrl,int index)
    {
        GameObject prize = null;
        // An index of 1, 2 or 3 selects the cell's matching prize slot; any other value, including
        // -1, returns null.
        if (index == 1)
        {
            prize = GetPrizeGameObject(upCellCtrl.prizeType1, upCellCtrl.prizeColor1);
        }
        else if (index == 2)
        {
            prize = GetPrizeGameObject(upCellCtrl.prizeType2, upCellCtrl.prizeColor2);
        }
        else if (index == 3)
        {
            prize = GetPrizeGameObject(upCellCtrl.prizeType3, upCellCtrl.prizeColor3);
        }
        return prize;
    }

    /// <summary>
    /// Returns the first of the cell's three prize slots whose collected count is below what the
    /// given level requires, or -1 when all three are met. For example, with 5 required, slot 1
    /// holding 5 and slot 2 holding 3, the result is 2.
    /// </summary>
    public int GetAvailableUpgradePrizeIndex(CSUpgradeCell upCellCtrl, int upgradeLevel)
    {
        int prizeIndex = -1;
        int requiredPrizes = upCellCtrl.CalculateRequiredCount(upgradeLevel);
        int sc = CSPrizesManager.Instance.GetPrizeScore(upCellCtrl.prizeType1, upCellCtrl.prizeColor1);
        if (sc < requiredPrizes)
        {
            prizeIndex = 1;
        }
        else
        {
            sc = CSPrizesManager.Instance.GetPrizeScore(upCellCtrl.prizeType2, upCellCtrl.prizeColor2);
            if (sc < requiredPrizes)
            {
                prizeIndex = 2;
            }
            else
            {
                sc = CSPrizesManager.Instance.GetPrizeScore(upCellCtrl.prizeType3, upCellCtrl.prizeColor3);
                if (sc < requiredPrizes)
                {
                    prizeIndex = 3;
                }
            }
        }
        return prizeIndex;
    }
    #region GetPrizeObject

        /// <summary>
        /// The one string serves as both name and color, so it has to contain a prize name and a
        /// color name: "HeartBlue" gives Prize_Three[3].
        /// </summary>
        public GameObject GetPrizeGameObject(string gameObjectName)
        {
            return GetPrizeGameObject(gameObjectName, gameObjectName, -1);
        }

        public GameObject GetPrizeGameObject(PrizeType prizeType, PrizeColorType color_)
        {
            string prizeName = GetPrizeName(prizeType);
            // The color index is passed in directly, so the empty color string is never parsed.
            return GetPrizeGameObject(prizeName, string.Empty, (int)color_);
        }

        public GameObject GetPrizeGameObject(string prizeName, string prizeColor, int prizeIndex = -1)
        {
            // The color string is parsed only when the index is -1.
            if (prizeIndex == -1)
            {
                prizeIndex = GetPrizeIndex(prizeColor);
            }

            GameObject objectToReturn = null;
            // These are case-insensitive substring tests in a fixed order; the first prize name
            // found inside prizeName wins.
            if (prizeName.ToLower().Contains(Prize_One_Name.ToLower()))
            {
                objectToReturn = Prize_One[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Two_Name.ToLower()))
            {
                objectToReturn = Prize_Two[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Three_Name.ToLower()))
            {
                objectToReturn = Prize_Three[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Four_Name.ToLower()))
            {
                objectToReturn = Prize_Four[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Five_Name.ToLower()))
            {
                objectToReturn = Prize_Five[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Six_Name.ToLower()))
            {
                objectToReturn = Prize_Six[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Seven_Name.ToLower()))
            {
                objectToReturn = Prize_Seven[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Eight_Name.ToLower()))
            {
                objectToReturn = Prize_Eight[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Nine_Name.ToLower()))
            {
                objectToReturn = Prize_Nine[prizeIndex];
            }
            else if (prizeName.ToLower().Contains(Prize_Ten_Name.ToLower()))
            {
                objectToReturn = Prize_Ten[prizeIndex];
            }
            else
            {
                // When no prize name matched, the inputs are logged and null is returned.
                Debug.LogError("Error! Invalide values.");
                Debug.LogError("prizeName:" + prizeName);
                Debug.LogError("prizeColor:" + prizeColor);
                Debug.LogError("prizeIndex:" + prizeIndex);
            }
            return objectToReturn;
        }


        public string GetPrizeName(PrizeType prizeType)
        {
            // Maps the enum to the same names GetPrizeGameObject searches for; an unlisted type
            // returns the empty string.
            string str_ = string.Empty;
            switch (prizeType)
            {
                case PrizeType.Pyramid:
                    str_ = Prize_One_Name;
                    break;
                case PrizeType.PrincesCap:
                    str_ = Prize_Two_Name;
                    break;
                case PrizeType.Heart:
                    str_ = Prize_Three_Name;
                    break;
                case PrizeType.Ring:
                    str_ = Prize_Four_Name;
                    break;
                case PrizeType.Sword:
                    str_ = Prize_Five_Name;
                    break;
                case PrizeType.Helmet:
                    str_ = Prize_Six_Name;
                    break;
                case PrizeType.Chalice:
                    str_ = Prize_Seven_Name;
                    break;
                case PrizeType.RegalChair:
                    str_ = Prize_Eight_Name;
                    break;
                case PrizeType.BagOfGold:
                    str_ = Prize_Nine_Name;
                    break;
                case PrizeType.Dragon:
                    str_ = Prize_Ten_Name;
                    break;
            }
            return str_;
        }

        public int GetPrizeIndex(string colorName)
        {
            // A substring match in the order Red, Green, Yellow, Blue gives 0 to 3; no match
            // leaves -1.
            int indexToReturn = -1;
            if (colorName.ToLower().Contains(Prize_Color_Red.ToLower()))
            {
                indexToReturn = 0;
            }
            else if (colorName.ToLower().Contains(Prize_Color_Green.ToLower()))
            {
                indexToReturn = 1;
            }
            else if (colorName.ToLower().Contains(Prize_Color_Yellow.ToLower()))
            {
                indexToReturn = 2;
            }
            else if (colorName.ToLower().Contains(Prize_Color_Blue.ToLower()))
            {
                indexToReturn = 3;
            }
            return indexToReturn;
        }
        #endregion
}
