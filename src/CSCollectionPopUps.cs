/*
 * Runs four families of floating pop-ups (coin, prize, special and event), each a prefilled array
 * of scene objects picked by index. Each pop-up goes through the same cycle. A Show method
 * activates it, sets its alpha back to 1 and restarts its scale and position tweens. The matching
 * ReachedTop method then restarts its alpha tween, and the matching AlphaFinished method
 * deactivates it. Only coin pop-ups share the currentPopUp state, so one coin pop-up shows at a
 * time. Prize pop-ups also raise a prize box with a fresh hearts effect, and a timer hides the box
 * once it reports reaching the top.
 */
using UnityEngine;

public class CSCollectionPopUps : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so the last instance to wake wins, and callers must not use it before
	/// then.
	/// </summary>
	public static CSCollectionPopUps Instance;
	/// <summary>
	/// The coin type now on screen. AlphaFinished resets it to None, which is what lets the same
	/// type be shown again.
	/// </summary>
	CoinPopUp currentPopUp = CoinPopUp.None;
	public GameObject[] CoinPopUps;
	public GameObject[] PrizePopUps;
	public GameObject[] SpecialPopUps;
	public GameObject[] EventPopUps;

	public GameObject prizeBox;
	public GameObject eventParticles;

	public GameObject presentBoxHeartsPrefab;

	GameObject heartsEffect;


	/// <summary>
	/// Seconds the prize box stays up after PrizeBoxReachedTop before DelayedDisable hides it.
	/// </summary>
	float delay = 3.5f;

	void Awake()
	{
		Instance = this;
	}

	public void ShowCoinPopUp(CoinPopUp coinType_)
	{
		// Asking for the type already showing does nothing, so repeated calls don't restart its
		// animation.
		if(coinType_ == currentPopUp)
			return;

		currentPopUp = coinType_;

		// Hides every coin pop-up first, so a new type replaces the previous one instead of
		// overlapping it.
		for(int i=0; i<CoinPopUps.Length; ++i)
			CoinPopUps[i].SetActive(false);

		// Indexed by the enum's numeric value, so CoinPopUps must be ordered like CoinPopUp.
		GameObject popUp = CoinPopUps[(int)coinType_];
		popUp.SetActive(true);

		UITweener tween = popUp.GetComponent<TweenAlpha>();
		// Stops any fade still running; otherwise it would keep lowering the alpha that is set
		// back to 1 next.
		tween.enabled = false;

		popUp.GetComponent<UISprite>().alpha = 1.0f;

		tween = popUp.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.enabled = true;

		tween = popUp.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}

	// When tweening position reached it's limit
	public void CoinPopUpReachedTop(GameObject obj)
	{
		UITweener tween = obj.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}

	// When alpha is reduced to 0
	public void AlphaFinished(GameObject obj)
	{
		obj.SetActive(false);
		currentPopUp = CoinPopUp.None;
	}
	
	public void ShowPrizePopUp(int colorIndex)
	{
		// Cancels a pending hide left by an earlier prize, so it can't hide the box this new prize
		// is raising.
		CancelInvoke("DelayedDisable");

		ShowPrizeBox();

		GameObject popUp = PrizePopUps[colorIndex];
		popUp.SetActive(true);
		
		UITweener tween = popUp.GetComponent<TweenAlpha>();
		tween.enabled = false;
		
		popUp.GetComponent<UILabel>().alpha = 1.0f;
		
		tween = popUp.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.enabled = true;
		
		tween = popUp.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}

	// When tweening position reached it's limit
	public void PrizePopUpReachedTop(GameObject obj)
	{
		UITweener tween = obj.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}
	
	// When alpha is reduced to 0
	public void PrizeAlphaFinished(GameObject obj)
	{
		obj.SetActive(false);
	}
	
	void ShowPrizeBox()
	{
		// Keeps one hearts effect at a time by destroying the old one before a new one is made.
		if (heartsEffect) {
			Destroy (heartsEffect);		
		}
		heartsEffect = Instantiate(presentBoxHeartsPrefab);
		heartsEffect.transform.parent = prizeBox.transform;
		heartsEffect.transform.localPosition = new Vector3(0, -2.86f, 0);
		prizeBox.SetActive (true);
		// Puts the box back at its start point before the position tween restarts.
		prizeBox.transform.localPosition = new Vector3(0, 2.34f, -9.7f);
		TweenPosition tp = prizeBox.GetComponent<TweenPosition>();
		tp.ResetToBeginning();
		tp.enabled = true;
	}
	
	// When tweening position reached it's limit
	public void PrizeBoxReachedTop()
	{
		Invoke ("DelayedDisable", this.delay);
	}
	
	void DelayedDisable()
	{
		prizeBox.SetActive(false);
	}
	
	// Special Prizes

	public void ShowSpecialPopUp(ObjTags specialTag)
	{
		// Tag values sit 2 above array positions. For example, a tag whose value is 2 picks
		// SpecialPopUps[0], and one whose value is 5 picks SpecialPopUps[3].
		int index = (int)specialTag - 2;

		GameObject popUp = SpecialPopUps[index];
		popUp.SetActive(true);
		
		UITweener tween = popUp.GetComponent<TweenAlpha>();
		tween.enabled = false;

		// A special pop-up may carry a label, a sprite or both, and whichever exists gets full
		// alpha.
		if(popUp.GetComponent<UILabel>())
		popUp.GetComponent<UILabel>().alpha = 1.0f;

		if(popUp.GetComponent<UISprite>())
		popUp.GetComponent<UISprite>().alpha = 1.0f;

		tween = popUp.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.enabled = true;
		
		tween = popUp.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}
	
	// When tweening position reached it's limit
	public void SpecialPopUpReachedTop(GameObject obj)
	{
		UITweener tween = obj.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}
	
	// When alpha is reduced to 0
	public void SpecialAlphaFinished(GameObject obj)
	{
		obj.SetActive(false);
	}

	//Events

	public void ShowEventPopUp(int wishIndex)
	{
		GameObject popUp = EventPopUps[wishIndex];
		popUp.SetActive(true);
		
		UITweener tween = popUp.GetComponent<TweenAlpha>();
		tween.enabled = false;
		
		popUp.GetComponent<UILabel>().alpha = 1.0f;
		
		tween = popUp.GetComponent<TweenScale>();
		tween.ResetToBeginning();
		tween.enabled = true;
		
		tween = popUp.GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}
	
	// When tweening position reached it's limit
	public void EventPopUpReachedTop(GameObject obj)
	{
		UITweener tween = obj.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.enabled = true;
	}
	
	// When alpha is reduced to 0
	public void EventAlphaFinished(GameObject obj)
	{
		obj.SetActive(false);
	}

	
}
