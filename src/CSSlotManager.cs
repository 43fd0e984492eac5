/*
 * Runs one spin of the slot machine and pays it out. calculateOutcome picks a stop value for each
 * wheel from rotatePositions, biasing the first wheel toward prize stops and keeping later wheels
 * near the previous wheel's index by bet type. startSpining hands each wheel its stop and a
 * staggered spin time, then waits for the last wheel. getCollection joins the stops into text, and
 * payPlayer matches it against the matches table. The best match credits a currency on
 * CSGUIManager, shows its icon, effects and amount, and raises OnItemAwarded. IsSpinning is true
 * from the roll until payout.
 */
using UnityEngine;
using System.Collections;

public class CSSlotManager : MonoBehaviour {

	bool areWeSpinning = false;
	public GameObject[] wheels;
	/// <summary>
	/// Stop values a wheel can land on. Entries of prizesPositions and emptyPositions are indices
	/// into this array, so it must be longer than their largest index (7 with the defaults).
	/// </summary>
	public float[] rotatePositions;
	/// <summary>
	/// Each entry reads "a|b|c:N": a, b and c are stop values as printed text, or "*" for any, and
	/// N is the CombinationType number paid.
	/// </summary>
	public string[] matches;
	/// <summary>
	/// One stop value per wheel for the current spin, filled by calculateOutcome and read again by
	/// getCollection.
	/// </summary>
	float[] outcome;
	int wonCombination = 0;
	public AudioClip coinDrop, winner, startSpinning;
	public CSSlotUI uiRef;
	public GameObject snowFlake;
	public GameObject wonPrize;
	public UILabel prizeAmount;
	public GameObject iconRainbow;
	public GameObject iconCoin;
	public GameObject iconBucks;
	public GameObject iconDiamond;
	public GameObject iconXmas;

	public CSLightAnim lightsTop;
	public CSLightAnim lightsBot;

	public TweenPosition angelHover;

	/// <summary>
	/// Set in payPlayer and read by PlayDeleyedAnim after awardDelay, so they must keep their
	/// values until that delayed call runs.
	/// </summary>
	bool isCoin = false;
	bool isRainbow = false;
	bool isBucks = false;
	bool isDiamond = false;

	public GameObject grandWinParticles;
	public GameObject smallWinParticles;

	public int level = 5;

	/// <summary>
	/// Wheel i spins for spinTime + spinTimeOffset x i seconds; with 5 and 1, three wheels stop
	/// after 5, 6 and 7 seconds.
	/// </summary>
	public int spinTime = 5;
	public int spinTimeOffset = 1;

	/// <summary>
	/// Indices into rotatePositions. The first wheel's stop is taken from prizesPositions on a
	/// winning roll, otherwise from emptyPositions.
	/// </summary>
	public int[] prizesPositions = {2, 3, 4 };
	public int[] emptyPositions = { 0, 1, 5, 6, 7 };

	/// <summary>
	/// Seconds between the payout and the button and inventory label animation.
	/// </summary>
	public float awardDelay = 0.7f;

	public static event ItemAwarded OnItemAwarded;

	public CSShopStats inventoryController;

	void Start ()
	{
		// Sized once from the wheel count, so the wheels array must be filled before Start.
		outcome = new float[wheels.Length];
	}

	void OnEnable () 
	{
		// Stops the hover tween, shows the snowflake instead of a prize and hides the win effects,
		// so reopening the machine does not show the last result.
		angelHover.enabled = false;
		ShowSnowFlake ();
		DisableWinParticles ();
	}

	void ShowSnowFlake()
	{
		snowFlake.SetActive (true);
		wonPrize.SetActive (false);
	}

	public bool IsSpinning()
	{
		return areWeSpinning;
	}

	public void PlayFreeSpin()
	{
		calculateOutcome();
	}

	public void PlaySpin()
	{
		calculateOutcome();
	}

