using UnityEngine;

public class Rotate : MonoBehaviour {
	
	Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 800 degrees per second about the back axis.
		thisTransform.Rotate(Vector3.back * 800 * Time.deltaTime);
	}

}
