/*
 * Drives the popup shown when the slot machine runs out of spins. A free spin can be earned
 * through an ad video, or the player can be sent to the shop. Escape, the close button and a
 * granted spin all hide the popup and turn the slot screen's back action on again.
 */
using UnityEngine;

public class CSBuyBucksUI : MonoBehaviour {
	CSHudUI hudController;
	CSSlotUI slotScript;
	public GameObject menuUI_;
	public UILabel videoLabel;

	/// <summary>
	/// Must run before any click handler, because they all use the stored references. It also hides
	/// the message label by disabling it and zeroing its alpha.
	/// </summary>
	public void SetHudRef( CSHudUI hudRef_, CSSlotUI slotRef_ )
	{
		hudController = hudRef_;
		slotScript = slotRef_;

		videoLabel.enabled = false;
		videoLabel.gameObject.GetComponent<UILabel>().alpha = 0;
	}

	public void FreeSpinClicked()
	{
		if( CSAdsManager.Instance.IsVideoAvailable( VideoRewardType.SlotSpin ) )
		{
			CSAdsManager.Instance.PlayVideo( videoLabel.gameObject, VideoRewardType.SlotSpin, this.gameObject, "FreeSpinAwarded" );
		}
		else
		{
			// Shows the message and restarts the label's alpha tween from its start, so it replays
			// on every failed click.
			videoLabel.enabled = true;
			videoLabel.text = "No Videos available!";
			TweenAlpha tAlpha = videoLabel.gameObject.GetComponent<TweenAlpha> ();
			tAlpha.ResetToBeginning ();
			tAlpha.enabled = true;
		}
	}

	public void BuyMoreClicked()
	{
		CSSoundManager.Instance.UpdateMusic( MusicType.BG_MUSIC_GAME );
		CSSlotUIController.Instance.CloseSlotMachine( true );
		gameObject.SetActive( false );
		hudController.OpenShop( hudController.menuUI );
		menuUI_.SetActive( false );
	}

	#region keyboard
	void Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			CrossClick();
		}
	}
	#endregion

	public void FreeSpinAwarded()
	{
		slotScript.UpdateSpinBtnLbl ();
		CrossClick ();
	}

	public void CrossClick()
	{
		gameObject.SetActive( false );
		slotScript.backEnabled = true;
	}
}