	/// <summary>
	/// The first wheel's index comes from GetFirstItemId. Each later wheel draws from a window
	/// around the previous wheel's index: the full range on Normal, previous-4 to previous+4 on
	/// High, and previous-3 to previous+2 on any other bet. The upper bound is exclusive and the
	/// window is clipped to the array. Example: on High with the previous index 6 and 8 positions,
	/// the draw is from 2 to 7.
	/// </summary>
	void calculateOutcome()
	{
		areWeSpinning = true;

		int previousIndex = (int)Mathf.Floor(Random.Range(0, rotatePositions.Length));

		int maxValue = 0, minValue = 0;
		int positionIndex = 0;

		for(int i=0; i<wheels.Length; i++)
		{
			if(i == 0)
			{
				positionIndex = GetFirstItemId();
			}
			else
			{
				if(uiRef.betSelected == BetType.Normal)
				{
					minValue = 0;
					maxValue = rotatePositions.Length;
				}
				else
				{
					if(uiRef.betSelected == BetType.High)
					{
						minValue = previousIndex - 4 >= 0 ? previousIndex - 4 : 0;
						maxValue = previousIndex + 4 < rotatePositions.Length ? previousIndex + 4 : rotatePositions.Length;
					}
					else
					{
						// Example: previous index 1 gives min 0 and max 3, so only indices 0, 1
						// and 2 can follow, keeping the wheels close together.
						minValue = previousIndex - 3 >= 0 ? previousIndex - 3 : 0;
						maxValue = previousIndex + 2 < rotatePositions.Length ? previousIndex + 2 : rotatePositions.Length;
					}
				}

				positionIndex = (int)Mathf.Floor(Random.Range(minValue, maxValue));
			}

			outcome[i] = rotatePositions[positionIndex];

			// The window for the next wheel is centred on this wheel's index, so the bias chains
			// from wheel to wheel.
			previousIndex = positionIndex;
		}

		// The outcome array is complete before any wheel starts, so each wheel knows its final
		// stop from the beginning.
		startSpining();

		angelHover.enabled = true;

		lightsTop.PlayAnim ();
		lightsBot.PlayAnim ();
	}

	/// <summary>
	/// The chance that the first wheel lands on a prize stop is 1 in 4 on Normal, 1 in 3 on High
	/// and 1 in 2 on Highest, because only a roll of 0 out of firstR picks prizesPositions.
	/// </summary>
	int GetFirstItemId()
	{
		int firstR = 4;

		if (uiRef.betSelected == BetType.High) 
		{
			firstR = 3;
		}
		else if (uiRef.betSelected == BetType.Highest) 
		{
			firstR = 2;
		}

		int roll = (int)Mathf.Floor(Random.Range(0, firstR));

		if (roll == 0)
			return prizesPositions [(int)Mathf.Floor (Random.Range (0, prizesPositions.Length))];
		else
			return emptyPositions [(int)Mathf.Floor (Random.Range (0, emptyPositions.Length))];
	}
	
	void startSpining()
	{
		ShowSnowFlake ();

		int tOffset = 0;
		float fSpinTime = 0.0f;

		for(int i=0; i<wheels.Length; i++)
		{
			// Uses the loop counter as the stagger step, so each later wheel spins spinTimeOffset
			// seconds longer than the one before.
			fSpinTime = spinTime + spinTimeOffset * tOffset;

			float endPos = outcome[i];

			tOffset++;

			GameObject wheel = wheels[i];
			
			wheel.GetComponent<CSSlotWheelScript>().spinTime = fSpinTime;
			wheel.GetComponent<CSSlotWheelScript>().startSpinning = true;
			wheel.GetComponent<CSSlotWheelScript>().endPosition = endPos;
		}
		CSSoundManager.Instance.PlaySoundEffectFile (startSpinning, 0.7f);

		// fSpinTime now holds the last wheel's time, the longest, so the payout waits until every
		// wheel has stopped.
		StartCoroutine(spinningTime(fSpinTime));
	}

	/// <summary>
	/// Joins the stop values with "|". Example: outcome 90, 180 and 45 gives "90|180|45", the same
	/// form as the left part of a matches entry.
	/// </summary>
	void getCollection()
	{
		string myCollectionID = string.Empty;

		foreach(float t in outcome)
		{
			if(myCollectionID == string.Empty)
			{
				myCollectionID = string.Empty + t;
			}
			else
			{
				myCollectionID = myCollectionID + "|" + t;
			}
		}

		payPlayer( myCollectionID );
		// Cleared only after payout, so IsSpinning stays true through the whole spin and its
		// payment.
		areWeSpinning = false;
	}

