/*
 * Shows one upgrade in the upgrades screen and performs it, either by spending prize counts or by
 * paying bucks. UpdateCell reads the current level from the upgrades manager and refreshes the
 * required counts, labels, ticks, price, button tints and stars. A maxed upgrade instead clears
 * the counts and shows the maxed-out marker. After a successful upgrade, the cell refreshes
 * itself, asks the parent upgrades UI to refresh all cells and raises OnItemAwarded so listeners
 * can recheck quests. The GUI manager, HUD and sound references are static and found lazily, so
 * all cells share them.
 */
using UnityEngine;

public class CSUpgradeCell : MonoBehaviour {
	public static event ItemAwarded OnItemAwarded;
	
	public static CSGUIManager GUI_Manager_ref;
	public static CSHudUI hud_ref;
	public static CSSoundManager soundManager_ref;
	
	public GameObject upgradesUI;

	//variables needed in inspector
	public UpgradeType myUpgradeType_;
	public GameObject[] stars;
	
	public UILabel amountLbl;
	
	public Animation upgradeAnimation;
	
	//internal variables
	private int reqCount;
	private int buyPrice;
	
	public GameObject upgradeBtn;
	public UISprite upgradeBtnBg;
	public GameObject buyBtn;
	public GameObject maxedOut;
	public GameObject upgradingWidgets;
	
	public PrizeType prizeType1;
	public PrizeColorType prizeColor1;
	public UILabel countLbl1;
	
	public PrizeType prizeType2;
	public PrizeColorType prizeColor2;
	public UILabel countLbl2;
	
	public PrizeType prizeType3;
	public PrizeColorType prizeColor3;
	public UILabel countLbl3;
	
	public GameObject tick1;
	public GameObject tick2;
	public GameObject tick3;
	
	private int level;
	private int curCount1;
	private int curCount2;
	private int curCount3;
	
	void OnEnable() {
		UpdateCell();
	}
	
	public void UpdateCell() {
		level = CSUpgradesManager.Instance.GetUpgradeLevel(myUpgradeType_);
		// Order matters here. The required count must be set before the labels, which also store
		// the current counts that CanUpgrade reads. The price must be set before
		// UpdateButtonAnims, whose CanBuy uses buyPrice.
		if(level < (int)UpgradeLevel.Maxed) {
			UpdateRequiredCount();
			UpdateReqCountLblsAndTicks();
			UpdateUpgradeBtn();
			UpdatePrice();
			UpdateButtonAnims();
		}
		else {
			countLbl1.text = string.Empty;
			countLbl2.text = string.Empty;
			countLbl3.text = string.Empty;
			maxedOut.SetActive(true);
			
			// On later calls the destroy is skipped, since a destroyed Unity object compares as
			// false.
			if(upgradingWidgets) {
				Destroy(upgradingWidgets);
				Resources.UnloadUnusedAssets();
			}
		}	
		
		// Only turns stars on, one per level; level 3 enables stars 0 to 2.
		UpdateStars();
	}
	
	private void UpdateRequiredCount(){
		reqCount = CalculateRequiredCount(level);
	}
	
	public int CalculateRequiredCount(int forLvl){
		// Level 4 is a special case requiring 10. Otherwise the count is 1 + 2 × (level - 1), so
		// levels 1, 2 and 3 need 1, 3 and 5 of each prize.
		return (forLvl == 4 ? 10 : (1+(forLvl-1)*2));
	}
	
	private void UpdatePrice() {
		buyPrice = CalculateBuyPrice(reqCount, level);
		// Shows balance over price, for example "7/12" with 7 bucks at level 2.
		amountLbl.text = GetGuiManager().BucksAvailable + "/"+CalculateBuyPrice(reqCount, level);
	}
	
	public int CalculateBuyPrice(int prizeReq, int forLvl) {
		// Three bucks per required prize plus level + 1. Level 1 gives 3 + 2 = 5, level 2 gives 9
		// + 3 = 12, level 3 gives 15 + 4 = 19, which is bumped to 20, and level 4 gives 30 + 5 =
		// 35.
		int price = prizeReq*3;
		price += forLvl+1;
		if(price == 19)
			price = 20;
		return price;
	}
	
	private void UpdateUpgradeBtn(){
		Color tint;
		
		if(CanUpgrade()) {
			tint =  new Color(1f, 1f, 1f);
		}
		else {
			tint = new Color(180f/256f,180f/256f,180f/256f);
		}
		
		// Tints the sprite under the upgrade button when one exists, otherwise the separate
		// background sprite.
		UISprite goBtnSprite = upgradeBtn.GetComponentInChildren<UISprite>();
		if(goBtnSprite)
		{
			goBtnSprite.color = tint;
		}
		else
		{
			upgradeBtnBg.color = tint;
		}
	}
	
