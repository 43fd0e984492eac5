/*
 * Quit confirmation dialog: on open it shows the event item only while the event award is valid;
 * it closes through its back-button helper and can quit the app or open the more-games page.
 */
using UnityEngine;

public class CSQuitUI : MonoBehaviour {

	public GameObject christmasItem;
	public string moreGamesUrl = "https://play.google.com/store/apps/developer?id=Example+Games";

	void OnEnable()
	{
		christmasItem.SetActive(CSEventManager.Instance.IsEventAwardValid());
	}

	public void CrossClick()
	{
		gameObject.GetComponent<CSBackBtnClose>().Close();
	}

	public void OkClick()
	{
		// Writes preferences to disk before quitting, so pending values aren't lost.
		PlayerPrefs.Save();
		Application.Quit();
	}

	public void MoreGamesClick()
	{
		Application.OpenURL(moreGamesUrl);
	}
	
}
