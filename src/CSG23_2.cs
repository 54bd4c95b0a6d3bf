/*
 * Shows a ranked user list from the latest FreeWar record in a reusable scroll grid, with
 * localized header labels above it. InitUIManager maps control names to text or image callbacks,
 * and UpdateScrollList fills the grid with one row per user AID. When a row is drawn, its
 * callbacks read the AID from a_Par[0], fetch that user's rank data from CSRankManager and style
 * the text. GetColorLabelString and SetLabelEffect apply the same check: the local player first,
 * then a member of the player's guild, then anyone else. The row info button sends a user info
 * request for the row's AID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class CSG23_2 : UIManager2
{
	private NGUIGridBuilder			m_GridBuilder;

	// 패배/승리 수행 결과
	private enum RESULT_STATE
	{
		NONE = 0,
		WIN,
		LOSE,
	}

	public CSG23_2()
		: base()
	{
		
	}

	protected override void	OnDestroy()
	{
		Release();
	}

	// UI 초기화.
	protected override void InitUIManager()
	{
		// 랭킹
		SpecialControlHandler.Add("g23_2_2_1_1_1_Rank"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_1_Rank));
		SpecialControlHandler.Add("g23_2_2_1_1_2_Name"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_2_Name));
		SpecialControlHandler.Add("g23_2_2_1_1_3_Level"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_3_Level));
		SpecialControlHandler.Add("g23_2_2_1_1_4_Win"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_4_Win));
		SpecialControlHandler.Add("g23_2_2_1_1_5_Lose"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_5_Lose));
		SpecialControlHandler.Add("g23_2_2_1_1_6_Point"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_6_Point));
		SpecialControlHandler.Add("g23_2_2_1_1_7_Info"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_1_1_7_Info));
		// 캐릭터
		SpecialControlHandler.Add("g23_2_2_2_1_1_0_BG"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_0_BG));
		SpecialControlHandler.Add("g23_2_2_2_1_1_1_Rank"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_1_Rank));
		SpecialControlHandler.Add("g23_2_2_2_1_1_2_Name"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_2_Name));
		SpecialControlHandler.Add("g23_2_2_2_1_1_3_Level"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_3_Level));
		SpecialControlHandler.Add("g23_2_2_2_1_1_4_Win"			,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_4_Win));
		SpecialControlHandler.Add("g23_2_2_2_1_1_5_Lose"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_5_Lose));
		SpecialControlHandler.Add("g23_2_2_2_1_1_6_Point"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_6_Point));
		SpecialControlHandler.Add("g23_2_2_2_1_1_7_InfoBtn"		,new UIManager2.ProcessSpecialControlFn(Onxxx_g23_2_2_2_1_1_7_InfoBtn));
		
		// Button wiring runs only after all the special control callbacks are registered.
		InitButtonHandler();
	}

	// 돌아가기 버튼 처리
	public override void	OnBackButton()
	{
		// Deletes the prefabs named "g23_6", "g23_3", "g23_2" and "g23_1", including this screen's
		// own, one by one in this order.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_6");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
	}

	#region 메시지 처리 함수들
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	#endregion

	#region 이벤트 핸들러
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle kToggle = a_GO.GetComponent<UIToggle>();
			if(kToggle != null && kToggle.value == true)
			{
				UIContents contents = a_GO.GetComponent<UIContents>();
				Int64 nKeyValue = contents.GetKeyValue();
			}
		}
	}

	// 스크롤 리스트 초기화 및 갱신
	public void UpdateScrollList()
	{
		GameObject scrollView = GetGameObject("g23_2_2_2_1_Grid");
		if(scrollView == null)
		{
			return;
		}

		UIReuseGrid reuseGrid = scrollView.GetComponent<UIReuseGrid>();
		if(reuseGrid == null)
		{
			return;
		}

		// A grid that has not been initialised yet is set up with null before ClearItem or AddItem
		// is called on it.
		if(reuseGrid.IsInit() == false)
		{
			reuseGrid.InitData(null);
		}

		// Removes the previous rows so the list can be rebuilt in full. If GetUserAIDList returns
		// an empty list, the grid is left empty.
		reuseGrid.ClearItem(false);

		List<long> listUserAID = GetUserAIDList();
		for ( int i = 0; i < listUserAID.Count; ++i)
		{
			UIReuseContentsData data = new UIReuseContentsData();
			// The key value is the row index, which the background callback uses for alternating
			// rows. The first param is the user AID, which every row callback and the info button
			// read back.
			data.SetKeyValue(i);
			data.SetParam(listUserAID[i], 0);
			reuseGrid.AddItem(data, false);
		}
		
		// Rows are added with false, and all cells are then refreshed in one pass here.
		reuseGrid.UpdateAllCellData();
		
		UIReuseScrollView scrollView2 = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		// Scrolls the list back to its start after a rebuild. If there is no UIReuseScrollView
		// parent, this step is skipped.
		if(scrollView2)
			scrollView2.ResetPosition();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g23_2_2_2_1_1_7_InfoBtn"	, "OnClick_g23_2_2_2_1_1_7_InfoBtn");
	}

	void	OnClick_g23_2_2_2_1_1_7_InfoBtn(GameObject a_GO)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		if (contents != null)
		{
			// A zero or negative AID, for example on an unfilled row, sends no request.
			long userAID = contents.GetParam(0);
			if (userAID > 0)
			{
				CSGameConnector.Instance.RequestScoutUserInfo(userAID);
			}
		}
	}

#region 콜백 함수
	#region 상단 텍스트 처리.
	string	Onxxx_g23_2_2_1_1_1_Rank(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType	=	ScriptNameType.StringName;
		// Each header callback ignores its arguments and returns a fixed localized string as label
		// text.
		return CSUtils.GetLocalString("CSG23_2__1");
	}
	string	Onxxx_g23_2_2_1_1_2_Name(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__2");
	}
	string	Onxxx_g23_2_2_1_1_3_Level(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__3");
	}
	string	Onxxx_g23_2_2_1_1_4_Win(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__4");
	}
	string	Onxxx_g23_2_2_1_1_5_Lose(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__5");
	}
	string	Onxxx_g23_2_2_1_1_6_Point(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__6");
	}
	string	Onxxx_g23_2_2_1_1_7_Info(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_2__7");
	}
	#endregion

	#region 캐릭터정보 텍스트 처리
	string	Onxxx_g23_2_2_2_1_1_0_BG(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string strRetImage = string.Empty;
		// 짝수면 톤다운.
		Int64 i = a_KeyValue + 1;
		if( i % 2 == 0)
		{
			strRetImage = "";
		}
		else
		{
			strRetImage = "Freewar_1063";
		}

		return strRetImage;
	}

	string	Onxxx_g23_2_2_2_1_1_1_Rank(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType	=	ScriptNameType.StringName;
		string strRet = string.Empty;
		
		// Every row callback returns an empty result when a_Par is null or empty, or when a_Par[0]
		// is not a positive AID.
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				// Looks up the user in the most recent FreeWar record. If the user is not in it,
				// the cell stays empty and the label effect is not changed.
				Int64 nBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo aFreeWarOneUserInfo = CSRankManager.Instance.GetFreeWarOneUserInfo(nBasicNumber, a_Par[0]);
				
				if (aFreeWarOneUserInfo != null)
				{
					// Appends the localized suffix to the numeric order, so order 3 gives "3"
					// followed by the "CSG23_2__8" string.
					string strRank = aFreeWarOneUserInfo.order.ToString() + CSUtils.GetLocalString("CSG23_2__8");
					strRet = GetColorLabelString(a_Par[0], strRank);
					SetLabelEffect(a_GO, a_Par[0]);
				}
			}
		}
		
		return strRet;
	}
	
	string	Onxxx_g23_2_2_2_1_1_2_Name(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strRet = string.Empty;
	
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				// Unlike the rank cells, name and level come from CSUsersInfo and not from the
				// FreeWar record. This means they are filled for any positive AID.
				string strName = CSUsersInfo.Instance.GetPlayerName(a_Par[0]);
				strRet = GetColorLabelString(a_Par[0], strName);
				SetLabelEffect(a_GO, a_Par[0]);
			}
		}
		
		return strRet;
	}

	string	Onxxx_g23_2_2_2_1_1_3_Level(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strRet = string.Empty;
	
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				long nLevel = CSUsersInfo.Instance.GetPlayerLevel(a_Par[0]);
				string strLevel = nLevel.ToString();
				strRet = GetColorLabelString(a_Par[0], strLevel);
				SetLabelEffect(a_GO, a_Par[0]);
			}
		}
		
		return strRet;
	}

	string	Onxxx_g23_2_2_2_1_1_4_Win(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder kStrBuilder = new StringBuilder();

		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				Int64 nBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo aFreeWarOneUserInfo = CSRankManager.Instance.GetFreeWarOneUserInfo(nBasicNumber, a_Par[0]);
				
				if (aFreeWarOneUserInfo != null)
				{
					// The win and lose counts use a fixed colour tag and not GetColorLabelString,
					// and they do not call SetLabelEffect. "{0:N0}" adds group separators in the
					// current culture, for example 12345 becomes "12,345".
					kStrBuilder.Append("[14DD22FF]");
					kStrBuilder.Append( string.Format("{0:N0}", aFreeWarOneUserInfo.wincount));
					kStrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}
		
		return kStrBuilder.ToString();
	}

	string	Onxxx_g23_2_2_2_1_1_5_Lose(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder kStrBuilder = new StringBuilder();
		
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				Int64 nBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo aFreeWarOneUserInfo = CSRankManager.Instance.GetFreeWarOneUserInfo(nBasicNumber, a_Par[0]);
				
				if (aFreeWarOneUserInfo != null)
				{
					kStrBuilder.Append("[FFFFFFFF]");
					kStrBuilder.Append( string.Format("{0:N0}", aFreeWarOneUserInfo.losecount));
					kStrBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
			}
		}
		
		return kStrBuilder.ToString();
	}

	string	Onxxx_g23_2_2_2_1_1_6_Point(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string strRet = string.Empty;
		
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				Int64 nBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
				CSRankManager.FreeWarOneUserInfo aFreeWarOneUserInfo = CSRankManager.Instance.GetFreeWarOneUserInfo(nBasicNumber, a_Par[0]);
				
				if (aFreeWarOneUserInfo != null)
				{
					// Points are formatted with group separators and then coloured and outlined by
					// the same self and guild rule as the name and rank cells.
					Int64 nPoint = aFreeWarOneUserInfo.gainpoint;
					string strPoint = string.Format("{0:N0}", nPoint);
					strRet = GetColorLabelString(a_Par[0], strPoint);
					SetLabelEffect(a_GO, a_Par[0]);
				}
			}
		}
		
		return strRet;
	}

	string	Onxxx_g23_2_2_2_1_1_7_InfoBtn(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		// Returns no text. The callback works through alpha instead: the info button is hidden for
		// the local player's own row and shown for every other positive AID.
		a_ResultType = ScriptNameType.None;
		string strRet = string.Empty;
		
		if( a_Par != null && a_Par.Count >0)
		{
			if(a_Par[0] > 0)
			{
				if (a_Par[0] == CSPlayer.Instance.GetMyAID()) // 나라면
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, (float)0);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, (float)1);
				}
			}
		}

		return strRet;
	}
	#endregion
#endregion

#endregion
	
	#region Extra
	/// <summary>
	/// aUserAID의 길드정보를 얻어서 해당 유저와 내가 같은 길드인지를 판단해서 색상을 결정하고 이름과 합쳐서 LBL_COLOR_HEX 태그문을 만들어 리턴합니다
	/// </summary>
	string GetColorLabelString(long a_AID, string a_Data)
	{
		StringBuilder kStringBuilder = new StringBuilder();
		
		// The checks run in order. The local player gets LBL_COLOR_HEX_BASE_GREEN, a member of the
		// player's own guild gets LBL_COLOR_HEX_BASE_BLUE, and anyone else gets COLOR_HEX_BLACK
		// wrapped in square brackets. The text always ends with LBL_COLOR_HEX_QUIT.
		if (a_AID == CSPlayer.Instance.GetMyAID())
		{
			kStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
		}
		else
		{
			Int64 myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			// Finds a_AID among the members of the local player's guild. A null result counts as
			// not in the same guild.
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(myGuildID, a_AID);
			
			if (guildMember != null)
			{
				kStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLUE);
			}
			else
			{
				kStringBuilder.Append(string.Format("[{0}]",CSReadOnly.COLOR_HEX_BLACK));
			}
		}
		
		kStringBuilder.Append(a_Data);
		kStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		
		return kStringBuilder.ToString();
	}
	
	void	SetLabelEffect(GameObject labelObj, long a_AID)
	{
		// Uses the same self or guildmate test as GetColorLabelString. Those two users get an
		// outline, and every other user has the effect cleared. Clearing it matters because grid
		// cells are reused for other rows.
		bool bEffect = false;
		
		if (a_AID == CSPlayer.Instance.GetMyAID())
		{
			bEffect = true;
		}
		else
		{
			Int64 myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(myGuildID, a_AID);
			
			if (guildMember != null)
			{
				bEffect = true;
			}
		}
		
		UILabel label = labelObj.GetComponent<UILabel>();
		// Does nothing when the object has no UILabel.
		if (label)
		{
			if(bEffect == true)
			{
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}

	void OnCloseUI()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
		// Deletes the "g23_3" and "g23_1" prefabs, then this object by its own GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private List<long> GetUserAIDList()
	{
		List<Int64> listUserAID = new List<Int64>();
		
		Int64 nBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(nBasicNumber);
		
		if (freeWarBasicInfo != null)
		{
			// Passes 100 to GetFreeWarOneUserAIDList when building the row list. If there is no
			// basic info for the latest number, the empty list made above is returned instead.
			listUserAID = freeWarBasicInfo.GetFreeWarOneUserAIDList(100);
		}
		
		return listUserAID;
	}
	#endregion

}