	private void UpdateReqCountLblsAndTicks() {
		// Each requirement reads one colour's score from the prize type's score array, indexed by
		// the colour enum.
		curCount1 = CSPrizesManager.Instance.GetPrizeScores(prizeType1)[(int)prizeColor1];
		countLbl1.text = ""+curCount1 +"/"+reqCount;
		tick1.SetActive(curCount1 >= reqCount);
		
		curCount2 = CSPrizesManager.Instance.GetPrizeScores(prizeType2)[(int)prizeColor2];
		countLbl2.text = ""+curCount2 +"/"+reqCount;
		tick2.SetActive(curCount2 >= reqCount);
		
		curCount3 = CSPrizesManager.Instance.GetPrizeScores(prizeType3)[(int)prizeColor3];
		countLbl3.text = ""+curCount3 +"/"+reqCount;
		tick3.SetActive(curCount3 >= reqCount);
	}
	
	private void UpdateStars() {
		for(int i = 0; i < level; i++) {
			stars[i].SetActive(true);
		}
	}
	
	public bool CanUpgrade() {
		// All three prize counts must reach the same required count; being short on any one keeps
		// the upgrade locked.
		return (curCount1 >= reqCount && curCount2 >= reqCount && curCount3 >= reqCount);
	}
	
	private bool CanBuy(){
		return (buyPrice <= GetGuiManager().BucksAvailable);
	}
	
	public void UpgradeClicked() {
		if(CanUpgrade()) {
			PeformUpgrade();
			// Each of the three prizes is charged reqCount, which is still the count for the level
			// before the upgrade, because reqCount is only refreshed by the UpdateCell call that
			// follows.
			CSPrizesManager.Instance.UpdatePrizesScore(prizeType1, prizeColor1, UpdationType.Subtraction, reqCount);
			CSPrizesManager.Instance.UpdatePrizesScore(prizeType2, prizeColor2, UpdationType.Subtraction, reqCount);
			CSPrizesManager.Instance.UpdatePrizesScore(prizeType3, prizeColor3, UpdationType.Subtraction, reqCount);
			UpdateCell();
			// Every cell is refreshed because spending prizes or bucks can change whether other
			// cells can upgrade or buy.
			upgradesUI.GetComponent<CSUpgradesUI>().UpdateAllCells();
			CheckQuestAvailability();
		}
		else {
			GetSoundManager().PlaySoundEffect((int)CSSoundManager.FX_Sounds.CANT_BUY_SFX);
		}
	}

	
	private void UpdateButtonAnims(){
		bool upgradable = CanUpgrade();
		TweenPosition uBtnAnim = upgradeBtn.GetComponentInChildren<TweenPosition>();
		// The position tween runs only when the upgrade is affordable in prizes. When it is
		// stopped, the button is snapped back to unit scale and its resting position.
		uBtnAnim.enabled =  upgradable;
		if(!upgradable) {
			upgradeBtn.transform.localScale = new Vector3(1f,1f,1f);
			Vector3 pos = new Vector3(43.3f, -1f, 0f);
			uBtnAnim.gameObject.transform.localPosition = pos;
		}
		
		Color tint;
		if(upgradable) {
			tint = Color.yellow;
		}
		else {
			float grey = 170f/255f;
			tint = new Color(grey,grey,grey);
		}
		uBtnAnim.gameObject.GetComponent<UISprite>().color = tint;
			
		
		bool buyable = CanBuy();
		if(buyable) {
			tint = new Color(1f, 1f, 1f);
		}
		else {
			tint = new Color(180f/256f,180f/256f,180f/256f);
		}
		buyBtn.GetComponentInChildren<UISprite>().color = tint;
	}
	
	public void BuyClicked() {
		if(!hud_ref)
		{
			hud_ref = GameObject.FindObjectOfType<CSHudUI>();
		}
		
		if(buyPrice <= GetGuiManager().BucksAvailable) {
			PeformUpgrade();
			// Uses GUI_Manager_ref directly, relying on the GetGuiManager call in the condition
			// above to have set it.
			GUI_Manager_ref.BucksAvailable-=buyPrice;
			UpdateCell();
			upgradesUI.GetComponent<CSUpgradesUI>().UpdateAllCells();
			CheckQuestAvailability();
		}
		else {
			// Without enough bucks, the upgrades screen is hidden and popped from navigation, and
			// the shop is opened with that screen passed in.
			upgradesUI.SetActive(false);
			CSNavigation.Instance.Pop(upgradesUI);
			hud_ref.OpenShop(upgradesUI);
			Resources.UnloadUnusedAssets();
			GetSoundManager().PlaySoundEffect((int)CSSoundManager.FX_Sounds.CANT_BUY_SFX);
		}
	}
	
	private void CheckQuestAvailability() {
		OnItemAwarded(CheckType.UpgradesAndQuests);
	}
	
