// Stand-in for NGUI's UIDraggableCamera: holds the root whose bounds limit the drag; there is no dragging.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
}
