/*
 * Shows a confirmation popup for inventory actions. It reads the inventory window type from the
 * "g4_1" manager to choose its title and message, and on confirm it forwards to the window that
 * owns that action ("g4_7" for sell, "g4_8" for analyze, "g4_19" for jewel decomposition) by
 * calling its OnSendPacketConfirm. Both buttons then delete the popup by its GameObject name. Text
 * controls get their strings through handlers registered by key in InitUIManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSG4_12 : UIManager2
{
    //---------------------------------------------------
    // MonoBehaviour Function
    //---------------------------------------------------
    protected override void OnDestroy()
    {
        Release();
    }

    // Use this for initialization
    // UI 초기화 관련해서 구현한다.
    protected override void InitUIManager()
    {
        #region 특수 텍스트 처리 핸들러 등록
        // Each handler sets its result type to StringName and returns a localized string, which is
        // looked up through the key given here.
        SpecialControlHandler.Add("g4_12_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g4_12_1_1_1_Title));    // 타이틀
        SpecialControlHandler.Add("g4_12_2_1_1_Confirm", new ProcessSpecialControlFn(Onxxx_g4_12_2_1_1_Confirm));	// 문구 표시
        SpecialControlHandler.Add("g4_12_2_1_2_Desc", new ProcessSpecialControlFn(Onxxx_g4_12_2_1_2_Desc));	// 세부사항 표시
        SpecialControlHandler.Add("g4_12_3_1_1_Name", new ProcessSpecialControlFn(Onxxx_g4_12_3_1_1_Name));	// 확인 버튼 이름 표시
        SpecialControlHandler.Add("g4_12_3_2_1_Name", new ProcessSpecialControlFn(Onxxx_g4_12_3_2_1_Name));	// 취소 버튼 이름 표시
        #endregion

        // Buttons are bound after the text handlers are registered.
        InitButtonHandler();
    }

    // 버튼 이벤트 핸들러 초기화
    protected void InitButtonHandler()
    {
        // The second argument is the handler's method name as a string, so renaming the private
        // click methods means changing these strings too.
        EventButtonAdder_ParamGameObject("g4_12_3_1_RegisterBtn", "OnClick_g4_12_3_1_RegisterBtn");
        EventButtonAdder_ParamGameObject("g4_12_3_2_CancelBtn", "OnClick_g4_12_3_2_CancelBtn");
    }

    #region Button Event Process Function
    // 등록 버튼
    private void OnClick_g4_12_3_1_RegisterBtn(GameObject a_GO)
    {
        UIManager2 tmpUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

        // If "g4_1" is not loaded, nothing is sent, but the popup still deletes itself afterwards.
        if (tmpUIManager != null)
        {
            // The manager registered as "g4_1" must be a CSG4_1, because a direct cast is used
            // here and in the title and message handlers.
            switch (((CSG4_1)tmpUIManager).InventoryType)
            {
                case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
                    {
                        UIManager2 tmpUIManager1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_7");
                        // If the sell window is gone, the confirm silently does nothing and the
                        // popup still closes.
                        if (tmpUIManager1 != null) ((CSG4_7)tmpUIManager1).OnSendPacketConfirm();
                    }
                    break;

                case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
                    {
                        UIManager2 tmpUIManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_8");
                        if (tmpUIManager2 != null) ((CSG4_8)tmpUIManager2).OnSendPacketConfirm();
                    }
                    break;

                case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
                    {
                        UIManager2 tmpUIManager3 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_19");
                        if (tmpUIManager3 != null) ((CSG4_19)tmpUIManager3).OnSendPacketConfirm();
                    }
                    break;

                // Any other window type only closes the popup, with no request forwarded.
                default:
                    break;
            }
        }

        // 해당 UI 창 제거
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    // 취소 버튼
    private void OnClick_g4_12_3_2_CancelBtn(GameObject a_GO)
    {
        // 해당 UI 창 제거
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }
    #endregion

    #region 특수 텍스트 처리 핸들러
    // 타이틀
    private string Onxxx_g4_12_1_1_1_Title(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        // The out parameter must be assigned on every path, so it is set before any lookup.
        a_ResultType = ScriptNameType.StringName;
        // Stays empty when "g4_1" is missing or the window type is not one of the three handled
        // cases.
        string tmpStr = string.Empty;
        UIManager2 tmpUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

        if (tmpUIManager != null)
        {
            switch (((CSG4_1)tmpUIManager).InventoryType)
            {
                case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__1");
                    break;

                case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__2");
                    break;

                // Jewel decomposition reuses the analyze title key, so these two types show the
                // same title.
                case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__2");
                    break;

                default:
                    break;
            }
        }

        return tmpStr;
    }

    // 문구 표시
    private string Onxxx_g4_12_2_1_1_Confirm(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Uses the same empty-string fallback as the title when "g4_1" is missing or the type is
        // unhandled.
        string tmpStr = string.Empty;
        UIManager2 tmpUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

        if (tmpUIManager != null)
        {
            switch (((CSG4_1)tmpUIManager).InventoryType)
            {
                case CSEnum.INVENTORY.WINDOW_TYPE.SELL:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__3");
                    break;

                case CSEnum.INVENTORY.WINDOW_TYPE.ANALYZE:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__4");
                    break;

                // Jewel decomposition shares the analyze message key; only sell gets a distinct
                // message.
                case CSEnum.INVENTORY.WINDOW_TYPE.JEWEL_DECOMP:
                    tmpStr = CSUtils.GetLocalString("CSG4_12__4");
                    break;

                default:
                    break;
            }
        }

        return tmpStr;
    }

    // 세부사항 표시
    private string Onxxx_g4_12_2_1_2_Desc(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The detail text does not depend on the window type, so it is the same for sell, analyze
        // and jewel decomposition.
        string tmpStr = CSUtils.GetLocalString("CSG4_12__5");
        return tmpStr;
    }

    // 확인 버튼 이름
    private string Onxxx_g4_12_3_1_1_Name(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The confirm button label is fixed whatever the action type, while the click handler
        // decides which window receives the confirm.
        string tmpStr = CSUtils.GetLocalString("CSG4_12__6");
        return tmpStr;
    }

    // 취소 버튼 이름
    private string Onxxx_g4_12_3_2_1_Name(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // The cancel label is fixed, and its button only closes the popup.
        string tmpStr = CSUtils.GetLocalString("CSG4_12__7");
        return tmpStr;
    }
    #endregion
}
