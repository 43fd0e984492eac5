/*
 * Drives the slot machine's button panel: it cycles the bet multiplier, starts paid or free spins
 * through the slot manager, and hands off to the shared controller for the pay table, the
 * buy-bucks screen and closing. A spin greys out and disables the bet, spin and pay buttons. Spin,
 * pay table and close requests are ignored while the slot manager reports a spin in progress.
 * Escape acts as the close button until this panel opens the pay table or the buy-bucks screen.
 */
using UnityEngine;

public class CSSlotUI : MonoBehaviour {
	
	//references
	public CSSlotManager slotManager;
	public CSShopStats inventoryController;
	
	//variables needed in inspector
	public BetType betSelected;
	public UILabel betAmountLbl;
	public UILabel spinBtnLbl;
	public UISprite bgBgBet;
	public UISprite bgBgSpin;
	public UISprite bgBgPay;
	public UIAnchor crossAnchor;
	
	//internal variables
	public bool backEnabled = true;
	/// <summary>
	/// Static, so a pending free spin is shared by every instance and survives this panel being
	/// destroyed and rebuilt.
	/// </summary>
	public static bool FreeSpinAvailable = false;
	
	// Use this for initialization
	void OnEnable () {
		crossAnchor.uiCamera = CSSlotUIController.Instance.uiCamera_;
		
		betSelected = BetType.Normal;
		UpdateBetLabel();
		
		backEnabled = true;
		
		UpdateBtnBgs(true);
		UpdateSpinBtnLbl();
	}
	
	public void UpdateSpinBtnLbl() {
		if(FreeSpinAvailable) {
			spinBtnLbl.text = "Free\nSpin";
			spinBtnLbl.fontSize = 20;
		}
		else {
			spinBtnLbl.text = "Spin";
			spinBtnLbl.fontSize = 26;
		}
	}
	
	public void BetClicked() {
		// Cycles Normal, High, Highest and back to Normal.
		if(betSelected == BetType.Normal)
			betSelected = BetType.High;
		else if(betSelected == BetType.High) 
			betSelected = BetType.Highest;
		else if(betSelected == BetType.Highest)
			betSelected = BetType.Normal;
			
		UpdateBetLabel();
	}
	
	public void UpdateBtnBgs(bool isEnabled) {
		string bgToSet = isEnabled?"GlassyButton":"GlassyButtonD";
		bgBgBet.spriteName = bgToSet;
		bgBgBet.gameObject.GetComponent<Collider>().enabled = isEnabled;
		
		bgBgSpin.spriteName = bgToSet;
		bgBgSpin.gameObject.GetComponent<Collider>().enabled = isEnabled;
		
		bgBgPay.spriteName = bgToSet;
		bgBgPay.gameObject.GetComponent<Collider>().enabled = isEnabled;
	}
	
	public void SpinClicked() {
		if(slotManager.IsSpinning())
			return;
		
		int amount = GetAmountForBet();
		// A free spin takes priority over the cost check and resets the bet to Normal, so the
		// label shows x1. The flag is consumed before the spin starts.
		if(FreeSpinAvailable){
			betSelected = BetType.Normal;
			UpdateBetLabel();
			
			FreeSpinAvailable = false;
			slotManager.PlayFreeSpin();
			UpdateBtnBgs(false);
			UpdateSpinBtnLbl();
		}
		else if(amount <= CSGUIManager.Instance.BucksAvailable) {
			slotManager.PlaySpin();
			// Charged only after the spin starts, and only when the balance covers it; a Highest
			// bet, for example, needs at least 4 bucks.
			CSGUIManager.Instance.BucksAvailable-=amount;
			
			inventoryController.UpdateLabels(false, false, true, false);
			UpdateBtnBgs(false);	

		}
		else {
			CSSlotUIController.Instance.ShowBuyBucks();
			// Escape is turned off while the buy-bucks screen is up, so Update no longer routes it
			// to closing the machine underneath.
			backEnabled = false;
		}
	}
	
	public void PayTableClicked() {
		if(slotManager.IsSpinning())
			return;
		
		backEnabled = false;
		CSSlotUIController.Instance.ShowPayTable();
	}
	
	private void UpdateBetLabel() {
		betAmountLbl.text = "x" + GetAmountForBet();
	}
	
	/// <summary>
	/// Maps the bet to its multiplier: Normal 1, High 2, Highest 4.
	/// </summary>
	private int GetAmountForBet() {
		int amount = 1;
		if(betSelected == BetType.High)
			amount = 2;
		else if(betSelected == BetType.Highest)
			amount = 4;
		
		return amount;
	}
	
	void Update () {
		if(backEnabled == true &&  Input.GetKeyDown("escape") ) {
			CrossClicked();
		}
	}
	
	public void CrossClicked() {
		if(slotManager.IsSpinning())
			return;
		
		CSSlotUIController.Instance.CloseSlotMachine(true);
	}

}
