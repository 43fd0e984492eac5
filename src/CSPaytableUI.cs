/*
 * Closes the paytable popup on escape or its close button by destroying it, re-enabling the slot
 * screen's back action and unloading unused assets.
 */
using UnityEngine;

public class CSPaytableUI : MonoBehaviour {
	CSSlotUI slotScript;

	public void SetSlotRef( CSSlotUI slotRef_ )
	{
		slotScript = slotRef_;
	}

	#region keyboard
	void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			CrossClick();
		}
	}
	#endregion

	public void CrossClick()
	{
		Destroy( gameObject );

		slotScript.backEnabled = true;

		Resources.UnloadUnusedAssets ();
	}
}
