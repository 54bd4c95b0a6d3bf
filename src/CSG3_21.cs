/*
 * Confirmation popup whose register button forwards the confirmation to the commander sub-window
 * that matches the mode currently set on the g3_1 window, then closes itself. InitUIManager binds
 * six text controls to handlers that each return a fixed localized string. It also binds the
 * register and cancel buttons by method name. The popup keeps no state of its own; the only shared
 * state it reads is g3_1's CommanderType. Both buttons close the popup through UIPrefabManager,
 * using its GameObject name as the key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_21 : UIManager2
{
    public CSG3_21()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each entry maps a control name to a handler that returns the control's string plus a
        // ScriptNameType saying how that string is to be used.
        SpecialControlHandler.Add("g3_21_1_1_1_Title", Onxxx_g3_21_1_1_1_Title);
        SpecialControlHandler.Add("g3_21_2_1_1_Confirm", Onxxx_g3_21_2_1_1_Confirm);
        SpecialControlHandler.Add("g3_21_2_1_2_Desc", Onxxx_g3_21_2_1_2_Desc);
        SpecialControlHandler.Add("g3_21_2_1_3_Desc", Onxxx_g3_21_2_1_3_Desc);
        SpecialControlHandler.Add("g3_21_3_1_1_Name", Onxxx_g3_21_3_1_1_Name);
        SpecialControlHandler.Add("g3_21_3_2_1_Name", Onxxx_g3_21_3_2_1_Name);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Handlers are bound by method name as strings, so renaming either OnClick method means
        // updating the matching string here too.
        EventButtonAdder_ParamGameObject("g3_21_3_1_RegisterBtn", "OnClick_g3_21_3_1_RegisterBtn");
        EventButtonAdder_ParamGameObject("g3_21_3_2_CancelBtn", "OnClick_g3_21_3_2_CancelBtn");
    }

    private void OnClick_g3_21_3_1_RegisterBtn(GameObject a_GO)
    {
        // Without an active g3_1 window there is no mode to dispatch on, so the handler returns at
        // once. This path also skips the UIDelete at the end, so the popup stays open.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == false)
        {
            return;
        }

        UIManager2 a_UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
        if (a_UIManager != null)
        {
            string a_Key = string.Empty;
            CSG3_1 g3_1 = (CSG3_1)a_UIManager;

            // Only SELL, REINFORCE, EVOLUTION, SYNTHESIS and AWAKENING forward the confirmation,
            // each to its own window (g3_4, g3_17, g3_18, g3_19, g3_24). NONE, INFO, SQUAD, READY
            // and any other value send nothing and fall through to closing the popup. For example,
            // with CommanderType SYNTHESIS, g3_19's OnSendPacketConfirm runs if that manager
            // exists.
            switch (g3_1.CommanderType)
            {
                case CSEnum.COMMANDER.WINDOW_TYPE.NONE:
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
                    {
                        UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_4");
                        // A missing target manager is skipped without error, and the popup still
                        // closes below.
                        if (a_Target != null)
                        {
                            ((CSG3_4)a_Target).OnSendPacketConfirm();
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
                    {
                        UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_17");
                        if (a_Target != null)
                        {
                            ((CSG3_17)a_Target).OnSendPacketConfirm();
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
                    {
                        UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_18");
                        if (a_Target != null)
                        {
                            ((CSG3_18)a_Target).OnSendPacketConfirm();
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
                    {
                        UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_19");
                        if (a_Target != null)
                        {
                            ((CSG3_19)a_Target).OnSendPacketConfirm();
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING:
                    {
                        UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_24");
                        if (a_Target != null)
                        {
                            ((CSG3_24)a_Target).OnSendPacketConfirm();
                        }
                    }
                    break;
                case CSEnum.COMMANDER.WINDOW_TYPE.READY:
                    break;
                default:
                    break;
            }
        }

        // Reached whenever g3_1 was active, whether or not a confirmation was forwarded.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClick_g3_21_3_2_CancelBtn(GameObject a_GO)
    {
        // Cancel only closes the popup and forwards nothing.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    string Onxxx_g3_21_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // All six text handlers ignore their key and parameter arguments and return a localized
        // string looked up by a fixed key, marked StringName.
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__1");
        return a_String;
    }

    string Onxxx_g3_21_2_1_1_Confirm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__2");
        return a_String;
    }

    string Onxxx_g3_21_2_1_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__3");
        return a_String;
    }

    string Onxxx_g3_21_2_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__4");
        return a_String;
    }

    string Onxxx_g3_21_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__5");
        return a_String;
    }

    string Onxxx_g3_21_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_21__6");
        return a_String;
    }
}
