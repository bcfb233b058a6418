using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtensions
{
	/// <summary>
	/// Plays the clip and calls onComplete when it has finished. Without useTimeScale the clip's
	/// length is measured in real time, so it also ends while Time.timeScale is 0.
	/// </summary>
	public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
	{
		animation.Play(clipName);
		float end = Time.realtimeSinceStartup + animation[clipName].length;
		while (animation.IsPlaying(clipName) && (useTimeScale || Time.realtimeSinceStartup < end))
		{
			yield return null;
		}
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
