/*
 * Drives a Unity popup that shows one commander's details: portrait, grade sprites, enchant level,
 * name, level, type, three stat values, a Mos icon, five active skill slots and one passive skill
 * slot. InitUIManager maps prefab control names to handler methods in SpecialControlHandler. Each
 * handler gets a key value and a KeyVar, returns a sprite name or a text, and sets resultType so
 * the base class knows how to apply that string. The handlers use the key value either as the key
 * of a commander the player owns, read through CSPlayer and CSCMDBasicInfo, or as a row key into
 * the CSV tables. OnMsg2 stores the incoming commander id in m_CMDUID, and the skill toggles and
 * slot buttons use it to send skill option packets and to open or refresh the "g3_6" skill window.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class CSG10_7 : UIManager2
{
    /// <summary>
    /// Window position type passed to SetWindowPos on the CSG10_8 skill window each time the slot
    /// buttons open that window.
    /// </summary>
    private long mWindowPosType;
    /// <summary>
    /// Commander id taken from the last OnMsg2 call, and 0 before any message arrives. It is the id
    /// sent in skill option packets, the id checked for auto-use in the check background handler,
    /// and the value passed when the skill window "g3_6" is opened or refreshed.
    /// </summary>
    private long m_CMDUID = 0L;
    
    /// <summary>
    /// Release runs first; then the "g3_6" skill window this popup opens is deleted, so it does not
    /// stay open after this popup is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
    }

    /// <summary>
    /// The base setup runs before any handlers are added. Each key must match a control name in the
    /// prefab exactly. Handler names do not follow the same numbering (control 6_5_0_Grid is served
    /// by Onxxx_g10_7_1_2_1_2_Grid), so rename a key only together with its prefab control.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();
        
        // Grade sprites and enchant text for the portrait area.
        SpecialControlHandler.Add("g10_7_1_2_6_5_0_Grid", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_1_2_Grid));
        SpecialControlHandler.Add("g10_7_1_2_6_6_Enchant", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_7_6_Enchant));
        SpecialControlHandler.Add("g10_7_1_2_1_0_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_2_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_1_1_Level", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_2_2_Level));

        // Static localized labels, followed by the type text and the three stat value texts.
        SpecialControlHandler.Add("g10_7_1_2_8_0_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_9_0_Label));
        SpecialControlHandler.Add("g10_7_1_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_1_Label));
        SpecialControlHandler.Add("g10_7_1_2_2_2_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_2_2_Label));
        SpecialControlHandler.Add("g10_7_1_2_2_4_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_3_Label));
        
        SpecialControlHandler.Add("g10_7_1_2_8_1_Type", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_9_0_Type));
        SpecialControlHandler.Add("g10_7_1_2_2_1_Ability", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_1_Ability));
        SpecialControlHandler.Add("g10_7_1_2_2_3_Ability", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_2_Ability));
        SpecialControlHandler.Add("g10_7_1_2_2_5_Ability", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_3_Ability));

        // Mos icon and the three stat captions.
        SpecialControlHandler.Add("g10_7_1_2_6_1_Mos", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_7_1_Mos));
        SpecialControlHandler.Add("g10_7_1_2_6_2_1_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_6_2_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_6_3_1_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_6_3_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_6_4_1_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_6_4_1_Name));
        // These value controls reuse the three Ability handlers, so each value row shows the same
        // number as the matching ability text above.
        SpecialControlHandler.Add("g10_7_1_2_6_2_2_Value", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_1_Ability));
        SpecialControlHandler.Add("g10_7_1_2_6_3_2_Value", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_2_Ability));
        SpecialControlHandler.Add("g10_7_1_2_6_4_2_Value", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_3_Ability));
        // The portrait control is served by the full body illustration handler, which returns a
        // CSV sprite name.
        SpecialControlHandler.Add("g10_7_1_2_6_0_Portrait", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_7_FBody));

        // Active skill section holding slots 4 and 5. Controls under 3_1_0 go to wrappers that
        // pass slot 4, and controls under 3_1_1 go to wrappers that pass slot 5.
        SpecialControlHandler.Add("g10_7_1_2_3_0_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_3_2_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_3_2_Label));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_3_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_3_1_Check", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_3_1_Check));
        SpecialControlHandler.Add("g10_7_1_2_3_1_0_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_1_4_Name));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_3_1_Check", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_3_1_Check));
        SpecialControlHandler.Add("g10_7_1_2_3_1_1_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_2_4_Name));
        
        // Active skill section holding slots 1 to 3. Controls 9_1_0, 9_1_1 and 9_1_2 go to
        // wrappers that pass slots 1, 2 and 3.
        SpecialControlHandler.Add("g10_7_1_2_9_0_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_3_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_3_1_Check", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_3_1_Check));
        SpecialControlHandler.Add("g10_7_1_2_9_1_0_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_1_4_Name));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_3_1_Check", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_3_1_Check));
        SpecialControlHandler.Add("g10_7_1_2_9_1_1_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_2_4_Name));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_3_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_3_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_3_1_Check", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_3_1_Check));
        SpecialControlHandler.Add("g10_7_1_2_9_1_2_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_10_2_3_4_Name));
        
        // Passive slot 6. Only its name, BG, Icon, Btn and Name controls are registered here, and
        // it has no check toggle.
        SpecialControlHandler.Add("g10_7_1_2_4_0_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_5_1_Name));
        SpecialControlHandler.Add("g10_7_1_2_4_2_Label", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_4_2_Label));
        SpecialControlHandler.Add("g10_7_1_2_4_1_0_0_BG", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_5_2_1_0_BG));
        SpecialControlHandler.Add("g10_7_1_2_4_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_5_2_1_1_Icon));
        SpecialControlHandler.Add("g10_7_1_2_4_1_0_2_Btn", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_5_2_1_2_Btn));
        SpecialControlHandler.Add("g10_7_1_2_4_1_0_4_Name", new ProcessSpecialControlFn(Onxxx_g10_7_1_2_5_2_1_4_Name));

        // Click and toggle events are wired after the special control handlers have been added.
        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// EventButtonAdder names the target method by string, so a renamed method must also be renamed
    /// here. The trailing integer reaches OnClick_g10_7_1_2_Group_Btn as a_Index and matches the
    /// slot number the wrappers pass to GetSkillTID. For example, the button under 3_1_0 sends 4,
    /// the same slot its BG and Icon show.
    /// </summary>
    protected void InitButtonHandler()
    {
        // The exit button takes no parameter.
        EventButtonAdder("g10_7_1_1_3_ExitBtn", "OnClick_g10_7_1_1_3_ExitBtn");
        EventButtonAdder("g10_7_1_2_9_1_0_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 1);
        EventButtonAdder("g10_7_1_2_9_1_1_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 2);
        EventButtonAdder("g10_7_1_2_9_1_2_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 3);
        EventButtonAdder("g10_7_1_2_3_1_0_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 4);
        EventButtonAdder("g10_7_1_2_3_1_1_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 5);
        EventButtonAdder("g10_7_1_2_4_1_0_2_Btn", "OnClick_g10_7_1_2_Group_Btn", 6);
    }

    /// <summary>
    /// Only the five active slots get auto-use toggles. The integer becomes a_Param in
    /// OnTouchSkillToggle, and GetSaveSkillParamName turns it into the parameter name sent to the
    /// server.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g10_7_1_2_9_1_0_3_0_BG", "OnTouchSkillToggle", 1);
        EventToggleAdder("g10_7_1_2_9_1_1_3_0_BG", "OnTouchSkillToggle", 2);
        EventToggleAdder("g10_7_1_2_9_1_2_3_0_BG", "OnTouchSkillToggle", 3);
        EventToggleAdder("g10_7_1_2_3_1_0_3_0_BG", "OnTouchSkillToggle", 4);
        EventToggleAdder("g10_7_1_2_3_1_1_3_0_BG", "OnTouchSkillToggle", 5);
    }

    /// <summary>
    /// The id is stored before the base call, so anything the base processing triggers already
    /// reads the new commander id through m_CMDUID.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        m_CMDUID = VarKeyValue;
        
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Handles a click on an active slot's auto-use toggle. It sends the new option for slot
    /// a_Param to the server. If the skill window "g3_6" is open on the same slot, it also copies
    /// the toggle state onto that window's auto-skill button. Nothing happens if the GameObject or
    /// its UIToggle is missing.
    /// </summary>
    private void OnTouchSkillToggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                // m_CMDUID identifies the commander, so OnMsg2 must have set it before any toggle
                // is clicked.
                long CmdID = m_CMDUID;
                // Turns slot number 1 to 5 into the parameter name stored on the server for that
                // slot.
                long SkillParmName = CSCMDBasicInfo.Instance.GetSaveSkillParamName(a_Param);
                // The value sent is the inverse of the toggle's state. This matches
                // Onxxx_g10_7_1_2_4_2_Group_CheckBG, which shows a skill set to auto-use with its
                // toggle off.
                bool Value = !toggle.value;
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3(CmdID, SkillParmName, Value);
                
                
                // G10_8 창이 켜져있을 때 예외처리
                // 보유 중인 스킬창이 열려있을 경우 패시브 스킬 이외에 G10_7 자동스킬 UI 그룹에 변경이 일어나면 G10_8창의 자동스킬 버튼 이미지를 변경해준다.
                if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
                {
                    // A direct cast is used, so the manager registered as "g3_6" must be a
                    // CSG10_8, or the cast throws InvalidCastException.
                    CSG10_8 child = (CSG10_8)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_6");
                    long SkillType = child.Skilltype; //g10_8_1_2_3_0_0_BG 자동스킬 버튼 연동 처리
                    // The copy happens only when the child window shows the clicked slot. For
                    // example, clicking the slot 2 toggle while the window shows slot 3 returns
                    // here, and the packet has already been sent.
                    if (a_Param != SkillType)
                    {
                        return;
                    }
                    
                    // The child's button is found by its control name inside "g3_6". Its toggle is
                    // turned on or off to match this toggle's current value.
                    GameObject SkillBTN = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g3_6", "g10_8_1_2_3_0_0_BG");
                    UIToggle tSkillBTN = SkillBTN.GetComponent<UIToggle>();
                    if (toggle.value == true)
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOn(tSkillBTN);
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOff(tSkillBTN);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the detail flow. If the formation window "g10_5" exists, it is reset first, and then
    /// the "g3_6" and "g3_5" windows are deleted if present. Each step checks for its window, so
    /// the handler still works when any of them is closed.
    /// </summary>
    private void OnClick_g10_7_1_1_3_ExitBtn()
    {
        UIManager2 CSG10_5Script = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
        if (CSG10_5Script != null)
        {
            // 기존 캐릭터 데이터로 되돌리기 (리렌더 전)
            ((CSG10_5)CSG10_5Script).ResetFormationSetting();
        }
        
        // The skill window is removed before "g3_5", so the child is not left behind.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
        }
    }

    /// <summary>
    /// Shows skill slot a_Index in the skill window. If "g3_6" is already open, it is sent an
    /// update message with the slot and commander id and is not reopened. Otherwise it is opened
    /// with those values and then positioned. For example, clicking the slot 4 button while the
    /// window is closed opens "g3_6" with index 4 and the current m_CMDUID.
    /// </summary>
    private void OnClick_g10_7_1_2_Group_Btn(int a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
        {
            // UI_UPDATE_IN_CHILDRENS carries the slot as the variable name and m_CMDUID as the
            // value, the same pair UIValOpen gets below, so an open window can switch slot or
            // commander in place.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_6", UIMessage.UI_UPDATE_IN_CHILDRENS, a_Index, m_CMDUID, "g3_6");
            return;
        }

        // Opens "g3_6" with slot a_Index and the current commander id.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", a_Index, m_CMDUID, false);
        
        // The manager is read after UIValOpen so that it refers to the window just created, and it
        // is null-checked before the position is set.
        CSG10_8 Script = (CSG10_8)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_6");

        if (Script != null)
        {
            Script.SetWindowPos(mWindowPosType);
        }
    }

    // 창의 활성화 위치를 달리한다.
    string Onxxx_g10_7_1_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Places the popup from the key pair and returns no display string (resultType None).
        resultType = ScriptNameType.None;

        // A key value of 0 or less leaves the position as it is. A KeyVar other than 0 or 1 also
        // leaves it unchanged.
        if (keyValue > 0L)
        {
            if (KeyVar == 0) //운장아이콘으로 진입
            {
                // From a commander icon, an owned commander puts the popup at x = 288 and any
                // other at x = -288, both at y = 22.
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    cgo.transform.localPosition = new Vector3(288.0f, 22.0f, 0.0f);
                }
                else
                {
                    cgo.transform.localPosition = new Vector3(-288.0f, 22.0f, 0.0f);
                }
            }
            else if (KeyVar == 1) //진형편성으로 진입
            {
                // Formation entry centres the popup horizontally at y = -22.
                cgo.transform.localPosition = new Vector3(0.0f, -22.0f, 0.0f);
            }
        }
        
        return string.Empty;
    }
    
    // 일러스트 넣기
    string Onxxx_g10_7_1_2_7_FBody(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the portrait sprite name, taken from the CMD_PORTRAIT_FR column of the
        // CommanderTID table. For an owned commander, the row key is the template id from
        // GetCMD_TID. Otherwise keyValue itself is used as the row key.
        resultType = ScriptNameType.ImageName;
        string UIName = string.Empty;
        
        if (keyValue > 0L)
        {
            if (CSPlayer.Instance.GetCommander(keyValue) != null)
            {
                // 나에게 있는 운장인 경우
                long CMDTID = CSPlayer.Instance.GetCMD_TID(keyValue);
                // A template id of 0 leaves the name empty, so no portrait image is set.
                if (CMDTID != 0L)
                {
                    UIName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", CMDTID);
                }
            }
            else
            {
                long TroopsTID = 0L;
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5") == true)
                {
                    UIManager2 CSG10_5Script = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                    if (CSG10_5Script != null)
                    {
                        TroopsTID = ((CSG10_5)CSG10_5Script).m_TroopsTID;
                    }
                }
                
                if (keyValue != 0L)
                {
                    // For a commander the player does not own, keyValue is read directly as a
                    // CommanderTID row key.
                    UIName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", keyValue);
                }
            }
        }
        
        return UIName;
    }

    string Onxxx_g10_7_1_2_1_2_Grid(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Rebuilds the grade sprite row on the grid control and returns no string (resultType
        // None). The grid is refreshed only when keyValue is positive and the control has a
        // UIGrid.
        resultType = ScriptNameType.None;
        string UIName = string.Empty;
        
        if (keyValue > 0L)
        {
            UIGrid tGrid = cgo.GetComponent<UIGrid>();
            if (tGrid != null)
            {
                // The old sprites are removed first, so repeated refreshes do not pile up more
                // sprites.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);

                long GradeLvl = 0L;
                long Star = 0L;

                // An owned commander uses its current grade and awakening count. Otherwise the
                // grade comes from CMD_GRADE in the CommanderTID table and Star stays 0.
                if (CSPlayer.Instance.GetCommander(keyValue) != null)
                {
                    GradeLvl = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                    Star = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
                }
                else
                {
                    // 단계
                    GradeLvl = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
                }

                // Cell width and sprite size are set before the sprites are added. Setting
                // repositionNow afterwards makes the NGUI grid lay out the new children on its
                // next update.
                tGrid.cellWidth = 10.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, GradeLvl, GradeLvl, Star, new Vector2(14, 14), 8);
                tGrid.repositionNow = true;
            }
        }

        return UIName;
    }

    // 강화 수치를 넣음.
    string Onxxx_g10_7_1_2_7_6_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the enchant text only for an owned commander whose enchant level is above 0. For
        // example, level 3 gives "+3", while level 0 or a commander not owned gives an empty
        // string.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long enchant = 0;
            // 나에게 있는 운장인 경우
            if (CSPlayer.Instance.GetCommander(keyValue) != null)
            {
                enchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
                if (enchant > 0)
                {
                    Name = "+";
                    Name += enchant.ToString();
                }
            }
        }
        
        return Name;
    }
    
    string Onxxx_g10_7_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the commander name. With KeyVar 1, or when the commander is owned, the name
        // comes from GetCMDName using keyValue as the commander key. Otherwise GetCMDName_BYTID is
        // used, with keyValue treated as a template id.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                // 보유 운장 변경일 때 리렌더되는 곳
                Name = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Name = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
                }
                else
                {
                    long PlayerTroopsTID = 0L;
                    
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5") == true)
                    {
                        UIManager2 CSG10_5Script = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                        if (CSG10_5Script != null)
                        {
                            PlayerTroopsTID = ((CSG10_5)CSG10_5Script).m_TroopsTID;
                        }
                    }
                    Name = CSCMDBasicInfo.Instance.GetCMDName_BYTID(keyValue);
                }
            }
        }
        
        return Name;
    }
    
    string Onxxx_g10_7_1_2_2_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the level text in the form "Lv. " plus the number, for example level 25 gives
        // "Lv. 25". KeyVar 1 or an owned commander reads GetCMDLevel. Otherwise the level comes
        // from CMD_LV in the CommanderTID table.
        resultType = ScriptNameType.StringName;
        string Level = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                // 보유 운장 변경일 때 리렌더되는 곳
                long Lv = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
                Level = "Lv. " + Lv;
            }
            else
            {
                // 나에게 있는 운장인 경우
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    long Lv = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
                    Level = "Lv. " + Lv;
                }
                else
                {
                    long PlayerTroopsTID = 0L;
                    
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5") == true)
                    {
                        UIManager2 CSG10_5Script = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
                        if (CSG10_5Script != null)
                        {
                            PlayerTroopsTID = ((CSG10_5)CSG10_5Script).m_TroopsTID;
                        }
                    }

                    // This covers a commander the player does not own, whose level comes from the
                    // table row keyed by keyValue.
                    long Lv = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV", keyValue);
                    Level = "Lv. " + Lv;
                }
            }
        }
        
        return Level;
    }

    string Onxxx_g10_7_1_2_9_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Static localized label. The keys are not checked, so the text appears even when no
        // commander is given.
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__1");
    }
    
    string Onxxx_g10_7_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__2");
    }

    string Onxxx_g10_7_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__3");
    }

    string Onxxx_g10_7_1_2_3_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__4");
    }

    string Onxxx_g10_7_1_2_9_0_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the localized type text. TypeIdx is read from CMD_TYPE_TMOS in the Commander
        // table, not CommanderTID. The row key is the owned commander's template id or, for a
        // commander not owned, keyValue.
        resultType = ScriptNameType.StringName;
        string Type = string.Empty;
        long TypeIdx = 0L;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    long CMDTID = commander.GetCMD_TID();
                    TypeIdx = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", CMDTID);
                }
            }
            else
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        long CMDTID = commander.GetCMD_TID();
                        TypeIdx = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", CMDTID);
                    }
                }
                else
                {
                    TypeIdx = CSVDataParser.Instance.GetIntData("Commander", "CMD_TYPE_TMOS", keyValue);
                }
            }
        }

        // Type index 1 to 5 selects localized keys CSG10_7__5 to CSG10_7__9; for example 3 gives
        // CSG10_7__7. Any other index, including 0 when no lookup ran, returns an empty string.
        if (TypeIdx == 1L)
        {
            Type = CSUtils.GetLocalString("CSG10_7__5");
        }
        else if (TypeIdx == 2L)
        {
            Type = CSUtils.GetLocalString("CSG10_7__6");
        }
        else if (TypeIdx == 3L)
        {
            Type = CSUtils.GetLocalString("CSG10_7__7");
        }
        else if (TypeIdx == 4L)
        {
            Type = CSUtils.GetLocalString("CSG10_7__8");
        }
        else if (TypeIdx == 5L)
        {
            Type = CSUtils.GetLocalString("CSG10_7__9");
        }

        return Type;
    }

    string Onxxx_g10_7_1_2_6_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Fixed caption for the first stat row. Like the other two captions, it ignores the keys.
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__10");
    }

    string Onxxx_g10_7_1_2_6_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__11");
    }

    string Onxxx_g10_7_1_2_6_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG10_7__12");
    }
    
    string Onxxx_g10_7_1_2_3_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the first stat as text. An owned commander gives the value of commander variable
        // 106 (KeyVar 1 needs only GetCommander to succeed). A commander not owned gives the
        // CMD_STR column of the Commander table. A missing commander or a key of 0 or less returns
        // an empty string.
        resultType = ScriptNameType.StringName;
        string Param = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    Param += commander.GetVarValue(106L).ToString();
                }
            }
            else
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        Param += commander.GetVarValue(106L).ToString();
                    }
                }
                else
                {
                    Param += CSVDataParser.Instance.GetStringData("Commander", "CMD_STR", keyValue);
                }
            }
        }
        
        return Param;
    }

    string Onxxx_g10_7_1_2_3_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Same flow as the first stat handler, using commander variable 108 and the CMD_INT
        // column. The controls named with 2_3 and 6_3_2 both use this handler.
        resultType = ScriptNameType.StringName;
        string Param = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    Param += commander.GetVarValue(108L).ToString();
                }
            }
            else
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        Param += commander.GetVarValue(108L).ToString();
                    }
                }
                else
                {
                    Param += CSVDataParser.Instance.GetStringData("Commander", "CMD_INT", keyValue);
                }
            }
        }
        
        return Param;
    }
    
    string Onxxx_g10_7_1_2_3_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Same flow again, with commander variable 107 and the CMD_WIL column. The variable ids do
        // not follow the control order (106, 108, 107), so keep each id paired with its column
        // when editing.
        resultType = ScriptNameType.StringName;
        string Param = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    Param += commander.GetVarValue(107L).ToString();
                }
            }
            else
            {
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        Param += commander.GetVarValue(107L).ToString();
                    }
                }
                else
                {
                    Param += CSVDataParser.Instance.GetStringData("Commander", "CMD_WIL", keyValue);
                }
            }
        }
        
        return Param;
    }
    
    string Onxxx_g10_7_1_2_7_1_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the Mos icon sprite name from MOS_ICON in the Mos table. For an owned commander,
        // the Mos TID comes from data id 125. The name is used only when that TID is positive and
        // the lookup is not empty, otherwise an empty string is returned.
        resultType = ScriptNameType.ImageName;
        string MosName = string.Empty;
        
        if (keyValue > 0L)
        {
            if (KeyVar == 1L)
            {
                Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    long MosTID;
                    commander.GetData(125L, out MosTID);
                    if (MosTID > 0)
                    {
                        string MosName2 = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", MosTID);
                        if (string.IsNullOrEmpty(MosName2) == false)
                        {
                            MosName = MosName2;
                        }
                    }
                }
            }
            else
            {
                // 나에게 있는 운장인 경우
                if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
                {
                    Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        long MosTID;
                        commander.GetData(125L, out MosTID);
                        if (MosTID > 0)
                        {
                            string MosName2 = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", MosTID);
                            if (string.IsNullOrEmpty(MosName2) == false)
                            {
                                MosName = MosName2;
                            }
                        }
                    }
                }
                else
                {
                    // For a commander not owned, the Mos TID comes from CMD_CUR_TMOS in the
                    // CommanderTID row keyed by keyValue. The icon lookup result is returned
                    // without the positive TID check of the owned path.
                    long TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
                    MosName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", TID);
                }
            }
        }
        
        return MosName;
    }

    string Onxxx_g10_7_1_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Heading for the slot 4 and 5 active skill section. It is shown only when a commander key
        // is present.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            Name = CSUtils.GetLocalString("CSG10_7__13");
        }

        return Name;
    }
    
    string Onxxx_g10_7_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns CSG10_7__14 only when both slot 4 and slot 5 have skill TID 0. For example, slot
        // 4 = 0 and slot 5 nonzero returns an empty string, so the notice is hidden.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long SkillTID1 = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, 4L);
            long SkillTID2 = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, 5L);
            if (SkillTID1 == 0L && SkillTID2 == 0L)
            {
                Name = CSUtils.GetLocalString("CSG10_7__14");
            }
        }

        return Name;
    }

    string Onxxx_g10_7_1_2_4_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Slot wrapper: the control under 3_1_0 maps to slot 4 through the shared active-slot
        // helpers. The next five wrappers do the same for Icon, Btn, check BG, check icon and
        // name.
        return Onxxx_g10_7_1_2_4_2_Group_BG(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Icon(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_4_2_1_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Btn(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckBG(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_1_3_1_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckIcon(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Name(cgo, 4L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_4_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The same six wrappers for slot 5, matching the controls under 3_1_1.
        return Onxxx_g10_7_1_2_4_2_Group_BG(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Icon(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_4_2_2_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Btn(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckBG(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_2_3_1_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckIcon(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_4_2_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Name(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_4_2_Group_BG(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shared frame sprite for an active slot. It returns DEF_NAME_UI_1403 when slot a_Index
        // has a skill TID above 0, and an empty string otherwise. KeyVar and xxxPar are unused by
        // this and the other group helpers.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                ImgName = CSReadOnly.DEF_NAME_UI_1403;
            }
        }

        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_4_2_Group_Icon(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the skill's icon sprite from ASK_ICON in the Skill_Active table, or an empty
        // string for an empty slot.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                ImgName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", TID);
            }
        }

        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_4_2_Group_Btn(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Works only as a side effect: it enables the slot's UIButton when the slot has a skill
        // and disables it otherwise, then returns an empty string with resultType None. With no
        // key or no UIButton, the button is left as it was.
        resultType = ScriptNameType.None;
        string BtnName = string.Empty;
        
        if (keyValue > 0L)
        {
            UIButton tBtn = cgo.GetComponent<UIButton>();
            if (tBtn != null)
            {
                long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
                if (TID > 0L)
                {
                    tBtn.enabled = true;
                }
                else
                {
                    tBtn.enabled = false;
                }
            }
        }
        
        return BtnName;
    }
    
    string Onxxx_g10_7_1_2_4_2_Group_CheckBG(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Sets up an active slot's auto-use toggle. For an owned commander with a skill in the
        // slot, it returns sprite "UI_1002". The toggle is turned off when auto-use is on for
        // m_CMDUID and on when it is off, the inverse that OnTouchSkillToggle undoes when it sends
        // !toggle.value.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            // 나에게 있는 운장인 경우
            if (CSPlayer.Instance.GetCommander(keyValue) != null)
            {
                long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
                UIToggle tToggle = cgo.GetComponent<UIToggle>();

                if (TID > 0L)
                {
                    ImgName = "UI_1002";
                    
                    if (CSCMDBasicInfo.Instance.IsAutoUseSkill(m_CMDUID, a_Index) == true)
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOff(tToggle);
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOn(tToggle);
                    }
                }
            }
            
            // This second check uses IsMyChampion, not GetCommander. A commander not owned gets
            // its BoxCollider disabled so the toggle cannot be clicked, and the parent UIWidget is
            // dimmed to alpha 0.5.
            if (CSPlayer.Instance.IsMyChampion(keyValue) == false)
            {
                // 남에 체험판 수치는 비활성화 상태임.
                BoxCollider tCollider = cgo.GetComponent<BoxCollider>();
                tCollider.enabled = false;
                UIWidget tWidget = cgo.transform.parent.GetComponent<UIWidget>();
                tWidget.alpha = 0.5f;
            }
        }

        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_4_2_Group_CheckIcon(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Check mark handler with resultType None. The string it hands back ends up as "UI_1087".
        resultType = ScriptNameType.None;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            // 나에게 있는 운장인 경우
            if (CSPlayer.Instance.IsMyChampion(keyValue) == true)
            {
                long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);

                if (TID > 0L)
                {
                    if (CSCMDBasicInfo.Instance.IsAutoUseSkill(keyValue, a_Index) == true)
                    {
                        ImgName = "UI_1087";
                    }
                }
            }
        }

        ImgName = "UI_1087";
        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_4_2_Group_Name(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the skill name from ASK_NAME in the Skill_Active table through GetKoreanName, or
        // an empty string when the slot is empty or no key is given.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                Name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", TID);
            }
        }
        
        return Name;
    }
    
    string Onxxx_g10_7_1_2_10_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Heading for the slot 1 to 3 section, shown only when a commander key is present.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            Name = CSUtils.GetLocalString("CSG10_7__15");
        }

        return Name;
    }
    
    string Onxxx_g10_7_1_2_10_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Slot 1 wrappers, for the controls under 9_1_0. The blocks that follow pass slot 2
        // (controls under 9_1_1) and slot 3 (controls under 9_1_2) to the same helpers.
        return Onxxx_g10_7_1_2_4_2_Group_BG(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Icon(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_1_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Btn(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckBG(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_10_2_1_3_1_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckIcon(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Name(cgo, 1L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_10_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Slot 2 wrappers.
        return Onxxx_g10_7_1_2_4_2_Group_BG(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Icon(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_2_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Btn(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckBG(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_10_2_2_3_1_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckIcon(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Name(cgo, 2L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_10_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Slot 3 wrappers.
        return Onxxx_g10_7_1_2_4_2_Group_BG(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Icon(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_3_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Btn(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_3_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckBG(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_3_3_1_Check(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_CheckIcon(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_10_2_3_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_4_2_Group_Name(cgo, 3L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Heading for the passive slot section, shown only when a commander key is present.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            Name = CSUtils.GetLocalString("CSG10_7__16");
        }

        return Name;
    }
    
    string Onxxx_g10_7_1_2_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns CSG10_7__17 only when slot 6 has skill TID 0. Otherwise it returns an empty
        // string.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long SkillTID1 = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, 6L);
            if (SkillTID1 == 0L)
            {
                Name = CSUtils.GetLocalString("CSG10_7__17");
            }
        }

        return Name;
    }
    
    string Onxxx_g10_7_1_2_5_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Passive slot wrappers pass slot 6 to the passive helpers, which read the Skill_Passive
        // table instead of Skill_Active.
        return Onxxx_g10_7_1_2_5_2_Group_BG(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Icon(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_1_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Btn(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_5_2_1_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Level(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Name(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_5_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // These wrappers pass slot 5 to the passive helpers, so the slot 5 skill TID is looked up
        // in Skill_Passive.
        return Onxxx_g10_7_1_2_5_2_Group_BG(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Icon(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_5_2_2_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Btn(cgo, 5L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_BG(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Icon(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g10_7_1_2_5_2_3_2_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_g10_7_1_2_5_2_Group_Btn(cgo, 6L, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g10_7_1_2_5_2_Group_BG(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Frame sprite for a passive slot, returned under the same rule as the active frame:
        // DEF_NAME_UI_1403 when the slot TID is above 0.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                ImgName = CSReadOnly.DEF_NAME_UI_1403;
            }
        }

        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_5_2_Group_Icon(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Icon sprite from PSK_ICON in the Skill_Passive table, read with GetStringData, not
        // GetCSVData as the active icon is.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                ImgName = CSVDataParser.Instance.GetStringData("Skill_Passive", "PSK_ICON", TID);
            }
        }

        return ImgName;
    }

    string Onxxx_g10_7_1_2_5_2_Group_Btn(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Enables or disables the passive slot's UIButton depending on whether the slot has a
        // skill. It reports resultType ImageName but always returns an empty string.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        
        if (keyValue > 0L)
        {
            UIButton tBtn = cgo.GetComponent<UIButton>();
            if (tBtn != null)
            {
                long Value = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
                if (Value > 0L)
                {
                    tBtn.enabled = true;
                }
                else
                {
                    tBtn.enabled = false;
                }
            }
        }
        
        return ImgName;
    }
    
    string Onxxx_g10_7_1_2_5_2_Group_Level(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the PSK_LV value of the slot's passive skill as a string, or an empty string for
        // an empty slot.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                Name = "Lv.";
                Name = CSVDataParser.Instance.GetStringData("Skill_Passive", "PSK_LV", TID);
            }
        }
        
        return Name;
    }
    
    string Onxxx_g10_7_1_2_5_2_Group_Name(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Reads the name in two steps. PSK_NAME holds a string id, not text, and that id is the
        // row key into the STR_STRING_KR column of the String table. For example, a PSK_NAME of
        // 5001 returns the text of String row 5001.
        resultType = ScriptNameType.StringName;
        string Name = string.Empty;
        
        if (keyValue > 0L)
        {
            long TID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, a_Index);
            if (TID > 0L)
            {
                long StrID = CSVDataParser.Instance.GetIntData("Skill_Passive", "PSK_NAME", TID);
                Name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", StrID);
            }
        }
        
        return Name;
    }
    
    string Onxxx_g10_7_1_2_6_RenderTexture(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns an empty string with resultType None for any key.
        resultType = ScriptNameType.None;
        
        if (keyValue > 0L)
        {
        }
        
        return string.Empty;
    }
}
