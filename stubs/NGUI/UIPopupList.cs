// Stand-in for NGUI's UIPopupList: holds the selected item.
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public string value = "";
}
