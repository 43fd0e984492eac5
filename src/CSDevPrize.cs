/*
 * Dev panel for prize scores. Two popup lists choose a prize type and a color, and the current
 * score is read from the prizes manager. Award changes that one score by a signed step amount, and
 * award-all applies the step to every prize and color pair. Spawn passes the raw popup texts to
 * the coin donater to drop the chosen gift.
 */
using UnityEngine;

public class CSDevPrize : MonoBehaviour
{
	
	public UIPopupList prizePopup, colorPopup;
	public UILabel updateAmountLbl, curAmountLbl;

	public int updateAmount = 1;
	
	void OnEnable()
	{
		updateAmount = 1;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void PrizeChanged()
	{
		UpdateCurrent();
	}
	public void ColorChanged()
	{
		UpdateCurrent();
	}
	
	void UpdateCurrent()
	{
		int amount = CSPrizesManager.Instance.GetPrizeScore(GetPrizeType(), GetColor());
		
		curAmountLbl.text = amount.ToString();
	}
	
	public void IncreaseClick()
	{
		updateAmount++;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void DecreaseClick()
	{
		updateAmount--;
		updateAmountLbl.text = updateAmount.ToString();
	}
	
	public void AwardClick()
	{
		// A zero step would change nothing, so it returns before calling the manager.
		if(updateAmount == 0)
			return;

		if(updateAmount > 0)
		{
			CSPrizesManager.Instance.UpdatePrizesScore(GetPrizeType(), GetColor(), UpdationType.Addition, updateAmount, true);
		}
		else
		{
			CSPrizesManager.Instance.UpdatePrizesScore(GetPrizeType(), GetColor(), UpdationType.Subtraction, updateAmount, true);
		}

		UpdateCurrent();
	}

	/// <summary>
	/// Compares the popup text with each enum name in turn; text that matches none falls back to
	/// Pyramid.
	/// </summary>
	PrizeType GetPrizeType()
	{
		if(prizePopup.value == PrizeType.Pyramid.ToString())
			return PrizeType.Pyramid;
		
		if(prizePopup.value == PrizeType.PrincesCap.ToString())
			return PrizeType.PrincesCap;
		
		if(prizePopup.value == PrizeType.Heart.ToString())
			return PrizeType.Heart;
		
		if(prizePopup.value == PrizeType.Ring.ToString())
			return PrizeType.Ring;
		
		if(prizePopup.value == PrizeType.Sword.ToString())
			return PrizeType.Sword;
		
		if(prizePopup.value == PrizeType.Helmet.ToString())
			return PrizeType.Helmet;
		
		if(prizePopup.value == PrizeType.Chalice.ToString())
			return PrizeType.Chalice;
		
		if(prizePopup.value == PrizeType.RegalChair.ToString())
			return PrizeType.RegalChair;
		
		if(prizePopup.value == PrizeType.BagOfGold.ToString())
			return PrizeType.BagOfGold;

		if(prizePopup.value == PrizeType.Dragon.ToString())
			return PrizeType.Dragon;

		return PrizeType.Pyramid;
	}

	PrizeColorType GetColor()
	{
		if(colorPopup.value == PrizeColorType.Red.ToString())
			return PrizeColorType.Red;
		
		if(colorPopup.value == PrizeColorType.Green.ToString())
			return PrizeColorType.Green;
		
		if(colorPopup.value == PrizeColorType.Yellow.ToString())
			return PrizeColorType.Yellow;

		// Any text that isn't Red, Green or Yellow gives Blue.
		return PrizeColorType.Blue;
	}

	public void SpawnClick()
	{
		CSCoin_Donater coinDen_manager_ref = FindObjectOfType<CSCoin_Donater>();
		coinDen_manager_ref.SpawnDevGift(prizePopup.value, colorPopup.value);
	}

	public void AwardAllClick()
	{
		if(updateAmount == 0)
			return;
		
		UpdationType updation = UpdationType.Addition;
		if (updateAmount < 0)
			updation = UpdationType.Subtraction;
		
		// Casts 0–9 and 0–3 to the enums, so it updates 10 × 4 = 40 prize and color pairs and
		// relies on both enums starting at 0 with no gaps.
		for (int i = 0; i < 10; i++)
		{
			PrizeType pri = (PrizeType)i;

			for (int j = 0; j < 4; j++)
			{
				PrizeColorType col = (PrizeColorType)j;
				CSPrizesManager.Instance.UpdatePrizesScore(pri, col, updation, updateAmount, true);
			}
		}
	}
}
