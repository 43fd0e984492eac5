/*
 * Plays a timed sandstorm. PlayStorm marks it as playing and plays a start sound. Half a second
 * later, ShowStorm spawns or reuses the storm object and starts its loop sound and position tween.
 * The tween lasts 10 s for a powerful storm and 5 s otherwise, and its finish callback
 * StormFinished clears isStormPlaying and hides the object.
 */
using UnityEngine;


public class CSDesertStorm : MonoBehaviour {

	public static CSDesertStorm Instance;

	public GameObject stormPrefab;
	public CSGUIManager gui_manager_ref;
	
	GameObject storm;
	public bool isStormPlaying = false;
	bool toggle = false;
		
	void Awake()
	{
		Instance = this;
	}

	public void PlayStorm()
	{
		isStormPlaying = true;
		
		CSSoundManager.Instance.PlaySoundEffect(SFXType.DesertStormStart);
		Invoke ("ShowStorm", 0.5f);

	}
	
	void ShowStorm()
	{
		// Created once under this object and reused by later storms.
		if(!storm)
		{
			storm = Instantiate(stormPrefab);
			storm.transform.parent = gameObject.transform;
			storm.transform.localScale = Vector3.one;
			Quaternion rot = new Quaternion();
			rot.eulerAngles = new Vector3(-90, 0, 0);
			storm.transform.localRotation = rot;
			storm.transform.localPosition = new Vector3(0, -2.09f, 9.13f);
		}
		
		storm.SetActive(true);
		
		CSSoundManager.Instance.PlaySoundEffect(SFXType.DesertStormLoop);
		
		TweenPosition tween = storm.GetComponent<TweenPosition>();
		tween.ResetToBeginning();

		bool powerFull = gui_manager_ref.GetPowerTypeAndConsumeKarma();
		tween.duration = powerFull ? 10 : 5;

		tween.enabled = true;
		tween.SetOnFinished(new EventDelegate(this, "StormFinished"));

		// The 10 s storm replays the loop sound once more after 4 s.
		if(powerFull)
			Invoke ("PlaySoundAgain", 4);
	}

	void PlaySoundAgain()
	{
		CSSoundManager.Instance.PlaySoundEffect(SFXType.DesertStormLoop);
	}
	
	public void StormFinished()
	{
		isStormPlaying = false;
		storm.SetActive(false);
	}
	
}
