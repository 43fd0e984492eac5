/*
 * Dev panel that shows the game manager's dropped-coin count and changes it by a step amount set
 * with plus and minus buttons.
 */
using UnityEngine;

public class CSDevScore : MonoBehaviour
{
	public UILabel updateAmountLbl, curAmountLbl;
	
	public int updateAmount = 1;
	CSGameManager manager;

	void OnEnable()
	{
		// Looked up on the first enable and reused on later ones.
		if(manager == null)
			manager = FindObjectOfType<CSGameManager>();

		updateAmount = 1;
		updateAmountLbl.text = updateAmount.ToString();
		UpdateCurrentLbl();
	}
	
	void UpdateCurrentLbl()
	{
		curAmountLbl.text = manager.numCoinsDropped.ToString();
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
		manager.UpdateCoinsDroppedCount(updateAmount);
		UpdateCurrentLbl();
	}
}
