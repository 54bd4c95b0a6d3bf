using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 자식 prefab 들 관리하는 부모 클래스
/// 각 아이템마다 따로 컴포넌트를 달아서 아이템과 1:1 매칭함
/// notice, grid , 등 prefab item 들을 만들기 위해 추가함
/// </summary>
public class CSChildManagement : MonoBehaviour
{
    protected string m_PrefabName = string.Empty;
    protected Dictionary<long, GameObject> m_dicData = new Dictionary<long, GameObject>();

    public virtual void InitSettings(Transform a_transRoot, string a_PrefabName, List<long> a_listID)
    {
        m_PrefabName = a_PrefabName;
        // The old children are removed before the new list is built, so IDs in a_listID replace
        // the whole set.
        RemoveAll();

        for (int i = 0; i < a_listID.Count; i++)
        {
            CreateChild(a_transRoot, a_PrefabName, a_listID[i]);
        }
    }
    /// <summary>
    /// 리스트에 있는 ID에 해당하는 prefab 들 업데이트
    /// ID는 실제 prefab에 할당되어있는 ID임
    /// </summary>
    public virtual void OnUpdateAll(List<long> a_listID)
    {
        foreach (long id in a_listID)
        {
            // IDs without a child are skipped silently.
            if (m_dicData.ContainsKey(id) == true)
            {
                OnUpdate(id);
            }
        }
    }

    public virtual void OnUpdate(long a_ID)
    {
        if (m_dicData.ContainsKey(a_ID) == true)
        {
            CSChildItem iData = m_dicData[a_ID].GetComponent<CSChildItem>();
            if (iData != null)
            {
                iData.UpdateData(a_ID);
            }
        }
    }

    //자식 prefab 들 다 제거
    public virtual void RemoveAll()
    {
        // Clones are destroyed through the asset manager by prefab name, not by the objects held
        // in the dictionary.
        if (m_dicData.Count > 0)
        {
            // With no prefab name set, only the dictionary is cleared and the clones stay alive.
            if (m_PrefabName != string.Empty)
            {
                TSingleton<CS2DAssetManager>.Instance.DestroyClones(m_PrefabName);
            }

            m_dicData.Clear();
        }
    }

    //자식 prefab 중에서 오직 a_ID 에 해당하는 prefab 만 지움
    public virtual void RemovePrefab(long a_ID)
    {
        if (m_dicData.ContainsKey(a_ID) == true)
        {

            TSingleton<CS2DAssetManager>.Instance.DestroyClone(m_PrefabName, m_dicData[a_ID].name);
            m_dicData.Remove(a_ID);
        }
    }

    //새로운 가족 하나가 추가되었다 기존 자식들은 유지하고 자식을 추가한다
    public virtual void AddPrefab(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        //create child to a_ID
        if (m_dicData.ContainsKey(a_ID) == false)  // 이미 포함하고 있다면 더이상 작업 하지 않는다
        {
            CreateChild(a_transRoot, a_PrefabName, a_ID);
        }
    }

    protected virtual void CreateChild(Transform a_transRoot, string a_PrefabName, long a_ID)
    {
        GameObject clone = TSingleton<CS2DAssetManager>.Instance.OpenClone(a_PrefabName, a_transRoot, Vector3.zero);
        if (clone != null)
        {
            clone.transform.parent = a_transRoot;

            CSChildItem iData = clone.GetComponent<CSChildItem>();
            // A clone without CSChildItem is neither tracked nor renamed, so RemoveAll and
            // RemovePrefab cannot reach it by ID.
            if (iData != null)
            {

                // SetData runs its body synchronously up to its first yield, so the item is
                // initialized before it is named and stored.
                StartCoroutine(SetData(iData, a_ID));
                // The clone is named after its ID, and RemovePrefab relies on this name to find
                // it.
                clone.name = a_ID.ToString();
                m_dicData.Add(a_ID, clone);     //현재 child 가진 object 로 보관하는것으로
            }
        }
    }

    protected virtual IEnumerator SetData(object a_Item, long a_ID)
    {
        CSChildItem item = (CSChildItem)a_Item;
        if (item != null)
        {
            item.InitSettings();
            item.SetData(a_ID);
        }
        yield return null;
    }
}
