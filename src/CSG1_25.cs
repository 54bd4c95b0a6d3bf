/*
 * Lists the posts of the player's guild board in a grid on a HUD screen, and lets the player
 * delete their own posts or open the write dialog. UpdateGridControls copies the guild's board
 * list into a dictionary keyed by post number. It then adds one row per post, with the row index
 * as KeyValue and the post number as par1. Each row's icon, name, text, date and delete-button
 * handler turns the row index back into a post number through m_GridBuilder and looks that post up
 * in the dictionary. These handlers therefore work only after UpdateGridControls has stored the
 * grid and filled the dictionary. InitUI sets the title and the top HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG1_25 : CSHUDController
{
	// GridBuilder
	private NGUIGridBuilder m_GridBuilder = null;

	// 데이터 리스트
	private Dictionary<long, GuildBoardInfo> m_DicBoardInfo = new Dictionary<long, GuildBoardInfo>();

	public CSG1_25()
	{
	}
	
	protected override void OnDestroy()
	{
		Release();
	}
	
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g1_25_2_1_1_1_1_1_Icon",	new ProcessSpecialControlFn(Onxxx_g1_25_2_1_1_1_1_1_Icon)); // Icon
		SpecialControlHandler.Add("g1_25_2_1_1_1_2_Name",	new ProcessSpecialControlFn(Onxxx_g1_25_2_1_1_1_2_Name)); // 닉네임
		SpecialControlHandler.Add("g1_25_2_1_1_1_3_Desc",	new ProcessSpecialControlFn(Onxxx_g1_25_2_1_1_1_3_Desc)); // 설명
		SpecialControlHandler.Add("g1_25_2_1_1_1_4_Date",	new ProcessSpecialControlFn(Onxxx_g1_25_2_1_1_1_4_Date)); // 날짜
		SpecialControlHandler.Add("g1_25_2_1_1_1_5_DeleteBtn",		new ProcessSpecialControlFn(Onxxx_g1_25_2_1_1_1_5_DeleteBtn)); // 삭제버튼
		SpecialControlHandler.Add("g1_25_3_1_1_Name",		new ProcessSpecialControlFn(Onxxx_g1_25_3_1_1_Name)); // 글 작성버튼
		
		// Register Event Handler
		InitButtonHandler();
	}

	public override void OnMsg2( string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// On create, the old rows are destroyed and the reference dropped before the base handles
		// the message, so lookups cannot hit rows from an earlier opening.
		if(a_MessageID == UIMessage.MSG_CREATE)
		{
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
		}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if(toggle != null)
			{
                if (toggle.value == true)
                {
                    long uiContentIndex = a_GO.GetComponent<UIContents>().GetKeyValue();
                }
            }
		}			
	}

	public override void UpdateGridControls(UnityEngine.GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g1_25_2_1_1_Grid" && a_GridBuilder != null)
		{
			// The previously stored grid is cleared as well as the incoming one, in case they are
			// different objects.
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
			}

			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = a_GridBuilder;

			SetGuildBoardInfo();

			List<long> listNumber = GetBoradNumberList();
			for(int i = 0; i < listNumber.Count; ++i)
			{
				SortingData2 sortData = new SortingData2();
				// With posts numbered 17 and 12 in list order, row 0 gets par1 17 and row 1 gets
				// par1 12; the row index, not the post number, is what the row handlers receive as
				// a_KeyValue.
				sortData.KeyValue = i;
				sortData.par1 = listNumber[i];
				m_GridBuilder.AddData(i, sortData);
			}

			m_GridBuilder.ReMakeTable(this, false);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g1_25_1_1_BackBtn",			"OnClick_g1_25_1_1_BackBtn");					// UI 종료 버튼
		EventButtonAdder("g1_25_1_2_1_3_Btn",			"OnClickMoneyPlus",		100);					// 보유 금액 변경 버튼
		EventButtonAdder("g1_25_1_2_2_3_Btn",			"OnClickMoneyPlus",		20);					// 보유 금액 변경 버튼
		EventButtonAdder("g1_25_1_2_3_3_Btn",			"OnClickMoneyPlus",		40);					// 보유 금액 변경 버튼
		EventButtonAdder("g1_25_1_3_ChatBtn",			"OnClickChatting"									); // 채팅 버튼
		EventButtonAdder("g1_25_1_4_OptionBtn",			"OnClickOption"										);	// 옵션 버튼
		EventButtonAdder("g1_25_1_5_MessageBtn",		"OnClickMail"										); // 쪽지 버튼
		EventButtonAdder_ParamGameObject("g1_25_2_1_1_1_5_DeleteBtn", "OnClick_g1_25_2_1_1_1_5_DeleteBtn"	);	// 삭제 버튼
		EventButtonAdder("g1_25_3_1_WriteBtn",				"OnClick_g1_25_3_1_WriteBtn"				);	// 글 작성 버튼
	}

	private void OnClick_g1_25_1_1_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnClick_g1_25_2_1_1_1_5_DeleteBtn(GameObject a_GO)
	{
		UIContents uiContents = a_GO.GetComponent<UIContents>();
		if(uiContents != null)
		{
			long index = uiContents.GetKeyValue();
			// The button's key value is its row index, which the grid maps to the post number; a
			// post number of 0 or below sends no request.
			long boardNo = m_GridBuilder.GetSortData_Par1((int)index);
			if(boardNo > 0)
			{
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMANDID_CG_DELETE_GUILDBOARD_BIN_VAR1(boardNo);
			}
		}
	}

	private void OnClick_g1_25_3_1_WriteBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g1_26");
	}

	private string Onxxx_g1_25_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GOLD);
	}

	private string Onxxx_g1_25_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string goldStr = string.Empty;

		long gold = CSPlayer.Instance.GetMyGold();
		// A negative balance shows an empty string; "{0:N0}" adds group separators with no
		// decimals, so 1234567 shows as "1,234,567" under a culture that uses commas.
		if(gold >= 0)
		{
			goldStr = string.Format("{0:N0}", gold);
		}

		return goldStr;
	}

	private string Onxxx_g1_25_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
	}

	private string Onxxx_g1_25_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string SilverStr = string.Empty;

		long Silver = CSPlayer.Instance.GetMySilver();
		if(Silver >= 0)
		{
			SilverStr = string.Format("{0:N0}", Silver);
		}

		return SilverStr;
	}

	private string Onxxx_g1_25_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GPOINT);
	}

	private string Onxxx_g1_25_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSPlayer.Instance.GetString_AllOrder();
	}

	private string Onxxx_g1_25_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_25__1");
	}

	private string Onxxx_g1_25_2_1_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string spriteName = string.Empty;

		GuildBoardInfo info = GetGuildBoardInfo(a_KeyValue);
		if(info != null)
		{
			// The author's icon value is read from the cached player info, and a portrait is
			// looked up only when that value is above 0.
			long a_Commander_TID = CSPlayer.Instance.GetPlayerInfo(info.AID).GetPlayerData(0 , (long)ePlayerDataType.icon_f);
			if(a_Commander_TID > 0)
			{
				spriteName = (string)CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", a_Commander_TID);
			}
		}

		return spriteName;
	}

	private string Onxxx_g1_25_2_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string strNickName = string.Empty;

		GuildBoardInfo info = GetGuildBoardInfo(a_KeyValue);
		if(info != null)
		{
			strNickName = CSUsersInfo.Instance.GetPlayerName(info.AID);
		}

		return strNickName;
	}

	private string Onxxx_g1_25_2_1_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string Desc = string.Empty;

		GuildBoardInfo info = GetGuildBoardInfo(a_KeyValue);
		if(info != null)
		{
			Desc = info.comments;
		}

		return Desc;
	}

	private string Onxxx_g1_25_2_1_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string strDate = string.Empty;

		GuildBoardInfo info = GetGuildBoardInfo(a_KeyValue);
		if(info != null)
		{
			System.DateTime date = (System.DateTime)info.writeTime;
			// Formats as year.month.day hour:minute on a 24-hour clock.
			strDate = date.ToString("yyyy.MM.dd HH:mm");
		}

		return strDate;
	}

	private string Onxxx_g1_25_2_1_1_1_5_DeleteBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if(m_GridBuilder != null)
		{
			GuildBoardInfo info = GetGuildBoardInfo(a_KeyValue);
			if(info != null)
			{
				// Only the author of a post gets an active delete button; on every other row it is
				// set with 0.0f and false.
				if(CSPlayer.Instance.GetMyAID() == info.AID)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
				}
			}
		}

		return string.Empty;
	}
	
	private string Onxxx_g1_25_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_25__2");
	}
	#region function

	/// <summary>
	/// Returns post numbers in board order and skips null entries; unlike SetGuildBoardInfo it
	/// keeps duplicate numbers, so two rows can resolve to the same dictionary entry.
	/// </summary>
	private List<long> GetBoradNumberList()
	{
		List<long> listRet = new List<long>();

		LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();
		if(myGuild != null)
		{
			GuildBoardInfo info = null;
			List<GuildBoardInfo> listBoard = myGuild.GetBoardList();
			if(listBoard != null)
			{
				for(int i = 0; i < listBoard.Count; ++i)
				{
					info = listBoard[i];
					if(info != null)
					{
						listRet.Add(info.no);
					}
				}
			}
		}

		return listRet;
	}

	/// <summary>
	/// When a post number repeats, the dictionary keeps the first post with that number.
	/// </summary>
	private void SetGuildBoardInfo()
	{
		m_DicBoardInfo.Clear();

		LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();
		if(myGuild != null)
		{
			GuildBoardInfo info = null;
			List<GuildBoardInfo> listBoard = myGuild.GetBoardList();
			if(listBoard != null)
			{
				for(int i = 0; i < listBoard.Count; ++i)
				{
					info = listBoard[i];
					if(info != null)
					{
						if(m_DicBoardInfo.ContainsKey(info.no) == false)
						{
							m_DicBoardInfo.Add(info.no, info);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when no grid is stored, when the row's post number is 0 or below, or when the
	/// number is not in the dictionary; callers then show empty text or no change.
	/// </summary>
	private GuildBoardInfo GetGuildBoardInfo(long a_Index)
	{
		GuildBoardInfo result = null;

		if(m_GridBuilder != null)
		{
			long boardIndex = m_GridBuilder.GetSortData_Par1((int)a_Index);
			if(boardIndex > 0 && m_DicBoardInfo != null && m_DicBoardInfo.ContainsKey(boardIndex))
			{
				result = m_DicBoardInfo[boardIndex];
			}
		}

		return result;
	}

	public void InitUI()
	{
		string guildBoardName = CSUtils.GetLocalString("CSG1_25__1");
		SetTitle(guildBoardName);

		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
	#endregion
}
