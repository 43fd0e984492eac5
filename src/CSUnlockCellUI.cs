/*
 * Drives one cell of a quest grid. On enable it asks CSQuestUI whether it is unlocked and shows
 * either the stamp or progress as current/required, tinted green with a tick once the requirement
 * is met. A click re-reads the count, asks CSQuestUI to unlock the cell, spends the cost for
 * currency and prize types, plays the stamp tween and raises OnItemAwarded. Half a second later
 * CellUnlockAnimFinished checks whether the quest is complete and, if so, raises the static
 * OnQuestUnlock, which every enabled cell handles by playing its scale-down tween.
 */
using UnityEngine;

public class CSUnlockCellUI : MonoBehaviour {

	/// <summary>
	/// Static caches shared by every cell, filled on first need in UpdateCell.
	/// </summary>
	private static CSGameManager gameManager_ref;
	private static CSGUIManager guiManager_ref;

	[HideInInspector]
	public int cellIndex;
	public UILabel countLbl;
	public GameObject icon;
	public GameObject cellBg;
	public GameObject unlockStamp;
	public GameObject tick;
	public CellUnlockType unlockType_;
	public PrizeType prizeType;
	public PrizeColorType color_;
	public UpgradeType upgradeType; 
	public TweenScale scaleDownAnim;
	public int reqCount;
	/// <summary>
	/// Set by GetCurrentCount; CanUnlock reads this stored value, so it must be refreshed first.
	/// </summary>
	int currentCount;
	public bool playAnim;

	public delegate void QuestUnlocked();
	public static event ItemAwarded OnItemAwarded;
	public static event QuestUnlocked OnQuestUnlock;

	void OnEnable()
	{
		// The handler is subscribed only while the cell is enabled, so disabled or destroyed cells
		// are not called.
		OnQuestUnlock += PlayScaleDownAnim;
		UpdateCell(false);
	}

	void OnDisable()
	{
		OnQuestUnlock -= PlayScaleDownAnim;
	}

	void UpdateCell(bool playAnim)
	{
		if(CSQuestUI.Instance.IsCellUnlocked(cellIndex))
		{
			tick.SetActive(false);
			countLbl.text = "Unlocked";
			unlockStamp.SetActive(true);
			// Turning off the collider stops further clicks on an unlocked cell.
			gameObject.GetComponent<Collider>().enabled = false;
			// Gray at 128/255 on each channel.
			UpdateBtnState(new Color(0.5019608f, 0.5019608f, 0.5019608f));

			if(playAnim)
			{
				//play unlock strap anim
				unlockStamp.GetComponent<TweenScale>().enabled = true;
				Invoke( "CellUnlockAnimFinished", 0.5f);
			}
		}else{

			unlockStamp.SetActive(false);
			
			// Only the locked branch needs the managers, so they are found here, before
			// GetCurrentCount reads them.
			if(gameManager_ref == null)
			{
				gameManager_ref = FindObjectOfType< CSGameManager >();
			}

			if(guiManager_ref == null)
			{
				guiManager_ref = FindObjectOfType<CSGUIManager>();
			}

			int val = GetCurrentCount();

			// The display is capped at the requirement; for example, 250 coins dropped against 100
			// required shows "100/100".
			if(val >= reqCount)
			{
				val = reqCount;
			}

			countLbl.text = val+"/"+reqCount;
			DecideButtonState();
			tick.SetActive(CanUnlock());
		}
	}

	void DecideButtonState()
	{
		Color clr = Color.white;
		if(CanUnlock())
		{
			// Light green for a cell that can be unlocked now.
			clr = new Color(151/255f, 255/255f, 122/255f);
		}
		UpdateBtnState(clr);	
	}

	void UpdateBtnState(Color clr)
	{
		UIButton btn = gameObject.GetComponent<UIButton>();
		btn.defaultColor = clr;
		btn.pressed = clr;
		btn.hover = clr;
		btn.disabledColor = clr;
		//also need to change colors of the sprites
		cellBg.GetComponent<UISprite>().color = clr;
	}

	int GetCurrentCount()
	{
		switch(unlockType_)
		{

		case CellUnlockType.Prize:
			int prizesColor = (int)color_;
			// Prize scores come back as an array indexed by the int value of the color enum.
			currentCount =  CSPrizesManager.Instance.GetPrizeScores(prizeType)[prizesColor];
			break;

		case CellUnlockType.CoinsDropped:
			currentCount = gameManager_ref.numCoinsDropped;
			break;

		case CellUnlockType.Bucks:
			currentCount =  guiManager_ref.BucksAvailable;
			break;
			
		case CellUnlockType.RainbowCoins:
			currentCount =  guiManager_ref.RainbowCoinsAvailable;
			break;

		case CellUnlockType.Diamonds:
			currentCount = guiManager_ref.DiamondsAvailable;
			break;

		case CellUnlockType.SpecialsUpgrade:
			currentCount = CSUpgradesManager.Instance.GetUpgradeLevel(upgradeType);
			break;
			// An unhandled type leaves currentCount at its previous value.
			default:
				Debug.LogError("type not handled "+unlockType_);
			break;
		}

		return currentCount;
	}

