/*
 * Supplies the per-widget callbacks that fill one HUD screen's commander slots, squad star-effect
 * controls and helper slots. Every callback has the same signature and returns a string, which is
 * an image name, a text or empty according to the result type it sets, and many also change the
 * widget directly (alpha, interactable, child sprites, popup entries, input events). Left-slot
 * callbacks read m_LeftUID and m_LeftVID keyed by the slot key value. Right-slot callbacks read
 * m_RightUID, and helper-slot callbacks read m_DicLeftHelper through thin wrappers that pass a
 * fixed index of 1, 2 or 3. Lock and protect state comes from the player's nation, queried with
 * m_TroopsTID and mCurSquad.
 */
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public partial class CSG10_5 : CSHUDController
{
    /// <summary>
    /// Shows the protect marker only when two checks pass: the grid entry at a_KeyValue must yield
    /// a commander TID above 1, and the nation must report a protected commander for m_TroopsTID at
    /// a_KeyValue. The protect query is given the slot value a_KeyValue, not cmd_tid, so cmd_tid
    /// only gates whether the query runs.
    /// </summary>
    string Onxxx_g10_5_2_1_6_5_0_0_9_Protect(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string strData = string.Empty;

        // The sprite starts hidden, so any path that fails either check leaves it invisible rather
        // than keeping an earlier alpha.
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.0f);

        // This yields 0 when no grid builder is set, so the threshold below skips the protect
        // query in that case.
        long cmd_tid = GetValidCommanderTID(a_KeyValue);
        // The bound is strictly greater than 1, so both 0 and 1 count as no commander.
        if(cmd_tid > 1)
        {            
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(m_TroopsTID, a_KeyValue))
            {
               TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1.0f);
            }
        }
        

        // The result is always empty with type None; the alpha change is the whole effect.
        return strData;
    }

    /// <summary>
    /// Reads the first sort parameter of the grid entry at a_Index, or returns 0 while
    /// m_ValidGridBuilder is null; the long index is narrowed to int for the lookup.
    /// </summary>
    long GetValidCommanderTID(long a_Index)
    {
        long tid = 0;

        if(m_ValidGridBuilder != null)
        {
            tid = m_ValidGridBuilder.GetSortData_Par1((int)a_Index);
        }

        return tid;
    }

    #region Onxxx_g10_5_2_1_6_4
    /// <summary>
    /// Looks up the star effect TID that player info 0's nation has for mCurSquad and returns its
    /// localized name from the StarEffect table. A TID of zero or below gives an empty text that is
    /// still typed StringName.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strData = string.Empty;

        long nEffectTID = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStarEffectTID(mCurSquad);
        if(nEffectTID > 0)
        {
            strData = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", nEffectTID);
        }

        return strData;
    }
        
    #endregion

    //snxxx_g10_5_2_1_5_0_BG
    string Onxxx_g10_5_2_1_5_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Rebuilds a UIPopupList with every star effect available to squad 10, preselects the one
        // stored in that squad's formation, and hooks the change handler. The squad ID 10 is fixed
        // here and reused for the formation lookup and the handler parameter.
        resultType = ScriptNameType.None;

        // Nothing is done unless the key value exceeds INT_NONE; the return is empty in every
        // case.
        if (keyValue > CSConstantValue.Type.INT_NONE)
        {
            //스쿼드 별 별 효과
            UIPopupList item = cgo.GetComponent<UIPopupList>();
            if (item != null)
            {
                // Clearing first keeps a repeated refresh from appending a second copy of every
                // entry.
                item.Clear();

                List<long> listNationEffectTID = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStarEffectListTIDBySquadID(10);
                // With no effects for the squad the popup stays empty and no handler is attached.
                if (listNationEffectTID.Count > CSConstantValue.Type.INT_NONE)
                {
                    FormationPos cfp = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosBySquad_ID(10);

                    if (cfp != null)
                    {
                        long formation_TID = 0;

                        // Reads the formation's stored value under field 517 as the currently
                        // chosen effect TID.
                        cfp.GetData(517, out formation_TID);

                        // When nothing is stored yet, the first listed effect becomes the
                        // selection, so it is guaranteed to match an entry in the loop below.
                        if (formation_TID <= CSConstantValue.Type.INT_NONE)
                        {
                            formation_TID = listNationEffectTID[0];
                        }

                        long desc_tid = 0;
                        // Starts at INT_NONE and is overwritten by the position of the entry equal
                        // to formation_TID; if several entries are equal, the last one wins.
                        long dropDownIndex = CSConstantValue.Type.INT_NONE;                        

                        string[] strComboBox = new string[listNationEffectTID.Count];

                        // Each entry's display text comes from two lookups: the effect's
                        // STAR_EFFECT_DESC gives a string TID, and the String table's
                        // STR_STRING_KR column gives the text for it.
                        for (int i = 0; i < listNationEffectTID.Count; i++)
                        {
                            if (formation_TID == listNationEffectTID[i])
                            {
                                dropDownIndex = i;
                            }

                            //별 효과 (StarEffect) 설명으로 출력
                            desc_tid = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_DESC", listNationEffectTID[i]);
                          
                            strComboBox[i] =  CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", desc_tid);
                            
                        }

                        // strComboBox and listNationEffectTID have the same length, so index i
                        // pairs each text with its effect TID.
                        for (int i = 0; i < strComboBox.Length; i++)
                        {
                            // Line breaks become two spaces so each description fits on one popup
                            // row.
                            strComboBox[i] = strComboBox[i].Replace("\n", "  ");
                            // The effect TID is stored as the item data, which lets a change
                            // handler tell effects apart even when two descriptions read the same.
                            item.AddItem(strComboBox[i], listNationEffectTID[i]);

                        }

                        // Selects by text. For example, with effects [a, b, c] and b stored in the
                        // formation, dropDownIndex is 1 and the second description is shown.
                        item.value = strComboBox[dropDownIndex];                        
                        
                        // The handler is bound by method name on this object, and its single
                        // parameter is squad 10's SQUAD_SY_GID from the Squad table.
                        EventDelegate ed = new EventDelegate(this, "OnChangeComboBoxSelectItem");
                        ed.parameters[0] = new EventDelegate.Parameter();
                        ed.parameters[0].value = CSVDataParser.Instance.GetCSVIntData("Squad", "SQUAD_SY_GID", 10);
                        EventDelegate.Add(item.onChange, ed);
                    }
                }
            }
        }

        return string.Empty;
    }

    //2우측 분류

    string Onxxx_g10_5_2_2_4_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // This is a two-step lookup: TPOS_STRING of the troop position gives a string key, which
        // StringManager resolves through its STR_STRING_KR column.
        resultType = ScriptNameType.StringName;
        string pos_name = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_STRING", m_TroopsTID);
        string strData = StringManager.Instance.GetStringData(pos_name, "STR_STRING_KR");
        
        return strData;
    }

    /// <summary>
    /// Builds an NGUI colored "used/max" text for the right-side squad count. For example, 5
    /// formations with a maximum of 5 give "[" + red + "]5/5[-]", while 3 of 5 give the gold color.
    /// </summary>
    string Onxxx_g10_5_2_2_4_3_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long formationCount = GetFormationCountRight();

        long maxSquadCount = CSPlayer.Instance.GetMaxSquadCount();

        StringBuilder sb = new StringBuilder();

        // The color opening tag is added only when the widget has a UILabel; the count and the
        // closing "[-]" are appended either way.
        UILabel rightSquadUsedText = cgo.GetComponent<UILabel>();
        if (rightSquadUsedText != null)
        {
            sb.Append("[");
            // Reaching or exceeding the maximum is shown in red, and anything lower in gold.
            if (formationCount >= maxSquadCount)
            {
                sb.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
            }
            else
            {
                sb.Append(CSReadOnly.COLOR_HEX_GOLD_BRIGHT);
            }
            sb.Append("]");
        }
        sb.Append(formationCount.ToString());
        sb.Append("/");
        sb.Append(maxSquadCount.ToString());
        sb.Append("[-]");

        return sb.ToString();
    }

    /// <summary>
    /// Returns the name of the star effect assigned to the troop position: TPOS_FORM gives the
    /// effect TID, which is looked up in the StarEffect table. Either ID at or below INT_NONE gives
    /// empty text.
    /// </summary>
    string Onxxx_g10_5_2_2_5_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {        
        resultType = ScriptNameType.StringName;
        string strData = string.Empty;

        if(m_TroopsTID > CSConstantValue.Type.INT_NONE)
        {
            long formationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_FORM", m_TroopsTID);
            if (formationTID > CSConstantValue.Type.INT_NONE)
            {
                strData = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", formationTID);
            }
        }

        return strData;
    }

    /// <summary>
    /// Fixed localized caption; the key value and parameters are not used.
    /// </summary>
    string Onxxx_g10_5_2_2_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG10_5__38");
    }

    /// <summary>
    /// Fixed localized caption; the key value and parameters are not used.
    /// </summary>
    string Onxxx_g10_5_4_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG10_5__7");
    }

    #region Onxxx_g10_5_2_1_1_1
    /// <summary>
    /// Left slot portrait. The value stored for keyValue is treated as a player commander UID when
    /// IsMyChampion accepts it and is converted to a TID; otherwise the value itself is used as the
    /// TID. The portrait comes from CMD_PORTRAIT_MR of that TID.
    /// </summary>
    string Onxxx_g10_5_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        // flag becomes false only when the key exists with a value at or below INT_NONE; a missing
        // key leaves it true, so the drag item stays interactable.
        bool flag = true;
        if (m_LeftUID.ContainsKey(keyValue) == true)
        {
            //commanderUID
            if(m_LeftUID[keyValue] > CSConstantValue.Type.INT_NONE)
            {
                long nCMD_Portrait_Tid = CSConstantValue.Type.INT_NONE;
                bool flagPlayerData = CSPlayer.Instance.IsMyChampion(m_LeftUID[keyValue]);
                if (flagPlayerData)
                {
                    nCMD_Portrait_Tid = CSPlayer.Instance.GetCMD_TID(m_LeftUID[keyValue]);
                }
                else
                {
                    nCMD_Portrait_Tid = m_LeftUID[keyValue];                    
                }

                // A zero TID is skipped so no lookup is made for it and the image name stays
                // empty.
                if (nCMD_Portrait_Tid != 0)
                {
                    strData = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", nCMD_Portrait_Tid);
                }
            }
            else
            {
                flag = false;
            }
        }

        // GetComponentInParent searches this object and then its ancestors for the drag item that
        // owns the slot.
        UIReuseDragDropItem comp_drag = cgo.GetComponentInParent<UIReuseDragDropItem>();

        // Unity's object-to-bool conversion is false for a missing or destroyed component, which
        // skips the block.
        if (comp_drag)
            // Tutorial Dialog가 출력되어 있을 때는 선택된 장수가 제거되면 안되기 때문에, 비활성화..
        {
            // While a tutorial dialog is shown, dragging is turned off regardless of flag;
            // otherwise only empty slots lose drag.
            bool showingDialog = TSingleton<QuestDialogManager>.Instance.IsShowingDialog();

            if (showingDialog)
            {
                comp_drag.interactable = false;
            }
            else
            {
                comp_drag.interactable = flag;
            }
        }

        return strData;
    }
    /// <summary>
    /// Left slot Mos icon. For the player's own commander, the Mos TID is read from the Commander
    /// object under field 125; otherwise it is read from CMD_CUR_TMOS of the stored ID. Both routes
    /// map the TID through the Mos table's MOS_ICON, and an empty result falls through to the final
    /// empty return.
    /// </summary>
    string Onxxx_g10_5_2_1_1_1_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        if (m_LeftUID.ContainsKey(keyValue) == true)
        {
            //commanderUID
            if (m_LeftUID[keyValue] > CSConstantValue.Type.INT_NONE)
            {
                bool flag = CSPlayer.Instance.IsMyChampion(m_LeftUID[keyValue]);

                if (flag)
                {
                    //플레이어 장수
                    Commander kCommander = CSPlayer.Instance.GetCommander(m_LeftUID[keyValue]);

                    if (kCommander != null)
                    {
                        long com_mosTId = 0;
                        kCommander.GetData(125, out com_mosTId);
                        string strPotrait = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", com_mosTId);
                        if (strPotrait != string.Empty)
                        {
                            return strPotrait;
                        }
                    }
                }
                else
                {
                    //부용장수
                    long nMosTID = CSVDataParser.Instance.GetIntData("Commander", "CMD_CUR_TMOS", m_LeftUID[keyValue]);
                    string strPotrait = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", nMosTID);
                    if (strPotrait != string.Empty)
                    {
                        return strPotrait;
                    }
                }
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Left slot enchant icon. The guard tests that the key is positive, not the stored ID, and the
    /// stored ID goes straight to GetCommander; a null commander or a field 109 value of zero or
    /// below gives no icon.
    /// </summary>
    string Onxxx_g10_5_2_1_1_1_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue) == true &&
            keyValue > 0)//L
        {
            Commander kCommander = CSPlayer.Instance.GetCommander(m_LeftUID[keyValue]);
            if (kCommander != null)
            {
                long lEnchantTID = 0;
                kCommander.GetData(109, out lEnchantTID);

                if (lEnchantTID > 0)
                {
                    strData = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(lEnchantTID);
                }
            }
        }

        return strData;
    }
    /// <summary>
    /// Left slot grade stars. Every UISprite below the object, inactive ones included, is hidden
    /// first, then the first cur_Grade sprites are shown in order, so a lower grade never leaves
    /// extra stars visible from an earlier refresh.
    /// </summary>
    string Onxxx_g10_5_2_1_1_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        
        UISprite[] children = a_GO.GetComponentsInChildren<UISprite>(true);
        if (children != null)
        {
            for (int i = 0; i < children.Length; i++)
            {
                children[i].gameObject.SetActive(false);
            }
            
            if (m_LeftUID.ContainsKey(a_KeyValue) == true 
                && m_LeftUID[a_KeyValue] > 0)//L
            {
                UIGrid item = a_GO.GetComponent<UIGrid>();
                if (item != null)
                {                    
                    long cur_Grade = 0;
                    long cur_Awaken = 0;

                    // The player's own commanders supply the live grade and awakening; any other
                    // ID takes CMD_GRADE from the Commander table and never shows awakening.
                    bool flag = CSPlayer.Instance.IsMyChampion(m_LeftUID[a_KeyValue]);
                    if(flag)
                    {                        
                        cur_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_LeftUID[a_KeyValue]);
                        cur_Awaken = CSCMDBasicInfo.Instance.GetCMDCurAwakening(m_LeftUID[a_KeyValue]);
                    }
                    else
                    {
                        cur_Grade = CSVDataParser.Instance.GetIntData("Commander", "CMD_GRADE", m_LeftUID[a_KeyValue]);
                        cur_Awaken = 0;
                    }

                    string star = CSReadOnly.DEF_NAME_UI_1308;
                    string starLight = CSReadOnly.DEF_NAME_UI_1309;

                    // Cells are square by default. At or above the maximum grade, a second sprite
                    // pair is used and the width shrinks to 0.8 of the height, so a height of 20
                    // gives cells 16 wide.
                    item.cellWidth = item.cellHeight;

                    if (cur_Grade >= CSCMDBasicInfo.Instance.GetCMDMaxGrade())
                    {
                        star = CSReadOnly.DEF_NAME_UI_2037;
                        starLight = CSReadOnly.DEF_NAME_UI_2038;

                        item.cellWidth = item.cellHeight * 0.8f;
                    }


                    // The count is capped by the available sprites: grade 5 with 4 child sprites
                    // shows 4. The first cur_Awaken stars get the lit sprite, so grade 5 with
                    // awakening 2 lights stars 0 and 1 and leaves 2 to 4 plain.
                    for (int i = 0, max = Mathf.Min((int)cur_Grade, children.Length); i < max; i++)
                    {
                        children[i].gameObject.SetActive(true);

                        if (cur_Awaken > i)
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(children[i].gameObject, starLight);
                        }
                        else
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(children[i].gameObject, star);
                        }
                    }

                    // This asks the UIGrid to lay out its children again, so only the active stars
                    // are arranged.
                    item.repositionNow = true;
                }
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Left slot level text. Own commanders read their live level by UID, and other IDs read CMD_LV
    /// from the CommanderTID table; this side formats it as "Lv." with no space.
    /// </summary>
    string Onxxx_g10_5_2_1_1_1_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strData = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue) == true && m_LeftUID[keyValue] > 0)
        {
            bool flag = CSPlayer.Instance.IsMyChampion(m_LeftUID[keyValue]);
            if (flag)
            {
                strData = "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(m_LeftUID[keyValue]).ToString();
            }
            else
            {
               strData = "Lv." + CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", m_LeftUID[keyValue]);
            }
        }

        return strData;
    }
    #endregion

    //6. 잠금 (protect) 좌측 슬롯

    string Onxxx_g10_5_2_1_6_3_0_0_7_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strData = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue))
        {
            // A locked slot shows the marker only when a squad formation exists at that slot;
            // otherwise the alpha keeps whatever value it already had.
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(
                m_TroopsTID, (m_LeftVID[keyValue] - 1)))
            {
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(
                    mCurSquad, (m_LeftVID[keyValue] - 1)))
                {
                    cgo.GetComponent<UIWidget>().alpha = 1.0f;
                }
            }
            else
            {
                // An unlocked slot whose stored ID is not negative is shown or hidden according to
                // the nation's protect-commander entry at that slot; a negative ID leaves the
                // alpha untouched.
                if (m_LeftUID[keyValue] >= 0)
                {
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(
                        m_TroopsTID, (m_LeftVID[keyValue] - 1)))
                    {
                        cgo.GetComponent<UIWidget>().alpha = 1.0f;
                    }
                    else
                    {
                        cgo.GetComponent<UIWidget>().alpha = 0.0f;
                    }
                }
            }
        }

        return strData;
    }

    //6. 잠금 (protect) 좌측 슬롯
    string Onxxx_g10_5_2_1_6_3_0_0_7_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        if (m_LeftUID.ContainsKey(keyValue))
        {
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(
                m_TroopsTID, (m_LeftVID[keyValue] - 1)))
            {
                //전체보호
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(
                    mCurSquad, (m_LeftVID[keyValue] - 1)))
                {
                    strData = "Squad_1015";
                }
            }
            else
            {
                //장수보호
                if (m_LeftUID[keyValue] >= 0)
                {
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_Protect(
                        mCurSquad, m_TroopsTID, m_LeftUID[keyValue]))
                    {
                        strData = "Squad_1015";
                    }
                }
            }
        }

        return strData;
    }

    //6. 잠금 (protect) 좌측 슬롯
    string Onxxx_g10_5_2_1_6_3_0_0_7_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strData = string.Empty;

        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);

        if (m_LeftUID.ContainsKey(keyValue))
        {
            if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(
                m_TroopsTID, (m_LeftVID[keyValue] - 1)))
            {
                //전체보호
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(
                    mCurSquad, (m_LeftVID[keyValue] - 1)))
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
                }
            }
            else
            {
                //장수보호
                if (m_LeftUID[keyValue] >= 0)
                {
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVPHelper_Protect(
                        mCurSquad, m_TroopsTID, m_LeftUID[keyValue]))
                    {
                        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return strData;
    }

    #region Onxxx_g10_5_2_2_1_1_1
    /// <summary>
    /// Right slot portrait. The stored value is used directly as the commander TID, and the
    /// portrait is read from CMD_PORTRAIT_MR.
    /// </summary>
    string Onxxx_g10_5_2_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        //commanderUID
        if (m_RightUID.ContainsKey(keyValue) &&
            m_RightUID[keyValue] > 0)
        {            
            long nCMD_Portrait_Tid = m_RightUID[keyValue];

            // The guard above already requires a positive value, so this check always passes here.
            if (nCMD_Portrait_Tid != 0)
            {
                strData = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", nCMD_Portrait_Tid);
            }
            
        }

        return strData;
    }
    /// <summary>
    /// Right slot Mos icon. The Mos TID comes from CMD_CUR_TMOS of the stored ID and is mapped
    /// through MOS_ICON; an empty result gives an empty image name.
    /// </summary>
    string Onxxx_g10_5_2_2_1_1_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        if (m_RightUID.ContainsKey(keyValue) &&
            m_RightUID[keyValue] > 0)
        {
            long nMosID = CSVDataParser.Instance.GetIntData("Commander", "CMD_CUR_TMOS", m_RightUID[keyValue]);
            string strPotrait = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", nMosID);
            if (strPotrait != string.Empty)
            {
                return strPotrait;
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Right slot enchant icon. The stored ID is resolved with GetCommander, and field 109 must be
    /// positive before it is turned into an icon name.
    /// </summary>
    string Onxxx_g10_5_2_2_1_1_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        if (m_RightUID.ContainsKey(keyValue) &&
            m_RightUID[keyValue] > 0)//R
        {
            Commander kCommander = CSPlayer.Instance.GetCommander(m_RightUID[keyValue]);
            if (kCommander != null)
            {
                long nEnchantTID = 0;
                kCommander.GetData(109, out nEnchantTID);

                if (nEnchantTID > 0)
                {
                    strData = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(nEnchantTID);
                }
            }
        }

        return strData;
    }
    /// <summary>
    /// Right slot grade. When the key exists, the stars are drawn by SetGradeSprite, with grade 0
    /// used for a non-positive ID; when the key is absent, the grid's sprites are removed. The text
    /// result is always empty.
    /// </summary>
    string Onxxx_g10_5_2_2_1_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        UIGrid item = cgo.GetComponent<UIGrid>();
        if (item != null)
        {
            if (m_RightUID.ContainsKey(keyValue) == true)
            {
                long nGrade = 0, nAwaken = 0;
                if (m_RightUID[keyValue] > 0)//R
                {
                    nGrade = CSVDataParser.Instance.GetIntData("Commander", "CMD_GRADE", m_RightUID[keyValue]);
                    nAwaken = 0;
                }

                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, nGrade, nGrade, nAwaken, new Vector2(12, 12), 14, -1f);
                item.repositionNow = true;
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Right slot level text, chosen by CMD_TYPE. Type 1 uses the commander's CMD_LV and type 2
    /// uses the troop position's TPOS_LV; any other type keeps 0 and shows "Lv. 0".
    /// </summary>
    string Onxxx_g10_5_2_2_1_1_6_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strData = string.Empty;

        if (m_RightUID.ContainsKey(keyValue) == true && m_RightUID[keyValue] > 0)//R
        {
            long nLV = 0;
            long nType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE", m_RightUID[keyValue]);
            if (nType == 1)
            {
                nLV = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", m_RightUID[keyValue]);
            }
            else if (nType == 2)
            {
                nLV = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", m_TroopsTID);
            }

            strData = "Lv. " + nLV;
        }

        return strData;
    }
    #endregion

    //6. 잠금 (protect) 우측 슬롯
    string Onxxx_g10_5_2_2_6_3_1_0_8_Target(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strData = string.Empty;
        
        if (m_RightUID.ContainsKey(keyValue))
        {
            if (m_RightUID[keyValue] > 0)
            {
                long aimCommanderUID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_AIM", m_TroopsTID);

                if (aimCommanderUID > CSConstantValue.Type.INT_NONE)
                {
                    //protect 장수
                    if (m_RightUID[keyValue] == aimCommanderUID)
                    {
                        cgo.GetComponent<UIWidget>().alpha = 1.0f;
                    }
                    else
                    {
                        //protect 아닌 장수
                        cgo.GetComponent<UIWidget>().alpha = 0.0f;
                    }
                }
                else
                {
                    //설정된 장수 없음
                    cgo.GetComponent<UIWidget>().alpha = 0.0f;
                }
            }
        }
        else
        {
            //장수 없는 슬롯
            cgo.GetComponent<UIWidget>().alpha = 0.0f;
        }

        return strData;
    }
    #region Onxxx_g10_5_2_1_6_4_1_2_3
    /// <summary>
    /// Helper slot 1 background; this one and the next two differ only in the fixed index they
    /// pass.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g10_5_2_1_6_4_1_0_Group_BG(a_GO, 1,a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g10_5_2_1_6_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g10_5_2_1_6_4_1_0_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g10_5_2_1_6_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g10_5_2_1_6_4_1_0_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    /// <summary>
    /// Sets up the hold tooltip for a helper slot. Old events on the object are always removed
    /// first, so repeated refreshes do not stack handlers and a slot that has become open or
    /// buyable loses its tooltip. Press and release handlers are added only while the slot is
    /// neither open nor buyable, and they receive a_Index.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_1_0_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        
        bool isOpen = TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlot(a_Index);
        bool isOpenBuy = TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(a_Index);

        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

        if (isOpen == false && isOpenBuy == false)
        {
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO,
                                               "OnPressSelectHelper",
                                               CSEnum.INPUT.EVENT_TYPE.PRESS,
                                               this);

            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO,
                                                   "OnReleaseSelecHelper",
                                                   CSEnum.INPUT.EVENT_TYPE.RELEASE,
                                                   this);
        }
        
        return string.Empty;
    }
    /// <summary>
    /// On press, opens popup "s4_1" and sets its text to two localized parts around the slot's
    /// unlock level. The popup must be a CSS4_1, or the cast throws.
    /// </summary>
    void OnPressSelectHelper(GameObject a_GO, long a_Index)
    {
        UIManager2 goObj = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", CSConstantValue.Type.INT_NONE
                                                                    , CSConstantValue.Type.INT_NONE
                                                                    , false);

        if (goObj != null)
        {
            string str = CSUtils.GetLocalString("CSG3_2__2") + TSingleton<CSUIManagerUtils>.Instance.GetOpenHelperSlotLevel(a_Index) + CSUtils.GetLocalString("CSG3_2__3");
            ((CSS4_1)goObj).SetText(str);
        }
    }
    /// <summary>
    /// On release, closes the same popup, so it is visible only while the slot is held.
    /// </summary>
    void OnReleaseSelecHelper(GameObject a_GO, long value)
    {
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }
    string Onxxx_g10_5_2_1_6_4_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Icon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Icon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_3_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Icon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Helper slot icon. The commander TID comes from m_DicLeftHelper at the fixed slot index and
    /// the key value is ignored. The drag rule matches the left portrait: an empty slot or an open
    /// tutorial dialog makes the item non-interactable, and a missing index keeps it interactable.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_Helper_Icon(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        bool flag = true;
        if (m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            long commanderTID = m_DicLeftHelper[a_Index];
            if (commanderTID > CSConstantValue.Type.INT_NONE)
            {
                strData = CSCMDBasicInfo.Instance.GetCMDIconName(commanderTID);
            }
            else
            {
                flag = false;
            }
        }

        UIReuseDragDropItem comp_drag = cgo.GetComponentInParent<UIReuseDragDropItem>();

        if (comp_drag)
        // Tutorial Dialog가 출력되어 있을 때는 선택된 장수가 제거되면 안되기 때문에, 비활성화..
        {
            bool showingDialog = TSingleton<QuestDialogManager>.Instance.IsShowingDialog();

            if (showingDialog)
            {
                comp_drag.interactable = false;
            }
            else
            {
                comp_drag.interactable = flag;
            }
        }

        return strData;
    }

    string Onxxx_g10_5_2_1_6_4_1_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Mos(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_2_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Mos(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_3_0_2_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Mos(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    /// <summary>
    /// Helper slot Mos icon for the commander TID stored at the slot index; an empty or missing
    /// slot gives an empty image name.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_Helper_Mos(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        if (m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            long commanderTID = m_DicLeftHelper[a_Index];
            if (commanderTID > CSConstantValue.Type.INT_NONE)
            {                
                strData = CSCMDBasicInfo.Instance.GetCMDMOSIcon(commanderTID);
            }
        }

        return strData;
    }

    string Onxxx_g10_5_2_1_6_4_1_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Enchant(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_2_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Enchant(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_3_0_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Enchant(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Helper slot enchant icon. The commander's current enchant level is looked up first, and that
    /// level is what GetCMDEnchantIcon receives.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_Helper_Enchant(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strData = string.Empty;

        if (m_DicLeftHelper.ContainsKey(a_Index) == true)
        {
            long commanderTID = m_DicLeftHelper[a_Index];
            if (commanderTID > CSConstantValue.Type.INT_NONE)
            {
                long nCurEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(commanderTID);
                strData = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(nCurEnchantLV);
            }
        }

        return strData;
    }
    
    /// <summary>
    /// Helper slot grade for index 1; this wrapper and the next two only forward their fixed index
    /// together with the unchanged arguments.
    /// </summary>
    string Onxxx_g10_5_2_1_6_4_1_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Grade(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_2_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Grade(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g10_5_2_1_6_4_3_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_5_2_1_6_4_Helper_Grade(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    #endregion
}
