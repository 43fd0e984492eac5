/*
 * Keeps one progress array per castle quest in PlayerPrefs, one int per cell, with 1 marking an
 * unlocked cell. LoadQuestCells fills the three arrays, or nine zeros when nothing is saved. It
 * must run before the queries, which otherwise see null arrays and report the quest as locked.
 * UnlockQuestCell changes the array in place and writes it back at once.
 */
using UnityEngine;

public class CSQuestsManager : MonoBehaviour {

	public static CSQuestsManager Instance;
	/// <summary>
	/// The cell count used when no saved array exists for a key.
	/// </summary>
	private int defaultSize = 9;
	/// <summary>
	/// Never assigned, so it is 0, which the queries read as a locked cell.
	/// </summary>
	private int defaultValue;
	public bool enable;
	//Quest cells arrays
	//castle abbott
	public int[] quest_calls_castleAbbott;
	public int[] quest_calls_castleBala;
	public int[] quest_calls_castleHissar;
	
	void Awake()
	{
		Instance = this;
	}

	public void LoadQuestCells()
	{
		quest_calls_castleAbbott = CSPlayerPrefsX.GetIntArray(PContants.KEY_QUEST_CELLS_ABBOTT, defaultValue, defaultSize);
		quest_calls_castleBala   = CSPlayerPrefsX.GetIntArray(PContants.KEY_QUEST_CELLS_BALA, defaultValue, defaultSize);
		quest_calls_castleHissar = CSPlayerPrefsX.GetIntArray(PContants.KEY_QUEST_CELLS_HISSAR, defaultValue, defaultSize);
	}

	public int[] GetQuestCells(QuestType questType_)
	{
		switch(questType_)
		{
		case QuestType.CastleAbbott:
			return quest_calls_castleAbbott;
		case QuestType.CastleBala:
			return quest_calls_castleBala;
		case QuestType.CastleHissar:
			return quest_calls_castleHissar;
		default:
			Debug.LogError("Error! invlaid quest type: "+questType_);
			return null;
		}
	}

	public bool IsQuestUnlocked(QuestType questType_)
	{
		int[] cellsArray = GetQuestCells(questType_);
		// A missing or empty array reports not unlocked, so a quest with no cells never counts as
		// complete.
		if(cellsArray == null || cellsArray.Length <= 0)
		{
			return false;
		}

		for(int cell = 0; cell < cellsArray.Length; cell++)
		{
			// A single 0 keeps the quest locked; any nonzero value counts as done here.
			if(cellsArray[cell] == 0)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsQuestLocked(QuestType questType_)
	{
		return !IsQuestUnlocked(questType_);
	}

	//cellIndex is 0 based counting from 0,1,...8
	public bool IsQuestCellUnlocked(QuestType questType_, int cellIndex)
	{
		int[] cellsArray = GetQuestCells(questType_);
		// An out-of-range index or a missing array reads as locked instead of throwing.
		if(cellsArray != null && cellIndex >= 0 && cellIndex < cellsArray.Length) 
		{
			return cellsArray[cellIndex] == 1 ? true : false;
		}
		return false;
	}

	public bool IsQuestCellLocked(QuestType questType_, int cellIndex)
	{
		return !IsQuestCellUnlocked(questType_, cellIndex);
	}

	public void UnlockQuestCell(QuestType questType_, int cellIndex)
	{
		int[] cellsArray = GetQuestCells(questType_);
		// There is no bounds check here; CSQuestUI.UnlockCell validates the index before calling.
		cellsArray[cellIndex] = 1;

		SaveQuestCells(questType_);
		// Flushes to disk at once so that an unlock is kept even if the app stops right after.
		PlayerPrefs.Save();
	}

	void SaveQuestCells(QuestType questType_)
	{
		switch(questType_)
		{
		case QuestType.CastleAbbott:
			CSPlayerPrefsX.SetIntArray(PContants.KEY_QUEST_CELLS_ABBOTT, quest_calls_castleAbbott);
			break;
		case QuestType.CastleBala:
			CSPlayerPrefsX.SetIntArray(PContants.KEY_QUEST_CELLS_BALA, quest_calls_castleBala);
			break;

		case QuestType.CastleHissar:
			CSPlayerPrefsX.SetIntArray(PContants.KEY_QUEST_CELLS_HISSAR, quest_calls_castleHissar);
			break;
		default:
			Debug.LogError("Error! save quest not implemented yet.");
			break;
		}
	}
}
