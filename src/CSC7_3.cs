/*
 * Lays a blinking highlight sprite over a target widget and forwards clicks on it to the c7_1
 * screen. OnOpenUI raises this panel above the caller and reparents it onto the target so it moves
 * with the target. It then sizes the sprite to the target's bounds and starts the blink coroutine,
 * which runs until the object goes away.
 */
using System.Collections;
using UnityEngine;

public class CSC7_3 : UIManager2 {

    UIButton m_HLButton = null;
    UISprite m_HighLightIcon = null;
    string m_SpriteName = CSReadOnly.DEF_NAME_UI_1335;

    protected override void OnDestroy() {
        Release();
    }

    // Back 버튼 클릭 
    public override void OnBackButton() {
        if( TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false ) {
            TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
        }
    }

    private void Awake() {
        m_HighLightIcon = UtilHelper.Find<UISprite>(transform, "c7_3_1_Icon");
        // The sprite and the button share one object, so the highlight itself is the clickable
        // area.
        m_HLButton = UtilHelper.Find<UIButton>(transform, "c7_3_1_Icon");
        EventDelegate.Add(m_HLButton.onClick, OnClickButton);
    }

    public void OnOpenUI( UIPanel a_Panel, GameObject a_TransGO ) {
        if( a_Panel != null ) {
            var panel = this.gameObject.GetComponent<UIPanel>();
            if( panel != null ) {
                panel.depth = a_Panel.depth + 1;
                panel.sortingOrder = a_Panel.sortingOrder + 1;

                Bounds targetBound = NGUIMath.CalculateRelativeWidgetBounds( a_TransGO.transform );
                // Parenting to the target with zero local offset keeps the highlight on it without
                // any per-frame tracking.
                this.transform.parent = a_TransGO.transform;
                this.transform.localScale = Vector3.one;
                this.transform.localPosition = Vector3.zero;

                CSUtilManager.Instance.SetUISpriteSize(m_HighLightIcon.gameObject, targetBound.size);
                CSUtilManager.Instance.SetUISprite(m_HighLightIcon.gameObject, m_SpriteName);

                StartCoroutine( IEnumTwinkle() );
            }
        }
    }

    void OnClickButton() {
        // Nothing happens if c7_1 is not open; otherwise its UI manager is cast to CSC7_1.
        var uiRes = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");   // c7_1
        if( uiRes != null ) {
            var uiManager = (CSC7_1)uiRes;
            uiManager.OnClickeQuestMessageUI();
        }
    }

    IEnumerator IEnumTwinkle() {
        bool isSwitch = true;
        float time = 0;

        while( true ) {
            // time moves 2 units per second between about 0 and 1, so each fade takes about half a
            // second. It starts at 0 counting down, so the first frame switches it to counting up.
            var delta = ( 2f *Time.deltaTime);
            if( isSwitch ) {
                time -= delta;
                if( time < 0 ) {
                    isSwitch = false;
                }
            }
            else {
                time += delta;
                if( time > 1 ) {
                    isSwitch = true;
                }
            }

            // Lerp clamps time to 0..1, so small overshoots past either end still give alpha 1 or
            // 0.
            m_HighLightIcon.alpha = Mathf.Lerp(1, 0, time);
            yield return null;
        }
    }

}
