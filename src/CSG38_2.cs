/*
 * Drives a guild castle mine screen where the resource type and castle id arrive through OnMsg2
 * and toggles pick a floor from 0 to 2. Ten mine slots per floor are drawn from castle silver
 * records held by CSGuildBattleCastleManager. InitUIManager binds named controls to providers that
 * return image names or text, while the slot icon providers set button sprites directly.
 * GetCastleSilverIndex turns floor, slot and resource type into a slot id, and GetIndexMyMine
 * scans that id space so UpdateTab can open on the floor holding the player's own mine. Changing
 * floor or calling UpdateMineState sends update messages that rerun the providers, and clicking a
 * slot opens a detail screen for it.
 */
using System.Collections.Generic;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using UnityEngine;

public class CSG38_2 : CSHUDController
{
    /// <summary>
    /// Key passed to GetData on a castle silver record. The value read back is treated as the slot
    /// owner's account id: above zero means owned, and equal to GetMyAID means owned by the player.
    /// </summary>
    private const long OWNER_AID_KEY = 12304;

    /// <summary>
    /// Set only in OnMsg2. OnClick_g38_2_1_2_Group_Icon and the refresh messages use it, but the
    /// slot draw handlers read SelectCastleTID from the castle manager instead.
    /// </summary>
    private long m_CastleTID;//길드 성 TID

    private long m_CurrentFloor;//0시작

    /// <summary>
    /// Set from OnMsg2's key name. The code branches on 1, 2 and 3, and these pick the background,
    /// title, move label, slot id offset and requested resource.
    /// </summary>
    private long m_ResourceType;

    // =========================================================
    public CSG38_2()
    {
    }
    protected override void OnDestroy()
    {
        Release();
    }

