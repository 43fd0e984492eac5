using UnityEngine;

/// <summary>
/// Attaching this script to a camera will allow you to specify another camera to adjust itself to.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	// Update after all other updates have occurred. Useful in order to deliver values where
	// animations took place.
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// A hidden topLeft turns this camera off. A missing anchor leaves it untouched.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 wtsp1 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 wtsp2 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// The viewport rect is normalized with y counted from the bottom, so y comes from
				// bottomRight. On a 400x600 screen, corners at (100,500) and (300,200) give x
				// 0.25, y 0.33, width 0.5, height 0.5.
				Rect rect = new Rect(wtsp1.x / Screen.width, wtsp2.y / Screen.height,
					(wtsp2.x - wtsp1.x) / Screen.width, (wtsp1.y - wtsp2.y) / Screen.height);
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
