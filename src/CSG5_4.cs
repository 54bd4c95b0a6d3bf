/*
 * Shows a tooltip popup with a single label. SetText stores the text and sends a refresh message
 * for that label, and the label's handler then returns the stored string. Clicking either
 * background closes the popup, and disabling it clears the text.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG5_4 : UIManager2
{
    public CSG5_4()
        : base()
    {
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        // Every message handled also removes this UI from the UIPrefabManager stack.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// initial
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g5_4_1_1_Label", Onxxx_g5_4_1_1_Label);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Both background controls share one click handler, so a tap on either one closes the
        // tooltip.
        EventButtonAdder("g5_4_1_0_BG", "OnClick_g5_4_0_BG");
        EventButtonAdder("g5_4_0_BG", "OnClick_g5_4_0_BG");
    }

    public void OnClick_g5_4_0_BG()
    {
        var uiPrefabMgr = TSingleton<UIPrefabManager>.Instance;
        uiPrefabMgr.UIClose(gameObject.name);
    }

    string m_TooltipText;

    string Onxxx_g5_4_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return m_TooltipText;
    }

    public void SetText(string text)
    {
        m_TooltipText = text;
        // The label is refreshed by message, so it shows the new text only when its handler is
        // called back and reads m_TooltipText.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g5_4_1_1_Label");
    }

    public void SetPosition()
    {
        Transform tooltipWindow = GetUIGameObject("s4_1_1_Window");
        TSingleton<CSUtilManager>.Instance.SetTooltipPosition(tooltipWindow.transform);
    }

    /// <summary>
    /// Because the text is cleared on disable, a reopened tooltip stays blank until SetText runs
    /// again.
    /// </summary>
    public void OnDisable()
    {
        SetText(string.Empty);
    }
}
