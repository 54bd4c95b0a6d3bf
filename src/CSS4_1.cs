/*
 * Shows one tooltip text in a popup that closes when its background is clicked. SetText stores the
 * text, sets the label's overflow width to 400, sends the label an update message and repositions
 * the window. The label's text comes back through the handler registered in InitUIManager, which
 * returns the stored field, so the field is assigned before the message goes out. Disabling or
 * destroying the popup clears the text.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS4_1 : UIManager2
{
    private string m_TooltipText;
    protected override void OnDestroy()
    {
        Release();
        Reset();
    }

    public void OnDisable()
    {
        Reset();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s4_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_s4_1_1_1_Label));
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s4_1_0_BG", "OnClick_s4_1_0_BG");
    }

    public void Reset()
    {
        SetText(string.Empty);
    }

    private void OnClick_s4_1_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
    }

    private string Onxxx_s4_1_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return m_TooltipText;
    }

    public void SetText(string text)
    {
        // Every SetText call sets the overflow width back to 400, which replaces any width an
        // earlier SetLimit call gave.
        SetLimit(400);
        m_TooltipText = text;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "s4_1_1_1_Label");
        SetPosition();
    }
    public void SetPosition()
    {
        Transform a_obj_window_tf = GetUIGameObject("s4_1_1_Window");
        TSingleton<CSUtilManager>.Instance.SetTooltipPosition(a_obj_window_tf.transform);
    }
    public void SetLimit(int limit)
    {
        GameObject a_widthSize_GO = GetGameObject("s4_1_1_1_Label");
        if (a_widthSize_GO)
        {
            UILabel label = a_widthSize_GO.GetComponent<UILabel>();
            label.overflowWidth = limit;
        }
        SetPosition();
    }
}
