using UnityEngine;

public class Move : MonoBehaviour {

	public float moveSpeed = 0;
	private Transform thisTransform;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Moves only while the game is running, at moveSpeed world units per second along world
		// forward.
		if(GameRun.GameState == GameRun.GAMESTATE.GameRun)
		thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.World);
	}
}
