/*
 * Opens the wheel screen by instantiating its prefab under this object and pushing it onto
 * navigation, with table taps and the table camera turned off. A close request is ignored while a
 * spin is running; otherwise it destroys the instance, turns the table camera back on and shows
 * the menu UI.
 */
using UnityEngine;

public class CSWheel : MonoBehaviour
{
	public GameObject wheelPrefab;
	public static bool IsWheelSpinning;

	GameObject wheelUI;

	public GameObject menuUI;

	public static CSWheel Instance=null;

	void Awake()
	{
		Instance = this;
	}

	static CSGameManager game_manager_ref_;
	CSGameManager game_manager
	{
		get
		{
			// The Unity null check also finds the manager again after the cached one has been
			// destroyed.
			if (! game_manager_ref_)
			{
				game_manager_ref_ = GameObject.FindObjectOfType<CSGameManager> ();
			}
			return game_manager_ref_;
		}
	}

	public void OpenWheel()
	{
        game_manager.tableTapEnabled = false;

		wheelUI = GameObject.Instantiate (wheelPrefab);
		wheelUI.transform.parent = gameObject.transform;

		wheelUI.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		wheelUI.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);

		CSNavigation.Instance.Push(wheelUI);

		// Hide table:
		CSHudUI.TableCamera.enabled = false;
	}

	public void CloseWheel()
	{
		if(IsWheelSpinning)
			return;

		CSNavigation.Instance.Pop(wheelUI);

		Destroy (wheelUI);
		
		Resources.UnloadUnusedAssets ();
		
		CSHudUI.TableCamera.enabled = true;

        menuUI.SetActive(true);

        CSNavigation.Instance.Push(menuUI);
    }
}
