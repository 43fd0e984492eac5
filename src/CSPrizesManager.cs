/*
 * Holds the player's prize counts: ten int arrays, one per prize type, each with a slot per color.
 * LoadPrizeScores fills them from CSPlayerPrefsX and has to run before anything reads them.
 * UpdatePrizesScore checks a change through IsValidUpdation, applies it in place, writes that
 * type's array back under its key and saves PlayerPrefs. The getters return the live arrays, so
 * callers such as CSPrizeCellUI see later changes without fetching again.
 */
using UnityEngine;

public class CSPrizesManager : MonoBehaviour {

    /// <summary>
    /// This is a singleton reference assigned in Awake; the last instance to wake wins.
    /// </summary>
    public static CSPrizesManager Instance;
    /// <summary>
    /// These fields are public, so Unity serializes them, but whatever the scene holds is replaced
    /// once LoadPrizeScores runs.
    /// </summary>
    public int[] prize_Pyramid_Scores;
    public int[] prize_PrincesCap_Scores;
    public int[] prize_Heart_Scores;
    public int[] prize_Ring_Scores;
    public int[] prize_Sword_Prizes;
    public int[] prize_Helmet_Prizes;
    public int[] prize_Chalice_Scores;
    public int[] prize_RegalChair_Scores;
    public int[] prize_BagOfGold_Scores;
    public int[] prize_Dragon_Scores;

    /// <summary>
    /// defaultScore is never assigned, so a key with nothing saved starts every color at 0.
    /// defaultSize gives each array four color slots.
    /// </summary>
    int defaultScore;
    int defaultSize = 4;

    void Awake()
    {
        Instance = this;

    }

