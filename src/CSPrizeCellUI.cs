/*
 * Shows one prize type's counts for each color and lets the player sell them one at a time. On
 * enable it fetches the type's live count array from CSPrizesManager, fills the four labels, and
 * enables or greys out each sell button. A sale subtracts one through the manager, adds the fixed
 * coin and buck reward to CSGUIManager, then refreshes this cell and the parent screen's stats.
 */
using UnityEngine;

public class CSPrizeCellUI : MonoBehaviour {

    public CSPrizesUI parenScript;

    public PrizeType myPrizeType;
    /// <summary>
    /// This is the same array object the manager holds, so a count changed by a sale shows up when
    /// the cell refreshes.
    /// </summary>
    int[] myScores;
    public UILabel redCount, greenCount, pinkCount, blueCount;
    public GameObject[] sellBtns;
    public GameObject bonusBtns;
    public CSPopUpUI bonusRef;
    string[] bonusText = { "Collect it to summon ancient ghost spirits. Requires Ancient puzzle to be unlocked to work.",
        "You get the prizes that fall off the sides. Higher tiers give a chance to save Special Coins too!",
        "Special Coins and prizes appear more often. Higher the tier, higher the chances.",
        "Get extra Coins whenever a Special Coin drops. Higher tiers give even more Coins.",
        "Coin walls stay up longer. Higher the tier, higher the stay.",
        "Coins regenerate faster. Higher tiers give even faster regeneration.",
        "Increase Coin Shower coins. Higher tiers will increase coins even more."
    };
    /// <summary>
    /// These are static, so the FindObjectOfType lookup runs once and every cell shares the result.
    /// </summary>
    static CSGUIManager guiManagerRef;
    static CSHudUI hudManagerRef;

    public void OnEnable()
    {
        if(guiManagerRef == null)
        {
            guiManagerRef = (CSGUIManager) GameObject.FindObjectOfType(typeof(CSGUIManager));
        }
        if (hudManagerRef == null)
        {
            hudManagerRef = (CSHudUI)GameObject.FindObjectOfType(typeof(CSHudUI));
        }
        InitScoresArray();
        UpdateCell();
    }

    void UpdateCell()
    {
        UpdateLabels();
        UpdateSellBtns();
    }

    void UpdateLabels()
    {
        redCount.text = "x" + myScores[(int)PrizeColorType.Red];
        greenCount.text = "x" + myScores[(int)PrizeColorType.Green];
        // The pink label shows the Yellow slot.
        pinkCount.text = "x" + myScores[(int)PrizeColorType.Yellow];
        blueCount.text = "x" + myScores[(int)PrizeColorType.Blue];
    }

    void UpdateSellBtns()
    {
        // sellBtns must be in the same index order as the score array. A zero count disables the
        // button's collider so it cannot be clicked, and tints its sprite grey.
        for (int i = 0; i < 4; i++)
        {
            if (myScores[i] > 0)
            {
                sellBtns[i].GetComponent<Collider>().enabled = true;
                sellBtns[i].GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
            }
            else
            {
                sellBtns[i].GetComponent<Collider>().enabled = false;
                sellBtns[i].GetComponentInChildren<UISprite>().color = new Color(0.6666667f, 0.6666667f, 0.6666667f);
            }
        }
    }

    public void SellRedClicked()
    {
        SellThePrize(PrizeColorType.Red);
    }

    public void SellGreenClicked()
    {
        SellThePrize(PrizeColorType.Green);
    }

    public void SellPinkClicked()
    {
        SellThePrize(PrizeColorType.Yellow);
    }

    public void SellBlueClicked()
    {
        SellThePrize(PrizeColorType.Blue);
    }

    public void BonusClicked()
    {
        string msg = "Each sells for 12 Coins \n and 1 Buck.";
        // The popup is given the prizes controller and the names of its DisableBackBtn and
        // EnableBackBtn methods, which switch its escape-key handling.
        CSPopUpUI.Instance.Show("Trade!", msg, false, CSPrizesUIController.Instance.gameObject, "DisableBackBtn", "EnableBackBtn");
    }

    void InitScoresArray()
    {
        myScores = CSPrizesManager.Instance.GetPrizeScores(myPrizeType);
    }

    void SellThePrize(PrizeColorType color_)
    {
        int amount_ = 1;
        // Takes one item of this color from the saved counts before the reward is paid.
        CSPrizesManager.Instance.UpdatePrizesScore(myPrizeType, color_, UpdationType.Subtraction, amount_);
        guiManagerRef.CoinsAvailable += DConstants.PRIZE_CELL_COINS;
        guiManagerRef.BucksAvailable += DConstants.PRIZE_CELL_BUCKS;
        UpdateCell();
        parenScript.UpdateStats();
    }
}
