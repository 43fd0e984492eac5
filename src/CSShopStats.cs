/*
 * Shows the player's coin, rainbow coin, buck and diamond totals, read from the scene's
 * CSGUIManager, and can play a bounce tween on each label. UpdateLabelsWithMoveAnim starts an icon
 * sliding for each chosen currency. The matching AnimComplete method hides that icon and refreshes
 * the labels with a bounce for that one currency only.
 */
using UnityEngine;

public class CSShopStats : MonoBehaviour
{
	public UILabel coinsCount;
	public TweenScale coinsAnim;
	
	public UILabel rainbowCount;
	public TweenScale rainbowAnim;
	
	public UILabel bucksCount;
	public TweenScale bucksAnim;
	
	public UILabel diamondCount;
	public TweenScale diamondAnim;

	public TweenPosition coinMoveAnim;
	public TweenPosition buckMoveAnim;
	public TweenPosition diamondMoveAnim;
	public TweenPosition rainbowMoveAnim;

	private static CSGUIManager gui_manager_ref_;

	void OnEnable()
	{
		// The four slide icons are hidden so that a reopened panel shows none left over from an
		// earlier slide; only the coin one is tested before all four are used.
		if(coinMoveAnim)
		{
			coinMoveAnim.gameObject.SetActive(false);
			buckMoveAnim.gameObject.SetActive(false);
			diamondMoveAnim.gameObject.SetActive(false);
			rainbowMoveAnim.gameObject.SetActive(false);
		}

		// On each enable, the labels refresh with no bounce and no sound.
		UpdateLabels(false, false, false, false);
	}

	public void UpdateLabels(bool playCoin, bool playRainbow, bool playBucks, bool playDiamonds)
	{
		coinsCount.text = gui_manager.CoinsAvailable.ToString();
		rainbowCount.text = gui_manager.RainbowCoinsAvailable.ToString();
		bucksCount.text= gui_manager.BucksAvailable.ToString();
		diamondCount.text= gui_manager.DiamondsAvailable.ToString();

		if(playCoin)
		{
			// Rewinding before enabling lets the bounce play again even after an earlier run has
			// finished.
			coinsAnim.ResetToBeginning();
			coinsAnim.enabled = true;
		}

		if(playRainbow)
		{
			rainbowAnim.ResetToBeginning();
			rainbowAnim.enabled = true;
		}
		
		if(playBucks)
		{
			bucksAnim.ResetToBeginning();
			bucksAnim.enabled = true;
		}
		
		if(playDiamonds)
		{
			diamondAnim.ResetToBeginning();
			diamondAnim.enabled = true;
		}


		// One bounce sound plays per call, however many labels bounce.
		if(playCoin || playRainbow || playBucks || playDiamonds)
		{
			//play bounce sound
			CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_stats_bounce);

		}
	}

	public void UpdateLabelsWithMoveAnim(bool playCoin, bool playRainbow, bool playBucks, bool playDiamonds)
	{
		if(playCoin)
		{
			coinMoveAnim.gameObject.SetActive(true);
			coinMoveAnim.ResetToBeginning();
			coinMoveAnim.enabled = true;
		}
		
		if(playRainbow)
		{
			rainbowMoveAnim.gameObject.SetActive(true);
			rainbowMoveAnim.ResetToBeginning();
			rainbowMoveAnim.enabled = true;
		}
		
		if(playBucks)
		{
			buckMoveAnim.gameObject.SetActive(true);
			buckMoveAnim.ResetToBeginning();
			buckMoveAnim.enabled = true;
		}
		
		if(playDiamonds)
		{
			diamondMoveAnim.gameObject.SetActive(true);
			diamondMoveAnim.ResetToBeginning();
			diamondMoveAnim.enabled = true;
		}
		//Play slide sound
		CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_stats_slide);

	}

	public void CoinAnimComplete()
	{
		coinMoveAnim.gameObject.SetActive(false);
		UpdateLabels(true, false, false, false);
	}

	public void BucksAnimComplete()
	{
		buckMoveAnim.gameObject.SetActive(false);
		UpdateLabels(false, false, true, false);
	}

	public void DiamondAnimComplete()
	{
		diamondMoveAnim.gameObject.SetActive(false);
		UpdateLabels(false, false, false, true);
	}

	public void RainbowAnimComplete()
	{
		rainbowMoveAnim.gameObject.SetActive(false);
		UpdateLabels(false, true, false, false);
	}

	private CSGUIManager gui_manager
	{
		get
		{
			// Cached in a static field shared by every CSShopStats. The field is searched again
			// only when it is empty or the cached manager has been destroyed, which Unity's object
			// test treats as false.
			if(!gui_manager_ref_) gui_manager_ref_ = FindObjectOfType<CSGUIManager>( );
			return gui_manager_ref_;
		}
	}
}
