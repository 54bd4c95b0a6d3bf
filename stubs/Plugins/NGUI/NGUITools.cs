// Stand-in for NGUI's NGUITools, NGUIMath and NGUIText helpers, as the game calls them.
using System.Text;
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent (an empty GameObject when prefab is null), taking the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (prefab != null) go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			if (prefab == null) { t.localPosition = Vector3.zero; t.localRotation = Quaternion.identity; t.localScale = Vector3.one; }
			go.layer = parent.layer;
		}
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.SetParent(null, true);
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(0).gameObject);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : go.GetComponentInParent<T>();
	public static T FindInParents<T>(Transform t) where T : Component => t == null ? null : t.GetComponentInParent<T>();

	// The camera that renders layer, as NGUI looks it up for a widget.
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		foreach (Camera c in Object.FindObjectsOfType<Camera>()) if ((c.cullingMask & mask) != 0) return c;
		return null;
	}

	// Widgets look their panel up when asked, so there is nothing cached to refresh.
	public static void MarkParentAsChanged(GameObject go) { }

	// A box collider on go takes the size of the widgets below it.
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) => CalculateRelativeWidgetBounds(trans, trans, false);
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) => CalculateRelativeWidgetBounds(trans, trans, considerInactive);
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) => CalculateRelativeWidgetBounds(relativeTo, content, false);

	// The bounds of the widgets under content, in relativeTo's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (Vector3 wc in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(wc);
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		if (!any) return new Bounds(content == relativeTo ? Vector3.zero : relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		var b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}

public static class NGUIText
{
	// "RRGGBB" or "RRGGBBAA" hex at offset.
	public static Color ParseColor32(string text, int offset = 0)
	{
		int Hex(int i) => System.Convert.ToInt32(text.Substring(offset + i, 2), 16);
		float a = text.Length - offset >= 8 ? Hex(6) / 255f : 1f;
		return new Color(Hex(0) / 255f, Hex(2) / 255f, Hex(4) / 255f, a);
	}

	// Text without NGUI's [RRGGBB], [-], [b], [url=...] ... codes.
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text;
		var sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			int len = text[i] == '[' ? SymbolLength(text, i) : 0;
			if (len > 0) i += len - 1; else sb.Append(text[i]);
		}
		return sb.ToString();
	}

	internal static int SymbolLength(string s, int i)
	{
		int end = s.IndexOf(']', i);
		if (end < 0) return 0;
		string code = s.Substring(i + 1, end - i - 1);
		switch (code)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s": case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				return end - i + 1;
		}
		if (code.StartsWith("url=")) return end - i + 1;
		if ((code.Length == 6 || code.Length == 8 || code.Length == 2) && IsHex(code)) return end - i + 1;
		return 0;
	}

	static bool IsHex(string s)
	{
		foreach (char c in s) if (!System.Uri.IsHexDigit(c)) return false;
		return true;
	}

	// Text measured with a fixed advance (half the size for narrow glyphs, the full size for wide ones), wrapped at maxWidth.
	public static Vector2 CalculatePrintedSize(string text, int fontSize, int spacingY, float maxWidth)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float w = 0f, x = 0f;
		int lines = 1;
		foreach (char c in text)
		{
			if (c == '\n') { lines++; x = 0f; continue; }
			float adv = c < 0x1100 ? fontSize * 0.5f : fontSize;
			if (x > 0f && x + adv > maxWidth) { lines++; x = 0f; }
			x += adv;
			if (x > w) w = x;
		}
		return new Vector2(w, lines * fontSize + (lines - 1) * spacingY);
	}
}
