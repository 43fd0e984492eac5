using UnityEngine;

/// <summary>
/// Rewarded videos, shown through the ad network. A completed video gives its reward and then
/// calls back the caller by method name; a failed one says so on the caller's status label.
/// </summary>
public class CSAdsManager : MonoBehaviour {

	public static CSAdsManager Instance;

	/// <summary>
	/// Coins given for a completed coins video.
	/// </summary>
	public int coinsReward = 20;

	void Awake()
	{
		Instance = this;
	}

	public bool IsVideoAvailable(VideoRewardType type)
	{
		return AdNetwork.IsRewardedVideoReady();
	}

	/// <summary>
	/// statusLabel holds a UILabel and the TweenAlpha that fades it in. The method may be private.
	/// </summary>
	public void PlayVideo(GameObject statusLabel, VideoRewardType type, GameObject target, string method)
	{
		AdNetwork.ShowRewardedVideo(completed =>
		{
			if (completed)
			{
				if (type == VideoRewardType.Coins)
					CSGUIManager.Instance.CoinsAvailable += coinsReward;
				else if (type == VideoRewardType.SlotSpin)
					CSSlotUI.FreeSpinAvailable = true;

				target.SendMessage(method);
			}
			else
			{
				UILabel label = statusLabel.GetComponent<UILabel>();
				label.enabled = true;
				label.text = "Video not available!";
				TweenAlpha fade = statusLabel.GetComponent<TweenAlpha>();
				fade.ResetToBeginning();
				fade.enabled = true;
			}
		});
	}
}
