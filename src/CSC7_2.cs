/*
 * Shows a bouncing arrow and a highlight effect next to a control target that sits on another
 * panel. Awake finds the arrow sprite and spawns the effect named in the Effect table. OnOpenUI
 * then raises this panel above the caller's panel and gives the effect the new sort order. It
 * places the root over the target's screen position and picks the arrow's side, which sets
 * m_DistanceY before the bounce tween starts. LateUpdate keeps the root over the target whenever
 * the target's world position changes, while the arrow's offset and flip stay as chosen at open
 * time.
 */
using UnityEngine;

public class CSC7_2 : UIManager2 {

    UISprite m_ArrowIcon = null;
    /// <summary>
    /// Row key into the Effect table; the effect's resource name is read from its RES_EFF_NAME
    /// column.
    /// </summary>
    long m_EffectTID = 517; // 하이라이트 이펙트 TID
    GameObject m_EffectGO = null;

    Vector3 m_TargetPos = Vector3.zero;
    Transform m_TargetTrans = null;
    /// <summary>
    /// Local Y that the arrow tweens to. GetValueDirectionY writes it 20 units farther from the
    /// target than the arrow's resting offset, so it must be set before OnStartAnimation runs.
    /// </summary>
    float m_DistanceY = 0f;

    UIRoot m_UIMainRoot = null;

    private void Awake() {
        m_ArrowIcon = UtilHelper.Find<UISprite>(transform, "c7_2_1_Icon");

        var effectPath = CSVDataParser.Instance.GetCSVData("Effect", "RES_EFF_NAME", m_EffectTID);
        if( string.IsNullOrEmpty( effectPath ) == false ) {
            // The effect is parented here and scaled 1.25. When the table gives no name,
            // m_EffectGO stays null and every later effect step skips.
            m_EffectGO = CSEffectManager.Instance.OnPlay(effectPath, Vector3.zero, this.transform);
            if( m_EffectGO != null ) {
                m_EffectGO.transform.parent = this.transform;
                m_EffectGO.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            }
        }
    }

    private void Start() {
        m_UIMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
    }

    public void OnOpenUI( UIPanel a_Panel, GameObject a_ControlTargetGO ) {
        if( a_Panel != null ) {
            var panel = this.gameObject.GetComponent<UIPanel>();
            if( panel != null ) {
                // Depth and sorting order one above the calling panel put this overlay in front of
                // it.
                panel.depth = a_Panel.depth + 1;
                panel.sortingOrder = a_Panel.sortingOrder + 1;

                if( a_ControlTargetGO != null ) {
                    m_TargetTrans = a_ControlTargetGO.transform;

                    // The effect renderer gets the panel's new sorting order so it draws on the
                    // same layer as this overlay.
                    OnUpdateEffectRender(panel.sortingOrder);
                    // Order matters: OnUpdatePosition computes m_DistanceY, and OnStartAnimation
                    // on the next line reads it as the tween end point.
                    OnUpdatePosition(a_ControlTargetGO.transform);

                    OnStartAnimation(m_ArrowIcon.gameObject);
                }
            }
        }
    }

    protected override void OnDestroy() {
        Release();

        if( m_ArrowIcon != null ) {
            // The arrow tween loops without end, so it is cancelled here to stop it acting on a
            // destroyed object.
            LeanTween.cancel(m_ArrowIcon.gameObject);
        }
    }

    // Back 버튼 클릭 
    public override void OnBackButton() {
        // The fallback screen opens only outside the current troop tutorial; during that tutorial
        // Back does nothing.
        if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false ) {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
        }
    }

    //====[ Function ]==============================================
    /// <summary>
    /// Effect 레이더 값 세팅
    /// </summary>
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
        // The root sits on the target's centre, and the arrow is offset vertically from there to
        // sit above or below the target.
        m_ArrowIcon.transform.localPosition = new Vector3(0, GetValueDirectionY(a_Trans), 0);
    }

    void OnStartAnimation( GameObject a_GO ) {
        // Ping-pongs between the resting Y and m_DistanceY over 0.3 s; a loop count of -1 repeats
        // without end.
        LeanTween.moveLocalY(a_GO, m_DistanceY, 0.3f).setLoopPingPong(-1);
    }

    /// <summary>
    /// Draw Y Value
    /// </summary>
    float GetValueDirectionY( Transform a_Trans ) {
        float value = 0;

        if( a_Trans != null ) {
            // target object position
            Vector3 pos = CSUtilManager.Instance.GetWorldToScreenPosition( TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>( ),
                                                                          TSingleton<UIPrefabManager>.Instance.UICamera2D, a_Trans.position );

            // target object size
            Bounds targetSize = NGUIMath.CalculateRelativeWidgetBounds( a_Trans );

            float height = m_ArrowIcon.height;
            float targetY = pos.y;               // target Center Height 
            float targetHalfSize = targetSize.size.y / 2; // target Half Height
            float halfScreenHeight = CSReadOnly.SCREEN_HEIGHT / 2;

            // The arrow goes below the target if putting it above would pass the top of the
            // screen. Example with a half-screen height of 360: targetY 300, half size 40 and
            // arrow height 50 give 390 > 360, so value = -40 - 25 = -65, the sprite flips
            // vertically and m_DistanceY = -85.
            if( targetY + targetHalfSize + height > halfScreenHeight ) {
                value = -targetHalfSize - height / 2;

                // change sprite flip --> rotation
                m_ArrowIcon.flip = UIBasicSprite.Flip.Vertically;
                m_DistanceY = value - 20f;
            }
            else if( targetY - targetHalfSize - height < -halfScreenHeight ){
                value = targetHalfSize + height / 2;

                // change sprite flip --> rotation
                m_ArrowIcon.flip = UIBasicSprite.Flip.Nothing;
                m_DistanceY = value + 20f;
            }
            else {
                value = targetHalfSize + height / 2;

                // change sprite flip --> rotation
                m_ArrowIcon.flip = UIBasicSprite.Flip.Nothing;
                m_DistanceY = value + 20f;
            }
            
            // Runs whenever a target is given; m_EffectGO stays null when no effect path exists.
            if( m_EffectGO != null ) {
                m_EffectGO.transform.localPosition = Vector3.zero;
            }
        }

        return value;
    }

    public void LateUpdate() {
        // Recomputes only when the target's world position differs from the last one seen, so a
        // target that stays still costs one comparison per frame.
        if( m_TargetTrans != null && m_TargetPos != m_TargetTrans.transform.position ) {
            // Fetched again here if Start left it null.
            if( m_UIMainRoot == null ) {
                m_UIMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
            }

            Vector3 pos = CSUtilManager.Instance.GetWorldToScreenPosition(m_UIMainRoot, TSingleton<UIPrefabManager>.Instance.UICamera2D, m_TargetTrans.transform.position);
            this.transform.localPosition = pos;
            m_TargetPos = m_TargetTrans.transform.position;
        }
    }
}
