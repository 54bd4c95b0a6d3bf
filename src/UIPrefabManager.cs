using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen lifecycle. A screen is the view ResourceMgr.GetUIPrefab gives for its key, placed under a
/// root of uimainroot, named after the key and registered by that name with its UIManager2. Opened
/// screens are stacked so the back key reaches the latest one.
/// </summary>
public class UIPrefabManager : TSingleton<UIPrefabManager>
{
	private Dictionary<string, UIManager2> m_DicUI = new Dictionary<string, UIManager2>();
	// Screens opened with open_DestroyPrefab are deleted instead of hidden when closed.
	private HashSet<string> m_DestroyOnClose = new HashSet<string>();
	private List<string> m_UIStack = new List<string>();
	private bool m_IsPreventRewind = false;

	public Camera UICamera2D
	{
		get { return TSingleton<CS2DAssetManager>.Instance.UICamera2D; }
	}

	void Update()
	{
		// The back key goes to the screen on top of the stack, unless rewinding is held off.
		if (m_IsPreventRewind == false && m_UIStack.Count > 0 && Input.GetKeyDown(KeyCode.Escape))
		{
			string key = m_UIStack[m_UIStack.Count - 1];
			UIManager2 ui = GetUIManager(key);
			if (ui != null)
				ui.OnBackButton();
			else
				m_UIStack.Remove(key);
		}
	}

	#region Open
	public UIManager2 UIOpen(string uiPrefName, bool open_DestroyPrefab = false, bool needAuth = false)
	{
		return Open(uiPrefName, false, 0L, 0L, open_DestroyPrefab, TSingleton<CS2DAssetManager>.Instance.UIBaseRoot);
	}

	public UIManager2 UIValOpen(string name, long value1 = 0L, long value2 = 0L, bool open_DestroyPrefab = false)
	{
		return Open(name, true, value1, value2, open_DestroyPrefab, TSingleton<CS2DAssetManager>.Instance.UIBaseRoot);
	}

	public UIManager2 SecondOpen(string name, long value1, long value2)
	{
		return Open(name, true, value1, value2, false, TSingleton<CS2DAssetManager>.Instance.SecondRoot);
	}

	public UIManager2 AssistOpen(string name, long value1, long value2)
	{
		return Open(name, true, value1, value2, false, TSingleton<CS2DAssetManager>.Instance.AssistRoot);
	}

	/// <summary>
	/// A registered screen is shown again; otherwise the view is loaded and set up once. Either way
	/// it goes on top of the stack and is redrawn (UI_UPDATE): with the two values as key name and
	/// key value, or without values with the keys it was last drawn with.
	/// </summary>
	private UIManager2 Open(string a_Key, bool a_HasValue, long a_Value1, long a_Value2, bool a_DestroyOnClose, GameObject a_Root)
	{
		UIManager2 ui = GetUIManager(a_Key);
		if (ui == null)
		{
			GameObject go = TSingleton<ResourceMgr>.Instance.GetUIPrefab(a_Key);
			if (go == null)
			{
				if (CSUtils.IsDebug())
					Debug.LogError("Exception Error : Can Not Load UI : [ " + a_Key + " ]");
				return null;
			}

			ui = go.GetComponent<UIManager2>();
			if (ui == null)
			{
				if (CSUtils.IsDebug())
					Debug.LogError("Exception Error : No UIManager2 On UI : [ " + a_Key + " ]");
				Destroy(go);
				return null;
			}

			go.name = a_Key;
			go.transform.parent = a_Root.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;

			m_DicUI[a_Key] = ui;
			ui.AddUIGameObject(go.transform);
			ui.OnLoaded();
		}

		if (a_DestroyOnClose)
			m_DestroyOnClose.Add(a_Key);
		else
			m_DestroyOnClose.Remove(a_Key);

		ui.gameObject.SetActive(true);
		TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(ui.gameObject);

		m_UIStack.Remove(a_Key);
		m_UIStack.Add(a_Key);

		if (a_HasValue)
			ui.OnMsg2(a_Key, UIMessage.UI_UPDATE, a_Value1, a_Value2, a_Key);
		else
			ui.Refresh();
		return ui;
	}

