/*
 * Main HUD controller. Other managers refresh its labels, bars and stars through its Update
 * methods, and its buttons open the menu, shop, special coins, puzzles and out-of-coins dialogs.
 * Every dialog opener tucks the karma buttons in, turns off table taps and pushes the dialog onto
 * the navigation stack. UpdateRegenTimer's reset path is the one place here that pops the
 * out-of-coins dialog and restores taps. Short effects such as the menu particles, level-up banner
 * and mana effect are hidden again by Invoke timers.
 */
using UnityEngine;
	
public class CSHudUI : MonoBehaviour
{

	
	public GameObject menuUI;
	public GameObject specialCoinsUI;
	public GameObject shopUI;
	public GameObject outOfCoinsUI;
	public CSOutOfCoinsUI outOfCoinsUIController;
	
	public CSGameManager game_manager_ref;
	public CSGUIManager gui_manager_ref;
	public CSCoin_Donater coinDen_manager_ref;
	public CSDozerController dozer_manager_ref;
	public CSKarmaParticlesManager particlesManager;

	public GameObject wellcomeBackUI;

	public UILabel availableCoinsLbl;
	public GameObject[] filledStars;
	public UILabel levelLbl;
	public UILabel levelPregress;
	public UILabel coinsDropped;
	public UISlider levelProgressBar;
	public UILabel regenTimerLbl;

	public CSPowerGroup powerCtrl;
	public GameObject puzzlesUIPrefab;

	public UILabel manaCountLabel;
	public GameObject manaEffect;
	public UISprite levelPrize;

	public GameObject levelUpUI;
	public GameObject emptyStar;
	public GameObject menuParticles;

	/// <summary>
	/// Cached lazily; Unity's null check makes it look up the MainCamera-tagged camera again if the
	/// cached one was destroyed.
	/// </summary>
	static Camera tableCamera_;
	public static Camera TableCamera
	{
		get
		{
			if (!tableCamera_)
				tableCamera_ = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			return tableCamera_;
		}
	}

	public static CSHudUI Instance;

	void Awake()
	{
		Instance = this;	
	}

	void Start()
	{
		shopUI.GetComponent<CSShopUI>().Initialize();
	}

	public void ShowMenuParticles()
	{
		menuParticles.SetActive(true);
		Invoke("HideMenuParticles", 2);
	}

	public void HideMenuParticles()
	{
		menuParticles.SetActive(false);
	}

	public void ShowWellComeBack()
	{
		wellcomeBackUI.GetComponent<CSWellComeBackUI>().ShowWellcomebackUI();
		Debug.Log("showing welcomBack screen.");
		
		CSNavigation.Instance.Push(wellcomeBackUI);
	}

	public void ShowLevelUp()
	{
		powerCtrl.MoveKarmaBtnsInIfOut();

		levelUpUI.SetActive(true);
		// Hides after 2.15 s. A second ShowLevelUp within that time schedules another hide and
		// doesn't push back the first.
		Invoke("HideLevelUp", 2.15f);
	}

	void HideLevelUp()
	{
		levelUpUI.SetActive(false);
	}

	public void ShowOutOfCoins()
	{
		powerCtrl.MoveKarmaBtnsInIfOut();
	
		outOfCoinsUI.SetActive(true);
		CSNavigation.Instance.Push(outOfCoinsUI);
		
		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
	}

	public void PuzzlesBtnClicked()
	{
		powerCtrl.MoveKarmaBtnsInIfOut();

		GameObject dlg = Instantiate(puzzlesUIPrefab);
		dlg.transform.parent = gameObject.transform.parent;
		dlg.transform.localPosition = new Vector3(0, 0, 0);
		dlg.transform.localScale = new Vector3(1, 1, 1);

		CSNavigation.Instance.Push(dlg);

		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
		CSSoundManager.Instance.UpdateMusic(MusicType.BG_MUSIC_QUEST);
	}

	/// <summary>
	/// With animate set, the label's scale pop restarts from the beginning, so rapid updates
	/// restart it rather than stacking.
	/// </summary>
	public void UpdateHudCoins(int coins, bool animate = false)
	{
		availableCoinsLbl.text = coins.ToString();
		if(animate)
		{
			TweenScale tween = availableCoinsLbl.GetComponent<TweenScale>();
			tween.ResetToBeginning();
			tween.enabled = true;
		}
	}
	
	public void UpdateHudRainbowCoins(int count, bool animate)
	{
		manaCountLabel.text = count.ToString();
		if(animate)
			PlayRainbowCountAnim();
	}
	
	public void PlayRainbowCountAnim()
	{
		TweenScale tween = manaCountLabel.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.enabled = true;
		
		manaEffect.SetActive(true);
		Invoke("HideManaParticles", 2.0f);
	}
	
	void HideManaParticles()
	{
		manaEffect.SetActive(false);
	}

