/*
 * Fills a commander detail panel with grade stars, enchant and portrait images, name, level, type,
 * three stat numbers, four active-skill slots and one passive slot, and lets the owner switch
 * auto-use on or off for each active slot. InitUIManager maps UI object names to Onxxx callbacks.
 * Each callback takes a commander key value and returns a text name, an image name or nothing.
 * Depending on the callback, commanders that pass GetCommander, IsMyChampion or KeyVar 1 read live
 * player data, and all others are read from CSV tables with keyValue as the row key. OnMsg2 stores
 * the key that the check buttons use, OnOpenUI places the window, and OnCloseUI updates linked
 * panels and then deletes this one.
 */
using System.Collections.Generic;
using SGSharedDefine;
using UnityEngine;

public class CSG3_5 : UIManager2
{
    /// <summary>
    /// Commander uid used by the auto-use check buttons. OnMsg2 overwrites it on every message. It
    /// stays 0 until the first message arrives, and while it is 0 a check-button click does
    /// nothing.
    /// </summary>
    private long m_CMDUID;
    /// <summary>
    /// Written only by OnOpenUI, just before its switch reads it. Starts as NONE.
    /// </summary>
    private CSEnum.COMMANDER.WINDOW_INFO_TYPE m_WindowInfoType = CSEnum.COMMANDER.WINDOW_INFO_TYPE.NONE;

    /// <summary>
    /// When Unity destroys this object, cleanup goes through Release, which this class inherits
    /// because it does not define it.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// The back key uses the same close path as the exit and background buttons, so the g3_1 and
    /// g10_5 updates in OnCloseUI run on every way out.
    /// </summary>
    public override void OnBackButton()
    {
        OnCloseUI();
    }
    /// <summary>
    /// Base set-up runs first, then the callbacks are registered, then buttons and tooltip events
    /// are wired. Object names and handler names often differ, and several objects share one
    /// handler. The active-skill slots registered here are numbered 1, 2, 4 and 5, and their
    /// wrappers pass MOS_BS, MOS_1, CMD_1 and CMD_2 respectively.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();
        // Make Button Handler
        SpecialControlHandler.Add("g3_5_1_2_6_5_0_Grid", Onxxx_g3_5_1_2_1_2_Grid);
        SpecialControlHandler.Add("g3_5_1_2_6_6_Enchant", Onxxx_g3_5_1_2_7_6_Enchant);

        // Header texts. Name and Level branch on owned or not owned. The Label entries return
        // fixed localized captions whatever the key value is.
        SpecialControlHandler.Add("g3_5_1_2_1_0_Name", Onxxx_g3_5_1_2_2_1_Name);
        SpecialControlHandler.Add("g3_5_1_2_1_1_Level", Onxxx_g3_5_1_2_2_2_Level);
        SpecialControlHandler.Add("g3_5_1_2_8_0_Label", Onxxx_g3_5_1_2_9_0_Label);
        SpecialControlHandler.Add("g3_5_1_2_2_0_Label", Onxxx_g3_5_1_2_3_1_Label);
        SpecialControlHandler.Add("g3_5_1_2_2_2_Label", Onxxx_g3_5_1_2_2_2_Label);
        SpecialControlHandler.Add("g3_5_1_2_2_4_Label", Onxxx_g3_5_1_2_3_3_Label);

        // The type text and the three stat values are STR, INT and WIL, in that order.
        SpecialControlHandler.Add("g3_5_1_2_8_1_Type", Onxxx_g3_5_1_2_9_0_Type);
        SpecialControlHandler.Add("g3_5_1_2_2_1_Ability", Onxxx_g3_5_1_2_3_1_Ability);
        SpecialControlHandler.Add("g3_5_1_2_2_3_Ability", Onxxx_g3_5_1_2_3_2_Ability);
        SpecialControlHandler.Add("g3_5_1_2_2_5_Ability", Onxxx_g3_5_1_2_3_3_Ability);

        // Image name of the commander's current TMOS icon.
        SpecialControlHandler.Add("g3_5_1_2_6_1_Mos", Onxxx_g3_5_1_2_7_1_Mos);

        // Fixed captions for the three value rows that follow.
        SpecialControlHandler.Add("g3_5_1_2_6_2_1_Name", Onxxx_g3_5_1_2_6_2_1_Name);
        SpecialControlHandler.Add("g3_5_1_2_6_3_1_Name", Onxxx_g3_5_1_2_6_3_1_Name);
        SpecialControlHandler.Add("g3_5_1_2_6_4_1_Name", Onxxx_g3_5_1_2_6_4_1_Name);

        // The value rows reuse the ability handlers, so 6_2_2, 6_3_2 and 6_4_2 show the same STR,
        // INT and WIL numbers as 2_1, 2_3 and 2_5.
        SpecialControlHandler.Add("g3_5_1_2_6_2_2_Value", Onxxx_g3_5_1_2_3_1_Ability);
        SpecialControlHandler.Add("g3_5_1_2_6_3_2_Value", Onxxx_g3_5_1_2_3_2_Ability);
        SpecialControlHandler.Add("g3_5_1_2_6_4_2_Value", Onxxx_g3_5_1_2_3_3_Ability);

        // The portrait object is filled by the FBody handler, which returns a CMD_PORTRAIT_FR
        // image name.
        SpecialControlHandler.Add("g3_5_1_2_6_0_Portrait", Onxxx_g3_5_1_2_7_FBody);

