// Stand-in for NGUI's UIButton: holds the tint colours of its states, and calls its onClick delegates when
// clicked (a button whose collider is off takes no click: the player refuses it).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in onClick.ToArray())
			d.Execute();
	}
}
