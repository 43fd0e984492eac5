/*
 * Picks special-coin prefabs through a weighted random draw across eight coin types. It also
 * offers fixed lookups for the mojo coin and for cave coins by prize colour, plus a fifty-fifty
 * event reward. The weights are plain integers whose sum sets the draw range, so changing one
 * weight shifts the band of every type after it.
 */
using UnityEngine;

public class CSSpecialCoinsProbManager : MonoBehaviour {
	public static CSSpecialCoinsProbManager Instance;
	
	public GameObject bonusCoinPrefab;
	public GameObject xpCoinPrefab;
	public GameObject giftCoinPrefab;
	public GameObject showerCoinPrefab;
	public GameObject gaintCoinPrefab;
	public GameObject rainbowCoinPrefab;
	public GameObject bucksCoinPrefab;
	public GameObject diamondCoinPrefab;
	
	public GameObject event_candy_prefab;
	public GameObject event_hat_prefab;
	
	/// <summary>
	/// Relative weights. With these values the total is 23, so the bonus band, for example, covers
	/// 4 of the 23 possible draws.
	/// </summary>
	int bonusCoinProbability = 4;
	int xpCoinProbability = 2;
	int giftCoinProbability = 1;
	int showerCoinProbability = 4;
	int gaintCoinProbability = 5;
	int rainbowCoinProbability = 5;
	int bucksCoinProbability = 1;
	int diamondCoinProbability = 1;
	
	void Awake(){
		Instance = this;
	}
	
	public GameObject GetRandomSpCoinPrefab() {
		GameObject coinPrefab = null;
		do {
			// Draws from 0 to total minus 1. Bands are laid out in the order bonus, xp, giant,
			// gift, shower, rainbow, bucks, diamond. With the current weights, 0-3 is bonus, 4-5
			// xp, 6-10 giant, 11 gift, 12-15 shower, 16-20 rainbow, 21 bucks and 22 diamond.
			int randNum = Random.Range(0,GetTotalProbabilities());
			
			if(randNum >= 0 && randNum < bonusCoinProbability) {
				coinPrefab =  bonusCoinPrefab;
			}
			
			int probablityTemp = bonusCoinProbability + xpCoinProbability;
			
			if(randNum >= bonusCoinProbability && randNum < probablityTemp) {
				coinPrefab =  xpCoinPrefab;
			}
			
			probablityTemp += gaintCoinProbability;
			if(randNum >= (bonusCoinProbability + xpCoinProbability) &&  
					randNum < probablityTemp) {
				coinPrefab =  gaintCoinPrefab;
			}
			
			probablityTemp += giftCoinProbability;
			if(randNum >= (bonusCoinProbability + xpCoinProbability + gaintCoinProbability) &&  
					randNum < probablityTemp) {
				coinPrefab =  giftCoinPrefab;
			}
			
			probablityTemp += showerCoinProbability;
			if(randNum >= (bonusCoinProbability + xpCoinProbability + 
				gaintCoinProbability + giftCoinProbability) &&  randNum < probablityTemp) {
				coinPrefab =  showerCoinPrefab;
			}
			
			probablityTemp += rainbowCoinProbability;
			if(randNum >= ( bonusCoinProbability + xpCoinProbability + gaintCoinProbability + 
					giftCoinProbability + showerCoinProbability ) && randNum < probablityTemp) {
				coinPrefab =  rainbowCoinPrefab;
			}
			
			probablityTemp += bucksCoinProbability;
			if( randNum >= ( bonusCoinProbability + xpCoinProbability + gaintCoinProbability + 
					giftCoinProbability + showerCoinProbability + rainbowCoinProbability )
					&& randNum < probablityTemp) {
				coinPrefab =  bucksCoinPrefab;
			}
			
			probablityTemp += diamondCoinProbability;
			if( randNum >= ( bonusCoinProbability + xpCoinProbability + gaintCoinProbability + 
					giftCoinProbability + showerCoinProbability + rainbowCoinProbability +
					bucksCoinProbability ) && randNum < probablityTemp) {
				coinPrefab =  diamondCoinPrefab;
			}
		} while(coinPrefab == null);
		
		return coinPrefab;
	}
	
	public GameObject GetMojoCoin() {
		return xpCoinPrefab;
	}
	
	public GameObject GetCaveCoin(PrizeColorType colorType_) {
		// Red maps to the bonus coin, Green to bucks and Yellow to diamond; every other colour
		// falls through to the rainbow coin.
		if(colorType_ == PrizeColorType.Red)
			return bonusCoinPrefab;
		else if(colorType_ == PrizeColorType.Green)
			return bucksCoinPrefab;
		else if(colorType_ == PrizeColorType.Yellow)
			return diamondCoinPrefab;
		else
			return rainbowCoinPrefab;
	}
	
	public GameObject GetEventReward() {
		GameObject coin = event_candy_prefab;
		// Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and each
		// reward has even odds.
		int randNum = Random.Range(0,2);
		if(randNum == 0)
			coin = event_hat_prefab;
		
		return coin;
	}
	
	/// <summary>
	/// Must add the same weights the bands use; otherwise the top of the range would fall outside
	/// every band, or some band would never be reached.
	/// </summary>
	private int GetTotalProbabilities(){
		int probablityTemp = bonusCoinProbability;
		probablityTemp += xpCoinProbability;
		probablityTemp += gaintCoinProbability;
		probablityTemp += giftCoinProbability;
		probablityTemp += showerCoinProbability;
		probablityTemp += rainbowCoinProbability;
		probablityTemp += bucksCoinProbability;
		probablityTemp += diamondCoinProbability;
		
		return probablityTemp;
	}
}
