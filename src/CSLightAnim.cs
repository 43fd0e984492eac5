/*
 * Runs a chase animation over the lights array. A repeating invoke every rate seconds switches
 * every light off and turns on only the next one, moving forward or backward and wrapping at
 * either end.
 */
using UnityEngine;

public class CSLightAnim : MonoBehaviour {

	public GameObject[] lights;
	public float rate = 0.4f;
	public PlayDirection direction;
	public bool autoStart;

	private int current;
	
	void OnEnable () 
	{
		// Cancelling first means re-enabling the object does not leave an old repeat running
		// beside a new autostart.
		CancelInvoke("PlayLightForward");
		CancelInvoke("PlayLightReverse");

		if(autoStart)
		{
			PlayAnim();
		}
	}
	
	public void PlayAnim()
	{
		if (direction == PlayDirection.Forward) 
		{
			// Starting at -1 makes the first tick light element 0; reverse starts at Length, so
			// its first tick lights the last element.
			current = -1;
			InvokeRepeating("PlayLightForward", rate, rate);
		} 
		else 
		{
			current = lights.Length;
			InvokeRepeating("PlayLightReverse", rate, rate);
		}
	}

	public void StopAnim()
	{
		CancelInvoke("PlayLightForward");
		CancelInvoke("PlayLightReverse");
		
		DisableAllLights();
	}

	void PlayLightForward () 
	{
		DisableAllLights();
		
		current++;
		if (current >= lights.Length)
			current = 0;

		lights [current].SetActive (true);
	}

	void PlayLightReverse()
	{
		DisableAllLights();
		
		current--;
		if (current < 0)
			current = lights.Length - 1;

		lights [current].SetActive (true);
	}

	void DisableAllLights () 
	{
		int l = lights.Length;
		for (int i=0; i<l; i++) 
		{
			lights[i].SetActive(false);
		}
	}
}
