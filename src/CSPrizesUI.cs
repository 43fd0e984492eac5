/*
 * The prize screen's root: it places the cell camera at a fixed spot on enable, refreshes the shop
 * stats on request, and closes on escape.
 */
using UnityEngine;

public class CSPrizesUI : MonoBehaviour {
    public Transform cells_camera;
    public CSShopStats statsController;

    public UIAnchor bgAnchor;

    void OnEnable()
    {
        cells_camera.localPosition = new Vector3(-4133, -2961, 0);
    }

    public void UpdateStats()
    {
        statsController.UpdateLabels(true, false, true, false);
    }

    public void CrossClick()
    {
       CSPrizesUIController.Instance.ClosePrizesUI();
    }

    void Update()
    {
        // The controller's LateUpdate can react to the same press, but ClosePrizesUI ignores the
        // second call.
        if (Input.GetKeyDown("escape"))
        {
            CrossClick();
        }
    }
}
