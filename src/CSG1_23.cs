/*
 * Shows the information panel for one guild, chosen by ID, and a member list that slides out
 * beside it. InitUI stores the guild ID in mGuildID and asks the prefab manager to refresh the
 * "g1_23" controls. InitUIManager ties named controls to callbacks that look the guild up through
 * GuildManager on each call and return either display text or a sprite name, as their
 * ScriptNameType out value says. The member button shows the subwindow and refreshes its grid,
 * which reaches UpdateGridControls; that method fills one row per member ID, and the row callbacks
 * read that ID back as keyValue. Until InitUI runs, mGuildID is 0.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;
using UnityEngine;

public class CSG1_23 : UIManager2
{
    /// <summary>
    /// The ID of the guild being shown. Every callback and click handler reads it, and only InitUI
    /// sets it.
    /// </summary>
    private long mGuildID ;

    public CSG1_23() { }

    protected override void OnDestroy() { Release(); }

    /// <summary>
    /// Binds each named control to the callback that supplies its text or image. The key strings
    /// must match the control names in the prefab exactly, because a control whose name is not a
    /// key is not bound here.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_23_1_1_1_Title", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_23_1_2_0_1_Level", Onxxx_GuildLevelString);
        SpecialControlHandler.Add("g1_23_1_2_0_2_GuildName", Onxxx_GuildNameString);
        SpecialControlHandler.Add("g1_23_1_2_0_0_1_Icon", Onxxx_GuildFlagImage);
        SpecialControlHandler.Add("g1_23_1_2_0_0_2_Shape", Onxxx_GuildFlagShape);
        SpecialControlHandler.Add("g1_23_1_2_1_0_0_Label", Onxxx_MasterLabel);
        SpecialControlHandler.Add("g1_23_1_2_1_1_1_Icon", Onxxx_MasterIcon);
        SpecialControlHandler.Add("g1_23_1_2_1_2_Level", Onxxx_MasterLevel);
        SpecialControlHandler.Add("g1_23_1_2_1_3_Name", Onxxx_MasterName);
        // This key is a per-row control inside the member grid, so its callback runs once for each
        // row rather than once for the panel.
        SpecialControlHandler.Add("g1_23_2_3_0_0_5_BG", Onxxx_g1_23_2_3_0_0_5_BG);
        SpecialControlHandler.Add("g1_23_1_2_2_1_0_Label", Onxxx_IntroTitleLabel);
        SpecialControlHandler.Add("g1_23_1_2_2_0_1_Label", Onxxx_IntroLabel);
        SpecialControlHandler.Add("g1_23_1_2_3_0_0_Label", Onxxx_MemberBtnLabel);
        SpecialControlHandler.Add("g1_23_1_2_3_1_0_Label", Onxxx_ApplyBtnLabel);
        SpecialControlHandler.Add("g1_23_2_1_0_0_Label", Onxxx_NameColumnLabel);
        SpecialControlHandler.Add("g1_23_2_1_1_0_Label", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g1_23_2_1_2_0_Label", Onxxx_DutyColumnLabel);
        SpecialControlHandler.Add("g1_23_2_1_3_0_Label", Onxxx_InfoColumnLabel);
        SpecialControlHandler.Add("g1_23_2_3_0_0_0_Name", Onxxx_MemberNameLabel);
        SpecialControlHandler.Add("g1_23_2_3_0_0_1_Level", Onxxx_MemberLevelLabel);
        SpecialControlHandler.Add("g1_23_2_3_0_0_2_Duty", Onxxx_MemberDutyLabel);
        // Button wiring comes after the special controls, so one call sets up both.
        InitButtonHandler();
    }

    /// <summary>
    /// Handlers are bound by method name as a string. If a click method below is renamed, its
    /// string here must be renamed with it.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g1_23_1_1_0_BackBtn",             "OnClickCloseBtn");
        EventButtonAdder("g1_23_1_2_1_4_Sprite",            "OnClickSendMail");
        EventButtonAdder("g1_23_1_2_3_0_MemberBtn",         "OnClickMemberBtn");
        EventButtonAdder("g1_23_1_2_3_1_ApplyBtn",          "OnClickApplyBtn");
        // This variant passes the clicked GameObject to the handler. OnClickMemberInfoBtn needs it
        // to read the row's UIContents.
        EventButtonAdder_ParamGameObject("g1_23_2_3_0_0_3_InfoBtn",   "OnClickMemberInfoBtn");
    }

    /// <summary>
    /// Runs the base grid update first. It then rebuilds rows only for the member grid named below,
    /// and any other grid is left to the base class.
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        if (gridBuilder != null)
        {
            if(uigo.name == "g1_23_2_3_0_Grid")
            {
                // Old rows are destroyed before new ones are added, so a second refresh does not
                // duplicate members.
                gridBuilder.ClearAndDestroy(this);
                Guild guild =  GuildManager.Instance.Find_Guild(mGuildID);
                if (guild != null)
                {
                    List<long> memberList = guild.GetList_Member();
                    if (memberList != null)
                    {
                        // Each member gets one row at index i. For example, members [A, B, C] give
                        // rows 0, 1 and 2, with KeyValue A, B and C and VarName 1, 2 and 3. The
                        // member row callbacks treat keyValue as a member ID, and
                        // OnClickMemberInfoBtn reads it back through UIContents.
                        for (int i = 0, max = memberList.Count; i < max; ++i)
                        {
                            SortingData2 v = new SortingData2();
                            v.KeyValue = memberList[i];
                            // VarName holds the 1-based position i + 1, not the 0-based row index.
                            v.VarName = i + 1;

                            gridBuilder.AddData(i, v);
                        }

                        memberList.Clear();
                        memberList = null;

                    }
                }

                // The table is remade even when the guild or its member list is missing. In that
                // case the grid ends up empty, because ClearAndDestroy already ran.
                gridBuilder.ReMakeTable(this, false);
            }
        }
    }

    //----------------------------------------------------------------------------
    //  On Click
    //----------------------------------------------------------------------------
    private void OnClickCloseBtn()
    {
        // Closes the panel by deleting the prefab instance under this GameObject's name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// There are three outcomes. If the guild is not found, the GSYS_NO_GUILD message is shown. If
    /// the player already has a guild (ID &gt; 0), a request to enter the viewed guild's agit is
    /// sent with a second argument of 0. Otherwise the GSYS_APPLICANT message is raised with the
    /// viewed guild's ID. Onxxx_ApplyBtnLabel uses the same ID &gt; 0 test, so the button text
    /// matches the action.
    /// </summary>
    private void OnClickApplyBtn()
    {
        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            long myguildId = CSPlayer.Instance.Get_GuildID_Me();
            if (myguildId > 0)
            {
                GuildManager.Instance.Request_EnterGuildAgit(mGuildID, 0);
            }
            else
            {
                MsgSystem2.Instance.OnMessage("GSYS_APPLICANT", 0, mGuildID, null, null, null);
            }
        }
        else
        {
            MsgSystem2.Instance.OnMessage("GSYS_NO_GUILD", 0, 0, null, null, null);
        }
    }

    private void OnClickMemberBtn()
    {
        InitSubWindow();
    }

    /// <summary>
    /// Opens the mail window with the guild master's name as the receiver. If the guild is not
    /// found, the receiver is left as an empty string.
    /// </summary>
    private void OnClickSendMail()    // 길드 마스터에게 메일 보내기
    {
        string aName = string.Empty;
        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if(guild != null)
        {
            long aId = guild.GetVarValue(GuildVarType.GV_GrandMasterID);
            aName = CSUsersInfo.Instance.GetPlayerName(aId);
        }
        // The mail window "g2_8" is opened first, and only then are its two input controls looked
        // up and filled.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, 0, false);
        UIInput titleInput = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_1_Input").GetComponent<UIInput>();
        UIInput receiverInput = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_2_Receiver").GetComponent<UIInput>();
        // The title is cleared so no text from an earlier mail carries over.
        titleInput.value = string.Empty;
        receiverInput.value = aName;
        // Turns off the receiver field's box collider, so the filled-in name cannot be clicked and
        // edited.
        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(receiverInput.gameObject, false);
    }

    /// <summary>
    /// Returns quietly when the clicked object or its UIContents is missing. Otherwise the row's
    /// key value, which is the member ID, is sent as the user-info request.
    /// </summary>
    private void OnClickMemberInfoBtn(GameObject go)   // 정보 보기
    {
        if(go == null)
        {
            return;
        }

        UIContents aContents = go.GetComponent<UIContents>();
        if(aContents == null)
        {
            return;
        }

        long aId = aContents.GetKeyValue();
        CSGameConnector.Instance.RequestScoutUserInfo(aId);     // 상대 유저 정보 얻기
    }


    //----------------------------------------------------------------------------
    //  SpecialControl
    //----------------------------------------------------------------------------
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Every callback must assign resultType before it returns. StringName means the return
        // value is label text, and ImageName means it is a sprite name.
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__1");
    }

    private string Onxxx_GuildLevelString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            // The level text is built from the guild's GV_Point value. For example, 7 becomes "Lv.
            // 7". The label stays empty when the guild is not found.
            long lvl = guild.GetVarValue(GuildVarType.GV_Point);
            strOutPut = "Lv. " + lvl;
        }
        return strOutPut;
    }

    private string Onxxx_GuildNameString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        // The name comes straight from GuildManager by ID, without the Find_Guild null check the
        // other callbacks use.
        strOutPut = GuildManager.Instance.GetGuildName(guildId);

        return strOutPut;
    }

    /// <summary>
    /// Turns the guild's emblem picture ID into a sprite name. The ID selects a path in the
    /// GuildFlag CSV column GFG_IMG_PATH, and only the part after the last '/' is kept, so "a/b/c"
    /// becomes "c". A path with no '/' is used whole.
    /// </summary>
    private string Onxxx_GuildFlagImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if(guild != null)
        {
            long flagShape;
            guild.GetData(GuildDataType.GD_Emblem_Picture, out flagShape);
            strOutPut = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flagShape);
            int index = strOutPut.LastIndexOf('/');
            if(index >= 0)
            {
                strOutPut = strOutPut.Substring(index + 1);
            }
        }

        return strOutPut;
    }

    /// <summary>
    /// Works the same way as the flag image, but reads the emblem background ID. It looks that ID
    /// up in the same GFG_IMG_PATH column and also strips everything up to the last '/'.
    /// </summary>
    private string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            long flagShape;
            guild.GetData(GuildDataType.GD_Emblem_Background, out flagShape);
            strOutPut = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flagShape);
            int index = strOutPut.LastIndexOf('/');
            if (index >= 0)
            {
                strOutPut = strOutPut.Substring(index + 1);
            }
        }

        return strOutPut;
    }

    // 길드 가입 / 미가입 여부 
    private string Onxxx_GuildJoinState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            var applicantflag = guild.GetVarValue(GuildVarType.GV_Applicant_Flag);


            if (applicantflag == 0)
            {
                strOutPut = CSUtils.GetLocalString("CSG1_23__2");//가입 가능
            }
            else if (applicantflag == 1)
            {
                strOutPut = CSUtils.GetLocalString("CSG1_23__3");//가입 승인 필요
            }
        }

        return strOutPut;
    }

    /// <summary>
    /// Always returns null, so the control's text is not set here. Its work is the side effect of
    /// enabling the button only for the player's own grades 1 through 3 inclusive. For example,
    /// grade 2 is enabled and grade 4 is disabled. If the control has no UIButton, or the guild or
    /// member is not found, the button state is not changed.
    /// </summary>
    private string Onxxx_ManageBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        UIButton btnBGs = cgo.GetComponent<UIButton>();
        if (btnBGs == null)
        {
            return null;
        }

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            GuildMember member = guild.Find_Member((CSPlayer.Instance.GetMyAID()));
            if (member != null)
            {
                long duty = member.GetVarValue(GuildMemberVarType.GMV_Grade);
                const long GRADE_GRAND_MASTER = 1;
                const long GRADE_EXECUTIVE = 3;
                if (GRADE_GRAND_MASTER <= duty && duty <= GRADE_EXECUTIVE)
                {
                    btnBGs.isEnabled = true;
                }
                else
                {
                    btnBGs.isEnabled = false;
                }
            }
        }

        return null;
    }

    private string Onxxx_ManageBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__4");
    }

    private string Onxxx_DonationBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__5");
    }

    /// <summary>
    /// Reads the guild's GV_Experiance value and formats it with the currency formatter. It shows
    /// the formatted 0 when the guild is not found.
    /// </summary>
    private string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        long point = 0;
        if (guild != null)
        {
            point = guild.GetVarValue(GuildVarType.GV_Experiance); // 길드 점수
        }
        strOutPut = CSUtils.Instance.GetString_Currency(point);

        return strOutPut;
    }

    /// <summary>
    /// Reads the current player's member data under the numeric key 18107 into point. If the guild
    /// or member is not found, point stays 0 and the formatted 0 is shown.
    /// </summary>
    private string Onxxx_GuildMemberPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long point = 0;
        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            GuildMember member = guild.Find_Member((CSPlayer.Instance.GetMyAID()));
            if (member != null)
            {
                member.GetData(18107L, out point);
            }
        }
        strOutPut = CSUtils.Instance.GetString_Currency(point);

        return strOutPut;
    }

    //길드 마스터
    private string Onxxx_MasterLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__6");
    }

    //길드 마스터 아이콘
    private string Onxxx_MasterIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Takes the master's account ID from the guild and then gets the master's player info. The
        // NUT_Emb_Background value selects a portrait in the CommanderTID CSV column
        // CMD_PORTRAIT_MR. Returns null when the guild or the player info is missing.
        resultType = ScriptNameType.ImageName;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            long masterAID = guild.GetVarValue(GuildVarType.GV_GrandMasterID);
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(masterAID);
            if (playerInfo != null)
            {
                long param;
                playerInfo.GetPlayerNormalData((long)PlayerDataType2.NUT_Emb_Background, out param);
                return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", param);
            }
        }
        return null;
    }

    //길드 마스터 레벨
    private string Onxxx_MasterLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            long masterAID = guild.GetVarValue(GuildVarType.GV_GrandMasterID);
            // The level comes from CSUsersInfo by the master's ID and is formatted as "Lv. "
            // followed by the number. Returns null only when the guild is not found.
            long lvl = CSUsersInfo.Instance.GetPlayerLevel(masterAID);
            return "Lv. " + lvl.ToString();
        }
        return null;
    }

    //길드 마스터 이름 
    private string Onxxx_MasterName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            long masterAID = guild.GetVarValue(GuildVarType.GV_GrandMasterID);
            // The master's name is looked up by the same GV_GrandMasterID value that
            // OnClickSendMail uses for the mail receiver.
            return CSUsersInfo.Instance.GetPlayerName(masterAID);
        }
        return null;
    }

    // 가운데 녹색으로 표시되는 부분
    private string Onxxx_g1_23_2_3_0_0_5_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strOutPut = string.Empty;

        // Only positive even KeyVar values get the sprite. For example, 2 and 4 get
        // "GuildInfo_1123", while 0, 1 and 3 get an empty name, which gives alternating rows.
        if (KeyVar > 0 && (KeyVar % 2) == 0)
        {
            strOutPut = "GuildInfo_1123";
        }
        return strOutPut;
    }

    // 현재 총 기여도 
    private string Onxxx_TotalContributionLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__7");
    }

    // 당일 순위
    private string Onxxx_RecentRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__8");
    }

    // 누적 기여도
    private string Onxxx_CurrentLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__9");
    }

    // 현재 총 기여도 값
    private string Onxxx_TotalContribution(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the current player's GMD_TotalCPoint in this guild. It shows the formatted 0 when
        // the player is not a member.
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long point = 0;
        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            GuildMember member = guild.Find_Member((CSPlayer.Instance.GetMyAID()));
            if (member != null)
            {
                member.GetData(GuildMemberDataType.GMD_TotalCPoint, out point);
            }
        }

        strOutPut = CSUtils.Instance.GetString_Currency(point);

        return strOutPut;
    }

    private string Onxxx_RecentRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        // A rank above 0 is shown as the number followed by the CSG1_23__10 text. For example, 3
        // becomes "3" plus that text. A rank of 0 or below gives an empty label.
        long rank = GuildManager.Instance.GetContributeRank(mGuildID, CSPlayer.Instance.GetMyAID());
        if (rank > 0)
        {
            strOutPut = rank + CSUtils.GetLocalString("CSG1_23__10");
        }

        return strOutPut;
    }

    /// <summary>
    /// Shows total contribution minus today's contribution, with a floor of 0. For example, a total
    /// of 500 and a daily of 120 give 380. A daily above the total gives 0, and a missing member
    /// gives 0 - 0 = 0.
    /// </summary>
    private string Onxxx_CurrentContribution(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long totalCPoint = 0;
        long dailyCPoint = 0;
        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            GuildMember member = guild.Find_Member((CSPlayer.Instance.GetMyAID()));
            if (member != null)
            {
                member.GetData(GuildMemberDataType.GMD_TotalCPoint, out totalCPoint);
                member.GetData(GuildMemberDataType.GMD_DailyCPoint, out dailyCPoint);
            }
        }

        long aPoint = totalCPoint - dailyCPoint;
        if(aPoint < 0)
        {
            aPoint = 0;
        }
        strOutPut = CSUtils.Instance.GetString_Currency(aPoint);
        return strOutPut;
    }

    // 랭크별 1,2,3 Tab
    private string Onxxx_RankItemTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        // keyValue chooses the tab, 0 or 1. Any other value leaves the title empty.
        if(keyValue == 0)
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__11");
        }
        else if(keyValue == 1)
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__12");   // 레이드 순위
        }
        return strOutPut;
    }

    // 랭크별 누적포인트 라벨
    private string Onxxx_RankItemCurrentLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        if (keyValue == 0)
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__13");
        }
        else if (keyValue == 1)
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__14");      // 레이드 누적포인트
        }
        return strOutPut;
    }

    // 랭크별 순위 라벨
    private string Onxxx_RankItemRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        strOutPut = CSUtils.GetLocalString("CSG1_23__15");

        return strOutPut;
    }

    // 랭크별 누적포인트 값
    private string Onxxx_RankItemCurrentValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long aPoint = 0;
        // Tab 0 reads the guild's chaos point from CSRankManager. Tab 1 reads dealPoint from the
        // raid guild info, or keeps 0 if that info is missing. Any other keyValue stays at 0.
        if (keyValue == 0)
        {
            aPoint = CSRankManager.Instance.GetChaosGuildPoint(mGuildID);
        }
        else if (keyValue == 1)
        {
            CSRaidInfo.RaidGuildGlobalInfo aInfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(mGuildID);
            if(aInfo != null)
            {
                aPoint = aInfo.dealPoint;
            }
        }

        // Negative values are shown as 0.
        if(aPoint < 0)
        {
            aPoint = 0;
        }
        strOutPut = CSUtils.Instance.GetString_Currency(aPoint);

        return strOutPut;
    }

    // 랭크별 순위
    private string Onxxx_RankItemRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        // The rank is the guild's position in the tab's list plus one. For example, index 2 gives
        // rank 3. A guild that is not in the list gets IndexOf -1, so rank 0, and shows the
        // not-ranked text. A keyValue other than 0 or 1 also shows that text.
        long aRank = 0;
        if(keyValue == 0)
        {
            List<long> aRankInfoList = CSRankManager.Instance.GetChaosGuildRankList();
            aRank = aRankInfoList.IndexOf(mGuildID) + 1;
        }
        else if(keyValue == 1)
        {
            List<long> aRaidInfo = CSRaidInfo.Instance.GetRaidGuildInfoList();
            aRank = aRaidInfo.IndexOf(mGuildID) + 1;
        }

        if(aRank > 0)
        {
            strOutPut = aRank + CSUtils.GetLocalString("CSG1_23__16");
        }
        else
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__17");        // 순위권에 들지 못했습니다.
        }

        return strOutPut;
    }

    private string Onxxx_ApplyBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        // Uses the same membership test as OnClickApplyBtn, so the label always names the action a
        // click will take.
        long myGuildId = CSPlayer.Instance.Get_GuildID_Me();
        if (myGuildId > 0)
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__26");
        }
        else
        {
            strOutPut = CSUtils.GetLocalString("CSG1_23__18");
        }

        return strOutPut;
    }

    private string Onxxx_MemberBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__19");
    }

    private string Onxxx_NoticeTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__20");
    }

    private string Onxxx_IntroTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__21");
    }

    private string Onxxx_IntroLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strOutPut = string.Empty;

        long guildId = mGuildID;
        Guild guild = GuildManager.Instance.Find_Guild(guildId);
        if (guild != null)
        {
            // Intro is shown as stored. The label is empty when the guild is not found.
            strOutPut = guild.Intro;
        }

        return strOutPut;
    }

    #region g1_23_2
    private string Onxxx_NameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__22");
    }

    private string Onxxx_LevelColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__23");
    }

    private string Onxxx_DutyColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__24");
    }

    private string Onxxx_InfoColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_23__25");
    }

    private string Onxxx_MemberLevelLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // keyValue : sorting key

        return "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(keyValue);
    }

    private string Onxxx_MemberNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // keyValue : sorting key

        return CSUsersInfo.Instance.GetPlayerName(keyValue);
    }

    private string Onxxx_MemberDutyLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        Guild guild = GuildManager.Instance.Find_Guild(mGuildID);
        if (guild != null)
        {
            // Looks the row's member up in the viewed guild and turns the member's grade into a
            // display name through the GuildMGrade CSV column GLDMG_NAME. Returns an empty string
            // when the guild or the member is missing.
            GuildMember member = guild.Find_Member(keyValue);
            if (member != null)
            {
                return CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", member.GetVarValue(GuildMemberVarType.GMV_Grade));
            }
        }

        return string.Empty;
    }
    #endregion g1_23_2


    /// <summary>
    /// This is the entry point that selects which guild the panel shows.
    /// </summary>
    public void InitUI(long guildID)
    {
        // The ID is stored before the update message is sent, because the callbacks that message
        // reaches read mGuildID.
        mGuildID = guildID;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_23", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_23");

        // Hides the member subwindow, so each InitUI starts from the main view. The member button
        // brings the subwindow back.
        GetUIGameObject("g1_23_2_SubWindow").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the member subwindow next to the main window and fills its grid. The main window moves
    /// to x = 161, and the subwindow is placed at (-153, -20).
    /// </summary>
    private void InitSubWindow()
    {
        Transform mainWindow = GetUIGameObject("g1_23_1_MainWindow");
        Transform subWindow = GetUIGameObject("g1_23_2_SubWindow");
        GameObject rGo = subWindow.gameObject;
        rGo.SetActive(true);
        mainWindow.localPosition = new Vector3(161, 0, 0);
        subWindow.localPosition = new Vector3(-153, -20, 0);

        // Asks the prefab manager to refresh the member grid with key 0. This reaches
        // UpdateGridControls, which rebuilds the rows from the guild's current member list.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_23", "g1_23_2_3_0_Grid", 0);

        UIScrollView rScroll = rGo.GetComponentInChildren<UIScrollView>();
        if(rScroll != null)
        {
            // The scroll view is reset after the rows are rebuilt, so the list opens at its start
            // instead of a leftover scroll offset.
            rScroll.ResetPosition();
        }
    }
}
