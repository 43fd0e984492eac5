// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate (float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = from + (to - from) * factor;
	}
}
