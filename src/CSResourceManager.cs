/*
 * Loads assets from Resources by path and caches them under the lower-cased path so each one is
 * loaded once, with instantiation and UI atlas lookup built on top. GetObjectAsset checks the
 * cache, loads on a miss, and stores any successful load. OnLoad and OnInstantiate both go through
 * it, and GetGameObject first maps a UI name to a path using CSV data. GetAtlas maps a name to an
 * atlas name through CSV data and caches the UIAtlas component in a separate dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSResourceManager : TSingleton<CSResourceManager> 
{
	private Dictionary<string, UnityEngine.Object> m_DicAsset = new Dictionary<string, UnityEngine.Object> ();
	private Dictionary<string, UIAtlas> m_DicAtlas = new Dictionary<string, UIAtlas>();
				
	protected override void Awake()
	{
		if (FindObjectsOfType(typeof(CSResourceManager)).Length > 1)
		{
			Destroy(this.gameObject);	
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);	
		}
	}
	
	
	public GameObject GetGameObject(string a_Name) 
	{
		GameObject pObject = null;
		
		if (!string.IsNullOrEmpty(a_Name))
		{
			string pGameObjectName = a_Name;
			// A name with no CSV path is loaded using the name itself as the Resources path.
			string pGameObjectPath = CSVDataParser.Instance.GetUINamePath(pGameObjectName);
			
			if (!string.IsNullOrEmpty(pGameObjectPath))
			{
				pObject = OnInstantiate<GameObject>(pGameObjectPath);
			}
			else
			{
				// path 없음 -> 이름으로 생성
				pObject = OnInstantiate<GameObject>(pGameObjectName);
			}					
		}
		
		return pObject;		
	}
	
	public UIAtlas GetAtlas(string a_Name)
	{
		UIAtlas pAtlasObject = null;
				
		if (!string.IsNullOrEmpty(a_Name))
		{			
			string pAtlasName = CSVDataParser.Instance.GetAtlasName(a_Name);
			
			if (!string.IsNullOrEmpty(pAtlasName))
			{
				// The atlas cache is keyed by atlas name, not by the name passed in, so different
				// names that map to the same atlas share one entry.
				if (m_DicAtlas.ContainsKey(pAtlasName))
				{
					pAtlasObject = m_DicAtlas[pAtlasName];
				}
				else
				{
					// Failed lookups are not cached, so a missing atlas GameObject or component is
					// looked up again on each call.
					GameObject pAtlasGameObject = GetObjectAsset<GameObject>(pAtlasName);
					
					if (pAtlasGameObject != null)
					{   
						UIAtlas pAtlas = pAtlasGameObject.GetComponent<UIAtlas>();
						
						if (pAtlas != null)
						{
							m_DicAtlas.Add(pAtlasName, pAtlas);
							pAtlasObject = m_DicAtlas[pAtlasName];
						}
						else
						{
							if (CSUtils.IsDebug())
							{
								Debug.LogError("Debug : Can Not Found Atlas Component : " + pAtlasGameObject.name);
							}
						}
					}
					else
					{
						if (CSUtils.IsDebug())
						{
							Debug.LogError("Debug : Can Not Found Atlas GameObject : " + pAtlasName);
						}
					}
				}
			}
		}
		
		return pAtlasObject;
	}
	
	public T OnLoad<T>(string a_Path) where T : UnityEngine.Object
	{
		T pT = GetObjectAsset<T> (a_Path);
		
		return pT;
	}
	
	public T OnInstantiate<T>(string a_Path) where T : UnityEngine.Object
	{
		T pT = null;
		
		T pAsset = OnLoad<T> (a_Path);
		if (pAsset != null)
		{
			// Each call creates a new copy of the cached asset. The result is null if loading
			// failed.
			pT = GameObject.Instantiate(pAsset) as T;
		}
		
		return pT;
	}
	
	public T GetObjectAsset<T>(string a_Name) where T : UnityEngine.Object
	{
		T pObject = null;
		
		if (!string.IsNullOrEmpty(a_Name))
		{
			// Lower-casing makes cache keys case-insensitive: "UI/Icon" and "ui/icon" share one
			// entry, and Resources.Load receives the lower-case path.
			string pNameLower = a_Name.ToLower();
			
			// T 가 Cached에 존재하지 않는 경우 
			pObject = GetAsset<T> (pNameLower);
			if (pObject == null)
			{
				// A cache miss, or a cached object that is not a T (the as-cast gives null),
				// triggers a load. A successful load then replaces the cached entry, while a null
				// result is not cached.
				pObject = Resources.Load<T>(pNameLower);
				
				// Load한 T가 존재하는 경우 
				if (pObject != null)
				{
					// Load한 객체를 캐시에 저장
					SetAsset(pNameLower, pObject);
				}
				else
				{
					if(CSUtils.IsDebug())
					{
						Debug.LogError("Debug : Templete(t) is null : " + pNameLower);
					}
				}
			}
		}
		
		return pObject;
	}
	
	public void SetAsset(string a_Name, UnityEngine.Object a_Object) 
	{
		// An existing key is overwritten rather than passed to Add, which would throw on a
		// duplicate.
		if (m_DicAsset.ContainsKey(a_Name)) 
		{
			m_DicAsset[a_Name] = a_Object;
		}
		else 
		{
			m_DicAsset.Add (a_Name, a_Object);
		}
		
		
	}
	
	public T GetAsset<T>(string a_Name) where T : UnityEngine.Object
	{
		T pAssetObject = null;
		
		if (m_DicAsset.ContainsKey(a_Name)) 
		{
			pAssetObject = m_DicAsset[a_Name] as T;
		}
		
		return pAssetObject;
	}
}
