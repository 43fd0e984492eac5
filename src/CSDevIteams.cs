/*
 * Dev panel for changing the currency or progress value picked in a popup list. Plus and minus
 * buttons set a step amount, and award adds that step to the chosen value on the GUI manager and
 * shows the result.
 */
using UnityEngine;

public class CSDevIteams : MonoBehaviour
{

	public UIPopupList itemPopup;
	public UILabel updateAmountLbl, curAmountLbl;
	
	public int updateAmount = 1;
	
	void OnEnable()
	{
		updateAmount = 1;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void ItemChanged()
	{
		UpdateCurrentLbl(false);
	}
	
	/// <summary>
	/// Matches the popup text exactly, and an unlisted value leaves amount at 0. With addAmount
	/// false it only reads, so ItemChanged just refreshes the label.
	/// </summary>
	void UpdateCurrentLbl(bool addAmount)
	{
		int amount = 0;
		
		if(itemPopup.value == "Coins")
		{
			if(addAmount)
				CSGUIManager.Instance.CoinsAvailable += updateAmount;

			amount = CSGUIManager.Instance.CoinsAvailable;
		}
		else if(itemPopup.value == "Diamonds")
		{
			if(addAmount)
				CSGUIManager.Instance.DiamondsAvailable += updateAmount;

			amount = CSGUIManager.Instance.DiamondsAvailable;
		}
		else if(itemPopup.value == "Bucks")
		{
			if(addAmount)
				CSGUIManager.Instance.BucksAvailable += updateAmount;

			amount = CSGUIManager.Instance.BucksAvailable;
		}
		else if(itemPopup.value == "Rainbow")
		{
			if(addAmount)
				CSGUIManager.Instance.RainbowCoinsAvailable += updateAmount;

			amount = CSGUIManager.Instance.RainbowCoinsAvailable;
		}
		else if(itemPopup.value == "Level")
		{
			if(addAmount)
				CSGUIManager.GameLevel += updateAmount;

			amount = CSGUIManager.GameLevel;
		}
		else if(itemPopup.value == "Exp")
		{
			if(addAmount)
				CSGUIManager.Instance.LevelUpCurProgress += updateAmount;

			amount = CSGUIManager.Instance.LevelUpCurProgress;
		}
				
		curAmountLbl.text = amount.ToString();
	}
	
	public void IncreaseClick()
	{
		updateAmount++;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void DecreaseClick()
	{
		// The step can go below zero, and award then subtracts; for example, a step of -3 turns 10
		// coins into 7.
		updateAmount--;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void AwardClick()
	{
		UpdateCurrentLbl(true);
	}
}
