/*
 * Holds at most one procedural tile model as a child object. OnCreate clears all children, then
 * builds the model for the requested tile type, where only HEXAGON produces a mesh.
 * OnCreateTexture puts a loaded texture on that model's renderer.
 */
using UnityEngine;

public class CSMeshTile : MonoBehaviour 
{
    #region Variable
    CSMeshModel m_MeshModel = null;
    #endregion

    #region Function
    public void OnCreate(CSEnum.MAP.TILE_TYPE a_Type)
    {
        OnDestroy();                // 생성된 모델 정리.
        OnCreateMesh(a_Type);       // 해당 모델 생성.
    }

    /// <summary>
    /// Also runs as Unity's OnDestroy message. Destroy is deferred to the end of the frame, so
    /// childCount stays fixed during the loop and every child is removed.
    /// </summary>
    public void OnDestroy()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        m_MeshModel = null;
    }

    public void OnCreateTexture(CSEnum.MAP.TILE_TYPE a_Type, string a_Path)
    {
        if(m_MeshModel != null)
        {
            // Searches the model and its children for a renderer; reading mr.material gives that
            // renderer its own material instance.
            MeshRenderer mr = m_MeshModel.GetComponentInChildren<MeshRenderer>();

            if(mr != null)
            {
                mr.material.mainTexture = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(a_Path);
            }
        }
    }

    public void SetActive(bool a_IsActive)
    {
        this.gameObject.SetActive(a_IsActive);
    }

    private void OnCreateMesh(CSEnum.MAP.TILE_TYPE a_Type)
    {
        switch (a_Type)
        {
            case CSEnum.MAP.TILE_TYPE.SQUARE: break;
            case CSEnum.MAP.TILE_TYPE.HEXAGON:
                // SQUARE builds nothing, and HEXAGON builds only when no model exists, which
                // OnCreate guarantees by clearing m_MeshModel first.
                if (m_MeshModel == null)
                {
                    GameObject tObj = new GameObject();
                    tObj.name = "Hexagon Model";
                    tObj.transform.parent = transform;
                    tObj.transform.localPosition = Vector3.zero;
                    m_MeshModel = tObj.AddComponent<CSMeshModelHexagon>();
                    m_MeshModel.Initialize();
                }
                break;
        }
    }
    #endregion
}
