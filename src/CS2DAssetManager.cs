/*
 * Builds a persistent 2D UI root from a resource at startup, then manages UI prefab instances
 * parented under it. Two registries share the work. m_dicData holds at most one instance per name,
 * which OpenGO reuses and shows again. m_dicClone keeps a list per name, and each successful
 * OpenClone appends a new copy to it. Every instance comes from ResourceMgr.GetUIPrefab through
 * GetPrefab, which names it, places it, sets it active or inactive and reports that state to
 * CSUIDepthManager. Awake must run Settings before any overload that defaults to UIBaseRoot is
 * called, since that root stays null until InitAttribute finds it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CS2DAssetManager : TSingleton<CS2DAssetManager>
{
    #region Field
    /// <summary>
    /// Scratch reference used only by AddClone to build the first list for a new key. Reassigning
    /// it does not touch lists already stored in m_dicClone.
    /// </summary>
    private List<GameObject> l_ListGO;

    private GameObject _UIMainRoot;
    private GameObject _CameraRoot;
    private GameObject _SubCameraRoot;
    private Camera _UICamera2D;
    private Camera _UICamera2DSub;
    private GameObject _UIBaseRoot;
    private GameObject _SecondRoot;
    private GameObject _AssistRoot;
    /// <summary>
    /// Shared scratch slot written by nearly every open, create and close step. Nested calls
    /// overwrite it, so after any call it holds only the last object handled and carries no meaning
    /// between calls.
    /// </summary>
    private GameObject _ContainerGO;
    /// <summary>
    /// Joined with _StrUIMainRoot to form the resource path that CreateUIRoot passes to
    /// ResourceMgr.OnInstantiate.
    /// </summary>
    private readonly string _StrOriginPath = "Internal/UI/2D/";
    private readonly string _StrUIMainRoot = "uimainroot";
    /// <summary>
    /// These child names are looked up by Transform.Find in InitAttribute. Renaming the matching
    /// objects in the root prefab without changing these strings makes InitAttribute throw.
    /// </summary>
    private readonly string _StrCameraRoot = "UICamera2D";
    private readonly string _StrSubCameraRoot = "UICamera2DSub";
    private readonly string _StrUIBaseRoot = "UIBaseRoot";
    private readonly string _StrSecondRoot = "SecondRoot";
    private readonly string _StrAssistRoot = "AssistRoot";

    /// <summary>
    /// Single-instance registry keyed by the name passed to OpenGO, which GetPrefab also gives to
    /// the GameObject. An entry can survive as a destroyed object that compares equal to null. The
    /// private OpenGO drops and rebuilds such entries, while IsGO still reports them.
    /// </summary>
    private Dictionary<string, GameObject> m_dicData = new Dictionary<string, GameObject>();
    /// <summary>
    /// Multi-instance registry in which each key maps to every copy OpenClone made under that name.
    /// Destroyed copies can linger as null entries. Only DestroyClone and DestroyClones shrink or
    /// empty a list, and no method removes the key itself.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_dicClone = new Dictionary<string, List<GameObject>>();
    #endregion

    #region Constructor
    #endregion

    #region Override
    /// <summary>
    /// When more than one instance exists, this one's whole GameObject is destroyed and Settings is
    /// skipped. The UI root is therefore built only by an instance that found itself alone.
    /// </summary>
    protected override void Awake()
    {
        if (GameObject.FindObjectsOfType<CS2DAssetManager>().Length > 1)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
            Settings();
        }
    }
    #endregion

    #region Properties
    /// <summary>
    /// These roots and cameras are filled in by InitAttribute and stay null if the root prefab
    /// failed to load.
    /// </summary>
    public GameObject UIMainRoot
    {
        get
        {
            return _UIMainRoot;
        }
    }
    public GameObject CameraRoot
    {
        get
        {
            return _CameraRoot;
        }
    }
    public GameObject SubCameraRoot
    {
        get
        {
            return _SubCameraRoot;
        }
    }
    public Camera UICamera2D
    {
        get
        {
            return _UICamera2D;
        }
    }
    public Camera UICamera2DSub
    {
        get
        {
            return _UICamera2DSub;
        }
    }
    public GameObject UIBaseRoot
    {
        get
        {
            return _UIBaseRoot;
        }
    }
    public GameObject SecondRoot
    {
        get
        {
            return _SecondRoot;
        }
    }
    public GameObject AssistRoot
    {
        get
        {
            return _AssistRoot;
        }
    }
    #endregion

    #region Public
    /// <summary>
    /// The lookup also reports the object to CSUIDepthManager as opened, but it does not change the
    /// active state. An entry whose object was destroyed is still found and returned.
    /// </summary>
    public GameObject GetGO(string a_Name)
    {
        if (m_dicData.ContainsKey(a_Name))
        {
            TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(m_dicData[a_Name]);
            return m_dicData[a_Name];
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("Can Not Found GameObject : [ " + a_Name + " ]");
        }

        return null;
    }

    /// <summary>
    /// Returns the first live copy, in creation order, whose name matches. GetPrefab names every
    /// copy after its key, so an a_ValueName equal to a_KeyName finds the first live copy, and
    /// other values match only copies that a caller has renamed.
    /// </summary>
    public GameObject GetClone(string a_KeyName, string a_ValueName)
    {
        if (m_dicClone.ContainsKey(a_KeyName))
        {
            for (int _index = 0; _index < m_dicClone[a_KeyName].Count; _index++)
            {
                if (m_dicClone[a_KeyName][_index] != null)
                {
                    if (m_dicClone[a_KeyName][_index].name == a_ValueName)
                    {
                        return m_dicClone[a_KeyName][_index];
                    }
                }
            }
        }

        if (CSUtils.IsDebug())
            Debug.Log("Can Not Found Clone : [ " + a_ValueName + " ]");

        return null;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller's changes alter the registry. The
    /// list may contain null entries for destroyed copies.
    /// </summary>
    public List<GameObject> GetClones(string a_Name)
    {
        if (m_dicClone.ContainsKey(a_Name))
        {
            return m_dicClone[a_Name];
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("Can Not Found Clone : [ " + a_Name + " ]");
        }

        return null;
    }

    /// <summary>
    /// True for any registered key, even when its object has been destroyed.
    /// </summary>
    public bool IsGO(string a_Name)
    {
        if (m_dicData.ContainsKey(a_Name))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Scans from the end for a live copy with exactly this name. DestroyClone uses it as a guard
    /// before indexing the list.
    /// </summary>
    public bool IsClone(string a_strKey, string a_strValue)
    {
        if (m_dicClone.ContainsKey(a_strKey) && m_dicClone[a_strKey].Count > 0)
        {
            List<GameObject> _lstTemp = m_dicClone[a_strKey];

            for (int i = _lstTemp.Count - 1; i >= 0; i--)
            {
                if (_lstTemp[i] != null && _lstTemp[i].name.Equals(a_strValue))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts entries, not live objects. A list holding only destroyed copies still yields true,
    /// while a key emptied by DestroyClones yields false.
    /// </summary>
    public bool IsClones(string a_Name)
    {
        if (m_dicClone.ContainsKey(a_Name) && m_dicClone[a_Name].Count > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Opens under UIBaseRoot at local zero, identity rotation and unit scale, active. Reading
    /// _UIBaseRoot.transform throws if InitAttribute never ran. An empty name and a failed open end
    /// in the same log line and a null result.
    /// </summary>
    public GameObject OpenGO(string a_Name)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = Vector3.zero;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenGO(a_Name, _UIBaseRoot.transform, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Same defaults as the name-only overload, but with a local position under UIBaseRoot. When
    /// the instance already exists, the private OpenGO does not apply this position.
    /// </summary>
    public GameObject OpenGO(string a_Name, Vector3 a_Pos)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenGO(a_Name, _UIBaseRoot.transform, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Lets the caller choose the parent. A failed open with a non-empty name logs both the open
    /// failure and the empty-string message.
    /// </summary>
    public GameObject OpenGO(string a_Name, Transform a_Parent, Vector3 a_Pos)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenGO(a_Name, a_Parent, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;

            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : OpenGO fail");
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Never reuses a copy. Calling this three times with the same name leaves three copies in
    /// m_dicClone under that key, each named after it.
    /// </summary>
    public GameObject OpenClone(string a_Name)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = Vector3.zero;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenClone(a_Name, _UIBaseRoot.transform, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    public GameObject OpenClone(string a_Name, Vector3 a_Pos)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenClone(a_Name, _UIBaseRoot.transform, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    public GameObject OpenClone(string a_Name, Transform a_Parent, Vector3 a_Pos)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = Quaternion.identity;
            Vector3 _scale = Vector3.one;
            bool _bActive = true;

            _ContainerGO = OpenClone(a_Name, a_Parent, _pos, _rot, _scale, _bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Hides the registered instance but keeps its entry, so a later OpenGO shows the same object
    /// again. CloseUIDepth runs only when the object was active, so closing twice reports once. A
    /// null or empty name returns with no log.
    /// </summary>
    public void CloseGO(string a_Name)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            if (!m_dicData.ContainsKey(a_Name))
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
                return;
            }
            else
                _ContainerGO = m_dicData[a_Name];

            if (_ContainerGO != null && _ContainerGO.activeSelf == true)
            {
                TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
                _ContainerGO.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivates every live copy under the key. Unlike CloseGO, it does not call
    /// CSUIDepthManager, and the copies stay registered.
    /// </summary>
    public void CloseClone(string a_Name)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            if (!m_dicClone.ContainsKey(a_Name))
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");

                return;
            }

            bool _bActive = false;

            for (int _index = 0; _index < m_dicClone[a_Name].Count; _index++)
            {
                if (m_dicClone[a_Name][_index] != null)
                {
                    m_dicClone[a_Name][_index].SetActive(_bActive);
                }
            }
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("Clone Name Is Empty.");
        }       
    }

    /// <summary>
    /// Has the same effect as CloseClone but stays silent when the name is empty.
    /// </summary>
    public void CloseClones(string a_Name)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            if (!m_dicClone.ContainsKey(a_Name))
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");

                return;
            }

            // Like CloseClone, destroyed copies still in the list are skipped.
            for (int _index = 0; _index < m_dicClone[a_Name].Count; _index++)
            {
                if (m_dicClone[a_Name][_index] != null)
                    m_dicClone[a_Name][_index].SetActive(false);
            }
        }
    }

    /// <summary>
    /// An unknown name is first opened with OpenGO(string) defaults, which makes it active and
    /// opens its depth. The SetActive below then changes only the active flag and does not tell
    /// CSUIDepthManager. A registered but destroyed entry is not rebuilt here. A null name throws
    /// from Dictionary.ContainsKey.
    /// </summary>
    public void SetActiveGO(string a_Name, bool a_bActive)
    {
        if (!m_dicData.ContainsKey(a_Name))
            OpenGO(a_Name);

        if (m_dicData.ContainsKey(a_Name) && m_dicData[a_Name] != null)
            m_dicData[a_Name].SetActive(a_bActive);
    }

    /// <summary>
    /// Matches by the object's name only. It destroys the object passed in, removes whatever entry
    /// holds that name and, unlike the string overload, skips CloseUIDepth.
    /// </summary>
    public void DestroyGO(GameObject a_GO)
    {
        if (a_GO == null)
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : GameObject Is Null");

            return;
        }

        if (!m_dicData.ContainsKey(a_GO.name))
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : Can Not Found Name : [ " + a_GO.name + " ]");

            return;
        }

        // Object.Destroy is deferred to the end of the frame, so a_GO.name can still be read for
        // the removal below.
        GameObject.Destroy(a_GO);
        m_dicData.Remove(a_GO.name);
    }

    /// <summary>
    /// An entry whose object is already destroyed is removed without calling the depth manager.
    /// </summary>
    public void DestroyGO(string a_Name)
    {
        if (string.IsNullOrEmpty(a_Name))
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : String Is Empty");

            return;
        }

        if (!m_dicData.ContainsKey(a_Name))
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : Can Not Found Name : [ " + a_Name + " ]");

            return;
        }

        if (m_dicData[a_Name] != null)
        {
            TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(m_dicData[a_Name]);
            GameObject.Destroy(m_dicData[a_Name]);
        }

        m_dicData.Remove(a_Name);
    }

    /// <summary>
    /// Destroys and unregisters every live copy under the key whose name matches, not only the
    /// first one.
    /// </summary>
    public void DestroyClone(string a_strKey, string a_strValue)
    {
        if (string.IsNullOrEmpty(a_strKey) == false)
        {
            if (IsClone(a_strKey, a_strValue))
            {
                List<GameObject> _lstTemp = m_dicClone[a_strKey];

                // Walking backwards keeps the unvisited indices valid while Remove shrinks the
                // list. _lstTemp is the same list object as m_dicClone[a_strKey].
                for (int i = _lstTemp.Count - 1; i >= 0; i--)
                {
                    if (_lstTemp[i] != null && _lstTemp[i].name.Equals(a_strValue))
                    {
                        GameObject.Destroy(_lstTemp[i]);
                        m_dicClone[a_strKey].Remove(_lstTemp[i]);
                    }
                }
            }
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.LogError("Exception Error : Name Is Empty : [ Key : " + a_strKey + " ] , [ Value : " + a_strValue + " ].");
            return;
        }
    }

    /// <summary>
    /// Rejects only the empty string. A null name passes this check and makes ContainsKey throw.
    /// </summary>
    public void DestroyClones(string a_Name)
    {
        if (a_Name == string.Empty)
        {
            if (CSUtils.IsDebug())
                Debug.Log("Exception Error : String Is Empty");

            return;
        }

        if (!m_dicClone.ContainsKey(a_Name))
        {
            if (CSUtils.IsDebug())
                Debug.Log("Can Not Found Name : [ " + a_Name + " ]");

            return;
        }

        List<GameObject> _lstTemp = m_dicClone[a_Name];

        for (int i = _lstTemp.Count - 1; i >= 0; i--)
        {
            if (_lstTemp[i] != null)
            {
                GameObject.Destroy(_lstTemp[i]);
            }
        }

        // The key stays with an empty list, so IsClones turns false and GetClones returns this
        // empty list rather than null.
        m_dicClone[a_Name].Clear();
    }
    #endregion

    #region Private
    private void Settings()
    {
        CreateUIRoot();
    }

    /// <summary>
    /// The root is kept across scene loads, as this manager is. If instantiation fails,
    /// InitAttribute is skipped and every root property stays null.
    /// </summary>
    private void CreateUIRoot()
    {
        _UIMainRoot = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(_StrOriginPath + _StrUIMainRoot) as GameObject;
        CSDebug.NullLog<GameObject>(_UIMainRoot);

        if (_UIMainRoot != null)
        {
            GameObject.DontDestroyOnLoad(_UIMainRoot);
            InitAttribute(_UIMainRoot);
        }
    }

    /// <summary>
    /// Expects UICamera2D, UICamera2DSub and AssistRoot as direct children of the main root, with
    /// UIBaseRoot and SecondRoot under UICamera2D. Transform.Find returns null for a missing child,
    /// so the .gameObject access throws. The main camera is registered with CSCameraManager as the
    /// 2D camera, and both cameras get its resolution setup.
    /// </summary>
    private void InitAttribute(GameObject a_GO)
    {
        _CameraRoot = a_GO.transform.Find(_StrCameraRoot).gameObject;
        _SubCameraRoot = a_GO.transform.Find(_StrSubCameraRoot).gameObject;

        _UICamera2D = _CameraRoot.GetComponent<Camera>();
        _UICamera2DSub = _SubCameraRoot.GetComponent<Camera>();

        _UIBaseRoot = _CameraRoot.transform.Find(_StrUIBaseRoot).gameObject;
        _SecondRoot = _CameraRoot.transform.Find(_StrSecondRoot).gameObject;
        _AssistRoot = a_GO.transform.Find(_StrAssistRoot).gameObject;

        TSingleton<CSCameraManager>.Instance.SetCamera2D(_UICamera2D);

        TSingleton<CSCameraManager>.Instance.SetResolutionCamera(_UICamera2D);
        TSingleton<CSCameraManager>.Instance.SetResolutionCamera(_UICamera2DSub);
    }

    /// <summary>
    /// Creates the named instance on first use and reuses it afterwards. On reuse only the parent
    /// and the active state are applied, so the position, rotation and scale passed in are ignored.
    /// The depth manager is told only when the active state actually flips.
    /// </summary>
    private GameObject OpenGO(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = a_Rot;
            Vector3 _scale = a_Scale;
            bool _bActive = a_bActive;

            // Unity objects compare equal to null after Destroy, so an entry whose object was
            // destroyed elsewhere is dropped here and rebuilt below.
            if (m_dicData.ContainsKey(a_Name) && m_dicData[a_Name] == null)
                m_dicData.Remove(a_Name);

            if (!m_dicData.ContainsKey(a_Name))
            {
                _ContainerGO = CreateGO(a_Name, a_Parent, _pos, _rot, _scale, _bActive);

                if (_ContainerGO == null)
                {
                    if (CSUtils.IsDebug())
                        Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
                }
            }
            else
            {
                _ContainerGO = m_dicData[a_Name];

                if (_ContainerGO != null)
                {
                    // Assigning transform.parent keeps the world position, so the local position
                    // can change when the new parent differs from the old one.
                    _ContainerGO.transform.parent = a_Parent;

                    if (_ContainerGO.activeSelf != _bActive)
                    {
                        if (_bActive == true)
                        {
                            TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(_ContainerGO);
                        }
                        else
                        {
                            TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
                        }
                    }

                    _ContainerGO.SetActive(_bActive);
                }
            }

            return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Each call creates and registers a brand-new copy through CreateClone. The public overloads
    /// always pass true for a_bActive.
    /// </summary>
    private GameObject OpenClone(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive = true)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            Vector3 _pos = a_Pos;
            Quaternion _rot = a_Rot;
            Vector3 _scale = a_Scale;
            bool _bActive = a_bActive;

            _ContainerGO = CreateClone(a_Name, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);

            if (_ContainerGO != null)
                return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Only successful loads are registered, so a failed prefab leaves no entry and the next OpenGO
    /// tries again.
    /// </summary>
    private GameObject CreateGO(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            _ContainerGO = GetPrefab(a_Name, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);

            if (_ContainerGO == null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");

                return null;
            }

            AddGameObject(a_Name, _ContainerGO);

            return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Appends each successful copy to its key's list through AddClone.
    /// </summary>
    private GameObject CreateClone(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            _ContainerGO = GetPrefab(a_Name, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);

            if (_ContainerGO == null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");

                return null;
            }

            AddClone(a_Name, _ContainerGO);

            return _ContainerGO;
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// Renames the object to a_Name, which every registry lookup by GameObject name depends on. It
    /// then places the object with DataSet and reports it to CSUIDepthManager as opened or closed
    /// according to a_bActive.
    /// </summary>
    private GameObject GetPrefab(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive)
    {
        if (!string.IsNullOrEmpty(a_Name))
        {
            _ContainerGO = TSingleton<ResourceMgr>.Instance.GetUIPrefab(a_Name);

            if (_ContainerGO != null)
            {
                _ContainerGO.name = a_Name;

                DataSet(_ContainerGO, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);

                if (a_bActive)
                {
                    TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(_ContainerGO);
                }
                else
                {
                    TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
                }

                return _ContainerGO;
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");

                return null;
            }
        }

        if (CSUtils.IsDebug())
            Debug.LogError("Exception Error : String Is Empty");

        return null;
    }

    /// <summary>
    /// On a duplicate key the first object is kept and the new one is only logged, not destroyed.
    /// </summary>
    private void AddGameObject(string a_Name, GameObject a_Prefab)
    {
        if (m_dicData.ContainsKey(a_Name))
        {
            if (CSUtils.IsDebug())
                Debug.LogError("The same key already exists : [ " + a_Name + " ]");

            return;
        }

        m_dicData.Add(a_Name, a_Prefab);
    }

    /// <summary>
    /// The first copy for a key creates its list and later copies are appended, so list order is
    /// creation order.
    /// </summary>
    private void AddClone(string a_Name, GameObject a_Prefab)
    {
        if (m_dicClone.ContainsKey(a_Name))
        {
            m_dicClone[a_Name].Add(a_Prefab);
        }
        else
        {
            l_ListGO = new System.Collections.Generic.List<GameObject>();
            l_ListGO.Add(a_Prefab);
            m_dicClone.Add(a_Name, l_ListGO);
        }
    }

    /// <summary>
    /// The parent is set first so that the local position, rotation and scale that follow are
    /// relative to it. Parent assignment keeps the world position, and the local values then
    /// overwrite it. For example, an a_Pos of (0, 100, 0) under UIBaseRoot ends 100 units up in
    /// UIBaseRoot's local space. Activation comes last, after placement.
    /// </summary>
    private void DataSet(GameObject a_Prefab, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot, Vector3 a_Scale, bool a_bActive)
    {
        a_Prefab.transform.parent = a_Parent;
        a_Prefab.transform.localPosition = a_Pos;
        a_Prefab.transform.localRotation = a_Rot;
        a_Prefab.transform.localScale = a_Scale;
        a_Prefab.SetActive(a_bActive);
    }
    #endregion
}
