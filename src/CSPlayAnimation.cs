/*
 * Replays the object's default Animation every time it is enabled.
 */
using UnityEngine;

public class CSPlayAnimation : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<Animation>().Play();
	}
}
