/*
 * Builds and drives a detail panel for one guild member. InitUI stores the member and guild IDs
 * and builds chaos and raid rank lists, then sends a UI update; the text and image handlers
 * registered in InitUIManager read those fields. A sub window lists guild grades with their counts
 * and limits. Its appoint button either sends a delegate message, requests the grade at once, or,
 * when the grade is full, opens a change window listing that grade's holders. There a ticked
 * member is requested to grade 6, and ChangeDuty then requests the chosen grade for the viewed
 * member, with mSelectGrade and mSelectOtherID carrying the choice between these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// 길드 회원 정보
/// </summary>
public class CSG1_22 : UIManager2
{
	/// <summary>
	/// Guild of the viewed member, found in InitUI; value handlers and both grids read it.
	/// </summary>
	private long mGuildID;
	/// <summary>
	/// Member this panel shows; set only by InitUI, so handlers run before it read 0.
	/// </summary>
	private long mUserID;
	/// <summary>
	/// Grade picked in OnClickAppointBtn when its seats are full; the change grid lists its holders
	/// and ChangeDuty requests it for mUserID. CloseChangeWindow resets it to 0.
	/// </summary>
	private long mSelectGrade;
	/// <summary>
	/// Key of the member ticked in the change grid (toggle group 11); the change button sends the
	/// grade 6 request for this ID.
	/// </summary>
	private long mSelectOtherID;
	/// <summary>
	/// Set by OnClickChangeBtn and cleared by ChangeDuty, so it is true only between the two
	/// requests of a swap.
	/// </summary>
	private bool mIsChange;
	/// <summary>
	/// Member IDs ordered by GetMyGuildChaosRankList; position plus one is the rank shown. Can be
	/// null when that guild isn't found.
	/// </summary>
	private List<long> mChaosRankList = new List<long>();
	/// <summary>
	/// Member order taken from the raid info; a member absent from it shows "-" as raid rank.
	/// </summary>
	private List<long> mRaidRankList = new List<long>();

	public bool IsChange
	{
		get { return mIsChange; }
	}

	protected override void OnDestroy()
	{
		Release();
	}

	#region | InitUIManager 유ㅣ 관련 함수들 |

	/// <summary>
	/// Binds each named label or icon control to a handler that returns its text or image name. The
	/// member-specific handlers read mUserID and mGuildID, so they give empty or zero results until
	/// InitUI sets them. Button handlers are wired last.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g1_22_1_0_0_Label", Onxxx_TitleLabel);

		SpecialControlHandler.Add("g1_22_1_2_0_0_Icon", Onxxx_UserIcon);
		SpecialControlHandler.Add("g1_22_1_2_1_LevelLabel", Onxxx_UserLevelLabel);
		SpecialControlHandler.Add("g1_22_1_2_2_NameLabel", Onxxx_UserNameLabel);
		SpecialControlHandler.Add("g1_22_1_2_3_GradeLabel", Onxxx_UserGradeLabel);

		SpecialControlHandler.Add("g1_22_1_4_0_Label", Onxxx_SubOpenBtnLabel);

		SpecialControlHandler.Add("g1_22_1_3_0_Label", Onxxx_GuildPointLabel);
		SpecialControlHandler.Add("g1_22_1_3_1_Label", Onxxx_RecentRankLabel);
		SpecialControlHandler.Add("g1_22_1_3_2_Label", Onxxx_LastDateLabel);
		SpecialControlHandler.Add("g1_22_1_3_3_Label", Onxxx_GuildAttendLabel);
		SpecialControlHandler.Add("g1_22_1_3_4_Label", Onxxx_ChaosLabel);
		SpecialControlHandler.Add("g1_22_1_3_5_Label", Onxxx_HeroRaidLabel);

		SpecialControlHandler.Add("g1_22_1_3_6_GuildPoint", Onxxx_GuildPointValue);
		SpecialControlHandler.Add("g1_22_1_3_7_Rank", Onxxx_RecentRankValue);
		SpecialControlHandler.Add("g1_22_1_3_8_RankPoint", Onxxx_RecentRankPointValue);
		SpecialControlHandler.Add("g1_22_1_3_9_LastDate", Onxxx_LastDateValue);
		SpecialControlHandler.Add("g1_22_1_3_10_Attend", Onxxx_GuildAttendValue);
		SpecialControlHandler.Add("g1_22_1_3_11_Chaos", Onxxx_ChaosValue);
		SpecialControlHandler.Add("g1_22_1_3_12_HeroRaid", Onxxx_HeroRaidValue);

		SpecialControlHandler.Add("g1_22_2_1_0_0_0_Grade", Onxxx_GradeNameLabel);
		SpecialControlHandler.Add("g1_22_2_1_0_0_1_Count", Onxxx_GradeCountLabel);
		SpecialControlHandler.Add("g1_22_2_1_0_0_2_AppointBtn", Onxxx_GradeAppointBtn);
		SpecialControlHandler.Add("g1_22_2_1_0_0_2_0_Label", Onxxx_AppointBtnLabel);

		SpecialControlHandler.Add("g1_22_3_3_Label", Onxxx_g1_22_3_3_Label);
		SpecialControlHandler.Add("g1_22_3_4_Label", Onxxx_g1_22_3_4_Label);
		SpecialControlHandler.Add("g1_22_3_5_0_Label", Onxxx_g1_22_3_5_0_Label);	// 변경버튼
		SpecialControlHandler.Add("g1_22_3_6_0_Label", Onxxx_g1_22_3_6_0_Label);	// 취소버튼

		SpecialControlHandler.Add("g1_22_3_1_0_0_1_UserName", Onxxx_ChangeListUserNameLabel);


		InitButtonHandler();
	}
	#endregion

	#region | 버튼 이벤트 핸들러 |
	protected void InitButtonHandler()
	{
		// The appoint button uses the GameObject variant so OnClickAppointBtn receives the clicked
		// grid row and can read its grade key.
		EventButtonAdder("g1_22_1_0_1_CloseBtn", "OnClickCloseBtn");
		EventButtonAdder("g1_22_1_4_SubOpenBtn", "OnclickSubOpenBtn");
		EventButtonAdder_ParamGameObject("g1_22_2_1_0_0_2_AppointBtn", "OnClickAppointBtn");
		EventButtonAdder("g1_22_3_5_ChangeBtn", "OnClickChangeBtn");
		EventButtonAdder("g1_22_3_6_CancelBtn", "OnClickChangeCancelBtn");
	}
	#endregion

	#region | Utility, 유틸리티 함수들 |
   
	/// <summary>
	/// Only a group 11 toggle that turns on records a selection; turning one off leaves
	/// mSelectOtherID unchanged, and a GameObject without UIToggle is ignored after the base
	/// handling.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		if (a_go == null)
			return;

		UIToggle toggle = a_go.GetComponent<UIToggle>();
		if (toggle == null)
			return;

		UIContents contents = toggle.GetComponent<UIContents>();
		if (toggle.group == 11 && toggle.value)
		{
			mSelectOtherID = contents.GetKeyValue();
		}
	}
	/// <summary>
	/// UI그리드 내용 채워넣기
	/// </summary>
	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
	{
		base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

		if (gridBuilder != null)
		{
			// Grade grid: one row per key in the GuildMGrade table, cleared and rebuilt on each
			// update.
			if (uigo.name == "g1_22_2_1_0_Grid")
			{
				gridBuilder.ClearAndDestroy(this);
				List<long> gradeList = new List<long>();
				gradeList = CSVDataParser.Instance.GetColumnKeyList("GuildMGrade");
				for (int i = 0, max = gradeList.Count; i < max; i++)
				{
					// Grade key 8 never gets a row, so it can't be appointed from here. AddData
					// still gets the key-list index i, so the index sequence skips the omitted
					// entry.
					if (gradeList[i] == 8L)
						continue;

					LanvoTra.SortingData2 newSortingdata = new LanvoTra.SortingData2();
					newSortingdata.KeyValue = gradeList[i];
					// count는 갖고 있는데 보내지 않는다. 왜냐하면 별도로 조건을 다시 체크해서 보내야 한다.
					gridBuilder.AddData(i, newSortingdata);
				}

				gridBuilder.ReMakeTable(this, false);
			}
			else if (uigo.name == "g1_22_3_1_0_Grid")
			{
				gridBuilder.ClearAndDestroy(this);
				List<long> memberList = GuildManager.Instance.GetMemberList_Duty(mGuildID, mSelectGrade);
				if (memberList != null)
				{
					for (int i = 0, max = memberList.Count; i < max; i++)
					{
						LanvoTra.SortingData2 newSortingdata = new LanvoTra.SortingData2();
						newSortingdata.KeyValue = memberList[i];
						// count는 갖고 있는데 보내지 않는다. 왜냐하면 별도로 조건을 다시 체크해서 보내야 한다.
						gridBuilder.AddData(i, newSortingdata);
					}

					gridBuilder.ReMakeTable(this, false);
				}
			}
		}
	}
	#endregion

	#region | 버튼 이벤트 처리 함수 |
	void OnClickCloseBtn()
	{
		// Removes this panel by its GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	void OnclickSubOpenBtn()
	{
		InitSubWindow();
	}

	/// <summary>
	/// Decides by grade key and seat count. Key 1 only sends a delegate message for the viewed
	/// member. Other grades are requested at once when a seat is free or the limit is 0; otherwise
	/// the change window opens so a holder can be moved out first. Example: limit 3, count 2 gives
	/// a request; limit 3, count 3 opens the change window; limit 0 always gives a request.
	/// </summary>
	void OnClickAppointBtn(GameObject go)
	{
		if (go == null)
			return;

		UIContents contents = go.GetComponent<UIContents>();
		if (contents == null)
			return;

		long dutyCode = contents.GetKeyValue();

		// 해당 길드의 직직위 최대치
		long max = CSVDataParser.Instance.GetCSVIntData("GuildMGrade", "GLDMG_MAX", dutyCode);
		// 해당 길드의 직직위 카운트
		long count = GuildManager.Instance.GetCount_Duty(mGuildID, dutyCode);

		if (dutyCode == 1L)
		{
			// 우선은 위임밖에 할 수 없다.
			long userID = this.mUserID;
			MsgSystem2.Instance.OnMessage("GSYS_DELEGATE", 0, userID);
		}
		else
		{
			// 인원수가 다 차있는가?
			if ((max > count) || (max == 0))
			{
				// 자리할당까지 가능하다
				long userID = this.mUserID;
				GuildManager.Instance.Request_Guild_MemDuty(userID, dutyCode);
			}
			else
			{
				// Stored before InitChangeWindow because the change grid builds its member list
				// from mSelectGrade.
				this.mSelectGrade = dutyCode;
				InitChangeWindow();
			}
		}
	}

	/// <summary>
	/// First step of a swap: requests grade 6 for the ticked member and sets mIsChange. ChangeDuty
	/// is the follow-up that requests mSelectGrade for the viewed member, and CloseChangeWindow
	/// zeroes mSelectGrade, so the window has to stay open until ChangeDuty runs. With nothing
	/// ticked, mSelectOtherID is 0.
	/// </summary>
	void OnClickChangeBtn()
	{
		mIsChange = true;
		GuildManager.Instance.Request_Guild_MemDuty(mSelectOtherID, 6L);
	}

	void OnClickChangeCancelBtn()
	{
		CloseChangeWindow();
	}

	#endregion

	#region | 패널 텍스트 정보 연동 처리 함수들 |
	
	/// <summary>
	/// Every Onxxx handler has this signature: it returns the text or image name and sets
	/// resultType to say which kind it is; parameters it doesn't use are part of that shape.
	/// </summary>
	string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__1");

		return ret;
	}
	
	/// <summary>
	/// Returns a portrait image name looked up in CommanderTID with a value read from the member's
	/// player data; empty when no player info is loaded.
	/// </summary>
	string Onxxx_UserIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string ret = string.Empty;

		LanvoTra.PlayerData.PlayerInfoManager userInfo = CSPlayer.Instance.GetPlayerInfo(this.mUserID);
		if (userInfo != null)
		{
			long svrRepID;
			userInfo.GetPlayerNormalData(10084L, out svrRepID);
			ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", svrRepID);
		}

		return ret;
	}
	
	string Onxxx_UserLevelLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(this.mUserID);

		return ret;
	}
	
	string Onxxx_UserNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUsersInfo.Instance.GetPlayerName(this.mUserID);

		return ret;
	}
	
	/// <summary>
	/// Grade name of the viewed member, looked up with the grade key stored on the guild member
	/// record; empty if the guild or the member isn't found.
	/// </summary>
	string Onxxx_UserGradeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		Guild guild = GuildManager.Instance.Find_Guild(this.mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(this.mUserID);
			if (member != null)
			{
				ret = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", member.GetVarValue(18103));
			}
		}
		return ret;
	}
	
	string Onxxx_SubOpenBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__2");

		return ret;
	}
	
	string Onxxx_GuildPointLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__3");

		return ret;
	}
	
	string Onxxx_RecentRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__4");

		return ret;
	}

	string Onxxx_LastDateLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__5");

		return ret;
	}

	string Onxxx_GuildAttendLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__6");

		return ret;
	}
	
	string Onxxx_ChaosLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__7");

		return ret;
	}

	string Onxxx_HeroRaidLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		ret = CSUtils.GetLocalString("CSG1_22__8");

		return ret;
	}

	/// <summary>
	/// When the member record is missing, shows 0 formatted as currency rather than an empty
	/// string.
	/// </summary>
	string Onxxx_GuildPointValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		GuildMember guildMember = GuildManager.Instance.Find_GuildMember(this.mGuildID, this.mUserID);
		long contributeScore = 0;
		if (guildMember != null)
		{
			contributeScore = guildMember.GetVarValue(18105);
		}

		ret = CSUtils.Instance.GetString_Currency(contributeScore);

		return ret;
	}
	
	string Onxxx_RecentRankValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		// Rank number followed by the shared rank suffix string, which the chaos and raid ranks
		// also use.
		ret = GuildManager.Instance.GetContributeRank(this.mGuildID, this.mUserID).ToString() + CSUtils.GetLocalString("CSG1_22__9");

		return ret;
	}
	
	/// <summary>
	/// Same 0 fallback as the point value, but the score is read through GetData with a different
	/// key.
	/// </summary>
	string Onxxx_RecentRankPointValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		GuildMember guildMember = GuildManager.Instance.Find_GuildMember(this.mGuildID, this.mUserID);
		long contributeScore = 0;
		if (guildMember != null)
		{
			guildMember.GetData(18108, out contributeScore);
		}

		ret = CSUtils.Instance.GetString_Currency(contributeScore);

		return ret;
	}
	
	/// <summary>
	/// Online members get green text with a fixed label; others get white text with the last login
	/// formatted as month/day, an AM/PM marker and 12-hour time, the marker following the current
	/// culture. The closing color tag is appended in both cases. If the guild, member or player
	/// info is missing, the result is empty and has no tags.
	/// </summary>
	string Onxxx_LastDateValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
        StringBuilder ret = new StringBuilder();

		Guild guild = GuildManager.Instance.Find_Guild(this.mGuildID);
		if (guild != null)
		{
			GuildMember member = guild.Find_Member(this.mUserID);
			if (member != null)
			{
				PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(this.mUserID);
				if (user != null)
				{
					long conStatus;
					user.GetPlayerNormalData(10083L, out conStatus);
					if (conStatus == 1L)
					{
						// 현재 접속 중
						ret.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
						ret.Append(CSUtils.GetLocalString("CSG1_22__10"));
					}
					else
					{
						// 접속 중이 아님
						ret.Append(CSReadOnly.LBL_COLOR_HEX_BASE_WHITE);
						long lastloginTime = user.GetPlayerData(0, 10034L);
						DateTime lastLoginTime = CSUtils.GetConvertedDateTimeFromLong(lastloginTime);
						ret.Append(string.Format("{0:MM/dd, tt hh:mm}", lastLoginTime));
					}
                    ret.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}

		return ret.ToString();
	}

	/// <summary>
	/// Picks one of two strings by the days passed since the member's last attendance time: above 0
	/// gives one, 0 or less gives the other. Empty when the member record is missing.
	/// </summary>
	string Onxxx_GuildAttendValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		long guildID = this.mGuildID;
		GuildMember guildMember = GuildManager.Instance.Find_GuildMember(this.mGuildID, this.mUserID);
		if (guildMember != null)
		{
			long recentCheckTime;
			guildMember.GetData(18106, out recentCheckTime);				// 최근 출석 마지막 시간
			long passedDay = GlobalInfo.Instance.GetPassedDay(recentCheckTime);

			if (passedDay > 0)
			{
				ret = CSUtils.GetLocalString("CSG1_22__12");
			}
			else
			{
				ret = CSUtils.GetLocalString("CSG1_22__11");
			}
		}

		return ret;
	}

	/// <summary>
	/// Rank is index plus one in mChaosRankList. A null or empty list, or a member not in it, shows
	/// 0 with the suffix. Example: member at index 2 shows "3" plus the suffix.
	/// </summary>
	string Onxxx_ChaosValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		long nRank = 0;
		if (mChaosRankList != null && mChaosRankList.Count > 0)
		{
			for (int i = 0; i < mChaosRankList.Count; i++)
			{
				if (mUserID == mChaosRankList[i])
				{
					nRank = i + 1;
					break;
				}
			}
		}
		ret = nRank.ToString();
		ret += CSUtils.GetLocalString("CSG1_22__9");

		return ret;
	}

	/// <summary>
	/// Same lookup on mRaidRankList, but a member not found shows "-" instead of a zero rank.
	/// </summary>
	string Onxxx_HeroRaidValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		long nRank = 0;
		if (mRaidRankList.Count > 0)
		{
			for (int i = 0; i < mRaidRankList.Count; i++)
			{
				if (mUserID == mRaidRankList[i])
				{
					nRank = i + 1;
					break;
				}
			}
		}

		if (nRank > 0)
		{
			ret = nRank.ToString();
			ret += CSUtils.GetLocalString("CSG1_22__9");
		}
		else
		{
			ret = "-";
		}

		return ret;
	}

	/// <summary>
	/// keyValue is the grade key of the grade grid row; keys of 0 or less give empty text.
	/// </summary>
	string Onxxx_GradeNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		if (keyValue > 0)
		{
			ret = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", keyValue);
		}

		return ret;
	}

	/// <summary>
	/// Shows holders against the table limit, or only the count when the limit is 0, matching
	/// OnClickAppointBtn treating 0 as no limit. Example: limit 5, count 3 gives "3/5"; limit 0,
	/// count 7 gives "7".
	/// </summary>
	string Onxxx_GradeCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		if (keyValue > 0)
		{
			// 해당 길드의 직직위 최대치
			long max = CSVDataParser.Instance.GetCSVIntData("GuildMGrade", "GLDMG_MAX", keyValue);
			// 해당 길드의 직직위 카운트
			long count = GuildManager.Instance.GetCount_Duty(this.mGuildID, keyValue);

			if (max == 0)
				ret = count.ToString();
			else
				ret = count + "/" + max;
		}

		return ret;
	}

	/// <summary>
	/// Gives the appoint button control a handler that returns empty text with type None; the
	/// button's label comes from Onxxx_AppointBtnLabel.
	/// </summary>
	string Onxxx_GradeAppointBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string ret = string.Empty;

		return ret;
	}

	string Onxxx_AppointBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;
		
		ret = CSUtils.GetLocalString("CSG1_22__14");

		return ret;
	}

	string Onxxx_g1_22_3_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__15");

		return ret;
	}

	string Onxxx_g1_22_3_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__16");

		return ret;
	}

	string Onxxx_g1_22_3_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__17");

		return ret;
	}

	string Onxxx_g1_22_3_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		ret = CSUtils.GetLocalString("CSG1_22__18");

		return ret;
	}

	/// <summary>
	/// keyValue is a member ID from the change grid row; 0 or less gives empty text.
	/// </summary>
	string Onxxx_ChangeListUserNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ret = string.Empty;

		if (keyValue > 0)
		{
			ret = CSUsersInfo.Instance.GetPlayerName(keyValue);
		}

		return ret;
	}
	#endregion
	
	/// <summary>
	/// Turns a stored time into elapsed text against the synced clock. 1 to 30 whole days gives the
	/// days plus one suffix; under one day gives the hours plus another suffix; 31 days or more
	/// gives the month and day in Korean format. Example: 2 days 5 hours gives "2" plus the day
	/// suffix; 0 days 5 hours gives "5" plus the hour suffix; 45 days gives a month-day string.
	/// </summary>
	string GetLastTime(long time)
	{
		string ret = string.Empty;

		DateTime loginTime = CSUtils.GetConvertedDateTimeFromLong(time);
		DateTime now = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

		TimeSpan ts = now - loginTime;
		
		if (ts.Days < 31 && ts.Days > 0)
		{
			// 날짜로 계산
			ret = ts.Days + CSUtils.GetLocalString("CSG1_22__19");
		}
		else if (ts.Days <= 0)
		{
			// 시간으로 계산
			ret = ts.Hours + CSUtils.GetLocalString("CSG1_22__20");
		}
		else
		{
			// 월일로 출력
			ret = loginTime.ToString("m", System.Globalization.CultureInfo.CreateSpecificCulture("ko-KR"));
		}

		return ret;
	}

	/// <summary>
	/// Sort record for the chaos ranking: member ID, chaos point and the grade key read for that
	/// member.
	/// </summary>
	private struct MemberRankInfo
	{
		public long UserID;
		public long Point;
		public long Duty;
	}

	/// <summary>
	/// 토벌전 랭킹 리스트 가져오기
	/// </summary>
	List<long> GetMyGuildChaosRankList()
	{
		// Ranks the local player's guild, found through Get_GuildID_Me, by chaos point descending,
		// with ties broken by ascending grade key. Example: A has 300 points and grade 3, B has
		// 300 and grade 2, C has 500, so the order is C, B, A. Returns null when the guild isn't
		// found.
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		LanvoTra.PlayerData.Guild guild = GuildManager.Instance.Find_Guild(guildID);
		if (guild == null)
		{
			return null;
		}
		List<long> members = guild.GetList_Member();
		List<MemberRankInfo> infos = new List<MemberRankInfo>();
		for (int i = 0; i < members.Count; i++)
		{
			long userID = members[i];
			GuildMember member = GuildManager.Instance.Find_GuildMember(guildID, userID);
			long chaosPoint = member.GetVarValue(18123);
			long duty = member.GetVarValue(18103);
			MemberRankInfo info;
			info.UserID = userID;
			info.Point = chaosPoint;
			info.Duty = duty;
			infos.Add(info);
		}
		var sorted = infos.OrderByDescending(info => info.Point).ThenBy(info => info.Duty);
		// The sorted sequence is deferred but reads infos, not members, so clearing members before
		// enumerating it doesn't change the result; the list from GetList_Member is refilled and
		// returned.
		members.Clear();
		foreach (var item in sorted)
		{
			members.Add(item.UserID);
		}
		return members;
	}

	#region 패널
	public void InitUI(long userID)
	{
		// IDs and rank lists are set before the update message so the handlers read the new
		// member. Both pop-up windows are hidden afterwards, so each opening starts from a closed
		// state.
		this.mUserID = userID;
		this.mGuildID = CSPlayer.Instance.Get_GuildID(userID);
		this.mChaosRankList = GetMyGuildChaosRankList();
		this.mRaidRankList = CSRaidInfo.Instance.GetMyGuildRaidInfoByAIDList();

		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_22", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_22");
		GetUIGameObject("g1_22_2_SubWindow").gameObject.SetActive(false);
		GetUIGameObject("g1_22_3_ChangeWindow").gameObject.SetActive(false);
	}

	void InitSubWindow()
	{
		// Shows the grade window at local x 296, rebuilds its grid so the counts are current, and
		// resets its scroll position.
		Transform tf = GetUIGameObject("g1_22_2_SubWindow");
		GameObject subWindow = tf.gameObject;
		subWindow.SetActive(true);
		tf.localPosition = new Vector3(296, 0, 0);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_22", "g1_22_2_1_0_Grid", 0);
		UIScrollView sv = tf.GetComponentInChildren<UIScrollView>();
		if (sv != null)
		{
			sv.ResetPosition();
		}
	}

	void InitChangeWindow()
	{
		// Opened only from OnClickAppointBtn after mSelectGrade is set; its grid lists the holders
		// of that grade.
		Transform tf = GetUIGameObject("g1_22_3_ChangeWindow");
		GameObject changeWindow = tf.gameObject;
		changeWindow.SetActive(true);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_22", "g1_22_3_1_0_Grid", 0);
		UIScrollView sv = tf.GetComponentInChildren<UIScrollView>();
		if (sv != null)
		{
			sv.ResetPosition();
		}
	}

	public void CloseChangeWindow()
	{
		Transform tf = GetUIGameObject("g1_22_3_ChangeWindow");
		GameObject changeWindow = tf.gameObject;
		// Both selection fields are cleared, so a later change starts with no grade and no member
		// chosen.
		this.mSelectOtherID = 0;
		this.mSelectGrade = 0;
		changeWindow.SetActive(false);
	}

	public void RefreshUI()
	{
		//맴버 변경이후는 UI새로 고쳐야함 
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_22", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_22");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_22", "g1_22_2_1_0_Grid", 0);
	}

	//길드 멤버 직위정보를 보낸후 longWait 가 True일 경우 콜백되는 함수
	public void ChangeDuty()
	{
		// Clears the swap flag, then requests mSelectGrade for the viewed member; this relies on
		// mSelectGrade still holding the grade chosen in OnClickAppointBtn.
		mIsChange = false;
		GuildManager.Instance.Request_Guild_MemDuty(this.mUserID, (long)this.mSelectGrade);
	}
	#endregion
}