    public void LoadPrizeScores()
    {
        // Each call replaces the array objects, so an array handed out earlier by GetPrizeScores
        // stops tracking changes until it is fetched again.
        prize_Pyramid_Scores        = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_PYRAMID,        defaultScore, defaultSize);
        prize_PrincesCap_Scores     = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_PRINCESCAP,     defaultScore, defaultSize);
        prize_Heart_Scores          = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_HEART,          defaultScore, defaultSize);
        prize_Ring_Scores           = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_RING,           defaultScore, defaultSize);
        prize_Sword_Prizes          = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_SWORD,          defaultScore, defaultSize);
        prize_Helmet_Prizes         = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_HELMET,         defaultScore, defaultSize);
        prize_Chalice_Scores        = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_CHALICE,        defaultScore, defaultSize);
        prize_RegalChair_Scores     = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_REGALCHAIR,     defaultScore, defaultSize);
        prize_BagOfGold_Scores      = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_BAGOFGOLD,      defaultScore, defaultSize);
        prize_Dragon_Scores         = CSPlayerPrefsX.GetIntArray(PContants.KEY_PRIZES_SCORES_DRAGON,         defaultScore, defaultSize);
    }

    public void UpdatePrizesScore(PrizeType prizeType_, PrizeColorType color_, UpdationType method, int amount, bool force = false)
    {
        // The enum value is used directly as the array index.
        int colorIndex = (int)color_;
        // force skips validation, which lets a zero amount or a result below zero through.
        if(!force)
        {
            if (!IsValidUpdation(prizeType_, colorIndex, method, amount))
            {
                Debug.LogError("Error! Tried to update prize scores to or with invalid value.");
                return;
            }
        }
        // The sign of amount is ignored and method decides it, so Subtraction with 3 or with -3
        // both apply -3.
        amount = Mathf.Abs(amount);
        if (method == UpdationType.Subtraction)
        {
            amount = -1 * amount;
        }

        // Each case adds to the live array, then writes that whole array back under its own key.
        switch (prizeType_)
        {
            case PrizeType.Pyramid:
                prize_Pyramid_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_PYRAMID,        prize_Pyramid_Scores);
                break;
            case PrizeType.PrincesCap:
                prize_PrincesCap_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_PRINCESCAP,     prize_PrincesCap_Scores);
                break;
            case PrizeType.Heart:
                prize_Heart_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_HEART,          prize_Heart_Scores);
                break;
            case PrizeType.Ring:
                prize_Ring_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_RING,           prize_Ring_Scores);
                break;
            case PrizeType.Sword:
                prize_Sword_Prizes[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_SWORD,          prize_Sword_Prizes);
                break;
            case PrizeType.Helmet:
                prize_Helmet_Prizes[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_HELMET,         prize_Helmet_Prizes);
                break;
            case PrizeType.Chalice:
                prize_Chalice_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_CHALICE,        prize_Chalice_Scores);
                break;
            case PrizeType.RegalChair:
                prize_RegalChair_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_REGALCHAIR,     prize_RegalChair_Scores);
                break;
            case PrizeType.BagOfGold:
                prize_BagOfGold_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_BAGOFGOLD,      prize_BagOfGold_Scores);
                break;
            case PrizeType.Dragon:
                prize_Dragon_Scores[colorIndex] += amount;
                CSPlayerPrefsX.SetIntArray(PContants.KEY_PRIZES_SCORES_DRAGON,         prize_Dragon_Scores);
                break;
        }
        // The change is flushed to disk after every update.
        PlayerPrefs.Save();
    }

    public bool IsValidUpdation(PrizeType prizeType_, int colorIndex_, UpdationType method, int amount)
    {
        // A zero change is rejected outright.
        if(amount == 0)
        {
            return false;
        }
        int finalValue = 0;
        // This mirrors the sign handling in UpdatePrizesScore and computes the would-be count. The
        // try catches errors such as a null array or an index outside the array, and logs the
        // inputs.
        try
        {
            amount = Mathf.Abs(amount);
            if (method == UpdationType.Subtraction)
            {
                amount = -1 * amount;
            }

            finalValue = GetPrizeScores(prizeType_)[colorIndex_];
            finalValue += amount;

        }
        catch (System.Exception exp)
        {
            Debug.LogError(exp.Message);
            Debug.LogError(prizeType_.ToString());
            Debug.LogError(colorIndex_);
            Debug.LogError(method.ToString());
            Debug.LogError(amount);
        }
        
        // The change passes only if the count stays at zero or above: a score of 2 minus 3 gives
        // -1 and is rejected, while 2 minus 2 gives 0 and is accepted.
        return finalValue>-1;
    }

    public int GetPrizeScore(PrizeType prizeType_, int color)
    {
        // Only indexes 0 to 3 are accepted; anything else logs an error and returns -1 instead of
        // a count.
        if(color<0||color>3)
        {
            Debug.LogError("Error! Invalid color provided");
            return -1;
        }
        return GetPrizeScores(prizeType_)[color];
    }

    public int GetPrizeScore(PrizeType prizeType_, PrizeColorType color)
    {
        // Unlike the int overload, this one does no range check.
        return GetPrizeScores(prizeType_)[(int)color];
    }

    /// <summary>
    /// Returns the stored array itself rather than a copy, so writes through it change the
    /// manager's counts. An unlisted type gives null.
    /// </summary>
    public int[] GetPrizeScores(PrizeType prizeType_)
    {
        switch (prizeType_)
        {
            case PrizeType.Pyramid:
                return prize_Pyramid_Scores;
            case PrizeType.PrincesCap:
                return prize_PrincesCap_Scores;
            case PrizeType.Heart:
                return prize_Heart_Scores;
            case PrizeType.Ring:
                return prize_Ring_Scores;
            case PrizeType.Sword:
                return prize_Sword_Prizes;
            case PrizeType.Helmet:
                return prize_Helmet_Prizes;
            case PrizeType.Chalice:
                return prize_Chalice_Scores;
            case PrizeType.RegalChair:
                return prize_RegalChair_Scores;
            case PrizeType.BagOfGold:
                return prize_BagOfGold_Scores;
            case PrizeType.Dragon:
                return prize_Dragon_Scores;
        }
        return null;
    }
}
