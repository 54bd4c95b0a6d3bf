/*
 * Registers press and release callbacks on UI controls with CSInputHandler, passing the callback
 * names as strings and using the prefab's UIManager2 as the target. A control can be found by name
 * in a prefab, taken from the tooltip control list for that prefab, or searched by name inside
 * each row of a grid. OnDelEvent removes the press, release and click bindings from a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSTooltipManager : TSingleton<CSTooltipManager>
{
	//---------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------
	public CSTooltipManager()
	{
	}

	/// <summary>
	/// Keeps a single manager across scene loads by destroying any extra instance's GameObject.
	/// </summary>
	protected override void Awake()
	{
		if(FindObjectsOfType<CSTooltipManager>().Length > 1)
		{    	 
			Destroy(gameObject); 
		} 
		else 
		{ 
			DontDestroyOnLoad(gameObject); 
		} 
	}

	public void OnAddEvent(long a_ID, GameObject a_GO, string a_FuncName, CSEnum.INPUT.EVENT_TYPE a_Type, MonoBehaviour a_Target)
	{
		TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, a_GO, a_FuncName, a_Type, a_Target);
	}

	public void OnAddEventUI(long a_ID, string a_PrefabName, string a_ControlName, string a_Pressfunc, string a_Releasefunc = "")
	{
		UIManager2		manager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		if(manager != null)
		{
			Transform	t0 = null;
			if (manager.GetUIGameObject (a_ControlName, out t0)) 
			{
				// Press and release are both registered under the same ID. The release is
				// registered even when no release name is passed.
				TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, t0.gameObject, a_Pressfunc, CSEnum.INPUT.EVENT_TYPE.PRESS, manager);
				TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, t0.gameObject, a_Releasefunc, CSEnum.INPUT.EVENT_TYPE.RELEASE, manager);
			}
		}
	}

	public void OnAddEventAuto(string a_PrefabName, string a_Pressfunc, string a_Releasefunc = "")
	{
		UIManager2		manager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		if(manager != null)
		{
			Transform	t0 = null;
			// The control names and their tooltip IDs both come from CSDicDataManager, looked up
			// by the prefab name.
			List<string>	listName = TSingleton<CSDicDataManager>.Instance.GetTooltipControl(a_PrefabName);
			if(listName != null)
			{
				for(int i = 0; i < listName.Count; i++)
				{
					if (manager.GetUIGameObject (listName[i], out t0)) 
					{
						long		id = TSingleton<CSDicDataManager>.Instance.GetTooltipTID(a_PrefabName, listName[i]);
						TSingleton<CSInputHandler>.Instance.AddEvent(id, t0.gameObject, a_Pressfunc, CSEnum.INPUT.EVENT_TYPE.PRESS, manager);

						// 툴팁 테이블 정보로 타입 1이면 자동 처리해서 릴리즈 함수 추가.
						long	type = CSVDataParser.Instance.GetCSVIntData("Tooltip", "TTIP_TYPE", id);
						// Any other type gets only the press binding.
						if(type == 1)
						{
							TSingleton<CSInputHandler>.Instance.AddEvent(id, t0.gameObject, a_Releasefunc, CSEnum.INPUT.EVENT_TYPE.RELEASE, manager);
						}
					}
				}
			}
		}
	}

	public void OnAddEventGrid(long a_ID, NGUIGridBuilder a_GridBuilder, string a_PrefabName, string a_ControlName, string a_Pressfunc, string a_Releasefunc = "")
	{
		UIManager2		manager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		if(manager != null)
		{
			NGUIGridBuilder	builder	= a_GridBuilder;
			if(builder != null)
			{
				GameObject		go = null;
				Transform[]		targetArr;
				List<long>		list = builder.GetKeyList();
				// Rows are taken by index up to the key list's count, so row i is assumed to match
				// key i.
				for(int i = 0; i < list.Count; i++)
				{
					go = builder.GetChild(i);
					if(go != null)
					{
						// The search includes inactive objects and the row itself. Every transform
						// whose name matches exactly is bound, all under the same a_ID.
						targetArr = go.transform.GetComponentsInChildren<Transform>(true);
						for(int j = 0; j < targetArr.Length; j++)
						{
							if(a_ControlName.Equals(targetArr[j].name) == true)
							{
								TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, targetArr[j].gameObject, a_Pressfunc, CSEnum.INPUT.EVENT_TYPE.PRESS, manager);
								TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, targetArr[j].gameObject, a_Releasefunc, CSEnum.INPUT.EVENT_TYPE.RELEASE, manager);
							}
						}
					}
				}
			}
		}
	}

	public void OnDelEvent(GameObject a_GO)
	{
		// All three event types are removed whether or not each one was registered.
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.PRESS);
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.RELEASE);
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.CLICK);
	}
}
