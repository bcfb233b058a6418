// Stand-in for NGUI 2.x IgnoreTimeScale and the tweens (NGUI is not shipped here), written from the game's callers.
// A tween moves a factor from 0 to 1 (or back) over duration after delay and applies it to its value;
// a Once tween then stops and calls callWhenFinished on eventReceiver with its object's name.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLast;

	protected virtual void OnEnable() { mLast = Time.realtimeSinceStartup; }

	// Real seconds since the last call (or since OnEnable).
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup, d = now - mLast;
		mLast = now;
		return d;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method;
	public Style style;
	public float duration = 1f, delay;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor, mWait;
	int mDir = 1;
	bool mStarted;

	void Update()
	{
		float d = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= d; return; }
		mFactor += mDir * (duration > 0f ? d / duration : 1f);
		bool done = mDir > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (done && style == Style.Loop) mFactor -= mDir;
		else if (done && style == Style.PingPong) { mFactor = mDir > 0 ? 2f - mFactor : -mFactor; mDir = -mDir; }
		mFactor = Mathf.Clamp01(mFactor);
		Sample();
		if (!done || style != Style.Once) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.transform.SendMessage(callWhenFinished, gameObject.name, SendMessageOptions.DontRequireReceiver);
	}

	void Sample()
	{
		float f = mFactor, h = Mathf.PI / 2f;
		OnUpdate(method == Method.EaseIn ? 1f - Mathf.Cos(f * h) : method == Method.EaseOut ? Mathf.Sin(f * h) : method == Method.EaseInOut ? (1f - Mathf.Cos(f * Mathf.PI)) / 2f : f);
	}

	protected abstract void OnUpdate(float f);

	// Back to the start of the current direction; the delay applies again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir > 0 ? 0f : 1f;
		Sample();
	}

	// Plays forward from the start, backward from anywhere else.
	public void Toggle()
	{
		mDir = mFactor > 0f ? -1 : 1;
		enabled = true;
	}

	protected static T Get<T>(GameObject go) where T : UITweener
	{
		T t = go.GetComponent<T>();
		return t != null ? t : go.AddComponent<T>();
	}

	protected void Run(float time)
	{
		duration = time;
		mDir = 1;
		Reset();
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Get<TweenPosition>(go);
		t.from = go.transform.localPosition;
		t.to = pos;
		t.Run(duration);
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Get<TweenScale>(go);
		t.from = go.transform.localScale;
		t.to = scale;
		t.Run(duration);
		return t;
	}
}

// Euler angles, interpolated as angles so a tween can turn more than half a circle.
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float f)
	{
		foreach (UIWidget w in gameObject.GetComponents<UIWidget>()) w.color = Color.Lerp(from, to, f);
	}
}

// Fades the widgets of the object and its children.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenTransform : UITweener
{
	public Transform from, to;

	protected override void OnUpdate(float f)
	{
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
	}
}
