/*
 * Shows the ranking list for free-war 1:1 challenges. UpdateScrollList takes the latest shared
 * ranking snapshot from CSRankManager, stores it, and adds one row to a reuse grid for each
 * positive account ID (AID). Each row's key name is its row index and its key value is the AID.
 * The grid then calls the handlers registered in InitUIManager for each control, passing those
 * keys back. Row handlers look the AID up in the stored snapshot to build coloured text, images or
 * button visibility, and the row info button asks the server for that user's details.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using LanvoTra.PlayerData;

// 자유경쟁 1:1 대전신청(랭킹 전체보기)
public class CSG23_6 : UIManager2 
{
	/// <summary>
	/// Rebuilt on every UpdateScrollList call from a request for 100 AIDs; set to an empty list
	/// when no snapshot exists, so the loop there adds no rows.
	/// </summary>
	List<long> mShareFreewarList;               //자유경쟁 상위 100리스트
	/// <summary>
	/// Snapshot read by every row handler; it is only assigned when a snapshot is found, and row
	/// text handlers return null while it is still null.
	/// </summary>
	CSRankManager.FreeWarBasicInfo mShareFreewarInfo = null;
	
	protected override void OnDestroy()
	{
		Release();
	}
	
	/// <summary>
	/// Each key must match a control name in the prefab; the handler is called with that control's
	/// GameObject and the row keys, and its string becomes the control's text or image name
	/// depending on a_ResultType.
	/// </summary>
	protected override void InitUIManager()
	{
		//타입 : 이름
		SpecialControlHandler.Add("g23_6_2_1_1_0_Rank"  	, Onxxx_g23_6_2_1_1_0_Rank);
		SpecialControlHandler.Add("g23_6_2_1_1_1_ServerName", Onxxx_g23_6_2_1_1_1_ServerName);
		SpecialControlHandler.Add("g23_6_2_1_1_2_Name"  	, Onxxx_g23_6_2_1_1_2_Name);
		SpecialControlHandler.Add("g23_6_2_1_1_3_Win"  	, Onxxx_g23_6_2_1_1_3_Win);
		SpecialControlHandler.Add("g23_6_2_1_1_4_Lose"  	, Onxxx_g23_6_2_1_1_4_Lose);
		SpecialControlHandler.Add("g23_6_2_1_1_5_Point"  	, Onxxx_g23_6_2_1_1_5_Point);
		SpecialControlHandler.Add("g23_6_2_1_1_6_Info"  	, Onxxx_g23_6_2_1_1_6_Info);			
		
		// Per-row cell handlers, called once per visible row with a_KeyName as the row index and
		// a_KeyValue as the AID.
		SpecialControlHandler.Add("g23_6_2_2_0_0_0_BG"  	, Onxxx_g23_6_2_2_0_0_0_BG);
		SpecialControlHandler.Add("g23_6_2_2_0_0_1_Rank"  	, Onxxx_g23_6_2_2_0_0_1_Rank);
		SpecialControlHandler.Add("g23_6_2_2_0_0_2_Server"  	, Onxxx_g23_6_2_2_0_0_2_Server);
		SpecialControlHandler.Add("g23_6_2_2_0_0_3_Name"  	 	, Onxxx_g23_6_2_2_0_0_3_Name);
		SpecialControlHandler.Add("g23_6_2_2_0_0_4_Win"  	 	, Onxxx_g23_6_2_2_0_0_4_Win);
		SpecialControlHandler.Add("g23_6_2_2_0_0_5_Lose"  	 	, Onxxx_g23_6_2_2_0_0_5_Lose);
		SpecialControlHandler.Add("g23_6_2_2_0_0_6_Point"  	, Onxxx_g23_6_2_2_0_0_6_Point);
		SpecialControlHandler.Add("g23_6_2_2_0_0_8_PowerIcon"	, Onxxx_g23_6_2_2_0_0_8_PowerIcon);
		SpecialControlHandler.Add("g23_6_2_2_0_0_9_InfoBtn"  	, Onxxx_g23_6_2_2_0_0_9_InfoBtn);
		
		InitButtonHandler();
	}
	
	///////////////////////////////////////////////

	public override void OnBackButton()
	{
		//g23_1 : 자유경쟁 메뉴 UI
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_6");
		// Besides this screen, the g23_3, g23_2 and g23_1 screens are deleted too, so back closes
		// the whole free-war menu chain.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
	}
	
	
	///////////////////////////////////////////////

	protected void InitButtonHandler()
	{
		// The handler receives the clicked GameObject so it can read the AID that UpdateScrollList
		// stored on that row.
		EventButtonAdder_ParamGameObject("g23_6_2_2_0_0_9_InfoBtn", "OnClick_UserInfoBtn");
	}
	
	//Prefab :: g23_6_2_2_0_0_9_InfoBtn
	void OnClick_UserInfoBtn(GameObject a_GO)
	{
		// The row's key value is the AID set in UpdateScrollList; a missing UIContents or a
		// non-positive AID sends no request.
		UIContents contents = a_GO.GetComponent<UIContents>();
		if(contents != null)
		{
			long aid = contents.GetKeyValue();
			if(aid > 0)
			{
				CSGameConnector.Instance.RequestScoutUserInfo(aid);
			}
		}
	}
	
	///////////////////////////////////////////////

	public  void UpdateScrollList()
	{
		GameObject gridGO = GetGameObject("g23_6_2_2_0_Grid");
		if(gridGO == null)
			return;
		
		UIReuseGrid reuseGrid = gridGO.GetComponent<UIReuseGrid>();
		if(reuseGrid == null)
			return;
		
		// The grid is initialised once on first use; later calls reuse it.
		if(!reuseGrid.IsInit())
			reuseGrid.InitData(null);
		
		// Previous rows are removed before rebuilding, so repeated calls don't append duplicates.
		reuseGrid.ClearItem(false);
		
		//랭킹
		long freeWarBasicNumber = CSRankManager.Instance.GetLatestShareFreeWarBasicNumber();
		CSRankManager.FreeWarBasicInfo basicInfo = CSRankManager.Instance.GetShareFreeWarBasicInfo(freeWarBasicNumber);
		if(basicInfo != null)
		{
			// mShareFreewarInfo is set together with the list so that row handlers resolve AIDs
			// against the same snapshot the rows came from.
			mShareFreewarList = basicInfo.GetFreeWarOneUserAIDList(100);
			mShareFreewarInfo = basicInfo;
		}
		else
		{
			mShareFreewarList = new List<long>(); 
		}
				
		// index counts only added rows, so key names stay consecutive when zero AIDs are skipped:
		// a list [5, 0, 9] gives rows with key names 0 and 1 holding AIDs 5 and 9. The BG handler
		// relies on these indices for striping.
		int index = 0;
		for(int i = 0; i < mShareFreewarList.Count; i++)
		{
			long aid = mShareFreewarList[i];
			
			if(aid > 0)
			{
				UIReuseContentsData rcd = new UIReuseContentsData();
				rcd.SetKeyName(index);
				rcd.SetKeyValue(aid);		
				// Items are added without a per-item refresh; UpdateAllCellData below draws them
				// all at once.
				reuseGrid.AddItem(rcd, false);		
				index++;
			}
		}
		
		reuseGrid.UpdateAllCellData();
		
		// Resetting the scroll view keeps the rebuilt list from staying at the old scroll offset.
		UIReuseScrollView scrollView = reuseGrid.GetComponentInParent<UIReuseScrollView>();
		if( scrollView )
			scrollView.ResetPosition();
	}

	///////////////////////////////////////////////

	string Onxxx_g23_6_2_1_1_0_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The header handlers ignore the keys and return fixed localized text.
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__1"); //순위
	}	
	
	string Onxxx_g23_6_2_1_1_1_ServerName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__2"); //서버명
	}	
	
	string Onxxx_g23_6_2_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__3"); //닉네임
	}	
	
	string Onxxx_g23_6_2_1_1_3_Win(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__4"); //승	
	}	
	
	string Onxxx_g23_6_2_1_1_4_Lose(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__5"); //패
	}	
	
	string Onxxx_g23_6_2_1_1_5_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__6"); //보상
	}	
		
	string Onxxx_g23_6_2_1_1_6_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_6__7"); //정보	
	}	
		
	
	string Onxxx_g23_6_2_2_0_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string imageName = string.Empty;
		// Shifting the index by one makes odd row indices get the stripe: index 0 becomes 1 (odd,
		// empty image name), index 1 becomes 2 (even, "Freewar_1063").
		a_KeyName += 1;
		if(a_KeyName > 0 && (a_KeyName) % 2 == 0)
		{
			imageName = "Freewar_1063";
		}
		return imageName;
	}	
	
	string Onxxx_g23_6_2_2_0_0_1_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string rankText = string.Empty;
		// Returns null with no snapshot, but an empty string when the AID has no entry in it.
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			if(userInfo != null)
			{
				// The rank number is followed by a localized suffix, then coloured and outlined by
				// the same own-account and guild rule as the other columns.
				rankText = userInfo.order.ToString() + CSUtils.GetLocalString("CSG20_1__18");
				rankText = GetColorLabelString(a_KeyValue, rankText);
				SetLabelEffect(a_GO, a_KeyValue);
			}
		}
		return rankText;
	}	
	
	string Onxxx_g23_6_2_2_0_0_2_Server(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string serverText = string.Empty;
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			if(userInfo != null)
			{
				long serverID = userInfo.serverID;
				// The server name comes from the global server table by the user's server ID; if
				// that ID isn't found the cell stays empty and no colour or outline is applied.
				LanvoTra.CSGlobalGameServerInfo.GameServerData serverData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(serverID);
				if(serverData != null)
				{
					serverText = serverData.ServerName;
					serverText = GetColorLabelString(a_KeyValue, serverText);
					SetLabelEffect(a_GO, a_KeyValue);
				}				
			}
		}
		return serverText;
	}	
	
	string Onxxx_g23_6_2_2_0_0_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string nameText = string.Empty;
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			if(userInfo != null)
			{
				nameText = userInfo.name;
				
				// Keeps the text between the first and second ")" characters: "A)Bob" gives "Bob",
				// "A)B)C" gives "B"; a name without ")" is used unchanged.
				string[] tokens0 = {")"};
				string[] tokens = nameText.Split(tokens0, StringSplitOptions.None);
				if(tokens.Length > 1) {
					nameText = tokens[1];
				}
				
				nameText = GetColorLabelString(a_KeyValue, nameText);
				SetLabelEffect(a_GO, a_KeyValue);
			}
		}
		return nameText;		
	}	
	
	string Onxxx_g23_6_2_2_0_0_4_Win(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder sb = new StringBuilder();
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			if(userInfo != null)
			{
				// Wins use a fixed colour tag, not the own-account and guild colouring, and get no
				// outline; N0 adds group separators, e.g. 1234 as "1,234" in a culture that uses
				// commas.
				sb.Append("[14DD22FF]");
				sb.Append(string.Format("{0:N0}", userInfo.wincount));
				sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}
		
		return sb.ToString();
	}	
	
	string Onxxx_g23_6_2_2_0_0_5_Lose(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		StringBuilder sb = new StringBuilder();
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			if(userInfo != null)
			{
				// Losses also use a fixed colour tag, closed by the same quit tag as the wins
				// column.
				sb.Append("[FFFFFFFF]");
				sb.Append(string.Format("{0:N0}", userInfo.losecount));
				sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}
		
		return sb.ToString();
	}	
	
	string Onxxx_g23_6_2_2_0_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string pointString = string.Empty;
		if(mShareFreewarInfo == null)
			return null;
		
		if(a_KeyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(a_KeyValue);
			// The points value is formatted by GetString_Currency before the shared colouring and
			// outline are applied.
			pointString = CSUtils.Instance.GetString_Currency(userInfo.gainpoint);;
			pointString = GetColorLabelString(a_KeyValue, pointString);
			SetLabelEffect(a_GO, a_KeyValue);
		}
		
		return pointString;
	}
	
	string Onxxx_g23_6_2_2_0_0_8_PowerIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string iconName = string.Empty;
		if(a_KeyValue > 0)
		{
			// The power comes from CSPlayer for this AID, not from the ranking snapshot, and maps
			// to a sprite base name; the animation plays frames named that base plus "_" at 5
			// frames per second.
			long power = CSPlayer.Instance.GetLastMaxPower(a_KeyValue);			
			iconName = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(power);
			
			UISpriteAnimation anim = a_GO.GetComponent<UISpriteAnimation>();
			if(anim != null)
			{
				anim.namePrefix = iconName + "_";//유저 접두사
				anim.framesPerSecond = 5;
				anim.Play();
			}
		}
		
		return iconName;
	}	
	
	string Onxxx_g23_6_2_2_0_0_9_InfoBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The result type is None, so the string isn't shown; the handler only sets alpha, hiding
		// the info button on the player's own row and showing it on every other row.
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long aid = a_KeyValue;
			if(aid == CSPlayer.Instance.GetMyAID())
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
			}
		}
		return result;
	}
	
	
	
	/////////////////////////////////////////////////////////////////////////////
	 string GetColorLabelString(long a_AID, string a_Data)
	{
		// Colour priority: the player's own AID, then members of the player's guild, then everyone
		// else in black; the text is always closed with the quit tag.
		StringBuilder sb = new StringBuilder();
		if(a_AID == CSPlayer.Instance.GetMyAID())
		{
			sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
		}
		else
		{
			long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			GuildMember memberData = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildID, a_AID);
			if(memberData != null)
			{		
				sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLUE);
			}
			else
			{
				sb.Append("[" + CSReadOnly.COLOR_HEX_BLACK + "]");				
			}
		}
		
		sb.Append(a_Data);		
		sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		
		return sb.ToString();
	}
	
	
	void SetLabelEffect(GameObject labelObj, long a_AID)
	{
		// Uses the same highlight rule as GetColorLabelString. The effect is set to None in the
		// other case, so a label that earlier showed a highlighted AID doesn't keep its outline.
		bool bCheck = false;
		if(a_AID == CSPlayer.Instance.GetMyAID())
		{
			bCheck = true;
		}
		else
		{
			long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			GuildMember memberData = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildID, a_AID);
			if(memberData != null)
			{		
				bCheck = true;
			}
		}
		
		UILabel uiLabel = labelObj.GetComponent<UILabel>();
		if(uiLabel)
		{
			if(bCheck)
				uiLabel.effectStyle = UILabel.Effect.Outline;
			else
				uiLabel.effectStyle = UILabel.Effect.None;

		}		
	}
	
	
	/////////////////////////////////
	
	void OnCloseUI()
	{
		// Unlike OnBackButton, this removes g23_3, g23_1 and this object by its own name, leaving
		// g23_2 in place.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}	
	
	/// <summary>
	/// 랭킹 상위 100명 AID 리스트 가져오기
	/// </summary>
	List<long> GetUserAIDList()
	{
		List<long> rankingAIDList = new List<long>();
		// Reads the non-shared ranking via GetLatestFreeWarBasicNumber and GetFreeWarBasicInfo,
		// unlike UpdateScrollList, and returns an empty list when that snapshot isn't found.
		long freeWarBasicNumber = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		CSRankManager.FreeWarBasicInfo basicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(freeWarBasicNumber);
		if(basicInfo != null)
		{
			rankingAIDList = basicInfo.GetFreeWarOneUserAIDList(100);
		}
		
		return rankingAIDList;
	}
}
