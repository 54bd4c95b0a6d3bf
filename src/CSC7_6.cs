/*
 * Shows a pulsing highlight over one target widget. Taps on the highlight go to the c7_1 screen,
 * and taps on the background show a red message. OnOpenUI raises the panel m_Margin levels above
 * the caller, then moves and sizes the highlight sprite to the target and widens its collider. It
 * also starts the fade tween and a delayed coroutine that spawns an effect scaled to the sprite
 * width and matched to this panel's sort order.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 영등포_복합_1_클리어_화살표지시표시_02
/// </summary>
public class CSC7_6 : UIManager2 {

    UIWidget m_HLWidget = null;
    UISprite m_HLSprite = null;
    UnityEngine.BoxCollider m_HLCollider = null;
    UIButton m_HLButton = null;
    GameObject m_EffectGO = null;

    string m_SpriteName = CSReadOnly.DEF_NAME_UI_1335;
    /// <summary>
    /// Levels added to the caller's depth and sorting order when this panel opens.
    /// </summary>
    int m_Margin = 2;
    long m_EffectTID = 517; // 하이라이트 이펙트 TID

    protected override void OnDestroy() {
        // The spawned effect is removed at once together with this overlay.
        GameObject.DestroyImmediate(m_EffectGO);
        LeanTween.cancel(m_HLSprite.gameObject);

        Release();
    }

    // Back 버튼 클릭 
    public override void OnBackButton() {
        if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false ) {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
        }
    }

    void Awake() {
        m_HLWidget = UtilHelper.Find<UIWidget>(transform, "c7_6_1_UI");
        m_HLSprite = UtilHelper.Find<UISprite>(m_HLWidget.transform, "c7_6_1_1_Icon");
        // Sprite, collider and button live on the same icon object, so the highlight is also the
        // tap area.
        m_HLCollider = UtilHelper.Find<UnityEngine.BoxCollider>(m_HLWidget.transform, "c7_6_1_1_Icon");
        m_HLButton = UtilHelper.Find<UIButton>(m_HLWidget.transform, "c7_6_1_1_Icon");
        UIButton bgButton = UtilHelper.Find<UIButton>(transform, "c7_6_0_BG");

        EventDelegate.Add(bgButton.onClick, OnClickBG);
        EventDelegate.Add(m_HLButton.onClick, OnClickButton);
    }

    public void OnOpenUI( UIPanel a_Panel, GameObject a_TransGO ) {
        if( a_Panel != null ) {
            var panel = this.gameObject.GetComponent<UIPanel>();
            if( panel != null ) {
                panel.depth = a_Panel.depth + m_Margin;
                panel.sortingOrder = a_Panel.sortingOrder + m_Margin;

                Bounds targetBound = NGUIMath.CalculateRelativeWidgetBounds( a_TransGO.transform );
                // The world position is copied, so the highlight lands on the target even though
                // it sits in a different hierarchy.
                m_HLSprite.transform.position = a_TransGO.transform.position;

                CSUtilManager.Instance.SetUISpriteSize( m_HLSprite.gameObject, targetBound.size );
                CSUtilManager.Instance.SetUISprite( m_HLSprite.gameObject, m_SpriteName );

                // GetComponentInChildren also checks the target itself; with no widget found, the
                // collider keeps its prefab size.
                var widget = a_TransGO.GetComponentInChildren<UIWidget>();
                if( widget ) {
                    var size = Vector3.zero;
                    // The tap area matches the sprite size but is never under 50 on either axis,
                    // so a 30 x 80 highlight gets a 50 x 80 collider.
                    size.x = Mathf.Max( m_HLSprite.width, 50 );
                    size.y = Mathf.Max( m_HLSprite.height, 50 );
                    m_HLCollider.size = size;
                }

                // This only moves an effect left from an earlier open; a new effect is placed by
                // PlayDelayEffect.
                OnUpdatePosition( m_HLSprite.transform );
                StartCoroutine( "PlayDelayEffect" );

                // Cancelling first keeps repeated opens from stacking alpha tweens on the widget.
                LeanTween.cancel(m_HLWidget.gameObject);
                // Alpha goes from 1 to 0 over one second and back again, repeating.
                LeanTween.value(m_HLWidget.gameObject, 1f, 0f, 1f).setLoopPingPong().setOnUpdate((float a_Value) => {
                    m_HLWidget.alpha = a_Value;
                });
            }
        }
    }

    void OnClickButton() {
        var uiRes = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");    // c7_1
        if( uiRes != null ) {
            var uiManager = (CSC7_1)uiRes;
            uiManager.OnClickeQuestMessageUI();
        }
    }

    void OnClickBG() {
        // Ignored while a text is already showing, so repeated taps do not queue copies.
        if( TSingleton<CSTextQueue>.Instance.IsShowing() == false ) {
            var text = CSUtils.GetLocalString("CSC7_1__1");
            TSingleton<CSTextQueue>.Instance.AddQueue(text, Vector3.zero, Color.red, 4f, 0f, 170f, 24, 0L);
            TSingleton<CSTextQueue>.Instance.PlayQueue();
        }
    }

    IEnumerator PlayDelayEffect() {
        var effectName = CSVDataParser.Instance.GetCSVData("Effect", "RES_EFF_NAME", m_EffectTID);
        if( string.IsNullOrEmpty(effectName)== false) {
            var effectDelayTime = CSVDataParser.Instance.GetfloatData("Effect", "RES_EFF_DELAYTIME", m_EffectTID);
            yield return new WaitForSeconds( effectDelayTime );

            // A previous effect is destroyed before a new one is spawned, so reopening leaves a
            // single effect.
            if( m_EffectGO != null ) {
                GameObject.DestroyImmediate(m_EffectGO);
            }
            m_EffectGO = CSEffectManager.Instance.OnPlay(effectName, Vector3.zero, this.transform);
            if( m_EffectGO != null ) {
                m_EffectGO.transform.parent = this.transform;
                m_EffectGO.transform.localPosition = m_HLSprite.transform.localPosition;
                // Uniform scale from the sprite's local width: a 200-wide highlight gives scale 2,
                // and a 50-wide one gives 0.5.
                m_EffectGO.transform.localScale = new Vector3( (m_HLSprite.localSize.x / 100f),
                                                               (m_HLSprite.localSize.x / 100f),
                                                               (m_HLSprite.localSize.x / 100f)
                                                             );
                m_EffectGO.transform.localRotation = Quaternion.identity;

                var panel = this.gameObject.GetComponent<UIPanel>();
                if( panel != null ) {
                    OnUpdateEffectRender(panel.sortingOrder);
                }
            }
        }
        yield return null;
    }

    void OnUpdateEffectRender( int a_SortOrder ) {
        if( m_EffectGO != null ) {
            var render = m_EffectGO.GetComponent<CSEffectRenderQ>();
            if( render != null ) {
                render.OnUpdateSortOrder( a_SortOrder );
            }
        }
    }

    void OnUpdatePosition( Transform a_Trans ) {
        if( m_EffectGO != null ) {
            m_EffectGO.transform.localPosition = a_Trans.localPosition;
        }
    }

}
