/*
 * Drives a guild roster window that lists a guild's applicants and, unless filtered out, its
 * members, with per-row labels and role-dependent action buttons. InitUI stores the guild ID and
 * asks for a redraw. UpdateGridControls then fills the grid with one row per account ID. The row
 * handlers registered in InitUIManager receive that ID as keyValue and build names, dates and
 * icons, or show, hide and disable buttons by comparing the local player's duty with the row's.
 * Click handlers read the same ID back from the row's UIContents and either send guild requests or
 * open other windows.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public class CSG1_19 : UIManager2
{
    /// <summary>
    /// Guild whose data every row handler and the count label look up through Find_Guild; set only
    /// by InitUI, so it holds 0 until InitUI has run.
    /// </summary>
    private long mGuildID;

    /// <summary>
    /// List filter passed to UpdateGrid: 1 shows applicants only, 0 shows applicants followed by
    /// members. RefreshUI reuses it so a refresh keeps the current filter.
    /// </summary>
    private long mToggleState;

    public CSG1_19()
    {
    }
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Each key names a control in the prefab, and the paired callback returns its text or image
    /// name. The resultType each callback sets (StringName, ImageName or None) marks what the
    /// returned string is. Callbacks with None act only on the control itself by showing, hiding or
    /// disabling it.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_19_1_0_Label", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_19_3_MemberCount", Onxxx_MemberCountLabel);

        SpecialControlHandler.Add("g1_19_6_0_Label", Onxxx_SubTitleLabel);
        SpecialControlHandler.Add("g1_19_4_1_Label", Onxxx_ToggleLabel);

        SpecialControlHandler.Add("g1_19_2_0_0_0_Icon", Onxxx_MemberIcon);
        SpecialControlHandler.Add("g1_19_2_0_0_1_Level", Onxxx_MemberLevelLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_2_Name", Onxxx_MemberNameLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_3_Duty", Onxxx_MemberDutyLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_4_Date", Onxxx_MemberDateLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_5_Point", Onxxx_MemberPointLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_5_0_Label", Onxxx_g1_19_2_0_0_5_0_Label);

        // These two keys are the containers for a row's member-action and applicant-action
        // buttons. Their callbacks decide which of the two containers a row shows.
        SpecialControlHandler.Add("g1_19_2_0_0_6_MemberButton", Onxxx_MemberButton);
        SpecialControlHandler.Add("g1_19_2_0_0_7_ApplicantButton", Onxxx_ApplicantButton);

        SpecialControlHandler.Add("g1_19_2_0_0_6_0_BanBtn", Onxxx_BanBtn);
        SpecialControlHandler.Add("g1_19_2_0_0_6_1_ManageBtn", Onxxx_ManageBtn);

        SpecialControlHandler.Add("g1_19_2_0_0_7_0_AcceptBtn", Onxxx_AcceptBtn);
        SpecialControlHandler.Add("g1_19_2_0_0_7_1_DenyBtn", Onxxx_DenyBtn);

        SpecialControlHandler.Add("g1_19_2_0_0_6_0_0_Label", Onxxx_BanBtnLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_6_1_0_Label", Onxxx_ManageBtnLabel);
        // Both info buttons, the one in the member group and the one in the applicant group, share
        // one label callback, so they always show the same text.
        SpecialControlHandler.Add("g1_19_2_0_0_6_2_0_Label", Onxxx_InfoBtnLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_7_0_0_Label", Onxxx_AcceptBtnLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_7_1_0_Label", Onxxx_DenyBtnLabel);
        SpecialControlHandler.Add("g1_19_2_0_0_7_2_0_Label", Onxxx_InfoBtnLabel);

        // Handlers are named by string here, so these strings must keep matching the method names
        // below.
        InitButtonHandler();
        InitToggleHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g1_19_1_1_CloseBtn", "OnClickCloseBtn");

        // The ParamGameObject variant hands the clicked button to the handler, which reads the
        // row's account ID from its UIContents. The member-group and applicant-group info buttons
        // both route to OnClickInfo.
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_7_0_AcceptBtn", "OnClickAccept");
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_7_1_DenyBtn", "OnClickDeny");
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_7_2_InfoBtn", "OnClickInfo");
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_6_0_BanBtn", "OnClickBan");
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_6_1_ManageBtn", "OnClickManage");
        EventButtonAdder_ParamGameObject("g1_19_2_0_0_6_2_InfoBtn", "OnClickInfo");

    }

    protected void InitToggleHandler()
    {
        EventToggleAdder("g1_19_4_Toggle", "OnChangeList", 0);
    }

    void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    void OnClickAccept(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIContents uic = go.GetComponent<UIContents>();
        if (uic == null)
        {
            return;
        }

        long accountID = uic.GetKeyValue();

        // Sends the fixed duty code 7 for the applicant's account. The roster is not redrawn here;
        // any update has to come through RefreshUI or InitUI.
        LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_MemDuty(accountID, 7);
    }

    void OnClickDeny(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIContents uic = go.GetComponent<UIContents>();
        if (uic == null)
        {
            return;
        }

        long accountID = uic.GetKeyValue();

        // The method name is used as it is spelled in GuildManager.
        LanvoTra.PlayerData.GuildManager.Instance.Reqeust_Guild_Reject(accountID);
    }

    void OnClickBan(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIContents uic = go.GetComponent<UIContents>();
        if (uic == null)
        {
            return;
        }

        long accountID = uic.GetKeyValue();

        // Raises the GSYS_BANISH message with the account ID instead of sending a guild request
        // directly, so whatever handles that message decides what happens next.
        MsgSystem2.Instance.OnMessage("GSYS_BANISH", 0, accountID, null, null, null);
    }

    void OnClickManage(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIContents uic = go.GetComponent<UIContents>();
        if (uic == null)
        {
            return;
        }

        long accountID = uic.GetKeyValue();

        // The result is cast directly, so if "g1_22" opens a window of another type this throws
        // instead of returning null. The null check only covers UIOpen returning null.
        CSG1_22 ui = (CSG1_22)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_22");
        if (ui != null)
        {
            ui.InitUI(accountID);
        }
    }

    void OnClickInfo(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        UIContents uic = go.GetComponent<UIContents>();
        if (uic == null)
        {
            return;
        }

        long accountID = uic.GetKeyValue();

        CSGameConnector.Instance.RequestScoutUserInfo(accountID);
    }

    /// <summary>
    /// A checked toggle sets the filter to 1 (applicants only), and an unchecked one sets it to 0
    /// (applicants plus members). The grid is rebuilt at once with the new value. If the object has
    /// no UIToggle, both the filter and the grid stay as they were.
    /// </summary>
    void OnChangeList(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value)
                {
                    mToggleState = 1;
                }
                else
                {
                    mToggleState = 0;
                }
                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_19", "g1_19_2_0_Grid", mToggleState);
            }
        }
    }

    /// <summary>
    /// Runs the base handling first and then rebuilds only the roster grid; any other grid is left
    /// to the base. The rebuild clears the old rows, adds one SortingData2 per account, remakes the
    /// table and scrolls back to the top. If the guild is not found, the grid is still remade, and
    /// it ends up empty.
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        if (gridBuilder != null)
        {
            if (gridBuilder.name == "g1_19_2_0_Grid")
            {
                gridBuilder.ClearAndDestroy(this);

                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
                if (guild != null)
                {
                    // Applicants always come first. For example, with 2 applicants, 3 members and
                    // a_keyValue 0, rows 0–1 are applicants and rows 2–4 are members. With any
                    // other a_keyValue, only the 2 applicant rows are added.
                    List<long> list = guild.GetList_Applicant();

                    if (a_keyValue == 0)
                    {
                        list.AddRange(guild.GetList_Member());
                    }

                    if (list != null)
                    {
                        for (int i = 0, icount = list.Count; i < icount; ++i)
                        {
                            LanvoTra.SortingData2 sd = new LanvoTra.SortingData2();
                            sd.KeyValue = list[i];

                            // Each row's KeyValue is the account ID that every row callback below
                            // receives as keyValue.
                            gridBuilder.AddData(i, sd);
                        }

                        list.Clear();
                        list = null;
                    }
                }

                gridBuilder.ReMakeTable(this);
                // Resets the scroll position after the rows change, so the list reopens at its top
                // rather than at an offset left over from the previous, possibly longer list.
                var scrollView = gridBuilder.GetComponentInParent<UIScrollView>();
                if (scrollView)
                    scrollView.ResetPosition();
            }
        }
    }

    string Onxxx_ToggleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__1");
    }

    string Onxxx_SubTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__2");
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__3");
    }

    /// <summary>
    /// Returns the localized prefix followed by "current/max". For example, a value of 12 under key
    /// 18015 and a GetMaxMemberCount of 30 give prefix + "12/30". When the guild is missing, it
    /// returns "0/0" with no prefix.
    /// </summary>
    string Onxxx_MemberCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if(null != guild)
        {
            long memberCount = guild.GetVarValue(18015);

            return CSUtils.GetLocalString("CSG1_19__4") + memberCount + "/" + LanvoTra.PlayerData.GuildManager.Instance.GetMaxMemberCount(mGuildID);
        }

        return "0/0";
    }

    /// <summary>
    /// Reads the portrait ID stored under key 10084 in the player's data and maps it to an image
    /// name through the CommanderTID table's CMD_PORTRAIT_MR column. It returns null when no player
    /// info is loaded for the account.
    /// </summary>
    string Onxxx_MemberIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        
        LanvoTra.PlayerData.PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (pInfo != null)
        {
            long portraitID;
            pInfo.GetPlayerNormalData(10084, out portraitID);

            return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", portraitID);
        }

        return null;
    }
    
    string Onxxx_MemberLevelLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(keyValue);
    }

    /// <summary>
    /// Colours the local player's own row differently from everyone else's. LBL_COLOR_HEX_QUIT
    /// closes the colour tag that was opened first.
    /// </summary>
    string Onxxx_MemberNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        if (keyValue == CSPlayer.Instance.GetMyAID())
        {
            sb.Append("[22FF05FF]"); // green
        }
        else
        {
            sb.Append("[FFB401FF]"); // orange
        }
        sb.Append(CSUsersInfo.Instance.GetPlayerName(keyValue));
        sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        
        return sb.ToString();
    }

    /// <summary>
    /// Besides returning text, this changes the label's effect: duties 1 and 2 get an outline, and
    /// every other duty has it removed. The label is reset on each call, so a row that is reused
    /// does not keep a stale outline. The text stays empty when the guild, the member or the
    /// UILabel component is missing.
    /// </summary>
    string Onxxx_MemberDutyLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                UILabel dutyLabel = cgo.GetComponent<UILabel>();
                if (dutyLabel)
                {
                    long duty = guildMember.GetVarValue(18103);
                    if (duty == 1 || duty == 2)
                    {
                        sb.Append("[29C0FFFF]");    // blue
                        dutyLabel.effectStyle = UILabel.Effect.Outline;
                    }
                    else
                    {
                        sb.Append("[000000FF]");    // black
                        dutyLabel.effectStyle = UILabel.Effect.None;
                    }

                    // 길드 역할명 처리.
                    string kname = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", duty);
                    sb.Append(kname);
                    
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// When the guild or the member is not found, the contribution stays 0, and the callback still
    /// returns that 0 formatted as currency rather than an empty string.
    /// </summary>
    string Onxxx_MemberPointLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        long totalContribution = 0;

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                guildMember.GetData(18108, out totalContribution);
            }
        }
        
        return CSUtils.Instance.GetString_Currency(totalContribution);
    }

    /// <summary>
    /// Returns the localized text only for rows whose account Find_Member resolves. Otherwise it
    /// returns an empty string, which leaves the label blank.
    /// </summary>
    string Onxxx_g1_19_2_0_0_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                str = CSUtils.GetLocalString("CSG1_19__5");
            }
        }

        return str;
    }

    /// <summary>
    /// When the value under key 10083 is 1, the row shows a green status text in place of a date.
    /// Otherwise it shows a white prefix plus the time converted from the value under 10034. For
    /// example, 14:05 on 7 March formats as "03/07, PM 02:05", with the AM/PM designator taken from
    /// the current culture.
    /// </summary>
    string Onxxx_MemberDateLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        StringBuilder sb = new StringBuilder();

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                LanvoTra.PlayerData.PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
                if (pInfo != null)
                {
                    long pending;
                    pInfo.GetPlayerNormalData(10083, out pending);

                    // 가입신청전입니다.
                    if (pending == 1)
                    {
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN); // green
                        sb.Append(CSUtils.GetLocalString("CSG1_19__6"));
                    }
                    else
                    {
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE); // white
                        long login_counter_pc = pInfo.GetPlayerData(0, 10034);

                        DateTime Date = CSUtils.GetConvertedDateTimeFromLong(login_counter_pc);
                        sb.Append(CSUtils.GetLocalString("CSG1_19__7"));
                        sb.Append(string.Format("{0:MM/dd, tt hh:mm}", Date));
                    }
                    
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Hides the member-action group for pending accounts and for the local player's own row, and
    /// shows it for everyone else. If the guild or the member is not found, the object's active
    /// state is left untouched.
    /// </summary>
    string Onxxx_MemberButton(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                if (guildMember.IsPending() == true || keyValue  == CSPlayer.Instance.GetMyAID())
                {
                    cgo.SetActive(false);
                }
                else
                {
                    cgo.SetActive(true);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// This is the mirror of Onxxx_MemberButton. A pending account other than the local player
    /// shows only the applicant group. A non-pending other account shows only the member group. The
    /// local player's own row shows neither.
    /// </summary>
    string Onxxx_ApplicantButton(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            LanvoTra.PlayerData.GuildMember guildMember = guild.Find_Member(keyValue);
            if (guildMember != null)
            {
                if (guildMember.IsPending() == true && keyValue  != CSPlayer.Instance.GetMyAID())
                {
                    cgo.SetActive(true);
                }
                else
                {
                    cgo.SetActive(false);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The button stays visible only when the local player is senior to the officer duty. It is
    /// then disabled on the player's own row, or when the player is not senior to the row's duty.
    /// Ids of 0 or below skip every check and leave the button as it is. It returns an empty string
    /// rather than null, unlike the other button callbacks.
    /// </summary>
    string Onxxx_BanBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
            if (guild != null)
            {
                long myAccountID = CSPlayer.Instance.GetMyAID();

                LanvoTra.PlayerData.GuildMember myMember = guild.Find_Member(myAccountID);
                LanvoTra.PlayerData.GuildMember member = guild.Find_Member(keyValue);

                // Both duties are read under key 18103 and cast to GuildDuty. Find_Member must
                // resolve both the local player and the row account, because neither result is
                // null-checked before use.
                LanvoTra.GuildDuty myDuty = (LanvoTra.GuildDuty)myMember.GetVarValue(18103);
                LanvoTra.GuildDuty targetDuty = (LanvoTra.GuildDuty)member.GetVarValue(18103);

                if (myMember.IsSenior(myDuty, LanvoTra.GuildDuty.officer) == true)
                {
                    if (myAccountID == keyValue || myMember.IsSenior(myDuty, targetDuty) == false)
                    {
                        // 미사용 처리.
                        cgo.GetComponent<UIButton>().isEnabled = false;
                    }
                }
                else
                {
                    // 보이지 않는다.
                    cgo.SetActive(false);
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Same pattern as the ban button, but the visibility gate is an exact match on the chairman
    /// duty rather than a seniority test. A non-chairman never sees the manage button, and a
    /// chairman sees it disabled on their own row or on rows that IsSenior does not rank below
    /// them.
    /// </summary>
    string Onxxx_ManageBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue <= 0)
        {
            return null;
        }

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            long myAccountID = CSPlayer.Instance.GetMyAID();

            LanvoTra.PlayerData.GuildMember myMember = guild.Find_Member(myAccountID);
            LanvoTra.PlayerData.GuildMember member = guild.Find_Member(keyValue);

            LanvoTra.GuildDuty myDuty = (LanvoTra.GuildDuty)myMember.GetVarValue(18103);
            LanvoTra.GuildDuty targetDuty = (LanvoTra.GuildDuty)member.GetVarValue(18103);

            if (myDuty == LanvoTra.GuildDuty.chairman)
            {
                if (myAccountID == keyValue || myMember.IsSenior(myDuty, targetDuty) == false)
                {
                    // 미사용 처리.
                    cgo.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else
            {
                // 보이지 않는다.
                cgo.SetActive(false);
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the ban button's rules with the staff duty as the threshold. The button shows only when
    /// the local player is senior to staff, and it is disabled on the player's own row or when the
    /// row's duty is not junior to the player's.
    /// </summary>
    string Onxxx_AcceptBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue <= 0)
        {
            return null;
        }

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            long myAccountID = CSPlayer.Instance.GetMyAID();

            LanvoTra.PlayerData.GuildMember myMember = guild.Find_Member(myAccountID);
            LanvoTra.PlayerData.GuildMember member = guild.Find_Member(keyValue);

            LanvoTra.GuildDuty myDuty = (LanvoTra.GuildDuty)myMember.GetVarValue(18103);
            LanvoTra.GuildDuty targetDuty = (LanvoTra.GuildDuty)member.GetVarValue(18103);

            if (myMember.IsSenior(myDuty, LanvoTra.GuildDuty.staff) == true)
            {
                if (myAccountID == keyValue || myMember.IsSenior(myDuty, targetDuty) == false)
                {
                    // 미사용 처리.
                    cgo.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else
            {
                // 보이지 않는다.
                cgo.SetActive(false);
            }
        }

        return null;
    }

    /// <summary>
    /// Applies exactly the same staff-threshold checks as Onxxx_AcceptBtn, so the accept and deny
    /// buttons are always shown, hidden or disabled together for a given row.
    /// </summary>
    string Onxxx_DenyBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue <= 0)
        {
            return null;
        }

        LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            long myAccountID = CSPlayer.Instance.GetMyAID();

            LanvoTra.PlayerData.GuildMember myMember = guild.Find_Member(myAccountID);
            LanvoTra.PlayerData.GuildMember member = guild.Find_Member(keyValue);

            LanvoTra.GuildDuty myDuty = (LanvoTra.GuildDuty)myMember.GetVarValue(18103);
            LanvoTra.GuildDuty targetDuty = (LanvoTra.GuildDuty)member.GetVarValue(18103);

            if (myMember.IsSenior(myDuty, LanvoTra.GuildDuty.staff) == true)
            {
                if (myAccountID == keyValue || myMember.IsSenior(myDuty, targetDuty) == false)
                {
                    // 미사용 처리.
                    cgo.GetComponent<UIButton>().isEnabled = false;
                }
            }
            else
            {
                // 보이지 않는다.
                cgo.SetActive(false);
            }
        }

        return null;
    }

    string Onxxx_AcceptBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__8");
    }

    string Onxxx_DenyBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__9");
    }

    string Onxxx_BanBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__10");
    }

    string Onxxx_ManageBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__11");
    }

    string Onxxx_InfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_19__12");
    }

    /// <summary>
    /// Must run before the window shows any data, because every callback resolves the guild through
    /// mGuildID. It refreshes the child labels first and then rebuilds the grid with filter 0,
    /// which always opens on the full list whatever mToggleState holds.
    /// </summary>
    public void InitUI(long guildID)
    {
        mGuildID = guildID;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_19");
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_19", "g1_19_2_0_Grid", 0);
    }

    /// <summary>
    /// Repeats InitUI's two refresh steps without changing the guild, and passes mToggleState so
    /// the current filter survives the refresh.
    /// </summary>
    public void RefreshUI()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_19");
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_19", "g1_19_2_0_Grid", mToggleState);
    }
}
