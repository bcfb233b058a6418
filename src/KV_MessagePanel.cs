/*
 * When enabled, shows UIManager.MessageString, replays the alpha tween from its start, and
 * deactivates itself after Time seconds.
 */
using UnityEngine;
using System.Collections;

public class KV_MessagePanel : MonoBehaviour {
	
	private TweenAlpha thisTweenAlpha;
	public UILabel MessageLable;

	public float Time;

	void Awake()
	{
		thisTweenAlpha = gameObject.GetComponent<TweenAlpha>();
		
	}
	// Use this for initialization
	public  void OnEnable () {

		MessageLable.text = UIManager.MessageString;
		gameObject.SetActive(true);
		StartCoroutine(HideAfterDelay());
	}

	IEnumerator HideAfterDelay()
	{
	    thisTweenAlpha.Reset();
		thisTweenAlpha.enabled = true;
		
		yield return new WaitForSeconds(Time);
		
		gameObject.SetActive(false);
	}
}
