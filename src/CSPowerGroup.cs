using UnityEngine;

/// <summary>
/// The HUD's table-power group: the power bar, and the karma buttons (walls, dozer and the
/// others) that slide out of the HUD. The buttons themselves call CSGUIManager.PerformShake,
/// CSCoin_Donater.PlayWallsAnim, CSDozerController.PlayDozerAnim and CSDesertStorm.PlayStorm.
/// </summary>
public class CSPowerGroup : MonoBehaviour {

	public UISlider powerBar;

	public UISprite wallsBtnSprite;
	public UISprite dozerBtnSprite;
	public string wallsSprite = "Walls";
	public string dozerSprite = "Dozer";
	public string lockedSprite = "Locked";

	/// <summary>
	/// Moves the karma buttons between karmaBtnsInPos and karmaBtnsOutPos.
	/// </summary>
	public TweenPosition karmaBtnsTween;
	public Vector3 karmaBtnsInPos;
	public Vector3 karmaBtnsOutPos;

	bool karmaBtnsOut = false;

	/// <summary>
	/// Power is out of 100; the bar is full at 100 or more.
	/// </summary>
	public void UpdateShakeProgress(float cur)
	{
		powerBar.value = Mathf.Min(cur, 100f) / 100f;
	}

	/// <summary>
	/// The walls and dozer buttons show the locked sprite below their unlock levels.
	/// </summary>
	public void UpdateKarmaBtnSprites()
	{
		wallsBtnSprite.spriteName = CSGUIManager.GameLevel < DConstants.WALLS_UNLOCK_LEVEL ? lockedSprite : wallsSprite;
		dozerBtnSprite.spriteName = CSGUIManager.GameLevel < DConstants.DOZER_UNLOCK_LEVEL ? lockedSprite : dozerSprite;
	}

	/// <summary>
	/// The power button: slides the karma buttons out, or back in when they are out.
	/// </summary>
	public void PowerBtnClicked()
	{
		SlideKarmaBtns(!karmaBtnsOut);
	}

	public void MoveKarmaBtnsInIfOut()
	{
		if (karmaBtnsOut)
			SlideKarmaBtns(false);
	}

	void SlideKarmaBtns(bool toOut)
	{
		karmaBtnsOut = toOut;
		karmaBtnsTween.from = toOut ? karmaBtnsInPos : karmaBtnsOutPos;
		karmaBtnsTween.to = toOut ? karmaBtnsOutPos : karmaBtnsInPos;
		karmaBtnsTween.ResetToBeginning();
		karmaBtnsTween.PlayForward();
	}
}
