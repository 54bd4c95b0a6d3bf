/*
 * Shows a victory-condition tooltip in battle. Its three labels read condition IDs from the
 * TroopsPosition CSV and resolve them to text through TroopWinCon. InitUI sizes the background to
 * the widest condition, shows the window at full alpha and schedules a slow fade-out. The tooltip
 * button fades the window in only while isClosed is true, and then schedules another fade-out.
 * isClosed is reset when a fade-out finishes or when the window is closed immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class CSG5_9 : UIManager2
{
    // 기본 툴팁창
    bool isClosed = true;

    public CSG5_9()
        : base()
    {

    }

    protected override void OnDestroy()
    {
        Release();

        TSingleton<CSUtilManager>.Instance.CancelLeanTween(gameObject, false);
    }

    /// <summary>
    /// initial
    /// </summary>
    protected override void InitUIManager()
    {
        // The labels read the columns in reverse order: the first label uses TPOS_WINCON3, the
        // second uses WINCON2 and the third uses WINCON1.
        SpecialControlHandler.Add("g5_9_1_1_0_1_Label", Onxxx_g5_9_1_1_1_Label);
        SpecialControlHandler.Add("g5_9_1_1_1_1_Label", Onxxx_g5_9_1_2_1_Label);
        SpecialControlHandler.Add("g5_9_1_1_2_1_Label", Onxxx_g5_9_1_3_1_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        // Every message handled also removes this UI from the UIPrefabManager stack.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g5_9_0_TooltipBtn", "OnClickTooltipBtn");
        EventButtonAdder("g5_9_1_0_BG", "OnClickBG");
    }

    void OnClickTooltipBtn()
    {
        if (isClosed)
        {
            // The fade-in takes 0.3 s, the close is scheduled at 1.5 s and the fade-out lasts 2.5
            // s. The window is hidden and can be reopened about 4 s after the tap.
            ActTooltipWindowOpen();

            LeanTween.delayedCall(gameObject, 1.5f, () =>
            {
                ActTooltipWindowClose();
            });

            // If the g5_1 battle UI is active, its tactics tooltip is closed at once when this
            // tooltip opens.
            if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g5_1"))
            {
                CSBattle_UIManager uiManager = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
                uiManager.ActTacticsTooltipCloseImmediate();
            }
        }
    }

    void OnClickBG()
    {
        ActTooltipCloseImmediate();
    }

    // 승리조건1
    string Onxxx_g5_9_1_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            // A key of 0 or less returns empty text. Otherwise the troop position row gives a
            // condition ID, and that ID's TPCO_STRING row in TroopWinCon gives the text.
            long conditionStr = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON3", a_KeyValue);
            result = CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", conditionStr);
        }

        return result;
    }

    // 승리조건2
    string Onxxx_g5_9_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            long conditionStr = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON2", a_KeyValue);
            result = CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", conditionStr);
        }

        return result;
    }

    // 승리조건3
    string Onxxx_g5_9_1_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            long conditionStr = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_WINCON1", a_KeyValue);
            result = CSVDataParser.Instance.GetKoreanName("TroopWinCon", "TPCO_STRING", conditionStr);
        }

        return result;
    }

    // 텍스트 길이에 따른 UI 배경 사이즈 조절
    void SetBGSize()
    {
        // If the condition group or the background is missing, the method returns without changes.
        // Each child widget is re-anchored before it is measured, and the background takes the
        // widest width. For example, widths 180, 240 and 210 set the background to 240.
        GameObject conditions = GetGameObject("g5_9_1_1_ConditionGroup");
        if (conditions == null)
            return;

        GameObject bg = GetGameObject("g5_9_1_0_BG");
        if (bg == null) return;

        int width = 0;
        UIWidget[] widgets = conditions.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].ResetAndUpdateAnchors();
            width = Mathf.Max(width, widgets[i].width);
        }

        UISprite sprite = bg.GetComponent<UISprite>();
        if (sprite)
        {
            sprite.width = width;
        }
    }

    // 승리조건 윈도우 On!
    void ActTooltipWindowOpen()
    {
        GameObject tooltipWindow = GetGameObject("g5_9_1_Window");
        if (tooltipWindow == null)
            return;
        UIWidget uiWidget = tooltipWindow.GetComponent<UIWidget>();
        if (uiWidget == null)
            return;

        // Alpha tweens from 0 to 1 over 0.3 s, but isClosed is cleared right away rather than when
        // the fade ends.
        LeanTween.value(uiWidget.gameObject, (float value) =>
        {
            if (uiWidget.gameObject == null)
                return;

            uiWidget.alpha = value;
        }, 0.0f, 1.0f, 0.3f);

        isClosed = false;
    }

    // 승리조건 윈도우 Off
    void ActTooltipWindowClose()
    {
        GameObject tooltipWindow = GetGameObject("g5_9_1_Window");
        if (tooltipWindow == null)
            return;
        UIWidget uiWidget = tooltipWindow.GetComponent<UIWidget>();
        if (uiWidget == null)
            return;

        // Alpha tweens from 1 to 0 over 2.5 s. isClosed is set only when this fade completes.
        LeanTween.value(uiWidget.gameObject, (float value) =>
        {
            if (uiWidget.gameObject == null)
                return;

            uiWidget.alpha = value;
        }, 1.0f, 0.0f, 2.5f).setOnComplete(() =>
        {
            isClosed = true;
        });
    }

    public void ActTooltipCloseImmediate()
    {
        GameObject tooltipWindow = GetGameObject("g5_9_1_Window");
        if(tooltipWindow == null)
            return;
        UIWidget uiWidget = tooltipWindow.GetComponent<UIWidget>();
        if(uiWidget == null)
            return;

        // Cancels the tweens tied to this object, then forces alpha to 0 and sets isClosed without
        // waiting for any fade. Other UIs can call this method.
        TSingleton<CSUtilManager>.Instance.CancelLeanTween(gameObject, true);

        uiWidget.alpha = 0.0f;
        isClosed = true;
    }

    public void InitUI()
    {
        SetBGSize();

        // The window opens at full alpha with no fade-in. The fade-out starts at 2.5 s and ends
        // around 5 s after InitUI.
        GameObject tooltipWindow = GetGameObject("g5_9_1_Window");
        if (tooltipWindow == null)
            return;

        UIWidget uiWidget = tooltipWindow.GetComponent<UIWidget>();
        if (uiWidget)
        {
            uiWidget.alpha = 1.0f;
        }

        isClosed = false;
        LeanTween.delayedCall(gameObject, 2.5f, () =>
        {
            ActTooltipWindowClose();
        });
    }
}
