using UnityEngine;

public class CSPrizesUIController : MonoBehaviour {
    public static CSPrizesUIController Instance;
    public GameObject prizesPrefab;
    public CSGameManager game_manager_ref_;
    public Camera sourceCam;
    public GameObject previousUI;
    GameObject prizesUI;
    bool isBackBtnEnabled;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Disables table taps and the table camera while the prizes screen is open; ClosePrizesUI
    /// restores both.
    /// </summary>
    public void OpenPrizesUI(GameObject prev_)
    {
        previousUI = prev_;
        game_manager_ref_.tableTapEnabled = false;
        prizesUI = Instantiate(prizesPrefab);
        prizesUI.transform.parent       = this.gameObject.transform;
        prizesUI.transform.localScale  = new Vector3(1, 1, 1);
        prizesUI.transform.localPosition = new Vector3(0, 0, 0);
        CSNavigation.Instance.Push(prizesUI);
        CSPrizesUI p_ui = prizesUI.GetComponent<CSPrizesUI>();
        // The spawned prefab's viewport and anchor have to be pointed at this scene's camera.
        p_ui.cells_camera.GetComponent<UIViewport>().sourceCamera = sourceCam;
        p_ui.bgAnchor.uiCamera = sourceCam;
        CSHudUI.TableCamera.enabled = false;
    }

    /// <summary>
    /// The screen's back key and this controller's can both call this on one press; only the
    /// first closes the screen.
    /// </summary>
    public void ClosePrizesUI()
    {
        if (!prizesUI) return;
        CSNavigation.Instance.Pop(prizesUI);
        Destroy(prizesUI);
        prizesUI = null;
        // Frees assets only the destroyed screen was using.
        Resources.UnloadUnusedAssets();
       CSHudUI.TableCamera.enabled = true;

        // Returns to the screen it was opened from; table taps are only re-enabled when there was
        // none.
        if (previousUI)
        {
            CSNavigation.Instance.Push(previousUI);
            previousUI.SetActive(true);
            previousUI = null;
        }
        else
        {
            game_manager_ref_.EnableDelayedTap();
        }
    }

    /// <summary>
    /// Called by name from the popup's show and hide callbacks.
    /// </summary>
    public void EnableBackBtn()
    {
        isBackBtnEnabled = true;
    }

    public void DisableBackBtn()
    {
        isBackBtnEnabled = false;
    }

    /// <summary>
    /// After every Update, so the screen that the close returns to does not take the same key press.
    /// </summary>
    void LateUpdate()
    {
        if (isBackBtnEnabled&&Input.GetKeyDown("escape"))
        {
            ClosePrizesUI();
        }
    }
}
