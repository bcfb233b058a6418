using UnityEngine;

public class ObjectValue : MonoBehaviour {

	public int[] bossBlood;

	public static ObjectValue objValue;

	// Use this for initialization
	void Start () {
		// Set in Start, so reading it during another object's Awake sees null.
		objValue = this;
	}
}
