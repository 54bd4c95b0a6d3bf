/*
 * Drives a skill-tree screen whose entries are rows of the StipendTech CSV table. Each skill group
 * ID (10 to 70 and 100 to 180) owns rows GID+1 through GID+MaxLevel, and the level a player holds
 * is found by checking which row's STPDT_PBUF buff the player currently has. InitUIManager ties
 * each label, icon and value widget by name to an Onxxx handler that returns text or a sprite
 * name, and ties buttons and the sixteen skill toggles to methods named by strings. Switching a
 * toggle on stores its group in mSelectSkillGID, swaps the info panel for the detail panel and
 * asks the UI manager to refresh that panel, so every detail handler recomputes from the selected
 * group. Confirm checks the level, point, prerequisite and remaining-point rules, then either
 * sends an upgrade request after a silver check or opens the g13_4 pop-up, depending on the learn
 * state stored by SetSkillLearnState.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/*--------------------------------------------------------------------------------------------------------------
스킬 관련
--------------------------------------------------------------------------------------------------------------*/
public class CSG13_3 : CSHUDController
{

    public CSG13_3()
    {

    }
    /// <summary>
    /// Info panel holding point totals and milestone labels; found by name in InitUIManager,
    /// switched off when a skill toggle turns on and back on by Cancel.
    /// </summary>
    GameObject mInfoGroup;							// 사용하는 오브젝트를 찾아서 저장
    /// <summary>
    /// Skill-detail panel, the counterpart of mInfoGroup: switched on by a skill toggle and off by
    /// Cancel, and its children's handlers read mSelectSkillGID to pick what to show.
    /// </summary>
    GameObject mSkillInfoGroup;				// 사용하는 오브젝트를 찾아서 저장
    #region 기본 오브젝트 끝   -   Default Object_End
    #region UI Script For CSG13_3_VS_PlayerBase_Stipend
    /// <summary>
    /// Releases the controller first, then has the alarm manager run its alarm update.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }
    protected override void InitUIManager()
    {
        // Base setup runs first; then each widget name is bound to a handler that the framework
        // calls for its content, with the out ScriptNameType telling whether the returned string
        // is display text or a sprite name.
        base.InitUIManager();
        SpecialControlHandler.Add("g13_3_1_2_1_2_Label", Onxxx_g13_3_1_2_1_2_Label);
        SpecialControlHandler.Add("g13_3_1_2_2_2_Label", Onxxx_g13_3_1_2_2_2_Label);
        SpecialControlHandler.Add("g13_3_1_2_3_2_Label", Onxxx_g13_3_1_2_3_2_Label);
        SpecialControlHandler.Add("g13_3_1_3_Title", Onxxx_g13_3_1_3_Title);
        SpecialControlHandler.Add("g13_3_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
        // Sixteen skill icons; each handler forwards one fixed group ID to
        // Onxxx_g13_3_2_1_SkillList, in the same order as the toggle parameters in
        // InitToggleHandler, so icon k and toggle k always refer to the same group.
        SpecialControlHandler.Add("g13_3_2_1_0_Skill", Onxxx_g13_3_2_1_0);
        SpecialControlHandler.Add("g13_3_2_1_1_Skill", Onxxx_g13_3_2_1_1);
        SpecialControlHandler.Add("g13_3_2_1_2_Skill", Onxxx_g13_3_2_1_2);
        SpecialControlHandler.Add("g13_3_2_1_3_Skill", Onxxx_g13_3_2_1_3);
        SpecialControlHandler.Add("g13_3_2_1_4_Skill", Onxxx_g13_3_2_1_4);
        SpecialControlHandler.Add("g13_3_2_1_5_Skill", Onxxx_g13_3_2_1_5);
        SpecialControlHandler.Add("g13_3_2_1_6_Skill", Onxxx_g13_3_2_1_6);
        SpecialControlHandler.Add("g13_3_2_1_7_Skill", Onxxx_g13_3_2_1_7);
        SpecialControlHandler.Add("g13_3_2_1_8_Skill", Onxxx_g13_3_2_1_8);
        SpecialControlHandler.Add("g13_3_2_1_9_Skill", Onxxx_g13_3_2_1_9);
        SpecialControlHandler.Add("g13_3_2_1_10_Skill", Onxxx_g13_3_2_1_10);
        SpecialControlHandler.Add("g13_3_2_1_11_Skill", Onxxx_g13_3_2_1_11);
        SpecialControlHandler.Add("g13_3_2_1_12_Skill", Onxxx_g13_3_2_1_12);
        SpecialControlHandler.Add("g13_3_2_1_13_Skill", Onxxx_g13_3_2_1_13);
        SpecialControlHandler.Add("g13_3_2_1_14_Skill", Onxxx_g13_3_2_1_14);
        SpecialControlHandler.Add("g13_3_2_1_15_Skill", Onxxx_g13_3_2_1_15);
        // Level counters: widget index k uses handler k+1, whose group ID still equals that of
        // toggle k, e.g. g13_3_2_1_7_0_Count goes to Onxxx_g13_3_2_1_8_1, which passes group 100
        // like toggle 7.
        SpecialControlHandler.Add("g13_3_2_1_0_0_Count", Onxxx_g13_3_2_1_1_1);
        SpecialControlHandler.Add("g13_3_2_1_1_0_Count", Onxxx_g13_3_2_1_2_1);
        SpecialControlHandler.Add("g13_3_2_1_2_0_Count", Onxxx_g13_3_2_1_3_1);
        SpecialControlHandler.Add("g13_3_2_1_3_0_Count", Onxxx_g13_3_2_1_4_1);
        SpecialControlHandler.Add("g13_3_2_1_4_0_Count", Onxxx_g13_3_2_1_5_1);
        SpecialControlHandler.Add("g13_3_2_1_5_0_Count", Onxxx_g13_3_2_1_6_1);
        SpecialControlHandler.Add("g13_3_2_1_6_0_Count", Onxxx_g13_3_2_1_7_1);
        SpecialControlHandler.Add("g13_3_2_1_7_0_Count", Onxxx_g13_3_2_1_8_1);
        SpecialControlHandler.Add("g13_3_2_1_8_0_Count", Onxxx_g13_3_2_1_9_1);
        SpecialControlHandler.Add("g13_3_2_1_9_0_Count", Onxxx_g13_3_2_1_10_1);
        SpecialControlHandler.Add("g13_3_2_1_10_0_Count", Onxxx_g13_3_2_1_11_1);
        SpecialControlHandler.Add("g13_3_2_1_11_0_Count", Onxxx_g13_3_2_1_12_1);
        SpecialControlHandler.Add("g13_3_2_1_12_0_Count", Onxxx_g13_3_2_1_13_1);
        SpecialControlHandler.Add("g13_3_2_1_13_0_Count", Onxxx_g13_3_2_1_14_1);
        SpecialControlHandler.Add("g13_3_2_1_14_0_Count", Onxxx_g13_3_2_1_15_1);
        SpecialControlHandler.Add("g13_3_2_1_15_0_Count", Onxxx_g13_3_2_1_16_1);

        // [ InfoGroup 하단 ]
        SpecialControlHandler.Add("g13_3_2_0_0_0_Label", Onxxx_g13_3_2_0_0_0_Label);
        SpecialControlHandler.Add("g13_3_2_0_1_0_Label", Onxxx_g13_3_2_0_1_0_Label);
        SpecialControlHandler.Add("g13_3_2_0_2_0_Label", Onxxx_g13_3_2_0_2_0_Label);
        SpecialControlHandler.Add("g13_3_2_0_3_0_Label", Onxxx_g13_3_2_0_3_0_Label);
        SpecialControlHandler.Add("g13_3_2_0_4_0_Label", Onxxx_g13_3_2_0_4_0_Label);
        // Second milestone row: the fixed numbers 0, 10, 20, 30 and 45 shown along the bar that
        // UpdateMask covers.
        SpecialControlHandler.Add("g13_3_2_0_0_1_Label", Onxxx_g13_3_2_0_0_1_Label);
        SpecialControlHandler.Add("g13_3_2_0_1_1_Label", Onxxx_g13_3_2_0_1_1_Label);
        SpecialControlHandler.Add("g13_3_2_0_2_1_Label", Onxxx_g13_3_2_0_2_1_Label);
        SpecialControlHandler.Add("g13_3_2_0_3_1_Label", Onxxx_g13_3_2_0_3_1_Label);
        SpecialControlHandler.Add("g13_3_2_0_4_1_Label", Onxxx_g13_3_2_0_4_1_Label);

        // [ g13_3_2_2_InfoGroup 객체 ]
        SpecialControlHandler.Add("g13_3_2_2_4_0_Label", Onxxx_g13_3_2_2_4_Label);
        // Total accumulated points (player data 10030); the next two values are used points (total
        // minus remaining) and remaining points (player data 10037).
        SpecialControlHandler.Add("g13_3_2_2_4_1_Value", Onxxx_g13_3_TotalPointValue);
        SpecialControlHandler.Add("g13_3_2_2_5_0_Label", Onxxx_g13_3_2_2_5_Label);
        SpecialControlHandler.Add("g13_3_2_2_5_1_Value", Onxxx_g13_3_2_2_6_Value);
        SpecialControlHandler.Add("g13_3_2_2_6_0_Label", Onxxx_g13_3_2_2_7_Label);
        SpecialControlHandler.Add("g13_3_2_2_6_1_Value", Onxxx_g13_3_2_2_8_Value);
        SpecialControlHandler.Add("g13_3_2_2_0_Label", Onxxx_g13_3_2_2_0_Label);
        SpecialControlHandler.Add("g13_3_2_2_2_Label", Onxxx_g13_3_2_2_2_Label);
        SpecialControlHandler.Add("g13_3_2_2_7_0_Label", Onxxx_g13_3_2_2_7_0_Label);
        SpecialControlHandler.Add("g13_3_2_2_10_Tip", Onxxx_g13_3_2_2_10_Tip);

        // [ g13_3_2_3_SkillInfoGroup ]
        SpecialControlHandler.Add("g13_3_2_3_1_Label", Onxxx_g13_3_2_3_1_Label);
        SpecialControlHandler.Add("g13_3_2_3_3_0_Desc", Onxxx_g13_3_2_3_3_0_Desc);
        SpecialControlHandler.Add("g13_3_2_3_4_0_Label", Onxxx_g13_3_2_3_4_Label);
        SpecialControlHandler.Add("g13_3_2_3_4_1_Label", Onxxx_g13_3_2_3_5_Label);
        SpecialControlHandler.Add("g13_3_2_3_4_2_Label", Onxxx_g13_3_2_3_6_Label);
        // Battle points required by the next level, tinted by whether used points already reach
        // them.
        SpecialControlHandler.Add("g13_3_2_3_4_3_Value", Onxxx_g13_3_2_3_8_Value);
        SpecialControlHandler.Add("g13_3_2_3_12_0_Label", Onxxx_g13_3_2_3_12_0_Label);
        SpecialControlHandler.Add("g13_3_2_3_12_1_Label", Onxxx_g13_3_2_3_12_1_Label);
        SpecialControlHandler.Add("g13_3_2_3_12_1_0_Icon", Onxxx_g13_3_2_3_12_1_0_Icon);
        SpecialControlHandler.Add("g13_3_2_3_13_0_Label", Onxxx_g13_3_2_3_13_0_Label);
        SpecialControlHandler.Add("g13_3_2_3_14_Label", Onxxx_g13_3_2_3_14_Label);
        SpecialControlHandler.Add("g13_3_2_3_15_Value", Onxxx_g13_3_2_3_15_Value);



        // Buttons and toggles are bound after the special handlers; the two panel references are
        // then cached because the toggle and Cancel handlers switch them, and UpdateMask sizes the
        // milestone mask from the current points once setup is complete.
        InitButtonHandler();
        InitToggleHandler();

        // The results are dereferenced directly, so both panels must exist under these exact names
        // in the prefab.
        mInfoGroup = GetUIGameObject("g13_3_2_2_InfoGroup").gameObject;
        mSkillInfoGroup = GetUIGameObject("g13_3_2_3_SkillInfoGroup").gameObject;

        UpdateMask();
    }

    /// <summary>
    /// Buttons are bound by method-name strings; the three top-bar plus buttons share
    /// OnClickMoneyPlus and differ only by the parameter passed (100, 20 and 40).
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g13_3_1_1_BackBtn", "OnClick_g13_3_1_1_BackBtn");
        EventButtonAdder(a_uiObjectName: "g13_3_1_2_1_3_Btn", a_FunName: "OnClickMoneyPlus", a_Param: 100);
        EventButtonAdder(a_uiObjectName: "g13_3_1_2_2_3_Btn", a_FunName: "OnClickMoneyPlus", a_Param: 20);
        EventButtonAdder(a_uiObjectName: "g13_3_1_2_3_3_Btn", a_FunName: "OnClickMoneyPlus", a_Param: 40);
        EventButtonAdder("g13_3_1_4_ChatBtn", "OnClickChatting");
        EventButtonAdder("g13_3_1_5_MessageBtn", "OnClickMail");
        EventButtonAdder("g13_3_1_6_OptionBtn", "OnClickOption");

        // The reset widget and its handler have different numbering;
        // OnClick_g13_3_3_1_ResetSkillBtn handles g13_3_2_2_7_ResetBtn.
        EventButtonAdder("g13_3_2_2_7_ResetBtn", "OnClick_g13_3_3_1_ResetSkillBtn");

        EventButtonAdder("g13_3_2_3_12_Confirm", "OnClickConfirmBtn");
        EventButtonAdder("g13_3_2_3_13_Cancel", "OnClickCancelBtn");

    }

