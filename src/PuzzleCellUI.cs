/*
 * Shows the assigned unlock panel when this object receives NGUI's OnClick.
 */
using UnityEngine;

public class PuzzleCellUI : MonoBehaviour {

	public GameObject unlockUI;

	void OnClick()
	{
		unlockUI.SetActive(true);
	}
}
