// Stand-in for NGUI's UIPanel and UIRoot: depth, alpha, sorting and clipping values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] int mSortingOrder;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	public int startingRenderQueue = 3000;
	// Nothing is drawn, so a panel has no draw calls.
	public readonly List<Material> drawCalls = new List<Material>();

	public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public int depth { get => mDepth; set { mDepth = value; list.Sort((a, b) => a.mDepth.CompareTo(b.mDepth)); } }
	public int sortingOrder { get => mSortingOrder; set => mSortingOrder = value; }
	// Clip rectangle in the panel's local space: x, y = center, z, w = size; a zero size means no clipping.
	public Vector4 baseClipRegion { get => mClipRange; set => mClipRange = value; }
	public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }
	public bool hasClipping => mClipRange.z > 0f && mClipRange.w > 0f;
	public Transform cachedTransform => transform;
	public GameObject cachedGameObject => gameObject;

	// The visible rectangle in local space (center and size), the clip area or the whole screen.
	public Vector4 finalClipRegion
	{
		get
		{
			if (hasClipping) return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
			Vector2 s = GetViewSize();
			return new Vector4(mClipOffset.x, mClipOffset.y, s.x, s.y);
		}
	}

	public float width => GetViewSize().x;
	public float height => GetViewSize().y;

	public Vector3[] worldCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
			Transform t = transform;
			return new[] { t.TransformPoint(new Vector3(x0, y0)), t.TransformPoint(new Vector3(x0, y1)), t.TransformPoint(new Vector3(x1, y1)), t.TransformPoint(new Vector3(x1, y0)) };
		}
	}

	// Clip size, or the screen in UI units of the root.
	public Vector2 GetViewSize()
	{
		if (hasClipping) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot root = GetComponentInParent<UIRoot>();
		float h = root != null ? root.activeHeight : Screen.height;
		return new Vector2(Screen.height > 0 ? h * Screen.width / Screen.height : h, h);
	}

	// A widget is visible when its rectangle overlaps the clip area.
	public bool IsVisible(UIWidget w)
	{
		if (w == null || !w.enabled || !w.gameObject.activeInHierarchy || w.alpha < 0.001f) return false;
		if (!hasClipping) return true;
		Vector4 r = finalClipRegion;
		Vector3[] c = w.worldCorners;
		Vector3 a = transform.InverseTransformPoint(c[0]), b = transform.InverseTransformPoint(c[2]);
		return Mathf.Max(a.x, b.x) >= r.x - r.z * 0.5f && Mathf.Min(a.x, b.x) <= r.x + r.z * 0.5f
			&& Mathf.Max(a.y, b.y) >= r.y - r.w * 0.5f && Mathf.Min(a.y, b.y) <= r.y + r.w * 0.5f;
	}

	void OnEnable() { list.Add(this); list.Sort((a, b) => a.mDepth.CompareTo(b.mDepth)); }
	void OnDisable() { list.Remove(this); }
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualWidth = 1280;
	public int manualHeight = 720;

	// The UI's height in virtual pixels: the root keeps the design height on every screen.
	public int activeHeight => manualHeight;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
