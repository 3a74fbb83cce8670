using UnityEngine;

public class Rotate : MonoBehaviour {
	
	Vector3 angle;

	// Use this for initialization
	void Start () {
		angle = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 100 degrees per second about y, so one full turn takes 3.6 seconds.
		angle.y += Time.deltaTime * 100.0f;
		transform.eulerAngles = angle;
	}
}
