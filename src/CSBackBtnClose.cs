using UnityEngine;

/// <summary>
/// On a dialog: Close() hides it and takes it off CSNavigation; the back key closes it while it
/// is the top screen.
/// </summary>
public class CSBackBtnClose : MonoBehaviour {

	/// <summary>
	/// Set when closing the dialog should give table taps back.
	/// </summary>
	public bool enableTap;

	void Update()
	{
		if (Input.GetKeyDown("escape") && CSNavigation.Instance.Top == gameObject)
		{
			Close();
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
		CSNavigation.Instance.Pop(gameObject);

		if (enableTap)
			FindObjectOfType<CSGameManager>().EnableDelayedTap();
	}
}
