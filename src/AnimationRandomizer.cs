/*
 * Plays an intro clip once, then a looping clip, and after a random number of loop lengths plays
 * one clip picked from randomClipNames before going back to the loop. playAni's callback chains
 * each one-shot clip into setup, which restarts the loop and sets the next time. nextTime carries
 * that schedule to Update, and zero means nothing is pending.
 */
using UnityEngine;
using System.Collections;

public class AnimationRandomizer : MonoBehaviour
{
	public int minRangeNum = 3;
	public int maxRangeNum = 6;
	public string initClipName;
	public string loopClipName;
	public string[] randomClipNames;
	private float nextTime;
	
	// Use this for initialization
	void Start ()
	{
		// Cleared so that a re-enable cannot fire an old schedule before the intro clip has
		// finished.
		nextTime = 0f;
		if (animation != null){
			animation.clip = null;
		}
		playAni(initClipName, setup);
	}
	
	void OnEnable()
	{
		Start ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (nextTime > 0f && Time.time >= nextTime && randomClipNames.Length > 0){
			nextTime = 0f;
			string clipName = randomClipNames[Random.Range(0, randomClipNames.Length)];
			playAni(clipName, setup);
		}
	}
	
	void setup()
	{
		playLoopAni(loopClipName);
	}
	
	void playAni(string ani, System.Action callback)
	{
		if (animation != null && animation[ani] != null)
		{
			animation[ani].wrapMode = WrapMode.Once;
			animation.Play(ani);
			// The callback waits one clip length, which matches a single WrapMode.Once play.
			StartCoroutine(aniCallbck(ani,callback));
		}else{
			if (callback != null){
				callback();
			}
		}
	}
	
	IEnumerator aniCallbck(string clipName, System.Action callback)
	{
		yield return new WaitForSeconds(animation[clipName].length);
		if (callback != null){
			callback();
		}
	}

	void playLoopAni(string clipName)
	{
		if (animation != null && animation[clipName] != null)
		{
			animation[clipName].wrapMode = WrapMode.Loop;
			animation.Play(clipName);
			// Random.Range with ints leaves out the upper bound, hence the +1. With 3..6 and a 2 s
			// loop clip, the wait is 6, 8, 10 or 12 s.
			float wait = Random.Range(minRangeNum, maxRangeNum+1) * animation[clipName].length;
			nextTime = Time.time + wait;
		}else{
			// Without a loop clip the wait is a whole number of seconds in the same range.
			int wait = Random.Range(minRangeNum, maxRangeNum+1);
			nextTime = Time.time + wait;
		}
	}
}
