/*
 * Returns GameObjects by name from a cache, creating them on a miss through CS2DAssetManager's
 * OpenGO under its CameraRoot at zero position, then renaming and caching them.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSAssetManager : TSingleton<CSAssetManager>
{
    private Dictionary<string, GameObject> m_DicData = new Dictionary<string, GameObject> ();

    protected override void Awake ()
    {
        // When another CSAssetManager already exists, this object is destroyed; otherwise it
        // persists across scene loads.
        if (FindObjectsOfType<CSAssetManager> ().Length > 1) {
            Destroy (gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
        }
    }

    public GameObject GetAsset (string a_Name)
    {
        GameObject l_Result = null;
        if (m_DicData.ContainsKey (a_Name) == true) {
            l_Result = m_DicData [a_Name];
        } else if (TSingleton<CS2DAssetManager>.Instance.CameraRoot != null) {
            Transform pParentTr = TSingleton<CS2DAssetManager>.Instance.CameraRoot.transform;
            l_Result = TSingleton<CS2DAssetManager>.Instance.OpenGO(a_Name, pParentTr, Vector3.zero);
            // Only non-null results are cached, so a failed name is retried on the next call.
            if (l_Result != null) {
                // The name is set to the lookup key.
                l_Result.name = a_Name;
                m_DicData.Add (a_Name, l_Result);
            } else {
                if (CSUtils.IsDebug() == true) {
                    Debug.LogError ("Exception Error : Can Not Found Asset : [ " + a_Name + " ]");
                }
            }
        } else {
            if (CSUtils.IsDebug() == true) {
                Debug.LogError ("Exception Error : Can Not Found Camera Root.");
            }
        }

        return l_Result;
    }

}
