/*
 * Runs the play screen's economy and table state. Start restores upgrades, the offline coin bonus,
 * currencies, level progress and the saved table items from PlayerPrefs. After that, OnGUI
 * refreshes the HUD, handles level-ups and regenerates coins over time. Currency counts other than
 * coins are cached fields that load lazily and are saved on every set once GameIsInitializing is
 * false. Shake power is bought with rainbow coins, spent by PerformShake to push the tagged coins,
 * and reset to a low value afterwards; event items and their snow effect share one running count.
 */
using UnityEngine;
using System;
using System.Collections;
using Random = UnityEngine.Random;

public class CSGUIManager : MonoBehaviour {

	public CSHudUI hudManagerRef;
	public CSGameManager gameManagerRef;
	
	public int initially_coins_available;
	public int total_time;
	
	private int coins_available_;
	/// <summary>
	/// -1 marks a count not yet read; the property getters below load it from PlayerPrefs on first
	/// access.
	/// </summary>
	private int rainbowcoins_available_ = -1;
	private int bucksAvailable_ = -1;
	private int diamondsAvailable_ = -1;
	private int christmasPointsAvailable_ = -1;
	
	public int LevelUpCurProgress;
	public static int GameLevel;
	public static int LevelUpReqProgress;
	public static int star_display;
	
	private static int Index;
	private static int Case_Called;
	private int coin_bonus;

	private int TextCalled;
	private Rect rect;
	private int time_bonus_coin;
	public int RegenLimit = 0;
	public int while_ofline_coin_gained = 0;
	
	private int coins_needed ;
	public GameObject coin;
	public GameObject model;

	public GameObject gold_coin_prefab;
	public GameObject big_gold_coin_prefab;
	public GameObject gaint_coin_prefab;
	public GameObject bonus_coin_prefab;
	
	public GameObject XP_coin_prefab;
	public GameObject coin_gift_coin_prefab;
	public GameObject coin_shower_coin_prefab;
	public GameObject rainbowcoin_prefab;
	public GameObject buckscoin_prefab;
	public GameObject diamondcoin_prefab;

	public GameObject event_candy_prefab;
	public GameObject event_hat_prefab;
	
	public GameObject tapHere_ref;
	public GameObject GoldCoin;

	/// <summary>
	/// Scaled time gathered toward the next regenerated coin; Timer resets it to 0 after each coin,
	/// and OnGUI shows the seconds left from it.
	/// </summary>
	private float time_control;
	private float time_control1;
	
	public float ShakePower;

	private float wait_for_seconds;
	
	public bool level_up_popup;

	private LevelUpPrizes levelPrize_;
	[HideInInspector]
	public LevelUpPrizes LevelPrize
	{
		get			{return levelPrize_;}
		set			{levelPrize_ = value;}
	}
	
	public Animation animation_of_walls;
	
	public bool GameIsInitializing = true;

	public CSSoundManager sound_manager;
	/// <summary>
	/// EMPTY means the purchase flag has not been read from PlayerPrefs yet.
	/// </summary>
	private string isPayingUser_ = "EMPTY";

	public GameObject defaultCoins;

	public static CSGUIManager Instance;

	public GameObject snowPrefab;
	public GameObject tableModel;

	void Awake()
	{
		// Set in Awake so Instance is assigned before any Start runs.
		Instance = this;
	}

	void Start () 
	{
		// total_time is replaced in OnGUI by the upgrade's online timer duration whenever coins
		// are below RegenLimit.
		total_time 	= 30;
		star_display= 5;
		
		time_control1 = 0f;

		// Upgrades load first because CalculateTimeBonus reads the offline regen upgrade level.
		CSUpgradesManager.Instance.LoadUpgrades ();
		
		// Must run before LoadCoinVars: it sets time_bonus_coin, which CalculateWellcomBak adds to
		// the saved coins.
		CalculateTimeBonus ();
		CSPrizesManager.Instance.LoadPrizeScores ();
		
		CSQuestsManager.Instance.LoadQuestCells ();
		
		LoadCoinVars ();
		LoadShakePower ();
		// These three loaders only print, but reading each property triggers its lazy load from
		// PlayerPrefs.
		LoadAvailableRainbowCoins ();
		LoadBucks ();
		LoadDiamonds ();
		LoadLevelVars ();
		LoadTableItems ();

		hudManagerRef.ShowWellComeBack ();
		
		// From here on OnGUI does its work and the currency setters write to PlayerPrefs.
		GameIsInitializing = false;
	}

