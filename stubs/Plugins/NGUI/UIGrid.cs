// Stand-in for NGUI's UIGrid and UITable: they order and place their children in cells or rows.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;
	[System.NonSerialized] public OnReposition onReposition;
	[System.NonSerialized] public System.Comparison<Transform> onCustomSort;
	bool mReposition;

	// Asks for a new layout on the next Update.
	public bool repositionNow { get => mReposition; set { if (value) { mReposition = true; enabled = true; } } }

	public static int SortByName(Transform a, Transform b) => string.Compare(a.name, b.name);

	public List<Transform> GetChildList() => Children(transform, hideInactive, sorting, onCustomSort);

	// The children to lay out (active ones only with hideInactive), in the sorting's order.
	internal static List<Transform> Children(Transform t, bool hideInactive, Sorting sorting, System.Comparison<Transform> custom)
	{
		var list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) list.Sort(SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (sorting == Sorting.Custom && custom != null) list.Sort(custom);
		return list;
	}

	public int GetIndex(Transform t) => GetChildList().IndexOf(t);

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// Places the children cell by cell, maxPerLine to a line, then shifts the block to the pivot.
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			Vector3 p = t.localPosition;
			float z = p.z;
			// CellSnap gets the same row layout as Horizontal in this stub, while NGUI's UIGrid
			// rounds each child's position to the nearest cell instead.
			p = arrangement == Arrangement.Vertical ? new Vector3(cellWidth * y, -cellHeight * x, z) : new Vector3(cellWidth * x, -cellHeight * y, z);
			t.localPosition = p;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			int i = (int)pivot;
			Vector2 po = new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
			float fx, fy;
			if (arrangement == Arrangement.Vertical) { fx = Mathf.Lerp(0f, maxY * cellWidth, po.x); fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y); }
			else { fx = Mathf.Lerp(0f, maxX * cellWidth, po.x); fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y); }
			foreach (Transform t in list) t.localPosition -= new Vector3(fx, fy, 0f);
		}
		onReposition?.Invoke();
	}
}

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }

	public int columns;
	public Direction direction = Direction.Down;
	public UIGrid.Sorting sorting = UIGrid.Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	[System.NonSerialized] public UIGrid.OnReposition onReposition;
	[System.NonSerialized] public System.Comparison<Transform> onCustomSort;
	bool mReposition;

	public bool repositionNow { get => mReposition; set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList() => UIGrid.Children(transform, hideInactive, sorting, onCustomSort);

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// Rows of `columns` children (one row when 0), each child placed by its widgets' bounds; rows go down (or up).
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
		int rows = (list.Count + cols - 1) / cols;
		var b = new Bounds[list.Count];
		var colW = new float[cols];
		var rowH = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i], !hideInactive);
			colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
		}
		float xOff = 0f, yOff = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			int x = i % cols, y = i / cols;
			Vector3 p = list[i].localPosition;
			p.x = xOff + b[i].extents.x - b[i].center.x + padding.x;
			p.y = direction == Direction.Down ? -yOff - b[i].extents.y - b[i].center.y - padding.y : yOff + b[i].extents.y - b[i].center.y + padding.y;
			list[i].localPosition = p;
			xOff += colW[x] + padding.x * 2f;
			if (x == cols - 1) { xOff = 0f; yOff += rowH[y] + padding.y * 2f; }
		}
		onReposition?.Invoke();
	}
}