    // 백(취소) 버튼
    public override void OnBackButton()
    {
        // The scene change is requested before base.OnBackButton runs, so the base back handling
        // happens after the switch to the guild world has been asked for.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWORLD);

        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // Each entry maps a control name to a provider that fills it. The provider sets
        // a_ResultType to say whether its string is an image name, a text string, or None when it
        // has already styled the control itself.
        SpecialControlHandler.Add("g38_2_0_BG",							Onxxx_g38_2_0_BG);
        SpecialControlHandler.Add("g38_2_2_2_1_1_Icon",					Onxxx_g38_2_2_2_1_1_Icon);
        SpecialControlHandler.Add("g38_2_2_2_1_2_Label",				Onxxx_g38_2_2_2_1_2_Label);
        SpecialControlHandler.Add("g38_2_2_2_2_1_Icon",					Onxxx_g38_2_2_2_2_1_Icon);
        SpecialControlHandler.Add("g38_2_2_2_2_2_Label",				Onxxx_g38_2_2_2_2_2_Label);
        SpecialControlHandler.Add("g38_2_2_2_3_1_Icon",					Onxxx_g38_2_2_2_3_1_Icon);
        SpecialControlHandler.Add("g38_2_2_2_3_2_Label",				Onxxx_g38_2_2_2_3_2_Label);
        SpecialControlHandler.Add("g38_2_2_6_Title",					Onxxx_g38_2_2_6_Title);
        SpecialControlHandler.Add("g38_2_2_5_MessageBtn",               Onxxx_OnRegisterAlarm);
        // Slot controls use suffixes _0_ to _9_ but their providers pass slot numbers 1 to 10, so
        // the control suffix is always one less than the slot number.
        SpecialControlHandler.Add("g38_2_1_2_0_1_Icon",                 Onxxx_g38_2_1_2_0_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_1_1_Icon",                 Onxxx_g38_2_1_2_1_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_2_1_Icon",                 Onxxx_g38_2_1_2_2_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_3_1_Icon",                 Onxxx_g38_2_1_2_3_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_4_1_Icon",                 Onxxx_g38_2_1_2_4_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_5_1_Icon",                 Onxxx_g38_2_1_2_5_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_6_1_Icon",                 Onxxx_g38_2_1_2_6_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_7_1_Icon",                 Onxxx_g38_2_1_2_7_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_8_1_Icon",                 Onxxx_g38_2_1_2_8_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_9_1_Icon",                 Onxxx_g38_2_1_2_9_1_Icon);
        SpecialControlHandler.Add("g38_2_1_2_0_2_Name",                 Onxxx_g38_2_1_2_0_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_1_2_Name",                 Onxxx_g38_2_1_2_1_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_2_2_Name",                 Onxxx_g38_2_1_2_2_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_3_2_Name",                 Onxxx_g38_2_1_2_3_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_4_2_Name",                 Onxxx_g38_2_1_2_4_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_5_2_Name",                 Onxxx_g38_2_1_2_5_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_6_2_Name",                 Onxxx_g38_2_1_2_6_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_7_2_Name",                 Onxxx_g38_2_1_2_7_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_8_2_Name",                 Onxxx_g38_2_1_2_8_2_Name);
        SpecialControlHandler.Add("g38_2_1_2_9_2_Name",                 Onxxx_g38_2_1_2_9_2_Name);
        SpecialControlHandler.Add("g38_2_3_1_1_1_Name",               Onxxx_g38_2_3_1_1_1_Name);
        SpecialControlHandler.Add("g38_2_3_1_2_1_Name", Onxxx_g38_2_3_1_2_1_Name);
        SpecialControlHandler.Add("g38_2_3_1_3_1_Name",               Onxxx_g38_2_3_1_3_1_Name);
        SpecialControlHandler.Add("g38_2_3_2_0_Name",                       Onxxx_g38_2_3_2_0_Name);
        SpecialControlHandler.Add("g38_2_3_3_1_Label",                    Onxxx_g38_2_3_3_1_Label);
        #region 버튼

        InitButtonHandler();

        #endregion
        #region 토글
        InitToggleHandler();
        #endregion
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Both fields are set before base.OnMsg2 runs, so they already hold the new values during
        // that call.
        m_ResourceType = a_KeyName;	//ResourceType
        m_CastleTID = a_KeyValue;	//성 TID
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    
    #region 버튼
    protected void InitButtonHandler()
    {
        EventButtonAdder("g38_2_2_1_BackBtn",		"OnClick_g38_2_2_1_BackBtn");
        // Each money plus button passes its own fixed number to OnClickMoneyPlus.
        EventButtonAdder("g38_2_2_2_1_3_Btn",		"OnClickMoneyPlus", 100);
        EventButtonAdder("g38_2_2_2_2_3_Btn",		"OnClickMoneyPlus", 20);
        EventButtonAdder("g38_2_2_2_3_3_Btn",		"OnClickMoneyPlus", 40);
        EventButtonAdder("g38_2_2_3_ChatBtn",		"OnClickChatting");
        EventButtonAdder("g38_2_2_4_OptionBtn",		"OnClickOption");
        EventButtonAdder("g38_2_2_5_MessageBtn",    "OnClickMail");
        // Slot buttons send the same slot numbers 1 to 10 as their providers, so clicks and
        // drawing resolve to the same slot id through GetCastleSilverIndex.
        EventButtonAdder("g38_2_1_2_0_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 1);	//하나씩 t Index 보냄.
        EventButtonAdder("g38_2_1_2_1_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 2);
        EventButtonAdder("g38_2_1_2_2_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 3);
        EventButtonAdder("g38_2_1_2_3_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 4);
        EventButtonAdder("g38_2_1_2_4_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 5);
        EventButtonAdder("g38_2_1_2_5_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 6);
        EventButtonAdder("g38_2_1_2_6_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 7);
        EventButtonAdder("g38_2_1_2_7_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 8);
        EventButtonAdder("g38_2_1_2_8_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 9);
        EventButtonAdder("g38_2_1_2_9_1_Icon",		"OnClick_g38_2_1_2_Group_Icon", 10);
        EventButtonAdder("g38_2_3_2_MoveBtn",		"OnClickMoveBtn");
        EventButtonAdder("g38_2_3_3_LobbyBtn",      "OnClickLobbyBtn");
    }
    #endregion
    #region 토글
    protected void InitToggleHandler()
    {
        // 1층 광산 토글
        EventToggleAdder("g38_2_3_1_1_0_BG",		"OnTouch_g38_2_3_1_Group_Toggle", 0);
        // 2층 광산 토글
        EventToggleAdder("g38_2_3_1_2_0_BG",		"OnTouch_g38_2_3_1_Group_Toggle", 1);
        // 3층 광산 토글
        EventToggleAdder("g38_2_3_1_3_0_BG",		"OnTouch_g38_2_3_1_Group_Toggle", 2);
    }
    #endregion

    #region 클릭
    private void OnClick_g38_2_2_1_BackBtn()
    {
        OnBackButton();
    }

    //광산 아이콘 클릭
    private void OnClick_g38_2_1_2_Group_Icon(int a_Index)
    {
        // The slot id depends on the current floor. For example, floor 1, slot 3 and resource type
        // 3 give 1*10+3+2000 = 2013.
        long SilverIndex = GetCastleSilverIndex(a_Index);
        Debug.LogError("Select Silver Index : "+SilverIndex);
        if (SilverIndex > 0)
        {
            // The detail screen receives this screen's m_CastleTID and the slot id.
            // UpdateRemainTime is called only when the open returns a CSG38_7.
            CSG38_7 t_UI = (CSG38_7)TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_7", m_CastleTID, SilverIndex, false);		// 현재 길드에서 유일한 Off Mode인 화면 입니다.
            if (t_UI != null)
            {
                t_UI.UpdateRemainTime();
            }
        }
    }

    private void OnClickMoveBtn()
    {
        //광산 리스트 요청.
        CSEnum.Castle.RESOURCE t_CasleResouceType = CSEnum.Castle.RESOURCE.NONE;

        // Only types 1 and 3 map to a resource. Type 2 and any other value leave NONE, which is
        // still stored and sent.
        if (m_ResourceType == 1)
        {
            t_CasleResouceType = CSEnum.Castle.RESOURCE.IRON;
        }else if (m_ResourceType == 3)
        {
            t_CasleResouceType = CSEnum.Castle.RESOURCE.SILVER;
        }

        // The selected resource type is stored on the manager before the list request goes out, so
        // it is already set when the request is made.
        TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = (int)t_CasleResouceType;

        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1(m_CastleTID);
    }

    private void OnClickLobbyBtn()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    //광산 탭.
    private void OnTouch_g38_2_3_1_Group_Toggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            // The handler acts only when this toggle is on. A toggle being switched off changes
            // nothing, so m_CurrentFloor follows the toggle that is selected.
            if (toggle != null && toggle.value)
            {
                // The toggle parameters are 0, 1 and 2, so m_CurrentFloor stays in that range when
                // set here.
                m_CurrentFloor = (long)a_Param;

                // Redraws the child controls of this screen so the slot icon and name providers
                // rerun with the new floor. Those providers do nothing unless their a_KeyValue is
                // above zero.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, m_ResourceType, m_CastleTID, gameObject.name);
            }
        }
    }

    #endregion
    #region xxx

    #region g38_2
    private string Onxxx_g38_2_0_BG(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string t_Back = string.Empty;
        // Types 1, 2 and 3 each map to a background image. Any other value returns an empty image
        // name.
        if (m_ResourceType == 1)
        {
            t_Back = "BG_GUILDBATTLE_4";
        }
        else if (m_ResourceType == 2)
        {
            t_Back = "BG_GUILDBATTLE_2";
        }
        else if (m_ResourceType == 3)
        {
            t_Back = "BG_GUILDBATTLE_5";
        }

        return t_Back;
    }
    #endregion

    #region g38_2_2_2_MoneyList
    string Onxxx_g38_2_2_2_1_1_Icon(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GOLD);
    }
    string Onxxx_g38_2_2_2_1_2_Label(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {//strText
        a_ResultType = ScriptNameType.StringName;
        string t_Msg = string.Empty;
        long t_Money = CSPlayer.Instance.GetMyGold();
        // A negative amount shows an empty label. Otherwise N0 adds group separators and drops
        // decimals, so 1234567 becomes 1,234,567 in a culture that uses commas.
        if (t_Money >= 0)
        {
            t_Msg = string.Format("{0:N0}", t_Money);
        }
        return t_Msg;
    }
    string Onxxx_g38_2_2_2_2_1_Icon(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
    }
    string Onxxx_g38_2_2_2_2_2_Label(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {//strText
        a_ResultType = ScriptNameType.StringName;
        string t_Msg = string.Empty;
        long t_Silver = CSPlayer.Instance.GetMySilver();
        if (t_Silver >= 0)
        {
            t_Msg = string.Format("{0:N0}", t_Silver);
        }
        return t_Msg;
    }
    string Onxxx_g38_2_2_2_3_1_Icon(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.ORDER);
    }
    string Onxxx_g38_2_2_2_3_2_Label(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {//strText
        a_ResultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }
    #endregion

    #region g38_2_2_6_Title

    /// <summary>
    /// 타이틀
    /// </summary>
    private string Onxxx_g38_2_2_6_Title(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_Title = string.Empty;

        // Types 1 and 2 have their own titles. Every other value, including 0 before OnMsg2 has
        // run, falls through to the third title.
        if (m_ResourceType == 1)
        {
            t_Title = CSUtils.GetLocalString("CSG38_2__1");
        }
        else if (m_ResourceType == 2)
        {
            t_Title = CSUtils.GetLocalString("CSG38_2__2");
        }
        else
        {
            t_Title = CSUtils.GetLocalString("CSG38_2__3");
        }

        return t_Title;
    }

    #endregion

    #region g38_2_1_2_IconList
    private string Onxxx_g38_2_1_2_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 7, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_7_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 8, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_8_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 9, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Icon(a_GO, 10, a_KeyName, a_KeyValue, out a_ResultType, a_Par);

    }
    private string g38_2_1_2_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The result type is None and the return value is always empty, because this provider sets
        // the button sprite itself through SetButtonState.
        a_ResultType = ScriptNameType.None;

        // Drawing is skipped unless the key value is positive. If the record is missing or GetData
        // fails, the icon keeps whatever state it already had.
        if (a_KeyValue > 0)
        {
            long t_SilverIndex = GetCastleSilverIndex(a_Index);
            long t_CastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;

            PlayerData.CSGuildBattleCastleSilver t_GuildBattleCastleSilver = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastleSilver(t_CastleTID, t_SilverIndex);
            long t_OwnerAID = 0;
            if (t_GuildBattleCastleSilver != null && t_GuildBattleCastleSilver.GetData(OWNER_AID_KEY, out t_OwnerAID) == true)
            {
                string t_IconString = string.Empty;
                if (t_OwnerAID > 0)
                {
                    // D2 pads the slot number to two digits, so slot 3 gives Local_Mine_Active_03
                    // and slot 10 gives Local_Mine_Active_10.
                    t_IconString = string.Format("Local_Mine_Active_{0:D2}", a_Index);
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, t_IconString, true);
                }
                else
                {
                    t_IconString = string.Format("Local_Mine_Normal_{0:D2}", a_Index);
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, t_IconString, true);
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_g38_2_1_2_0_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_3_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_4_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_5_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_6_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 7, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_7_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 8, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_8_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 9, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    private string Onxxx_g38_2_1_2_9_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return g38_2_1_2_Group_Name(a_GO, 10, a_KeyName, a_KeyValue, out a_ResultType, a_Par);

    }
    private string g38_2_1_2_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Returns the owner's player name, or an empty string when the key value is not positive,
        // the record or owner key is missing, or the owner id is zero or below.
        a_ResultType = ScriptNameType.StringName;

        string t_StrGuildName = string.Empty;
        if (a_KeyValue > 0)
        {
            long t_SilverIndex = GetCastleSilverIndex(a_Index);
            long t_CastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
            PlayerData.CSGuildBattleCastleSilver t_GuildBattleCastleSilver = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastleSilver(t_CastleTID, t_SilverIndex);
            long t_OwnerAID = 0;
            if (t_GuildBattleCastleSilver != null && t_GuildBattleCastleSilver.GetData(OWNER_AID_KEY, out t_OwnerAID) == true)
            {
                string t_IconString = string.Empty;
                if (t_OwnerAID > 0)
                {
                    long t_MyAID = CSPlayer.Instance.GetMyAID();
                    // When the player owns the slot, the name is prefixed with the green colour
                    // code so it stands out. Other owners get the bare name.
                    if (t_OwnerAID == t_MyAID)
                    {
                        t_StrGuildName = CSReadOnly.LBL_COLOR_HEX_BASE_GREEN;
                    }

                    t_StrGuildName = t_StrGuildName + CSUsersInfo.Instance.GetPlayerName(t_OwnerAID);
                }
            }
        }
        return t_StrGuildName;
    }

    #endregion

    #region g38_2_1_1

    /// <summary>
    /// 이름
    /// </summary>
    private string Onxxx_g38_2_3_1_1_1_Name(GameObject a_GO,long a_KeyName,long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string t_Label = string.Empty;

        // The three floor labels share one format string and differ only in the number passed in,
        // 1 to 3. These numbers are one more than the toggle parameters 0 to 2.
        t_Label = string.Format(CSUtils.GetLocalString("CSG38_2__4"),1);

        return t_Label;
    }

    /// <summary>
    /// 이름
    /// </summary>
    private string Onxxx_g38_2_3_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string t_Label = string.Empty;

        t_Label = string.Format(CSUtils.GetLocalString("CSG38_2__4"), 2);

        return t_Label;
    }

    /// <summary>
    /// 이름
    /// </summary>
    private string Onxxx_g38_2_3_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string t_Label = string.Empty;

        t_Label = string.Format(CSUtils.GetLocalString("CSG38_2__4"), 3);

        return t_Label;
    }

    #endregion


    #region g38_2_3_2

    /// <summary>
    /// Value
    /// </summary>
    string Onxxx_g38_2_3_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string t_Label = string.Empty;

        // Types 1 and 3 get their own move label. Type 2 and any other value leave it empty, which
        // matches OnClickMoveBtn mapping only these two types to a resource.
        if (m_ResourceType == 1)
        {
            t_Label = CSUtils.GetLocalString("CSG38_2__6");
        }
        else if (m_ResourceType == 3)
        {
            t_Label = CSUtils.GetLocalString("CSG38_2__5");
        }
        return t_Label;
    }

    #endregion

    #region g38_2_3_3
    private string Onxxx_g38_2_3_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string t_Label = string.Empty;

        t_Label = CSUtils.GetLocalString("CSG38_2__7");

        return t_Label;
    }

    #endregion

    #endregion

    #region 내부함수
    private PlayerData.CSGuildBattleCastleSilver GetGuildBattleCastleSilver(long a_Index, long a_Floor)
    {
        PlayerData.CSGuildBattleCastleSilver t_GuildBattleCastleSilver = null;



        return t_GuildBattleCastleSilver;
    }

    //해당 아이콘 n층.n-1번째 칸..
    private long GetCastleSilverIndex(long a_Index)
    {
        // Each floor owns a block of ten ids and slots are numbered 1 to 10, so floor 0 covers 1
        // to 10, floor 1 covers 11 to 20, and floor 2 covers 21 to 30. Type 2 adds 1000 and type 3
        // adds 2000; type 1 and other values add nothing. For example, floor 2, slot 10 and type 2
        // give 2*10+10+1000 = 1030.
        long t_SilverIndex =  m_CurrentFloor * 10 + a_Index;

        if (m_ResourceType == 2)
        {
            t_SilverIndex += 1000;
        }
        else if (m_ResourceType == 3)
        {
            t_SilverIndex += 2000;
        }

        return t_SilverIndex;
        
    }

    private long GetCurrentFloor()
    {
        return m_CurrentFloor;
    }

    private long GetIndexMyMine()
    {
        
        // Returns 0 when none of the 30 slots is owned by the player.
        long t_IndexMyGuild = 0;
        //1층~ 3층
        long t_CastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        // Scans the same ids GetCastleSilverIndex produces for floors 0 to 2, with the same
        // per-type offsets, and stops at the first slot the player owns. The returned value has no
        // offset, so it stays in 1 to 30.
        for (int i = 1; i <= 30; i++)
        {
            long t_SilverIndex = i;

            if (m_ResourceType == 2)
            {
                t_SilverIndex += 1000;
            }
            else if (m_ResourceType == 3)
            {
                t_SilverIndex += 2000;
            }

            PlayerData.CSGuildBattleCastleSilver t_GuildBattleCastleSilver = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastleSilver(t_CastleTID, t_SilverIndex);
            long t_OwnerAID;
            if (t_GuildBattleCastleSilver != null && t_GuildBattleCastleSilver.GetData(OWNER_AID_KEY, out t_OwnerAID) == true)
            {
                long t_MyAID = CSPlayer.Instance.GetMyAID();
                if (t_OwnerAID == t_MyAID)
                {
                    t_IndexMyGuild = i;
                    break;
                }
            }
        }

        return t_IndexMyGuild;
    }
    #endregion


    #region 새로고침
    public void UpdateMineState()
    {
        // Sends two refreshes to the g38_2 screen, first the money list and then the children of
        // the slot icon list, so currency amounts and slot icons are redrawn.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_2", UIMessage.UI_UPDATE, m_ResourceType, m_CastleTID, "g38_2_2_2_MoneyList");

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_2", UIMessage.UI_UPDATE_IN_CHILDRENS, m_ResourceType, m_CastleTID, "g38_2_1_2_IconList");

    }

    public void UpdateTab()
    {
        long t_Index = GetIndexMyMine();

        long t_Floor = 0;
        if (t_Index > 0)
        {
            // Turns the base slot number back into a floor. For example, 23 gives (23-1)/10 = 2
            // and 10 gives 0. When the player owns no slot, floor 0 is used.
            t_Floor = (t_Index - 1) / 10;
        }

        // If the floor container or its toggle cannot be found, the method returns without
        // changing the floor.
        Transform g38_2_3_1_FloorUI = GetUIGameObject("g38_2_3_1_FloorUI");

        if (g38_2_3_1_FloorUI == null)
        {
            return;
        }

        // The container's children are expected in floor order, so child 0 holds the toggle for
        // floor 0.
        Transform t_Tran = g38_2_3_1_FloorUI.GetChild((int)t_Floor);

        if (t_Tran == null )
        {
            return;
        }

        UIToggle toggle = t_Tran.GetComponentInChildren<UIToggle>();

        if (toggle == null)
        {
            return;
        }

        toggle.value = true;

        // The toggle handler is called directly after the toggle is turned on. Because the toggle
        // is now on, the handler sets m_CurrentFloor to this floor and sends the redraw.
        OnTouch_g38_2_3_1_Group_Toggle((int)t_Floor, toggle.gameObject);
    }
    #endregion
}
