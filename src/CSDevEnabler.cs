/*
 * Dev entry button: unless isDevEnabled is set, it destroys itself and the dev dialog at start; a
 * click disables table taps and opens the dialog.
 */
using UnityEngine;

public class CSDevEnabler : MonoBehaviour
{
	public bool isDevEnabled = false;
	public GameObject devDlg;

	void Start()
	{
		if(!isDevEnabled)
		{
			Destroy(devDlg);
			Destroy(gameObject);
		}
	}

	void OnClick()
	{
		FindObjectOfType<CSGameManager>().tableTapEnabled = false;
		devDlg.SetActive(true);
	}
}
