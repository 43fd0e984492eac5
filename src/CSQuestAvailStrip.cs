using UnityEngine;

/// <summary>
/// HUD badge with the number of quest cells the player can unlock; hidden at 0.
/// </summary>
public class CSQuestAvailStrip : MonoBehaviour {

	public UILabel countLbl;
	public GameObject badge;

	public void UpdateUpgradeAvail(int count)
	{
		countLbl.text = count.ToString();
		badge.SetActive(count > 0);
	}
}
