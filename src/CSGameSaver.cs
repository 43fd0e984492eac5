/*
 * Writes the game state to PlayerPrefs when the app is paused or quits, unless CSGUIManager
 * reports it is still initializing. Player stats come first. Then each tagged kind of table object
 * is saved as positions, rotations and, for some kinds, names, under keys built from an item key,
 * a suffix and a 1-based index, plus a total per kind. PlayerPrefs.Save runs last so every write
 * reaches disk together.
 */
using UnityEngine;

public class CSGameSaver : MonoBehaviour
{
    public CSGUIManager gui_manager_ref;

    /// <summary>
    /// Receives true when the app goes to the background and false when it returns; only the first
    /// case saves.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveGameState();
        }
    }

    private void OnApplicationQuit()
    {
        SaveGameState();
    }

    void SaveGameState()
    {
        //Is wrong if game was end before inited...
        if (gui_manager_ref.GameIsInitializing)
        {
            // Leaves the previously saved state as it was.
            return;
        }
        SaveUserStats();
        SaveTableItems();
        PlayerPrefs.Save();
    }
    private void SaveUserStats()
    {
        PlayerPrefs.SetInt(PContants.KEY_COINS_AVAILABLE, gui_manager_ref.CoinsAvailable);
        PlayerPrefs.SetInt(PContants.KEY_GAME_LEVEL, CSGUIManager.GameLevel);
        PlayerPrefs.SetInt(PContants.KEY_LEVEL_CUR_PROGRESS, gui_manager_ref.LevelUpCurProgress);
        PlayerPrefs.SetInt(PContants.KEY_LEVEL_REQ_PROGRESS, CSGUIManager.LevelUpReqProgress);
        //Remember minutes is remain time of prev end
        System.DateTime now = System.DateTime.Now;
        // Stored as the string form of DateTime.ToBinary because PlayerPrefs has no 64-bit setter;
        // DateTime.FromBinary of the parsed long restores the same local time.
        PlayerPrefs.SetString(PContants.KEY_PAUSEQUIT_TIME, now.ToBinary().ToString());
        PlayerPrefs.SetInt(PContants.KEY_COIN_REGEN_LIMIT, gui_manager_ref.RegenLimit);
        PlayerPrefs.SetString(PContants.KEY_LEVEL_UP_PRIZE, gui_manager_ref.LevelPrize.ToString());
        PlayerPrefs.SetFloat(PContants.KEY_SHAKE_POWER, gui_manager_ref.ShakePower);
    }

    private void SaveTableItems()
    {
        // Each call rewrites only its own kind's keys and total, so the calls don't depend on each
        // other's order.
        SaveSpecificItems(ObjTags.Coin, PContants.KEY_COIN_BASIC);
        SaveSpecificItems(ObjTags.BigGoldCoin, PContants.KEY_BIG_GOLD_COIN);
        SaveSpecificItems(ObjTags.BonusCoin, PContants.KEY_COIN_BONUS);
        SaveSpecificItems(ObjTags.BonusXP15, PContants.KEY_COIN_XP15);
        SaveSpecificItems(ObjTags.CoinGift, PContants.KEY_COIN_GIFT);
        SaveSpecificItems(ObjTags.CoinShower, PContants.KEY_COIN_SHOWER);
        SaveSpecificItems(ObjTags.CoinWalls, PContants.KEY_COIN_WALLS);
        SaveSpecificItems(ObjTags.GiantCoin, PContants.KEY_COIN_GIANT);
        SaveSpecificItems(ObjTags.TableGift, PContants.KEY_TABLE_GIFT);
        SaveSpecificItems(ObjTags.RainbowCoin, PContants.KEY_COIN_RAINBOW);

        SaveSpecificItems(ObjTags.BucksCoin, PContants.KEY_COIN_BUCKS);
        SaveSpecificItems(ObjTags.DiamondCoin, PContants.KEY_COIN_DIAMOND);

        SaveEventItems();
    }

    private void SaveSpecificItems(ObjTags tag_, string itemKey)
    {
        int curCount = 0;
        // FindGameObjectsWithTag returns only active objects and throws if the tag is not defined
        // in the project, so every ObjTags name used here must exist as a Unity tag.
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag_.ToString());

        if (objs != null && objs.Length > 0)
        {
            foreach (GameObject o in objs)
            {
                // Incremented before building keys, so indices start at 1: three coins use indices
                // 1, 2, 3 and give a total of 3. The total is written even when it is zero.
                curCount++;
                CSPlayerPrefsX.SetVector3(itemKey + PContants.KEY_SUF_POS + curCount, o.transform.position);
                if (tag_ == ObjTags.TableGift)  //Table gft reward has different alternative
                {
                    PlayerPrefs.SetString(itemKey + PContants.KEY_SUF_NAME + curCount, o.name);
                }
                CSPlayerPrefsX.SetQuaternion(itemKey + PContants.KEY_SUF_ROT + curCount, o.transform.rotation);
            }
        }
        //Save total count
        PlayerPrefs.SetInt(itemKey + PContants.KEY_SUF_TOTAL, curCount);
    }

    /// <summary>
    /// Santa event rewards is very exceptional case, 
    /// </summary>
    private void SaveEventItems()
    {
        int curCount = 0;
        GameObject[] objs = GameObject.FindGameObjectsWithTag(ObjTags.SantaGift.ToString());
        string itemKey = PContants.KEY_EVENT_AWARD;

        if (objs != null && objs.Length > 0)
        {
            foreach (GameObject o in objs)
            {
                Debug.LogError("item tag : " + o.tag);
                string name_ = string.Empty;
                // Saves only candy and hat clones, under their names without "(Clone)". Anything
                // else is skipped without advancing the index, so candy, an unknown object and hat
                // give indices 1 and 2 and a total of 2.
                if (o.name == "candy(Clone)")   //Hard codeded...!
                {
                    name_ = "candy";
                }
                else if (o.name == "hat(Clone)")
                {
                    name_ = "hat";
                }
                else
                {
                    Debug.LogError("Invalid save item : " + o.name);
                    continue;
                }

                curCount++;
                CSPlayerPrefsX.SetVector3(itemKey + PContants.KEY_SUF_POS + curCount, o.transform.position);
                PlayerPrefs.SetString(itemKey + PContants.KEY_SUF_NAME + curCount, name_);
                CSPlayerPrefsX.SetQuaternion(itemKey + PContants.KEY_SUF_ROT + curCount, o.transform.rotation);
            }
        }
        PlayerPrefs.SetInt(itemKey + PContants.KEY_SUF_TOTAL, curCount);
    }

    void DoMemoryCleaning(string itemKey, int curCount)
    {
        int prevSaved = PlayerPrefs.GetInt(itemKey + PContants.KEY_SUF_TOTAL);
        for (int i = curCount; i < prevSaved; ++i)
        {
            PlayerPrefs.DeleteKey(itemKey + PContants.KEY_SUF_POS + i);
            PlayerPrefs.DeleteKey(itemKey + PContants.KEY_SUF_ROT + i);
        }
    }
}
