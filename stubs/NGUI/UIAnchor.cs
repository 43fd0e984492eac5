// Stand-in for NGUI's UIAnchor: holds the camera it anchors to; nothing is moved.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
