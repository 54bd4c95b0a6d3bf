/*
 * Drives a commander awakening panel that merges a material commander into the selected one. Named
 * special-control handlers turn the selected commander UID, passed as the key value, or the
 * material UID, read from the active "g3_1" UI, into sprite names, label text or direct widget
 * changes. OnMsg2 keeps the selected UID in m_SelectCMDUID. Together with the material, it feeds
 * shared helpers that derive the resulting awakening level, its CMDAwaken row and the silver and
 * item cost. Opening and closing slide the window with LeanTween under an input lock, and closing
 * returns "g3_1" to its info window.
 */
using UnityEngine;
using LanvoTra;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// 커맨더 각성 강화 UI (g3_24번 ui)
/// </summary>
public partial class CSG3_24 : UIManager2
{
    #region Process
    /// <summary>
    /// Destruction only calls Release; base.OnDestroy is not invoked from this override.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }
    /// <summary>
    /// 최초 1회만 호출되며 자주 사용하는 UI Component를 캐싱한다.
    /// </summary>
    protected override void InitUIManager()
    {
        // Special Control Handler 설정.
        SpecialControlHandler.Add("g3_24_1_1_0_1_1_Icon", Onxxx_g3_24_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_24_1_1_0_2_Enchant", Onxxx_g3_24_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_24_1_1_0_3_Grade", Onxxx_g3_24_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_24_1_1_0_5_Mos", Onxxx_g3_24_1_1_0_5_Mos);

        // Each key is a prefab control name, and its handler computes that control's content. The
        // material-slot handlers here carry g3_17-style names but are registered under g3_24
        // control names, and they read the material commander from "g3_1" rather than from the key
        // value.
        SpecialControlHandler.Add("g3_24_1_2_1_0_0_2_Icon", Onxxx_g3_24_1_2_1_0_1_2_Icon);
        SpecialControlHandler.Add("g3_24_1_2_1_0_1_Enchant", Onxxx_g3_17_1_2_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_24_1_2_1_0_2_Grade", Onxxx_g3_17_1_2_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_24_1_2_1_0_3_Level", Onxxx_g3_17_1_2_1_1_0_5_Level);
        SpecialControlHandler.Add("g3_24_1_2_1_0_4_Mos", Onxxx_g3_17_1_2_1_1_0_6_Mos);
        SpecialControlHandler.Add("g3_24_1_2_1_0_5_0_Icon", Onxxx_g3_17_1_2_1_1_0_9_1_Icon);
        SpecialControlHandler.Add("g3_24_1_2_1_0_5_1_Name", Onxxx_g3_17_1_2_1_1_0_9_2_Name);

        // Info-panel handlers cover the selected commander's name, level and type, then three stat
        // rows whose labels are fixed strings and whose values include the awakening bonus.
        SpecialControlHandler.Add("g3_24_1_3_1_Name", Onxxx_g3_24_1_3_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_2_Level", Onxxx_g3_24_1_3_2_Level);
        SpecialControlHandler.Add("g3_24_1_3_3_Type", Onxxx_g3_24_1_3_3_Type);
        SpecialControlHandler.Add("g3_24_1_3_4_1_1_Name", Onxxx_g3_24_1_3_4_1_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_4_2_1_Name", Onxxx_g3_24_1_3_4_2_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_4_3_1_Name", Onxxx_g3_24_1_3_4_3_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_4_1_2_Value", Onxxx_g3_24_1_3_4_1_2_Value);
        SpecialControlHandler.Add("g3_24_1_3_4_2_2_Value", Onxxx_g3_24_1_3_4_2_2_Value);
        SpecialControlHandler.Add("g3_24_1_3_4_3_2_Value", Onxxx_g3_24_1_3_4_3_2_Value);

        // The first awakening row shows the current level and effect, and the second shows the
        // level and effect after the merge.
        SpecialControlHandler.Add("g3_24_1_3_5_1_1_Name", Onxxx_g3_24_1_3_5_1_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_5_1_2_State", Onxxx_g3_24_1_3_5_1_2_State);
        SpecialControlHandler.Add("g3_24_1_3_5_1_3_Value", Onxxx_g3_24_1_3_5_1_3_Value);
        SpecialControlHandler.Add("g3_24_1_3_5_2_1_Name", Onxxx_g3_24_1_3_5_2_1_Name);
        SpecialControlHandler.Add("g3_24_1_3_5_2_2_State", Onxxx_g3_24_1_3_5_2_2_State);
        SpecialControlHandler.Add("g3_24_1_3_5_2_3_Value", Onxxx_g3_24_1_3_5_2_3_Value);

        // The enchant button has a special-control handler, which sets its enabled state and
        // sprite, and a separate click handler registered in InitButtonHandler.
        SpecialControlHandler.Add("g3_24_1_4_1_EnchantBtn", Onxxx_g3_24_1_4_1_EnchantBtn);
        SpecialControlHandler.Add("g3_24_1_4_1_1_Name", Onxxx_g3_24_1_4_1_1_Name);
        SpecialControlHandler.Add("g3_24_1_4_1_3_1_Icon", Onxxx_g3_24_1_4_1_3_1_Icon);
        SpecialControlHandler.Add("g3_24_1_4_1_3_2_Cost", Onxxx_g3_24_1_4_1_3_2_Cost);
        SpecialControlHandler.Add("g3_24_1_4_3_Tooltip", Onxxx_g3_24_1_4_3_Tooltip);
        SpecialControlHandler.Add("g3_24_1_5_1_Title", Onxxx_g3_24_1_5_1_Title);
        
        // InitUIManager runs once, so each click handler is registered once.
        InitButtonHandler();
    }
    /// <summary>
    /// TAG : UIManager2
    /// UIManager2가 활성활 되어 있는 상태에서 Escape 키를 입력하면 호출된다.
    /// </summary>
    public override void OnBackButton()
    {
        // Escape behaves exactly like the cancel button: the window slides out, and once the slide
        // finishes "g3_1" is switched back to its info window.
        OnCloseAction();
    }
    /// <summary>
    /// 인위적으로 UI 변화가 일어날 때 처리 코드를 삽입한다.
    /// 자체적으로 변화를 줬을 때 처리되지 않도록 추가하면 강제로 추가할 수 없음.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Only positive key values replace the stored selection, so messages carrying 0 keep the
        // commander that is already selected.
        if (a_KeyValue > 0L)
        {
            m_SelectCMDUID = a_KeyValue;
        }
        // The new UID is stored before the base call, so it is already current in m_SelectCMDUID
        // for the whole of that call.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #endregion

    #region Button Event Handler
    /// <summary>
    /// 버튼 이벤트를 한 곳으로 모아 놓기 위한 구조화 메서드.
    /// 버튼 이벤트를 따로 등록하지 않고 아래 메서드에 하드코딩해도 됨.(단 메서드 파라미터 손실 유의)
    /// </summary>
    protected void InitButtonHandler()
    {
        // Handlers are passed by method name as strings, so renaming any OnClick_ method below
        // means changing its string here as well.
        EventButtonAdder_ParamGameObject("g3_24_1_1_0_BG", "OnClick_g3_24_1_1_0_BG");
        EventButtonAdder_ParamGameObject("g3_24_1_2_1_0_BG", "OnClick_g3_24_1_2_1_0_BG");
        EventButtonAdder_ParamGameObject("g3_24_1_4_1_EnchantBtn", "OnClick_g3_24_1_4_1_EnchantBtn");
        EventButtonAdder_ParamGameObject("g3_24_1_4_2_CancelBtn", "OnClick_g3_24_1_4_2_CancelBtn");
    }
    

    /// <summary>
    /// Clicking the selected commander's slot asks "g3_1" to show its READY window; nothing happens
    /// when "g3_1" is not active.
    /// </summary>
    void OnClick_g3_24_1_1_0_BG(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                ((CSG3_1)uiManager).OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE.READY);
            }
        }
    }

    /// <summary>
    /// Clicking the material slot hands the material UID to "g3_1" as its selected commander. With
    /// no material (UID 0) or an inactive "g3_1", the click is ignored.
    /// </summary>
    void OnClick_g3_24_1_2_1_0_BG(GameObject a_GO)
    {
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0 && TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                ((CSG3_1)uiManager).OnUpdateSelectCommander(cmdUID);
            }
        }
    }
    
    /// <summary>
    /// Sends the awaken request only when "g3_1" reports IsConditionSelectList as true; otherwise
    /// "g3_21" is opened instead. With "g3_1" inactive, the click does nothing at all.
    /// </summary>
    void OnClick_g3_24_1_4_1_EnchantBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                if (((CSG3_1)uiManager).IsConditionSelectList())
                {
                    // Goes through the grade-cap check first, so an over-cap merge shows a warning
                    // instead of sending.
                    OnSendPacketConfirm();
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g3_21", true, false);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same slide-out path as the Escape key.
    /// </summary>
    void OnClick_g3_24_1_4_2_CancelBtn(GameObject a_GO)
    {
        OnCloseAction();
    }
    #endregion

    #region Special Control Handler

    /// <summary>
    /// All special-control handlers share one shape. a_ResultType tells the caller how to use the
    /// returned string: a sprite name, text, or None when the handler changes the widget itself.
    /// a_KeyValue carries the selected commander UID, and a non-positive UID yields an empty
    /// string.
    /// </summary>
    string Onxxx_g3_24_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDIconName(a_KeyValue);
        }
        return result;
    }
    string Onxxx_g3_24_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            // The enchant level is read per commander, and the icon is then looked up by level
            // alone. A commander at enchant level 0 gets no overlay.
            long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
            if (enchantLV > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
            }
        }
        return result;
    }
    /// <summary>
    /// Returns nothing to apply, because the grade grid is rebuilt directly on a_GO. This only
    /// happens while a_GO is active in the hierarchy, so a hidden grid keeps its old contents until
    /// it is refreshed while visible.
    /// </summary>
    string Onxxx_g3_24_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy)
        {
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_KeyValue);
        }
        return string.Empty;
    }
    /// <summary>
    /// MOS icon of the selected commander; empty when no UID is given.
    /// </summary>
    string Onxxx_g3_24_1_1_0_5_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
        }
        return result;
    }

    
    
    /// <summary>
    /// The material-slot handlers from here on ignore a_KeyValue and read the material UID from
    /// "g3_1". Each returns empty while no material is chosen or "g3_1" is inactive.
    /// </summary>
    string Onxxx_g3_24_1_2_1_0_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDIconName(cmdUID);
        }
        return result;
    }
  
    /// <summary>
    /// Same rule as the selected slot: no overlay when the material's enchant level is 0.
    /// </summary>
    string Onxxx_g3_17_1_2_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0)
        {
            long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID);
            if (enchantLV > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantLV);
            }
        }
        return result;
    }
    /// <summary>
    /// Only visibility is checked here, so a UID of 0 is passed to the grid update when no material
    /// is chosen.
    /// </summary>
    string Onxxx_g3_17_1_2_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy)
        {
            long cmdUID = GetMaterialCMDUID();
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, cmdUID);
        }
        return string.Empty;
    }
    /// <summary>
    /// Example: level 35 gives "Lv.35", while a level of 0 leaves the label empty.
    /// </summary>
    string Onxxx_g3_17_1_2_1_1_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0)
        {
            long level = CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID);
            if (level > 0)
            {
                result = "Lv." + level.ToString();
            }
        }
        return result;
    }
    string Onxxx_g3_17_1_2_1_1_0_6_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(cmdUID);
        }
        return result;
    }
    /// <summary>
    /// The fixed sprite appears only when the material's type is AWAKENING. Other material types
    /// leave the icon empty, while the name handler below still shows their type name.
    /// </summary>
    string Onxxx_g3_17_1_2_1_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0 && CSCMDBasicInfo.Instance.GetCMDMaterialType(cmdUID) == CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING)
        {
            result = "Commander_1026";
        }
        return result;
    }
    string Onxxx_g3_17_1_2_1_1_0_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        long cmdUID = GetMaterialCMDUID();
        if (cmdUID > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(cmdUID);
        }
        return result;
    }


    /// <summary>
    /// The three item handlers that follow share one lookup. The CMDAwaken row for the resulting
    /// awakening level gives the required item TID in CMDAWK_REQ_ITEM_1, and a missing row or item
    /// yields an empty result.
    /// </summary>
    string Onxxx_g3_24_1_2_2_0_1_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            // GetResultAwakeningTID depends on the material read from "g3_1", so this row changes
            // whenever the material changes.
            long awakeningTID = GetResultAwakeningTID(a_KeyValue);
            if (awakeningTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_REQ_ITEM_1", awakeningTID);
                if (itemTID > 0)
                {
                    result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
                }
            }
        }
        return result;
    }
    string Onxxx_g3_24_1_2_2_0_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            long awakeningTID = GetResultAwakeningTID(a_KeyValue);
            if (awakeningTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_REQ_ITEM_1", awakeningTID);
                if (itemTID > 0)
                {
                    // Old press and release events are removed first, so repeated refreshes of the
                    // same widget do not stack tooltip handlers.
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
                    // Press opens the item tooltip and release closes it; both receive the item
                    // TID. The sprite name comes from the Item table's ITEM_ICON column.
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                    result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Builds a colored count label. The count shown is the cost difference from
    /// GetRequestResource, not the raw CMDAWK_REQ_COUNT_1 value, and it is compared with the owned
    /// amount of the required item.
    /// </summary>
    string Onxxx_g3_24_1_2_2_0_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;       
        StringBuilder sb = new StringBuilder();
        if (a_KeyValue > 0)
        {
            long awakeningTID = GetResultAwakeningTID(a_KeyValue);
            if (awakeningTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_REQ_ITEM_1", awakeningTID);
                if (itemTID > 0)
                {
                    UILabel uiLabel = a_GO.GetComponent<UILabel>();
                    // Without a UILabel component, the builder stays empty and an empty string is
                    // returned.
                    if (uiLabel != null)
                    {
                        long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                        long reqCount = GetRequestResource("CMDAWK_REQ_COUNT_1");
                        // A zero or negative requirement shows a fixed two-line text with a
                        // bottom-centre pivot instead of a number.
                        if (reqCount <= 0)
                        {
                            uiLabel.pivot = UIWidget.Pivot.Bottom;
                            sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                            sb.Append("재료\n불필요");
                        }
                        else
                        {
                            uiLabel.pivot = UIWidget.Pivot.BottomRight;
                            // 개수가 충분한 지 판단해서 숫자만 색을 셋팅한다.
                            if (reqCount > itemAmount)
                            {
                                // Example: a requirement of 3 with 2 owned gives a red "3", while
                                // 3 or more owned gives the default color.
                                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                            }
                            else
                            {
                                sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                            }
                            sb.Append(reqCount.ToString());
                        }                        
                        // The closing tag is appended in both branches, so every non-empty result
                        // is a closed color span.
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                }
            }
        }


        return sb.ToString();
    }


    string Onxxx_g3_24_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)  
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
        }
        return result;
    }
    string Onxxx_g3_24_1_3_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)  
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
            if (level > 0)
            {
                result = "Lv." + level.ToString();
            }
        }
        return result;
    }
    /// <summary>
    /// The type text comes from the Mos table's MOS_TYPE_STRING column for the commander's MOS TID.
    /// A TID of 0 leaves it empty.
    /// </summary>
    string Onxxx_g3_24_1_3_3_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
            if (mosTID > 0)
            {
                result = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", mosTID);
            }
        }
        return result;
    }

    /// <summary>
    /// The three stat labels are fixed localized strings and do not depend on the selection.
    /// </summary>
    string Onxxx_g3_24_1_3_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__1");
    }
    string Onxxx_g3_24_1_3_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__2");
    }
    string Onxxx_g3_24_1_3_4_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__3");
    }

    /// <summary>
    /// Shows the commander's current stat followed by a green bonus for the previewed awakening
    /// level. Example: stat 120 with bonus 15 gives "120" then a green " +15", and a bonus of 0
    /// shows only "120". Nothing is shown if the player data has no such commander.
    /// </summary>
    string Onxxx_g3_24_1_3_4_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                // GetCurrentAwakening already includes the material when one is chosen, so the
                // bonus previews the post-merge level.
                long awakeningLV = GetCurrentAwakening(a_KeyValue);
                sb.Append(cmd.GetVarValue(106));    // STR_VALUE
                long value = CSCMDBasicInfo.Instance.GetCMDPlusAwakeningValue_STR(a_KeyValue, awakeningLV);
                if (value > 0)
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                    sb.Append(" +");
                    sb.Append(value.ToString());
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Same layout as the STR row, using the INT value and the INT bonus.
    /// </summary>
    string Onxxx_g3_24_1_3_4_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                long awakeningLV = GetCurrentAwakening(a_KeyValue);
                sb.Append(cmd.GetVarValue(108));    // INT_VALUE
                long value = CSCMDBasicInfo.Instance.GetCMDPlusAwakeningValue_INT(a_KeyValue, awakeningLV);
                if (value > 0)
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                    sb.Append(" +");
                    sb.Append(value.ToString());
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Same layout as the STR row, using the WIL value and the WIL bonus.
    /// </summary>
    string Onxxx_g3_24_1_3_4_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (cmd != null)
            {
                long awakeningLV = GetCurrentAwakening(a_KeyValue);
                sb.Append(cmd.GetVarValue(107));    // WIL_VALUE
                long value = CSCMDBasicInfo.Instance.GetCMDPlusAwakeningValue_WIL(a_KeyValue, awakeningLV);
                if (value > 0)
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                    sb.Append(" +");
                    sb.Append(value.ToString());
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Both the enabled state and the sprite follow IsConditionEnchant, which checks silver and
    /// whether a material is chosen. The item count is not part of this check.
    /// </summary>
    string Onxxx_g3_24_1_4_1_EnchantBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.None;
        if (IsConditionEnchant())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderAwakening_1012", true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderAwakening_1011", false);
        }
        return string.Empty;
    }

    /// <summary>
    /// The label turns red whenever IsConditionEnchant fails.
    /// </summary>
    string Onxxx_g3_24_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (IsConditionEnchant())
        {
            sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
        }
        else
        {
            sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
        }
        sb.Append(CSUtils.GetLocalString("CSG3_24__4"));
        sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        // 가격 및 명칭 세팅
        long price = GetEnchantPrice();
        // With a positive price the label moves 12 units down. With a price of 0 or less it is
        // reset to the origin, matching the icon and cost controls, which then stay empty.
        if (price > 0)
        {
            a_GO.transform.localPosition = new Vector3(0, -12, 0);
        }
        else
        {
            a_GO.transform.localPosition = Vector3.zero;
        }
        return sb.ToString();
    }
    /// <summary>
    /// The MIN_AWAKE money icon appears only when there is a positive price, so a zero-cost merge
    /// shows no currency.
    /// </summary>
    string Onxxx_g3_24_1_4_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long price = GetEnchantPrice();
        if (price > 0)
        {
            result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MIN_AWAKE);
        }
        return result;
    }
    /// <summary>
    /// Example: a price of 1500000 with 2000000 silver shows "1,500,000" in the default color, and
    /// with less silver it turns red. The group separator in {0:N0} follows the current culture. A
    /// price of 0 or less returns an empty string.
    /// </summary>
    string Onxxx_g3_24_1_4_1_3_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null) 
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        // 내 실버
        long mySilver = CSPlayer.Instance.GetMySilver();
        // 강화 비용 
        long vPrice = GetEnchantPrice();
        if (vPrice > 0)
        {
            if (mySilver >= vPrice)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
            }
            else
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
            }
            sb.Append(string.Format("{0:N0}", vPrice));
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }
        return sb.ToString();
    }
    string Onxxx_g3_24_1_5_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__5");
    }
    

    string Onxxx_g3_24_1_3_5_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__6");
    }
    /// <summary>
    /// Formats the stored current level into the localized template. Level 0 is still shown because
    /// the check is &gt;= 0.
    /// </summary>
    string Onxxx_g3_24_1_3_5_1_2_State(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if(a_KeyValue > 0)
        {
            // GetCMDCurAwakening reports the commander's stored level, not the post-merge preview.
            long awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
            if(awakening >= 0)
            {
                result = string.Format(CSUtils.GetLocalString("CSG3_24__7"), awakening);
            }
        }
        return result;
    }
    /// <summary>
    /// Starts from a localized fallback, which is kept when the commander has no current awakening
    /// row or the row has no AE entry.
    /// </summary>
    string Onxxx_g3_24_1_3_5_1_3_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = CSUtils.GetLocalString("CSG3_24__8");
        if (a_KeyValue > 0)
        {
            // The current level's row comes from GetCMDCurrAwakenTID, whereas the result row
            // further down is built by GetResultAwakeningTID.
            long awakeningTID = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(a_KeyValue);
            if(awakeningTID > 0)
            {
                // CMDAWK_AE is an ID into the AE_Commander table, whose CAE_DESC text is the one
                // shown.
                long awakeningValue = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_AE", awakeningTID);
                if(awakeningValue > 0)
                {
                    result = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", awakeningValue);
                }
            }
        }
        return result;
    }
    string Onxxx_g3_24_1_3_5_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_24__9");
    }
    /// <summary>
    /// Uses the same template as the current row but fills in the level after the merge. Without a
    /// material, that level is the current level + 1.
    /// </summary>
    string Onxxx_g3_24_1_3_5_2_2_State(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            long awakening = GetResultAwakening(a_KeyValue);
            if (awakening >= 0)
            {
                result = string.Format(CSUtils.GetLocalString("CSG3_24__10"), awakening);
            }
        }
        return result;
    }

    /// <summary>
    /// Combines the AE description for the resulting level with the stat bonuses from the
    /// CMDMastery row returned by GetCMDMinGradeMasteryTID. Example: description D, STR 5, INT 0
    /// and WIL 3 give D, a new line, "· ", the STR label with "+5", a space, then the WIL label
    /// with "+3".
    /// </summary>
    string Onxxx_g3_24_1_3_5_2_3_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0)
        {
            // AE 효과 명칭을 표시 한다.
            long awakeningTID = GetResultAwakeningTID(a_KeyValue);
            if (awakeningTID > 0)
            {
                long awakeningValue = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_AE", awakeningTID);
                if (awakeningValue > 0)
                {
                    result = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", awakeningValue);
                }
            }
            // 각성 숙련도의 능력치 보정 효과를 표시 한다.
            long minGradeMasteryTID = CSCMDBasicInfo.Instance.GetCMDMinGradeMasteryTID(a_KeyValue);
            // The mastery row is looked up from the selected commander alone; the material does
            // not affect it.
            if(minGradeMasteryTID > 0)
            {
                // 능력치 보정값 세팅.
                StringBuilder sb = new StringBuilder();
                // The new line and bullet are added whenever the mastery row exists, even if all
                // three values are 0. When STR is 0, the INT or WIL part starts with a space.
                sb.AppendLine();
                sb.Append("· ");
                // SLOT_STR
                long value = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDAWK_STR", minGradeMasteryTID);
                if (value > 0)
                {
                    sb.Append(CSUtils.GetLocalString("CSCMDBasicInfo__28"));
                    sb.Append(string.Format("+{0}", value));
                }
                // SLOT_INT
                value = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDAWK_INT", minGradeMasteryTID);
                if (value > 0)
                {
                    sb.Append(" ");
                    sb.Append(CSUtils.GetLocalString("CSCMDBasicInfo__29"));
                    sb.Append(string.Format("+{0}", value));
                }
                // SLOT_WIL
                value = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDAWK_WIL", minGradeMasteryTID);
                if (value > 0)
                {
                    sb.Append(" ");
                    sb.Append(CSUtils.GetLocalString("CSCMDBasicInfo__30"));
                    sb.Append(string.Format("+{0}", value));
                }
                result += sb.ToString();
            }
        }
        return result;
    }
    
    /// <summary>
    /// Rebinds the press event on every refresh using the selected commander UID. No release event
    /// is added, and a non-positive UID leaves the widget with no tooltip event.
    /// </summary>
    string Onxxx_g3_24_1_4_3_Tooltip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;
        string result = string.Empty;
        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
        if (a_KeyValue > 0)
        {
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressAwakenTooltip", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
        }
        return result;
    }

    /// <summary>
    /// Opens "s4_1" and fills it with the commander's awakening tooltip text; the cast requires the
    /// opened manager to be a CSS4_1.
    /// </summary>
    void OnPressAwakenTooltip(GameObject a_GO, long a_CMDUID)
    {
        if (a_CMDUID > 0)
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);
            if (uiManager != null)
            {
                string text = CSCMDBasicInfo.Instance.GetCMDAwakenTooltip(a_CMDUID);
                ((CSS4_1)uiManager).SetText(text);
            }
        }
    }
    #region Common Utils
    /// <summary>
    /// Returns 0 whenever "g3_1" is not active, and callers treat 0 as having no material.
    /// </summary>
    private long GetMaterialCMDUID()
    {
        long cmdUID = 0;
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                cmdUID = ((CSG3_1)uiManager).GetMaterialCMDUID();
            }
        }
        return cmdUID;
    }
    /// <summary>
    /// Silver cost of the merge, taken from the CMDAWK_REQ_SILVER column through
    /// GetRequestResource. Returns 0 when nothing is selected.
    /// </summary>
    private long GetEnchantPrice()
    {
        long price = 0;
        if (m_SelectCMDUID > 0)
        {
            price = GetRequestResource("CMDAWK_REQ_SILVER");
        }        
        return price;
    }
    /// <summary>
    /// True only when silver covers the price and the material UID is positive; the silver check
    /// runs first.
    /// </summary>
    private bool IsConditionEnchant()
    {
        bool result = true;
        if (IsConditionEnoughSilver() == false)
        {
            result = false;
        }
        else
        {
            long cmdUID = m_SelectCMDUID;
            long materialCMDUID = GetMaterialCMDUID();
            if (materialCMDUID <= 0)
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// 실버가 충분한지 체크한다...
    /// </summary>
    /// <returns></returns>
    private bool IsConditionEnoughSilver()
    {
        bool result = true;
        // With no selection (the init value) the check passes. Otherwise the price is compared
        // against current silver, and an equal amount still passes.
        if (m_SelectCMDUID != CSReadOnly.DEF_INIT_VALUE)
        {
            long mySilver = CSPlayer.Instance.GetMySilver();
            long price = GetEnchantPrice();
            if (price > mySilver)
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// 아이템이 충분한지 체크한다...
    /// </summary>
    /// <returns></returns>
    private bool IsConditionEnoughMaterial()
    {
        bool result = true;
        // Unlike the amount label, this compares the owned count with the raw CMDAWK_REQ_COUNT_1
        // of the result row. A missing row or item counts as enough.
        if (m_SelectCMDUID > CSReadOnly.DEF_INIT_VALUE)
        {
            long awakenTID = GetResultAwakeningTID(m_SelectCMDUID);
            if (awakenTID > 0)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_REQ_ITEM_1", awakenTID);
                if (itemTID > 0)
                {
                    long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                    long reqAmount = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_REQ_COUNT_1", awakenTID);
                    if (reqAmount > itemAmount)
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Derives a cost as the total needed to reach the result level minus what the selected and
    /// material commanders have already reached. Row TIDs are MOS type * 100 + level, so each loop
    /// sums rows 1 through that commander's level.
    /// </summary>
    private long GetRequestResource(string a_ColumnName)
    {
        long result = 0;
        long cmdUID = m_SelectCMDUID;
        long materialCMDUID = GetMaterialCMDUID();
        long curMosTID = CSCMDBasicInfo.Instance.GetCMDMOSType(cmdUID);
        long matMosTID = CSCMDBasicInfo.Instance.GetCMDMOSType(materialCMDUID);
        long curAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID);
        long matAwake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(materialCMDUID);
        long resultAwake = GetResultAwakening(cmdUID);
        // 현재 각성레벨까지 요구량
        long curValue = 0;
        // Example: MOS type 3, current level 1, material level 1 of type 3 and result level 3. The
        // current sum reads row 301, the material sum reads row 301 and the result sum reads rows
        // 301 to 303. The cost is therefore value(302) + value(303) - value(301).
        for (int i = 0; i < curAwake; i++)
        {
            long awakeTID = (curMosTID * 100) + i + 1;
            curValue += CSVDataParser.Instance.GetCSVIntData("CMDAwaken", a_ColumnName, awakeTID);
        }
        // 재료 각성레벨까지 요구량
        long matValue = 0;
        for (int i = 0; i < matAwake; i++)
        {
            // The material's own MOS type is used for its rows, while the result rows use the
            // selected commander's type.
            long awakeTID = (matMosTID * 100) + i + 1;
            matValue += CSVDataParser.Instance.GetCSVIntData("CMDAwaken", a_ColumnName, awakeTID);
        }
        // 결과 각성레벨까지 요구량
        long resultValue = 0;
        for (int i = 0; i < resultAwake; i++)
        {
            long awakeTID = (curMosTID * 100) + i + 1;
            resultValue += CSVDataParser.Instance.GetCSVIntData("CMDAwaken", a_ColumnName, awakeTID);
        }
        // The result can be 0 or negative, and callers treat that as no cost because the price and
        // amount checks test for > 0.
        result = resultValue - (curValue + matValue);
        return result;
    }
    /// <summary>
    /// Builds the CMDAwaken row TID for the resulting level as MOS_TYPE from the Mos table * 100 +
    /// result level. Example: type 3 and result level 2 give 302. Returns 0 for a non-positive UID
    /// or a missing MOS TID.
    /// </summary>
    private long GetResultAwakeningTID(long a_CMDUID)
    {
        long result = 0;
        if (a_CMDUID > 0)
        {
            long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_CMDUID);
            if (mosTID > 0)
            {
                long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", mosTID);
                long resultValue = GetResultAwakening(a_CMDUID);
                result = (mosType * 100) + resultValue;
            }
        }
        return result;
    }
    /// <summary>
    /// Gives the level used for stat bonuses. With a material it is min(grade, current + material +
    /// 1), so grade 5, current 2 and material 1 give 4. Without a material it is just the current
    /// level.
    /// </summary>
    private long GetCurrentAwakening(long a_CMDUID)
    {
        long result = 0;
        if (a_CMDUID > 0)
        {
            long materialCMDUID = GetMaterialCMDUID();
            if (materialCMDUID > 0)
            {
                long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_CMDUID);
                if (mosTID > 0)
                {
                    long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_CMDUID);
                    long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", mosTID);
                    long curAwaken = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID);
                    long matAwaken = CSCMDBasicInfo.Instance.GetCMDCurAwakening(materialCMDUID);
                    result = Math.Min(curGrade, curAwaken + matAwaken + 1);
                }
            }
            else
            {
                result = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID);
            }
        }
        return result;
    }
    /// <summary>
    /// Gives the level after the merge. With a material it uses the same grade-capped formula.
    /// Without one it is current + 1 with no grade cap, so current 2 gives 3.
    /// </summary>
    private long GetResultAwakening(long a_CMDUID)
    {
        long result = 0;
        if(a_CMDUID > 0)
        {
            long materialCMDUID = GetMaterialCMDUID();
            if (materialCMDUID > 0)
            {
                long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_CMDUID);
                if (mosTID > 0)
                {
                    long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_CMDUID);
                    long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", mosTID);
                    long curAwaken = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID);
                    long matAwaken = CSCMDBasicInfo.Instance.GetCMDCurAwakening(materialCMDUID);
                    result = Math.Min(curGrade, curAwaken + matAwaken + 1);
                }
            }
            else
            {
                result = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_CMDUID) + 1;
            }
        }
        return result;
    }
    /// <summary>
    /// True when current + material + 1 exceeds the grade, which is exactly when GetResultAwakening
    /// would be clamped. Example: grade 4, current 3 and material 1 give 5 &gt; 4, so the send is
    /// refused.
    /// </summary>
    private bool IsConditionAwakeningExcess()
    {
        bool result = false;
        long cmdUID = m_SelectCMDUID;
        long materialCMDUID = GetMaterialCMDUID();
        long curAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID);
        long matAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(materialCMDUID);
        long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmdUID);
        if (curGrade < curAwakening + matAwakening + 1)
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// 아이템 툴팁 표시
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        // Opens the item tooltip "s4_6" for the item TID bound in the icon handler.
        if(a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
        }
    }
    /// <summary>
    /// 아이템 툴팁 닫기
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
    {
        // Closes "s4_6" only if it exists, so a release without a prior press does nothing.
        if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }
    #endregion

    #endregion

    #region Action
    /// <summary>
    /// 열기시 처리 부분
    /// </summary>
    public void OnOpenAction()
    {
        // Slides the window to m_EndedPos over 0.3 s. If the window is already there, nothing
        // happens and the input lock is not taken.
        Transform uiRoot = GetUIGameObject("g3_24_1_Window");
        if (uiRoot != null && uiRoot.localPosition != m_EndedPos)
        {
            // Input stays blocked from here until the tween's completion callback runs.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            float duration = 0.3f;
            float delay = 0.0f;

            LeanTween.moveLocal(uiRoot.gameObject, m_EndedPos, duration).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            });
        }
    }

    /// <summary>
    /// 닫기시 처리 부분
    /// </summary>
    public void OnCloseAction()
    {
        // Slides the window back to m_StartPos and notifies "g3_1" only after the tween completes.
        // If the window is already at the start position nothing happens, so the notification is
        // skipped too.
        Transform uiRoot = GetUIGameObject("g3_24_1_Window");
        if (uiRoot != null && uiRoot.localPosition != m_StartPos)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            float duration = 0.3f;
            float delay = 0.0f;

            LeanTween.moveLocal(uiRoot.gameObject, m_StartPos, duration).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                // Commander 창 닫기 알림.
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
                {
                    // The calls run in this order: the selection is reset and the awakening window
                    // closed, then the info window is opened and pointed at the commander that was
                    // being awakened.
                    UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                    if (ui != null)
                    {
                        ((CSG3_1)ui).OnResetSelectData();
                        ((CSG3_1)ui).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);
                        ((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                        ((CSG3_1)ui).OnUpdateSelectUI(m_SelectCMDUID);
                    }
                }

            });
        }
    }
    #endregion

    #region Packet
    /// <summary>
    /// 각성 강화 요청
    /// </summary>
    public void OnSendPacketConfirm()
    {
        // An over-cap merge shows the SYS_AWAKENING_EXCESS system message and sends nothing from
        // here.
        if (IsConditionAwakeningExcess())
        {
            MsgSystem2.Instance.OnMessage("SYS_AWAKENING_EXCESS", 0, 0, null, null, null);
        }
        else
        {
            //  강화 진행.
            OnSendPacketConfirmExcess();
        }
    }
    /// <summary>
    /// Sends the request with no grade-cap check; the material UID is 0 if "g3_1" is inactive.
    /// </summary>
    public void OnSendPacketConfirmExcess()
    {
        long materialCMDUID = GetMaterialCMDUID();
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_AWAKEN_CMD_BIN_1(m_SelectCMDUID, materialCMDUID);
    }
    #endregion
}
