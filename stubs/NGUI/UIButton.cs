// Stand-in for NGUI's UIButton: holds the tint colours of its states (clicks reach scripts as OnClick).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.white;
}
