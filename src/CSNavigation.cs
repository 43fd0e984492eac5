using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stack of the open screens: a screen is pushed when it opens and popped when it closes, and the
/// last one pushed is the top screen that the back key closes.
/// </summary>
public class CSNavigation : MonoBehaviour {

	public static CSNavigation Instance;

	List<GameObject> screens = new List<GameObject>();

	void Awake()
	{
		Instance = this;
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
	}

	/// <summary>
	/// The screen pushed last, or null when none is open.
	/// </summary>
	public GameObject Top
	{
		get	{ return screens.Count > 0 ? screens[screens.Count - 1] : null; }
	}
}
