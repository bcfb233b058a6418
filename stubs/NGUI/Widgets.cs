// Stand-in for NGUI 2.x widgets, atlas and helpers (NGUI is not shipped here), written from the game's callers.
// Nothing is drawn: widgets hold what the game sets, and UICamera.Screen lists labels and sprites.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;

	// The game's own addition: a new sprite at a given size.
	public void ChangeSprite(string spriteName, Vector3 scale)
	{
		this.spriteName = spriteName;
		transform.localScale = scale;
	}
}

public class UISlider : IgnoreTimeScale
{
	public float sliderValue = 1f;
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform Target;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}

public static class NGUIMath
{
	// A rect in texture coordinates (0..1) to pixels.
	public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
	{
		var r = new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
		if (round) r = new Rect(System.MathF.Round(r.x), System.MathF.Round(r.y), System.MathF.Round(r.width), System.MathF.Round(r.height));
		return r;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	// An instance of the prefab under parent, at its origin, on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
