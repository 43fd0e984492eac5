using UnityEngine;

/// <summary>
/// HUD badge with a count of things the player can do now; hidden at 0.
/// </summary>
public class CSAvailStrip : MonoBehaviour {

	public UILabel countLbl;
	public GameObject badge;

	public void UpdateUpgradeAvail(int count)
	{
		countLbl.text = count.ToString();
		badge.SetActive(count > 0);
	}
}
