/*
 * Drives a castle guild-battle panel. It registers handlers that fill named UI controls with text,
 * position or button state for the castle selected in the CSGuildBattleCastleManager singleton,
 * plus button handlers for closing, requesting a reservation and opening a drop-info panel. When
 * the stamp list grid refreshes, UpdateGridControls caches each guild's stamp count in
 * mGuildStampCountDic and adds the guild UIDs as rows, whose handlers read names and counts back
 * by key. The timer label handler computes a countdown and, while time remains, restarts a
 * coroutine that rewrites the label every half second.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG38_6 : UIManager2
{
	// KeyValue: guildUID
	private List<long> mSortedGuildList = new List<long>();
	/// <summary>
	/// Maps guild UID to its gained stamp count for the selected castle. UpdateGridControls fills
	/// it and the row count handlers read it. Entries are overwritten on each refresh but never
	/// removed, so UIDs from an earlier castle can remain.
	/// </summary>
	private Dictionary<long, long> mGuildStampCountDic = new Dictionary<long, long>();
	
	public CSG38_6() : base()
	{}

	/// <summary>
	/// Deletes the g38_10 drop-info panel that OnClick_g38_6_2_5_DropInfoBtn may have opened, so it
	/// does not outlive this panel, then releases the base manager's resources.
	/// </summary>
	protected override void OnDestroy()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_10");		
		Release();
	}

	/// <summary>
	/// Resets the selection UI on the g38_1 panel before the base back handling runs. The cast
	/// assumes the manager registered as g38_1 is a CSG38_1. The reset is skipped when no such
	/// manager exists.
	/// </summary>
	public override void OnBackButton()
	{
		// 길드전성 타입선택으로 돌아가기
		UIManager2 parentUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_1");				
		if(parentUIManager != null)
		{			
			CSG38_1 r38_1UIManager = (CSG38_1)parentUIManager;
			r38_1UIManager.OnResetSelectUI();
		}
		
		base.OnBackButton();
	}
		
	/// <summary>
	/// Maps each control name to the handler that supplies its text or state; the base class
	/// invokes these by name when it refreshes the controls.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g38_6_1_1_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_1_1_1_Title));	
		SpecialControlHandler.Add("g38_6_2_Center", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_Center));			
		SpecialControlHandler.Add("g38_6_2_1_1_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_1_1_Count));
		SpecialControlHandler.Add("g38_6_2_1_2_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_1_2_Desc));
		SpecialControlHandler.Add("g38_6_2_1_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_1_4_Label));
		SpecialControlHandler.Add("g38_6_2_1_5_Resource", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_1_5_Resource));
		SpecialControlHandler.Add("g38_6_2_2_1_Timer", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_2_1_Timer));
		SpecialControlHandler.Add("g38_6_2_2_1_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_2_1_Desc));
		SpecialControlHandler.Add("g38_6_2_3_2_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_3_2_Title));
		SpecialControlHandler.Add("g38_6_2_3_3_0_0_0_GuildName", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_3_3_0_0_0_GuildName));
		SpecialControlHandler.Add("g38_6_2_3_3_0_0_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_3_3_0_0_2_Count));
		SpecialControlHandler.Add("g38_6_2_4_Btn", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_4_Btn));
		SpecialControlHandler.Add("g38_6_2_4_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_6_2_4_1_Label));			

		// ButtonHandlers
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	/// <summary>
	/// The reservation button uses the GameObject-parameter variant to match
	/// OnClick_g38_6_2_4_Btn(GameObject); the close and drop-info handlers take no arguments.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g38_6_1_1_3_CloseBtn", "OnClick_g38_6_1_1_3_CloseBtn");
		EventButtonAdder_ParamGameObject("g38_6_2_4_Btn", "OnClick_g38_6_2_4_Btn");		
		EventButtonAdder("g38_6_2_5_DropInfoBtn", "OnClick_g38_6_2_5_DropInfoBtn");				
	}
	
	/// <summary>
	/// Calls for any grid other than the stamp ranking list stop after the base update. Guild UIDs
	/// of 0 are skipped. Each remaining guild's count is looked up, cached and given to the sorter.
	/// The UIDs are read back in sorted order and each becomes a grid row whose KeyValue is the
	/// guild UID, which the row handlers receive as lKeyValue.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue = 0L)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		
		if(a_GO.name.Equals("g38_6_2_3_3_0_List") == false)
		{
			return;
		}
		
		if(a_GridBuilder == null)
		{
			return;
		}

		// Data를 정렬해 준다. 스탬프 수가 많은 순으로 정렬
		long castleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		List<long> guildUIDList = TSingleton<CSGuildBattleCastleManager>.Instance.GetGainStampGuildUIDList(castleTID);
		
		// <guildUID, count>
		StructSort sortStructure = new StructSort();		
		for(int i = 0; i < guildUIDList.Count; ++i)
		{
			long guildUID = guildUIDList[i];
			if(guildUID == 0)
			{
				// 획득한 길드가 없다.
				continue;
			}
			
			long stampCount = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildGainStampCount(castleTID, guildUID);
			sortStructure.AddData(guildUID, stampCount);
			// Cached so the row count handler can show a guild's count from the row key alone; a
			// repeated UID just overwrites the same entry.
			mGuildStampCountDic[guildUID] = stampCount;
		}

		// stamp count가 많은 순으로 설정한다.
		sortStructure.Sort(false, false, false);
		
		List<long> sortedGuildUIDList = new List<long>();
		// Copies the UIDs out in the order the sorter left them, discarding the counts, which stay
		// available through mGuildStampCountDic.
		for(int i = 0; i < sortStructure.GetSize(); ++i)
		{
			LongSortingData sortData = new LongSortingData();
			sortStructure.GetData(i, ref sortData);
			
			long guildUID = sortData.KeyValue;
			sortedGuildUIDList.Add(guildUID);
		}

		// Emptied once its contents are copied into sortedGuildUIDList, since the sorter is not
		// read again.
		sortStructure.Reset();

		// Data를 세팅한다.
		a_GridBuilder.InitDataWithoutDelete(this);
		for(int i = 0; i < sortedGuildUIDList.Count; ++i)
		{
			SortingData2 sortingData = new SortingData2();
			sortingData.KeyValue = sortedGuildUIDList[i];
			// The loop index is the row position, so rows appear in sorted order, and each row
			// carries only the guild UID as its key.
			a_GridBuilder.AddData(i, sortingData);		
		}
			
		a_GridBuilder.AddMakeTable(this);
		
		// 갱신을 했으면 Scroll의 Position을 0,0으로 맞춰준다.
		GameObject scrollView = GetGameObject("g38_6_2_3_3_ScrollView");
		if(scrollView)
		{
			UIScrollView scrollViewScript = scrollView.GetComponent<UIScrollView>();
			scrollViewScript.ResetPosition();
		}
	}
	
	void OnClick_g38_6_1_1_3_CloseBtn()
	{
		OnBackButton();
	}

	/// <summary>
	/// Sends a guild battle reservation request for the selected castle and does nothing when the
	/// TID is 0 or less. The payload is two variable-length 64-bit values, the castle TID and then
	/// GBT_CASTLE. They are written into a buffer of VarParser.PACKETSIZE_64 bytes, and only
	/// sendBuffer.Length() bytes are sent.
	/// </summary>
	void OnClick_g38_6_2_4_Btn(GameObject go)
	{
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID <= 0)
		{
			return;
		}
		
		// 점령요청
		byte[] buffer = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer sendBuffer = new COutputBuffer(buffer);
		sendBuffer.WriteVariant64(selectCastleTID);
		sendBuffer.WriteVariant64((long)GuildBattleType.GBT_CASTLE);
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_GUILD_BATTLE_RESERVATION_REQ, 
		                                          sendBuffer.Length(), buffer);
	}
	
	/// <summary>
	/// Opens g38_10 keyed to the selected castle TID and refreshes its grid; OnDestroy deletes that
	/// panel again.
	/// </summary>
	void OnClick_g38_6_2_5_DropInfoBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_10", 0, TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID);	
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_10", "g38_10_2_2_1_1_Grid", 0);
	}

	/// <summary>
	/// Looks up the castle name in the CT_NAME column of the Castle table by the selected TID; with
	/// no castle selected the title is empty.
	/// </summary>
	string Onxxx_g38_6_1_1_1_Title(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		string strTxt = string.Empty;
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID > 0)
		{
			strTxt = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", selectCastleTID);	
		}
				
		return strTxt;
	}	
	
	/// <summary>
	/// Moves the center group instead of setting text, hence ScriptNameType.None and the empty
	/// return. Four castle indexes get an x offset of 300 local units. Every other selected castle
	/// goes back to the origin, so an offset from a previous selection does not persist. With no
	/// selection the position is left as it was.
	/// </summary>
	string Onxxx_g38_6_2_Center(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.None;
		
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID <= 0)
		{
			return string.Empty;
		}
		
		// 해당 길드전성 IDX에 따른 위치 고정 (테이블에서 가져오지 않고 노가다로.)
		if(selectCastleTID == (long)GuildCastleIndex.CASTLE_SILVER1 || 
		   selectCastleTID == (long)GuildCastleIndex.CASTLE_SILVER2 ||
		   selectCastleTID == (long)GuildCastleIndex.CASTLE_IRON2 ||
		   selectCastleTID == (long)GuildCastleIndex.CASTLE_GOLD8)
		{
			go.transform.localPosition = new Vector3(300.0f, 0.0f, 0.0f);
		}
		else
		{
			go.transform.localPosition = Vector3.zero;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Starts with fallback text ending in 3/3, which is kept when no castle is selected or the
	/// player has no member entry for it. Otherwise it shows maxCount minus reservations. With 1
	/// reservation and the max of 3 it reads 2/3, and at 3 it reads 0/3. Above 3 it switches to the
	/// red CSG38_6__15 text.
	/// </summary>
	string Onxxx_g38_6_2_1_1_Count(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
				
		StringBuilder strBuilder = new StringBuilder();
		strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
		strBuilder.Append(CSUtils.GetLocalString("CSG38_6__1"));
		strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		strBuilder.Append("3/3");	
		string strTxt = strBuilder.ToString();
		
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID > 0)
		{
			long myAID = CSPlayer.Instance.GetMyAID();
			CSGuildBattleMember guildBattleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(selectCastleTID, myAID);
			if(guildBattleMember != null)
			{
				long reservationCount = guildBattleMember.GetVarValue(PropertyAvatar.PA_RESERVATION_COUNT);
				
				long maxCount = GetMaxCount();
				
				// Clears the fallback text so the member-specific text replaces it instead of
				// being appended to it.
				strBuilder.Length = 0;
				
				// 출전수 체크
				if(reservationCount <= maxCount)
				{
					long reservationRemainCount = maxCount - reservationCount;
					
					strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
					strBuilder.Append(CSUtils.GetLocalString("CSG38_6__1"));
					strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					strBuilder.Append(reservationRemainCount);
					strBuilder.Append("/");
					strBuilder.Append(maxCount);
				}
				else
				{
					// maxCount 초과한 경우
					strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
					strBuilder.Append(CSUtils.GetLocalString("CSG38_6__15"));
					strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				}
				
				strTxt = strBuilder.ToString();
			}
		}
		
		return strTxt;
	}

	string Onxxx_g38_6_2_1_2_Desc(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_6__2");
	}
	
	/// <summary>
	/// Shows the yellow CSG38_6__10 text only when a castle is selected; otherwise the label is
	/// empty.
	/// </summary>
	string Onxxx_g38_6_2_1_4_Label(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder strBuilder = new StringBuilder();
				
		// 요구 NPC
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID > 0)
		{
			strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
			strBuilder.Append(CSUtils.GetLocalString("CSG38_6__10"));
			strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}

		string strTxt = strBuilder.ToString();		
		return strTxt;
	}	

	/// <summary>
	/// Builds one line per stamp type enabled for the castle, in silver, iron, gold order. A type
	/// is enabled when its CT_*_ACTIVE column is positive, and its CT_MAX_* count is formatted as
	/// currency. Only the silver and iron lines end in a line break, so the text ends with a break
	/// when gold is disabled.
	/// </summary>
	string Onxxx_g38_6_2_1_5_Resource(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder strBuilder = new StringBuilder();
		
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		if(selectCastleTID > 0)
		{		
			long silverStampTID = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SILVER_ACTIVE", selectCastleTID);
			long ironStampTID = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_IRON_ACTIVE", selectCastleTID);
			long goldStampTID = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_GOLD_ACTIVE", selectCastleTID);	
			
			// 은성
			if(silverStampTID > 0)
			{
				long rewardCount = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_SILVER", selectCastleTID);
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__11"));
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14"));		// 최대 x개
				strBuilder.Append(CSUtils.Instance.GetString_Currency(rewardCount));
				strBuilder.AppendLine();
			}
			
			// 철성
			if(ironStampTID > 0)
			{
				long rewardCount = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_IRON", selectCastleTID);
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__13"));
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14"));		// 최대 x개
				strBuilder.Append(CSUtils.Instance.GetString_Currency(rewardCount));
				strBuilder.AppendLine();
			}

			// 금성
			if(goldStampTID > 0)
			{
				long rewardCount = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_GOLD", selectCastleTID);
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__12"));
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__14"));		// 최대 x개
				strBuilder.Append(CSUtils.Instance.GetString_Currency(rewardCount));
			}					
		}
		
		string strTxt = strBuilder.ToString();
		return strTxt;
	}	
	
	/// <summary>
	/// Shows the default CSG38_6__7 text unless the player's leave time plus
	/// GBDELAYEDTIMEMENTERINGGUILDBATTLE minutes is at least one second after the synced time. Then
	/// the remaining seconds are added to default(DateTime) so the HH : mm : ss format prints them
	/// as a duration. For example, 125 seconds prints 00 : 02 : 05, and whole days are not shown.
	/// </summary>
	string Onxxx_g38_6_2_2_1_Timer(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder strBuilder = new StringBuilder();				
		
		strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
		strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7"));
		strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		
		string strTxt = strBuilder.ToString();		
		
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		
		if(selectCastleTID > 0)
		{
			// 퇴장 시간 체크
			long myAID = CSPlayer.Instance.GetMyAID();
			CSGuildBattleMember guildBattleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(selectCastleTID, myAID);
			if(guildBattleMember != null)
			{
				long leaveTime = guildBattleMember.GetVarValue(PropertyAvatar.PA_GUILD_BATTLE_LEAVE_TIME);
				if(leaveTime > 0)
				{
					DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(leaveTime);
					lastTime = lastTime.AddMinutes((double)((long)GuildBattleConstants.GBDELAYEDTIMEMENTERINGGUILDBATTLE));

					TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();					
					double totalSec = diffTime.TotalSeconds;
					if(totalSec >= 1.0)
					{
						DateTime resultTime = default(DateTime);
						resultTime = resultTime.AddSeconds(totalSec);
						
						strBuilder.Length = 0;
						strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
						strBuilder.Append(CSUtils.GetLocalString("CSG38_6__3"));	// 만료 시간:
						strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						strBuilder.Append(string.Format("{0:HH : mm : ss}", resultTime));

						strTxt = strBuilder.ToString();
						
						// Hands ongoing updates to EndedTimeLabelCoroutine; because
						// UpdateRemainTime stops any running copy first, repeated refreshes of
						// this label leave one countdown running.
						UpdateRemainTime();
					}					
				}
			}
		}
		
		return strTxt;
	}	
	
	string Onxxx_g38_6_2_2_1_Desc(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_6__4");
	}
	
	string Onxxx_g38_6_2_3_1_Token(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_6__5");			
	}
	
	string Onxxx_g38_6_2_3_1_Desc(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		StringBuilder strBuilder = new StringBuilder();			
		
		return strBuilder.ToString();		
	}

	string Onxxx_g38_6_2_3_2_Title(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_6__8");		
	}
	
	/// <summary>
	/// lKeyValue is the guild UID set as the row's KeyValue in UpdateGridControls; a value of 0 or
	/// less gives an empty name.
	/// </summary>
	string Onxxx_g38_6_2_3_3_0_0_0_GuildName(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		
		string name = string.Empty;
		if(lKeyValue > 0)
		{
			name = GuildManager.Instance.GetGuildName(lKeyValue);
		}

		return name;
	}	
	
	/// <summary>
	/// Reads the count that UpdateGridControls cached for this UID, so that method must have run
	/// for it first; the dictionary indexer throws KeyNotFoundException for a UID it never stored.
	/// </summary>
	string Onxxx_g38_6_2_3_3_0_0_2_Count(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
				
		string gainStampCount = string.Empty;
		if(lKeyValue > 0)
		{		
			gainStampCount = mGuildStampCountDic[lKeyValue].ToString();
		}

		return gainStampCount;			
	}	

	/// <summary>
	/// Shows the second entry of mSortedGuildList when that list holds at least two guilds,
	/// otherwise an empty string.
	/// </summary>
	string Onxxx_g38_6_2_3_3_1_0_GuildName(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
			
		string name = string.Empty;
		if(mSortedGuildList.Count > 1)
		{
			long guildUID = mSortedGuildList[1];
			name = GuildManager.Instance.GetGuildName(guildUID);
		}

		return name;
	}	
	
	/// <summary>
	/// Uses the second entry of mSortedGuildList as the dictionary key, so that UID also needs a
	/// cached count from UpdateGridControls.
	/// </summary>
	string Onxxx_g38_6_2_3_3_1_2_Count(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
				
		string gainStampCount = string.Empty;
		if(mSortedGuildList.Count > 1)
		{
			long guildUID = mSortedGuildList[1];
			gainStampCount = mGuildStampCountDic[guildUID].ToString();
		}

		return gainStampCount;			
	}
	
	/// <summary>
	/// Sets the button's look and enabled flag from whether the battle state is active:
	/// DEF_NAME_UI_1568 and enabled when active, DEF_NAME_UI_1569 and disabled otherwise. It
	/// returns no text, hence ScriptNameType.None.
	/// </summary>
	string Onxxx_g38_6_2_4_Btn(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.None;
		
		if(TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveBattleState())
		{
			// 출전 버튼이 활성화 상태
			TSingleton<CSUtilManager>.Instance.SetButtonState(go, CSReadOnly.DEF_NAME_UI_1568, true);
			return string.Empty;
		}
		else
		{
			// 출전 버튼이 비활성화 상태
			TSingleton<CSUtilManager>.Instance.SetButtonState(go, CSReadOnly.DEF_NAME_UI_1569, false);
		}		
		
		return string.Empty;
	}	
	
	string Onxxx_g38_6_2_4_1_Label(GameObject go, long lKeyName, long lKeyValue, out ScriptNameType resultType, List<long> lPar = null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_6__6");
	}
	
	/// <summary>
	/// Writes the default text first. If the player has a leave time, it loops every half second,
	/// recomputing the remaining time and rewriting the label. Once under one second remains it
	/// restores the default text and stops. The leave time is read once at the start, so a later
	/// change only takes effect when the coroutine is restarted.
	/// </summary>
	IEnumerator EndedTimeLabelCoroutine()
	{
		GameObject goTime = GetGameObject("g38_6_2_2_1_Timer");
		StringBuilder strBuilder = new StringBuilder();
		if(goTime != null)
		{
			UILabel timeLabel = goTime.GetComponent<UILabel>();
			if(timeLabel != null)
			{			
				// default 처리
				strBuilder.Length = 0;				
				strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
				strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7"));
				strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
				timeLabel.text = strBuilder.ToString();						
				
				long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
				long myAID = CSPlayer.Instance.GetMyAID();
				CSGuildBattleMember guildBattleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(selectCastleTID, myAID);
				if(guildBattleMember != null)
				{
					long leaveTime = guildBattleMember.GetVarValue(PropertyAvatar.PA_GUILD_BATTLE_LEAVE_TIME);
					if(leaveTime > 0)
					{
						while(true)
						{
							// Recomputed on every pass against the current synced time, so the
							// label follows that clock rather than counting down on its own.
							DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(leaveTime);
							lastTime = lastTime.AddMinutes((double)((long)GuildBattleConstants.GBDELAYEDTIMEMENTERINGGUILDBATTLE));
							
							TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();					
							double totalSec = diffTime.TotalSeconds;
							if(totalSec < 1.0)
							{
								strBuilder.Length = 0;				
								strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
								strBuilder.Append(CSUtils.GetLocalString("CSG38_6__7"));
								strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
								timeLabel.text = strBuilder.ToString();
								break;
							}
							
							DateTime resultTime = default(DateTime);
							resultTime = resultTime.AddSeconds(totalSec);
							
							strBuilder.Length = 0;
							strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_GOLD_BRIGHT);
							strBuilder.Append(CSUtils.GetLocalString("CSG38_6__3"));	// 만료 시간:
							strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);						
							strBuilder.Append(string.Format("{0:HH : mm : ss}", resultTime));
							timeLabel.text = strBuilder.ToString();

							// A half-second wait keeps the displayed seconds at most about half a
							// second behind the synced clock.
							yield return new WaitForSeconds(0.5f);
						}
					}
				}
			}
		}
		
		yield return null;
	}	
	
	/// <summary>
	/// Fixed cap of 3 reservations, the same total as the 3/3 fallback text in the count label.
	/// </summary>
	long GetMaxCount()
	{
		return 3;
	}
	
	/// <summary>
	/// Stopping by name before starting keeps two countdowns from writing the same label. Stopping
	/// by name works because the coroutine is also started by name.
	/// </summary>
	public void UpdateRemainTime()
	{
		StopCoroutine("EndedTimeLabelCoroutine");
		StartCoroutine("EndedTimeLabelCoroutine");
	}
}
