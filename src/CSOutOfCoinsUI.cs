/*
 * Dialog shown when coins run out. It offers buying in the shop, earning through the crazy-rotate
 * screen, or a rewarded coin video, and a fading label says why an option is unavailable. To
 * switch to another dialog, it deactivates and pops itself before activating and pushing the other
 * one. The earn button background is recoloured from CanEarn shortly after the dialog opens and
 * again after each earn click.
 */
using UnityEngine;

public class CSOutOfCoinsUI : MonoBehaviour {

	public CSGameManager game_manager_ref;

	public GameObject shopUI;
	public GameObject crazyRotateUI;

	public TweenAlpha noVideosLbl;
	public UILabel timerLbl;

	public GameObject earnBtn;
	public UISprite earnBtnBg;
	
	void OnEnable()
	{
		// Clears any message left from the last opening by stopping its fade and zeroing its
		// alpha.
		noVideosLbl.enabled = false;
		noVideosLbl.gameObject.GetComponent<UILabel>().alpha = 0.0f;

		UpdateEarnBtn();
	}

	void UpdateEarnBtn()
	{
		// Runs 0.1 s later instead of at once, and its name is also what gets handed to PlayVideo.
		Invoke ("DelayedUpdateEarnBtn", 0.1f);
	}

	void DelayedUpdateEarnBtn()
	{
		bool available = CanEarn();
		// 256 gives full white (256/256 = 1), and 200 gives a grey of 200/256 ≈ 0.78.
		int color = available ? 256 : 200;
		earnBtnBg.color = new Color(color/256f, color/256f, color/256f);
	}

	public void CrossClick()
	{
		gameObject.GetComponent<CSBackBtnClose>().Close();
	}

	public void BuyMoreClicked()
	{
		gameObject.SetActive(false);
		CSNavigation.Instance.Pop(gameObject);

		shopUI.SetActive(true);
		CSNavigation.Instance.Push(shopUI);
	}

	public void EarnCoinClicked()
	{
		if(CanEarn())
		{
			gameObject.SetActive(false);
			CSNavigation.Instance.Pop(gameObject);

			crazyRotateUI.SetActive(true);
			CSNavigation.Instance.Push(crazyRotateUI);
		}
		else
		{
			noVideosLbl.gameObject.GetComponent<UILabel>().text = "Not Available!";
			noVideosLbl.ResetToBeginning();
			noVideosLbl.enabled = true;
		}
		DelayedUpdateEarnBtn();
	}

	bool CanEarn()
	{
		bool canEarn = (Application.internetReachability == NetworkReachability.NotReachable);

		if(!canEarn)
			canEarn = !CSAdsManager.Instance.IsVideoAvailable(VideoRewardType.Coins);

		return canEarn;
	}

	public void UpdateTimer(string str)
	{
		timerLbl.text = str;
	}

	public void FreeCoinsClicked()
	{
		// Checks internet first, so offline players see "No Internet!" without the ads manager
		// being asked.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			noVideosLbl.gameObject.GetComponent<UILabel>().text = "No Internet!";
			noVideosLbl.ResetToBeginning();
			noVideosLbl.enabled = true;

			return;
		}

		if(CSAdsManager.Instance.IsVideoAvailable(VideoRewardType.Coins))
			CSAdsManager.Instance.PlayVideo(noVideosLbl.gameObject, VideoRewardType.Coins, gameObject, "UpdateEarnBtn");
		else
		{
			noVideosLbl.gameObject.GetComponent<UILabel>().text = "No Videos Available!";
			noVideosLbl.ResetToBeginning();
			noVideosLbl.enabled = true;
		}
	}
}
