/*
 * Menu button that only reacts while UIManager.isClickButton is false. A press scales tweenTarget
 * to 1.1 times its starting scale, plays the click sound and sets UIManager.stopMove. Release
 * scales it back, and a click sends functionName to sendTarget with this object's name.
 */
using UnityEngine;

/// <summary>
/// Button that can be pressed and that sends out on-click events.
/// </summary>

[AddComponentMenu("NGUI/UI/Button")]
public class MyUIButton : MonoBehaviour
{
	public Transform sendTarget;
	public string functionName;
	
	public Transform tweenTarget;
	Vector3 mScale;
	/// <summary>
	/// Lets OnPress call Start early while mScale is still captured only once. For example, a
	/// starting scale of (1,1,1) grows to (1.1,1.1,1.1).
	/// </summary>
	bool mStarted = false;
	
	void Start ()
	{
		if (!mStarted)
		{
		    mStarted = true;
			if (tweenTarget != null)
		   		mScale = tweenTarget.localScale;
		}
	}
	
	void OnPress (bool isPressed)
	{
		if(!UIManager.isClickButton)
		{
		    if (isPressed)
		    {
				UIManager.stopMove = true;
		        if (!mStarted) 
					Start();
		
			    // Tween the scale
			    if (tweenTarget != null)
			    {				
				    TweenScale.Begin(tweenTarget.gameObject, 0.1f, mScale * 1.1f).method = UITweener.Method.EaseInOut;
			    }
				SoundManager.mInstance.PlaySound(SoundManager.mInstance.buttonAudio, 1f, false);
		    }
		    else
		    {
				UIManager.stopMove = false;
			    // Tween the scale back
			    if (tweenTarget != null)
			    {
				    TweenScale.Begin(tweenTarget.gameObject, 0.1f, mScale).method = UITweener.Method.EaseInOut;
			    }
		    }
		}
	}
	
	void OnClick ()
	{
		if(!UIManager.isClickButton)
		{
			Send();
		}
	}
	
	void Send ()
	{
		UIManager.stopMove = false;
		if (enabled)
			sendTarget.SendMessage(functionName, gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
}
