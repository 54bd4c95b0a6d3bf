/*
 * Fills a slide-in panel for one commander: portrait, name, level, experience, three stat values,
 * six equipment slots with grade, enchant and icon, and a grid of option effects. InitUIManager
 * registers per-control callbacks that get the commander UID as a_KeyValue, or a row index for the
 * effect grid, and return an image name or text, or draw on the GameObject themselves. OnMsg2
 * stores that UID in m_SelectUID, which the unequip buttons and slot selection read. Clicking a
 * slot toggles a mask highlight and opens or closes the g3_13 and g3_14 panels. Reset and the open
 * and close actions move the window on and off screen.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Inherits control lookup, message dispatch and the SpecialControlHandler table from UIManager2;
/// the per-instance state below is cleared by Reset.
/// </summary>
public class CSG3_10 : UIManager2
{
    /// <summary>
    /// Comparison modes described by the inline notes; NONE is 0, so a default-initialised field
    /// reads as no mode.
    /// </summary>
    public enum EQUIP_EFFECT_TYPE
    {
        NONE = 0,
        ALL, // 모든 유닛 보기
        COMPARE, // 강화시 비교
        EQUIP, // 장비할때 비교
        SELECT, // 아이템 선택할때 변경한 슬롯 비교
    }

    /// <summary>
    /// Builder for the option effect grid; the Name and Value handlers read row sort data from it
    /// and leave their cells blank while it is null. OnMsg2 destroys it on a key-value update, and
    /// Reset only drops the reference.
    /// </summary>
    NGUIGridBuilder m_GridBuilder = null;

    /// <summary>
    /// Commander shown by the panel, copied from a_KeyValue on every OnMsg2. Code that acts on it
    /// first checks it is greater than DEF_INIT_VALUE, so a UID at or below that value counts as no
    /// commander.
    /// </summary>
    private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// Currently highlighted equipment slot, where 0 means none. SetSelectItemState sets the
    /// non-zero values, and OnResetUI and Reset put it back to 0.
    /// </summary>
    private long m_SelectItemSlot = 0;

     EQUIP_EFFECT_TYPE m_CurEquipEffectType = EQUIP_EFFECT_TYPE.NONE;
    /// <summary>
    /// Maps an option effect key to the raw value handed to GetItemAbilityValue. A grid row shows
    /// nothing unless its key is present here.
    /// </summary>
    private Dictionary<string, long> m_DicEffect = new Dictionary<string, long>();
    /// <summary>
    /// Maps a grid row's sort data, as returned by GetSortData_Par1, to an option effect key. This
    /// is the first lookup step in the effect grid handlers.
    /// </summary>
    private Dictionary<long, string> m_DicGridValue = new Dictionary<long, string>();
    private List<string> m_MainStatList = new List<string>();
    private List<string> m_OptionList = new List<string>();

    /// <summary>
    /// Off-screen local position. The window sits here after Reset and slides back here in
    /// OnCloseAction.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(-1000f, 0f, 0f);
    /// <summary>
    /// On-screen local position. OnOpenUI jumps straight to it, and OnOpenAction slides to it over
    /// 0.3 seconds.
    /// </summary>
    private Vector3 m_EndedPos = new Vector3(-214f, 0f, 0f);
    #region Redefine_UIManager

    /// <summary>
    /// Unity calls this when the object is destroyed; all teardown is passed to Release.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Returns the instance to a freshly loaded state. OnResetUI must run before the fields are
    /// cleared, because it needs the old m_SelectItemSlot to find and dim that slot's mask.
    /// Clearing first would leave the highlight lit. Unlike OnMsg2, this drops the grid builder
    /// reference without calling ClearAndDestroy.
    /// </summary>
    public override void Reset()
    {
        base.Reset();

        OnResetUI();
        m_GridBuilder = null;
        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
        m_SelectItemSlot = 0;
    
        m_DicEffect.Clear();
        m_DicGridValue.Clear();
        m_MainStatList.Clear();
        m_OptionList.Clear();

        // Snapping back to m_StartPos means the next OnOpenAction tweens in, instead of returning
        // early because the window is already at m_EndedPos.
        Transform _window = GetUIGameObject("g3_10_1_Window");
        if (_window != null)
            _window.localPosition = m_StartPos;
    }

    /// <summary>
    /// Binds each control name to the callback that fills it. Each of the six equipment slots gets
    /// Rarity, Icon, Plus, Grade and Enchant wrappers that forward a fixed ItemSlotPosition to the
    /// shared Group methods. Adding a slot therefore needs all five entries, a button in
    /// InitButtonHandler and a case in GetControlName. Button wiring runs last.
    /// </summary>
    protected override void InitUIManager()
    {
        // 특수 처리 컨트롤
        SpecialControlHandler.Add("g3_10_1_0_1_Icon", Onxxx_g3_7_1_1_1_1_Icon);
        SpecialControlHandler.Add("g3_10_1_0_2_Name", Onxxx_g3_7_1_1_1_2_Name);
        SpecialControlHandler.Add("g3_10_1_0_3_Level", Onxxx_g3_7_1_1_1_3_Level);
        SpecialControlHandler.Add("g3_10_1_0_4_1_Icon", Onxxx_g3_7_1_1_1_4_2_Icon);
        SpecialControlHandler.Add("g3_10_1_0_5_0_Grade", Onxxx_g3_7_1_1_1_5_1_Grade);
        SpecialControlHandler.Add("g3_10_1_0_6_0_1_0_Name", Onxxx_g3_7_1_1_1_6_1_1_1_Name);
        SpecialControlHandler.Add("g3_10_1_0_6_0_1_1_Value", Onxxx_g3_7_1_1_1_6_1_1_2_Value);
        SpecialControlHandler.Add("g3_10_1_0_6_0_2_0_Name", Onxxx_g3_7_1_1_1_6_1_2_1_Name);
        SpecialControlHandler.Add("g3_10_1_0_6_0_2_1_Value", Onxxx_g3_7_1_1_1_6_1_2_2_Value);
        SpecialControlHandler.Add("g3_10_1_0_6_0_3_0_Name", Onxxx_g3_7_1_1_1_6_1_3_1_Name);
        SpecialControlHandler.Add("g3_10_1_0_6_0_3_1_Value", Onxxx_g3_7_1_1_1_6_1_3_2_Value);
        SpecialControlHandler.Add("g3_10_1_0_7_0_Icon", Onxxx_g3_7_1_1_1_9_1_Icon);
        SpecialControlHandler.Add("g3_10_1_0_8_EnchantLV", Onxxx_g3_7_1_1_1_10_EnchantLV);
        SpecialControlHandler.Add("g3_10_1_0_9_Slider", Onxxx_g3_7_1_1_1_11_Slider);
        SpecialControlHandler.Add("g3_10_1_0_9_2_Thumb", Onxxx_g3_7_1_1_1_11_1_Thumb);

        SpecialControlHandler.Add("g3_10_1_1_0_1_Deco", Onxxx_g3_10_1_1_0_1_Deco);
        SpecialControlHandler.Add("g3_10_1_1_0_2_0_Label", Onxxx_g3_10_1_1_0_2_0_Label);
        SpecialControlHandler.Add("g3_10_1_1_1_0_Rarity", Onxxx_g3_10_1_1_1_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_2_0_Rarity", Onxxx_g3_10_1_1_2_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_3_0_Rarity", Onxxx_g3_10_1_1_3_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_4_0_Rarity", Onxxx_g3_10_1_1_4_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_5_0_Rarity", Onxxx_g3_10_1_1_5_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_6_0_Rarity", Onxxx_g3_10_1_1_6_0_Rarity);
        SpecialControlHandler.Add("g3_10_1_1_1_1_Icon", Onxxx_g3_10_1_1_1_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_2_1_Icon", Onxxx_g3_10_1_1_2_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_3_1_Icon", Onxxx_g3_10_1_1_3_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_4_1_Icon", Onxxx_g3_10_1_1_4_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_5_1_Icon", Onxxx_g3_10_1_1_5_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_6_1_Icon", Onxxx_g3_10_1_1_6_1_Icon);
        SpecialControlHandler.Add("g3_10_1_1_1_2_Plus", Onxxx_g3_10_1_1_1_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_2_2_Plus", Onxxx_g3_10_1_1_2_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_3_2_Plus", Onxxx_g3_10_1_1_3_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_4_2_Plus", Onxxx_g3_10_1_1_4_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_5_2_Plus", Onxxx_g3_10_1_1_5_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_6_2_Plus", Onxxx_g3_10_1_1_6_2_Plus);
        SpecialControlHandler.Add("g3_10_1_1_1_4_Grade", Onxxx_g3_10_1_1_1_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_2_4_Grade", Onxxx_g3_10_1_1_2_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_3_4_Grade", Onxxx_g3_10_1_1_3_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_4_4_Grade", Onxxx_g3_10_1_1_4_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_5_4_Grade", Onxxx_g3_10_1_1_5_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_6_4_Grade", Onxxx_g3_10_1_1_6_4_Grade);
        SpecialControlHandler.Add("g3_10_1_1_1_5_Enchant", Onxxx_g3_10_1_1_1_5_Enchant);
        SpecialControlHandler.Add("g3_10_1_1_2_5_Enchant", Onxxx_g3_10_1_1_2_5_Enchant);
        SpecialControlHandler.Add("g3_10_1_1_3_5_Enchant", Onxxx_g3_10_1_1_3_5_Enchant);
        SpecialControlHandler.Add("g3_10_1_1_4_5_Enchant", Onxxx_g3_10_1_1_4_5_Enchant);
        SpecialControlHandler.Add("g3_10_1_1_5_5_Enchant", Onxxx_g3_10_1_1_5_5_Enchant);
        SpecialControlHandler.Add("g3_10_1_1_6_5_Enchant", Onxxx_g3_10_1_1_6_5_Enchant);

        SpecialControlHandler.Add("g3_10_1_2_1_Title", Onxxx_g3_10_1_2_1_Title);
        SpecialControlHandler.Add("g3_10_1_2_2_1_1_1_Name", Onxxx_g3_10_1_2_2_1_1_1_Name);
        SpecialControlHandler.Add("g3_10_1_2_2_1_1_2_Value", Onxxx_g3_10_1_2_2_1_1_2_Value);

        SpecialControlHandler.Add("g3_10_1_3_1_Title", Onxxx_g3_10_1_3_1_Title);

        InitButtonHandler();
    }

    /// <summary>
    /// Back closes the g3_7 manager rather than this panel. The cast assumes the manager registered
    /// as g3_7 is a CSG3_7; if there is none, nothing happens.
    /// </summary>
    public override void OnBackButton()
    {
        CSG3_7 UI = (CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (UI != null)
            UI.OnCloseUI();
    }

    /// <summary>
    /// On a key-value update, the slot highlight is cleared and the grid builder destroyed, so no
    /// grid rows or selection from the previous commander remain. m_SelectUID is taken from
    /// a_KeyValue for every message ID, not only the update one, and is set before the base handler
    /// runs.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if (a_MessageID == UIMessage.UI_UPDATE_BY_KEY_VALUE)
        {
            OnResetUI();

            if (m_GridBuilder != null)
            {
                m_GridBuilder.ClearAndDestroy(this);
                m_GridBuilder = null;
            }
        }

        m_SelectUID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #endregion

    #region Button
    /// <summary>
    /// Every slot background goes to the same click handler, with its ItemSlotPosition passed as
    /// the integer argument. The unequip button takes no argument.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_10_1_1_1_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.HAND_1);
        EventButtonAdder("g3_10_1_1_2_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.HAND_2);
        EventButtonAdder("g3_10_1_1_3_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.ARMOR);
        EventButtonAdder("g3_10_1_1_4_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.PANTS);
        EventButtonAdder("g3_10_1_1_5_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.HELMET);
        EventButtonAdder("g3_10_1_1_6_0_BG", "OnClick_g3_10_1_1_Group_BG", (int)LanvoTra.ItemSlotPosition.TROPHY);
        EventButtonAdder("g3_10_1_1_0_2_UnequipBtn", "OnClick_AllUnequipBtn");
    }

    /// <summary>
    /// OnSelectItem widens the slot back to long. Clicking the slot that is already selected
    /// toggles it off.
    /// </summary>
    void OnClick_g3_10_1_1_Group_BG(int a_Slot)
    {
        OnSelectItem(a_Slot);
    }

    /// <summary>
    /// Totals the removal price of every equipped item before choosing what to do. Items whose
    /// ItemManagement TID is 0 or less add nothing. Example: items priced 100 and 250 give 350, so
    /// SYS_ITEM_UNEQUIP_ALL is raised with the list [0, 350]. If the total is 0, the items are
    /// removed at once through UnequipAllItem with no prompt. A missing commander does nothing.
    /// </summary>
    void OnClick_AllUnequipBtn()
    {
        LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(m_SelectUID);
        if (_cmd != null)
        {
            long silver = 0;
            List<long> uidList = _cmd.GetAllEquipedItemUIDList();
            for (int i = 0; i < uidList.Count; i++)
            {
                long tid = CSItemBasicInfo.Instance.GetItemManagementTID(uidList[i]);
                if (tid > 0)
                {
                    silver += CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", tid);
                }
            }

            if (silver > 0)
            {
                List<long> list = new List<long>();
                list.Add(0);
                list.Add(silver);

                MsgSystem2.Instance.OnMessage("SYS_ITEM_UNEQUIP_ALL", 0, 0, null, null, list);
            }
            else
            {
                UnequipAllItem();
            }
        }
    }

    /// <summary>
    /// Public entry point that recomputes the removal cost itself, then checks it against the
    /// player's silver. With 300 silver and a cost of 350, only SYS_LACK_SILVER is shown and no
    /// request is sent. Otherwise one unequip request per item UID is sent, in list order.
    /// </summary>
    public void UnequipAllItem()
    {
        LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(m_SelectUID);
        if (_cmd != null)
        {
            long silver = 0;
            List<long> uidList = _cmd.GetAllEquipedItemUIDList();
            for (int i = 0; i < uidList.Count; i++)
            {
                long tid = CSItemBasicInfo.Instance.GetItemManagementTID(uidList[i]);
                if (tid > 0)
                {
                    silver += CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", tid);
                }
            }

            long mySilver = CSPlayer.Instance.GetMySilver();
            long needSilver = silver;
            // Equal silver passes the check, so a total of 0 always sends the requests. An empty
            // item list sends none.
            if (mySilver >= needSilver)
            {
                for (int i = 0; i < uidList.Count; i++)
                {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(m_SelectUID, uidList[i]);
                }
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
            }
        }
    }
    #endregion

    #region KeyValue Func g3_7_1_0_1_1 - Commander Info

    /// <summary>
    /// Picks the background image by grade: DEF_NAME_UI_1326 with no commander, DEF_NAME_UI_1354
    /// while the current grade is below GetCMDHighGrade, and DEF_NAME_UI_1355 at or above it.
    /// </summary>
    string Onxxx_g3_7_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = CSReadOnly.DEF_NAME_UI_1326;

        if (a_KeyValue > 0)
        {
            long _grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
            if (_grade < CSCMDBasicInfo.Instance.GetCMDHighGrade())
                _result = CSReadOnly.DEF_NAME_UI_1354;
            else
                _result = CSReadOnly.DEF_NAME_UI_1355;
        }

        return _result;
    }

    /// <summary>
    /// Portrait image name. It is empty when a_KeyValue is 0 or less, the same guard used by every
    /// commander handler here.
    /// </summary>
    string Onxxx_g3_7_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            _result = CSCMDBasicInfo.Instance.GetCMDIllustrationName(a_KeyValue);
        }

        return _result;
    }

    string Onxxx_g3_7_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
            _result = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);

        return _result;
    }

    /// <summary>
    /// Formats the level against its cap: level 12 with cap 60 gives Lv.12/60. A level of 0 or less
    /// leaves the label empty even when the commander exists.
    /// </summary>
    string Onxxx_g3_7_1_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            long _level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
            long _maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);

            if (_level > 0)
                _result = "Lv." + _level.ToString() + "/" + _maxLv.ToString();
        }

        return _result;
    }

    /// <summary>
    /// Type label read from the Mos table using the commander's MOS TID. No lookup happens when
    /// that TID is 0 or less.
    /// </summary>
    string Onxxx_g3_7_1_1_1_4_1_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            long _mosTid = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
            if (_mosTid > 0)
                _result = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", _mosTid);
        }

        return _result;
    }

    string Onxxx_g3_7_1_1_1_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
            _result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);

        return _result;
    }

    /// <summary>
    /// Draws the grade into the GameObject through UpdateCMDGradeGrid and returns no text. It is
    /// skipped while the object is inactive in the hierarchy, which leaves whatever was drawn
    /// before.
    /// </summary>
    string Onxxx_g3_7_1_1_1_5_1_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy)
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_KeyValue); //승급

        return string.Empty;
    }

    /// <summary>
    /// Fixed localized caption. a_KeyValue is ignored, so the label shows even when there is no
    /// commander.
    /// </summary>
    string Onxxx_g3_7_1_1_1_6_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_7__1");
    }
    /// <summary>
    /// Shows commander variable 106 as text. It is blank when CSPlayer has no commander for this
    /// UID.
    /// </summary>
    string Onxxx_g3_7_1_1_1_6_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
                _result = _cmd.GetVarValue(106).ToString();
        }

        return _result;
    }

    string Onxxx_g3_7_1_1_1_6_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_7__2");
    }

    /// <summary>
    /// Value for the second caption; it reads commander variable 108.
    /// </summary>
    string Onxxx_g3_7_1_1_1_6_1_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
                _result = _cmd.GetVarValue(108).ToString();
        }

        return _result;
    }

    string Onxxx_g3_7_1_1_1_6_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_7__3");
    }

    /// <summary>
    /// Value for the third caption; it reads commander variable 107.
    /// </summary>
    string Onxxx_g3_7_1_1_1_6_1_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
                _result = _cmd.GetVarValue(107).ToString();
        }

        return _result;
    }

    /// <summary>
    /// Enables the icon widget only once the commander's enchant level reaches GetCMDMaxEnchantLV,
    /// and disables it below that. The tooltip event is removed at the start of every call. With no
    /// commander or no UIWidget, the widget's enabled state is left as it was.
    /// </summary>
    string Onxxx_g3_7_1_1_1_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            UIWidget _widget = a_GO.GetComponent<UIWidget>();
            if (_widget)
            {
                long curEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
                long maxEnchantLv = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();

                if (curEnchantLV >= maxEnchantLv)
                {
                    _widget.enabled = true;
                }
                else
                {
                    TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
                    _widget.enabled = false;
                }
            }
        }

        return _result;
    }

    /// <summary>
    /// Enchant badge image for the current enchant level. Level 0 gives no image.
    /// </summary>
    string Onxxx_g3_7_1_1_1_10_EnchantLV(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            long _curEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
            if (_curEnchantLV > 0)
                _result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(_curEnchantLV);
        }

        return _result;
    }

    /// <summary>
    /// Sets the fill fraction. It is full at or above max level; otherwise it is current over
    /// required experience, so 450 of 1000 gives 0.45. When required experience is 0 or less, the
    /// slider keeps its previous value and no division happens.
    /// </summary>
    string Onxxx_g3_7_1_1_1_11_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            UISlider _slider = a_GO.GetComponent<UISlider>();
            if (_slider != null)
            {
                long _curLv = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
                long _maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);

                if (_curLv >= _maxLv)
                {
                    _slider.value = 1f;
                }
                else
                {
                    long _curExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(a_KeyValue);
                    long _reqExp = CSCMDBasicInfo.Instance.GetCMDReqEXP(a_KeyValue);
                    if (_reqExp > 0)
                        _slider.value = _curExp / (float)_reqExp;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Text version of the slider. It shows MAX at the cap; otherwise both numbers with N0
    /// grouping, so 1250 and 3000 give 1,250/3,000 in a culture that groups with commas. It is
    /// blank when required experience is 0 or less.
    /// </summary>
    string Onxxx_g3_7_1_1_1_11_1_Thumb(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            long _curLv = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
            long _maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);

            if (_curLv >= _maxLv)
            {
                _result = "MAX";
            }
            else
            {
                long _curExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(a_KeyValue);
                long _reqExp = CSCMDBasicInfo.Instance.GetCMDReqEXP(a_KeyValue);
                if (_reqExp > 0)
                    _result = string.Format("{0:N0}/{1:N0}", _curExp, _reqExp);
            }
        }

        return _result;
    }
    #endregion

    #region KeyValue Func g3_7_1_0_1_2 - Commander Equip Item
    /// <summary>
    /// Returns an empty image name for every input.
    /// </summary>
    string Onxxx_g3_10_1_1_0_1_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        return _result;
    }

    string Onxxx_g3_10_1_1_0_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        _result = CSUtils.GetLocalString("CSG3_10__11");

        return _result;
    }

    /// <summary>
    /// The slot wrappers from here through the Enchant group only bind an ItemSlotPosition and pass
    /// every other argument through unchanged. The result type is set by the group method.
    /// </summary>
    string Onxxx_g3_10_1_1_1_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 1
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_2_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 2
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_3_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 3
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.ARMOR, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_4_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 4
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.PANTS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_5_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 5
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.HELMET, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_6_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 6
        return Onxxx_g3_10_1_1_Group_Rarity(a_GO, (long)LanvoTra.ItemSlotPosition.TROPHY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Rarity background looked up from the equipped item's TID. An empty slot, an excepted slot or
    /// a missing commander gives no image.
    /// </summary>
    string Onxxx_g3_10_1_1_Group_Rarity(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
            {
                if (IsExceptItemSlot(a_Slot) == false)
                {
                    LanvoTra.PlayerData.ItemComponent _item = _cmd.GetItemBySlot(a_Slot);
                    if (_item != null)
                        _result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(_item.GetItemTID());
                }
            }
        }

        return _result;
    }

    string Onxxx_g3_10_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.ARMOR, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.PANTS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.HELMET, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 6
        return Onxxx_g3_10_1_1_Group_Icon(a_GO, (long)LanvoTra.ItemSlotPosition.TROPHY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Item icon looked up by the item's UID, whereas rarity uses the TID. An excepted slot shows
    /// DEF_NAME_UI_1279 instead, and an empty slot shows nothing.
    /// </summary>
    string Onxxx_g3_10_1_1_Group_Icon(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
            {
                if (IsExceptItemSlot(a_Slot))
                {
                    _result = CSReadOnly.DEF_NAME_UI_1279;
                }
                else
                {
                    LanvoTra.PlayerData.ItemComponent _item = _cmd.GetItemBySlot(a_Slot);
                    if (_item != null)
                        _result = CSItemBasicInfo.Instance.GetItemIconName(_item.GetItemUID());
                }
            }
        }

        return _result;
    }

    string Onxxx_g3_10_1_1_1_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_2_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_3_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.ARMOR, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_4_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.PANTS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_5_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.HELMET, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_6_2_Plus(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 6
        return Onxxx_g3_10_1_1_Group_Plus(a_GO, (long)LanvoTra.ItemSlotPosition.TROPHY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shows the plus marker image UI_1876 only when the slot is empty and the player's nation
    /// reports an item this commander can equip in that slot. An occupied slot never shows it.
    /// </summary>
    string Onxxx_g3_10_1_1_Group_Plus(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
            {
                if (_cmd.IsAlreadyEquipInSlot(a_Slot) == false)
                {
                    if (CSPlayer.Instance.GetPlayerNation().IsHaveEquipableBySlot(a_KeyValue, a_Slot))
                        _result = "UI_1876";
                }
            }
        }

        return _result;
    }

    string Onxxx_g3_10_1_1_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 1
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_2_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 2
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_3_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 3
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.ARMOR, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_4_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 4
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.PANTS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_5_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 5
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.HELMET, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_6_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 6
        return Onxxx_g3_10_1_1_Group_Grade(a_GO, (long)LanvoTra.ItemSlotPosition.TROPHY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Always calls UpdateStarGrid, even with no commander or no item; in those cases it passes
    /// grade 0 and awakening 0, so an emptied slot's stars are redrawn from zeros. It returns empty
    /// text with result type None because it draws directly on the GameObject.
    /// </summary>
    string Onxxx_g3_10_1_1_Group_Grade(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string _result = string.Empty;

        long _grade = 0;
        long _awakening = 0;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
            {
                LanvoTra.PlayerData.ItemComponent _item = _cmd.GetItemBySlot(a_Slot);
                if (_item != null)
                {
                    _grade = CSItemBasicInfo.Instance.GetItemCurrGrade(_item.GetItemUID());
                    _awakening = CSItemBasicInfo.Instance.GetItemAwakening(_item.GetItemUID());
                }
            }
        }

        TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, _grade, _awakening, "Common_1033", "Common_1034");

        return _result;
    }

    string Onxxx_g3_10_1_1_1_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 1
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_2_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 2
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.HAND_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_3_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 3
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.ARMOR, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_4_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 4
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.PANTS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_5_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 5
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.HELMET, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_10_1_1_6_5_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    { // slot 6
        return Onxxx_g3_10_1_1_Group_Enchant(a_GO, (long)LanvoTra.ItemSlotPosition.TROPHY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Enchant text such as +3 for level 3. Level 0, an empty slot or no commander gives empty
    /// text.
    /// </summary>
    string Onxxx_g3_10_1_1_Group_Enchant(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            LanvoTra.PlayerData.Commander _cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (_cmd != null)
            {
                LanvoTra.PlayerData.ItemComponent _item = _cmd.GetItemBySlot(a_Slot);
                if (_item != null)
                {
                    long enchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(_item.GetItemUID());
                    if (enchant > 0)
                    {
                        _result = string.Format("+{0:N0}", enchant);
                    }
                }
            }
        }

        return _result;
    }

    #endregion

    #region KeyValue Func g3_7_1_0_2_Commander Option Effect
    /// <summary>
    /// The section title appears only when a_KeyValue holds a positive commander UID.
    /// </summary>
    string Onxxx_g3_10_1_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string _result = string.Empty;

        if (a_KeyValue > 0)
        {
            _result = CSUtils.GetLocalString("CSG3_10__2");
        }

        return _result;
    }

    /// <summary>
    /// Resolves a grid row in two steps. a_KeyValue is the row index given to GetSortData_Par1, and
    /// the result looks up an effect key in m_DicGridValue. That key must also exist in m_DicEffect
    /// before its display name is fetched. If any step fails, the cell stays blank.
    /// </summary>
    string Onxxx_g3_10_1_2_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string _result = string.Empty;

        if (m_GridBuilder != null)
        {
            long sortData = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (m_DicGridValue.ContainsKey(sortData))
            {
                string _key = m_DicGridValue[sortData];
                if (m_DicEffect.ContainsKey(_key))
                    _result = CSItemBasicInfo.Instance.GetItemAbilityVariableName(_key);
            }
        }

        return _result;
    }

    /// <summary>
    /// Uses the same row lookup as the Name handler, then builds a coloured value string ending
    /// with LBL_COLOR_HEX_QUIT. For example, 12.5 gives green +12.5, -3 gives red -3.0, and 0 gives
    /// a dash in the default colour. A % sign is added only for non-zero values whose key is a
    /// percent variable.
    /// </summary>
    string Onxxx_g3_10_1_2_2_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder _result = new StringBuilder();

        if (m_GridBuilder != null)
        {
            long sortData = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (m_DicGridValue.ContainsKey(sortData))
            {
                string _key = m_DicGridValue[sortData];
                if (m_DicEffect.ContainsKey(_key))
                {
                    float value = CSItemBasicInfo.Instance.GetItemAbilityValue(_key, m_DicEffect[_key]);

                    if (value > 0)
                    {
                        _result.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                        _result.Append(string.Format("+{0:F1}", value));
                    }
                    else if (value < 0)
                    {
                        _result.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                        _result.Append(string.Format("{0:F1}", value));
                    }
                    else
                    {
                        _result.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                        _result.Append("-");
                    }

                    if (value != 0 && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(_key))
                        _result.Append("%");

                    _result.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }

        return _result.ToString();
    }
    #endregion

    #region KeyValue Func g3_7_1_0_3_Commander Special Slot

    string Onxxx_g3_10_1_3_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_10__10");
    }
    #endregion

    /// <summary>
    /// Resets the option effect scroll view through CSUtilManager, using the two vectors passed
    /// here.
    /// </summary>
    void OnResetScrollViewPosition()
    {
        Transform transformScrollView = GetUIGameObject("g3_10_1_2_2_ScrollView");

        TSingleton<CSUtilManager>.Instance.OnResetScrollViewPosition(transformScrollView, new Vector3(0f, 0f, 0f), new Vector3(-2f, -14f, 0f));
    }

    /// <summary>
    /// Returns false for every type, so the type check in OnUpdateSelectUI always passes.
    /// </summary>
    private bool IsExceptItemType(long a_Type)
    {
        bool _result = false;

        return _result;
    }
    /// <summary>
    /// Returns false for every slot, so callers treat all six slots as normal slots.
    /// </summary>
    private bool IsExceptItemSlot(long a_Slot)
    {
        bool _result = false;
        return _result;
    }
    /// <summary>
    /// Refreshes after the selected commander's equipment changes. If the selected slot holds an
    /// item, g3_14 is reopened for it; then the effect grid is refreshed. Nothing happens without a
    /// valid m_SelectUID and a loaded commander.
    /// </summary>
    public void OnUpdateUI()
    {
        if (m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
        {
            LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(m_SelectUID);
            if (commander != null)
            {
                LanvoTra.PlayerData.ItemComponent _item = commander.GetItemBySlot(m_SelectItemSlot);
                if (_item != null)
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_14", m_SelectItemSlot, _item.GetItemUID(), false);

                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0);
            }
        }
    }

    /// <summary>
    /// Refreshes only the effect grid, once the type check passes and a commander UID is set.
    /// </summary>
    public void OnUpdateSelectUI(long a_Type)
    {
        long _type = a_Type;
        if (IsExceptItemType(_type) == false)
        {
            if (m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
            {
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0);
            }
        }
    }

    /// <summary>
    /// Handles a slot click as a toggle, starting by deleting any g3_15 panel. A different slot
    /// opens g3_14 for its item, or deletes g3_14 if the slot is empty, then opens g3_13 for that
    /// slot. Clicking the selected slot again deletes both g3_13 and g3_14. The comparison with
    /// m_SelectItemSlot must come before SetSelectItemState, which overwrites it. The effect grid
    /// is refreshed in both cases.
    /// </summary>
    void OnSelectItem(long a_Slot)
    {
        long _slot = a_Slot;
        if (IsExceptItemSlot(_slot) == false)
        {
            if (m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
            {
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(m_SelectUID);
                if (commander != null)
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");

                    if (_slot != m_SelectItemSlot)
                    {
                        LanvoTra.PlayerData.ItemComponent _item = commander.GetItemBySlot(_slot);
                        if (_item != null)
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_14", _slot, _item.GetItemUID(), false);
                        else
                            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");

                        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_13", true, false);
                        if (uiManager != null)
                        {
                            // The cast requires the manager opened as g3_13 to be a CSG3_13, and
                            // InitUI must run before OnOpenUI so the panel knows its slot.
                            CSG3_13 ui = (CSG3_13)uiManager;
                            ui.InitUI(_slot);
                            ui.OnOpenUI();
                        }
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_13");
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
                    }

                    SetSelectItemState(_slot);

                    TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0);
                }
            }
        }
    }

    /// <summary>
    /// Keeps at most one mask lit, in three cases. With nothing selected, it lights the new slot.
    /// For a different slot, it dims the old one and lights the new: going from HAND_1 to ARMOR
    /// sets HAND_1's mask alpha to 0 and ARMOR's to 1. For the same slot, it dims that mask and
    /// resets the selection to 0.
    /// </summary>
    void SetSelectItemState(long a_ItemSlot)
    {
        if (m_SelectItemSlot == 0)
        {
            string _curMaskName = GetControlName(a_ItemSlot);
            if (string.IsNullOrEmpty(_curMaskName) == false)
            {
                GameObject _curMaskObject = GetGameObject(_curMaskName);
                if (_curMaskObject != null)
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(_curMaskObject, 1f);
            }

            m_SelectItemSlot = a_ItemSlot;
        }
        else if (m_SelectItemSlot != a_ItemSlot)
        {
            string _beforMaskName = GetControlName(m_SelectItemSlot);
            if (string.IsNullOrEmpty(_beforMaskName) == false)
            {
                GameObject _beforMaskObject = GetGameObject(_beforMaskName);
                if (_beforMaskObject != null)
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(_beforMaskObject, 0f);
            }

            string _curMaskName = GetControlName(a_ItemSlot);
            if (string.IsNullOrEmpty(_curMaskName) == false)
            {
                GameObject _curMaskObject = GetGameObject(_curMaskName);
                if (_curMaskObject != null)
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(_curMaskObject, 1f);
            }

            m_SelectItemSlot = a_ItemSlot;
        }
        else
        {
            string _beforMaskName = GetControlName(a_ItemSlot);
            if (string.IsNullOrEmpty(_beforMaskName) == false)
            {
                GameObject _beforMaskObject = GetGameObject(_beforMaskName);
                if (_beforMaskObject != null)
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(_beforMaskObject, 0f);
            }

            m_SelectItemSlot = 0;
        }
    }


    /// <summary>
    /// Maps an ItemSlotPosition to its mask control name. Any other value gives an empty string,
    /// which each caller treats as no mask to change.
    /// </summary>
    string GetControlName(long a_ItemType)
    {
        string _name = string.Empty;
        switch (a_ItemType)
        {
            case (long)LanvoTra.ItemSlotPosition.HAND_1:
                _name = "g3_10_1_1_1_3_Mask";
                break;

            case (long)LanvoTra.ItemSlotPosition.HAND_2:
                _name = "g3_10_1_1_2_3_Mask";
                break;

            case (long)LanvoTra.ItemSlotPosition.ARMOR:
                _name = "g3_10_1_1_3_3_Mask";
                break;

            case (long)LanvoTra.ItemSlotPosition.PANTS:
                _name = "g3_10_1_1_4_3_Mask";
                break;

            case (long)LanvoTra.ItemSlotPosition.HELMET:
                _name = "g3_10_1_1_5_3_Mask";
                break;

            case (long)LanvoTra.ItemSlotPosition.TROPHY:
                _name = "g3_10_1_1_6_3_Mask";
                break;
        }

        return _name;
    }

    public long GetSelectedCmdUID()
    {
        return m_SelectUID;
    }

    /// <summary>
    /// Dims the selected slot's mask and clears the selection, and does nothing when no slot is
    /// selected. Reset and OnCloseAction call it before their own work.
    /// </summary>
    public void OnResetUI()
    {
        if (m_SelectItemSlot != 0)
        {
            string _beforMaskName = GetControlName(m_SelectItemSlot);
            if (string.IsNullOrEmpty(_beforMaskName) == false)
            {
                GameObject _beforMaskObject = GetGameObject(_beforMaskName);
                if (_beforMaskObject != null)
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(_beforMaskObject, 0f);
            }

            m_SelectItemSlot = 0;
        }
    }

    /// <summary>
    /// Puts the window on screen at once, with no tween and no input lock.
    /// </summary>
    public void OnOpenUI()
    {
        Transform _window = GetUIGameObject("g3_10_1_Window");
        if (_window != null)
            _window.localPosition = m_EndedPos;
    }

    /// <summary>
    /// Tweens the window from its current position to m_EndedPos over 0.3 seconds with linear
    /// easing, blocking input until the tween completes. It returns early if the window is already
    /// there, so repeated calls do not block input again.
    /// </summary>
    public void OnOpenAction()
    {
        Transform _window = GetUIGameObject("g3_10_1_Window");
        if (_window != null)
        {
            if (_window.localPosition == m_EndedPos)
                return;

            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            float duration = 0.3f;
            float delay = 0f;

            LeanTween.moveLocal(_window.gameObject, m_EndedPos, duration)
                 .setDelay(delay)
                 .setEase(LeanTweenType.linear)
                 .setOnComplete(() =>
                 {
                     TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                 });
        }
    }

    /// <summary>
    /// Lets other panels select a slot as if its background were clicked, including toggling it off
    /// when it is already selected.
    /// </summary>
    public void SelectItemSlot(LanvoTra.ItemSlotPosition a_ItemSlot)
    {
        OnSelectItem((long)a_ItemSlot);
    }

    /// <summary>
    /// Clears the slot highlight, then tweens the window to m_StartPos with input blocked. When the
    /// tween completes, it unblocks input and closes and resets this prefab by its GameObject name.
    /// If the window is already at m_StartPos, it returns before the tween, so the close and reset
    /// calls do not run.
    /// </summary>
    public void OnCloseAction()
    {
        OnResetUI();

        Transform _window = GetUIGameObject("g3_10_1_Window");
        if (_window != null)
        {
            if (_window.localPosition == m_StartPos)
                return;

            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            float duration = 0.3f;
            float delay = 0f;

            LeanTween.moveLocal(_window.gameObject, m_StartPos, duration)
                 .setDelay(delay)
                 .setEase(LeanTweenType.linear)
                 .setOnComplete(() =>
                 {
                     TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                     TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
                     TSingleton<UIPrefabManager>.Instance.UIReset(gameObject.name);
                 });
        }
    }

    /// <summary>
    /// Polls the NGUI selection every frame and treats a click elsewhere in the g3_ panels as
    /// closing the slot popups. A selected object whose name contains g3_ triggers this if it is
    /// not a button and its name contains none of g3_13, g3_14 or g3_15. It then clicks the current
    /// slot, which takes OnSelectItem's same-slot branch and deletes g3_13 and g3_14.
    /// </summary>
    public void Update()
    {
        if (UICamera.selectedObject != null)
        {
            GameObject _selectedObject = UICamera.selectedObject;
            if (_selectedObject.name.Contains("g3_"))
            {
                UIButton _bt = _selectedObject.GetComponent<UIButton>();
                if (!_bt)
                {
                    if (_selectedObject.name.Contains("g3_14") == false && 
                        _selectedObject.name.Contains("g3_15") == false &&
                        _selectedObject.name.Contains("g3_13") == false)
                    {
                        OnClick_g3_10_1_1_Group_BG((int)m_SelectItemSlot);  // windows창 기능 닫기  

                        UICamera.selectedObject = null;
                    }
                }
                else
                {
                    // This one button, unlike other buttons, also triggers the same-slot close.
                    // Clearing selectedObject afterwards means each selection triggers it only
                    // once.
                    if (_selectedObject.name == "g3_1_2_0_BG")
                    {
                        OnClick_g3_10_1_1_Group_BG((int)m_SelectItemSlot);  // windows창 기능 닫기  
                        UICamera.selectedObject = null;
                    }
                }
            }
        }
    }
}
