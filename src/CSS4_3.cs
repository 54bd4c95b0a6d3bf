/*
 * Fills a commander detail popup whose labels and images are drawn by special-control handlers.
 * Each handler takes the control's key value as the commander's table id and returns a string,
 * with a ScriptNameType that marks it as text, an image name or no content. When the key value is
 * zero or negative, the commander-based handlers return an empty string or null. Six skill slots
 * share icon and name helpers that resolve each slot's skill through GetSlotSkillTID, and pressing
 * a slot opens the g3_6 popup for that skill. Closing this popup with its background, or
 * destroying it, also closes or deletes g3_6 if it is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS4_3 : UIManager2
{
    protected override void OnDestroy()
    {
        // OnPressSkillIcon opens g3_6 from this popup, so it is removed along with this popup.
        // IsUIManger is checked first so that UIDelete only runs for an instance that exists.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
        }
        Release();
    }

    protected override void InitUIManager()
    {
        // Each control name below is mapped to the handler that returns its content when it is
        // drawn. s4_3_1_UI returns no content and only places the window at the tooltip position.
        SpecialControlHandler.Add("s4_3_1_UI", new ProcessSpecialControlFn(Onxxx_s4_3_1_UI));
        SpecialControlHandler.Add("s4_3_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_s4_3_1_1_1_Title));
        SpecialControlHandler.Add("s4_3_1_2_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_1_1_0_BG));
        SpecialControlHandler.Add("s4_3_1_2_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_1_1_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_1_1_2_Grade", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_1_1_2_Grade));
        SpecialControlHandler.Add("s4_3_1_2_1_1_3_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_1_1_3_Name));
        SpecialControlHandler.Add("s4_3_1_2_1_1_4_Mos", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_1_1_4_Mos));
        SpecialControlHandler.Add("s4_3_1_2_2_2_1_1_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_1_1_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_2_1_2_Value", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_1_2_Value));
        SpecialControlHandler.Add("s4_3_1_2_2_2_2_1_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_2_1_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_2_2_2_Value", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_2_2_Value));
        SpecialControlHandler.Add("s4_3_1_2_2_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_3_1_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_2_3_2_Value", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_3_2_Value));
        SpecialControlHandler.Add("s4_3_1_2_2_1_0_BG", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_1_0_BG));
        SpecialControlHandler.Add("s4_3_1_2_2_1_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_1_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_2_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_3_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_3_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_4_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_4_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_5_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_5_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_6_1_Icon", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_6_1_Icon));
        SpecialControlHandler.Add("s4_3_1_2_2_1_3_Label", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_1_3_Label));
        SpecialControlHandler.Add("s4_3_1_2_2_1_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_1_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_2_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_2_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_3_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_3_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_4_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_4_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_5_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_5_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_6_2_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_6_2_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_7_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_7_Name));
        SpecialControlHandler.Add("s4_3_1_2_2_8_Name", new ProcessSpecialControlFn(Onxxx_s4_3_1_2_2_8_Name));
        InitButtonHandler();
        // InitEventHandler binds presses on the six skill-slot backgrounds to OnPressSkillIcon.
        InitEventHandler();
    }

    #region BUTTON ACTIONS

    private void InitButtonHandler()
    {
        EventButtonAdder("s4_3_0_BG", "OnClick_s4_3_0_BG");
    }

    private void OnClick_s4_3_0_BG()
    {
        // The g3_6 skill popup is closed before this one, but only if it is open.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
        }
        TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
    }
    #endregion

    #region SPECIAL CONTROL HANDLERS

    private string Onxxx_s4_3_1_UI(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        // The control's own transform is handed to the tooltip positioning; the empty string with
        // ScriptNameType.None means there is no text or image to set.
        TSingleton<CSUtilManager>.Instance.SetTooltipPosition(a_GO.transform);
        return string.Empty;
    }

    private string Onxxx_s4_3_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS4_3__1");
    }

    private string Onxxx_s4_3_1_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_strName = string.Empty;
        // A key value of 0 or less leaves the background name empty.
        if (a_KeyValue > 0)
        {
            long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
            // The commander's CMD_GRADE is compared with the top grade from GetCMDHighGrade. For
            // example, with a top grade of 5, grade 4 picks DEF_NAME_UI_1354 and grade 5 picks
            // DEF_NAME_UI_1355.
            if (grade < CSCMDBasicInfo.Instance.GetCMDHighGrade())
            {
                a_strName = CSReadOnly.DEF_NAME_UI_1354;
            }
            else
            {
                // 최고 등급
                a_strName = CSReadOnly.DEF_NAME_UI_1355;
            }
        }
        return a_strName;
    }

    private string Onxxx_s4_3_1_2_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        if (a_KeyValue > 0)
        {
            // The portrait image name is the CMD_PORTRAIT_FR cell of the CommanderTID row keyed by
            // the commander id.
            return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_1_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_KeyValue > 0)
        {
            // Grade sprites are drawn only when this control carries a UIGrid; without one nothing
            // is changed and the handler returns empty.
            UIGrid grid = a_GO.GetComponent<UIGrid>();
            if (grid != null)
            {
                // Sprites from an earlier draw are removed first, so each redraw starts from an
                // empty grid.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
                long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
                long curAwakeCount = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
                grid.cellWidth = 16f;
                // The grade goes in twice, along with the commander's current awakening count, a
                // 24 by 24 sprite size and the arguments 12 and -1f.
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, grade, grade, curAwakeCount, new Vector2(24, 24), 12, -1f);
                // repositionNow asks NGUI's UIGrid to lay the new sprites out at the 16-unit cell
                // width set above.
                grid.repositionNow = true;
            }
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        if (a_KeyValue > 0)
        {
            return CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_1_1_4_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        if (a_KeyValue > 0)
        {
            // Two lookups: the commander row gives its CMD_CUR_TMOS id, and that id keys the
            // MOS_ICON cell of the Mos table.
            long mosTid = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", a_KeyValue);
            return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTid);
        }
        // With no commander id this handler returns null, while the others return an empty string.
        return null;
    }

    private string Onxxx_s4_3_1_2_2_2_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The three Name/Value pairs follow one pattern: a fixed localized caption, then the
        // commander's CMD_STR, CMD_INT or CMD_WIL cell read with GetStringData, which is empty
        // when the key value is 0 or less.
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS4_3__2");
    }

    private string Onxxx_s4_3_1_2_2_2_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        if (a_KeyValue > 0)
        {
            return CSVDataParser.Instance.GetStringData("Commander", "CMD_STR", a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_2_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS4_3__3");
    }

    private string Onxxx_s4_3_1_2_2_2_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        if (a_KeyValue > 0)
        {
            return CSVDataParser.Instance.GetStringData("Commander", "CMD_INT", a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_2_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS4_3__4");
    }

    private string Onxxx_s4_3_1_2_2_2_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        if (a_KeyValue > 0)
        {
            return CSVDataParser.Instance.GetStringData("Commander", "CMD_WIL", a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_s4_3_1_2_2_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_strName = string.Empty;
        if (a_KeyValue > 0)
        {
            // 특성 스킬
            long skillTid = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, (int)CSCMDBasicInfo.SkillIndexDef.SP);
            // This matches what GetSlotSkillTID gives for SP, because only CMD_1 and CMD_2 take
            // the shop path. The background name is set only when the commander has a skill at the
            // SP index; otherwise it stays empty.
            if (skillTid > 0)
            {
                a_strName = CSReadOnly.DEF_NAME_UI_1118;
            }
        }
        return a_strName;
    }

    private string Onxxx_s4_3_1_2_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The six icon handlers differ only in the skill index they pass to the shared helper. The
        // second and third slots (CMD_1, CMD_2) get their skill from the shop item keyed by
        // a_KeyName, and the rest get it from the commander's skill list.
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.SP, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.CMD_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.CMD_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_BS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Icon(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_Group_Icon(GameObject a_GO, CSCMDBasicInfo.SkillIndexDef a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string a_strName = string.Empty;

        if (a_KeyValue > 0)
        {
            // OnPressSkillIcon resolves the skill the same way, so the icon shown and the skill
            // opened on a press come from one lookup.
            long skillTid = GetSlotSkillTID(a_Type, a_KeyName, a_KeyValue);
            if (skillTid > 0)
            {
                // SP reads the passive skill table and every other index reads the active one. A
                // skill id of 0 or less leaves the icon name empty.
                if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
                {
                    a_strName = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", skillTid);
                }
                else
                {
                    a_strName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", skillTid);
                }
            }
        }
        return a_strName;
    }

    private string Onxxx_s4_3_1_2_2_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_strName = string.Empty;
        if (a_KeyValue > 0)
        {
            long skillTid = 0;
            // The skill is read straight from the commander's list at the SP index, which gives
            // the same result as GetSlotSkillTID for SP.
            skillTid = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, (int)CSCMDBasicInfo.SkillIndexDef.SP);
            if (skillTid > 0)
            {
                a_strName = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", skillTid);
            }
            // With no passive name, either because there is no skill or because its name cell is
            // empty, the label returns the localized text CSS4_3__5. When a name is found, the
            // label object is deactivated and the name is still returned. A key value of 0 or less
            // returns an empty string and leaves the object active.
            if (string.IsNullOrEmpty(a_strName) == true)
            {
                a_strName = CSUtils.GetLocalString("CSS4_3__5");
            }
            else
            {
                a_GO.SetActive(false);
            }
        }
        return a_strName;
    }

    private string Onxxx_s4_3_1_2_2_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Like the icon handlers, the six name handlers only choose the skill index for the shared
        // name helper.
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.SP, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.CMD_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_3_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.CMD_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_4_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_BS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_5_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_s4_3_1_2_2_6_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_s4_3_1_2_2_Group_Name(a_GO, CSCMDBasicInfo.SkillIndexDef.MOS_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shared name lookup for the skill slots. It reads the skill through GetSlotSkillTID, as the
    /// icon lookup does.
    /// </summary>
    private string Onxxx_s4_3_1_2_2_Group_Name(GameObject a_GO, CSCMDBasicInfo.SkillIndexDef a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_strName = string.Empty;

        if (a_KeyValue > 0)
        {
            long skillTid = GetSlotSkillTID(a_Type, a_KeyName, a_KeyValue);
            if (skillTid > 0)
            {
                // The name column follows the same passive/active split as the icon: PSK_NAME from
                // Skill_Passive for SP, and ASK_NAME from Skill_Active otherwise. Both are read
                // through GetKoreanName.
                if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
                {
                    a_strName = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", skillTid);
                }
                else
                {
                    a_strName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTid);
                }
            }
        }
        return a_strName;
    }

    private string Onxxx_s4_3_1_2_2_7_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Fixed localized captions that do not depend on the key value.
        return CSUtils.GetLocalString("CSS4_3__6");
    }

    private string Onxxx_s4_3_1_2_2_8_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS4_3__7");
    }
    #endregion

    /// <summary>
    /// The skill a slot shows. The CMD_1 and CMD_2 skills come from the shop item found by a_KeyName,
    /// not from the commander data, and a missing item gives 0; the other slots look it up by index.
    /// </summary>
    private long GetSlotSkillTID(CSCMDBasicInfo.SkillIndexDef a_Type, long a_KeyName, long a_KeyValue)
    {
        if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1 || a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_2)
        {
            LanvoTra.PlayerData.CSNikeShopItem nikeShop = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(a_KeyName);
            // CMD_1 reads GetVarValue(1617) and CMD_2 reads GetVarValue(1618) from the player's
            // nation shop item; a_KeyValue is not used on this path.
            return nikeShop != null ? nikeShop.GetVarValue(a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1 ? 1617 : 1618) : 0;
        }
        // Every other index, which covers SP and the three MOS slots, reads the commander's skill
        // list at that index; a_KeyName is not used here.
        return CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, (int)a_Type);
    }

    #region EVENT ACTIONS
    /// <summary>
    /// The target method is named only by the string OnPressSkillIcon, and the long passed for each
    /// slot is cast back to SkillIndexDef there. This list, the enum values and that method
    /// therefore have to stay in step.
    /// </summary>
    protected void InitEventHandler()
    {
        // Each slot passes back the skill index of the skill its icon shows, from the passive slot
        // to the last skill slot, as the index to OnPressSkillIcon.
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.SP, this.gameObject.name, "s4_3_1_2_2_1_0_BG", "OnPressSkillIcon", string.Empty);
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.CMD_1, this.gameObject.name, "s4_3_1_2_2_2_0_BG", "OnPressSkillIcon", string.Empty);
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.CMD_2, this.gameObject.name, "s4_3_1_2_2_3_0_BG", "OnPressSkillIcon", string.Empty);
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_BS, this.gameObject.name, "s4_3_1_2_2_4_0_BG", "OnPressSkillIcon", string.Empty);
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_1, this.gameObject.name, "s4_3_1_2_2_5_0_BG", "OnPressSkillIcon", string.Empty);
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_2, this.gameObject.name, "s4_3_1_2_2_6_0_BG", "OnPressSkillIcon", string.Empty);
    }

    private void OnPressSkillIcon(GameObject go, long index)
    {
        // The pressed background's UIContents supplies the key name and key value that are used to
        // resolve the skill.
        UIContents contents = go.GetComponent<UIContents>();
        // The slot's skill, as its icon shows it.
        long skillTid = GetSlotSkillTID((CSCMDBasicInfo.SkillIndexDef)index, contents.GetKeyname(), contents.GetKeyValue());
        // Nothing opens for an empty slot (skill id 0 or less) or for a skill whose icon cell is
        // empty. The icon check repeats the icon handler's table choice, so a slot that shows no
        // icon does not open the popup.
        if (skillTid > 0)
        {
            string iconName = string.Empty;
            // The passive slot reads the passive table, as its icon does.
            if (index == (long)CSCMDBasicInfo.SkillIndexDef.SP)
            {
                iconName = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", skillTid);
            }
            else
            {
                iconName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", skillTid);
            }
            if (string.IsNullOrEmpty(iconName) == false)
            {
                // UIValOpen receives the slot index and the commander id. The manager it returns
                // is then given the commander id, the skill id and the slot index through InitUI.
                UIManager2 manager = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", index, contents.GetKeyValue(), false);
                if (manager != null)
                {
                    (manager as CSG3_6).InitUI(contents.GetKeyValue(), skillTid, index);
                }
            }
        }
    }
    #endregion
}
