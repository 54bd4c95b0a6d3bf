// Stand-in for the UIReuse* add-on (recycling list for NGUI): a grid of cells cloned from a template, one per data item, filled by the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public interface IReuseCellData
{
	int Index { get; set; }
}

// One list item: key name, key value and numbered parameters, as the screen's UIContents holds them.
public class UIReuseContentsData : IReuseCellData
{
	long mKeyName;
	long mKeyValue;
	List<long> mParams = new List<long>();

	public int Index { get; set; }

	public void SetKeyName(long keyName) { mKeyName = keyName; }
	public long GetKeyName() => mKeyName;
	public void SetKeyValue(long keyValue) { mKeyValue = keyValue; }
	public long GetKeyValue() => mKeyValue;
	public List<long> GetParams() => mParams;

	public void SetParam(long value, int index = 0)
	{
		while (mParams.Count <= index) mParams.Add(0L);
		mParams[index] = value;
	}

	public long GetParam(int index) => index < 0 || index >= mParams.Count ? -1L : mParams[index];
}

public class UIReuseScrollViewCell : MonoBehaviour
{
	// The index of the item this cell shows.
	public int Index = -1;
}

public class UIReuseScrollView : UIScrollView { }

public class UIReuseGrid : MonoBehaviour
{
	public GameObject m_ScrollViewPrefab;
	public float m_CellWidth = 100f;
	public float m_CellHeight = 100f;
	// Cells per row (per column when the list runs horizontally).
	public int m_LineCount = 1;
	public bool m_Horizontal;
	readonly List<IReuseCellData> mDataList = new List<IReuseCellData>();
	readonly List<UIReuseScrollViewCell> mCells = new List<UIReuseScrollViewCell>();
	Func<GameObject> mCreate;
	bool mInit;

	public List<IReuseCellData> DataList => mDataList;

	// The cells now showing an item.
	public UIReuseScrollViewCell[] CellListData => mCells.FindAll(c => c != null && c.gameObject.activeSelf).ToArray();

	public bool IsInit() => mInit;

	// create makes a new cell; without it cells are copies of m_ScrollViewPrefab. A template in the scene is hidden.
	public void InitData(Func<GameObject> create = null)
	{
		mCreate = create;
		mInit = true;
		if (m_ScrollViewPrefab != null && m_ScrollViewPrefab.activeInHierarchy) m_ScrollViewPrefab.SetActive(false);
	}

	public void ClearItem(bool update = true)
	{
		mDataList.Clear();
		if (update) UpdateAllCellData();
	}

	public void AddItem(IReuseCellData data, bool update = true)
	{
		data.Index = mDataList.Count;
		mDataList.Add(data);
		if (update) UpdateAllCellData();
	}

	public IReuseCellData GetCellData(int index) => index >= 0 && index < mDataList.Count ? mDataList[index] : null;

	// Gives every item a cell (making cells as needed), hides the cells left over, and has each cell filled.
	public void UpdateAllCellData()
	{
		for (int i = 0; i < mDataList.Count; i++)
		{
			if (i == mCells.Count) mCells.Add(CreateCell());
			mDataList[i].Index = i;
			Bind(mCells[i], i);
		}
		for (int i = mDataList.Count; i < mCells.Count; i++)
			if (mCells[i] != null) { mCells[i].Index = -1; mCells[i].gameObject.SetActive(false); }
	}

	public void UpdateCellData(int index) { if (index >= 0 && index < mDataList.Count && index < mCells.Count) Bind(mCells[index], index); }

	public void UpdateCellData(int index, IReuseCellData data)
	{
		if (index < 0 || index >= mDataList.Count) return;
		data.Index = index;
		mDataList[index] = data;
		UpdateCellData(index);
	}

	// Scrolls the scroll view above so that the item's cell comes into view.
	public void SetPostion(int index)
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv == null || index < 0 || index >= mDataList.Count || index >= mCells.Count) return;
		UIPanel p = sv.panel;
		Bounds b = sv.bounds;
		Vector4 clip = p.finalClipRegion;
		Vector3 pos = p.transform.InverseTransformPoint(mCells[index].transform.position);
		if (m_Horizontal)
		{
			float range = b.size.x - clip.z;
			sv.SetDragAmount(range > 0f ? Mathf.Clamp01((pos.x - m_CellWidth * 0.5f - b.min.x) / range) : 0f, 0f, true);
		}
		else
		{
			float range = b.size.y - clip.w;
			sv.SetDragAmount(0f, range > 0f ? Mathf.Clamp01((b.max.y - pos.y - m_CellHeight * 0.5f) / range) : 0f, true);
		}
	}

	UIReuseScrollViewCell CreateCell()
	{
		GameObject go = mCreate != null ? mCreate() : Instantiate(m_ScrollViewPrefab);
		go.name = m_ScrollViewPrefab != null ? m_ScrollViewPrefab.name : go.name;
		Vector3 scale = go.transform.localScale;
		go.transform.SetParent(transform, false);
		go.transform.localScale = scale;
		go.layer = gameObject.layer;
		return go.GetComponent<UIReuseScrollViewCell>() ?? go.AddComponent<UIReuseScrollViewCell>();
	}

	// Places the cell for item index and has the screen fill it, as UIManager2.UpdateContentsOnOneObject does for a control.
	void Bind(UIReuseScrollViewCell cell, int index)
	{
		int line = Mathf.Max(1, m_LineCount), a = index % line, b = index / line;
		cell.Index = index;
		cell.transform.localPosition = m_Horizontal ? new Vector3(b * m_CellWidth, -a * m_CellHeight, 0f) : new Vector3(a * m_CellWidth, -b * m_CellHeight, 0f);
		cell.gameObject.SetActive(true);
		var data = mDataList[index] as UIReuseContentsData;
		for (Transform t = transform; t != null; t = t.parent)
			foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = mb.GetType().GetMethod("UpdateContentsOnOneObject", new[] { typeof(GameObject), typeof(long), typeof(long), typeof(List<long>) });
				if (m == null) continue;
				m.Invoke(mb, new object[] { cell.gameObject, data?.GetKeyName() ?? 0L, data?.GetKeyValue() ?? 0L, data?.GetParams() });
				return;
			}
	}
}

// A cell part that can be dragged onto a drop surface; the target's named methods get the dragged object (and the surface).
public class UIReuseDragDropItem : MonoBehaviour
{
	public bool interactable = true;
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mDropFn;
	[SerializeField] string mDragStartFn;
	[SerializeField] string mDragDropStartFn;

	public void SetTarget(MonoBehaviour target) { mTarget = target; }
	public void SetDropFn(string fn) { mDropFn = fn; }
	public void SetDragStartFn(string fn) { mDragStartFn = fn; }
	public void SetDragDropStartFn(string fn) { mDragDropStartFn = fn; }

	void Call(string fn, params object[] args)
	{
		if (mTarget == null || string.IsNullOrEmpty(fn)) return;
		var del = new EventDelegate(mTarget, fn);
		for (int i = 0; i < args.Length && del.parameters != null && i < del.parameters.Length; i++) del.parameters[i].value = args[i];
		del.Execute();
	}

	void OnDragStart()
	{
		if (!enabled || !interactable) return;
		Call(mDragStartFn, gameObject);
		Call(mDragDropStartFn, gameObject);
	}

	void OnDragEnd()
	{
		if (!enabled || !interactable) return;
		GameObject surface = UICamera.hoveredObject;
		if (surface != null && surface != gameObject) Call(mDropFn, gameObject, surface);
	}
}