	public void UIActivate(string uiPrefName)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		if (ui != null)
			ui.gameObject.SetActive(true);
	}
	#endregion

	#region Close
	public void UIClose(string uiPrefName)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		if (ui == null)
			return;

		if (m_DestroyOnClose.Contains(uiPrefName))
		{
			UIDelete(uiPrefName);
			return;
		}

		m_UIStack.Remove(uiPrefName);
		if (ui.gameObject.activeSelf)
		{
			TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(ui.gameObject);
			ui.gameObject.SetActive(false);
		}
	}

	public void UIDelete(string strUIPrefabName)
	{
		UIManager2 ui = GetUIManager(strUIPrefabName);
		if (ui == null)
			return;

		m_DicUI.Remove(strUIPrefabName);
		m_DestroyOnClose.Remove(strUIPrefabName);
		m_UIStack.Remove(strUIPrefabName);
		TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(ui.gameObject);
		Destroy(ui.gameObject);
	}

	public void UIDeleteAll()
	{
		foreach (string key in new List<string>(m_DicUI.Keys))
		{
			UIDelete(key);
		}
		m_UIStack.Clear();
	}

	/// <summary>
	/// Scene exit: every screen except those under AssistRoot (chat) is closed and the stack is
	/// emptied.
	/// </summary>
	public void AllUICleanup()
	{
		GameObject assistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot;
		foreach (string key in new List<string>(m_DicUI.Keys))
		{
			UIManager2 ui = GetUIManager(key);
			if (ui != null && (assistRoot == null || ui.transform.parent != assistRoot.transform))
			{
				UIClose(key);
			}
		}
		ResetUIStack();
	}

	public void UIReset(string uiPrefName)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		if (ui != null)
			ui.Reset();
	}
	#endregion

	#region Stack
	public void RemoveUIStack(string uiPrefName)
	{
		m_UIStack.Remove(uiPrefName);
	}

	public void ResetUIStack()
	{
		m_UIStack.Clear();
	}

	public void PreventRewind(bool a_IsPrevent)
	{
		m_IsPreventRewind = a_IsPrevent;
	}
	#endregion

	#region Lookup
	/// <summary>
	/// Null when the name is not registered; an entry whose screen was destroyed elsewhere is
	/// dropped here.
	/// </summary>
	public UIManager2 GetUIManager(string uiPrefName)
	{
		UIManager2 ui;
		if (string.IsNullOrEmpty(uiPrefName) || m_DicUI.TryGetValue(uiPrefName, out ui) == false)
			return null;

		if (ui == null)
		{
			m_DicUI.Remove(uiPrefName);
			return null;
		}
		return ui;
	}

	public bool GetUIManager(string uiPrefName, out UIManager2 a_UIManager)
	{
		a_UIManager = GetUIManager(uiPrefName);
		return a_UIManager != null;
	}

	public bool IsUIManger(string uiPrefName)
	{
		return GetUIManager(uiPrefName) != null;
	}

	public bool IsUIActivate(string uiPrefName)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		return ui != null && ui.gameObject.activeSelf;
	}

	public GameObject GetUIControlObject(string uiPrefName, string a_ControlName)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		return ui != null ? GetUIControlObject(ui.gameObject, a_ControlName) : null;
	}

	/// <summary>
	/// Searches every registered screen for the control.
	/// </summary>
	public GameObject GetUIControlObject(string a_ControlName)
	{
		foreach (UIManager2 ui in m_DicUI.Values)
		{
			GameObject go = ui != null ? GetUIControlObject(ui.gameObject, a_ControlName) : null;
			if (go != null)
				return go;
		}
		return null;
	}

	public GameObject GetUIControlObject(GameObject a_Parent, string a_ControlName)
	{
		if (a_Parent == null || string.IsNullOrEmpty(a_ControlName))
			return null;

		foreach (Transform t in a_Parent.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == a_ControlName)
				return t.gameObject;
		}
		return null;
	}

	public bool IsGridBuilderUI(string uiPrefName)
	{
		return GetNGUIGridBuilderArr(uiPrefName).Count > 0;
	}

	/// <summary>
	/// Names of the controls of the screen that carry an NGUIGridBuilder.
	/// </summary>
	public List<string> GetNGUIGridBuilderArr(string uiPrefName)
	{
		List<string> names = new List<string>();
		UIManager2 ui = GetUIManager(uiPrefName);
		if (ui != null)
		{
			foreach (NGUIGridBuilder builder in ui.GetComponentsInChildren<NGUIGridBuilder>(true))
			{
				names.Add(builder.name);
			}
		}
		return names;
	}
	#endregion

	#region Update
	/// <summary>
	/// Hands the message to the screen's OnMsg2; option names the control (or the screen itself).
	/// The root name is where the screen lives; screens are found by their own name.
	/// </summary>
	public void SendMsg(string uiPrefName, string value, UIMessage message, long par1, long par2, string option)
	{
		UIManager2 ui = GetUIManager(value);
		if (ui == null)
		{
			if (CSUtils.IsDebug())
				Debug.Log("SendMsg : Can Not Found UI : [ " + value + " ] in " + uiPrefName);
			return;
		}
		ui.OnMsg2(option, message, par1, par2, option);
	}

	public void SendMsg(string uiPrefName, string value, UIMessage message, long par1, string name)
	{
		SendMsg(uiPrefName, value, message, par1, 0L, name);
	}

	/// <summary>
	/// Builds the grid through the screen's UpdateGridControls, as the grid control is.
	/// </summary>
	public void UpdateGrid(string uiPrefName, string a_GridName, long a_KeyValue = 0L)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		GameObject go = GetUIControlObject(uiPrefName, a_GridName);
		if (ui != null && go != null)
			ui.UpdateGridControls(go, go.GetComponent<NGUIGridBuilder>(), a_KeyValue);
	}

	/// <summary>
	/// Shows the grid control and builds it when it carries an NGUIGridBuilder.
	/// </summary>
	public void UpdateGridByKeyValue(string uiPrefName, string a_GridName, long a_KeyValue = 0L)
	{
		UIManager2 ui = GetUIManager(uiPrefName);
		if (ui != null)
			ui.UpdateGridByKeyValue(a_GridName, a_KeyValue);
	}

	/// <summary>
	/// Redraws every shown screen with its stored keys, e.g. after the language changed.
	/// </summary>
	public void RefreshActiveList()
	{
		foreach (UIManager2 ui in new List<UIManager2>(m_DicUI.Values))
		{
			if (ui != null && ui.gameObject.activeSelf)
				ui.Refresh();
		}
	}
	#endregion
}