	void LoadCoinVars ()
	{
		// A saved coin count means a returning player, whose coins get the offline bonus;
		// otherwise the starting values apply.
		if (PlayerPrefs.HasKey (PContants.KEY_COINS_AVAILABLE))
		{
			CalculateWellcomBak ();
		}
		else
		{
			initially_coins_available = DConstants.STARTING_COINS;
			RegenLimit = DConstants.STARTING_REGEN_LIMIT;
			CoinsAvailable = initially_coins_available;
			while_ofline_coin_gained = 0;
		}
	}

	void CalculateWellcomBak ()
	{
		while_ofline_coin_gained = 0;
		
		RegenLimit	= PlayerPrefs.GetInt (PContants.KEY_COIN_REGEN_LIMIT);
		// A saved limit below 50 is raised by 10, e.g. 45 becomes 50 + (45 - 40) = 55.
		if (RegenLimit < 50)
		{
			int delta 	= RegenLimit - 40;
			RegenLimit	= 50 + delta;
		}
		
		int last_play_coin 	= PlayerPrefs.GetInt (PContants.KEY_COINS_AVAILABLE);
		// Offline coins only fill up to RegenLimit. E.g. limit 50, saved 42, bonus 5: needed 8,
		// gained 5, coins 47; with bonus 12 the coins clamp to 50 and gained is 8.
		if (last_play_coin < RegenLimit)
		{
			coins_needed 	= RegenLimit - last_play_coin;
			while_ofline_coin_gained = coins_needed < time_bonus_coin ? coins_needed : time_bonus_coin;
			initially_coins_available 	= last_play_coin + time_bonus_coin;
			if (initially_coins_available >= RegenLimit)
			{
				initially_coins_available = RegenLimit;
			}
		}
		else
		{
			// A count already at or above the limit is kept as is, neither raised nor cut.
			initially_coins_available = last_play_coin;
		}

		CoinsAvailable = initially_coins_available;
	}

	void LoadLevelVars ()
	{
		if (PlayerPrefs.HasKey (PContants.KEY_GAME_LEVEL))
		{
			LevelUpCurProgress	= PlayerPrefs.GetInt (PContants.KEY_LEVEL_CUR_PROGRESS);
			LevelUpReqProgress	= PlayerPrefs.GetInt (PContants.KEY_LEVEL_REQ_PROGRESS);
			GameLevel 			= PlayerPrefs.GetInt (PContants.KEY_GAME_LEVEL);
		}
		else
		{
			LevelUpCurProgress 	= 0;
			LevelUpReqProgress	= 40;
			GameLevel 			= 1;
		}
		// A random prize is drawn every load; a saved prize, when present, takes its place.
		LevelPrize				= (LevelUpPrizes)Random.Range(0,4);
		LevelPrize				= (LevelUpPrizes)Enum.Parse(typeof(LevelUpPrizes), PlayerPrefs.GetString(PContants.KEY_LEVEL_UP_PRIZE, LevelPrize.ToString()));
		hudManagerRef.UpdateLevelPrize (LevelPrize.ToString());
	}

	void LoadShakePower ()
	{
		ShakePower				= PlayerPrefs.GetFloat (PContants.KEY_SHAKE_POWER, DConstants.STARTING_SHAKE_POWER);
	}
	
	void LoadAvailableRainbowCoins ()
	{
		print ("RainbowCoinsAvailable: " + RainbowCoinsAvailable);
	}

	void LoadBucks ()
	{
		print ("BucksAvailable: " + BucksAvailable);
	}

	void LoadDiamonds ()
	{
		print ("DiamondsAvailable: " + DiamondsAvailable);
	}