	void payPlayer( string payment )
	{
		Debug.Log( payment );

		// Reset at every payout, so only the currency won this spin is animated.
		isCoin = false;
		isRainbow = false;
		isBucks = false;
		isDiamond = false;

		//Split the outcome into an array by the '|'
		string[] paymentArray = payment.Split( char.Parse("|") );
		// -1 means no match. The largest N among all matching entries wins, so a table row with a
		// higher combination number takes priority over a lower one.
		int bestMatch = -1;
				
		//Loop through the matches
		foreach( string match in matches )
		{
			string[] matchParts = match.Split( char.Parse(":") );
			// Only the first three wheels are compared, so the outcome must have at least three
			// stops, and every entry needs a ":" part.
			string outcomeString = matchParts[1];
			string[] matchArray = matchParts[0].Split( char.Parse("|") );

			//Check if the match line up
			if( matchArray[0] == paymentArray[0] || matchArray[0] == "*" )
			{
				// Stops are compared as text, so a table value must be written exactly as the
				// float prints, such as "90" rather than "90.0".
				if( matchArray[1] == paymentArray[1] || matchArray[1] == "*" )
				{
					if( matchArray[2] == paymentArray[2] || matchArray[2] == "*" )
					{				
						if( int.Parse( outcomeString ) > bestMatch )
						{
							bestMatch = int.Parse( outcomeString );
						}
					}
				}
			}
		}
		
		int giveAmount = 0;
		// Every icon is hidden first, so only the one for this payout shows.
		HideAllIcons ();

		if( bestMatch > -1 )
		{
			bool isEpicWin = false;

			// The match number is read as a CombinationType. A number with no case here pays 0 and
			// shows no icon, but the effects and the x0 label still appear.
			CombinationType cType = (CombinationType)bestMatch;
			switch(cType)
			{
				case CombinationType.LemonDouble:
					giveAmount = 2;
					iconRainbow.SetActive(true);
					CSGUIManager.Instance.RainbowCoinsAvailable += giveAmount;
					isRainbow = true;
				print("RainbowCoinsAvailable " + giveAmount);
					// Rainbow coins...add to gui manager
					break;
				case CombinationType.LemonTriple:
					giveAmount = 15;
					iconRainbow.SetActive(true);
					CSGUIManager.Instance.RainbowCoinsAvailable += giveAmount;
				print("RainbowCoinsAvailable " + giveAmount);
					isRainbow = true;
					isEpicWin = true;
					// Rainbow coins...add to gui manager
					break;
				case CombinationType.TarboozDouble:
					giveAmount = 50;
					iconCoin.SetActive(true);
					CSGUIManager.Instance.CoinsAvailable += giveAmount;
				print("CoinsAvailable " + giveAmount);
					isCoin = true;
					//Coins...add to gui manager
					break;
				case CombinationType.TarbbozTriple:
					giveAmount = 20;
					iconBucks.SetActive(true);
					CSGUIManager.Instance.BucksAvailable += giveAmount;
				print("BucksAvailable " + giveAmount);
					isBucks = true;
					isEpicWin = true;
					//Bucks...add to gui manager
					break;
				case CombinationType.BarSingle:
					giveAmount = 1;
					iconDiamond.SetActive(true);
					CSGUIManager.Instance.DiamondsAvailable += giveAmount;
				print("DiamondsAvailable " + giveAmount);
					isDiamond = true;
					//Diamonds...add to gui manager
					break;
				case CombinationType.BananaSingle:
					giveAmount = 15;
					iconCoin.SetActive(true);
					CSGUIManager.Instance.CoinsAvailable += giveAmount;
				print("CoinsAvailable " + giveAmount);
					isCoin = true;
					//Coins...add to gui manager
					break;
				case CombinationType.BengunSingle:
					giveAmount = 3;
					iconBucks.SetActive(true);
					CSGUIManager.Instance.BucksAvailable += giveAmount;
				print("BucksAvailable " + giveAmount);
					isBucks = true;
					//Bucks..add to gui manager
					break;
				case CombinationType.OrangeTriple:
					giveAmount = 100;
					iconXmas.SetActive(true);
					//Christmas points...add to gui manager
					CSGUIManager.Instance.ChristmasPointsAvailable += giveAmount;
				print("ChristmasPointsAvailable " + giveAmount);
					isEpicWin = true;
					break;
				case CombinationType.BigWinTriple:
					giveAmount = 20;
					iconDiamond.SetActive(true);
					//Diamond Boost
					CSGUIManager.Instance.DiamondsAvailable += giveAmount;
					print("DiamondsAvailable " + giveAmount);
					isDiamond = true;
					isEpicWin = true;
					break;
				case CombinationType.SevenTriple:
					giveAmount = 500;
					iconCoin.SetActive(true);
					//Gold Boost
					CSGUIManager.Instance.CoinsAvailable += giveAmount;
				print("CoinsAvailable " + giveAmount);
					isCoin = true;
					isEpicWin = true;
					break;
				case CombinationType.CherryTripple:
					giveAmount = 1000;
					iconCoin.SetActive(true);
					//Gold Boost
					CSGUIManager.Instance.CoinsAvailable += giveAmount;
				print("CoinsAvailable " + giveAmount);
					isCoin = true;
					isEpicWin = true;
					break;
			}

			wonCombination = bestMatch;
			StartCoroutine(wonTime());

			// Triple combinations flagged as epic get the grand particles and the winner sound;
			// others get the small ones and the coin drop sound. Both are hidden after 2 seconds.
			if( isEpicWin )
			{
				grandWinParticles.SetActive( true );
				Invoke( "DisableWinParticles", 2 );
				CSSoundManager.Instance.PlaySoundEffectFile( winner, 1);
			}
			else
			{
				smallWinParticles.SetActive( true );
				Invoke( "DisableWinParticles", 2 );
				CSSoundManager.Instance.PlaySoundEffectFile( coinDrop, 1 );
			}

			print( "WINNER!!!! We paid you " + cType.ToString() );
			Invoke( "PlayDeleyedAnim", awardDelay );
		}
		else
		{
			// With no match at all, the spin still pays 2 coins and animates the coin label.
			giveAmount = 2;
			iconCoin.SetActive(true);
			CSGUIManager.Instance.CoinsAvailable += giveAmount;
			isCoin = true;

			Invoke( "PlayDeleyedAnim", awardDelay );
		}

		snowFlake.SetActive (false);
		wonPrize.SetActive (true);
		// Shows the amount as "x" plus the number, such as "x15".
		prizeAmount.text = "x" + giveAmount;


		// Stopping the lights also switches every light off.
		lightsTop.StopAnim ();
		lightsBot.StopAnim ();
		angelHover.enabled = false;

		// Every payout, including the no-match coins, asks listeners to check upgrades and quests.
		CheckQuestUpAvailability ();
	}

