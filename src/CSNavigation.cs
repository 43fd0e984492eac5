using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stack of the open screens: a screen is pushed when it opens and popped when it closes, and the
/// last one pushed is the top screen that the back key closes.
/// </summary>
public class CSNavigation : MonoBehaviour {

	public static CSNavigation Instance;

	/// <summary>
	/// The quit dialog, which the back key opens when no screen is open.
	/// </summary>
	public GameObject quitUI;

	List<GameObject> screens = new List<GameObject>();
	float lastPopTime = -1;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		// A screen closed by this same key press does not count as "no screen open".
		if (Input.GetKeyDown("escape") && screens.Count == 0 && lastPopTime != Time.time)
		{
			quitUI.SetActive(true);
			Push(quitUI);
			// No table taps behind the dialog; its close gives them back.
			FindObjectOfType<CSGameManager>().tableTapEnabled = false;
		}
	}

	/// <summary>
	/// A screen already on the stack is moved to the top, so it is never listed twice.
	/// </summary>
	public void Push(GameObject screen)
	{
		screens.Remove(screen);
		screens.Add(screen);
	}

	public void Pop(GameObject screen)
	{
		screens.Remove(screen);
		lastPopTime = Time.time;
	}

	/// <summary>
	/// The screen pushed last, or null when none is open.
	/// </summary>
	public GameObject Top
	{
		get	{ return screens.Count > 0 ? screens[screens.Count - 1] : null; }
	}
}
