/*
 * Plays the highlight effect over a control target after a delay read from a table, and keeps the
 * overlay on the target's screen position. Awake starts the delay coroutine. That coroutine spawns
 * the effect and gives it this panel's sorting order as it stands when the delay ends, so if
 * OnOpenUI ran first the effect gets the raised order. OnOpenUI raises the panel above the caller
 * and records the target that LateUpdate then follows.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 출항 이펙트
/// </summary>
public class CSC7_4 : UIManager2 {
    long m_EffectTID = 517; // 하이라이트 이펙트 TID
    GameObject m_EffectGO = null;

    Vector3 m_TargetPos = Vector3.zero;
    Transform m_TargetTrans = null;

    UIRoot m_UIMainRoot = null;

    private void Awake() {
        // Runs from Awake, so the delay counts from creation of this overlay rather than from
        // OnOpenUI.
        StartCoroutine("PlayDelayEffect");
    }

    private void Start() {
        m_UIMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
    }

    IEnumerator PlayDelayEffect() {
        var effectName = CSVDataParser.Instance.GetCSVData("Effect", "RES_EFF_NAME", m_EffectTID);

        if( string.IsNullOrEmpty(effectName)== false) {
            // The delay comes from the RES_EFF_DELAYTIME column of Effect row 517, in seconds.
            float effectDelayTime = CSVDataParser.Instance.GetfloatData("Effect", "RES_EFF_DELAYTIME", 517);
            yield return new WaitForSeconds( effectDelayTime );

            // Created centred on this overlay, with identity rotation and a scale of 1.25.
            m_EffectGO = CSEffectManager.Instance.OnPlay(effectName, Vector3.zero, this.transform);
            if( m_EffectGO != null ) {
                m_EffectGO.transform.parent = this.transform;
                m_EffectGO.transform.localPosition = Vector3.zero;
                m_EffectGO.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                m_EffectGO.transform.localRotation = Quaternion.identity;

                var panel = this.gameObject.GetComponent<UIPanel>();
                if( panel != null ) {
                    // Copies the panel's sorting order at this moment to the effect renderer.
                    OnUpdateEffectRender(panel.sortingOrder);
                }
            }
        }

        yield return null;
    }

    public void OnOpenUI( UIPanel a_Panel, GameObject a_ControlTargetGO ) {
        if( a_Panel != null ) {
            var panel = this.gameObject.GetComponent<UIPanel>();
            if( panel != null ) {
                panel.depth = a_Panel.depth + 1;
                panel.sortingOrder = a_Panel.sortingOrder + 1;

                if( a_ControlTargetGO != null ) {
                    // Stored so LateUpdate can keep following the target after this first
                    // placement.
                    m_TargetTrans = a_ControlTargetGO.transform;
                    OnUpdatePosition( a_ControlTargetGO.transform );
                }
            }
        }
    }

    protected override void OnDestroy() {
        Release();

        // stop effect
        GameObject.DestroyImmediate(m_EffectGO);
    }

    // Back 버튼 클릭 
    public override void OnBackButton() {
        // The fallback screen opens only outside the current troop tutorial.
        if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false ) {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
        }
    }

    //====[ Function ]==============================================
    void OnUpdateEffectRender( int a_SortOrder ) {
        if( m_EffectGO != null ) {
            var render = m_EffectGO.GetComponent<CSEffectRenderQ>();
            if( render != null ) {
                render.OnUpdateSortOrder(a_SortOrder);
            }
        }
    }

    void OnUpdatePosition( Transform a_Trans ) {
        Vector3 pos = CSUtilManager.Instance.GetWorldToScreenPosition(TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>(),
                      TSingleton<UIPrefabManager>.Instance.UICamera2D, a_Trans.position);
        this.transform.localPosition = pos;
    }

    public void LateUpdate() {
        // m_TargetPos starts at zero, so a target at the world origin is not placed again here;
        // OnOpenUI has already placed it.
        if( m_TargetTrans != null && m_TargetPos != m_TargetTrans.transform.position ) {
            if( m_UIMainRoot == null ) {
                m_UIMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
            }

            Vector3 pos = CSUtilManager.Instance.GetWorldToScreenPosition(m_UIMainRoot, TSingleton<UIPrefabManager>.Instance.UICamera2D, m_TargetTrans.transform.position);
            this.transform.localPosition = pos;
            m_TargetPos = m_TargetTrans.transform.position;
        }
    }
}
