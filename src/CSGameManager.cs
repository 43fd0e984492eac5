/*
 * Turns taps on the table into coin drops, limited by available coins and by five cooldown slots
 * that each carry one star. Update raycasts from each finished touch (or, in the editor, any key
 * or mouse press) and calls DropCoin when it hits a collider tagged "Instantiate_Position".
 * DropCoin takes the first free slot and spawns a coin above the hit point, which spends a star
 * and is logged in a four-entry history. CheckReEnableTimers runs every frame and frees each slot
 * five seconds later, returning its star through CSGUIManager.star_display.
 */
using UnityEngine;

/// <summary>
/// Game manager class.
/// </summary>
public class CSGameManager : MonoBehaviour
{
    public static event ItemAwarded OnItemAwarded;

    /// <summary>
    /// Seconds each slot has spent disabled; reset to zero on recharge, so any time past five
    /// seconds is dropped.
    /// </summary>
    private float touch_1_timer;
    private float touch_2_timer;
    private float touch_3_timer;
    private float touch_4_timer;
    private float touch_5_timer;

    public int numCoinsDropped = 1;
    public float yOffset = 9;
    public float zOffset = 4.6f;

    private Touch touchRef;
    private RaycastHit hit;
    /// <summary>
    /// One flag per cooldown slot; a drop clears the first set flag and CheckReEnableTimers sets it
    /// again, so at most five stars can be recharging at once.
    /// </summary>
    private bool touch_1_enabled;
    private bool touch_2_enabled;
    private bool touch_3_enabled;
    private bool touch_4_enabled;
    private bool touch_5_enabled;
    private bool tableTapEnabled_;

    public CSGUIManager GUI_Manager_ref;
    public GameObject[] coin;
    public GameObject tapHere_ref;
    public CSSoundManager sound_manager;
    public CSHudUI hud_manager;

    /// <summary>
    /// Newest coin at index 0, oldest at index 3; each drop shifts entries up one and the entry at
    /// index 3 falls off.
    /// </summary>
    public GameObject[] recentCoinStack = new GameObject[RECENT_TOTAL];

    private static int star_display = 0;
    private bool secondEmptyTap;

    private const int RECENT_TOTAL = 4;

    //INITIALIZE
    void Start()
    {
        touch_1_enabled = true;
        touch_2_enabled = true;
        touch_3_enabled = true;
        touch_4_enabled = true;
        touch_5_enabled = true;

        // Replaces the inspector value with the saved total, or 1 when no key exists yet.
        numCoinsDropped = PlayerPrefs.GetInt(PContants.KEY_TOTAL_COINS_DROPPED, 1);
        hud_manager.UpdateCoinsDropped(numCoinsDropped);
    }

    /// <summary>
    /// Enable tap to coin
    /// </summary>
    public void EnableDelayedTap()
    {
        // Invoke finds EnableTap by its name after 0.01 s, so tapping turns on in a later frame
        // rather than the calling one; renaming EnableTap breaks this without a compile error.
        Invoke("EnableTap", 0.01f);
    }

    private void EnableTap()
    {
        tableTapEnabled = true;
    }

    /// <summary>
    /// Is function for disable/enable tap.  Chane directly for tapable...
    /// </summary>
    public bool tableTapEnabled
    {
        get { return tableTapEnabled_; }
        set
        {
            tableTapEnabled_ = value;
        }
    }