	/// <summary>
	/// Level-up and coin regeneration run here, on the repaint event alone, so they tick once a
	/// frame though OnGUI runs several times a frame. Nothing runs until Start finishes.
	/// </summary>
	void OnGUI()
	{
		if (GameIsInitializing)			{return;}
		if (Event.current.type != EventType.Repaint)	{return;}
		
		hudManagerRef.UpdateHudStars (star_display);
		hudManagerRef.UpdateLevelPrize (LevelPrize.ToString ());
		hudManagerRef.UpdateHudRainbowCoins (RainbowCoinsAvailable, false);
		// A level-up fires when current progress reaches the requirement. It runs at most once per
		// repaint, so leftover progress that still meets the new requirement levels up again on a
		// later frame.
		if (LevelUpReqProgress > LevelUpCurProgress)
		{
			hudManagerRef.UpdateHudLevel (GameLevel);
			hudManagerRef.UpdateLevelProgress (LevelUpCurProgress, LevelUpReqProgress);
		}
		else
		{
			level_up_popup = true;
			sound_manager.PlaySoundEffect(SoundType.LevelUp);
			// An XP coin drops on every level-up, then the prize chosen for the level just
			// finished drops as well.
			Instantiate(XP_coin_prefab,new Vector3(Random.Range(11.57829f,-11.17152f),Random.Range(10,20),Random.Range(28.38765f,14.11805f)),Quaternion.identity);
			
			if(LevelPrize==LevelUpPrizes.GiantCoin)
			{
				Instantiate(gaint_coin_prefab,new Vector3(Random.Range(11.57829f,-11.17152f),Random.Range(10,20),Random.Range(28.38765f,14.11805f)),Quaternion.identity);
				GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
			}
			else if (LevelPrize == LevelUpPrizes.Bucks)
			{
				Instantiate(buckscoin_prefab,new Vector3(Random.Range(11.57829f,-11.17152f),Random.Range(10,20),Random.Range(28.38765f,14.11805f)),Quaternion.identity);
				GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
			}
			else if (LevelPrize == LevelUpPrizes.Daimond)
			{
				Instantiate(diamondcoin_prefab,new Vector3(Random.Range(11.57829f,-11.17152f),Random.Range(10,20),Random.Range(28.38765f,14.11805f)),Quaternion.identity);
				GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
			}
			else if (LevelPrize == LevelUpPrizes.Plus1CoinRegen)
			{
				// This prize raises RegenLimit by the RegenCoin upgrade level, so at upgrade level
				// 0 the limit is unchanged.
				RegenLimit += CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.RegenCoin);
				Instantiate (coin_shower_coin_prefab,new Vector3(Random.Range(11.57829f,-11.17152f),Random.Range(10,20),Random.Range(28.38765f,14.11805f)),Quaternion.identity);
				GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
			}
			
			GameLevel++;
			
			// The next prize follows the new level mod 4, e.g. reaching level 5 gives 5 % 4 = 1,
			// which is Bucks.
			int prizeSlot = GameLevel % 4;
			if(prizeSlot == 0)
			{
				LevelPrize = LevelUpPrizes.Plus1CoinRegen;
			}
			else if(prizeSlot == 1)
			{
				LevelPrize = LevelUpPrizes.Bucks;
			}
			else if(prizeSlot == 2)
			{
				LevelPrize = LevelUpPrizes.GiantCoin;
			}
			else if(prizeSlot == 3)
			{
				LevelPrize = LevelUpPrizes.Daimond;
			}
			
			// Excess progress carries over. The requirement grows by its share per level plus a
			// level-scaled term, and the multiplier drops to 2 on levels divisible by 4. E.g. at
			// 45/40 reaching level 2: carry 5, requirement 40 + 40/2 + (int)(3.95*2) = 40 + 20 + 7
			// = 67.
			int carry 	= LevelUpCurProgress - LevelUpReqProgress;
			float requirementMultiplier 	= GameLevel % 4 == 0 ? 2f : 3.95f;
			LevelUpReqProgress += (LevelUpReqProgress / GameLevel) + (int)(requirementMultiplier * GameLevel);
			LevelUpCurProgress 	= carry;
			
			ForLevelUp ();
		}
		
		if (level_up_popup)
		{
			// The popup flag clears after more than 4 seconds of frame time, counted on repaints.
			wait_for_seconds += Time.deltaTime;
			if (wait_for_seconds> 4)
			{
				wait_for_seconds 	= 0;
				level_up_popup		= false;
			}
		}
		
		hudManagerRef.UpdateShakeProgress (ShakePower);
 
