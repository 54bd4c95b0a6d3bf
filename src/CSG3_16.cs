/*
 * Shows a popup whose title text, description text and background sprite visibility are chosen by
 * a commander window type (reinforce, evolution, synthesis or awakening). InitUIManager registers
 * three special-control callbacks and a cancel button handler; each callback reads the window type
 * from the key value it is handed, not from the stored field. Closing, by the cancel or back
 * button, first rebuilds the g3_1 screen in info mode on the unit selected in g3_7, when one is
 * selected and g3_1 is active, then deletes this window by its GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
using CSEnum;
using System;

public class CSG3_16 : UIManager2
{
    /// <summary>
    /// Holds the window type last received by OnMsg2 and stays INFO until a message arrives.
    /// </summary>
    CSEnum.COMMANDER.WINDOW_TYPE m_WindowType = CSEnum.COMMANDER.WINDOW_TYPE.INFO;
    Vector3 m_StartPos = new Vector3(-1000.0f, -26.0f, 0);
    Vector3 m_EndedPos = new Vector3(-211.0f, -26.0f, 0);
    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    protected override void OnDestroy()
    {
        Release();
    }
    //----------------------------------------------------------------------
    public override void OnBackButton()
    {
        // The back button behaves exactly like the cancel button; both go through OnCloseUI.
        OnCloseUI();
    }   

    //----------------------------------------------------------------------
    protected override void InitUIManager()
    {
        // Each entry maps a control name to the callback that supplies that control's content.
        SpecialControlHandler.Add("g3_16_1_1_Title", new ProcessSpecialControlFn(Onxxx_g3_16_1_1_Title));
        SpecialControlHandler.Add("g3_16_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g3_16_1_3_0_BG));
        SpecialControlHandler.Add("g3_16_1_6_Desc", new ProcessSpecialControlFn(Onxxx_g3_16_1_6_Desc));
        InitButtonHandler();
        
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, Int64 a_KeyName, Int64 a_KeyValue, string a_Par)
    {
        // The key value is cast to the enum before the base handler runs, so the field already
        // holds the new type during base processing. C# enum casts do no range check, so a value
        // outside the enum is stored unchanged.
        m_WindowType = (CSEnum.COMMANDER.WINDOW_TYPE)a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_16_1_4_CancelBtn", "OnClick_g3_16_1_4_CancelBtn");
    }
    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////
    private void OnClick_g3_16_1_4_CancelBtn(GameObject a_GO)
    {
        OnCloseUI();
    }

    /// <summary>
    /// Returns the localized title for the type in a_KeyValue, and StringName marks the result as
    /// text. For example, EVOLUTION yields the CSG3_16__2 string, while an unlisted type such as
    /// INFO yields an empty string.
    /// </summary>
    string Onxxx_g3_16_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strresult = string.Empty;
        switch ((CSEnum.COMMANDER.WINDOW_TYPE)a_KeyValue)
        {            
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                strresult = CSUtils.GetLocalString("CSG3_16__1");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                strresult = CSUtils.GetLocalString("CSG3_16__2");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                strresult = CSUtils.GetLocalString("CSG3_16__3");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                strresult = CSUtils.GetLocalString("CSG3_16__4");
                break;
            default:
                break;
        }

        return strresult;
    }

    /// <summary>
    /// Uses the control only for a side effect. The background sprite is fully opaque for SYNTHESIS
    /// and fully transparent for the other three listed types, and an unlisted type leaves its
    /// alpha untouched. The result is always an empty string with result type None.
    /// </summary>
    string Onxxx_g3_16_1_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string strresult = string.Empty;

        switch ((CSEnum.COMMANDER.WINDOW_TYPE)a_KeyValue)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE: 
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                break;

            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                break;

            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
                break;

            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                break;
            default:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Follows the same mapping as the title handler but uses strings 5 to 8 for the description;
    /// unlisted types give an empty string.
    /// </summary>
    string Onxxx_g3_16_1_6_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strresult = string.Empty;
        switch ((CSEnum.COMMANDER.WINDOW_TYPE)a_KeyValue)
        {
            case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                strresult = CSUtils.GetLocalString("CSG3_16__5");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                strresult = CSUtils.GetLocalString("CSG3_16__6");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                strresult = CSUtils.GetLocalString("CSG3_16__7");
                break;
            case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                strresult = CSUtils.GetLocalString("CSG3_16__8");
                break;
            default:
                break;
        }

        return strresult;
    }
    //////////////////////////////////////////////////////////////////////////
    public void OnCloseUI()
    {
        UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (uimanager != null)
        {
            // The cast requires the g3_7 manager to be a CSG3_7. A SelectUID of zero or less
            // counts as no selection and skips the refresh.
            Int64 nuid = ((CSG3_7)uimanager).SelectUID;

            if (nuid > 0 && TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
            {
                UIManager2 uimanager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                if (uimanager2 != null)
                {
                    ((CSG3_1)uimanager2).OnResetSelectData();
                    // The current type is read here so that the window g3_1 has open is closed
                    // before g3_1 is reopened in INFO mode and its selection set to nuid.
                    COMMANDER.WINDOW_TYPE wType = ((CSG3_1)uimanager2).CommanderType;
                    ((CSG3_1)uimanager2).OnCloseUI(wType);
                
                    ((CSG3_1)uimanager2).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                    ((CSG3_1)uimanager2).OnUpdateSelectUI(nuid);
                }
            }
        }
        
        // Runs whether or not the refresh happened, removing this window by its GameObject name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }
    //////////////////////////////////////////////////////////////////////////
}
