/*
 * Creates effect prefabs through ResourceMgr, either by a resource name or by an integer key
 * looked up in a small table. It then places them in the hierarchy and scales them. A
 * CSEffectRenderQ component on each effect is given the render queue and sorting order of the
 * nearest UIPanel above it, so effects draw in line with their panel. One-shot effects get fixed
 * maximum values instead. A battle helper spawns a revival effect on the left or right side
 * depending on which commander is targeted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class CSEffectManager : TSingleton<CSEffectManager>
{
    #region   변수

    /// <summary>
    /// Maps effect keys to prefab names. Literals such as 0201 are plain decimal in C#, so the keys
    /// are 201 to 208.
    /// </summary>
    private Dictionary<int, string> m_effectNameTemp = new Dictionary<int, string>();

    /// <summary>
    /// Fixed render queue and sorting order pushed by OnPlayOneShot, whatever panel the effect is
    /// under.
    /// </summary>
    private int m_MaxRenderQueue = 6000;
    private int m_MaxSortOrder = 50;

    #endregion

    /// <summary>
    /// Duplicate instances destroy themselves before Init, so only the surviving instance fills the
    /// key table.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType(typeof(CSEffectManager)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        // 초기화 
        Init();
        
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Clears the table first, because Dictionary.Add throws on a repeated key.
    /// </summary>
    private void Init()
    {
        m_effectNameTemp.Clear();
        m_effectNameTemp.Add(0201, "battle_icon_effect_001");
        m_effectNameTemp.Add(0202, "battle_icon_effect_002");
        m_effectNameTemp.Add(0203, "battle_icon_effect_003");
        m_effectNameTemp.Add(0204, "battle_icon_effect_004");
        m_effectNameTemp.Add(0205, "battle_icon_effect_005");
        m_effectNameTemp.Add(0206, "battle_icon_effect_006");
        m_effectNameTemp.Add(0207, "battle_icon_effect_007");
        m_effectNameTemp.Add(0208, "battle_icon_effect_008");
    }

    /// <summary>
    /// A key missing from the table is not rejected. The name stays empty and is still passed to
    /// the string overload, which asks ResourceMgr to instantiate it.
    /// </summary>
    private GameObject GetEffect(int a_EffectIndex)
    {
        string effectName = string.Empty;
        if (m_effectNameTemp.ContainsKey(a_EffectIndex) == true)
        {
            effectName = m_effectNameTemp[a_EffectIndex];
        }
        return GetEffect(effectName);
    }

    /// <summary>
    /// Any call with a null name throws, because Contains is called on it.
    /// </summary>
    private GameObject GetEffect(string effectName)
    {
        StringBuilder sb = new StringBuilder();
        sb.Length = 0;
        sb.Capacity = 0;

        // A bare name gets the UI effect folder in front: "battle_icon_effect_001" becomes
        // "External/Effect/UIEffect/battle_icon_effect_001". Any name with a slash is used as a
        // full resource path.
        if (effectName.Contains("/") == false)
            sb.AppendFormat("{0}/{1}", "External/Effect/UIEffect", effectName);
        else
            sb.Append(effectName);
        return ResourceMgr.Instance.OnInstantiate<GameObject>(sb.ToString());
    }

    public GameObject PlayUIEffect(string effectName, Transform root)
    {
        GameObject effectObj = PlayUIEffect(effectName, root, Vector3.zero, Vector3.one);
        return effectObj;
    }

    /// <summary>
    /// Gets or adds a CSUIEffectContents, records the instance name on it, places and scales the
    /// object, and then syncs it with its parent panel. Returns null when the prefab could not be
    /// created.
    /// </summary>
    public GameObject PlayUIEffect(string effectName, Transform root, Vector3 pos, Vector3 scale)
    {
        GameObject effectObj = GetEffect(effectName);
        if (effectObj != null)
        {
            CSUIEffectContents content = effectObj.GetComponent<CSUIEffectContents>();

            if (content == null)
                content = effectObj.AddComponent<CSUIEffectContents>();

            content.SetStrName(effectObj.name);
            // With a root, the effect takes the root's layer and sits at the root's origin, and
            // pos is not used. Without a root it keeps its layer and is placed at pos.
            if (root != null)
            {
                effectObj.layer = root.gameObject.layer;
                effectObj.transform.parent = root;
                effectObj.transform.localPosition = Vector3.zero;
            }
            else
            {
                effectObj.transform.localPosition = pos;
            }

            // Applies the resolution adjustment to the prefab's own scale first, then multiplies
            // each axis by scale. A scale of (2,2,2) doubles the adjusted size, and Vector3.one
            // leaves it as is.
            effectObj.transform.localScale = MainScreenController.Instance.Resoultion3DScale(effectObj.transform.localScale);
            effectObj.transform.localScale = Vector3.Scale(effectObj.transform.localScale, scale);

            OnUpdateRenderQueue(effectObj);
            OnUpdateSortOrder(effectObj);
        }
        return effectObj;
    }

    /// <summary>
    /// Returns nothing, because the effect is created inside a coroutine on this manager. Callers
    /// cannot get the instance from this overload.
    /// </summary>
    public void PlayUIEffect(int a_EffectIndex, Vector3 a_vPos, Transform a_transRoot, bool a_bLeft, float a_fDestroyTime = -1f)
    {
        StartCoroutine(PlayUIEffectCoroutine(a_EffectIndex, a_vPos, a_transRoot, a_bLeft, a_fDestroyTime));
    }

    /// <summary>
    /// Creates the effect by key, tags it with that key through SetKeyValue, positions it like the
    /// string PlayUIEffect overload, and then fixes its scale and facing.
    /// </summary>
    IEnumerator PlayUIEffectCoroutine(int a_EffectIndex, Vector3 a_vPos, Transform a_transRoot = null, bool a_bLeft = true, float a_fDestroyTime = -1f)
    {
        float DelayTime = 0.0f;
        float DestoryTime = 10.0f;
        bool Loop = true;

        if (DelayTime > 0.0f)
            yield return new WaitForSeconds(DelayTime);

        // Created through the key table, so the index must be one of the keys added in Init to get
        // a named prefab.
        GameObject EffectGameObject = GetEffect(a_EffectIndex);

        if (EffectGameObject != null)
        {
            CSUIEffectContents content = EffectGameObject.GetComponent<CSUIEffectContents>();

            if (content == null)
                content = EffectGameObject.AddComponent<CSUIEffectContents>();

            content.SetStrName(EffectGameObject.name);
            content.SetKeyValue(a_EffectIndex);
            if (a_transRoot != null)
            {
                EffectGameObject.layer = a_transRoot.gameObject.layer;
                EffectGameObject.transform.parent = a_transRoot;
                EffectGameObject.transform.localPosition = Vector3.zero;
            }
            else
            {
                EffectGameObject.transform.localPosition = a_vPos;
            }

            // Uses the inverse of the UI root's world x scale on all axes. A root scale of 0.0025
            // gives a local scale of 400, which returns the effect to world scale 1 under a parent
            // with the same world scale as the root. This replaces the prefab's own scale.
            float Scaler = CS2DAssetManager.Instance.UIMainRoot.transform.lossyScale.x;

            EffectGameObject.transform.localScale = new Vector3(1.0f / Scaler, 1.0f / Scaler, 1.0f / Scaler);

            // Facing changes only when a_bLeft is false. The first battle effect is reset to no
            // rotation, the third is turned 180 degrees about Y to mirror it, and every other key
            // keeps the prefab's rotation.
            if (a_bLeft == false && a_EffectIndex == BattleView.ui_eff_Battle_1)
                EffectGameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            else if (a_bLeft == false && a_EffectIndex == BattleView.ui_eff_Battle_3)
                EffectGameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);

            if (Loop == false && a_fDestroyTime == -1)
                Destroy(EffectGameObject, DestoryTime);

            OnUpdateRenderQueue(EffectGameObject);
            OnUpdateSortOrder(EffectGameObject);
        }       
    }

    /// <summary>
    /// Positions the effect by key through OnPlaySettings and syncs only the render queue. Unlike
    /// the string overload, the sorting order is not updated here.
    /// </summary>
    public GameObject OnPlay(int a_EffectIndex, Vector3 a_Pos, Transform a_TransRoot = null)
    {
        GameObject go = GetEffect(a_EffectIndex);
        if (go != null)
        {
            OnPlaySettings(go, a_Pos, a_TransRoot);
            OnUpdateRenderQueue(go);
        }
        return go;
    }

    public GameObject OnPlay(string a_EffectName, Vector3 a_Pos, Transform a_TransRoot = null)
    {
        GameObject go = GetEffect(a_EffectName);
        if (go != null)
        {
            OnPlaySettings(go, a_Pos, a_TransRoot);
            OnUpdateRenderQueue(go);
            OnUpdateSortOrder(go);
        }
        return go;
    }

    /// <summary>
    /// Unlike OnPlay, this does not read a parent panel. It always adds or reuses CSEffectRenderQ
    /// and pushes the fixed maxima, even when no UIPanel is above the effect.
    /// </summary>
    public GameObject OnPlayOneShot(string a_EffectName, Vector3 a_Pos, Transform a_TransRoot = null)
    {
        GameObject go = GetEffect(a_EffectName);
        if (go != null)
        {
            OnPlaySettings(go, a_Pos, a_TransRoot);

            CSEffectRenderQ rq = go.GetComponent<CSEffectRenderQ>();
            if (rq == null)
            {
                rq = go.AddComponent<CSEffectRenderQ>();
            }

            if (rq != null)
            {
                rq.OnUpdateRenderQueue(m_MaxRenderQueue);
                rq.OnUpdateSortOrder(m_MaxSortOrder);
            }
        }
        return go;
    }

    /// <summary>
    /// Takes the root's layer only when a root is given. The parent is set even when the root is
    /// null, which leaves the effect at the scene root, where a_Pos acts as a world position.
    /// Rotation is reset every time.
    /// </summary>
    private void OnPlaySettings(GameObject a_GO, Vector3 a_Pos, Transform a_TransRoot = null)
    {
        if (a_GO != null)
        {
            a_GO.layer = a_TransRoot != null ?  a_TransRoot.gameObject.layer : a_GO.layer;
            a_GO.transform.parent = a_TransRoot;
            a_GO.transform.localPosition = a_Pos;
            a_GO.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Public entry for objects created elsewhere, giving them the same render queue and sorting
    /// order sync as effects made here.
    /// </summary>
    public void OnUpdatePanel(GameObject a_GO)
    {
        OnUpdateRenderQueue(a_GO);
        OnUpdateSortOrder(a_GO);
    }

    /// <summary>
    /// Does nothing when no UIPanel is found on the object or its ancestors. Otherwise it reuses
    /// the existing CSEffectRenderQ or adds one once, then passes it the panel.
    /// </summary>
    void OnUpdateRenderQueue(GameObject a_GO)
    {
        UIPanel panel = a_GO.GetComponentInParent<UIPanel>();
        if (panel != null)
        {
            CSEffectRenderQ rq = a_GO.GetComponent<CSEffectRenderQ>();
            if(rq == null)
            {
                rq = a_GO.AddComponent<CSEffectRenderQ>();
            }

            if (rq != null)
            {
                rq.OnUpdateUIRenderQueue(panel);
            }
        }
    }

    /// <summary>
    /// Follows the same lookup as OnUpdateRenderQueue but passes the panel's sortingOrder. The two
    /// methods share one CSEffectRenderQ per object.
    /// </summary>
    void OnUpdateSortOrder(GameObject a_GO)
    {
        UIPanel panel = a_GO.GetComponentInParent<UIPanel>();
        if (panel != null)
        {
            CSEffectRenderQ rq = a_GO.GetComponent<CSEffectRenderQ>();
            if (rq == null)
            {
                rq = a_GO.AddComponent<CSEffectRenderQ>();
            }

            if (rq != null)
            {
                rq.OnUpdateSortOrder(panel.sortingOrder);
            }
        }
    }

    #region 전투 관련

    /// <summary>
    /// Ignores target IDs of zero or less. For a positive ID it spawns a fixed skill effect,
    /// mirrors one of its textures, and places it on the target commander's side.
    /// </summary>
    public void OnPlayRevivalEffect(long a_TargetID)
    {
        if (a_TargetID > 0)
        {
            string EffectName = "External/Effect/Battle_EFF/Skill/sacredGround";

            GameObject go = ResourceMgr.Instance.OnInstantiate<GameObject>(EffectName);

            if (go != null)
            {                
                // Uses the legacy ParticleRenderer type and searches the effect's whole hierarchy.
                Component[] RendererGameObjects = go.GetComponentsInChildren(typeof(ParticleRenderer));
                
                foreach (Component obj in RendererGameObjects)
                {
                    ParticleRenderer renderer = (ParticleRenderer)obj.GetComponentInChildren(typeof(ParticleRenderer));

                    if (renderer != null && renderer.name == "TextureSource")
                    {
                        // An offset of 1 with a scale of -1 on U mirrors the texture horizontally.
                        // Reading renderer.material gives this renderer its own material copy, so
                        // the shared asset is not changed. Only the first renderer named
                        // "TextureSource" is changed.
                        renderer.material.mainTextureOffset = new Vector2(1, 0);
                        renderer.material.mainTextureScale = new Vector2(-1, 1);
                        break;
                    }
                }

                // The left commander's effect goes to x = -2; every other target goes to x = +2.
                // Both are world positions on the other axes at 0.
                if (CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(a_TargetID))
                {
                    go.transform.position = new Vector3(-2f, 0, 0);
                }
                else
                {
                    go.transform.position = new Vector3(2f, 0, 0);
                }
                // Registers the instance with the battle view under its resource path, then lets
                // the sound controller set its audio volume.
                BattleViewForDesign.Instance.AddEffect(EffectName, go);
                CSSoundController.Instance.UpdateSoundVolume(go);
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.Log("Can Not Created Effect : " + EffectName);
            }
        }
    }
    #endregion
}
