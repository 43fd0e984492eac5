/*
 * Close button of the dev dialog: it hides the dialog and re-enables table taps through the game
 * manager's delayed enable.
 */
using UnityEngine;

public class CSDevController : MonoBehaviour
{

	public void CrossClick()
	{
		gameObject.SetActive(false);

		// Enable Table tap
		FindObjectOfType<CSGameManager>().EnableDelayedTap();
	}


	
	
}