    //NEW UPDATE
    void Update()
    {
        // Only the first touch is read, and a coin drops when it lifts (phase Ended). The else
        // branch runs only when there are no touches and the app is in the editor, where any key
        // or mouse press raycasts from the mouse position.
        if (Input.touchCount > 0 && tableTapEnabled)
        {
            touchRef = Input.GetTouch(0);

            //Handling tap...
            if (touchRef.phase == TouchPhase.Ended)
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(touchRef.position), out hit))
                {
                    if (hit.collider.tag == "Instantiate_Position")
                    {
                        DropCoin();
                    }
                }
            }
        }
        else if (Input.anyKeyDown && tableTapEnabled && Application.isEditor)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if (hit.collider.tag == "Instantiate_Position")
                {
                    DropCoin();
                }
            }
        }

        // Runs every frame even while tapping is disabled, so cooldowns keep counting.
        CheckReEnableTimers();
    }

    /// <summary>
    /// Update total drop coin count
    /// </summary>
    public void UpdateCoinsDroppedCount(int amount)
    {
        numCoinsDropped += amount;
        // Reaches disk only when PlayerPrefs.Save runs, as CSGameSaver does on pause or quit.
        PlayerPrefs.SetInt(PContants.KEY_TOTAL_COINS_DROPPED, numCoinsDropped);
        OnItemAwarded.Invoke(CheckType.Quests);
    }

    //COIN DROP
    void DropCoin()
    {
        if (tapHere_ref.GetComponent<Renderer>().enabled)
        {
            tapHere_ref.GetComponent<Renderer>().enabled = false;
        }
        hud_manager.powerCtrl.MoveKarmaBtnsInIfOut();

        // Needs both a coin and a star; slots are tried in order 1 to 5 and only the first enabled
        // one is used per tap.
        if (GUI_Manager_ref.CoinsAvailable > 0 && CSGUIManager.star_display > 0)
        {
            UpdateCoinsDroppedCount(1);
            if (touch_1_enabled)
            {
                InstantiateCoin(hit);
                touch_1_enabled = false;
            }
            else if (touch_2_enabled)
            {
                InstantiateCoin(hit);
                touch_2_enabled = false;
            }
            else if (touch_3_enabled)
            {
                InstantiateCoin(hit);
                touch_3_enabled = false;
            }
            else if (touch_4_enabled)
            {
                InstantiateCoin(hit);
                touch_4_enabled = false;
            }
            else if (touch_5_enabled)
            {
                InstantiateCoin(hit);
                touch_5_enabled = false;
            }

            hud_manager.UpdateCoinsDropped(numCoinsDropped);
        }
        else
        {
            // Flips on each empty tap, so the empty sound plays on the first, third, fifth tap and
            // so on.
            secondEmptyTap = !secondEmptyTap;
            if (secondEmptyTap)
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_empty_tap);

            if (GUI_Manager_ref.CoinsAvailable <= 0)
            {
                hud_manager.ShowOutOfCoins();
            }
            else
            {
                hud_manager.AnimateEmptyStar();
            }
        }
    }

    //INSTANTIATE COIN AND RELATED
    void InstantiateCoin(RaycastHit myHit)
    {
        // With the default offsets, a hit at (1, 0, 2) spawns the coin at (1, 15, 6.6).
        Vector3 spawnPosition = new Vector3(hit.point.x, hit.point.y + 6 + yOffset, hit.point.z + zOffset);
        // Spends one star; the recharge of the slot used adds it back.
        CSGUIManager.star_display--;
        Quaternion quaternion = Quaternion.identity;
        quaternion.y = 180;
        // Integer Random.Range excludes its upper bound, so the prefab is coin[0] or coin[1], and
        // the sound below is effect 0 to 3.
        GameObject recentCoin = Instantiate(coin[Random.Range(0, 2)], spawnPosition, quaternion);
        GUI_Manager_ref.CoinsAvailable -= 1;
        sound_manager.PlaySoundEffect(UnityEngine.Random.Range(0, 4));

        //Set coin drop history
        for (int i = 3; i > 0; --i)
        {
            recentCoinStack[i] = recentCoinStack[i - 1];
        }
        recentCoinStack[0] = recentCoin;
    }


    public GameObject GetRecentCoin()
    {
        GameObject recentCoin = null;

        // Returns the newest entry that still compares non-null; Unity's overloaded == treats
        // destroyed objects as null, so destroyed coins are skipped. Null comes back when all four
        // entries are empty or destroyed.
        for (int i = 0; i < RECENT_TOTAL; ++i)
        {
            if (recentCoinStack[i] != null)
            {
                recentCoin = recentCoinStack[i];
                break;
            }
        }

        return recentCoin;
    }


    /// <summary>
    /// Each slot recharges once more than 5 seconds of frame time have built up since its drop,
    /// which is about 301 frames at 60 frames per second.
    /// </summary>
    void CheckReEnableTimers()  //cool down setting
    {
        if (!touch_1_enabled)
        {
            touch_1_timer += Time.deltaTime;
            if (touch_1_timer > 5f)
            {
                touch_1_timer = 0f;
                CSGUIManager.star_display += 1;
                touch_1_enabled = true;
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_star_recharged);
            }
        }

        if (!touch_2_enabled)
        {
            touch_2_timer += Time.deltaTime;
            if (touch_2_timer > 5f)
            {
                touch_2_timer = 0f;
                CSGUIManager.star_display += 1;
                touch_2_enabled = true;
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_star_recharged);
            }
        }

        if (!touch_3_enabled)
        {
            touch_3_timer += Time.deltaTime;
            if (touch_3_timer > 5f)
            {
                touch_3_timer = 0f;
                CSGUIManager.star_display += 1;
                touch_3_enabled = true;
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_star_recharged);
            }
        }

        if (!touch_4_enabled)
        {
            touch_4_timer += Time.deltaTime;
            if (touch_4_timer > 5f)
            {
                touch_4_timer = 0f;
                CSGUIManager.star_display += 1;
                touch_4_enabled = true;
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_star_recharged);
            }
        }

        if (!touch_5_enabled)
        {
            touch_5_timer += Time.deltaTime;
            if (touch_5_timer > 5f)
            {
                touch_5_timer = 0f;
                CSGUIManager.star_display += 1;
                touch_5_enabled = true;
                sound_manager.PlaySoundEffect((int)SoundEffects.sfx_star_recharged);
            }
        }
    }

}