	void CheckQuestUpAvailability()
	{
		OnItemAwarded.Invoke ( CheckType.UpgradesAndQuests );
	}

	void HideAllIcons()
	{
		iconRainbow.SetActive(false);
		iconCoin.SetActive(false);
		iconBucks.SetActive(false);
		iconDiamond.SetActive(false);
		iconXmas.SetActive(false);
	}

	void DisableWinParticles()
	{
		grandWinParticles.SetActive( false );
		smallWinParticles.SetActive( false );
	}

	/// <summary>
	/// Runs awardDelay seconds after payout and animates only the labels whose flags payPlayer set.
	/// </summary>
	void PlayDeleyedAnim()
	{
		uiRef.UpdateBtnBgs (true);
		inventoryController.UpdateLabelsWithMoveAnim( isCoin, isRainbow, isBucks, isDiamond );
	}

	/// <summary>
	/// Waits for the longest wheel spin before paying out.
	/// </summary>
	IEnumerator spinningTime( float time )
	{
		yield return new WaitForSeconds (time);

		getCollection();
	}

	/// <summary>
	/// Holds the winning combination number for three seconds, then resets it to 0.
	/// </summary>
	IEnumerator wonTime()
	{
		yield return new WaitForSeconds (3);
		wonCombination = 0;
	}
}
