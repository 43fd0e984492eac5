// Stand-in for NGUI's UITweener, the base of the Tween* components. While enabled it moves a factor from 0 to 1
// over `duration` seconds of game time (linearly) and the subclass applies the value between its `from` and `to`.
// A Once tween that reaches the end applies `to`, disables itself and then runs its onFinished delegates;
// Loop starts over and PingPong turns back, and neither ever finishes.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor = 0f;
	float mDirection = 1f;

	/// <summary>Applies the value at this factor (0 is `from`, 1 is `to`).</summary>
	protected abstract void OnUpdate (float factor);

	/// <summary>Puts the tween back at its start and applies `from`.</summary>
	public void ResetToBeginning ()
	{
		mFactor = 0f;
		mDirection = 1f;
		OnUpdate(mFactor);
	}

	/// <summary>Enables the tween, playing toward `to`.</summary>
	public void PlayForward ()
	{
		mDirection = 1f;
		enabled = true;
	}

	public void SetOnFinished (EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void AddOnFinished (EventDelegate del)
	{
		onFinished.Add(del);
	}

	void Update ()
	{
		float step = (duration > 0f) ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Once)
		{
			if (mFactor >= 1f)
			{
				mFactor = 1f;
				OnUpdate(mFactor);
				enabled = false;

				// A copy, so that a delegate may set the list again.
				foreach (EventDelegate del in onFinished.ToArray())
					del.Execute();
				return;
			}
		}
		else if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= Mathf.Floor(mFactor);
		}
		else if (mFactor > 1f)
		{
			mFactor = 2f - mFactor;
			mDirection = -1f;
		}
		else if (mFactor < 0f)
		{
			mFactor = -mFactor;
			mDirection = 1f;
		}
		OnUpdate(mFactor);
	}

	protected static Vector3 Lerp (Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}