	/// <summary>
	/// The count is read afresh, since another cell may have spent the same currency.
	/// </summary>
	public void UnlockCellClicked()
	{
		// The return value is dropped; the call is made so that CanUnlock sees a fresh
		// currentCount.
		GetCurrentCount();
		if(CanUnlock())
		{
			if(CSQuestUI.Instance.UnlockCell(cellIndex))
			{
				CheckType checktype = CheckType.Quests;

				// Prize and Bucks unlocks request UpgradesAndQuests checks, and the others request
				// Quests only. CoinsDropped and SpecialsUpgrade spend nothing, because their count
				// is only a threshold.
				if(unlockType_ == CellUnlockType.Prize)
				{
					checktype = CheckType.UpgradesAndQuests;
					CSPrizesManager.Instance.UpdatePrizesScore(prizeType, color_, UpdationType.Subtraction, reqCount);
				}else if(unlockType_ == CellUnlockType.Diamonds)
				{
					guiManager_ref.DiamondsAvailable-= reqCount;
				}else if(unlockType_ == CellUnlockType.Bucks)
				{
					checktype = CheckType.UpgradesAndQuests;
					guiManager_ref.BucksAvailable -= reqCount;
				}else if(unlockType_ == CellUnlockType.RainbowCoins)
				{
					guiManager_ref.RainbowCoinsAvailable -= reqCount;
				}else if(unlockType_ == CellUnlockType.SpecialsUpgrade || unlockType_ == CellUnlockType.CoinsDropped)
				{
				}else
				{
					Debug.LogError("Case not implemented+ "+unlockType_);
				}

				UpdateCell(true);
				//play cell unlock sound
				CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_cell_unlock);

				CheckQuestUpAvailability(checktype);
			}
		}else{
			// When the cell is still locked, a help popup is shown over the panel, passing the
			// names of the CSUnlockUIRefs methods that switch Escape-to-close off and on.
			string titleString = string.Empty;
			string bodyString = GetBodyString(ref titleString);

			//show cell help popups
			CSQuestPopUpUI.Instance.Show(titleString, bodyString, CSQuestUI.Instance.unlockUI, "DisableBackBtn","EnableBackBtn" );
		}
	}

	void CheckQuestUpAvailability(CheckType checkType)
	{
		OnItemAwarded(checkType);
	}

	bool CanUnlock()
	{
		// Compares the stored count, so with reqCount 5, a count of 5 unlocks and 4 does not.
		return currentCount >= reqCount ? true : false;
	}

	string GetBodyString(ref string title)
	{
		string body = string.Empty;
		// Types not listed here leave both title and body empty.
		switch(unlockType_)
		{
		case CellUnlockType.Prize:
			title = "Not Enough Prizes!";
			body = "You do not have required Prizes to unlock this cell.";
			break;
		case CellUnlockType.CoinsDropped:
			title = "Not Enough Coins Dropped!";
			body = "You haven't dropped required Coins on the table to unlock this cell.";
			break;
		case CellUnlockType.Bucks:
			title = "Not Enough Bucks!";
			body = "You do not have required Bucks to unlock this cell.";
			break;
		case CellUnlockType.Diamonds:
			title = "Not Enough Diamonds!";
			body = "You do not have required Diamonds to unlock this cell.";
			break;
		case CellUnlockType.RainbowCoins:
			title = "Not Enough Rainbow Coins";
			body = "You do not have required Rainbow Coins to unlock this cell.";
			break;
		case CellUnlockType.SpecialsUpgrade:
			title = "Not Upgraded";
			body = "Upgrade Special coin to the required level to unlock this cell.";
			break;
		}

		return body;
	}

	void CellUnlockAnimFinished()
	{
		CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_cell_unlock_done);

		// Checked after every cell unlock, so only the unlock that completes the last open cell
		// raises the event.
		if(CSQuestUI.Instance.IsOpenQuestGotDone())
		{
			//play quest unlock animation
			OnQuestUnlock();
		}
	
	}

	public void PlayScaleDownAnim()
	{
		scaleDownAnim.ResetToBeginning();
		scaleDownAnim.duration = 0.6f;
		scaleDownAnim.enabled = true;
	}

	void Update()
	{
		// Setting playAnim raises OnQuestUnlock once on the next frame, and the flag then clears
		// itself.
		if(playAnim)
		{
			playAnim = false;
			OnQuestUnlock();
		}
	}

	public void QuestUnlockAnimFinished()
	{
		CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_quest_unlock_done);

		Destroy(gameObject);

		// Only the cell with index 8, the last of a nine-cell grid, rebuilds the grid, so the
		// refresh runs once rather than once per cell. UpdateQuestCells then finds the quest
		// complete, destroys the grid and shows the unlocked marker. Destroy takes effect at the
		// end of the frame, so this code still runs.
		if(cellIndex == 8)
		{
			CSQuestUI.Instance.UpdateQuestCells();
		}
	}
}
