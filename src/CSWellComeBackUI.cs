/*
 * Welcome-back dialog that fills in the coins earned offline, the offline and online regen timings
 * and the regen limit. It also shows a random cartoon animal and blocks table taps while it is
 * open.
 */
using UnityEngine;
using System;

public class CSWBInfoModel
{

}

public class CSWellComeBackUI : MonoBehaviour {

	public UILabel offlineCoinsGained;
	public UILabel min;
	public UILabel sec;
	public UILabel regenLimit;
	public UISprite animal;
	public GameObject christmasItem;

	public CSGameManager game_manager_ref;
	public CSGUIManager guiManager_ref;

	public void ShowWellcomebackUI()
	{
		gameObject.SetActive(true);

		christmasItem.SetActive(CSEventManager.Instance.IsEventAwardValid());

		RandomizeAnimal();
		int coinsGained = guiManager_ref.while_ofline_coin_gained;
		string str = coinsGained.ToString();

		// When no coins were gained because the player was already at or above the regen limit, it
		// shows "Regen Limit Full" in a smaller font instead of 0.
		if(coinsGained == 0 && guiManager_ref.CoinsAvailable >= guiManager_ref.RegenLimit)
		{
			offlineCoinsGained.fontSize = 22;
			str = "Regen Limit Full";
		}
		else
		{
			offlineCoinsGained.fontSize = 40;
		}

		offlineCoinsGained.text = str;

		// Each upgrade level takes one minute off 10; for example level 3 gives "07 Min.". The
		// leading "0" assumes minutes stays between 0 and 9.
		int minutes = 10 - CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.OfflineRegenTimer);
		min.text = "0" + minutes + " Min.";
		sec.text = CSUpgradesManager.Instance.GetOnlineTimerDuration(-1) + " Sec.";

		regenLimit.text = guiManager_ref.RegenLimit + " Coins";

		// Disable Table tap
		game_manager_ref.tableTapEnabled = false;
	}

	void RandomizeAnimal()
	{
		// width height

		int[,] size = {{123, 128}, {105, 128}, {124, 128}, {128, 122}, {124, 128}, {127, 128},
			{128, 128}, {108, 128}, {59, 128}, {81, 128}, {128, 128}};

		// The upper bound is exclusive, giving 0–10, which matches the 11 rows of size and the
		// sprite names cartoon_0 to cartoon_10.
		int animal_number = UnityEngine.Random.Range(0, 11);

		animal.spriteName = "cartoon_"+ animal_number;

		// Each row of size holds the width, then the height, for the sprite with the same number.
		animal.width = size[animal_number, 0];
		animal.height = size[animal_number, 1];
	}

	public void CrossClicked()
	{
		gameObject.GetComponent<CSBackBtnClose>().Close();
	}

	public void InfoClicked()
	{
		string str = "You can increase coin regeneration rates from upgrades menu.\nRegen limit can be increased by leveling up.";
		CSPopUpUI.Instance.Show("Regeneration Rates!", str, false, gameObject, null, null);
	}

	public void AnimalClicked()
	{
		CSSoundManager.Instance.PlaySoundEffect(SFXType.Sheep);
	}

}