        // Each active slot gets a background, icon, tooltip button, check button, state sprite,
        // name, visibility group and open level. Every per-slot handler forwards to one shared
        // Group handler with a fixed skill index.
        SpecialControlHandler.Add("g3_5_1_2_3_1_1_0_BG", Onxxx_g3_5_1_2_3_1_1_0_BG);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_0_BG", Onxxx_g3_5_1_2_3_1_2_0_BG);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_0_BG", Onxxx_g3_5_1_2_3_1_4_0_BG);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_0_BG", Onxxx_g3_5_1_2_3_1_5_0_BG);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_1_Icon", Onxxx_g3_5_1_2_3_1_1_1_Icon);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_1_Icon", Onxxx_g3_5_1_2_3_1_2_1_Icon);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_1_Icon", Onxxx_g3_5_1_2_3_1_4_1_Icon);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_1_Icon", Onxxx_g3_5_1_2_3_1_5_1_Icon);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_2_Btn", Onxxx_g3_5_1_2_3_1_1_2_Btn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_2_Btn", Onxxx_g3_5_1_2_3_1_2_2_Btn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_2_Btn", Onxxx_g3_5_1_2_3_1_4_2_Btn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_2_Btn", Onxxx_g3_5_1_2_3_1_5_2_Btn);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_3_CheckBtn", Onxxx_g3_5_1_2_3_1_1_3_CheckBtn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_3_CheckBtn", Onxxx_g3_5_1_2_3_1_2_3_CheckBtn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_3_CheckBtn", Onxxx_g3_5_1_2_3_1_4_3_CheckBtn);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_3_CheckBtn", Onxxx_g3_5_1_2_3_1_5_3_CheckBtn);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_3_1_State", Onxxx_g3_5_1_2_3_1_1_3_1_State);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_3_1_State", Onxxx_g3_5_1_2_3_1_2_3_1_State);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_3_1_State", Onxxx_g3_5_1_2_3_1_4_3_1_State);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_3_1_State", Onxxx_g3_5_1_2_3_1_5_3_1_State);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_4_Name", Onxxx_g3_5_1_2_3_1_1_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_4_Name", Onxxx_g3_5_1_2_3_1_2_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_4_Name", Onxxx_g3_5_1_2_3_1_4_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_4_Name", Onxxx_g3_5_1_2_3_1_5_4_Name);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_Skill", Onxxx_g3_5_1_2_3_1_1_Skill);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_Skill", Onxxx_g3_5_1_2_3_1_2_Skill);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_Skill", Onxxx_g3_5_1_2_3_1_4_Skill);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_Skill", Onxxx_g3_5_1_2_3_1_5_Skill);

        SpecialControlHandler.Add("g3_5_1_2_3_1_1_5_2_OpenLevel", Onxxx_g3_5_1_2_3_1_1_5_2_OpenLevel);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_5_2_OpenLevel", Onxxx_g3_5_1_2_3_1_2_5_2_OpenLevel);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_5_2_OpenLevel", Onxxx_g3_5_1_2_3_1_4_5_2_OpenLevel);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_5_2_OpenLevel", Onxxx_g3_5_1_2_3_1_5_5_2_OpenLevel);

        // The 5_3 name labels reuse the 4_Name handlers, so each slot's skill name appears in two
        // places: the 4 label and the 5_3 label.
        SpecialControlHandler.Add("g3_5_1_2_3_1_1_5_3_Name", Onxxx_g3_5_1_2_3_1_1_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_2_5_3_Name", Onxxx_g3_5_1_2_3_1_2_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_4_5_3_Name", Onxxx_g3_5_1_2_3_1_4_4_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_1_5_5_3_Name", Onxxx_g3_5_1_2_3_1_5_4_Name);

        SpecialControlHandler.Add("g3_5_1_2_3_2_Label", Onxxx_g3_5_1_2_3_2_Label);
        SpecialControlHandler.Add("g3_5_1_2_3_3_Name", Onxxx_g3_5_1_2_3_3_Name);
        SpecialControlHandler.Add("g3_5_1_2_3_4_Name", Onxxx_g3_5_1_2_3_4_Name);

        // The passive slot uses SkillIndexDef.PSV instead of a per-slot index and has no check
        // button or state sprite.
        SpecialControlHandler.Add("g3_5_1_2_4_1_0_0_BG", Onxxx_g3_5_1_2_4_1_0_0_BG);
        SpecialControlHandler.Add("g3_5_1_2_4_1_0_1_Icon", Onxxx_g3_5_1_2_4_1_0_1_Icon);
        SpecialControlHandler.Add("g3_5_1_2_4_1_0_2_Btn", Onxxx_g3_5_1_2_4_1_0_2_Btn);

        SpecialControlHandler.Add("g3_5_1_2_4_1_0_3_Name", Onxxx_g3_5_1_2_4_1_0_3_Name);
        SpecialControlHandler.Add("g3_5_1_2_4_2_Label", Onxxx_g3_5_1_2_4_2_Label);
        SpecialControlHandler.Add("g3_5_1_2_4_3_Name", Onxxx_g3_5_1_2_4_3_Name);

        InitButtonHandler();
        InitToggleHandler();
        InitEventHandler();
    }
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        m_CMDUID = VarKeyValue;
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    #region Init Function
    /// <summary>
    /// Binds click handlers to objects by name. The background, sub-background and exit button all
    /// close the panel. The five check buttons share one handler and pass their slot number.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_5_1_0_BG", "OnClick_g3_5_1_0_BG");
        EventButtonAdder("g3_5_1_0_BG_Sub", "OnClick_g3_5_1_0_BG_Sub");
        EventButtonAdder("g3_5_1_1_3_ExitBtn", "OnClick_g3_5_1_1_3_ExitBtn");

        // The trailing number reaches OnClick_g3_5_1_2_3_1_CheckBtn as a_Param and matches the
        // slot digit in the object name. For example, 4_3_CheckBtn passes 4, which then serves as
        // both the skill index and part of the state sprite's name.
        EventButtonAdder("g3_5_1_2_3_1_1_3_CheckBtn", "OnClick_g3_5_1_2_3_1_CheckBtn", 1);
        EventButtonAdder("g3_5_1_2_3_1_2_3_CheckBtn", "OnClick_g3_5_1_2_3_1_CheckBtn", 2);
        EventButtonAdder("g3_5_1_2_3_1_3_3_CheckBtn", "OnClick_g3_5_1_2_3_1_CheckBtn", 3);
        EventButtonAdder("g3_5_1_2_3_1_4_3_CheckBtn", "OnClick_g3_5_1_2_3_1_CheckBtn", 4);
        EventButtonAdder("g3_5_1_2_3_1_5_3_CheckBtn", "OnClick_g3_5_1_2_3_1_CheckBtn", 5);
    }

    protected void InitToggleHandler()
    {
    }

    /// <summary>
    /// Registers press handlers for the tooltip buttons with CSTooltipManager. The leading numbers
    /// 1 to 5 match the slot digits in the active buttons' names, and 6 goes with the passive
    /// button. OnPressTooltip passes the index it receives straight to GetSkillTID.
    /// </summary>
    protected void InitEventHandler()
    {
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(1, gameObject.name, "g3_5_1_2_3_1_1_2_Btn", "OnPressTooltip");
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(2, gameObject.name, "g3_5_1_2_3_1_2_2_Btn", "OnPressTooltip");
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(3, gameObject.name, "g3_5_1_2_3_1_3_2_Btn", "OnPressTooltip");
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(4, gameObject.name, "g3_5_1_2_3_1_4_2_Btn", "OnPressTooltip");
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(5, gameObject.name, "g3_5_1_2_3_1_5_2_Btn", "OnPressTooltip");
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(6, gameObject.name, "g3_5_1_2_4_1_0_2_Btn", "OnPressTooltip");
    }
    #endregion

    #region Button Function
    /// <summary>
    /// These two close the panel only while their UIButton is enabled. OnOpenUI disables the main
    /// background for every listed window type and disables the sub-background for every listed
    /// type except NONE.
    /// </summary>
    private void OnClick_g3_5_1_0_BG()
    {
        OnCloseUI();
    }

    private void OnClick_g3_5_1_0_BG_Sub()
    {
        OnCloseUI();
    }

    private void OnClick_g3_5_1_1_3_ExitBtn()
    {
        OnCloseUI();
    }

    /// <summary>
    /// Flips auto-use for one active slot of the commander stored in m_CMDUID. It reads the current
    /// flag, sends the inverted value to the server, raises the local SkillEnable message straight
    /// away, and swaps the slot's state sprite. For example, if slot 2 is on auto-use, IsEnable
    /// becomes false and the sprite changes to UserInfo_1016.
    /// </summary>
    private void OnClick_g3_5_1_2_3_1_CheckBtn(int a_Param)
    {
        if (m_CMDUID > 0)
        {
            long CMDUID = m_CMDUID;
            // Turns the slot number into the option key that the request carries with the new
            // value.
            long KeyName = CSCMDBasicInfo.Instance.GetSaveSkillParamName(a_Param);
            // IsEnable is the new state, the opposite of the current one. Sending it and drawing
            // it from the same variable keeps the request, the message and the sprite in
            // agreement.
            bool IsEnable = !CSCMDBasicInfo.Instance.IsAutoUseSkill(CMDUID, a_Param);

            // 패킷 보내고..
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3(CMDUID, KeyName, IsEnable);
            // 서버에서 리턴이 늦는 관계로 그냥 바로 이벤트를 던져 준다
            MsgSystem2.Instance.OnMessage_SkillEnable(CMDUID, a_Param, IsEnable);

            // Builds the state sprite's name from the slot number. For a_Param 4 this gives
            // g3_5_1_2_3_1_4_3_1_State, the object that Onxxx_g3_5_1_2_3_1_4_3_1_State fills on
            // refresh.
            string ObjectName = "g3_5_1_2_3_1_" + a_Param.ToString() + "_3_1_State";
            Transform ObjectNameT = GetUIGameObject(ObjectName);
            if (ObjectNameT != null)
            {
                UISprite UISpriteCom = ObjectNameT.GetComponent<UISprite>();
                // The sprite is changed only when the object carries a UISprite. The names used
                // are the same pair that Onxxx_g3_5_1_2_3_1_Group_State picks, so a later refresh
                // shows the same result as the click.
                if (UISpriteCom != null)
                {
                    // On gets UserInfo_1017 and off gets UserInfo_1016, the same mapping that
                    // Group_State uses for IsAutoUseSkill.
                    if (IsEnable == true)
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(ObjectNameT.gameObject, "UserInfo_1017");
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(ObjectNameT.gameObject, "UserInfo_1016");
                    }
                }
            }
        }
    }
    #endregion

    #region 스크립트 함수
    /// <summary>
    /// Moves the window and returns no content. With KeyVar 0 it goes to x 268 for the player's own
    /// champion and x -288 for others, both at y 22. KeyVar 1 centres it horizontally at y -29. A
    /// key value of 0 or less, or any other KeyVar, leaves the position unchanged.
    /// </summary>
    private string Onxxx_g3_5_1_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            if (KeyVar == 0)
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    cgo.transform.localPosition = new Vector3(268, 22, 0);
                }
                else
                {
                    cgo.transform.localPosition = new Vector3(-288, 22, 0);
                }
            }
            else if (KeyVar == 1)
            {
                cgo.transform.localPosition = new Vector3(0, -29, 0);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the CMD_PORTRAIT_FR image name from the CommanderTID table. Owned commanders are
    /// first turned into their template id with GetCMD_TID. For any other commander, keyValue
    /// itself is the row key. An empty string means no portrait.
    /// </summary>
    private string Onxxx_g3_5_1_2_7_FBody(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;
        if (keyValue > 0) 
        {
            if (CSPlayer.Instance.GetCommander(keyValue) != null)                
            {
                long CmdTID = CSPlayer.Instance.GetCMD_TID(keyValue);
                // A template id of 0 leaves the name empty, so no table lookup is made with key 0.
                if (CmdTID != 0)
                {
                    NameKey = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", CmdTID);
                }
            }
            else
            {
                // The troop id read from the open g10_5 panel is not used by the lookup below.
                long TroopsTID = 0;
                // 적 부대는 g10_5 UI의 m_TroopsTID
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
                {
                    UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                    if (UIM != null)
                    {
                        TroopsTID = ((CSG10_5)UIM).m_TroopsTID;
                    }
                }

                if (keyValue != 0)
                {
                    NameKey = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", keyValue);
                }
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Rebuilds the grade stars inside a UIGrid. Grade comes from GetCMDCurGrade for owned
    /// commanders and from the CSV column CMD_GRADE otherwise. Awakening comes from
    /// GetCMDCurAwakening in both cases. Objects without a UIGrid component, or a key value of 0 or
    /// less, are left untouched.
    /// </summary>
    private string Onxxx_g3_5_1_2_1_2_Grid(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            UIGrid UIGridCom = cgo.GetComponent<UIGrid>();
            if (UIGridCom != null)
            {
                // Clears the grid's existing sprites before SetGradeSprite adds new ones, so each
                // refresh starts from an empty grid.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);

                long CMDGrade = 0;
                long CMDAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
                if (CSPlayer.Instance.GetCommander(keyValue) != null)
                {
                    CMDGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                }
                else
                {
                    CMDGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
                }

                // 각성 별 & 승급 4등급 이미지가 18이라서
                UIGridCom.cellWidth = 10;
                // The grade is passed in both grade arguments. The 18 by 18 size matches the image
                // size given in the comment above, and the two trailing numbers are forwarded
                // unchanged.
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, CMDGrade, CMDGrade, CMDAwakening, new Vector2(18, 18), 8, 14);
                // Asks the NGUI grid to lay out its new children again, using the cellWidth set
                // above.
                UIGridCom.repositionNow = true;
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Only owned commanders get an enchant icon. A commander that is not found, or an enchant
    /// level of 0 or less, returns an empty image name.
    /// </summary>
    private string Onxxx_g3_5_1_2_7_6_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            if (CSPlayer.Instance.GetCommander(keyValue) != null)
            {
                long CMDEnchatLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
                if (CMDEnchatLV > 0)
                {
                    NameKey = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(CMDEnchatLV);
                }
            }
        }
        return NameKey;
    }

    /// <summary>
    /// KeyVar 1 or the player's own champion uses GetCMDName, with keyValue as a commander uid.
    /// Every other commander uses GetCMDName_BYTID, with keyValue as a template id. KeyVar 1 skips
    /// the IsMyChampion check entirely.
    /// </summary>
    private string Onxxx_g3_5_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                NameKey = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                NameKey = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                // The troop id found here is not used by GetCMDName_BYTID below.
                long TroopsTID = 0;
                // 적 부대는 g10_5 UI의 m_TroopsTID
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
                {
                    UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                    if (UIM != null)
                    {
                        TroopsTID = ((CSG10_5)UIM).m_TroopsTID;
                    }
                }

                NameKey = CSCMDBasicInfo.Instance.GetCMDName_BYTID(keyValue);
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Builds "Lv. " plus a number. Owned commanders, or any call with KeyVar 1, use GetCMDLevel.
    /// Other commanders branch on CMD_TYPE in the CommanderTID table: types 1 and 3 read CMD_LV for
    /// the commander's own row, type 2 reads TPOS_LV from TroopsPosition, and any other type shows
    /// "Lv. 0".
    /// </summary>
    private string Onxxx_g3_5_1_2_2_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                long CMDLevel = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
                NameKey = "Lv. " + CMDLevel;
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                long CMDLevel = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
                NameKey = "Lv. " + CMDLevel;
            }
            else
            {
                // TroopsTID starts at 0. If g25_1 is also open, it is replaced below, so g25_1
                // wins when both panels are open.
                long TroopsTID = 0;
                // 적 부대는 g10_5 UI의 m_TroopsTID
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
                {
                    UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                    if (UIM != null)
                    {
                        TroopsTID = ((CSG10_5)UIM).m_TroopsTID;
                    }
                }

                // 유저정보 지휘관이 열렸을때 잠입
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g25_1"))
                {
                    UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_1");
                    if (UIM != null)
                    {
                        // Here the id comes from g25_1's UserAID rather than a troop id.
                        TroopsTID = ((CSG25_1)UIM).UserAID;
                    }
                }

                long Level = 0;
                long CMDType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE", keyValue);
                if (CMDType == 1)
                {
                    Level = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", keyValue);
                }
                else if (CMDType == 2)
                {
                    // Type 2 takes its level from the troop row, not the commander row. For
                    // example, with g10_5 open, m_TroopsTID equal to 7 and g25_1 closed, this
                    // reads TPOS_LV of row 7. With neither panel open, the key is 0.
                    Level = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", TroopsTID);
                }
                else if (CMDType == 3)
                {
                    Level = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", keyValue);
                }
                NameKey = "Lv. " + Level;
            }
        }
        return NameKey;
    }

    /// <summary>
    /// The fixed captions ignore every argument and return a localized string by key, so unlike the
    /// data handlers they also show text when keyValue is 0.
    /// </summary>
    private string Onxxx_g3_5_1_2_9_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__1");        
    }

    private string Onxxx_g3_5_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__2");
    }

    private string Onxxx_g3_5_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__3");
    }

    private string Onxxx_g3_5_1_2_3_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__4");
    }

    /// <summary>
    /// Maps CMD_TYPE_TMOS in the Commander table to one of five localized captions. Owned
    /// commanders look up their template id first, and others use keyValue directly. Type stays 0
    /// when keyValue is 0 or less or the commander is not found, and 0 or any value outside 1 to 5
    /// returns an empty string.
    /// </summary>
    private string Onxxx_g3_5_1_2_9_0_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        long Type = 0;
        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    long CMD_TID = cmd.GetCMD_TID();
                    Type = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", CMD_TID);
                }
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    long CMD_TID = cmd.GetCMD_TID();
                    Type = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", CMD_TID);
                }
            }
            else
            {
                Type = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", keyValue);
            }
        }

        // 1 to 5 map to CSG3_5__5 to CSG3_5__9 in order. For example, type 3 shows CSG3_5__7.
        if (Type == 1)
        {
            NameKey = CSUtils.GetLocalString("CSG3_5__5");
        }
        else if (Type == 2)
        {
            NameKey = CSUtils.GetLocalString("CSG3_5__6");
        }
        else if (Type == 3)
        {
            NameKey = CSUtils.GetLocalString("CSG3_5__7");
        }
        else if (Type == 4)
        {
            NameKey = CSUtils.GetLocalString("CSG3_5__8");
        }
        else if (Type == 5)
        {
            NameKey = CSUtils.GetLocalString("CSG3_5__9");
        }

        return NameKey;
    }

    /// <summary>
    /// Captions for the three stat rows.
    /// </summary>
    private string Onxxx_g3_5_1_2_6_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__10");
    }

    private string Onxxx_g3_5_1_2_6_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__11");
    }

    private string Onxxx_g3_5_1_2_6_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__12");
    }

    /// <summary>
    /// Returns the STR value as text. Owned commanders use the live value from GetVarValue. Others
    /// read the CMD_STR column as a string. For example, a live STR of 120 produces "120".
    /// Appending to the empty string gives the same result as assigning.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.STR).ToString();
                }
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue))
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.STR).ToString();
                }
            }
            else
            {
                NameKey += CSVDataParser.Instance.GetStringData("Commander", "CMD_STR", keyValue);
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Same as the STR handler, but for INT and the CMD_INT column.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.INT).ToString();
                }
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue))
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.INT).ToString();
                }
            }
            else
            {
                NameKey += CSVDataParser.Instance.GetStringData("Commander", "CMD_INT", keyValue);
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Same as the STR handler, but for WIL and the CMD_WIL column.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.WIL).ToString();
                }
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue))
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    NameKey += cmd.GetVarValue((long)Defines.eType.WIL).ToString();
                }
            }
            else
            {
                NameKey += CSVDataParser.Instance.GetStringData("Commander", "CMD_WIL", keyValue);
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Returns the MOS_ICON image for the commander's current TMOS. Owned commanders read
    /// CMD_CUR_TMOS with GetData and look up the icon only when the value is above 0. Others read
    /// CMD_CUR_TMOS from the CommanderTID table and look up the icon with no such check.
    /// </summary>
    private string Onxxx_g3_5_1_2_7_1_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            if (KeyVar == 1)
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    long TMOS = 0;
                    cmd.GetData((long)Defines.eType.CMD_CUR_TMOS, out TMOS);
                    if (TMOS > 0)
                    {
                        string MosIcon = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", TMOS);
                        // A missing icon leaves NameKey empty instead of storing a null or empty
                        // lookup result.
                        if (!string.IsNullOrEmpty(MosIcon))
                        {
                            NameKey = MosIcon;
                        }
                    }
                }
            }
            else if (CSPlayer.Instance.IsMyChampion(keyValue))
            {
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    long TMOS = 0;
                    cmd.GetData((long)Defines.eType.CMD_CUR_TMOS, out TMOS);
                    if (TMOS > 0)
                    {
                        string MosIcon = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", TMOS);
                        if (!string.IsNullOrEmpty(MosIcon))
                        {
                            NameKey = MosIcon;
                        }
                    }
                }
            }
            else
            {
                long TMOS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
                NameKey = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", TMOS);               
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Slot 1 background. The four BG wrappers pass MOS_BS, MOS_1, CMD_1 and CMD_2 for slots 1, 2,
    /// 4 and 5.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_BG(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_BG(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_BG(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_BG(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shows the DEF_NAME_UI_1403 image only when the slot has a skill id above 0, and an empty
    /// image name otherwise. There is no owner check, so other players' commanders also show their
    /// filled slots.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_BG(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
            if (SkillTID > 0)
            {
                NameKey = CSReadOnly.DEF_NAME_UI_1403;
            }
        }

        return NameKey;
    }

    private string Onxxx_g3_5_1_2_3_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Returns the slot's ASK_ICON from the Skill_Active table. An empty slot, or a key of 0 or
    /// less, gives an empty image name.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_Icon(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
            if (SkillTID > 0)
            {
                NameKey = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", SkillTID);
            }
        }
        return NameKey;
    }

    private string Onxxx_g3_5_1_2_3_1_1_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Btn(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Btn(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Btn(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Btn(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Enables the tooltip button with the value 0.1f when the slot has a skill, and disables it
    /// with 0 otherwise. This applies to any commander. A key value of 0 or less leaves the button
    /// as it was.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_Btn(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
            if (SkillTID > 0)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.1f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0, false);
            }

        }        
        return string.Empty;
    }

    private string Onxxx_g3_5_1_2_3_1_1_3_CheckBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_CheckBtn(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_3_CheckBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_CheckBtn(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_3_CheckBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_CheckBtn(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_3_CheckBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_CheckBtn(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Only the player's own champion gets a usable check button, and only on filled slots, with
    /// the value 1f. Every other commander has the button disabled, so auto-use cannot be flipped
    /// for them. A key value of 0 or less leaves the button unchanged.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_CheckBtn(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
                if (SkillTID > 0)
                {
                    TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0, false);
                }
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0, false);
            }
        }

        return string.Empty;
    }

    private string Onxxx_g3_5_1_2_3_1_1_3_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_State(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_3_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_State(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_3_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_State(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_3_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_State(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Picks the state sprite from IsAutoUseSkill. On gives UserInfo_1017 and off gives
    /// UserInfo_1016, the same pair the click handler sets. For commanders other than the player's
    /// own champion, or an empty slot, the image name is empty.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_State(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
                if (SkillTID > 0)
                {
                    if (CSCMDBasicInfo.Instance.IsAutoUseSkill(keyValue, (int)a_Index))
                    {
                        NameKey = "UserInfo_1017";
                    }
                    else
                    {
                        NameKey = "UserInfo_1016";
                    }
                }
            }
        }
        return NameKey;
    }

    private string Onxxx_g3_5_1_2_3_1_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_4_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g3_5_1_2_3_1_5_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g3_5_1_2_3_1_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Looks up ASK_NAME for the slot's skill with GetKoreanName, then cuts it with FirstPrevSTR at
    /// "Lv".
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_Name(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Index);
            if (SkillTID > 0)
            {
                NameKey = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", SkillTID);
                // The empty check means FirstPrevSTR runs only on a name that was actually found.
                if (!string.IsNullOrEmpty(NameKey))
                {
                    // 인게임 스킬은 레벨 표시 있음..... UI에서는 없어야한다.
                    NameKey = CSUtilManager.FirstPrevSTR(NameKey, "Lv");
                }
            }
        }

        return NameKey;
    }

    /// <summary>
    /// Slot 1 visibility. The four Skill wrappers pass the plain numbers 1, 2, 4 and 5 instead of
    /// enum values.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_1_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_Group_Skill(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_2_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_Group_Skill(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_4_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_Group_Skill(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_5_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_Group_Skill(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// For the player's own champion only, this shows or hides a slot's children by whether the
    /// skill is open. The children are found by stripping "_Skill" from the object name. For
    /// example, g3_5_1_2_3_1_4_Skill becomes g3_5_1_2_3_1_4, and the code then looks for _4_1_Icon,
    /// _4_3_CheckBtn and _4_5_CloseUI. For other commanders the children keep their current active
    /// state. Returns no content.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_Group_Skill(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string NameKey = string.Empty;

        if (a_KeyValue > 0)
        {            
            if (CSPlayer.Instance.IsMyChampion(a_KeyValue) == true)
            {
                string Slice = a_GO.name;
                Slice = Slice.Replace("_Skill", string.Empty);

                string IconSpriteName = Slice + "_1_Icon";
                // Transform.Find with a plain name searches only direct children, so these objects
                // must sit directly under the Skill object. A child that is not found is skipped.
                Transform IconSprite = a_GO.transform.Find(IconSpriteName);

                string CheckBtnName = Slice + "_3_CheckBtn";
                Transform CheckBtn = a_GO.transform.Find(CheckBtnName);

                string CloseUIName = Slice + "_5_CloseUI";
                Transform CloseUI = a_GO.transform.Find(CloseUIName);

                bool IsOpen = false;

                // The slot number is cast straight to SkillIndexDef, so it must equal the numeric
                // value of the wanted index.
                IsOpen = CSCMDBasicInfo.Instance.IsOpenSkill(a_KeyValue, (CSCMDBasicInfo.SkillIndexDef)(int)a_Index);

                if (IconSprite != null)
                {
                    GameObject IconSpriteGO = IconSprite.gameObject;
                    IconSpriteGO.SetActive(IsOpen);
                }

                if (CheckBtn != null)
                {
                    GameObject CheckBtnGO = CheckBtn.gameObject;
                    CheckBtnGO.SetActive(IsOpen);
                }

                if (CloseUI != null)
                {
                    GameObject CloseUIGO = CloseUI.gameObject;
                    // CloseUI is the inverse of the icon and check button: it is shown only while
                    // the skill is not open.
                    CloseUIGO.SetActive(!IsOpen);
                }
            }
        }

        return NameKey;
    }

    private string Onxxx_g3_5_1_2_3_1_1_5_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_1_Group_OpenLevel(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_2_5_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_1_Group_OpenLevel(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_4_5_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_1_Group_OpenLevel(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g3_5_1_2_3_1_5_5_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_5_1_2_3_1_Group_OpenLevel(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns "Lv." with no space, followed by the level that opens the slot. For example, an open
    /// level of 10 gives "Lv.10". This applies to any commander with a key value above 0. The slot
    /// number is cast to SkillIndexDef in the same way as in Group_Skill.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_1_Group_OpenLevel(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string NameKey = string.Empty;

        if (a_KeyValue > 0)
        {
            long OpenLevel = CSCMDBasicInfo.Instance.GetSkillOpenLevel(a_KeyValue, (CSCMDBasicInfo.SkillIndexDef)(int)a_Index);
            NameKey = "Lv." + OpenLevel;
        }

        return NameKey;
    }

    /// <summary>
    /// Shows CSG3_5__13 only when both the CMD_1 and CMD_2 slots return exactly 0. Here Level holds
    /// the CMD_2 slot's skill id, not a level. If either slot is filled, the string is empty.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.CMD_1);
            long Level = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.CMD_2);
            if (SkillTID == 0 && Level == 0)
            {
                NameKey = CSUtils.GetLocalString("CSG3_5__13");
            }
        }
        return NameKey;
    }

    /// <summary>
    /// Fixed captions for the active and passive sections.
    /// </summary>
    private string Onxxx_g3_5_1_2_3_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__14");
    }

    private string Onxxx_g3_5_1_2_3_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__15");
    }

    /// <summary>
    /// The passive slot background follows the same rule as Group_BG, but uses the PSV index.
    /// </summary>
    private string Onxxx_g3_5_1_2_4_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.PSV);
            if (SkillTID > 0)
            {
                NameKey = CSReadOnly.DEF_NAME_UI_1403;
            }
        }

        return NameKey;
    }

    /// <summary>
    /// Returns PSK_ICON from the Skill_Passive table for the PSV skill. An empty slot gives an
    /// empty image name.
    /// </summary>
    private string Onxxx_g3_5_1_2_4_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.PSV);
            if (SkillTID > 0)
            {
                NameKey = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", SkillTID);
            }
        }
        return NameKey;
    }

    /// <summary>
    /// The passive tooltip button is enabled with the value 1f when a PSV skill exists and is
    /// disabled otherwise, for any commander.
    /// </summary>
    private string Onxxx_g3_5_1_2_4_1_0_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.PSV);
            if (SkillTID > 0)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0, false);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// The passive name comes from PSK_NAME without the "Lv" cut that active names get.
    /// </summary>
    private string Onxxx_g3_5_1_2_4_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;

        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.PSV);
            if (SkillTID > 0)
            {
                NameKey = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", SkillTID);
            }
        }

        return NameKey;
    }

    /// <summary>
    /// Shows CSG3_5__16 when the PSV skill id is 0 or less, so this label and the passive name fill
    /// in opposite cases.
    /// </summary>
    private string Onxxx_g3_5_1_2_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string NameKey = string.Empty;
        if (keyValue > 0)
        {
            long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.PSV);
            if (SkillTID <= 0)
            {
                NameKey = CSUtils.GetLocalString("CSG3_5__16");
            }
        }
        return NameKey;
    }

    private string Onxxx_g3_5_1_2_4_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_5__17");
    }
    #endregion

    #region custom function

    /// <summary>
    /// 이 UI를 닫기전의 처리 함수
    /// </summary>
    private void OnCloseUI()
    {
        // Tells g3_1 that the SQUAD window closed, resets g10_5's formation setting, and removes
        // the g3_6 skill tooltip panel that OnPressTooltip may have opened. Each step runs only if
        // its panel is active. This panel deletes itself last, so the steps before it run while it
        // still exists.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (UIM != null)
            {
                ((CSG3_1)UIM).OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
        {
            UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
            if (UIM != null)
            {
                ((CSG10_5)UIM).ResetFormationSetting();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_6"))
        {
            // g3_6 is opened from this panel's tooltip buttons, so it is deleted here so that it
            // does not stay on screen after this panel closes.
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
        }

        // This panel is deleted by its own GameObject name, the same name that InitEventHandler
        // registered with the tooltip manager.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Opens the g3_6 skill panel for the pressed slot. The pressed object must carry a UIContents
    /// component, whose key value is the commander. a_Index is used directly as the skill index,
    /// with 1 to 5 for the active buttons and 6 for the passive one. An empty slot opens nothing.
    /// </summary>
    private void OnPressTooltip(GameObject a_GO, long a_Index)
    {
        UIContents UIC = a_GO.GetComponent<UIContents>();
        long SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(UIC.GetKeyValue(), a_Index);
        if (SkillTID > 0)
        {
            // UIValOpen receives the slot index and commander key, and the returned manager is
            // then given the commander, skill id and index through InitUI.
            UIManager2 UIM = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", a_Index, UIC.GetKeyValue());
            if (UIM != null)
            {
                ((CSG3_6)UIM).InitUI(UIC.GetKeyValue(), SkillTID, a_Index);
            }
        }
    }

    private void OnReleaseTooltip(GameObject a_GO, long a_Index)
    {
    }

    /// <summary>
    /// Places the window for the given display type and decides which background buttons can close
    /// it. Both buttons are enabled first, so a later call starts from the enabled state. Types not
    /// listed in the switch keep both enabled and leave the window where it is. g3_5_1_0_BG and
    /// g3_5_1_0_BG_Sub must exist, because their components are read before any null check.
    /// </summary>
    public void OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE a_Type)
    {
        // 3_5 서브 UI 밖에 누르면 닫히는 UI 적용
        Transform g3_5_1_Window = GetUIGameObject("g3_5_1_Window");
        Transform g3_5_1_0_BG = GetUIGameObject("g3_5_1_0_BG");
        Transform g3_5_1_0_BG_Sub = GetUIGameObject("g3_5_1_0_BG_Sub");

        UIButton g3_5_1_0_BG_Button = g3_5_1_0_BG.GetComponent<UIButton>();
        UIButton g3_5_1_0_BG_Sub_Button = g3_5_1_0_BG_Sub.GetComponent<UIButton>();
        // m_WindowInfoType is stored only when both UIButtons and the window are found. Otherwise
        // the earlier type stays.
        if (g3_5_1_0_BG_Button != null && g3_5_1_0_BG_Sub_Button != null)
        {
            g3_5_1_0_BG_Button.enabled = true;
            g3_5_1_0_BG_Sub_Button.enabled = true;

            if (g3_5_1_Window != null)
            {
                m_WindowInfoType = a_Type;

                switch (m_WindowInfoType)
                {
                    // NONE centres the window and turns off only the main background. The
                    // sub-background still closes the panel.
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.NONE:
                        g3_5_1_Window.localPosition = Vector3.zero;

                        g3_5_1_0_BG_Button.enabled = false;
                        break;
                    // The two squad sides mirror each other at x 268 and x -268, and both turn off
                    // closing by clicking outside.
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_LEFT:
                        g3_5_1_Window.localPosition = new Vector3(268, 0, 0);  
                          
                        g3_5_1_0_BG_Button.enabled = false;
                        g3_5_1_0_BG_Sub_Button.enabled = false;
                        break;
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_RIGHT:
                        g3_5_1_Window.localPosition = new Vector3(-268, 0, 0);  

                        g3_5_1_0_BG_Button.enabled = false;
                        g3_5_1_0_BG_Sub_Button.enabled = false;
                        break;
                    // The USER_INFO and NPC_INFO types hide the exit button. No later call of
                    // OnOpenUI shows it again, so it stays hidden for the life of this panel.
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.USER_INFO:
                        g3_5_1_Window.localPosition = new Vector3(30, 0, 0);

                        Transform g3_5_ExitUIButton_un_used = GetUIGameObject("g3_5_1_1_3_ExitBtn");
                        g3_5_ExitUIButton_un_used.gameObject.SetActive(false);

                        g3_5_1_0_BG_Button.enabled = false;
                        g3_5_1_0_BG_Sub_Button.enabled = false;
                        break;
                    // COMMANDER sits at x 264, slightly left of SQUAD_LEFT's 268, and keeps the
                    // exit button.
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER:
                        g3_5_1_Window.localPosition = new Vector3(264, 0, 0);

                        g3_5_1_0_BG_Button.enabled = false;
                        g3_5_1_0_BG_Sub_Button.enabled = false;
                        break;
                    // NPC_INFO is the only type that also moves the window down, to y -29.
                    case CSEnum.COMMANDER.WINDOW_INFO_TYPE.NPC_INFO:
                        g3_5_1_Window.localPosition = new Vector3(150, -29, 0);

                        Transform uiExitButtonUnused = GetUIGameObject("g3_5_1_1_3_ExitBtn");
                        uiExitButtonUnused.gameObject.SetActive(false);

                        g3_5_1_0_BG_Button.enabled = false;
                        g3_5_1_0_BG_Sub_Button.enabled = false;
                        break;
                    // Any other type leaves the position unchanged and both background buttons
                    // enabled.
                    default:
                        break;
                }                
            }
        }
    }
    #endregion
}
