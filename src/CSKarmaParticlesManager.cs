/*
 * Spawns shake effects. Once the CastleHissar quest is unlocked, a thunder shake plays pre-thunder
 * with sound, then super thunder after 0.9 s and post thunder 0.2 s later; before that it plays a
 * plain thunder. Dozer effects are parented to the dozer at a fixed offset.
 */
using UnityEngine;

public class CSKarmaParticlesManager : MonoBehaviour {
	
	public GameObject thunderEffect;
	public GameObject preThunderEffect;
	public GameObject superThunderEffect;
	public GameObject postThunderEffect;
	public AudioClip preThunderSound;

	public GameObject dozerEffect33;
	public GameObject dozerEffect66;
	public GameObject dozerObj;

	public void ShowThunderEffect()
	{
		bool questUnlocked 	= CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleHissar);
		if (questUnlocked)
		{
			CSSoundManager.Instance.PlaySoundEffectFile(preThunderSound, 0.3f);
			Instantiate(preThunderEffect);
			// Invoke finds the method by name, so renaming the chained methods breaks the
			// sequence.
			Invoke("ShowSuperThunder",0.9f);
		}
		else
		{
			Instantiate(thunderEffect);
		}
	}

	void ShowSuperThunder()
	{
		Instantiate(superThunderEffect);
		Invoke("ShowPostThunder", 0.2f);
	}
	
	void ShowPostThunder()
	{
		Instantiate(postThunderEffect);
	}

	public void ShowDozerEffect(bool is33)
	{
		GameObject obj = null;
		if(is33)
		{
			obj = Instantiate(dozerEffect33);
		}
		else
		{
			obj = Instantiate(dozerEffect66);
		}
		obj.transform.parent = dozerObj.transform;
		obj.transform.localPosition = new Vector3(0, 11.3f, 9.46f);
	}
}
