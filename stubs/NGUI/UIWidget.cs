// Stand-in for NGUI's UIWidget, the base of UILabel and UISprite: it keeps colour, alpha and size; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	/// <summary>The alpha of the widget's colour.</summary>
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
