using UnityEngine;

public class rotateObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // 20 degrees per second about X and Y, independent of frame rate.
        this.transform.Rotate(20 * Time.deltaTime, 20 * Time.deltaTime, 0);
    }
}
