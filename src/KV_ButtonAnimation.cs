using UnityEngine;

public class KV_ButtonAnimation : MonoBehaviour {
	
	public TweenPosition[] ButtonTweenPosition;
	
	// Use this for initialization
	void Start () {
		
		// Restarts every tween every 2 seconds, beginning at once.
		InvokeRepeating("SetButtonAnimation",0,2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void SetButtonAnimation()
	{
		for(int i=0;i<ButtonTweenPosition.Length;i++)
		{
			ButtonTweenPosition[i].Reset();
			ButtonTweenPosition[i].enabled = true;
		}
	}
}