		if (CoinsAvailable < RegenLimit)
		{
			total_time = CSUpgradesManager.Instance.GetOnlineTimerDuration (-1);
			// Seconds left to the next coin, zero-padded below 10, e.g. 7 shows as 07. Timer
			// advances time_control at 0.35 of real time, so each shown second lasts about 2.9
			// real seconds.
			float remain = total_time - Mathf.Floor(time_control);
			string remainingSeconds = remain < 10 ? "0" + remain : string.Empty + remain;
			hudManagerRef.UpdateRegenTimer (remainingSeconds, false);
		}
		else
		{
			// At or above the limit the timer is hidden and no coins regenerate.
			hudManagerRef.UpdateRegenTimer (string.Empty, true);
		}
		
		hudManagerRef.UpdateHudCoins (CoinsAvailable, false);
		
		if (CoinsAvailable < RegenLimit)
		{
			Timer();
		}
	}

	/// <summary>
	/// The setter only stores the value; unlike the currencies below, no PlayerPrefs write happens
	/// here.
	/// </summary>
	public int CoinsAvailable
	{
		get				{return coins_available_;}
		set 
		{
			coins_available_ = value;
		}
	}

	/// <summary>
	/// Loaded on first read with a starting default. A set during Start changes only the cached
	/// value, and later sets also save it.
	/// </summary>
	public int RainbowCoinsAvailable
	{
		get
		{
			if (rainbowcoins_available_ == -1)
			{
				rainbowcoins_available_ = PlayerPrefs.GetInt(PContants.KEY_RAINBOWCOINS_AVAILABLE, DConstants.STARTING_RAINBOW_COINS);
			}
			return rainbowcoins_available_;
		}
		set
		{
			rainbowcoins_available_ = value;
			if (!GameIsInitializing)
			{
				PlayerPrefs.SetInt (PContants.KEY_RAINBOWCOINS_AVAILABLE, rainbowcoins_available_);
			}
		}
	}

	/// <summary>
	/// Same lazy-load and save pattern as RainbowCoinsAvailable.
	/// </summary>
	public int BucksAvailable
	{
		get
		{
			if (bucksAvailable_ == -1)
			{
				bucksAvailable_ = PlayerPrefs.GetInt(PContants.KEY_BUCKS_AVAILABLE, DConstants.STARTING_BUCKS);
			}
			return bucksAvailable_;
		}
		set
		{
			bucksAvailable_ = value;
			if (!GameIsInitializing)
			{
				PlayerPrefs.SetInt (PContants.KEY_BUCKS_AVAILABLE, bucksAvailable_);
			}
		}
	}

	/// <summary>
	/// Same lazy-load and save pattern as RainbowCoinsAvailable.
	/// </summary>
	public int DiamondsAvailable
	{
		get
		{
			if (diamondsAvailable_ == -1)
			{
				diamondsAvailable_ = PlayerPrefs.GetInt(PContants.KEY_DIAMONDS_AVAILABLE, DConstants.STARTING_DIAMONDS);
			}
			return diamondsAvailable_;
		}
		set
		{
			diamondsAvailable_ = value;
			if (!GameIsInitializing)
			{
				PlayerPrefs.SetInt (PContants.KEY_DIAMONDS_AVAILABLE, diamondsAvailable_);
			}
		}
	}
	
	/// <summary>
	/// Same pattern, with a default of 1 when no value is saved.
	/// </summary>
	public int ChristmasPointsAvailable
	{
		get
		{
			if(christmasPointsAvailable_ == -1)
				christmasPointsAvailable_ = PlayerPrefs.GetInt(PContants.KEY_CHRISTMASPOINTS_AVAILABLE, 1);
			return christmasPointsAvailable_;
		}
		set
		{
			christmasPointsAvailable_ = value;
			if(!GameIsInitializing)
			{
				PlayerPrefs.SetInt(PContants.KEY_CHRISTMASPOINTS_AVAILABLE, christmasPointsAvailable_);
			}
		}
	}

	/// <summary>
	/// Stored as the strings TRUE or FALSE. The setter reads the getter first, which fills the
	/// cache, and writes only when the value changes.
	/// </summary>
	public bool IsPayingUser
	{
		get
		{
			if (isPayingUser_ == "EMPTY")
			{
				isPayingUser_ = PlayerPrefs.GetString(PContants.KEY_USER_DID_ANY_PURCHASE, "FALSE");
			}
			return isPayingUser_ == "TRUE";
		}
		set
		{
			if (value != IsPayingUser)
			{
				string val = value ? "TRUE" : "FALSE";
				PlayerPrefs.SetString (PContants.KEY_USER_DID_ANY_PURCHASE, val);
				isPayingUser_ = val;
			}
		}
	}

	void CalculateTimeBonus ()
	{
		if (PlayerPrefs.HasKey (PContants.KEY_PAUSEQUIT_TIME))
		{
			DateTime time = DateTime.Now;
			// The quit time is kept as a DateTime.ToBinary value in string form.
			long quitTimeBinary= Convert.ToInt64(PlayerPrefs.GetString (PContants.KEY_PAUSEQUIT_TIME));
			DateTime oldDate = DateTime.FromBinary(quitTimeBinary);
			TimeSpan difference = time.Subtract(oldDate);
			
			// A later calendar day drops the event award; the same day can only give the one-time
			// incentive.
			if (time.Year > oldDate.Year || time.DayOfYear > oldDate.DayOfYear)
			{
				DropEventAward();
			}
			else
			{
				DropFirstTimeIncentiveAward();
			}

			int offlineCoinTime = 10; // default 10 mins
			// Each OfflineRegenTimer upgrade level cuts a minute off the time per offline coin.
			offlineCoinTime -= CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.OfflineRegenTimer);
			double totalMins	= difference.TotalMinutes;
			if (totalMins >= offlineCoinTime)
			{
				// The cast truncates the minutes before integer division, e.g. 35 minutes at 10
				// per coin gives 3 coins, and at 5 per coin gives 7.
				time_bonus_coin	= (int) totalMins / offlineCoinTime;
			}
			else
			{
				time_bonus_coin	= 0;
			}
		}
		else
		{
			//First Time Played
			DropFirstTimeIncentiveAward();
		}
	}

	void DropEventAward()
	{
		DateTime date = DateTime.Today;
		// Event items drop only while the event manager reports the award as valid. Candy and hat
		// each have an even chance, and each drop adds one Christmas item, which shows the snow.
		if(CSEventManager.Instance.IsEventAwardValid())
		{
			Vector3 startPos = new Vector3(Random.Range (-2.78f, 5.27f), 17, Random.Range (-2f, 10));
			GameObject obj = event_candy_prefab;
			
			int ran = Random.Range(0 ,2);
			if(ran == 0)
			{
				obj = event_hat_prefab;
			}

			Instantiate(obj, startPos, Quaternion.identity);
			AddCristmasItems(1);
		}
	}

	void DropFirstTimeIncentiveAward()
	{
		if(CSEventManager.Instance.IsEventAwardValid())
		{
			// awardAlreadyGiven is true once the award has been given, so this branch drops the award
			// only once.
			bool awardAlreadyGiven = CSPlayerPrefsX.GetBool(PContants.KEY_CHRISTMAS_AWARD_START, false);
			if(!awardAlreadyGiven)
			{
				Vector3 startPos = new Vector3(Random.Range (-2.78f, 5.27f), 17, Random.Range (-2f, 10));
				GameObject obj = event_candy_prefab;

				int ran = Random.Range(0 ,2);
				if(ran == 0)
				{
					obj = event_hat_prefab;
				}
				
				Instantiate(obj, startPos, Quaternion.identity);
				CSPlayerPrefsX.SetBool(PContants.KEY_CHRISTMAS_AWARD_START, true);
				AddCristmasItems(1);
			}
		}
	}

	public void ConsumeRainbowCoin()
	{
		// The setter saves the new count, and the HUD is updated with the flag set, unlike the
		// per-frame refresh in OnGUI.
		RainbowCoinsAvailable--;
		hudManagerRef.UpdateHudRainbowCoins (RainbowCoinsAvailable, true);
	}

	public void ConsumeShake()
	{
		// After a shake the bar restarts at 2 or 3, since the int Random.Range excludes 4.
		ShakePower = Random.Range(2, 4);
	}
	
	public bool FillPowerBar()
	{
		// A rainbow coin buys a full bar of 100; with none left this returns false and changes
		// nothing.
		if(RainbowCoinsAvailable > 0)
		{
			ShakePower		= 100;
			RainbowCoinsAvailable--;
			return true;
		}
		return false;
	}

	public bool CanPerformKarma(bool playNotEnoughSound)
	{
		// Power at or above the small threshold allows a shake; the empty-bar sound plays only if
		// the caller asks for it.
		bool canPerform = ShakePower >= DConstants.POWER_THRESH_SMALL_I;
		if(!canPerform && playNotEnoughSound)
		{
			sound_manager.PlaySoundEffect (SoundType.EmptyBar);
		}
		return canPerform;
	}

	public bool GetPowerTypeAndConsumeKarma()
	{
		bool isSuper = false;
		// Returns true for a super shake at or above the large threshold, then resets the power.
		// Below the small threshold it only logs and returns false, leaving power untouched.
		if(ShakePower >= DConstants.POWER_THRESH_SMALL_I)
		{
			if(ShakePower >= DConstants.POWER_THRESH_LARGE_I)
			{
				isSuper = true;
			}
			else
			{
				isSuper = false;
			}
			ConsumeShake ();
		}
		else
		{
			Debug.LogError("Invalid Karma! something went wrong with calculations.");
		}
		return isSuper;
	}
	
	public void PerformShake()
	{
		// The quest unlock picks the stronger pair of shakes, and power picks full or half within
		// it. A call with too little power still runs a half shake.
		bool isSuper 		= GetPowerTypeAndConsumeKarma();
		bool questUnlocked 	= CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleHissar);
		if (questUnlocked)
		{
			if(isSuper)
				DoSuperFullfShake();
			else
				DoSuperHalfShake();
		}
		else
		{
			if(isSuper)
				DoFullShake();
			else
				DoHalfShake();	
		}
	}

	/// <summary>
	/// The four shakes differ only in the model's shake size and duration and in how hard coins are
	/// pushed along negative z. Each one pushes all objects tagged Coin, then plays a sound and
	/// vibrates.
	/// </summary>
	void DoHalfShake()
	{
		Hashtable args 	= new Hashtable();
		args.Add ("z", .5f);
		args.Add ("x", .2f);
		args.Add ("time", 1f);
		iTween.ShakePosition(model, args);

		GameObject[] array = GameObject.FindGameObjectsWithTag("Coin");
		foreach (GameObject obj in array)
		{
			// Destroyed objects and objects without a Rigidbody are skipped.
			if(obj && obj.GetComponent<Rigidbody>())
			{
				obj.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4,4), 0, Random.Range(-4,-7));
			}
		}
		sound_manager.PlaySoundEffect (SoundType.BarDemo);
		CSVibrationManager.Vibrate();
	}

	void DoFullShake()
	{
		Hashtable args 	= new Hashtable();
		args.Add ("z", 1f);
		args.Add ("x", .5f);
		args.Add ("time", 1f);
		iTween.ShakePosition(model, args);

		GameObject[] array = GameObject.FindGameObjectsWithTag("Coin");
		foreach (GameObject obj in array)
		{
			if (obj && obj.GetComponent<Rigidbody>())
			{
				obj.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4,4), 0, Random.Range(-7,-11));
			}
		}
		sound_manager.PlaySoundEffect (SoundType.BarDemo);
		CSVibrationManager.Vibrate();
	}

	void DoSuperHalfShake()
	{
		Hashtable args 	= new Hashtable();
		args.Add ("z", 1.1f);
		args.Add ("x", .6f);
		args.Add ("time", 1.1f);
		iTween.ShakePosition(model, args);

		GameObject[] array = GameObject.FindGameObjectsWithTag("Coin");
		foreach (GameObject obj in array)
		{
			if (obj && obj.GetComponent<Rigidbody>())
			{
				obj.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4,4), 0, Random.Range(-8,-12));
			}
		}
		sound_manager.PlaySoundEffect (SoundType.BarDemo);
		CSVibrationManager.Vibrate();
	}
	
	void DoSuperFullfShake()
	{
		Hashtable args 	= new Hashtable();
		args.Add ("z", 1.6f);
		args.Add ("x", .8f);
		args.Add ("time", 1.3f);
		iTween.ShakePosition(model, args);

		GameObject[] array = GameObject.FindGameObjectsWithTag("Coin");
		foreach (GameObject obj in array)
		{
			if (obj && obj.GetComponent<Rigidbody>())
			{
				obj.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4,4), 0, Random.Range(-12,-16));
			}
		}
		sound_manager.PlaySoundEffect (SoundType.BarDemo);
		CSVibrationManager.Vibrate();
	}
	
	void Timer()
	{
	    // Regeneration runs at 0.35 of real time, so with a duration of 30 one coin takes about 86
	    // seconds.
	    time_control += Time.deltaTime * .35f;
		int online_timer_duration	= CSUpgradesManager.Instance.GetOnlineTimerDuration (-1);
	    if (time_control > online_timer_duration)
		{
			time_control 	= 0;
			CoinsAvailable++;
			sound_manager.PlaySoundEffect (SoundType.CoinFlip);
			hudManagerRef.UpdateHudCoins (CoinsAvailable, true);
		}
	}
	
	void ForLevelUp()
	{		
		CSSoundManager.Instance.PlaySoundEffect (SoundType.LevelUp);

		animation_of_walls.Play("WallsAnimationSmall");
		
		CSVibrationManager.Vibrate();
		hudManagerRef.ShowLevelUp ();
	}

	void LoadTableItems ()
	{
		// -1 as the default marks a table that was never saved.
		int sentinal 		= -1;
		
		int savedBasicCoinTotal 		= PlayerPrefs.GetInt(PContants.KEY_COIN_BASIC + PContants.KEY_SUF_TOTAL,sentinal);
		if (savedBasicCoinTotal == sentinal)
		{
			// A fresh table spawns the default coin layout and counts it as 2 special coins and 2
			// gifts.
			LoadDefaultTable();
			GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 2);
			GConstants.UpdateGiftsCount(UpdationType.Addition, 2);
		}
		else
		{
			// Ordinary and XP coins are restored but not counted; the special ones are summed into
			// the shared special-coin count.
			LoadSpecificItems (gold_coin_prefab, PContants.KEY_COIN_BASIC);
			LoadSpecificItems (big_gold_coin_prefab, PContants.KEY_BIG_GOLD_COIN);
			LoadSpecificItems (XP_coin_prefab, PContants.KEY_COIN_XP15);
			LoadSpecificItems (XP_coin_prefab, PContants.KEY_COIN_XP30);
			
			int special_coins = LoadSpecificItems (bonus_coin_prefab, PContants.KEY_COIN_BONUS);
			special_coins += LoadSpecificItems (gaint_coin_prefab, PContants.KEY_COIN_GIANT);
			special_coins += LoadSpecificItems (coin_gift_coin_prefab, PContants.KEY_COIN_GIFT);
			special_coins += LoadSpecificItems (coin_shower_coin_prefab, PContants.KEY_COIN_SHOWER);
			special_coins += LoadSpecificItems (gaint_coin_prefab, PContants.KEY_COIN_WALLS);
			special_coins += LoadSpecificItems (rainbowcoin_prefab, PContants.KEY_COIN_RAINBOW);
			special_coins += LoadSpecificItems (buckscoin_prefab, PContants.KEY_COIN_BUCKS);
			special_coins += LoadSpecificItems (diamondcoin_prefab, PContants.KEY_COIN_DIAMOND);
			GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, special_coins);
			// Each gift's prefab is picked from its saved reward name, so no prefab is passed.
			int gifts = LoadSpecificItems (null, PContants.KEY_TABLE_GIFT);
			GConstants.UpdateGiftsCount(UpdationType.Addition, gifts);

			// A failure while restoring event items is logged and does not stop loading.
			try {
				LoadEventItems();
			} catch (System.Exception ex) {
				Debug.Log(ex.Message);
				Debug.Log(ex.StackTrace);
			}
		}
	}
	
	void LoadDefaultTable()
	{
		Instantiate (defaultCoins);
	}
	
	/// <summary>
	/// Instantiates items saved under itemKey with indexes from the saved total down to 1, each at
	/// its saved position and rotation, and returns how many were placed. E.g. a total of 3 reads
	/// indexes 3, 2, 1; a missing or non-positive total places nothing.
	/// </summary>
	int LoadSpecificItems (GameObject prefabObj, string itemKey)
	{
		int sentinal 		= -1;
		int totalLoaded		= 0;
		
		int counter 		= PlayerPrefs.GetInt(itemKey + PContants.KEY_SUF_TOTAL,sentinal);
		if (counter != sentinal && counter > 0)
		{
			while (counter > 0)
			{
				Vector3 pos 	= CSPlayerPrefsX.GetVector3 (itemKey + PContants.KEY_SUF_POS + counter);
				if(itemKey == PContants.KEY_TABLE_GIFT)
				{
					string rewardNameKey = itemKey + PContants.KEY_SUF_NAME + counter;
					string rewardName = PlayerPrefs.GetString(rewardNameKey);
					prefabObj = CSPrizesPool.Instance.GetPrizeGameObject(rewardName);
				}
				Quaternion rot 	= CSPlayerPrefsX.GetQuaternion (itemKey + PContants.KEY_SUF_ROT + counter);
				Instantiate (prefabObj, pos, rot);
				counter--;
				totalLoaded++;
			}
		}

		return totalLoaded;
	}
		
	void LoadEventItems()
	{
		string key			= PContants.KEY_EVENT_AWARD;
		int sentinal 		= -1;
		int totalLoaded		= 0;

		int counter 		= PlayerPrefs.GetInt(key + PContants.KEY_SUF_TOTAL,sentinal);
		Debug.Log("counter: " + counter);
		if(counter != sentinal && counter > 0)
		{
			// Event items are read from total down to 1, as SaveEventItems numbers them. Unknown
			// names are skipped and not counted.
			for(;counter>0;)
			{
				counter--;
				int itemNo = counter + 1;
				string rewardName = PlayerPrefs.GetString(key + PContants.KEY_SUF_NAME + itemNo);
				Debug.Log("rewardName: " + rewardName);
				GameObject prefab = null;
				if(rewardName == "candy")
				{
					prefab = event_candy_prefab;
				}
				else if(rewardName == "hat")
				{
					prefab = event_hat_prefab;
				}
				else
				{
					Debug.LogError("Invalid load rewardName : " + rewardName);
					continue;
				}
				Vector3 pos			= CSPlayerPrefsX.GetVector3(key + PContants.KEY_SUF_POS + itemNo);
				Debug.Log("pos: " + pos);
				Quaternion rot 		= CSPlayerPrefsX.GetQuaternion (key + PContants.KEY_SUF_ROT + itemNo);
				Instantiate (prefab, pos, rot);
				totalLoaded++;
			}
		}

		// Called even when nothing loaded; with 0 the snow shows only if items were already
		// counted.
		AddCristmasItems(totalLoaded);
	}

	/// <summary>
	/// Keeps a running count of event items on the table. The snow object is created once, 25 units
	/// above the table under its transform, and is reactivated after that.
	/// </summary>
	public void AddCristmasItems(int amount)
	{
		christmasItems += amount;
		if(christmasItems > 0)
		{
			if(snowObj)
			{
				snowObj.SetActive(true);
			}
			else
			{
				snowObj = Instantiate(snowPrefab);
				snowObj.transform.parent = tableModel.transform;
				snowObj.transform.localPosition = new Vector3(0, 25, 0);
			}
		}
	}
	
	/// <summary>
	/// Hides the snow when the count drops to zero; a count below zero is reset to 0 and logged.
	/// </summary>
	public void RemoveCristmasItems(int amount)
	{
		christmasItems -= amount;
		if(christmasItems <= 0)
		{
			if(snowObj)
			{
				snowObj.SetActive(false);
			}
			if(christmasItems < 0)
			{
				christmasItems = 0;
				Debug.LogError("Invalid updations.");
			}
		}
	}
	
	int christmasItems = 0;
	GameObject snowObj = null;

	/// <summary>
	/// Runs on both pause and resume, but only resume does any work, and nothing runs before Start
	/// finishes.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		if (GameIsInitializing)								{return;}

		if (!isPaused)
		{
			// Order matters: the bonus must be recomputed before CalculateWellcomBak reads it. The
			// coin count is rebuilt from the saved value, replacing the in-memory one.
			CalculateTimeBonus ();
			CalculateWellcomBak ();
			
			// The welcome-back popup shows only if coins were gained offline and table taps are
			// enabled.
			if (while_ofline_coin_gained > 0 && gameManagerRef.tableTapEnabled)
			{
				hudManagerRef.ShowWellComeBack ();
			}
		}
	}


}
