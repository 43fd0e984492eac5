// Stand-in for the rewarded-video ad network's SDK: no network and no video. A video is ready only after a
// test's own call to ReadyVideo(); showing it uses it up and reports it watched.
public static class AdNetwork
{
	static int readyVideos = 0;

	public static bool IsRewardedVideoReady ()
	{
		return readyVideos > 0;
	}

	/// <summary>Calls onFinished(true) when a video was ready (and uses it up), otherwise onFinished(false).</summary>
	public static void ShowRewardedVideo (System.Action<bool> onFinished)
	{
		if (readyVideos > 0)
		{
			readyVideos--;
			onFinished(true);
		}
		else
			onFinished(false);
	}

	/// <summary>Readies one video (a test's call; the game never calls it).</summary>
	public static void ReadyVideo ()
	{
		readyVideos++;
	}
}
