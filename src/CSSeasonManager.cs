using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! 런칭 시즌 시스템.
public class CSSeasonManager : TSingleton<CSSeasonManager>
{
    // Led 배경 오브젝트.
    GameObject  m_SeasonBG = null;
    // 배경 효과.
    GameObject  m_SeasonEffect   = null;
    // 시즌 관련 리스트.
    List<GameObject> m_SeasonObjectList = new List<GameObject>();


    //! MonaBehaviour 인터페이스.
    protected override void Awake()
    {
        // Awake runs on each copy, so a second manager carried over or placed in a later scene
        // destroys itself and leaves the first as the only survivor.
        if (FindObjectsOfType<CSSeasonManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        // 씬 전환 때 파괴 되지 않는다.
        DontDestroyOnLoad(this.gameObject);

    }


    // ! CSSeasonManager 인터페이스.
    // MainUI가 Popup되었을때 로딩과 맞추어 호출.
    public bool OnOpenSeason()
    {
        StartCoroutine(OnOpenSeasonCoroutine());
        
        // The return value is always false and does not report whether loading succeeded; loading
        // runs in the coroutine.
        return false;
    }

    // 기존 Led 제거 후 로딩.
    public bool OnLoadSeasonBG()
    {
        OnCreateSeasonBG();

        return false;
    }

    // 기존 Effect 제거 후 로딩.
    public bool OnLoadSeasonEffect()
    {
        OnCreateSeasonEffect();

        return false;
    }

    // 시즌 파괴.
    public void OnDestroySeason()
    {
        // 오브젝트 제거.
        if (m_SeasonBG != null)
        {
            DestroyImmediate(m_SeasonBG);
        }
        // 이펙트 제거.
        if (m_SeasonEffect != null)
        {
            DestroyImmediate(m_SeasonEffect);
        }

        // Nothing in this class adds to this list, so the loop only clears what other code put
        // there; Clear keeps it reusable for the next season.
        if (m_SeasonObjectList != null)
        {
            foreach(GameObject a_Season in m_SeasonObjectList)
            {
                DestroyImmediate(a_Season);
            }
            m_SeasonObjectList.Clear();
        }
    }


    // !이전 BG오브젝트 제거 및 Led 로딩.
    void OnCreateSeasonBG()
    {
        if ( m_SeasonBG != null )
        {
            // DestroyImmediate removes the old map in this frame, so two lobby maps never exist
            // together when the new one is instantiated.
            DestroyImmediate(m_SeasonBG);
        }

        m_SeasonBG = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/LobbyMap01/LobbyMap01");

        // 로드 실패 시 .
        if ( m_SeasonBG == null && CSUtils.IsDebug() ) Debug.Log("Map Load Failed." );
    }


    // !이전 Effect 제거 및 시즌 Effect 로딩.
    void OnCreateSeasonEffect()
    {
        string Path = string.Empty;
        Path = "External/Effect/BG_Eff/FX_Lobby_01_V2";

        // 이전 이펙트 오브젝트 제거.
        if ( m_SeasonEffect != null )
        {
            DestroyImmediate(m_SeasonEffect);
        }


        // 벡그라운드 배경 생성.
        m_SeasonEffect = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(Path);
        
        if ( m_SeasonEffect != null )
        {
            // The effect is scaled down uniformly to 78 percent, so a prefab of 10 units renders
            // at 7.8.
            m_SeasonEffect.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

            //--------------------------------------------------------------------------
            // 싱글톤 서운드 체크.
            // BG사운드 생성 시점이 늦어서 앰비언스 사운드만 에러 발생하여 직접 FMOD설정함.
            //--------------------------------------------------------------------------
            CSSoundController.Instance.UpdateSoundVolume(m_SeasonEffect);
        }
    }

    //---------------------------------------------------------------------
    // 로비에서 Main 팝업이 오픈 됬을경우 배경 , 이펙트, UI가 로딩되었을떄 처리.
    IEnumerator OnOpenSeasonCoroutine()
    {
        // 오픈 시 처리.
        OnLoadSeasonBG();
        OnLoadSeasonEffect();
        // Colours are set only after both loads, so the new map starts at black and fades to white
        // over one second.
        OnUpdateColor(CSReadOnly.COLOR_RGBA_BLACK, CSReadOnly.COLOR_RGBA_WHITE);

        // The work is synchronous; the single yield only satisfies the iterator and defers nothing
        // before the fade.
        yield return null;
    }
    
    // 시즌 로딩 시 처리. Run -> Scene -> Season 시 컬러 설정.
    void OnUpdateColor(Color a_From, Color a_To)
    {
        // 시즌 BG.
        if ( m_SeasonBG != null )
        {
            // 3D 맵 오브젝트.
            MeshRenderer [] a_MeshRenderers = m_SeasonBG.GetComponentsInChildren<MeshRenderer>(true);
            for (int i=0; i<a_MeshRenderers.Length; i++ )
            {
                // The materials property returns per-renderer instances, so setting the start
                // colour does not change the shared assets.
                Material[] a_Materials = a_MeshRenderers[i].materials;
                for (int j=0; j<a_Materials.Length; j++ )
                {
                    a_Materials[j].color = a_From;
                }

                // 색 블렌딩.
                LeanTween.color(a_MeshRenderers[i].gameObject, a_To, 1.0f);
            }

            // 2D 오브젝트.
            SpriteRenderer[] a_SpriteRenderers = m_SeasonBG.GetComponentsInChildren<SpriteRenderer>(true);
            for (int i=0; i<a_SpriteRenderers.Length; i++ )
            {
                // Renderers are collected including inactive children, so hidden objects also
                // start dark and fade.
                if ( a_SpriteRenderers[i] != null )
                {
                    a_SpriteRenderers[i].color = a_From;
                    LeanTween.color(a_SpriteRenderers[i].gameObject, a_To, 1.0f);
                }
            }
        }
    }
}
