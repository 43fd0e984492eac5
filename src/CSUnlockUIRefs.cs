/*
 * Holds the quest panel's widget references and closes the panel when Escape is pressed or
 * CrossClick is called. Escape handling can be switched off and on with DisableBackBtn and
 * EnableBackBtn, and it turns back on each time the panel is enabled.
 */
using UnityEngine;

public class CSUnlockUIRefs : MonoBehaviour {

	public GameObject castleAbbott;
	public GameObject castleBala;
	public GameObject castleHissar;

	public UILabel questNameLbl;
	public UILabel questDescLbl;
	public GameObject questUnlockedObj;
	
	private bool backEnabled = true;

	void OnEnable()
	{
		backEnabled = true;
	}

	void DisableBackBtn()
	{
		backEnabled = false;
	}

	void EnableBackBtn()
	{
		backEnabled = true;
	}

	void Update()
	{
		if(backEnabled && Input.GetKeyDown("escape"))
		{
			CrossClick();
		}
	}

	public void CrossClick()
	{
		// Relies on the panel being a direct child of CSQuestUI, as ShowQuest sets it.
		transform.parent.GetComponent<CSQuestUI>().CrossClicked();
	}
}
