using UnityEngine;

/// <summary>
/// One slot wheel. Once startSpinning is set it turns about its x axis for spinTime seconds, then
/// stops at the endPosition angle (one of CSSlotManager.rotatePositions) and clears startSpinning.
/// </summary>
public class CSSlotWheelScript : MonoBehaviour {

	public float spinTime;
	public float endPosition;
	public bool startSpinning;

	/// <summary>
	/// Degrees per second while spinning.
	/// </summary>
	public float spinSpeed = 720f;

	void Update()
	{
		if (!startSpinning)
			return;

		spinTime -= Time.deltaTime;
		if (spinTime > 0)
		{
			transform.Rotate(spinSpeed * Time.deltaTime, 0, 0);
		}
		else
		{
			transform.localRotation = Quaternion.Euler(endPosition, 0, 0);
			startSpinning = false;
		}
	}
}
