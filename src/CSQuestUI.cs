/*
 * Opens the panel for one castle quest. ShowQuest instantiates the unlock panel prefab under this
 * object and picks the cell grid prefab, name, description and castle icon for the quest type.
 * UpdateQuestCells then shows either the completed marker or a fresh copy of that grid. The cell
 * state array comes from CSQuestsManager, and UnlockQuestCell changes that same array in place, so
 * IsCellUnlocked sees new unlocks without fetching it again. Cells reach this component through
 * the static Instance set in Awake, and ShowQuest must run before the cell methods because refs,
 * cellStates and mapController start unset.
 */
using UnityEngine;

public class CSQuestUI : MonoBehaviour {

	public static CSQuestUI Instance;
	public GameObject unlockUIPrefab;
	public GameObject unlockUI;
	private CSUnlockUIRefs refs;
	private int[] cellStates;
	public  QuestType myQuestType_;
	public GameObject abbottCells;
	public GameObject balaCells;
	public GameObject hissarCells;
	private CSQuestMapUI mapController;
	GameObject questCells;
	GameObject cellsPrefabObj;
	private bool toggle = true;

	void Awake()
	{
		Instance = this;
	}

	public void ShowQuest(QuestType qType_, CSQuestMapUI mapUI)
	{
		unlockUI = Instantiate(unlockUIPrefab);
		unlockUI.transform.parent = gameObject.transform;
		unlockUI.transform.localPosition = new Vector3(0, 0, 0);
		unlockUI.transform.localScale = new Vector3(1, 1, 1);
		refs = unlockUI.GetComponent<CSUnlockUIRefs>();

		mapController = mapUI;
		myQuestType_ = qType_;
		string questname = string.Empty;
		string questdesc = string.Empty;
		GameObject castleIcon = null;

		// Besides filling the three locals, this sets cellsPrefabObj, which UpdateQuestCells below
		// instantiates.
		RefreshQuestCellsPrefabAndNameDesc(ref questname, ref questdesc, ref castleIcon);
		refs.questNameLbl.text = questname;
		refs.questDescLbl.text = questdesc;
		// All three castle icons are hidden first so that only the one chosen for this quest ends
		// up visible.
		refs.castleAbbott.SetActive(false);
		refs.castleBala.SetActive(false);
		refs.castleHissar.SetActive(false);
		castleIcon.SetActive(true);
		UpdateQuestCells();
	}

	public bool IsOpenQuestGotDone()
	{
		return CSQuestsManager.Instance.IsQuestUnlocked(myQuestType_);
	}

	public void UpdateQuestCells()
	{
		// The previous grid copy is destroyed so repeated calls do not stack grids; when the quest
		// is complete, no new copy is made.
		if(questCells)
		{
			Destroy(questCells);
		}

		if(CSQuestsManager.Instance.IsQuestUnlocked(myQuestType_))
		{
			//quest unlock stuffs
			refs.questUnlockedObj.SetActive(true);
			Debug.Log("Yeah! Quest is Unlocked!");
		}else
		{
			refs.questUnlockedObj.SetActive(false);
			//activate quest cells stuffs
			cellStates = CSQuestsManager.Instance.GetQuestCells(myQuestType_);
			// Each call makes a new copy of the prefab, and its cell components read their state
			// in OnEnable as the copy appears.
			questCells = Instantiate(cellsPrefabObj);
			questCells.transform.parent = unlockUI.transform;
			questCells.transform.localPosition = new Vector3(-1, 16, 0);
			questCells.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	void RefreshQuestCellsPrefabAndNameDesc(ref string strName, ref string desc, ref GameObject castleIcon )
	{
		switch(myQuestType_)
		{

		case QuestType.CastleAbbott:
			cellsPrefabObj = abbottCells;
			castleIcon = refs.castleAbbott;
			strName = "Castle Abbott";
			desc = "When complete, coin walls stay longer to guard your coins and gifts from falling off.";
			break;
		case QuestType.CastleBala:
			cellsPrefabObj = balaCells;
			castleIcon = refs.castleBala;
			strName = "Castle Bala";
			desc = "When complete, boosts dozer's reach when dozer power is activated.";
			break;

		case QuestType.CastleHissar:
			cellsPrefabObj = hissarCells;
			castleIcon = refs.castleHissar;
			strName = "Castle Hissar";
			desc = "When complete, boosts Thunder power to Super Thunder.";
			break;
		default:
			Debug.LogError("quest no implement yet");
			break;
		}
	}

	public bool IsCellUnlocked(int index)
	{
		if(IsValidIndex(index))
		{
			// Only 1 reads as unlocked; 0, the saved default, and any other value read as locked.
			return cellStates[index] == 1 ? true : false;
		}else{
			Debug.LogError("Invalid cell index! "+index+ " cellsStates: "+ cellStates.Length);
		}

		return false;
	}

	public bool UnlockCell(int index)
	{
		if(IsValidIndex(index))
		{
			// The manager writes and saves the change, then the map is told to refresh its lock
			// display.
			CSQuestsManager.Instance.UnlockQuestCell(myQuestType_, index);
			mapController.UpdateLocks();
			return true;
		}else
		{
			Debug.LogError("Invalid cell index!");
		}
		return false;
	}

	bool IsValidIndex(int index)
	{
		// The valid range is 0 to cellStates.Length - 1, which is 0..8 with the nine-cell default.
		return index > - 1 && index < cellStates.Length? true : false;
	}

	public QuestType GetQuestType()
	{
		return myQuestType_;
	}

	public void CrossClicked()
	{
		if(unlockUI)
		{
			Destroy(unlockUI);
		}

		CSQuestMapUI.Instance.EnableBackBtn();
		// Lets Unity release assets that nothing references once the panel is destroyed.
		Resources.UnloadUnusedAssets();
	}

	public CSUnlockCellUI GetCellModel(QuestType questType, int index)
	{
		// Returns the first cell whose cellIndex matches, or null when none does.
		foreach(CSUnlockCellUI model in GetAllCellModels(questType))
		{
			if(index == model.cellIndex)
			{
				return model;
			}
		}
		return null;
	}

	public CSUnlockCellUI[] GetAllCellModels(QuestType questType)
	{
		// This local hides the field of the same name, so looking up any quest's models leaves the
		// open quest's prefab choice untouched. Components are read from the prefab itself,
		// inactive children included, not from the instantiated copy.
		GameObject cellsPrefabObj= null;
		switch(questType)
		{
		case QuestType.CastleAbbott:
			cellsPrefabObj = abbottCells;
			break;
		case QuestType.CastleBala:
			cellsPrefabObj = balaCells;
			break;
		case QuestType.CastleHissar:
			cellsPrefabObj = hissarCells;
			break;
		}
		return cellsPrefabObj.GetComponentsInChildren<CSUnlockCellUI>(true);
	}
}
