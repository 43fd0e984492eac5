/*
 * Runs the upgrades screen, which shows one of two tables of CSUpgradeCell controllers and swaps
 * between them with a tab toggle. Enabling the screen always returns it to the special coins
 * table. Each switch scrolls the cells camera back to its start, makes the active table its drag
 * bounds and replays the tab tween.
 */
using UnityEngine;

public class CSUpgradesUI : MonoBehaviour
{
	public GameObject previousUI;

	public GameObject cellsCamera;
	Vector3 camPos;

	// Two tables:
	public GameObject specialCoinsTable;
	public GameObject specialUpgradesTable;

	// list of buttons
	public CSUpgradeCell[] specialCoinControllers;
	public CSUpgradeCell[] specialUpgradeControllers;

	bool showSpecialCoins = true;



	public GameObject specialCoinTab;
	public GameObject specialUpgradesTab;
	public TweenScale tabAnim;

    void Awake ()
	{
		// Saved once so that UpdateTable can move the cells camera back to its starting spot
		// whenever the table changes.
		camPos = cellsCamera.transform.localPosition;
    }

    private void OnEnable ()
	{
        showSpecialCoins = true;

        UpdateTable ();
        UpdateTabBtns ();
    }

    public CSUpgradeCell[] GetSpecialCoinControllers ()
	{
		return specialCoinControllers;
	}
	
	public CSUpgradeCell[] GetSpecialUpgradeControllers ()
	{
		return specialUpgradeControllers;
    }

    #region Table:
    void UpdateTable ()
	{
        SpringPosition spring = cellsCamera.GetComponent<SpringPosition>();
        // A running spring would keep moving the camera after the reset below, so it is stopped
        // first.
        if (spring)
            spring.enabled = false;
		cellsCamera.transform.localPosition = camPos;
		cellsCamera.GetComponent<UIDraggableCamera>().rootForBounds = showSpecialCoins ? specialCoinsTable.transform : specialUpgradesTable.transform;
		specialCoinsTable.SetActive (showSpecialCoins);
		specialUpgradesTable.SetActive (!showSpecialCoins);
    }
    #endregion Table:

    #region Main:

    public void CrossClicked ()
	{
		gameObject.SetActive (false);

		CSNavigation.Instance.Pop(gameObject);

		// With no previous screen, control goes back to the game, and its tap input is enabled
		// again.
		if (previousUI)
		{
			previousUI.SetActive (true);
			CSNavigation.Instance.Push(previousUI);
		}
		else
		{
			FindObjectOfType<CSGameManager> ().EnableDelayedTap ();
		}
		
		Resources.UnloadUnusedAssets ();
	}

	public void UpdateAllCells ()
	{
        // Only the cells of the table now shown are refreshed.
        CSUpgradeCell[] cellControllers = showSpecialCoins ? specialCoinControllers : specialUpgradeControllers;
        foreach (CSUpgradeCell item in cellControllers)
            item.UpdateCell();
    }
    #endregion Main:

    #region OLD_TABS:
    public void TaggleClicked ()
	{
		showSpecialCoins = !showSpecialCoins;

		UpdateTabBtns ();
		UpdateTable ();
		UpdateAllCells ();
	}

	void UpdateTabBtns ()
	{
		specialCoinTab.SetActive (showSpecialCoins);
		specialUpgradesTab.SetActive (!showSpecialCoins);

		tabAnim.ResetToBeginning ();
		tabAnim.enabled = true;
    }
    #endregion OLD_TABS:
}
