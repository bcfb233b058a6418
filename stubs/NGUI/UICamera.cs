// Stand-in for NGUI 2.x UICamera (NGUI is not shipped here), written from the game's callers. Here it is
// the touch screen: the host's typed lines reach the active objects under "UI Root (2D)" as NGUI events.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool allowMultiTouch = true;

	// Press, release and click on the named object, in the next frame (NGUI delivers them from its Update).
	public static bool Click(string name)
	{
		GameObject go = Find(name);
		if (go == null) return false;
		Engine.Post(() => { Send(go, "OnPress", true); Send(go, "OnPress", false); Send(go, "OnClick", null); });
		return true;
	}

	// Press, drag by delta, release.
	public static bool Drag(string name, Vector2 delta)
	{
		GameObject go = Find(name);
		if (go == null) return false;
		Engine.Post(() => { Send(go, "OnPress", true); Send(go, "OnDrag", delta); Send(go, "OnPress", false); });
		return true;
	}

	public static bool Type(string name, string text)
	{
		GameObject go = Find(name);
		UIInput input = go == null ? null : go.GetComponent<UIInput>();
		if (input == null) return false;
		input.text = text;
		return true;
	}

	// Each active label as "PATH: TEXT" and sprite as "PATH: [NAME]", in hierarchy order.
	public static List<string> Screen()
	{
		var lines = new List<string>();
		Walk((go, path) =>
		{
			foreach (UIWidget w in go.GetComponents<UIWidget>())
			{
				UILabel l = w as UILabel;
				if (w.enabled) lines.Add(path + ": " + (l != null ? l.text.Replace("\n", " / ") : "[" + ((UISprite)w).spriteName + "]"));
			}
		});
		return lines;
	}

	static void Send(GameObject go, string message, object value)
	{
		go.transform.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	// The active object under the UI root whose path, as Screen prints it, is or ends with "/" + name (so a bare
	// name or the end of a path); the most recently created if several.
	static GameObject Find(string name)
	{
		GameObject best = null;
		Walk((go, path) =>
		{
			if ((path == name || path.EndsWith("/" + name)) && (best == null || go.GetInstanceID() > best.GetInstanceID())) best = go;
		});
		return best;
	}

	// Visits each active object under the UI root with its path, in hierarchy order.
	static void Walk(System.Action<GameObject, string> visit)
	{
		GameObject root = GameObject.Find("UI Root (2D)");
		if (root != null) Walk(root.transform, "", visit);
	}

	static void Walk(Transform parent, string path, System.Action<GameObject, string> visit)
	{
		foreach (Transform t in parent)
			if (t.gameObject.activeInHierarchy)
			{
				visit(t.gameObject, path + t.name);
				Walk(t, path + t.name + "/", visit);
			}
	}
}
