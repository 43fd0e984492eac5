/*
 * Each click hides every ramp, then shows the next one, wrapping around to the first after the
 * last.
 */
using UnityEngine;

public class RampChanger : MonoBehaviour {

	public GameObject[] ramps;
	private int currentIndex = 0;
	
	void OnClick()
	{
		for(int i = 0; i < ramps.Length; i++)
		{
			ramps[i].SetActive(false);
		}
		// Since the index starts at 0, the first click shows ramp 1; with three ramps, successive
		// clicks show 1, 2, 0.
		currentIndex++;
		if(currentIndex >= ramps.Length)
		{
			currentIndex = 0;
		}
		ramps[currentIndex].SetActive(true);
	}
}
