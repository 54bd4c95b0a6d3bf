// Stand-in for NGUI's UIScrollView, UIDragScrollView, SpringPanel and UICenterOnChild: the panel moves over its content and its clip offset follows.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	bool mIgnoreCallbacks;

	public UIPanel panel => GetComponent<UIPanel>();
	public bool canMoveHorizontally => movement != Movement.Vertical;
	public bool canMoveVertically => movement != Movement.Horizontal;
	// The content, in the panel's space.
	public Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
	public bool shouldMoveVertically => canMoveVertically && bounds.size.y > panel.finalClipRegion.w + 0.001f;

	void Start()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	// Moves the content by relative (panel space) while the clipped window stays in place.
	public void MoveRelative(Vector3 relative)
	{
		// Unlike NGUI's UIScrollView, which refreshes its scroll bars after moving, this stub only
		// shifts the content and clip offset, so callers such as SpringPanel.Update call
		// UpdateScrollbars themselves.
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// 0 shows the content's left/top edge, 1 its right/bottom edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.size.x == 0f || b.size.y == 0f) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = Mathf.Max(left, b.max.x - hx);
		float top = b.max.y - hy, bottom = Mathf.Min(top, b.min.y + hy);
		float cx = canMoveHorizontally ? Mathf.Lerp(left, right, x) : clip.x;
		float cy = canMoveVertically ? Mathf.Lerp(top, bottom, y) : clip.y;
		MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0f));
		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
		UpdateScrollbars(false);
	}

	// The content position taken from the scroll bars.
	public void UpdatePosition()
	{
		if (mIgnoreCallbacks || horizontalScrollBar == null && verticalScrollBar == null) return;
		mIgnoreCallbacks = true;
		SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
		mIgnoreCallbacks = false;
		UpdateScrollbars(true);
	}

	// Scroll bars show where the window is over the content and how much of it is seen.
	public void UpdateScrollbars(bool recalculateBounds = true)
	{
		UIPanel p = panel;
		if (p == null || mIgnoreCallbacks) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null)
		{
			float range = b.size.x - clip.z;
			horizontalScrollBar.value = range > 0f ? (clip.x - clip.z * 0.5f - b.min.x) / range : 0f;
		}
		if (verticalScrollBar != null)
		{
			float range = b.size.y - clip.w;
			verticalScrollBar.value = range > 0f ? (b.max.y - clip.y - clip.w * 0.5f) / range : 0f;
		}
		mIgnoreCallbacks = false;
	}

	// Called when a scroll bar changes: the content follows it.
	public void OnScrollBar()
	{
		if (mIgnoreCallbacks) return;
		mIgnoreCallbacks = true;
		SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
		mIgnoreCallbacks = false;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnEnable()
	{
		// This stub only finds its scroll view; NGUI's UIDragScrollView also passes presses, drags
		// and scroll-wheel moves on to it, so dragging this object scrolls nothing here.
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	[System.NonSerialized] public OnFinished onFinished;

	// Springs the panel on go towards pos (local position).
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - System.MathF.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		Vector3 delta = after - before;
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) { sv.MoveRelative(delta); sv.UpdateScrollbars(false); }
		else
		{
			transform.localPosition = after;
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) p.clipOffset -= new Vector2(delta.x, delta.y);
		}
		if (!done) return;
		enabled = false;
		onFinished?.Invoke();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	[System.NonSerialized] public OnCenterCallback onCenter;
	[System.NonSerialized] public GameObject centeredObject;

	// Springs the scroll view so that target comes to the middle of its panel.
	public void CenterOn(Transform target)
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv == null || target == null) return;
		UIPanel p = sv.panel;
		Transform pt = p.transform;
		Vector4 clip = p.finalClipRegion;
		Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(pt.gameObject, pt.localPosition - offset, springStrength);
		centeredObject = target.gameObject;
		onCenter?.Invoke(centeredObject);
	}
}