	private void PeformUpgrade() {
		CSUpgradesManager.Instance.PerformUpgrade(myUpgradeType_);
		GetSoundManager().PlaySoundEffect((int)CSSoundManager.FX_Sounds.BUY_SFX);
		upgradeAnimation.Play();
	}

	
	private CSGUIManager GetGuiManager() {
		if(!GUI_Manager_ref)
		{
			GUI_Manager_ref = GameObject.FindObjectOfType<CSGUIManager>();
		}
		return GUI_Manager_ref;
	}
	
	private CSSoundManager GetSoundManager() {
		if(!soundManager_ref)
		{
			soundManager_ref = GameObject.FindObjectOfType<CSSoundManager>();
		}
		return soundManager_ref;
	}
	
	
	
	/// <summary>
	/// Returns the info text for the current level and sets strTitle through the ref. A type with
	/// no case returns an empty description and leaves strTitle as passed in.
	/// </summary>
	private string GetDescription(ref string strTitle) {
		
		string description = string.Empty;
		
		switch(myUpgradeType_) {
		case UpgradeType.BonusCoin:
			strTitle = "Bonus Coin";
			description = "When collected awards you: \n" + (level * 2) + 
				" Coins," + (level * 2) + " XP.";
				break;
		case UpgradeType.XPCoin:
			strTitle = "XP Coin";
			description = "When collected awards you: \n" + (5 + (level * 5)) + " XP.";
				break;
		case UpgradeType.GiftCoin:
			strTitle = "Gift Coin";
			description = "When collected awards you: \n";
			
			if(level == 1) {
				description += "One Gift On the table.";
			}
			else if(level == 2) {
				description += "One Gift On the table";
				description += "\n and One Special Coin.";
			}
			else if(level == 3) {
				description += "Two Gifts On the table.";
			}
			else if(level == 4) {
				description += "Two Gifts On the table";
				description += "\n and One Special Coin.";
			}
			else if(level == 5) {
				description += "Three Gifts On the table.";
			}
				break;
		case UpgradeType.ShowerCoin:
			strTitle = "Shower Coin";
			description = "When collected awards you: \n";
			
			// For example, level 2 gives 4 + 4 = 8 coins.
			int showerAmount = 4 + (level*2);
			description += "Shower of "+showerAmount+" Coins.";
				break;
		case UpgradeType.GiantCoin:
			strTitle = "Giant Coin";
			description="When collected awards you: \n";
			description += level + " mutated giant golden Coin"+ (level == 1 ? "." :"s.");
				break;
		case UpgradeType.RegenCoin:
			strTitle = "Regen Coin";
			description = "When awarded: \n";
			description += "increases Coin regen limit\n";
			description += "by value of " + level + ".";
				break;
		case UpgradeType.BucksCoin:
			strTitle = "Bucks Coin";
			description = "When collected awards you:\n";
			description += level + " Buck"+ (level == 1 ? "." :"s.");
				break;
		case UpgradeType.DiamondCoin:
			strTitle = "Diamond Coin";
			description = "When collected awards you:\n";
			description += level + " Diamond"+ (level == 1 ? "." :"s.");
			if(level < (int)UpgradeLevel.Maxed)
				description += " Upgrade to increase reward to " + (level+1) + " Diamonds.";
				break;
		case UpgradeType.SpecialChip:
			strTitle = "Special Coins Regen";
			description = "Special Coins Regen rate is ";
			// The rate is level squared: 9% at level 3, and 16% after upgrading.
			description += level*level + "%.\n";
			if(level < (int)UpgradeLevel.Maxed)
				description += "Upgrade to make it " + (level+1)*(level+1) + "%.";
				break;
		case UpgradeType.GiftRegen:
			strTitle = "Gift Regen";
			description = "Gifts Regen rate is ";
			description += level + "%.\n";
			if(level < (int)UpgradeLevel.Maxed)
				description += "Upgrade to make it " + (level+1) + "%.";
				break;
		case UpgradeType.OnlineRegenTimer:
			strTitle = "Online Coin Regen Timer";
			description = "Time to regenerate Coin while playing is ";
			description += CSUpgradesManager.Instance.GetOnlineTimerDuration() + " Sec.";
			if(level < (int)UpgradeLevel.Maxed)
				description += " Upgrade to make it " + CSUpgradesManager.Instance.GetOnlineTimerDuration(level+1) + " Sec.";
				break;
		case UpgradeType.OfflineRegenTimer:
			strTitle = "Offline Coin Regen Timer";
			description = "Time to regenerate a Coin while offline is ";
			// Minutes fall by one per level: 7 at level 3, and 6 after upgrading.
			description += (10-level) + " Min.";
			if(level < (int)UpgradeLevel.Maxed)
				description += " Upgrade to make it " + (10-(level+1)) + " Min.";
				break;
		default:
				break;
		}
		return description;
	}
	
	public void InfoClicked() {
		string title = string.Empty;
		string description = GetDescription(ref title);
		
		CSPopUpUI.Instance.Show(title, description, false, upgradesUI, null, null);
	}
	
}
