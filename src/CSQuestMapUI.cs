/*
 * The castle quest map screen: it shows lock icons and the next-castle arrow, opens a castle's
 * quest through CSQuestUI, and closes itself on the cross button or escape. Bala and Hissar open
 * only once the castle before them is unlocked; otherwise a popup explains why.
 */
using UnityEngine;

public class CSQuestMapUI : MonoBehaviour {
    public static CSQuestMapUI Instance;
    CSGameManager game_manager_ref;
    public GameObject BalaLock, HissarLock;
    public CSCurQuestArrow arrowController;
    /// <summary>
    /// Escape closes the map only while this is true. AbbottClicked and the lock popups clear it
    /// through DisableBackBtn, and EnableBackBtn restores it.
    /// </summary>
    bool backEnabled = true;
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        backEnabled = true;
        CSHudUI.TableCamera.enabled = false;
        UpdateLocks();
    }

    public void UpdateLocks()
    {
        // Each lock stays visible while the castle before it is still locked.
        BalaLock.SetActive(CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleAbbott));
        HissarLock.SetActive(CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleBala));
        arrowController.UpdateCurArrow();
    }

    public void CrossClicked()
    {
        // The game manager is found on the first close and then cached.
        if(!game_manager_ref)
        {
            game_manager_ref = (CSGameManager) GameObject.FindObjectOfType(typeof(CSGameManager));
        }
        // Control goes back to the game table first: taps, the camera and music return before the
        // map leaves the navigation stack and is destroyed.
        game_manager_ref.EnableDelayedTap();
        CSHudUI.TableCamera.enabled = true;
        CSSoundManager.Instance.UpdateMusic(MusicType.BG_MUSIC_GAME);
        CSNavigation.Instance.Pop(gameObject);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void AbbottClicked()
    {
		DisableBackBtn();
		CSQuestUI.Instance.ShowQuest(QuestType.CastleAbbott, this);
    }

    public void BalaClicked()
    {
        if (CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleAbbott))
        {
            CSQuestUI.Instance.ShowQuest(QuestType.CastleBala, this);
        }
        else
        {
            string msg = "Complete previous castle to unlock.";
            CSQuestPopUpUI.Instance.Show("Castle Locked!", msg, gameObject, "DisableBackBtn", "EnableBackBtn");
        }
    }

    public void HissarClicked()
    {
        if (CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleBala))
        {
            CSQuestUI.Instance.ShowQuest(QuestType.CastleHissar, this);
        }
        else
        {
            string msg = "Complete previous castle to unlock.";
            CSQuestPopUpUI.Instance.Show("Castle Locked!", msg, gameObject, "DisableBackBtn", "EnableBackBtn");
        }
    }

    void Update()
    {
        if (backEnabled&&Input.GetKeyDown("escape"))
        {
            CrossClicked();
        }
    }
    public void EnableBackBtn()
    {
        backEnabled = true;
    }

    public void DisableBackBtn()
    {
        backEnabled = false;
    }
}