	public void UpdateHudLevel(int level)
	{
		levelLbl.text = "Level:" + level.ToString();
		powerCtrl.UpdateKarmaBtnSprites();
	}

	public void UpdateLevelProgress(int cur, int req)
	{
		levelPregress.text = cur + "/" + req;
		// Gives the slider a fraction; for example, 30/120 gives 0.25. req must be above 0,
		// because float division by zero yields infinity or NaN instead of throwing.
		levelProgressBar.value = (float)cur/(float)req;
	}

	public void UpdateCoinsDropped(int count)
	{
		coinsDropped.text = count.ToString();
	}

	public void UpdateShakeProgress(float cur)
	{
		powerCtrl.UpdateShakeProgress(cur);
	}

	public void UpdateHudStars(int availableStars)
	{
		// Stars whose index is below availableStars are shown, so 2 lights stars 0 and 1. Only a
		// star switching from hidden to shown plays its pop tween.
		for(int i=0; i<filledStars.Length; ++i)
		{
			bool show = (i < availableStars);
			bool currentState = filledStars[i].activeSelf;

			filledStars[i].SetActive(show);

			if(show && !currentState)
			{
				TweenScale tween = filledStars[i].GetComponent<TweenScale>();
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		// With one star left, the rotation tween that AnimateEmptyStar enables is stopped and the
		// star's rotation is reset.
		if(availableStars == 1)
		{
			TweenRotation tr = emptyStar.GetComponent<TweenRotation>();
			tr.enabled = false;
			emptyStar.transform.localRotation = Quaternion.identity;
		}
	}
	
	public void UpdateRegenTimer(string str, bool reset = false)
	{
		string resetStr = "Limit Full";

		// Reset means the limit is full. It shows the full text and, if the out-of-coins dialog is
		// open, closes it and restores table taps after a delay.
		if(reset)
		{
			regenTimerLbl.fontSize = 18;
			regenTimerLbl.text = resetStr;
			
			if(outOfCoinsUI.activeSelf)
			{
				outOfCoinsUI.SetActive(false);
				CSNavigation.Instance.Pop(outOfCoinsUI);
				
				// Enable Table tap
				game_manager_ref.EnableDelayedTap();
			}
		}
		else
		{
			regenTimerLbl.fontSize = 22;
			// Adds a "00:" prefix (for example, "45" becomes "00:45") and mirrors the text into
			// the out-of-coins dialog if it is open.
			regenTimerLbl.text = "00:" + str;
			
			if(outOfCoinsUI.activeSelf)
				outOfCoinsUIController.UpdateTimer(regenTimerLbl.text);
		}
	}

	public void UpdateLevelPrize(string prizeSprite)
	{
		// Matches lower-cased text in order: a name containing "xp" becomes XPCoin, otherwise one
		// containing "coinwalls" becomes GiantCoin, and any other name is used as given.
		if(prizeSprite.ToLower().Contains("xp"))
			prizeSprite = "XPCoin";
		else if(prizeSprite.ToLower().Contains("coinwalls"))
			prizeSprite = "GiantCoin";
		
		levelPrize.spriteName = prizeSprite;
	}

	public void MenuClicked()
	{
		powerCtrl.MoveKarmaBtnsInIfOut();

		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
		HideMenuParticles();

		menuUI.SetActive(true);
		CSNavigation.Instance.Push(menuUI);
	}
	
	public void CoinShopClicked(GameObject caller)
	{
		// Contains is case-sensitive, so showCoins is true only for a non-null caller whose name
		// has lowercase "coin".
		CSShopUI.showCoins = ((caller != null && caller.name.Contains("coin")) ? true : false);
		OpenShop(null);
	}
	
	public void OpenShop(GameObject prevUI)
	{
		powerCtrl.MoveKarmaBtnsInIfOut();
		
		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
		
		shopUI.SetActive(true);

		CSNavigation.Instance.Push(shopUI);
		// Set after the push; when reached through CoinShopClicked, prevUI is null.
		shopUI.GetComponent<CSShopUI>().previousUI = prevUI;
	}
	
	public void SpecialCoinsClicked()
	{
		powerCtrl.MoveKarmaBtnsInIfOut();
		
		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
		
		specialCoinsUI.SetActive(true);

		CSNavigation.Instance.Push(specialCoinsUI);
		specialCoinsUI.GetComponent<CSUpgradesUI>().previousUI = null;
		specialCoinsUI.GetComponent<CSBackBtnClose>().enableTap = true;
	}

	public void AnimateEmptyStar()
	{
		TweenRotation tr = emptyStar.GetComponent<TweenRotation>();
		tr.ResetToBeginning();
		tr.enabled = true;
		
		TweenColor tc = emptyStar.GetComponent<TweenColor>();
		tc.ResetToBeginning();
		tc.enabled = true;
	}
}
