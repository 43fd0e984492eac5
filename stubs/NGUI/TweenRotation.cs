// Stand-in for NGUI's TweenRotation: tweens the object's local rotation, given as euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		Vector3 angles = Lerp(from, to, factor);
		transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
	}
}
