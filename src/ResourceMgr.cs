/*
 * Persistent loader for game assets. GetObjectAsset resolves a lowercase name first through an
 * in-memory cache, then through CSBundleManager's name, asset and bundle tables into a loaded
 * AssetBundle, or else through Resources. OnLoad returns that asset, while OnInstantiate and
 * GetUIPrefab clone it. Atlases are resolved the same way and kept in their own dictionary until
 * ClearAtlas drops listed ones. Awake keeps only the first ResourceMgr alive across scenes, and
 * the static stack writers log the call stack in debug builds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ResourceMgr : TSingleton<ResourceMgr>
{
    private Dictionary<string, UnityEngine.Object> m_DicCachingAsset = new Dictionary<string, UnityEngine.Object>();
    private Dictionary<string, UIAtlas> m_DicAtlas = new Dictionary<string, UIAtlas>();

	/// <summary>
	/// If another ResourceMgr already exists this GameObject is destroyed; otherwise it survives
	/// scene loads.
	/// </summary>
	protected override void Awake()
	{
		ResourceMgr[] objs = FindObjectsOfType(typeof(ResourceMgr)) as ResourceMgr[];
		if(objs.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}			
	}
	
    /// <summary>
    /// Runs only on desktop, editor or web player platforms; WriteStackForce also requires
    /// CSUtils.IsDebug.
    /// </summary>
    public static void WriteStack()
    {
        if (GlobalConfig.IsDeskTop())
        {
            WriteStackForce();
        }
    }
    
    /// <summary>
    /// Logs each frame's method, module and declaring type as its own message, framed by separator
    /// lines.
    /// </summary>
    public static void WriteStackForce()
    {
        if (CSUtils.IsDebug())
        {
            StackTrace stackTrace = new StackTrace(); //Gets the StackTrace

            StackFrame[] stackFrames = stackTrace.GetFrames(); //Gets all StackFrames

            String stackLog = "     ====================================      \n";
            if (CSUtils.IsDebug())
                UnityEngine.Debug.Log(stackLog);

            foreach (StackFrame stackFrame in stackFrames)
            {
                System.Reflection.MethodBase methodBase = stackFrame.GetMethod();

                //method name
                String methodName = methodBase.Name + " " + methodBase.Module + " " + methodBase.DeclaringType + "\n";

                if (CSUtils.IsDebug())
                    UnityEngine.Debug.Log(methodName);
            }

            if (CSUtils.IsDebug())
                UnityEngine.Debug.Log(stackLog);
        }
    }

    #region Instantiate
    /// <summary>
    /// Maps the logical UI name to a path through CSVDataParser, using the name itself when no path
    /// is listed, and returns a new instance, or null if nothing loads.
    /// </summary>
    public GameObject GetUIPrefab(string a_Name)
    {
        string _strTempName = CSVDataParser.Instance.GetUINamePath(a_Name);
        GameObject Templete = null;
        if (string.IsNullOrEmpty(_strTempName))
        {
            Templete = OnInstantiate<GameObject>(a_Name);
        }
        else
        {
            Templete = OnInstantiate<GameObject>(_strTempName);
        }
        return Templete;
    }
    #endregion

    #region Atlas
    /// <summary>
    /// Only removes dictionary entries whose key is the atlas folder prefix plus a listed name; the
    /// next GetAtlas or GetAtlasByName call reloads them through GetObjectAsset.
    /// </summary>
    public void ClearAtlas()
    {
        List<string> clearList = TSingleton<CSUtilManager>.Instance.GetAtlasClearList();
        for (int i = 0; i < clearList.Count; ++i)
        {
            if (m_DicAtlas.ContainsKey("external/ui/atlas/" + clearList[i]))
            {
                if(CSUtils.IsDebug())
                    Debug.Log("Remove Atlas " + clearList[i]);
                m_DicAtlas.Remove("external/ui/atlas/" + clearList[i]);
            }
        }
    }

    /// <summary>
    /// Finds the atlas for a sprite name and caches its UIAtlas component under the atlas name.
    /// Returns null when the sprite has no atlas, the asset is missing or it carries no UIAtlas;
    /// such misses are not cached, so they are retried on every call.
    /// </summary>
    public UIAtlas GetAtlas(string a_sSpriteName)
    {
        string _strAtlasName = CSVDataParser.Instance.GetAtlasName(a_sSpriteName);
        if (!string.IsNullOrEmpty(_strAtlasName))
        {
            if (m_DicAtlas.ContainsKey(_strAtlasName)) // 이미 있을때
            {
                return m_DicAtlas[_strAtlasName];
            }
            else
            {
          
                GameObject atlas = GetObjectAsset<GameObject>(_strAtlasName);

                if (atlas != null)
                {
                    
                    UIAtlas newatlas = atlas.GetComponent<UIAtlas>();
                    if (newatlas != null)
                    {
                        m_DicAtlas.Add(_strAtlasName, newatlas);
                        return m_DicAtlas[_strAtlasName];
                    }
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Same lookup and cache as GetAtlas, but the caller passes the atlas name directly; both share
    /// m_DicAtlas, so an atlas loaded by either one is reused by both.
    /// </summary>
    public UIAtlas GetAtlasByName(string a_AtlasName)
    {
        if (!string.IsNullOrEmpty(a_AtlasName))
        {
            if (m_DicAtlas.ContainsKey(a_AtlasName)) // 이미 있을때
            {
                return m_DicAtlas[a_AtlasName];
            }
            else
            {
                GameObject atlas = GetObjectAsset<GameObject>(a_AtlasName);

                if (atlas != null)
                {
                    
                    UIAtlas newatlas = atlas.GetComponent<UIAtlas>();
                    if (newatlas != null)
                    {
                        m_DicAtlas.Add(a_AtlasName, newatlas);
                        return m_DicAtlas[a_AtlasName];
                    }
                }
            }
        }

        return null;
    }
    #endregion

    #region Asset Instantiate
    /// <summary>
    /// Returns the loaded asset itself, not a copy.
    /// </summary>
    public T OnLoad<T>(string a_Path) where T : UnityEngine.Object
    {
        T Templete = GetObjectAsset<T>(a_Path);
        return Templete;

    }

    /// <summary>
    /// Clones the asset so changes to the result do not touch the loaded template; returns null
    /// when loading fails.
    /// </summary>
    public T OnInstantiate<T>(string a_Path) where T : UnityEngine.Object
    {
        T Templete = OnLoad<T>(a_Path);

        if (Templete == null)
        {
            return null;
        }

        T goTemplete = (T)UnityEngine.Object.Instantiate(Templete);

        return goTemplete;
    }

    /// <summary>
    /// Names are lowercased first, so cache keys and bundle table keys must be lowercase to match.
    /// </summary>
    public T GetObjectAsset<T>(string a_ObjectName) where T : UnityEngine.Object
    {
        a_ObjectName = a_ObjectName.ToLower();

        T Templete = null;

        {
            // 캐싱에 있을때. 
            Templete = GetCachingAsset<T>(a_ObjectName);
            // Bundle and Resources lookups run only when BundleDic is not null; with it null and
            // no cache hit, the result is null. A name found in AssetFullNameDic never falls back
            // to Resources, even when its bundle is missing.
            if (Templete == null)
            {
                if (TSingleton<CSBundleManager>.Instance.BundleDic != null)
                {
                    if (TSingleton<CSBundleManager>.Instance.AssetFullNameDic.ContainsKey(a_ObjectName))
                    {
                        string AssetString = TSingleton<CSBundleManager>.Instance.AssetFullNameDic[a_ObjectName];
                        if (TSingleton<CSBundleManager>.Instance.AssetDic.ContainsKey(AssetString))
                        {
                            string BundleString = TSingleton<CSBundleManager>.Instance.AssetDic[AssetString];
                            if (!string.IsNullOrEmpty(BundleString))
                            {
                                if (TSingleton<CSBundleManager>.Instance.BundleDic.ContainsKey(BundleString))
                                {
                                    AssetBundle bd = TSingleton<CSBundleManager>.Instance.BundleDic[BundleString];
                                    if (bd != null)
                                    {
                                        Templete = bd.LoadAsset<T>(AssetString);
                                    }
                                }
                            }
                        }


                    }
                    else
                    {
                        // Names not listed in the bundle tables load from Resources under the
                        // lowercase name.
                        Templete = Resources.Load<T>(a_ObjectName) as T;

                    }
                }
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Caching Load : [ " + a_ObjectName + " ]");
            }
        }

        if (Templete == null)
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Templete(t) is null : " + a_ObjectName);
        }

        return Templete;
    }

    #endregion

    #region CachingAsset

    public void CachingAsset()
    {

    }

    public void CachingAssetInEditor()
    {

    }

    /// <summary>
    /// The first entry wins; a second object under the same name is ignored.
    /// </summary>
    public void SetCachingAsset(string a_Name, UnityEngine.Object a_Object)
    {
        if (!m_DicCachingAsset.ContainsKey(a_Name))
        {
            m_DicCachingAsset.Add(a_Name, a_Object);
        }
    }

    /// <summary>
    /// Returns null when the name is absent or the cached object is not a T, which makes
    /// GetObjectAsset go on to the bundle lookup.
    /// </summary>
    public T GetCachingAsset<T>(string a_Name) where T : UnityEngine.Object
    {
        T Templete = null;
        if (m_DicCachingAsset.ContainsKey(a_Name))
        {
            Templete = m_DicCachingAsset[a_Name] as T;
        }
        return Templete;



    }
    #endregion
}
