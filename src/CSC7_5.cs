/*
 * Shows a text tip with a pointing arrow beside a control target. OnOpenUI raises this panel above
 * the caller and fills the label from the QuestMessage table. It then places the root on the
 * target and offsets the tip to whichever side fits on screen, preferring right, then left, then
 * above, then below. Placement happens once, at open time.
 */
using UnityEngine;

/// <summary>
/// c7_5
/// </summary>
public class CSC7_5 : UIManager2 {
    UISprite mBGSprite = null;
    UISprite mLeftArrow = null;
    UISprite mRightArrow = null;
    UISprite mUpArrow = null;
    UISprite mDownArrow = null;
    UILabel mTipLabel = null;
    /// <summary>
    /// Parent of the background, the label and all four arrows; it is the object moved beside the
    /// target.
    /// </summary>
    Transform mTipTrans = null;

    Vector3 m_TargetPos = Vector3.zero;
    Transform m_TargetTrans = null;

    UIRoot m_UIMainRoot = null;

    void Awake() {
        mTipTrans = UtilHelper.Find<Transform>( transform , "c7_5_0_Tip" );
        mBGSprite = UtilHelper.Find<UISprite>( transform , "c7_5_0_Tip/c7_5_0_0_BG" );
        mLeftArrow = UtilHelper.Find<UISprite>( transform , "c7_5_0_Tip/c7_5_0_3_LeftArrow" );
        mRightArrow = UtilHelper.Find<UISprite>( transform , "c7_5_0_Tip/c7_5_0_2_RightArrow" );
        mUpArrow = UtilHelper.Find<UISprite>( transform , "c7_5_0_Tip/c7_5_0_4_UpArrow" );
        mDownArrow = UtilHelper.Find<UISprite>( transform , "c7_5_0_Tip/c7_5_0_5_DownArrow" );
        mTipLabel = UtilHelper.Find<UILabel>( transform , "c7_5_0_Tip/c7_5_0_1_Label" );
    }

    private void Start() {
        m_UIMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
    }

    public void OnOpenUI( UIPanel a_Panel , GameObject a_ControlTargetGO , long questMessageTID ) {
        if( a_Panel != null ) {
            var panel = this.gameObject.GetComponent<UIPanel>();
            if( panel != null ) {
                panel.depth = a_Panel.depth + 1;
                panel.sortingOrder = a_Panel.sortingOrder + 1;

                if( a_ControlTargetGO != null ) {
                    m_TargetTrans = a_ControlTargetGO.transform;
                    // The text is set first so the background anchors are refreshed before
                    // GetValuePosition reads its width and height.
                    SetTipString( questMessageTID );
                    OnUpdatePosition( a_ControlTargetGO.transform );
                }
            }
        }
    }

    protected override void OnDestroy() {
        Release();
    }

    public override void OnBackButton() {
        if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false ) {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
        }
    }

    void SetTipString( long questMessageTID ) {
        if( mTipLabel == null ) {
            return;
        }

        // Looks up the QUEST_ARROW_TEXT column for the given QuestMessage row.
        var tipText = CSVDataParser.Instance.GetKoreanName("QuestMessage", "QUEST_ARROW_TEXT", questMessageTID);
        mTipLabel.text = tipText;

        if( mBGSprite == null ) {
            return;
        }

        // Recalculates the background's anchors after the label text changes.
        mBGSprite.ResetAndUpdateAnchors( );
    }

    void OnUpdatePosition( Transform a_Trans ) {
        // Without the tip container nothing moves, not even the root.
        if( mTipTrans == null ) {
            return;
        }

        Vector3 pos = CSUtilManager.Instance.GetWorldToScreenPosition(TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>(),
                      TSingleton<UIPrefabManager>.Instance.UICamera2D, a_Trans.position);
        this.transform.localPosition = pos;

        // The tip is offset from the root, which sits on the target's centre.
        mTipTrans.transform.localPosition = GetValuePosition(a_Trans);
    }

    Vector3 GetValuePosition( Transform trans ) {
        Vector3 value = new Vector3();

        if( trans == null ) {
            return value;
        }

        // All arrows are hidden first, so at most one is shown after the side is chosen.
        mLeftArrow.gameObject.SetActive(false);
        mRightArrow.gameObject.SetActive(false);
        mUpArrow.gameObject.SetActive(false);
        mDownArrow.gameObject.SetActive(false);

        var targetCenterPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>(), TSingleton<UIPrefabManager>.Instance.UICamera2D, trans.position);
        var targetSize = NGUIMath.CalculateRelativeWidgetBounds(trans);

        float tTargetPosX = targetCenterPosition.x;
        float tTargetHalfSizeX = targetSize.size.x / 2.0f;
        float tTipWidth = mBGSprite.width;
        // Fixed gap between the target's edge and the tip.
        float tThreshold = 30f;

        float tHalfScreenWidth = CSReadOnly.SCREEN_WIDTH / 2.0f;

        // The right side is preferred. Example with a half-screen width of 640: target x 100, half
        // width 50 and tip width 200 give 100 + 50 + 200 + 30 = 380 < 640. So value.x = 50 + 100 +
        // 30 = 180, the background flips horizontally and the left arrow points back at the
        // target.
        if( tTargetPosX + tTargetHalfSizeX + tTipWidth + tThreshold < tHalfScreenWidth ) {
            value.x = tTargetHalfSizeX + tTipWidth / 2f;
            value.x += tThreshold;

            mBGSprite.flip = UIBasicSprite.Flip.Horizontally;
            mLeftArrow.gameObject.SetActive(true);
        }
        else if( tTargetPosX - tTargetHalfSizeX - tTipWidth - tThreshold > -tHalfScreenWidth ) {
            value.x = -tTargetHalfSizeX - tTipWidth / 2f;
            value.x -= tThreshold;

            mBGSprite.flip = UIBasicSprite.Flip.Nothing;
            mRightArrow.gameObject.SetActive(true);
        }
        else {
            // Vertical placement is tried only when neither horizontal side fits; above is
            // preferred and uses the down arrow.
            float tTargetPosY = targetCenterPosition.y;
            float tTargetHalfSizeY = targetSize.size.y / 2.0f;
            float tTipHeight = mBGSprite.height;

            float tHalfScreenHeight = CSReadOnly.SCREEN_HEIGHT / 2.0f;

            if( tTargetPosY + tTargetHalfSizeY + tTipHeight + tThreshold < tHalfScreenHeight ) {
                value.y = tTargetHalfSizeY + tTipHeight / 2f;
                value.y += tThreshold;

                mDownArrow.gameObject.SetActive(true);
            }
            else if( tTargetPosY - tTargetHalfSizeY - tTipHeight - tThreshold > -tHalfScreenHeight ) {
                // Below the target, with the up arrow.
                value.y = -tTargetHalfSizeY - tTipHeight / 2f;
                value.y -= tThreshold;

                mUpArrow.gameObject.SetActive(true);
            }
        }

        // If no side fits, the offset stays zero, which centres the tip on the target with every
        // arrow hidden.
        return value;
    }
}
