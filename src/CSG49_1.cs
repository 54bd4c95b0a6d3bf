/*
 * Runs a three-tab screen for the ManToMan mode: a ranking list, an attack history and a defense
 * history, plus a side panel with the player's own figures, a countdown, a repeat toggle and an
 * attack button. InitUIManager maps widget names to provider methods that the UIManager2 base
 * calls with a cell's KeyVar and keyValue, and it wires buttons and toggles to click handlers.
 * InitUI selects the ranking tab, and RefreshGrid then shows the matching header and list and
 * fills a reusable grid with keys from CSRankManager; each row cell looks up its own data by that
 * key. A coroutine refreshes the countdown widgets every half second, and the repeat toggle and
 * back button share repeat counters held on CSBattleObjectMgr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG49_1 : UIManager2
{
	/// <summary>
	/// Each value is also a child index in RefreshGrid (Rank 0, AttackHistory 1, DefenseHistory 2)
	/// and the int parameter the three tab toggles pass to OnChangeTab. Reordering the values means
	/// reordering the children under the column group and the scroll view to match.
	/// </summary>
	public enum TableType
	{
		Rank,
		AttackHistory,
		DefenseHistory
	}
		/// <summary>
		/// Tab whose header and list are shown. It starts as Rank (0) and changes only in
		/// OnChangeTab. RefreshGrid() and UpdateGrid() re-render whatever tab is stored here.
		/// </summary>
		private CSG49_1.TableType mCurrentTab;
		public CSG49_1()
	{
	}
		/// <summary>
		/// Releases this window, then asks the guild manager to reset its guild list as the window
		/// is destroyed.
		/// </summary>
		protected override void OnDestroy()
	{
		this.Release();
		LanvoTra.PlayerData.GuildManager.Instance.ResetList_Guild();
	}
		/// <summary>
		/// Clears all three repeat fields on the shared CSBattleObjectMgr before the base back
		/// handling runs. This stops a repeat count armed by the repeat toggle from outliving the
		/// screen.
		/// </summary>
		public override void OnBackButton()
	{
		CSBattleObjectMgr.Instance.IsRepeat = false;
		CSBattleObjectMgr.Instance.RepeatRemain = 0L;
		CSBattleObjectMgr.Instance.MaxRepeat = 0L;
		base.OnBackButton();
	}
		/// <summary>
		/// Registers every provider before InitButtonHandler and InitToggleHandler run. Each
		/// provider returns a string that resultType marks as text (StringName), a sprite name
		/// (ImageName) or nothing (None).
		/// </summary>
		protected override void InitUIManager()
	{
		base.InitUIManager();
		// Each tab label is registered under two widget names that share one provider, so both
		// labels of a tab show the same localized string.
		this.SpecialControlHandler.Add("g49_1_1_0_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel0));
		this.SpecialControlHandler.Add("g49_1_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel0));
		this.SpecialControlHandler.Add("g49_1_1_0_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel1));
		this.SpecialControlHandler.Add("g49_1_1_0_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel1));
		this.SpecialControlHandler.Add("g49_1_1_0_2_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel2));
		this.SpecialControlHandler.Add("g49_1_1_0_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TabLabel2));
		// Providers in the g49_1_1_1_1 group ignore their keys and return fixed localized header
		// text. Providers in the g49_1_1_1_2 group read keyValue to fill one row of the rank,
		// attack or defense grid.
		this.SpecialControlHandler.Add("g49_1_1_1_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_3_Label));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_0_Rank", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_0_Rank));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_1_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_2_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_2_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_3_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_3_Point));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_4_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_4_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_1_0_1_5_Info", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_0_1_5_Info));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_0_BG));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_1_Rank));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_2_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_3_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_3_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_4_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_4_Point));
		this.SpecialControlHandler.Add("g49_1_1_1_2_0_0_5_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_0_0_5_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_0_Result", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_0_Result));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_1_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_2_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_2_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_3_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_3_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_4_Time", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_4_Time));
		this.SpecialControlHandler.Add("g49_1_1_1_1_1_1_5_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_1_1_5_Point));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_0_BG));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_1_Result", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_1_Result));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_2_PowerIcon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_2_PowerIcon));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_3_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_3_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_4_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_4_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_5_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_5_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_6_Time", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_6_Time));
		this.SpecialControlHandler.Add("g49_1_1_1_2_1_0_7_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_1_0_7_Point));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_0_Result", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_0_Result));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_1_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_2_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_2_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_3_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_3_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_4_Time", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_4_Time));
		this.SpecialControlHandler.Add("g49_1_1_1_1_2_1_5_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_1_2_1_5_Point));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_0_BG));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_1_Result", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_1_Result));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_2_PowerIcon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_2_PowerIcon));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_3_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_3_Name));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_4_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_4_Level));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_5_DefensePower", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_5_DefensePower));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_6_Time", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_6_Time));
		this.SpecialControlHandler.Add("g49_1_1_1_2_2_0_7_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_1_2_2_0_7_Point));
		this.SpecialControlHandler.Add("g49_1_1_2_0_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_0_0_Label));
		this.SpecialControlHandler.Add("g49_1_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_1_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_1_3_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_3_0_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_1_4_PowerIcon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_4_PowerIcon));
		this.SpecialControlHandler.Add("g49_1_1_2_1_5_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_5_0_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_1_5_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_5_1_Value));
		this.SpecialControlHandler.Add("g49_1_1_2_1_6_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_6_0_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_1_6_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_1_6_1_Value));
		this.SpecialControlHandler.Add("g49_1_1_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_2_1_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_2_3_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_2_3_1_Value));
		this.SpecialControlHandler.Add("g49_1_1_2_2_3_2_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_2_3_2_Point));
		this.SpecialControlHandler.Add("g49_1_1_2_3_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_3_0_Label));
		this.SpecialControlHandler.Add("g49_1_1_2_4_ResetTime", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_4_ResetTime));
		this.SpecialControlHandler.Add("g49_1_1_2_4_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_4_0_Label));
		this.SpecialControlHandler.Add("g49_1_1_2_4_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_4_1_Label));
		this.SpecialControlHandler.Add("g49_1_1_2_4_2_RemainSlider", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_4_2_RemainSlider));
		this.SpecialControlHandler.Add("g49_1_1_2_4_2_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_4_2_1_Label));
		// This widget is also registered as a toggle in InitToggleHandler. Its provider here
		// switches it off whenever it is rendered, while the toggle event updates the repeat
		// counters.
		this.SpecialControlHandler.Add("g49_1_1_2_6_0_RepeatToggle", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_6_0_RepeatToggle));
		this.SpecialControlHandler.Add("g49_1_1_2_6_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_6_0_0_Name));
		this.SpecialControlHandler.Add("g49_1_1_2_7_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g49_1_1_2_7_Label));
		this.InitButtonHandler();
		this.InitToggleHandler();
	}
		/// <summary>
		/// Binds the four buttons by widget name to handler method names. The row info button uses
		/// the ParamGameObject variant so its handler receives the clicked row object and can read
		/// that row's key.
		/// </summary>
		private void InitButtonHandler()
	{
		base.EventButtonAdder_ParamGameObject("g49_1_1_1_2_0_0_6_InfoBtn", "OnClickUserInfoBtn");
		base.EventButtonAdder("g49_1_1_2_1_3_ChangeBtn", "OnClickSquadChangeBtn");
		base.EventButtonAdder("g49_1_1_2_2_2_RewardBtn", "OnClickRewardInfoBtn");
		base.EventButtonAdder("g49_1_1_2_3_AttackBtn", "OnClickRequestAttack");
	}
		/// <summary>
		/// The last argument becomes a_Param in the handler. The three tabs pass 0, 1 and 2, which
		/// OnChangeTab casts to TableType. The repeat toggle passes 0, which its handler does not
		/// read.
		/// </summary>
		protected void InitToggleHandler()
	{
		base.EventToggleAdder("g49_1_1_0_0_Ranking", "OnChangeTab", 0);
		base.EventToggleAdder("g49_1_1_0_1_AttackHistory", "OnChangeTab", 1);
		base.EventToggleAdder("g49_1_1_0_2_DefenseHistory", "OnChangeTab", 2);
		base.EventToggleAdder("g49_1_1_2_6_0_RepeatToggle", "OnChangeRepeatToggle", 0);
	}
		/// <summary>
		/// Reads the key stored on the clicked row's UIContents and asks the server for scout
		/// information on it. On the rank grid that key is the same value the row's name cell
		/// passes to GetPlayerName. A row without UIContents is ignored.
		/// </summary>
		private void OnClickUserInfoBtn(GameObject go)
	{
		UIContents component = go.GetComponent<UIContents>();
		if (component == null)
		{
			return;
		}
		long keyValue = component.GetKeyValue();
		CSGameConnector.Instance.RequestScoutUserInfo(keyValue);
	}
		/// <summary>
		/// Opens the squad window and primes it in a fixed order: first OnOpenUI with NONE, then
		/// OnUpdateUI with race id 20 and the nation's current squad for that race, then OnOpenUI
		/// with SQUAD. The data is therefore loaded before the window switches to its squad view.
		/// If UIOpen returns null, nothing happens.
		/// </summary>
		private void OnClickSquadChangeBtn()
	{
		CSG3_1 squadWindow = (CSG3_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
		if (squadWindow != null)
		{
			squadWindow.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			long raceTid = 20L;
			long currentSquadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(raceTid);
			squadWindow.OnUpdateUI(raceTid, currentSquadTID);
			squadWindow.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
		}
	}
		/// <summary>
		/// Opens the reward window and calls its InitUI. If UIOpen returns null, nothing happens.
		/// </summary>
		private void OnClickRewardInfoBtn()
	{
		CSG49_2 rewardWindow = (CSG49_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g49_2", true, false);
		if (rewardWindow != null)
		{
			rewardWindow.InitUI();
		}
	}
		/// <summary>
		/// Uses the same three-way time test as the countdown providers. The start and end values
		/// come from global vars 12228 and 12229, and each is checked with IsRestTime. Only the
		/// middle case, where beforeStart is false and beforeEnd is true, can send an attack. The
		/// cases before the start and after the end both show the same message key.
		/// </summary>
		private void OnClickRequestAttack()
	{
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		if (beforeStart)
		{
			MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0L, 0L, null, null, null);
			return;
		}
		if (!beforeStart && beforeEnd)
		{
			// Each attack needs at least one ManToMan order. With 0 orders the lack-of-order
			// message appears. With 1 or more, a preloader starts and then the attack request
			// packet is sent.
			long requiredOrder = 1L;
			long myManToManOrder = CSPlayer.Instance.GetMyManToManOrder();
			if (myManToManOrder >= requiredOrder)
			{
				TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN();
			}
			else
			{
				MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_MANTOMANORDER", 0L, 0L, null, null, null);
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0L, 0L, null, null, null);
		}
	}
		/// <summary>
		/// Acts only when the toggle reports on, so a tab being switched off neither changes
		/// mCurrentTab nor rebuilds the grid. a_Param 0, 1 or 2 maps directly onto TableType.
		/// </summary>
		private void OnChangeTab(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle component = a_GO.GetComponent<UIToggle>();
			if (component != null && component.value)
			{
				this.mCurrentTab = (CSG49_1.TableType)a_Param;
				this.RefreshGrid();
			}
		}
	}
		/// <summary>
		/// Copies the toggle state into IsRepeat, then sets both RepeatRemain and MaxRepeat either
		/// to the number of battles the current orders allow or to 0 when the toggle is off.
		/// </summary>
		private void OnChangeRepeatToggle(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle component = a_GO.GetComponent<UIToggle>();
			if (component != null)
			{
				CSBattleObjectMgr.Instance.IsRepeat = component.value;
				if (component.value)
				{
					// Integer division by the orders spent per battle gives the repeat count,
					// rounded down. For example, 7 orders divided by 1 gives 7 repeats. At a cost
					// of 2 per battle, the same 7 orders would give 3.
					long orderPerBattle = 1L;
					long myManToManOrder = CSPlayer.Instance.GetMyManToManOrder();
					long repeatRemain = myManToManOrder / orderPerBattle;
					CSBattleObjectMgr.Instance.RepeatRemain = repeatRemain;
					CSBattleObjectMgr.Instance.MaxRepeat = repeatRemain;
				}
				else
				{
					CSBattleObjectMgr.Instance.RepeatRemain = 0L;
					CSBattleObjectMgr.Instance.MaxRepeat = 0L;
				}
			}
		}
	}
		/// <summary>
		/// This and the other fixed-label providers ignore every argument and return one localized
		/// string by key. The unused local has no effect on the result.
		/// </summary>
		private string Onxxx_TabLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__2");
	}
		private string Onxxx_TabLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__3");
	}
		private string Onxxx_TabLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__4");
	}
		private string Onxxx_g49_1_1_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__28");
	}
		private string Onxxx_g49_1_1_1_1_0_1_0_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__6");
	}
		private string Onxxx_g49_1_1_1_1_0_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__7");
	}
		private string Onxxx_g49_1_1_1_1_0_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__8");
	}
		private string Onxxx_g49_1_1_1_1_0_1_3_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__9");
	}
		private string Onxxx_g49_1_1_1_1_0_1_4_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__10");
	}
		private string Onxxx_g49_1_1_1_1_0_1_5_Info(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__11");
	}
		/// <summary>
		/// Striped row background. Only rows with a positive keyValue and an odd KeyVar get the
		/// sprite. For example, KeyVar 1, 3 and 5 show it, while 0, 2 and 4 get an empty sprite
		/// name. A negative odd KeyVar also gets none, because C# remainder keeps the sign (-1 % 2
		/// is -1).
		/// </summary>
		private string Onxxx_g49_1_1_1_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (keyValue > 0L && KeyVar % 2L == 1L)
		{
			text = "SingleCombat_1009";
		}
		else
		{
			text = string.Empty;
		}
		return text;
	}
		/// <summary>
		/// On the rank grid, keyValue is the player key itself, not an index. The text is the rank
		/// entry's Order followed by localized suffix CSG49_1__5. Without a positive key or a rank
		/// entry, the cell is empty. Either way, the label is recolored for the viewing player.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_0_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ManToManRank_INFO manToManRankInfo = CSRankManager.Instance.GetManToManRankInfo(keyValue);
			if (manToManRankInfo != null)
			{
				text += manToManRankInfo.Order;
				text += CSUtils.GetLocalString("CSG49_1__5");
			}
		}
		// Runs even when keyValue is 0, so empty cells still get the non-own color.
		this.SetLabelColorMine(keyValue, cgo);
		return text;
	}
		private string Onxxx_g49_1_1_1_2_0_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			// Every rank row cell calls SetLabelColorMine after filling its text, so the viewing
			// player's own row stands out across all columns.
			text = CSUsersInfo.Instance.GetPlayerName(keyValue);
		}
		this.SetLabelColorMine(keyValue, cgo);
		return text;
	}
		private string Onxxx_g49_1_1_1_2_0_0_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			text += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
		}
		this.SetLabelColorMine(keyValue, cgo);
		return text;
	}
		/// <summary>
		/// Reads Point from the same rank entry the rank column uses and formats it with
		/// GetString_Currency. A missing entry leaves the cell empty.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_0_0_4_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ManToManRank_INFO manToManRankInfo = CSRankManager.Instance.GetManToManRankInfo(keyValue);
			if (manToManRankInfo != null)
			{
				long point = manToManRankInfo.Point;
				text = CSUtils.Instance.GetString_Currency(point);
			}
		}
		this.SetLabelColorMine(keyValue, cgo);
		return text;
	}
		/// <summary>
		/// Reads player data key 10141 for this player and formats it with GetString_Currency. The
		/// same key feeds the defense power cells of both history grids and the player's own value
		/// at g49_1_1_2_1_6_1.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_0_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long playerData = CSPlayer.Instance.GetPlayerInfo(keyValue).GetPlayerData(0L, 10141L);
			text = CSUtils.Instance.GetString_Currency(playerData);
		}
		this.SetLabelColorMine(keyValue, cgo);
		return text;
	}
		private string Onxxx_g49_1_1_1_1_1_1_0_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__12");
	}
		private string Onxxx_g49_1_1_1_1_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__13");
	}
		private string Onxxx_g49_1_1_1_1_1_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__14");
	}
		private string Onxxx_g49_1_1_1_1_1_1_3_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__15");
	}
		private string Onxxx_g49_1_1_1_1_1_1_4_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__16");
	}
		private string Onxxx_g49_1_1_1_1_1_1_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__17");
	}
		/// <summary>
		/// Same striping rule as the rank grid background. Here keyValue is an index shifted up by
		/// one, which is still positive for the first entry.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (keyValue > 0L && KeyVar % 2L == 1L)
		{
			text = "SingleCombat_1009";
		}
		else
		{
			text = string.Empty;
		}
		return text;
	}
		/// <summary>
		/// History grid keys are list values plus 1, written in UpdateAttackList, so keyValue &gt;
		/// 0 rejects only empty cells and keyValue - 1 recovers the index. For example, list value
		/// 0 is stored as key 1 and read back as index 0. Win 0 and Win 1 pick two different
		/// sprites; any other Win value leaves the cell empty.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_1_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				if (manToManAttackInfo.Win == 0L)
				{
					result = "SingleCombat_1022";
				}
				else if (manToManAttackInfo.Win == 1L)
				{
					result = "SingleCombat_1021";
				}
			}
		}
		return result;
	}
		/// <summary>
		/// Picks the power tier sprite from the attack entry player's last max power, using the
		/// same GetPowerSpriteName call as the player's own icon.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_2_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(manToManAttackInfo.AID);
				result = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
			}
		}
		return result;
	}
		/// <summary>
		/// Looks the name up by the history entry's AID, not by keyValue, because keyValue here is
		/// a shifted list index.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				text += CSUsersInfo.Instance.GetPlayerName(manToManAttackInfo.AID);
			}
		}
		return text;
	}
		private string Onxxx_g49_1_1_1_2_1_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				text += CSUsersInfo.Instance.GetPlayerLevel(manToManAttackInfo.AID);
			}
		}
		return text;
	}
		private string Onxxx_g49_1_1_1_2_1_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				long playerData = CSPlayer.Instance.GetPlayerInfo(manToManAttackInfo.AID).GetPlayerData(0L, 10141L);
				result = CSUtils.Instance.GetString_Currency(playerData);
			}
		}
		return result;
	}
		/// <summary>
		/// Formats the entry's Time field with the month-day-hour-minute-second formatter, the same
		/// formatter the countdown label uses for the start and end values.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_6_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				long time = manToManAttackInfo.Time;
				result = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(time);
			}
		}
		return result;
	}
		/// <summary>
		/// Wraps the gained points in an NGUI color tag closed by [-]. Win 1 adds a plus sign and
		/// uses one color; Win 0 uses the other color and prints the number as stored. For example,
		/// Win 1 with GainPoint 15 gives "[14DD22FF]+15[-]". Any other Win value leaves the cell
		/// empty.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_1_0_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManAttackInfo = CSRankManager.Instance.GetManToManAttackInfo(index);
			if (manToManAttackInfo != null)
			{
				long gainPoint = manToManAttackInfo.GainPoint;
				if (manToManAttackInfo.Win == 0L)
				{
					string str = text;
					text = str + "[D91C1CFF]" + gainPoint + "[-]";
				}
				else if (manToManAttackInfo.Win == 1L)
				{
					string str = text;
					text = str + "[14DD22FF]+" + gainPoint + "[-]";
				}
			}
		}
		return text;
	}
		/// <summary>
		/// The defense header reuses the attack header's localized keys 12 to 17, so both history
		/// tabs show the same column titles.
		/// </summary>
		private string Onxxx_g49_1_1_1_1_2_1_0_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__12");
	}
		private string Onxxx_g49_1_1_1_1_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__13");
	}
		private string Onxxx_g49_1_1_1_1_2_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__14");
	}
		private string Onxxx_g49_1_1_1_1_2_1_3_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__15");
	}
		private string Onxxx_g49_1_1_1_1_2_1_4_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__16");
	}
		private string Onxxx_g49_1_1_1_1_2_1_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__17");
	}
		private string Onxxx_g49_1_1_1_2_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (keyValue > 0L && KeyVar % 2L == 1L)
		{
			text = "SingleCombat_1009";
		}
		else
		{
			text = string.Empty;
		}
		return text;
	}
		/// <summary>
		/// Same shifted-index lookup as the attack side, but against the defense list. The mapping
		/// is reversed: Win 0 uses the sprite the attack side gives Win 1, and the other way round.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_2_0_1_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				if (manToManDefenseInfo.Win == 0L)
				{
					result = "SingleCombat_1021";
				}
				else if (manToManDefenseInfo.Win == 1L)
				{
					result = "SingleCombat_1022";
				}
			}
		}
		return result;
	}
		private string Onxxx_g49_1_1_1_2_2_0_2_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(manToManDefenseInfo.AID);
				result = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
			}
		}
		return result;
	}
		private string Onxxx_g49_1_1_1_2_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				text += CSUsersInfo.Instance.GetPlayerName(manToManDefenseInfo.AID);
			}
		}
		return text;
	}
		private string Onxxx_g49_1_1_1_2_2_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				text += CSUsersInfo.Instance.GetPlayerLevel(manToManDefenseInfo.AID);
			}
		}
		return text;
	}
		private string Onxxx_g49_1_1_1_2_2_0_5_DefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				long playerData = CSPlayer.Instance.GetPlayerInfo(manToManDefenseInfo.AID).GetPlayerData(0L, 10141L);
				result = CSUtils.Instance.GetString_Currency(playerData);
			}
		}
		return result;
	}
		private string Onxxx_g49_1_1_1_2_2_0_6_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				long time = manToManDefenseInfo.Time;
				result = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(time);
			}
		}
		return result;
	}
		/// <summary>
		/// Also reversed from the attack side: Win 0 gets the plus sign and the color the attack
		/// side uses for Win 1, and Win 1 gets the other color with the number as stored.
		/// </summary>
		private string Onxxx_g49_1_1_1_2_2_0_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			long index = keyValue - 1L;
			CSRankManager.ManToManHistory_INFO manToManDefenseInfo = CSRankManager.Instance.GetManToManDefenseInfo(index);
			if (manToManDefenseInfo != null)
			{
				long gainPoint = manToManDefenseInfo.GainPoint;
				if (manToManDefenseInfo.Win == 0L)
				{
					string str = text;
					text = str + "[14DD22FF]+" + gainPoint + "[-]";
				}
				else if (manToManDefenseInfo.Win == 1L)
				{
					string str = text;
					text = str + "[D91C1CFF]" + gainPoint + "[-]";
				}
			}
		}
		return text;
	}
		private string Onxxx_g49_1_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__27");
	}
		private string Onxxx_g49_1_1_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__25");
	}
		private string Onxxx_g49_1_1_2_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__24");
	}
		/// <summary>
		/// Passes 0L as the player id, as the other own-player cells here do. The same sprite name
		/// drives a UISpriteAnimation if the widget has one, which then plays frames named with
		/// that prefix plus "_" at 5 frames per second. The plain sprite name is returned in either
		/// case.
		/// </summary>
		private string Onxxx_g49_1_1_2_1_4_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string spriteName = string.Empty;
		long lastMaxPower = CSPlayer.Instance.GetLastMaxPower(0L);
		spriteName = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lastMaxPower);
		UISpriteAnimation component = cgo.GetComponent<UISpriteAnimation>();
		if (component)
		{
			component.namePrefix = spriteName + "_";
			component.framesPerSecond = 5;
			component.Play();
		}
		return spriteName;
	}
		private string Onxxx_g49_1_1_2_1_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__18");
	}
		/// <summary>
		/// Reads the player's own data key 10142. Zero or more is formatted with "{0:N0}", which
		/// adds group separators under the current culture, so 1234567 becomes "1,234,567" with
		/// en-US settings. A negative value leaves the label empty.
		/// </summary>
		private string Onxxx_g49_1_1_2_1_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10142L);
		if (playerData >= 0L)
		{
			result = string.Format("{0:N0}", playerData);
		}
		return result;
	}
		private string Onxxx_g49_1_1_2_1_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__19");
	}
		private string Onxxx_g49_1_1_2_1_6_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10141L);
		if (playerData >= 0L)
		{
			result = string.Format("{0:N0}", playerData);
		}
		return result;
	}
		private string Onxxx_g49_1_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__26");
	}
		/// <summary>
		/// Data key 10157 uses the same suffix as the rank column. Only a positive value is shown,
		/// so 0 and negatives both appear as "-".
		/// </summary>
		private string Onxxx_g49_1_1_2_2_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10157L);
		if (playerData > 0L)
		{
			result = playerData + CSUtils.GetLocalString("CSG49_1__5");
		}
		else
		{
			result = "-";
		}
		return result;
	}
		/// <summary>
		/// Unlike the rank value above, 0 here is still shown as "0" plus suffix CSG49_1__21. Only
		/// negatives become "-".
		/// </summary>
		private string Onxxx_g49_1_1_2_2_3_2_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10156L);
		if (playerData >= 0L)
		{
			result = playerData + CSUtils.GetLocalString("CSG49_1__21");
		}
		else
		{
			result = "-";
		}
		return result;
	}
		private string Onxxx_g49_1_1_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__20");
	}
		/// <summary>
		/// Returns no text; it only sets the widget's alpha. Before the start, or between the start
		/// and the end, alpha is 1. When neither check holds, alpha stays 0 and the countdown group
		/// is hidden. UpdateRemainTime re-runs this every half second.
		/// </summary>
		private string Onxxx_g49_1_1_2_4_ResetTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		float alpha = 0f;
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		if (beforeStart)
		{
			alpha = 1f;
		}
		else if (!beforeStart && beforeEnd)
		{
			alpha = 1f;
		}
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, alpha);
		return result;
	}
		/// <summary>
		/// Chooses the heading by phase: CSG49_1__23 before the start, CSG49_1__22 during the
		/// window, and empty after the end.
		/// </summary>
		private string Onxxx_g49_1_1_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		if (beforeStart)
		{
			result = CSUtils.GetLocalString("CSG49_1__23");
		}
		else if (!beforeStart && beforeEnd)
		{
			result = CSUtils.GetLocalString("CSG49_1__22");
		}
		return result;
	}
		/// <summary>
		/// Shows the formatted start value before the start and the formatted end value during the
		/// window. After the end, the label is empty.
		/// </summary>
		private string Onxxx_g49_1_1_2_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		if (beforeStart)
		{
			result = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(startTime);
		}
		else if (!beforeStart && beforeEnd)
		{
			result = TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm_ss(endTime);
		}
		return result;
	}
		/// <summary>
		/// Sets the slider from the rest-time rate toward the start (with the start reset constant)
		/// or toward the end (with the end reset constant). The slider moves only when the rate is
		/// above 0. A rate of 0, or the after-end case where both target and length stay 0, leaves
		/// the previous value in place.
		/// </summary>
		private string Onxxx_g49_1_1_2_4_2_RemainSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string empty = string.Empty;
		UISlider uislider = cgo.GetComponent<UISlider>();
		if (uislider)
		{
			long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
			long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
			bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
			bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
			long targetTime = 0L;
			long endSecond = 0L;
			if (beforeStart)
			{
				targetTime = startTime;
				endSecond = CSReadOnly.DEF_MANTOMAN_START_RESET_TIME;
			}
			else if (!beforeStart && beforeEnd)
			{
				targetTime = endTime;
				endSecond = CSReadOnly.DEF_MANTOMAN_END_RESET_TIME;
			}
			float restTimeRate = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(targetTime, endSecond);
			if (restTimeRate > 0f)
			{
				uislider.value = restTimeRate;
			}
		}
		return empty;
	}
		/// <summary>
		/// Remaining-time text counting toward the start before it, or toward the end during the
		/// window. After both have passed, the label is empty.
		/// </summary>
		private string Onxxx_g49_1_1_2_4_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		long timeSecond = 0L;
		if (beforeStart)
		{
			timeSecond = startTime;
			result = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(timeSecond);
		}
		else if (!beforeStart && beforeEnd)
		{
			timeSecond = endTime;
			result = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(timeSecond);
		}
		return result;
	}
		/// <summary>
		/// Forces the repeat toggle off each time it is rendered. Returning None means the base
		/// does not use the returned string.
		/// </summary>
		private string Onxxx_g49_1_1_2_6_0_RepeatToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string empty = string.Empty;
		TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0f, 0f);
		return empty;
	}
		private string Onxxx_g49_1_1_2_6_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string empty = string.Empty;
		return CSUtils.GetLocalString("CSG49_1__30");
	}
		/// <summary>
		/// Returns CSG49_1__29 only in the phase where neither time check holds, which is the same
		/// phase in which the countdown group is hidden. Before the start and during the window, it
		/// returns empty text.
		/// </summary>
		private string Onxxx_g49_1_1_2_7_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228L);
		long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229L);
		bool beforeStart = TSingleton<CSTimeManager>.Instance.IsRestTime(startTime);
		bool beforeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(endTime);
		if (beforeStart)
		{
			return result;
		}
		if (!beforeStart && beforeEnd)
		{
			return result;
		}
		result = CSUtils.GetLocalString("CSG49_1__29");
		return result;
	}
		/// <summary>
		/// Loops until Unity stops the coroutine, which happens when it is stopped by name or when
		/// this object is disabled or destroyed. Each pass re-runs the providers under the
		/// countdown group and the closing label, so the time-based text, alpha and slider follow
		/// the clock. The single WaitForSeconds is reused to avoid allocating one every half
		/// second.
		/// </summary>
		private IEnumerator UpdateRemainTime()
	{
		GameObject timeObj = base.GetGameObject("g49_1_1_2_4_ResetTime");
		GameObject labelObj = base.GetGameObject("g49_1_1_2_7_Label");
		WaitForSeconds wait = new WaitForSeconds(0.5f);
		for (;;)
		{
			base.RefreshChildren(timeObj);
			base.RefreshChildren(labelObj);
			yield return wait;
		}
	}
		/// <summary>
		/// Colors the label with the bright green hex for the viewing player's own key, and with
		/// the black hex for everyone else. "#" is added because ColorUtility.TryParseHtmlString
		/// expects it. If the result equals Color.black, the outline is removed; any other color
		/// gets an outline. Objects without a UILabel are left unchanged.
		/// </summary>
		private void SetLabelColorMine(long userAID, GameObject labelObj)
	{
		UILabel component = labelObj.GetComponent<UILabel>();
		if (component)
		{
			string text = string.Empty;
			if (CSPlayer.Instance.GetMyAID() == userAID)
			{
				text = CSReadOnly.COLOR_HEX_GREEN_BRIGHT;
			}
			else
			{
				text = CSReadOnly.COLOR_HEX_BLACK;
			}
			Color color;
			ColorUtility.TryParseHtmlString("#" + text, out color);
			component.color = color;
			if (component.color == Color.black)
			{
				component.effectStyle = UILabel.Effect.None;
			}
			else
			{
				component.effectStyle = UILabel.Effect.Outline;
			}
		}
	}
		/// <summary>
		/// Gets the rank grid ready, initializing it on first use, and clears its items. It then
		/// adds one item per rank list entry: the entry itself is the key and its position is the
		/// param. Cells are redrawn only when the list is not null; a null list leaves the grid
		/// empty. The enclosing scroll view is reset to its start in both cases.
		/// </summary>
		private void UpdateRankList()
	{
		GameObject gameObject = base.GetGameObject("g49_1_1_1_2_0_RankGrid");
		if (gameObject == null)
		{
			return;
		}
		UIReuseGrid component = gameObject.GetComponent<UIReuseGrid>();
		if (component == null)
		{
			return;
		}
		if (!component.IsInit())
		{
			component.InitData(null);
		}
		component.ClearItem(false);
		List<long> manToManRankList = CSRankManager.Instance.GetManToManRankList();
		if (manToManRankList != null)
		{
			for (int i = 0; i < manToManRankList.Count; i++)
			{
				UIReuseContentsData uireuseContentsData = new UIReuseContentsData();
				uireuseContentsData.SetKeyValue(manToManRankList[i]);
				uireuseContentsData.SetParam(i, 0);
				component.AddItem(uireuseContentsData, false);
			}
			component.UpdateAllCellData();
		}
		UIReuseScrollView componentInParent = component.GetComponentInParent<UIReuseScrollView>();
		if (componentInParent)
		{
			componentInParent.ResetPosition();
		}
	}
		/// <summary>
		/// Same flow as UpdateRankList, but each key is the list value plus 1. This keeps a value
		/// of 0 from failing the keyValue &gt; 0 checks in the attack row providers, which subtract
		/// the 1 again.
		/// </summary>
		private void UpdateAttackList()
	{
		GameObject gameObject = base.GetGameObject("g49_1_1_1_2_1_AttackGrid");
		if (gameObject == null)
		{
			return;
		}
		UIReuseGrid component = gameObject.GetComponent<UIReuseGrid>();
		if (component == null)
		{
			return;
		}
		if (!component.IsInit())
		{
			component.InitData(null);
		}
		component.ClearItem(false);
		List<long> manToManAttackList = CSRankManager.Instance.GetManToManAttackList();
		if (manToManAttackList != null)
		{
			for (int i = 0; i < manToManAttackList.Count; i++)
			{
				UIReuseContentsData uireuseContentsData = new UIReuseContentsData();
				uireuseContentsData.SetKeyValue(manToManAttackList[i] + 1L);
				uireuseContentsData.SetParam(i, 0);
				component.AddItem(uireuseContentsData, false);
			}
			component.UpdateAllCellData();
		}
		UIReuseScrollView componentInParent = component.GetComponentInParent<UIReuseScrollView>();
		if (componentInParent)
		{
			componentInParent.ResetPosition();
		}
	}
		/// <summary>
		/// Mirror of UpdateAttackList for the defense grid and list. The same +1 shift applies and
		/// is undone by the defense row providers.
		/// </summary>
		private void UpdateDefenseList()
	{
		GameObject gameObject = base.GetGameObject("g49_1_1_1_2_2_DefenseGrid");
		if (gameObject == null)
		{
			return;
		}
		UIReuseGrid component = gameObject.GetComponent<UIReuseGrid>();
		if (component == null)
		{
			return;
		}
		if (!component.IsInit())
		{
			component.InitData(null);
		}
		component.ClearItem(false);
		List<long> manToManDefenseList = CSRankManager.Instance.GetManToManDefenseList();
		if (manToManDefenseList != null)
		{
			for (int i = 0; i < manToManDefenseList.Count; i++)
			{
				UIReuseContentsData uireuseContentsData = new UIReuseContentsData();
				uireuseContentsData.SetKeyValue(manToManDefenseList[i] + 1L);
				uireuseContentsData.SetParam(i, 0);
				component.AddItem(uireuseContentsData, false);
			}
			component.UpdateAllCellData();
		}
		UIReuseScrollView componentInParent = component.GetComponentInParent<UIReuseScrollView>();
		if (componentInParent)
		{
			componentInParent.ResetPosition();
		}
	}
		/// <summary>
		/// Hides every header under the column group and every list under the scroll view. It then
		/// shows the child at index (int)type in each, so both containers must hold their children
		/// in TableType order. After that it fills only the grid for that tab, which means
		/// switching tabs always rebuilds the shown list from CSRankManager.
		/// </summary>
		private void RefreshGrid(CSG49_1.TableType type)
	{
		Transform columnGroup = base.GetUIGameObject("g49_1_1_1_1_ColumnGroup");
		Transform scrollView = base.GetUIGameObject("g49_1_1_1_2_ScrollView");
		UIPanel component = scrollView.GetComponent<UIPanel>();
		int childCount = columnGroup.childCount;
		for (int i = 0; i < childCount; i++)
		{
			GameObject columnObj = columnGroup.GetChild(i).gameObject;
			columnObj.SetActive(false);
		}
		childCount = scrollView.childCount;
		for (int j = 0; j < childCount; j++)
		{
			GameObject listObj = scrollView.GetChild(j).gameObject;
			listObj.SetActive(false);
		}
		Transform column = columnGroup.GetChild((int)type);
		if (column == null)
		{
			return;
		}
		Transform list = scrollView.GetChild((int)type);
		if (list == null)
		{
			return;
		}
		GameObject activeColumn = column.gameObject;
		GameObject activeList = list.gameObject;
		activeColumn.SetActive(true);
		activeList.SetActive(true);
		if (type == CSG49_1.TableType.Rank)
		{
			this.UpdateRankList();
		}
		else if (type == CSG49_1.TableType.AttackHistory)
		{
			this.UpdateAttackList();
		}
		else if (type == CSG49_1.TableType.DefenseHistory)
		{
			this.UpdateDefenseList();
		}
	}
		/// <summary>
		/// Public entry point that re-renders the tab stored in mCurrentTab.
		/// </summary>
		public void RefreshGrid()
	{
		this.RefreshGrid(this.mCurrentTab);
	}
		/// <summary>
		/// Behaves the same as RefreshGrid(): it rebuilds the current tab's list.
		/// </summary>
		public void UpdateGrid()
	{
		this.RefreshGrid(this.mCurrentTab);
	}
		/// <summary>
		/// Turns on the ranking toggle and also calls OnChangeTab directly with 0. The direct call
		/// sets the tab and fills the grid even if the toggle event doesn't run. It then sets the
		/// title and the ManToMan top HUD. The countdown coroutine is stopped by name before it is
		/// started, so calling InitUI again leaves one loop running, not two.
		/// </summary>
		public void InitUI()
	{
		GameObject gameObject = base.GetGameObject("g49_1_1_0_0_Ranking");
		TSingleton<CSUtilManager>.Instance.ToggleOn(gameObject, 0f, 0f);
		this.OnChangeTab(0, gameObject);
		string title = CSUtils.GetLocalString("CSG49_1__1");
		this.SetTitle(title);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.ManToMan);
		base.StopCoroutine("UpdateRemainTime");
		base.StartCoroutine("UpdateRemainTime");
	}
}
