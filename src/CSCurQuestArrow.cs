/*
 * Points the quest map at the next castle: on each enable it shows the arrow for the first castle
 * still locked, checked in the order Abbott, Bala, Hissar.
 */
using UnityEngine;

public class CSCurQuestArrow : MonoBehaviour {
    public GameObject abbotArrow;
    public GameObject balaArrow;
    public GameObject hissarArrow;

    void OnEnable()
    {
        UpdateCurArrow();
    }

    public void UpdateCurArrow()
    {
        // All three arrows are hidden first, so at most one shows, and none shows once every
        // castle is unlocked.
        abbotArrow.SetActive(false);
        balaArrow.SetActive(false);
        hissarArrow.SetActive(false);

        if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleAbbott))
        {
            abbotArrow.SetActive(true);
        }
        else if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleBala))
        {
            balaArrow.SetActive(true);
        }else
        if (CSQuestsManager.Instance.IsQuestLocked(QuestType.CastleHissar))
        {
            hissarArrow.SetActive(true);
        }
    }
}