    /// <summary>
    /// Each toggle passes its skill group ID: 10 to 70 in steps of 10 for the first seven, 100 to
    /// 180 for the remaining nine. ID plus 1 is always the first StipendTech row of that group, so
    /// these values must stay in step with the icon and counter handlers.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g13_3_2_1_0_Skill", "OnClick_g13_3_2_1_SkillList", 10);
        EventToggleAdder("g13_3_2_1_1_Skill", "OnClick_g13_3_2_1_SkillList", 20);
        EventToggleAdder("g13_3_2_1_2_Skill", "OnClick_g13_3_2_1_SkillList", 30);
        EventToggleAdder("g13_3_2_1_3_Skill", "OnClick_g13_3_2_1_SkillList", 40);
        EventToggleAdder("g13_3_2_1_4_Skill", "OnClick_g13_3_2_1_SkillList", 50);
        EventToggleAdder("g13_3_2_1_5_Skill", "OnClick_g13_3_2_1_SkillList", 60);
        EventToggleAdder("g13_3_2_1_6_Skill", "OnClick_g13_3_2_1_SkillList", 70);

        EventToggleAdder("g13_3_2_1_7_Skill", "OnClick_g13_3_2_1_SkillList", 100);
        EventToggleAdder("g13_3_2_1_8_Skill", "OnClick_g13_3_2_1_SkillList", 110);
        EventToggleAdder("g13_3_2_1_9_Skill", "OnClick_g13_3_2_1_SkillList", 120);
        EventToggleAdder("g13_3_2_1_10_Skill", "OnClick_g13_3_2_1_SkillList", 130);
        EventToggleAdder("g13_3_2_1_11_Skill", "OnClick_g13_3_2_1_SkillList", 140);
        EventToggleAdder("g13_3_2_1_12_Skill", "OnClick_g13_3_2_1_SkillList", 150);
        EventToggleAdder("g13_3_2_1_13_Skill", "OnClick_g13_3_2_1_SkillList", 160);
        EventToggleAdder("g13_3_2_1_14_Skill", "OnClick_g13_3_2_1_SkillList", 170);
        EventToggleAdder("g13_3_2_1_15_Skill", "OnClick_g13_3_2_1_SkillList", 180);
    }

    /// <summary>
    /// Removes this screen by asking the prefab manager to delete it under its GameObject name.
    /// </summary>
    void OnClick_g13_3_1_1_BackBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Upgrade flow for the selected group; nothing happens while mSelectSkillGID is 0, which it
    /// stays until a toggle is switched on with a positive ID.
    /// </summary>
    void OnClickConfirmBtn()
    {
        if (mSelectSkillGID > 0)
        {
            // Example: group 10 with STPDT_MAXLV 5 spans rows 11 to 15; owning row 13 gives next
            // row 14, owning none gives 11, and owning 15 gives 15 again because GetStipID_Next
            // caps at the last row.
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            // All four rules must pass: not at max level, used points reach the next row's
            // requirement, the prerequisite group is owned, and remaining points are above zero.
            // If any fails the click does nothing and shows no message.
            if (this.IsGiveSkillPoint(l_CurTID, l_NextTID, mSelectSkillGID, l_MaxLevel))
            {
                // With no level owned, the current ID becomes the next row's STPDT_DVDID value
                // instead of staying -1, and that value is what the request or pop-up receives.
                if (l_CurTID <= 0)
                    l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);

                // Lookup is by the selected group ID, while SetSkillLearnState stores keys taken
                // from the STPDT_DVDID column. A missing or false entry opens the g13_4 pop-up
                // with both row IDs instead of sending a request.
                if (mSkillLearnStateDic.ContainsKey(mSelectSkillGID) == true)
                {
                    if (mSkillLearnStateDic[mSelectSkillGID] == true)
                    {
                        // A group marked learned upgrades directly, after comparing the next row's
                        // STPDT_REQ_SILVER with the player's silver (player data 10022); a
                        // shortfall only shows the lack-of-silver message.
                        if (IsReqSilver_StipendTech(l_NextTID) == true)
                        {
                            long l_TID = l_CurTID;
                            TSingleton<CSGamePacket>.Instance.Request_Upgrade_StipendSkill(l_TID, l_NextTID);

                        }
                        else
                        {
                            MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0);
                        }

                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIValOpen(name: "g13_4", value1: l_CurTID, value2: l_NextTID);
                    }
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen(name: "g13_4", value1: l_CurTID, value2: l_NextTID);
                }


            }

        }

    }

    /// <summary>
    /// Returns to the info panel, turns the remembered toggle off and refreshes the info panel's
    /// children so the point values there are recomputed.
    /// </summary>
    void OnClickCancelBtn()
    {
        mInfoGroup.SetActive(true);
        mSkillInfoGroup.SetActive(false);

        TSingleton<CSUtilManager>.Instance.ToggleOff(mSelectedToggle);
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g13_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0,name: "g13_3_2_2_InfoGroup");
    }

    /// <summary>
    /// Opens the g13_5 reset pop-up only when some points have been spent, i.e. total minus
    /// remaining is above zero; otherwise shows a no-points system message.
    /// </summary>
    void OnClick_g13_3_3_1_ResetSkillBtn()
    {
        long l_UsedPoint = GetUsedPoint();

        if (l_UsedPoint > 0)
            TSingleton<UIPrefabManager>.Instance.UIValOpen(name: "g13_5", value1: 0, value2: 0);
        else
            MsgSystem2.Instance.OnMessage("SYS_USERSKILL_NOPOINT", 0,0);
    }

    // [ g13_3_2_1_0_Skill ~ g13_3_2_1_15_Skill ]
    void OnClick_g13_3_2_1_SkillList(long a_SkillGID, GameObject a_GO)
    {
        // Called for both on and off changes of a toggle; the toggle is remembered either way, but
        // the panels swap and the selection changes only when it turns on with a positive group
        // ID.
        if (a_GO != null)
        {
            UIToggle l_Toggle = a_GO.GetComponent<UIToggle>();
            mSelectedToggle = l_Toggle;
            if (l_Toggle != null && l_Toggle.value == true)
            {
                if (a_SkillGID > 0)
                {
                    mInfoGroup.SetActive(false);
                    mSkillInfoGroup.SetActive(true);

                    mSelectSkillGID = a_SkillGID;

                    // Refreshing the detail panel's children makes each of its bound handlers run
                    // again against the new mSelectSkillGID, rebuilding name, level list, costs
                    // and button texts.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g13_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, name: mSkillInfoGroup.name);
                }
            }
        }
    }

    #region [ 특수 함수 ]
    #region [ TopBar ]
    // [ g13_1_2_Point_Label ]
    string Onxxx_g13_3_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Gold is formatted with group separators by N0, e.g. 1234567 shows as 1,234,567 in
        // cultures that use commas.
        resultType = ScriptNameType.StringName;
        long l_Gold = CSPlayer.Instance.GetMyGold();
        return string.Format("{0:N0}", l_Gold);
    }
    // [ g13_1_2_Money_Label ]
    string Onxxx_g13_3_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Silver is player data 10022, the same value IsReqSilver_StipendTech compares against a
        // row's cost.
        long l_Silver = CSPlayer.Instance.GetPlayerData(0L, 10022);
        return string.Format("{0:N0}", l_Silver);
    }
    // [ g13_1_2_Coupon_Label ]
    string Onxxx_g13_3_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }
    #endregion [ TopBar ]

    // [ g13_3_1_3_Title ]
    string Onxxx_g13_3_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Uses the same localization key as the title set in InitUI.
        return CSUtils.GetLocalString("CSG13_3__1");
    }

    // [ g13_3_2_1_0_Skill ~ g13_3_2_1_15_Skill 스킬 버튼 이미지 설정 ]
    string Onxxx_g13_3_2_1_0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
       // Icon wrappers only fix the group ID; all table lookups and sprite changes happen in the
       // shared method.
       return Onxxx_g13_3_2_1_SkillList(cgo, 10L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 20L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 30L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_3(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 40L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_4(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 50L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_5(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 60L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_6(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 70L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_7(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 100L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_8(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 110L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_9(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 120L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_10(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 130L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_11(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 140L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_12(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 150L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_13(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 160L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_14(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 170L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_15(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 180L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_16(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillList(cgo, 160L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_SkillList(GameObject cgo, long a_SkillGID, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns a sprite name built from the group's first row STPDT_ICON plus _A when the next
        // level is openable or _D when locked, e.g. icon X becomes X_A. The same name is also
        // written into the UIButton normalSprite. Without a UISprite on the widget, or with a
        // non-positive group, the result is empty.
        resultType = ScriptNameType.ImageName;
        string l_IconImage = string.Empty;

        if (a_SkillGID > 0)
        {
            long l_CurGID = a_SkillGID + 1;
            UISprite l_Sprite = cgo.GetComponent<UISprite>();
            if (l_Sprite != null)
            {
                l_IconImage = CSVDataParser.Instance.GetCSVData("StipendTech", "STPDT_ICON", l_CurGID);

                // Openable icons drop their tooltip callbacks; locked ones register OnPressIcon
                // and OnReleaseIcon, so pressing a locked icon shows why it is locked.
                if (IsOpenableSkill(a_SkillGID) == true)
                {
                    DelTooltipEvent(cgo);
                    l_IconImage += "_A";
                }
                else
                {
                    AddTooltipEvent(a_SkillGID, cgo);
                    l_IconImage += "_D";
                }
                UIButton l_Button = cgo.GetComponent<UIButton>();
                if (l_Button != null)
                    l_Button.normalSprite = l_IconImage;
            }
        }

        return l_IconImage;
    }

    // [ g13_3_2_1_0_0_Count ~ g13_3_2_1_15_0_Count 스킬 라벨 설정 ]
    string Onxxx_g13_3_2_1_1_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 10L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_2_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 20L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_3_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 30L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_4_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 40L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_5_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 50L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_6_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 60L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_7_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 70L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_8_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 100L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_9_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 110L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_10_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 120L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_11_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 130L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_12_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 140L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_13_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 150L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_14_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 160L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_15_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 170L, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g13_3_2_1_16_1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g13_3_2_1_SkillCount(cgo, 180L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g13_3_2_1_SkillCount(GameObject cgo, long a_SkillGID, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns text such as 2/5, where the first number is STPDT_CURLV of the owned row, or 0
        // when none is owned, and the second is the group's STPDT_MAXLV; it also recolors the
        // label.
        resultType = ScriptNameType.StringName;
        string l_LevelString = string.Empty;

        if (a_SkillGID > 0)
        {
            long l_CurGID = a_SkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_CurGID);
            long l_CurTID = Test_GetStipendID(a_SkillGID, l_MaxLevel);
            long l_Level = 0;

            if (l_CurTID > 0)
            {
                l_Level = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_CURLV", l_CurTID);
            }

            //스킬 레벨 Label;
            UILabel l_Label = cgo.GetComponent<UILabel>();
            if (l_Label != null)
            {
                Color l_TextColor = Color.white;
                // The max check comes first, so a capped group gets the first color, any partial
                // level the second, and level 0 stays white; a group whose max is 0 also matches
                // the first branch.
                if (l_Level == l_MaxLevel)
                {
                    l_TextColor = new Color(0.38f, 1.0f, 0.19f, 1.0f);//초록
                }
                else if (l_Level > 0)
                {
                    l_TextColor = new Color(1f, 0.86f, 0.50f, 1f) ;//홀릭 컬러
                }

                l_Label.color = l_TextColor;
            }

            // Example: owned row with STPDT_CURLV 3 in a group with max 5 gives "3/5"; no owned
            // row gives "0/5".
            l_LevelString = l_Level + "/" + l_MaxLevel;
        }

        return l_LevelString;
    }
    // [ InfoGroup 하단 ]

    // [ g13_3_2_0_0_0_Label ]
    string Onxxx_g13_3_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        // Milestone captions wrapped in the base yellow color markup; the five captions use
        // consecutive keys CSG13_3__2 to CSG13_3__6.
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
        l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__2" /*"0"*/)); 
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_1_0_Label ]
    string Onxxx_g13_3_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
        l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__3" /*"10"*/));
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_2_0_Label ]
    string Onxxx_g13_3_2_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
        l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__4" /*"20"*/));
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_3_0_Label ]
    string Onxxx_g13_3_2_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
        l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__5" /*"30"*/));
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_4_0_Label ]
    string Onxxx_g13_3_2_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
        l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__6" /*"45"*/));
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_0_1_Label ]
    string Onxxx_g13_3_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        // Milestone numbers are literals, not table data; they line up with the 10-point steps and
        // the 45-point cap in UpdateMask.
        l_StrBuilder.Append("0");
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_1_1_Label ]
    string Onxxx_g13_3_2_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append("10");
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_2_1_Label ]
    string Onxxx_g13_3_2_0_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append("20");
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_3_1_Label ]
    string Onxxx_g13_3_2_0_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append("30");
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_0_4_1_Label ]
    string Onxxx_g13_3_2_0_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        l_StrBuilder.Append("45");
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_2_5_0_Label ]
    string Onxxx_g13_3_2_2_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__7" /*"포인트"*/);
    }

    // [ g13_3_2_2_6_0_Label ]
    string Onxxx_g13_3_2_2_7_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__8" /*"분배포인트"*/);
    }

    // [ g13_3_2_2_4_0_Label ]
    string Onxxx_g13_3_2_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__9" /*"총누적포인트"*/);
    }

    // [ g13_3_2_2_4_1_Value ]
    string Onxxx_g13_3_TotalPointValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;
        // Total accumulated points, read directly from player data 10030.
        l_Value = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 10030).ToString();
        return l_Value;
    }

    // [ g13_3_2_2_5_1_Value ]
    string Onxxx_g13_3_2_2_6_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;
        // Used points are total (10030) minus remaining (10037), computed fresh on each call.
        l_Value = GetUsedPoint().ToString();
        return l_Value;
    }

    // [ g13_3_2_2_6_1_Value ]
    string Onxxx_g13_3_2_2_8_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        // Remaining points appear in green markup above zero and gray at zero or below.
        long l_Point = GetRemainPoint();

        if (l_Point > 0)
        {
            l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
        }
        else
        {
            l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GRAY);
        }
        l_StrBuilder.Append(l_Point.ToString());
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return l_StrBuilder.ToString();
    }

    string Onxxx_g13_3_2_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__10"); /*  "누적전투 포인트 소모에 따라 획득 가능한 스킬의 개수가 상승합니다. (소모 포인트 당 효과 적용)" */;
    }

    string Onxxx_g13_3_2_2_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__11");
    }
    string Onxxx_g13_3_2_2_10_Tip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__25");
    }

    // [ g13_3_2_2_2_Label ]
    string Onxxx_g13_3_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string l_Label = string.Empty;
        l_Label = CSUtils.GetLocalString("CSG13_3__12");

        return l_Label;
    }

    // [ g13_3_2_3_1_Label ]
    string Onxxx_g13_3_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string l_Label = string.Empty;
        // Only the group's first row name (GID+1) is used, cut before its first "Lv", so the title
        // carries no level suffix; e.g. a row named "Guard Lv1" yields "Guard ".
        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            if (l_CurTID <= 0)
                l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);


            string l_Name = CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", l_GID);
            int l_Index = l_Name.IndexOf("Lv");
            l_Label = l_Name.Substring(0, l_Index);
        }
        return l_Label;
    }

    // [ g13_3_2_3_3_0_Desc ]
    string Onxxx_g13_3_2_3_3_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {

        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();

        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            if (l_CurTID <= 0)
                l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);


            // Walks every row of the group; i - mSelectSkillGID turns a row ID into its level
            // number, so rows 11 to 13 of group 10 become Lv.1 to Lv.3.
            for (long i = l_GID; i <= (mSelectSkillGID + l_MaxLevel); ++i)
            {
                string l_Desc = CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_DESC", i);
                string l_Level = "Lv." + (i - mSelectSkillGID);
                l_StrBuilder.Append("[");

                // Rows below the current row, the current row itself, and rows above it each get
                // their own NGUI color tag, closed by [-]. Example: group 10, max 3, current 12
                // gives Lv.1 with the first tag, Lv.2 with the current tag, Lv.3 with the upcoming
                // tag. With no level owned the current ID is the STPDT_DVDID fallback above.
                if (i < l_CurTID)
                {
                    l_StrBuilder.Append("FFAA08FF");
                }
                else if (i > l_CurTID)
                {
                    l_StrBuilder.Append("848383FF");
                }
                else if (i == l_CurTID)
                {
                    l_StrBuilder.Append("14DD22FF");
                }

                l_StrBuilder.Append("]");
                l_StrBuilder.Append( l_Level);
                l_StrBuilder.Append("\n");
                l_StrBuilder.Append(l_Desc);
                l_StrBuilder.Append("[-]\n");
            }

            // After the text is rebuilt the enclosing scroll view, when there is one, is reset so
            // the list is repositioned for the new content.
            UIScrollView scrollView = cgo.GetComponentInParent<UIScrollView>();
            if (scrollView)
            {
                scrollView.ResetPosition();
            }
        }
        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_3_4_3_Value ]
    string Onxxx_g13_3_2_3_8_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;

        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            if (l_CurTID <= 0)
                l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);

            // The requirement comes from the next row and is compared with used points, which
            // GetUsedPoint returns into l_RemainPoint.
            long l_ReqUsePoint = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_BTL_POINT", l_NextTID);

            long l_RemainPoint = GetUsedPoint();

            // A zero or negative requirement hides the whole value row through the parent object;
            // otherwise the number is wrapped in the bright red color when used points fall short
            // and the bright gold color when they suffice.
            if (l_ReqUsePoint > 0)
            {
                cgo.transform.parent.gameObject.SetActive(true);

                l_Value += "[";
                if (l_ReqUsePoint > l_RemainPoint)
                    l_Value += CSReadOnly.COLOR_HEX_RED_BRIGHT;
                else
                    l_Value += CSReadOnly.COLOR_HEX_GOLD_BRIGHT;

                l_Value += "]";
                l_Value += l_ReqUsePoint;
                l_Value += "[-]";
            }
            else
            {
                cgo.transform.parent.gameObject.SetActive(false);
            }
        }
        return l_Value;
    }

    // [ g13_3_2_3_12_Confirm ]
    string Onxxx_g13_3_2_3_12_Confirm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Sets the confirm button's appearance: the disabled state when no points remain or the
        // group is already at max, the enabled state otherwise. It returns no text, only button
        // state.
        resultType = ScriptNameType.None;
        long l_GID = mSelectSkillGID + 1;
        long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
        long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);

        long RemainPoint = GetRemainPoint();
        if (RemainPoint > 0)
        {
            if (IsMaxLevel(l_CurTID, l_MaxLevel) == true)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1596, false);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1588, true);
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1596, false);
        }

        return string.Empty;
    }

    // [ g13_3_2_3_12_1_Label ]
    string Onxxx_g13_3_2_3_12_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;

        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            // At max level the cost stays empty; otherwise the next row's STPDT_REQ_SILVER is
            // formatted as currency.
            if( IsMaxLevel(l_CurTID, l_MaxLevel) == false )
            {
                if (l_CurTID <= 0)
                    l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);


                long l_ReqSilver = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SILVER", l_NextTID);
                l_Value = CSUtils.Instance.GetString_Currency(l_ReqSilver);
            }

        }
        return l_Value;
    }

    // [ g13_3_2_3_12_1_0_Icon ]
    string Onxxx_g13_3_2_3_12_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string l_Name = string.Empty;

        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            // The silver icon appears only while another level can still be bought, matching the
            // cost label beside it.
            if (IsMaxLevel(l_CurTID, l_MaxLevel) == false)
            {
                l_Name = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEY_SILVER);
            }
        }
        return l_Name;
    }

    // [ g13_3_2_3_14_Label ]
    string Onxxx_g13_3_2_3_14_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__13"); /*  " 스킬을 변경해도 사용한 지원 포인트는 초기화 되지 않습니다." */;
    }
    // [ g13_3_2_3_15_Value ]
    string Onxxx_g13_3_2_3_15_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Same remaining-point display and coloring as the info panel's remaining value.
        resultType = ScriptNameType.StringName;
        StringBuilder l_StrBuilder = new StringBuilder();
        long l_Remain = GetRemainPoint();

        if (l_Remain > 0)
        {
            l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
        }
        else
        {
            l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GRAY);
        }
        l_StrBuilder.Append(l_Remain.ToString());
        l_StrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

        return l_StrBuilder.ToString();
    }

    // [ g13_3_2_3_4_0_Label ~ g13_3_2_3_4_1_Label ~ g13_3_2_3_4_2_Label ]
    string Onxxx_g13_3_2_3_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__14"); //   "사용 포인트"
    }
    string Onxxx_g13_3_2_3_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__15"); //  "타겟 소환몹" 
    }
    string Onxxx_g13_3_2_3_6_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;


        // The next row's STPDT_REQ_SPAWN holds a group ID, so its display name is read from that
        // group's first row (ID+1).
        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);
            long l_NextTID = GetStipID_Next(l_CurTID, l_GID, mSelectSkillGID, l_MaxLevel);

            if (l_CurTID <= 0)
                l_CurTID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", l_NextTID);


            long ReqSkillDevID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SPAWN", l_NextTID);
            string l_MobName = CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", ReqSkillDevID + 1);

            // An empty name leaves the label empty, so a row without a readable prerequisite shows
            // no condition text.
            if (string.IsNullOrEmpty(l_MobName) == false)
            {
                l_Value = l_MobName + CSUtils.GetLocalString("CSG13_3__16") /* 소환 획득 조건" */;
            }

        }
        return l_Value;
    }
    string Onxxx_g13_3_2_3_7_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Localized caption for the silver cost.
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__17"); // "소비 실버" 
    }

    // [ g13_3_2_3_12_0_Label ]
    string Onxxx_g13_3_2_3_12_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string l_Value = string.Empty;

        if (mSelectSkillGID > 0)
        {
            long l_GID = mSelectSkillGID + 1;
            long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
            long l_CurTID = Test_GetStipendID(mSelectSkillGID, l_MaxLevel);

            // While another level is learnable the label is shifted down 10 units to sit with the
            // cost row; at max it returns to the origin with the completed text.
            if (IsMaxLevel(l_CurTID, l_MaxLevel)==false)
            {
                cgo.transform.localPosition = new Vector3(0, -10, 0);
                l_Value = CSUtils.GetLocalString("CSG13_3__18"); // "획득"
            }
            else
            {
                cgo.transform.localPosition = Vector3.zero;
                l_Value = CSUtils.GetLocalString("CSG13_3__19"); // "최대 획득 완료"
            }

        }
        return l_Value;
    }

    // [ g13_3_2_3_13_0_Label ]
    string Onxxx_g13_3_2_3_13_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_3__20");
    }
    #endregion [ 특수 함수 ]

    #region [ 기타 함수 ]

    #region [ g13_3_2_2_InfoGroup ]

    /// <summary>
    /// Sizes a mask sprite over the milestone bar: used points are clamped to 30 below 45, or set
    /// to 40 at 45 and above, then divided by 10 with integer division and increased by 1 to give a
    /// step from 1 to 5.
    /// </summary>
    public void UpdateMask()
    {
        long l_TotalUsePoint = GetUsedPoint();
        long l_ReqUsePoint = 0;
        long l_Count = l_TotalUsePoint;

        if (l_TotalUsePoint < 45)
        {
            l_Count = Math.Min(l_Count, 30);
        }
        else
        {
            l_Count = 40;
        }

        // Examples: 0 to 9 used gives 1, 25 gives 3, 30 to 44 give 4, 45 or more gives 5.
        l_ReqUsePoint = ((l_Count / 10) + 1);

        GameObject go = GetGameObject("g13_3_2_0_0_1_Mask");
        if (go)
        {
            UISprite l_Sprite = go.GetComponent<UISprite>();
            if (l_Sprite)
            {
                // Step 5 hides the mask entirely; otherwise its width is 726 minus 145 per step,
                // e.g. step 1 gives 581 and step 3 gives 291.
                if (l_ReqUsePoint == 5)
                {
                    l_Sprite.enabled = false;
                }
                else
                {
                    l_Sprite.enabled = true;
                    l_Sprite.width = 726-(145 * (int)l_ReqUsePoint);
                }
            }
        }

    }

    // 현재 사용한 포인트
    long GetUsedPoint()
    {
        // Used points are derived on every call and never stored; the total is player data 10030.
        long l_TotalPoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 10030);
        long l_RemainPoint = GetRemainPoint();
        long l_UsedPoint = l_TotalPoint - l_RemainPoint;

        return l_UsedPoint;
    }

    // 현재 남은 포인트
    long GetRemainPoint()
    {
        // Remaining points are player data 10037.
        long l_RemainPoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 10037);

        return l_RemainPoint;
    }

    // 다음 단계의 요구 포인트와 선행 소환 조건을 만족하면 true
    bool IsOpenableSkill(long a_SkillGID)
    {
        // Openable means the next row's point and prerequisite rules both pass; unlike
        // IsGiveSkillPoint it checks neither max level nor remaining points, and here it only
        // chooses icon state and tooltip binding.
        long l_GID = a_SkillGID + 1;
        long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
        long l_NextTID = GetStipID_Next(Test_GetStipendID(a_SkillGID, l_MaxLevel), l_GID, a_SkillGID, l_MaxLevel);

        if (IsBLDPoint(l_NextTID) == true)
        {
            if (IsREQSpawn(l_NextTID, a_SkillGID) == true)
            {
                return true;
            }
        }
        
        return false;
    }

    // 사용한 포인트가 획득 요구 포인트 이상인지
    bool IsBLDPoint(long a_TID)
    {
        // Passes when used points reach the row's STPDT_BTL_POINT, e.g. 25 used against a
        // requirement of 20 passes and against 30 fails.
        long l_CurUsedPoint = GetUsedPoint();
        long l_ReqUsePoint = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_BTL_POINT", a_TID);
        if (l_CurUsedPoint >= l_ReqUsePoint)
            return true;

        return false;
    }

    // 이전 스킬을 배워야함? 
    // 이전 스킬을 배움(선행조건을 배우도록)
    // 특정 몬스터 소환을 해야 그 스킬 배울수 있도록 
    bool IsREQSpawn(long a_TID, long a_GID)
    {
        // STPDT_REQ_SPAWN holds a group ID; zero or less means no prerequisite and the rule
        // passes. Otherwise the player must own some level of that group, found by scanning its
        // rows.
        long l_PreSkillDevID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SPAWN", a_TID );
        
        if (l_PreSkillDevID > 0)
        {
            long l_PreSkillMaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_PreSkillDevID + 1);
            if (Test_GetStipendID(l_PreSkillDevID, l_PreSkillMaxLevel) > 0)
            {
                return true;
            }
            return false;
        }

        return true;
    }


    // 해당 스킬 최대레벨?
    // 배우려는 스킬의 최대레벨일 경우 배우지 않도록
    bool IsMaxLevel(long a_TID, long a_MaxLevel)
    {
        long l_MaxLevel = a_MaxLevel;

        // Compares the row's STPDT_CURLV with the group's maximum; Confirm, the button state and
        // the cost labels all use it to stop at the cap.
        long l_CurLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_CURLV", a_TID);

        if (l_CurLevel >= l_MaxLevel)
            return true;

        return false;
    }

    // 포인트가 있어요?
    // 배워야할 포인트가 없어 배우지 못해요.
    bool IsCurrentPoint()
    {
        // Same source as GetRemainPoint: true only while remaining points are above zero.
        if (CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 10037) > 0)
            return true;

        return false;
    }

    // 스킬 포인트 지급 가능한가
    bool IsGiveSkillPoint( long l_CurTID, long a_NextTID, long a_GID, long a_MaxLevel)
    {
        // && evaluates left to right and stops at the first failure, so later table lookups run
        // only when earlier rules pass.
        return IsMaxLevel( l_CurTID, a_MaxLevel) == false && IsBLDPoint(a_NextTID) == true && IsREQSpawn(a_NextTID, a_GID) == true && IsCurrentPoint() == true;
    }

    // 요구 실버는 있는지
    bool IsReqSilver_StipendTech(long a_TID)
    {
        // Compares player data 10022 with the row's STPDT_REQ_SILVER; an equal amount is enough.
        long l_Silver = CSPlayer.Instance.GetPlayerData(0L, 10022);
        long l_ReqSilver = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SILVER", a_TID);

        if (l_Silver >= l_ReqSilver)
            return true;

        return false;
    }

    long GetStipID_Next(long A_TID, long A_BaseTID, long A_GID, long A_MaxLevel)
    {
        // No owned row (-1) points to the group's first row; otherwise the next row, capped at
        // GID+MaxLevel, so at max the next row equals the current one. Example: group 20, max 4:
        // -1 gives 21, 22 gives 23, 24 gives 24.
        return A_TID < 0 ? A_BaseTID : Math.Min(A_TID + 1, A_GID + A_MaxLevel);
    }
    long Test_GetStipendID(long a_GID, long a_MaxLevel)
    {
        // Scans rows GID+1 to GID+MaxLevel in ascending order and returns the first whose
        // STPDT_PBUF buff the player holds, or -1 when none match or the max level is zero or
        // less. If buffs for two rows were held, the lower row would be returned.
        long l_Tier = 0;
        //원본아이디
        long l_OriginID = a_GID + 1;

        while (l_Tier < a_MaxLevel)
        {
            long l_PlayerBuffGID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_PBUF", l_OriginID);
            LanvoTra.PlayerData.PlayerBuf l_PlayerBuf = CSPlayer.Instance.GetMyPlayerBuf(l_PlayerBuffGID);
            if (l_PlayerBuf != null)
            {
                return l_OriginID;
            }
            ++l_Tier;
            ++l_OriginID;
        }

        return -1;
    }
    #endregion [ g13_3_2_2_InfoGroup ]

    #region [ 툴팁 이벤트 추가/제거 ]
    void AddTooltipEvent(long a_GID, GameObject a_GO)
    {
        if (a_GO != null)
        {
            // Registers press and release callbacks by method name with the tooltip manager,
            // carrying the group ID that OnPressIcon and OnReleaseIcon receive.
            TSingleton<CSTooltipManager>.Instance.OnAddEventUI(a_GID, this.gameObject.name, a_GO.name, "OnPressIcon", "OnReleaseIcon");
            TSingleton<CSTooltipManager>.Instance.OnAddEventUI(a_GID, this.gameObject.name, a_GO.name, "OnPressIcon", "OnReleaseIcon");
        }
    }

    void DelTooltipEvent(GameObject a_GO)
    {
        // Removes the tooltip callbacks registered for this widget.
        TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
    }
    #endregion [ 툴팁 이벤트 추가/제거 ]

    // 내용이 있는경우 줄을 추가하고
    void AddLine_StrB(ref bool isAdd, ref StringBuilder strB, bool addLine)
    {
        // Adds a line break only if something was written since the last separator, plus a blank
        // line when addLine is true, then clears the flag so back-to-back calls do not stack
        // breaks.
        if( isAdd == true )
        {
            strB.AppendLine();
            if( addLine)
                strB.AppendLine();

            isAdd = false;
        }
    }

    #region [ 스킬 툴팁]
    /// <summary>
    /// Builds the locked-cell tooltip in this order: current tier, next tier, the failing
    /// conditions in red, then the silver cost. The result goes to the s4_1 pop-up. The builder
    /// starts with a capacity of 256 characters and grows as needed.
    /// </summary>
    void OnPressIcon(GameObject a_GO, long a_GID)
    {
        long l_GID = a_GID + 1;
        long l_MaxLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", l_GID);
        long l_CurTID = Test_GetStipendID(a_GID, l_MaxLevel);
        long l_NextTID = GetStipID_Next(l_CurTID, l_GID, a_GID, l_MaxLevel);

        long l_CurLevel = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_CURLV", l_CurTID);

        System.Text.StringBuilder l_StrBuilder = new StringBuilder(256);
        bool isAdd = false;

        // The current section appears when a level is owned, the next section while below max, and
        // the failing-condition section only when the point or prerequisite rule fails for the
        // next row.
        bool bOpenNext = (l_CurLevel < l_MaxLevel);
        bool bUsePointNotEnough = !IsBLDPoint(l_NextTID);
        bool bRequireNotEnough = !IsREQSpawn(l_NextTID, a_GID);

        if (l_CurTID > 0)
        {
            l_StrBuilder.Append("[FFDC80FF]");
            l_StrBuilder.Append(CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", l_CurTID));
            l_StrBuilder.AppendLine("[-]");
            l_StrBuilder.Append("   ");
            l_StrBuilder.Append(CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_DESC", l_CurTID)); ;
            isAdd = true;
        }

        if (bOpenNext)
        {
            AddLine_StrB(ref isAdd, ref l_StrBuilder, true);
            l_StrBuilder.Append("[FFDC80FF]");
            l_StrBuilder.Append(CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", l_NextTID));
            l_StrBuilder.AppendLine("[-]");
            l_StrBuilder.Append("   ");
            l_StrBuilder.Append(CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_DESC", l_NextTID)); ;
            isAdd = true;
        }

        if (bUsePointNotEnough || bRequireNotEnough)
        {
            // Each major section after the first is preceded by a blank line; the two failing
            // conditions are separated by a single newline.
            AddLine_StrB(ref isAdd, ref l_StrBuilder, true);

            l_StrBuilder.Append("[D85018FF]");
            l_StrBuilder.AppendLine(CSUtils.GetLocalString("CSG13_3__21"));//비활성 조건
            if (bUsePointNotEnough)
            {
                l_StrBuilder.Append("   ");
                l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__22"));//필요한 사용 포인트
                l_StrBuilder.Append(CSVDataParser.Instance.GetCSVData("StipendTech", "STPDT_BTL_POINT", l_NextTID));
                l_StrBuilder.Append("");
                isAdd = true;
            }

            if (bRequireNotEnough)
            {
                AddLine_StrB(ref isAdd, ref l_StrBuilder, false);

                long l_ReqSkillDevID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SPAWN", l_NextTID);
                l_StrBuilder.Append("   ");
                l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__23"));//타겟 소환몹
                l_StrBuilder.Append( CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", l_ReqSkillDevID + 1));
                l_StrBuilder.Append("");
                isAdd = true;
            }

            l_StrBuilder.Append("[-]");
        }

        if (bOpenNext)
        {
            // The silver cost follows a plain break and an extra empty line, and appears only
            // while a next level exists.
            AddLine_StrB(ref isAdd, ref l_StrBuilder, false);

            long l_ReqSilver = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SILVER", l_NextTID);
            l_StrBuilder.AppendLine("");
            l_StrBuilder.Append(CSUtils.GetLocalString("CSG13_3__24")); //소비 실버
            l_StrBuilder.Append(CSUtils.Instance.GetString_Currency(l_ReqSilver));
            l_StrBuilder.Append("");
        }

        // The pop-up is opened on each press and its text is set only when the returned instance
        // is a CSS4_1.
        CSS4_1 l_1 = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0) as CSS4_1;
        if (l_1 != null)
        {
            l_1.SetText(l_StrBuilder.ToString());
        }
        l_StrBuilder.Length = 0;
        l_StrBuilder.Capacity = 0;
    }

    void OnReleaseIcon(GameObject a_GO, long a_GID)
    {
        // Release closes the s4_1 pop-up opened on press.
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }
    #endregion [ 스킬 툴팁]

    #region [ Public 함수 ]
    public void SetSkillLearnState(long skillTID, bool isLearned)
    {
        // Upserts the learn state keyed by the row's STPDT_DVDID; OnClickConfirmBtn looks it up by
        // the selected group ID to choose between a direct upgrade request and the g13_4 pop-up.
        long l_SKILL_ID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_DVDID", skillTID);

        if (mSkillLearnStateDic.ContainsKey(l_SKILL_ID) == true)
        {
            mSkillLearnStateDic[l_SKILL_ID] = isLearned;
        }
        else
        {
            mSkillLearnStateDic.Add(l_SKILL_ID, isLearned);
        }
    }

    public void InitUI()
    {
        // Uses the same title key as the title label, then opens the default top HUD for this
        // screen.
        string l_sTemp= CSUtils.GetLocalString("CSG13_3__1");
        SetTitle(l_sTemp);
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, global::HUDType.Default);
    }

    #endregion [ Public 함수 ]

    #endregion [ 기타 함수 ]

    /// <summary>
    /// No entry counts the same as false when Confirm decides what to do.
    /// </summary>
    Dictionary<long, bool> mSkillLearnStateDic = new Dictionary<long, bool>();  // 스킬 배움 상태, true:습득, false:미습득 (미습득일 경우 클릭 시 학습할 수 있는 창 팝업)
    /// <summary>
    /// 0 means nothing selected; most detail handlers check for a positive value before reading the
    /// table.
    /// </summary>
    long mSelectSkillGID = 0;                       //선택된 스킬 그룹 ID
    /// <summary>
    /// Set on every toggle change, on or off, and turned off again by Cancel.
    /// </summary>
    UIToggle mSelectedToggle = null;                //선택된 스킬 토글
	#endregion UI Script For CSG13_3_VS_PlayerBase_Stipend
	#endregion 기본 오브젝트 끝   -   Default Object_End
}
