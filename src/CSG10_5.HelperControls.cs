/*
 * Supplies the per-widget callbacks for the helper screen of this HUD controller. Each callback
 * returns an image name, a label string, or empty/null, and sets resultType to tell the caller how
 * to use it: ImageName, StringName, or None when the handler has already changed the GameObject
 * itself. Left helper slots 1–3 read helper UIDs from m_DicLeftHelper. Right slots 1–3 read
 * commander template IDs from m_DicRightHelper. List items read commander UIDs from m_LeftUID and
 * slot values from m_LeftVID by keyValue. None of these handlers writes the dictionaries or
 * m_TroopsTID, m_NationTID and mCurSquad, so those must already hold the current selection when
 * the widgets refresh.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class CSG10_5 : CSHUDController
{
    //左侧Grade
    private string Onxxx_g10_5_2_1_6_4_Helper_Grade(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // None tells the caller to ignore the return value, because the grade sprites are drawn
        // directly under cgo.
        resultType = ScriptNameType.None;

        // Only an object carrying a UIGrid is touched; any other object, or a slot index missing
        // from m_DicLeftHelper, is left as it was.
        UIGrid grid = cgo.GetComponent<UIGrid>();
        if(grid != null && m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            // Both IDs start at 0, so a slot whose UID is 0 or negative still reaches
            // SetGradeSprite with zeros instead of skipping the call.
            long gradeTID = 0;
            long awakenTID = 0;

            // Left slots hold helper instance UIDs, so grade and awakening come from the UID-based
            // getters. The right side looks them up by template ID instead.
            long helperUID = m_DicLeftHelper[a_Index];
            if(helperUID > 0)
            {
                gradeTID = CSCMDBasicInfo.Instance.GetCMDCurGrade(helperUID);
                awakenTID = CSCMDBasicInfo.Instance.GetCMDCurAwakening(helperUID);
            }
            // The same gradeTID fills both grade arguments. The right-side version differs only in
            // its last argument, -1f instead of 8.
            TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, gradeTID, gradeTID, awakenTID, new Vector2(12, 12), 8, 8);
            // The grid's children have just been replaced or changed, so repositionNow makes the
            // NGUI grid lay them out again on its next update.
            grid.repositionNow = true;
        }
        return string.Empty;
    }

    //左侧Level
    private string Onxxx_g10_5_2_1_6_4_1_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Each numbered wrapper binds one widget to a fixed slot index (1, 2 or 3) and forwards to
        // the shared helper. The left Lock and the right-side groups use the same pattern.
        return Onxxx_g10_5_2_1_6_4_Helper_Level(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_2_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Level(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_3_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Level(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_Helper_Level(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string levelStr = string.Empty;
        // A missing slot or a UID of 0 or less yields an empty label. For example, a helper UID
        // whose commander is level 12 yields "Lv.12".
        if (m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            long helperUID = m_DicLeftHelper[a_Index];
            if(helperUID > 0)
            {
                levelStr = "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(helperUID);
            }
        }
        return levelStr;
    }

    //左侧英雄未解锁
    private string Onxxx_g10_5_2_1_6_4_1_0_7_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Lock(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_2_0_7_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Lock(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_3_0_7_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Lock(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_1_6_4_Helper_Lock(GameObject a_GO, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The return value is always the empty levelStr. The only effect is the alpha set on a_GO.
        resultType = ScriptNameType.None;

        string levelStr = string.Empty;
        if (m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            // When IsOpenHelperSlotBuy reports true for this slot, the lock widget is hidden
            // (alpha 0); otherwise it is shown at full alpha. A slot index absent from
            // m_DicLeftHelper leaves the alpha unchanged.
            if(TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(a_Index) == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1);
            }
        }
        return levelStr;
    }

    //右侧英雄Icon
    private string Onxxx_g10_5_2_2_6_4_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Icon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Icon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Icon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Helper_Icon(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right slots hold commander template IDs, so the portrait is read straight from the
        // CommanderTID table's CMD_PORTRAIT_MR column. A TID of 0 or less gives an empty image
        // name.
        resultType = ScriptNameType.ImageName;
        string iconBG = string.Empty;

        if (m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long cmdTID = m_DicRightHelper[a_Index];
            if(cmdTID > 0)
            {
                iconBG = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTID);
            }
        }
        return iconBG;
    }

    //右侧英雄兵种
    private string Onxxx_g10_5_2_2_6_4_1_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Mos(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Mos(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Mos(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Helper_Mos(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconMos = string.Empty;

        if (m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long cmdTID = m_DicRightHelper[a_Index];
            if (cmdTID > 0)
            {
                // Uses the template-based Mos icon getter, consistent with the right side storing
                // TIDs rather than UIDs.
                iconMos = CSCMDBasicInfo.Instance.GetCMDMOSIcon_TID(cmdTID);
            }
        }
        return iconMos;
    }

    //右侧英雄附魔
    private string Onxxx_g10_5_2_2_6_4_1_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Enchant(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Enchant(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Enchant(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Helper_Enchant(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconEnchant = string.Empty;

        if (m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long cmdTID = m_DicRightHelper[a_Index];
            if (cmdTID > 0)
            {

            }
        }
        return iconEnchant;
    }

    //右侧英雄Grade
    private string Onxxx_g10_5_2_2_6_4_1_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Grade(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Grade(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Grade(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Helper_Grade(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Mirrors the left Grade handler, except the values come from template-based getters and
        // the last SetGradeSprite argument is -1f.
        resultType = ScriptNameType.None;

        UIGrid grid = cgo.GetComponent<UIGrid>();
        if (grid != null && m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long gradeTID = 0;
            long awakenTID = 0;

            long cmdTID = m_DicRightHelper[a_Index];
            if (cmdTID > 0)
            {
                // GetCMDGrade_BYTID and GetCMDCurrAwakenTID take the template ID, because no owned
                // instance exists for these right-side commanders.
                gradeTID = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(cmdTID);
                awakenTID = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(cmdTID);
            }
            TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, gradeTID, gradeTID, awakenTID, new Vector2(12, 12), 8, -1f);
            grid.repositionNow = true;
        }
        return string.Empty;
    }

    //右侧英雄Level
    private string Onxxx_g10_5_2_2_6_4_1_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Level(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Level(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Helper_Level(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Helper_Level(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string levelStr = string.Empty;
        if (m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long cmdTID = m_DicRightHelper[a_Index];
            if (cmdTID > 0)
            {
                // The level is the CMD_LV column of the template row, not a live commander's
                // level. For example, a row with CMD_LV 30 shows "Lv.30".
                long level = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", cmdTID);
                levelStr = "Lv." + level;
            }
        }
        return levelStr;
    }

    //右侧英雄瞄准
    private string Onxxx_g10_5_2_2_6_4_1_0_8_Target(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Group_Target(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_2_0_8_Target(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Group_Target(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_3_0_8_Target(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_2_6_4_Group_Target(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_g10_5_2_2_6_4_Group_Target(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string tips = string.Empty;

        // The marker is hidden first, so every path that does not match leaves it hidden,
        // including a missing slot or a TID of 0.
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (m_DicRightHelper.ContainsKey(a_Index) == true)
        {
            long cmdTID = m_DicRightHelper[a_Index];
            if (cmdTID > 0)
            {
                // The aimed commander comes from the current troop position's TPOS_BATTLE_AIM. For
                // example, aim 2003 with this slot's TID 2003 shows the marker. An aim of 0 hides
                // it in every slot.
                long focusTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_AIM", m_TroopsTID);
                if(focusTID > 0 && cmdTID == focusTID)
                {
                   TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                }
            }
        }
        return tips;
    }

    //左侧Item背景
    private string Onxxx_g10_5_5_1_1_1_0_IconBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconBG = string.Empty;
        // Any positive keyValue gets the fixed item background; a key of 0 or less gets an empty
        // image name.
        if(keyValue > 0)
        {
            iconBG = CSReadOnly.DEF_NAME_UI_1079;
        }
        return iconBG;
    }

    //左侧英雄Icon
    private string Onxxx_g10_5_5_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconName = string.Empty;

        // m_LeftUID maps the list key to an owned commander UID. That UID is converted to a
        // template ID through CSPlayer before the portrait lookup, and a template ID of 0 gives no
        // icon.
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0 )
        {
            long cmdTID = CSPlayer.Instance.GetCMD_TID(m_LeftUID[keyValue]);
            if(cmdTID != 0)
            {
                iconName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTID);
            }
        }
        return iconName;
    }

    //左侧Mask
    private string Onxxx_g10_5_5_1_1_1_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string sMask = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue) == true )
        {
            long cmdUID = m_LeftUID[keyValue];

            // The mask applies only to a positive UID that IsFormationChampion accepts. A locked
            // slot or a commander already helping somewhere (IsExistVPHelper_All) gets no mask.
            if (cmdUID > 0 && IsFormationChampion(cmdUID) == true)
            {
                // m_LeftVID is indexed without a ContainsKey check, so it must hold every key that
                // m_LeftUID holds. The lock check uses the stored value minus one, so a stored 3
                // checks slot index 2.
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, m_LeftVID[keyValue]-1) == true)
                {
                    sMask = string.Empty;   //有效位置遮罩
                }
                else
                {
                    if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_All(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == false)
                    {
                        sMask = CSReadOnly.DEF_NAME_UI_1352;
                    }
                    else
                    {
                        sMask = string.Empty;   //已经助阵时候就不显示了
                    }
                }
            }
        }
        return sMask;
    }

    //左侧Label
    private string Onxxx_g10_5_5_1_1_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Repeats the Mask handler's conditions branch for branch, so the mask image and its
        // caption appear together; a change to one must be copied to the other.
        resultType = ScriptNameType.StringName;

        string sLabel = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue) == true )
        {
            long cmdUID = m_LeftUID[keyValue];

            if (cmdUID > 0 && IsFormationChampion(cmdUID) == true)
            {
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, m_LeftVID[keyValue] - 1) == true)
                {
                    sLabel = string.Empty;   //有效位置遮罩
                }
                else
                {
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_All(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == false)
                    {
                        sLabel = CSUtils.GetLocalString("CSG10_5__8");
                    }
                    else
                    {
                        sLabel = string.Empty;   //已经助阵时候就不显示了
                    }
                }
            }
        }
        return sLabel;
    }

    //左侧Mos
    private string Onxxx_g10_5_5_1_1_1_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        // The commander object is fetched by UID, and a null result falls through to the empty
        // return.
        if (m_LeftUID.ContainsKey(keyValue) && m_LeftUID[keyValue] > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_LeftUID[keyValue]);
            if (cmd != null)
            {

                long iCmdTID;
                // Field 125 of the commander is read and used as the row key into the Mos table's
                // MOS_ICON column.
                cmd.GetData(125, out iCmdTID);

                string iconMos = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", iCmdTID);

                // A lookup that yields an empty string falls through to the final empty return, so
                // both paths give the caller the same value.
                if (iconMos != string.Empty)
                {
                    return iconMos;
                }
            }
        }

        return string.Empty;
    }

    //左侧Enchant
    private string Onxxx_g10_5_5_1_1_1_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconEnchant = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue) && m_LeftUID[keyValue] > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_LeftUID[keyValue]);
            if (cmd != null)
            {
                long iCmdTID;
                // Field 109 is read from the commander, and only a positive value is passed to
                // GetCMDEnchantIcon; otherwise the icon name stays empty.
                cmd.GetData(109, out iCmdTID);
                if(iCmdTID > 0)
                {
                    iconEnchant = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(iCmdTID);
                }
            }
        }

        return iconEnchant;
    }

    //左侧Grade
    private string Onxxx_g10_5_5_1_1_1_5_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        long cmdUID = 0;
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            cmdUID = m_LeftUID[keyValue];
        }
        // UpdateCMDGradeGrid is always called, with UID 0 for a missing or non-positive entry, so
        // an empty item still refreshes its grade grid. The handler returns null rather than an
        // empty string.
        TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(cgo, cmdUID);

        return null;
    }

    //左侧Level
    private string Onxxx_g10_5_5_1_1_1_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string levelStr = string.Empty;
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            levelStr = "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(m_LeftUID[keyValue]);
        }
        return levelStr;
    }

    //左侧主将
    private string Onxxx_g10_5_5_1_1_1_7_Leader(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string leaderBG = string.Empty;
        // The leader marker is hidden first and shown only on a match, so a reused list item does
        // not keep a stale marker.
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0);
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            long cmdUID = CSPlayer.Instance.GetLeaderCommander();

            // The comparison uses keyValue itself, not the UID stored in m_LeftUID, so the marker
            // shows only when the list key equals GetLeaderCommander's result.
            if (keyValue == cmdUID)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1);
            }
        }

        return leaderBG;
    }

    //左侧助阵
    private string Onxxx_g10_5_5_1_1_1_8_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        
        // The general check wins over the protect check because of the else-if. The lock check
        // runs last and overwrites either result, so a general in a locked slot shows the 1241
        // image.
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_General(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                resultStr = CSReadOnly.DEF_NAME_UI_1242;      //出战定位 副将
            }
            else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_Protect(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                resultStr = CSReadOnly.DEF_NAME_UI_1241;    //出战定位 守将
            }

            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, m_LeftVID[keyValue]-1) == true)
            {
                resultStr = CSReadOnly.DEF_NAME_UI_1241;        //有效位置遮罩
            }
        }
        return resultStr;
    }


    private string Onxxx_g10_5_5_1_1_1_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        // Unlike the icon handler, the lock text is appended rather than substituted, so a general
        // in a locked slot gets two segments. Each segment is wrapped in the white color tag and
        // the closing tag.
        StringBuilder sb = new StringBuilder();
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_General(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__9"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
            else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_Protect(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__10"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }

            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, m_LeftVID[keyValue] - 1) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__11"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return sb.ToString();
    }

    //助阵名称
    private string Onxxx_g10_5_5_1_1_1_8_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // Same branch order and tagging as the previous label with different localized keys. The
        // icon and both labels must keep the same general, protect and lock order to stay
        // consistent.
        StringBuilder sb = new StringBuilder();
        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_General(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__12"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
            else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_Protect(mCurSquad, m_TroopsTID, m_LeftUID[keyValue]) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__13"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }

            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, m_LeftVID[keyValue] - 1) == true)
            {
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
                sb.Append(CSUtils.GetLocalString("CSG10_5__14"));
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return sb.ToString();
    }

    //配置界面
    private string Onxxx_g10_5_4_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // A constant localized title that does not depend on any slot or selection.
        return CSUtils.GetLocalString("CSG10_5__15");
    }

    //战斗顺序
    private string Onxxx_g10_5_4_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        // With no troop position selected (m_TroopsTID of 0 or less), the label is empty.
        if (m_TroopsTID > 0)
        {
            sb.Append(CSUtils.GetLocalString("CSG10_5__16"));
            long turnIndex = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_TURN", m_TroopsTID);
            // A positive TPOS_BATTLE_TURN builds prefix, number and one suffix; for example, turn
            // 3 gives the prefix, "3", then the CSG10_5__17 text. Otherwise GetBattleTurn_Max
            // supplies the number with the CSG10_5__18 suffix.
            if(turnIndex > 0)
            {
                sb.Append(turnIndex);
                sb.Append(CSUtils.GetLocalString("CSG10_5__17"));
            }
            else
            {
                turnIndex = CSBattleObjectMgr.Instance.GetBattleTurn_Max();
                sb.Append(turnIndex);
                sb.Append(CSUtils.GetLocalString("CSG10_5__18"));
            }
        }
        return sb.ToString();
    }

    //攻击偏向
    private string Onxxx_g10_5_4_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (m_TroopsTID > 0)
        {
            sb.Append(CSUtils.GetLocalString("CSG10_5__19"));     //攻击偏向     
                                                            //优先目标
            long formationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_AIM", m_TroopsTID);
            // A positive aim target from TPOS_BATTLE_AIM adds the priority-target text after the
            // heading.
            if(formationTID > 0)
            {
                sb.Append(CSUtils.GetLocalString("CSG10_5__20"));
            }

            //是否有关联
            long vpTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_VALIDPOSITON", m_TroopsTID);
            long cmdTID = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", vpTID);
            // The troop position's valid-position row names a protected commander. When both IDs
            // are positive, that commander's name is wrapped in green tags and inserted into the
            // format string from CSG10_5__21.
            if (vpTID > 0 && cmdTID > 0)
            {
                string fmtStr = CSUtils.GetLocalString("CSG10_5__21");
                string tmpStr = CSReadOnly.LBL_COLOR_HEX_BASE_GREEN;
                tmpStr += CSCMDBasicInfo.Instance.GetCMDName_BYTID(cmdTID);
                tmpStr += CSReadOnly.LBL_COLOR_HEX_QUIT;
                sb.Append(string.Format(fmtStr, tmpStr));
            }
            else if (vpTID == 0 || cmdTID == 0)
            {
                //攻击倾向
                long aspectIndex = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_ASPECT", m_TroopsTID);
                // Fallback on TPOS_ASPECT: below 0 appends one text, 10000 or more appends
                // another, and 0 through 9999 appends two texts. A negative vpTID or cmdTID
                // matches neither branch above, so nothing more is appended.
                if (aspectIndex < 0)
                {
                    sb.Append(CSUtils.GetLocalString("CSG10_5__22"));     //后排攻击
                }
                else if (aspectIndex >= 10000)
                {
                    sb.Append(CSUtils.GetLocalString("CSG10_5__23"));     //前排攻击
                }
                else
                {
                    sb.Append(CSUtils.GetLocalString("CSG10_5__24"));
                    sb.Append(CSUtils.GetLocalString("CSG10_5__25"));
                }
            }
        }
        return sb.ToString();
    }

    private string Onxxx_g10_5_2_4_StarRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Placeholder handler: None with a null return, so the caller changes nothing for this
        // widget.
        resultType = ScriptNameType.None;
        return null;
    }

    private string Onxxx_g10_5_2_4_1_StarGroup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // For these three nation IDs the handler returns before touching the stars, so they keep
        // whatever sprites they already had.
        if (m_NationTID == 101 || m_NationTID == 10101 || m_NationTID == 100101)
        {
            //攻击守卫， 不显示.
            return null;
        }

        if (m_TroopsTID > 0)
        {
            long squadStar = 0;

            // The star count is variable 406 of the troop position under player info 0. When the
            // position is null the count stays 0, so every star shows the unfilled sprite.
            LanvoTra.PlayerData.TroopsPos troopsPosInfo = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(m_NationTID, m_TroopsTID);
            if (troopsPosInfo != null)
            {
                long evaStars = troopsPosInfo.GetVarValue(406);
                squadStar = evaStars;
            }

            // The long count is narrowed to int for SetStarRank.
            SetStarRank((int)squadStar);
        }

        return null;
    }

    /// <summary>
    /// Walks every child of the star group in order: the first count children get Squad_1018 and
    /// the rest get Squad_1019. For example, five children and a count of 3 give three Squad_1018
    /// stars and two Squad_1019. A count of 0 or less sets every child to Squad_1019, and a count
    /// at or above the child count sets every child to Squad_1018.
    /// </summary>
    private void SetStarRank(int count)
    {
        Transform starRootTrans = GetUIGameObject("g10_5_2_4_1_StarGroup");
        int childCnt = starRootTrans.childCount;
        for (int idx = 0; idx < childCnt; idx++)
        {
            Transform trans = starRootTrans.GetChild(idx);

            if (idx < count)
                TSingleton<CSUtilManager>.Instance.SetUISprite(trans.gameObject, "Squad_1018");
            else
                TSingleton<CSUtilManager>.Instance.SetUISprite(trans.gameObject, "Squad_1019");
        }
    }
}
