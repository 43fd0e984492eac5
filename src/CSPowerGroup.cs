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

	public CSGUIManager gui_manager_ref;
	public CSCoin_Donater coinDen_manager_ref;
	public CSDozerController dozer_manager_ref;
	public CSKarmaParticlesManager particlesManager;

	bool karmaBtnsOut = false;

	/// <summary>
	/// The power buttons: each needs 33 power (the empty-bar sound plays when short); the walls and
	/// the dozer also need their unlock levels, and a dozer push or storm must end first.
	/// </summary>
	public void ThunderClicked()
	{
		if (gui_manager_ref.CanPerformKarma(true))
		{
			gui_manager_ref.PerformShake();
			particlesManager.ShowThunderEffect();
		}
	}

	public void WallsClicked()
	{
		if (CSGUIManager.GameLevel >= DConstants.WALLS_UNLOCK_LEVEL && gui_manager_ref.CanPerformKarma(true))
			coinDen_manager_ref.PlayWallsAnim();
	}

	public void DozerClicked()
	{
		if (CSGUIManager.GameLevel >= DConstants.DOZER_UNLOCK_LEVEL && !CSDozerController.IsDozerAnimPlaying && gui_manager_ref.CanPerformKarma(true))
			particlesManager.ShowDozerEffect(dozer_manager_ref.PlayDozerAnim());
	}

	public void StormClicked()
	{
		if (!CSDesertStorm.Instance.isStormPlaying && gui_manager_ref.CanPerformKarma(true))
			CSDesertStorm.Instance.PlayStorm();
	}

	/// <summary>
	/// Spends a rainbow coin to fill the power bar.
	/// </summary>
	public void RainbowClicked()
	{
		if (gui_manager_ref.FillPowerBar())
			CSHudUI.Instance.UpdateHudRainbowCoins(gui_manager_ref.RainbowCoinsAvailable, true);
	}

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
