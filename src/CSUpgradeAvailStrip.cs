using UnityEngine;

/// <summary>
/// HUD badge with the number of upgrades the player can afford; hidden at 0.
/// </summary>
public class CSUpgradeAvailStrip : MonoBehaviour {

	public UILabel countLbl;
	public GameObject badge;

	public void UpdateUpgradeAvail(int count)
	{
		countLbl.text = count.ToString();
		badge.SetActive(count > 0);
	}
}
