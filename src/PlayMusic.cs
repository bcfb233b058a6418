using UnityEngine;

public class PlayMusic : MonoBehaviour {

	public AudioClip Audio;

	// Use this for initialization
	void Start () {

		// With no clip assigned, nothing plays.
		if(Audio)
			SoundManager.mInstance.PlaySound(Audio, 1, false);
	}

}
