/*
 * Plays an explosion: an optional sound, then each ExplosionPart prefab spawned after its own
 * delay at this position plus world-axis offsets. The controller destroys itself half a second
 * after the longest legacy-particle part should have finished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplosionPart {
	public GameObject gameObject;
	public float delay = 0;
	public bool hqOnly = false;
	public float yOffset;
	public float zOffset;
	public float xOffset;
		
}

public class ExploControl : MonoBehaviour {
	public ExplosionPart[] ambientEmitters;
	public AudioClip exploClip;

	public float volume = 1;

	void Start () {
		float lifetime = 0;

		//播放爆炸的声音
		if(exploClip)
			SoundManager.mInstance.PlaySound(exploClip, volume, false);
     
		// start delayed particles
		for (int i = 0; i < ambientEmitters.Length; i++) {
			StartCoroutine(InstantiateDelayed(ambientEmitters[i]));

			if (ambientEmitters[i].gameObject.particleEmitter) {
				// Only parts with a legacy particleEmitter extend the lifetime. For example,
				// delays 0.2 and 1 with maxEnergy 1.5 and 0.8 give 1.8, so destruction comes at
				// 2.3 s.
				lifetime = Mathf.Max(lifetime, ambientEmitters[i].delay + ambientEmitters[i].gameObject.particleEmitter.maxEnergy);
			}
		}

		// destroy continously emitting afterburner, too
		Destroy (gameObject, lifetime + 0.5f);
	}
	
	/// <summary>
	/// The coroutine runs on this component, so a part whose delay outlasts the destroy time is
	/// never spawned. Spawned parts are not parented, so they outlive the controller.
	/// </summary>
	IEnumerator InstantiateDelayed(ExplosionPart part) {
		yield return new WaitForSeconds(part.delay);
		Instantiate(part.gameObject, transform.position + (Vector3.up * part.yOffset) + (Vector3.forward * part.zOffset) + (Vector3.right * part.xOffset), Quaternion.identity);
	}
}
