/*
 * Eases the object each frame toward a target point. N targets (Xx, Yy, Zz) and then adds 5 to Xx,
 * while P first subtracts 5 and then targets it.
 */
using UnityEngine;

public class severalPositions : MonoBehaviour {
	public Vector3 newPosition;
	public int Xx;
	public int Yy;
	public int Zz;
	public float smooth = 2.0F;

	void Awake(){
		newPosition = transform.position;
	}
	void Update ()
	{

		nextPosition ();
	}
	void nextPosition(){
		Vector3 stepPosition = new Vector3 (Xx, Yy, Zz) ;

		if (Input.GetKeyDown(KeyCode.N)) {
			newPosition = stepPosition;
			Xx+=5;
		}
		if (Input.GetKeyDown(KeyCode.P)) {
			Xx-=5;
			newPosition = new Vector3 (Xx, Yy, Zz);
		}
		transform.position = Vector3.Lerp (transform.position, newPosition, smooth * Time.deltaTime);
	}
}
