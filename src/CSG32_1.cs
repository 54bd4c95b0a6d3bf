/*
 * Runs a commander guide screen. InitUI builds three things: a map from commander or form IDs to
 * spirit item TIDs, a summonable commander list, and a grade-and-type index. UpdateList then fills
 * either a grade-grouped list or a list of spirit-ready commanders. The grids are filled through
 * UpdateGridControls. Each visible control gets its text, image or state from an Onxxx_ callback
 * that InitUIManager registers by control name, and the callback receives the row's or the
 * selection's key value. Selecting a row stores mSelectedCmdKeyvalue and sends an update message
 * to the left detail panel, which fills its skills, stats, spirit progress and voice buttons the
 * same way. The type and spirit toggles change mSelectedType or mIsSpiritToggle and rebuild the
 * list, and UpdateSpiritResult refreshes the screen after a spirit item is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

///지휘관 가이드 ui_32_1.
public class CSG32_1 : CSHUDController
{
	#region member var

	/// <summary>
	/// Cached in InitUI. OnChangeGroup calls Reposition on it without a null check, so it must be
	/// set before any group is expanded.
	/// </summary>
	private UITable mTable = null;
	/// <summary>
	/// Scroll view that holds both lists. OnChangeGroup uses its panel to scroll an opened group
	/// into view, and UpdateList resets its position after every rebuild.
	/// </summary>
	private UIScrollView mScrollview = null;
	/// <summary>
	/// True shows the spirit list (second child of the scroll view) instead of the grade groups.
	/// Only OnChangeSpiritToggle assigns it, and it reacts to both on and off.
	/// </summary>
	private bool mIsSpiritToggle = false;
	/// <summary>
	/// Builder of the grade-group table, captured when UpdateGridControls rebuilds that table.
	/// UpdateList and OnChangeGroup look up group rows through it by grade.
	/// </summary>
	private NGUIGridBuilder mGroupGridBuilder = null;
	/// <summary>
	/// Grid inside the group that was expanded most recently. UpdateSpiritResult uses it to refresh
	/// a single row instead of rebuilding the list.
	/// </summary>
	private NGUIGridBuilder mCmdGridBuilder = null;
	/// <summary>
	/// Spirit list grid, captured when UpdateGridControls rebuilds it, and used for single-row
	/// refreshes in spirit mode.
	/// </summary>
	private NGUIGridBuilder mSpiritGridBuilder = null;

	/// <summary>
	/// TID of the selected commander row. A value of 0 means nothing is selected, and the info,
	/// voice and photo buttons do nothing unless it is positive.
	/// </summary>
	private long mSelectedCmdKeyvalue = 0;
	/// <summary>
	/// Active type filter code, 0 for all types. It is the tens digit of every mStarListDic key, so
	/// changing it switches which grade lists are read.
	/// </summary>
	private int mSelectedType = 0;

	/// <summary>
	/// Commanders whose CMD_GRADE equals their CMD_MIN_GRADE and whose CMD_DOGAM is 0 or 2;
	/// SetStarDic indexes this list.
	/// </summary>
	private List<long> mSummonableList = new List<long>();
	private Dictionary<int, GameObject> mGroupDic = new Dictionary<int, GameObject>();
	/// <summary>
	/// Key is type * 10 + grade; for example type 3 and grade 4 give key 34. Keys 1..maxGrade (type
	/// 0) collect every commander of that grade regardless of type.
	/// </summary>
	private Dictionary<int, List<long>> mStarListDic = new Dictionary<int, List<long>>();
	/// <summary>
	/// Maps a commander or form ID to the spirit item TID that feeds it. InitUI fills it, and every
	/// spirit count, progress, button and list callback reads it.
	/// </summary>
	private Dictionary<long, long> mSpiritDic = new Dictionary<long, long>();

	private bool mIsPlaying = false;
	private struct CmdTypeData
	{
		public long type;
		public long mosTID;
		public long keyValue;
	}
	#endregion member var

	protected override void OnDestroy()
	{
		Release();	// 부모꺼 꼭 호출해 주어야 합니다.
	}

	/// <summary>
	/// Binds control names to Onxxx_ callbacks that return a control's text or image name, or set
	/// its state directly. The names containing 0_0_1_0_0 belong to rows of the grade-grouped list
	/// and those containing 1_0_0 to rows of the spirit list, so both row types share the same
	/// handlers.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g32_1_1_4_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

		SpecialControlHandler.Add("g32_1_2_2_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_AllToggleLabel));
		SpecialControlHandler.Add("g32_1_5_0_Texture", new UIManager2.ProcessSpecialControlFn(Onxxx_g32_1_5_0_Texture));
		

		SpecialControlHandler.Add("g32_1_2_2_1_0_0_0_0_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_GroupGrade));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_0_1_Deco", new UIManager2.ProcessSpecialControlFn(Onxxx_GroupLeftDecoPos));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_0_2_Deco", new UIManager2.ProcessSpecialControlFn(Onxxx_GroupRightDecoPos));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g32_1_2_2_1_0_0_2_0_Label));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_0_FG", new UIManager2.ProcessSpecialControlFn(Onxxx_g32_1_2_2_1_0_0_1_0_0_0_FG));

		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdHistoryMask));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdImageMR));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdName));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_3_Mos1", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdMos1Icon));
		SpecialControlHandler.Add("g32_1_2_2_1_0_0_1_0_0_6_Spirit", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdSpiritCount));

		SpecialControlHandler.Add("g32_1_2_2_1_1_0_0_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdHistoryMask));
		SpecialControlHandler.Add("g32_1_2_2_1_1_0_0_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdImageMR));
		SpecialControlHandler.Add("g32_1_2_2_1_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdName));
		SpecialControlHandler.Add("g32_1_2_2_1_1_0_0_3_Mos1", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdMos1Icon));
		SpecialControlHandler.Add("g32_1_2_2_1_1_0_0_6_Spirit", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdSpiritCount));

		SpecialControlHandler.Add("g32_1_2_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardBG));
		SpecialControlHandler.Add("g32_1_2_1_1_1_0_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardGrade));
		SpecialControlHandler.Add("g32_1_2_1_1_2_0_Image", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardImage));
		SpecialControlHandler.Add("g32_1_2_1_1_2_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardTitle));
		SpecialControlHandler.Add("g32_1_2_1_1_2_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardName));
		SpecialControlHandler.Add("g32_1_2_1_1_3_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardMosName));
		SpecialControlHandler.Add("g32_1_2_1_1_3_0_1_0_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardMosIcon));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardStrLabel));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_0_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardStrValue));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardIntLabel));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_1_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardIntValue));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardWillLabel));
		SpecialControlHandler.Add("g32_1_2_1_1_3_1_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdCardWillValue));
		
		SpecialControlHandler.Add("g32_1_2_1_2_5_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdMosSkillLabel));
		SpecialControlHandler.Add("g32_1_2_1_2_6_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdSkillLabel));
		SpecialControlHandler.Add("g32_1_2_1_2_7_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdPSkillLabel));
		SpecialControlHandler.Add("g32_1_2_1_2_0_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdMosSkill1Icon));
		SpecialControlHandler.Add("g32_1_2_1_2_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdMosSkill1Name));
		SpecialControlHandler.Add("g32_1_2_1_2_1_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdMosSkill2Icon));
		SpecialControlHandler.Add("g32_1_2_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdMosSkill2Name));
		SpecialControlHandler.Add("g32_1_2_1_2_2_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdSkill1Icon));
		SpecialControlHandler.Add("g32_1_2_1_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdSkill1Name));
		SpecialControlHandler.Add("g32_1_2_1_2_3_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdSkill2Icon));
		SpecialControlHandler.Add("g32_1_2_1_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdSkill2Name));
		SpecialControlHandler.Add("g32_1_2_1_2_4_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdPSkillIcon));
		SpecialControlHandler.Add("g32_1_2_1_2_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_SelectCmdPSkillName));

		SpecialControlHandler.Add("g32_1_2_1_3_2_Progress", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritProgress));
		SpecialControlHandler.Add("g32_1_2_1_3_2_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritProgressValue));
		SpecialControlHandler.Add("g32_1_2_1_3_3_UseBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritUseBtn));
		SpecialControlHandler.Add("g32_1_2_1_3_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritUseBtnLabel));
		SpecialControlHandler.Add("g32_1_2_2_11_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritToggleLabel));
		SpecialControlHandler.Add("g32_1_2_2_12_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiritAllUseBtnLabel));
		SpecialControlHandler.Add("g32_1_2_2_13_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiriItemAmount));
		SpecialControlHandler.Add("g32_1_2_2_13_2_Tooltip", new UIManager2.ProcessSpecialControlFn(Onxxx_SpiriItemTooltip));

		SpecialControlHandler.Add("g32_1_2_1_5_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoiceTitle));
		SpecialControlHandler.Add("g32_1_2_1_5_0_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoiceActorName));
		SpecialControlHandler.Add("g32_1_2_1_5_1_PlayBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtn));
		SpecialControlHandler.Add("g32_1_2_1_5_1_1_StateIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtnIcon));
		SpecialControlHandler.Add("g32_1_2_1_5_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtnLabel));
		SpecialControlHandler.Add("g32_1_2_1_5_2_PlayBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtn2));
		SpecialControlHandler.Add("g32_1_2_1_5_2_1_StateIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtnIcon));
		SpecialControlHandler.Add("g32_1_2_1_5_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdVoicePlayBtnLabel));
		SpecialControlHandler.Add("g32_1_2_1_5_3_PhotoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdPhotoPlayBtn));
		SpecialControlHandler.Add("g32_1_2_1_5_3_1_StateIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdPhotoPlayBtnIcon));
		SpecialControlHandler.Add("g32_1_2_1_5_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_CmdPhotoPlayBtnLabel));

		// The button, toggle and tooltip handlers are registered after all special control
		// callbacks.
		InitButtonHandler();
		InitToggleHandler();
		InitEventHandler();
	}

	#region init handler
	private void InitButtonHandler()
	{
		EventButtonAdder("g32_1_1_0_BackBtn", "OnBackButton");
		EventButtonAdder("g32_1_1_4_MessageBtn", "OnClickMail");
		EventButtonAdder("g32_1_1_3_OptionBtn", "OnClickOption");
		EventButtonAdder("g32_1_1_2_ChatBtn", "OnClickChatting");
		EventButtonAdder("g32_1_1_1_0_3_Btn", "OnClickMoneyPlus", CURRENCY_TYPE.CT_GOLD);
		EventButtonAdder("g32_1_1_1_1_3_Btn", "OnClickMoneyPlus", CURRENCY_TYPE.CT_SILVER);
		EventButtonAdder("g32_1_1_1_2_3_Btn", "OnClickMoneyPlus", CURRENCY_TYPE.CT_ORDER);

		EventButtonAdder("g32_1_2_1_3_3_UseBtn", "OnClick_SpiritUseBtn");
		EventButtonAdder("g32_1_2_2_12_AllUseBtn", "OnClick_SpiritAllUseBtn");

		EventButtonAdder("g32_1_2_1_4_InfoBtn", "OnClick_CmdInfoBtn");
		EventButtonAdder("g32_1_2_1_5_1_PlayBtn", "OnClick_CmdVoicePlayBtn");
		EventButtonAdder("g32_1_2_1_5_2_PlayBtn", "OnClick_CmdVoicePlayBtn");
		EventButtonAdder("g32_1_2_1_5_3_PhotoBtn", "OnClick_CmdPhotoPlayBtn");
		// Passes the clicked card object along, so the g3_36 popup can open from that object's
		// transform.
		EventButtonAdder_ParamGameObject("g32_1_2_1_1_0_BG", "OnClick_CmdCardImage");
	}
	private void InitToggleHandler()
	{
		// The parameter is the type code stored in CMD_TYPE_TMOS and decoded by
		// Onxxx_MosTypeString, not the toggle's position: melee 1, magic 2, range 3, defence 4,
		// support 5.
		EventToggleAdder("g32_1_2_2_4_Sort", "OnChangeType", 0);	//전체
		EventToggleAdder("g32_1_2_2_5_melee", "OnChangeType", 1);
		EventToggleAdder("g32_1_2_2_6_Defence", "OnChangeType", 4);
		EventToggleAdder("g32_1_2_2_7_Range", "OnChangeType", 3);
		EventToggleAdder("g32_1_2_2_8_Magic", "OnChangeType", 2);
		EventToggleAdder("g32_1_2_2_9_Support", "OnChangeType", 5);

		// Row toggles in both lists share OnChangeCommand. The group header toggle uses
		// OnChangeGroup and carries the group's grade as its key value.
		EventToggleAdder("g32_1_2_2_1_0_0_1_0_0_BG", "OnChangeCommand", 0);
		EventToggleAdder("g32_1_2_2_1_0_0_2_Toggle", "OnChangeGroup", 0);

		EventToggleAdder("g32_1_2_2_1_1_0_0_BG", "OnChangeCommand", 0);

		EventToggleAdder("g32_1_2_2_11_0_ToggleBG", "OnChangeSpiritToggle", 0);
	}
	protected void InitEventHandler()
	{
		// The first argument is the slot index passed back to OnPress*Skill and on to GetSkillTID.
		// Going by the matching control names, 1 and 2 are the mos skills, 4 and 5 the commander's
		// active skills and 6 the passive skill.
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(6, gameObject.name, "g32_1_2_1_2_4_2_Collider", "OnPressPassiveSkill");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(4, gameObject.name, "g32_1_2_1_2_2_2_Collider", "OnPressActiveSkill");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(5, gameObject.name, "g32_1_2_1_2_3_2_Collider", "OnPressActiveSkill");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(1, gameObject.name, "g32_1_2_1_2_0_2_Collider", "OnPressActiveSkill");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(2, gameObject.name, "g32_1_2_1_2_1_2_Collider", "OnPressActiveSkill");
	}
	#endregion init handler


	#region override function
	/// <summary>
	/// Fills three grids, chosen by the GameObject's name: the grade-group table, the commander
	/// grid inside one group, and the spirit list. Each branch keeps the existing row objects and
	/// reuses their sort data by index before rebuilding the table.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO != null)
		{
			if (a_GO.name == "g32_1_2_2_1_0_Table")
			{
				// InitDataWithoutDelete keeps the existing rows, so GetSortData can hand back the
				// previous sort data object at each index instead of allocating a new one.
				a_GridBuilder.InitDataWithoutDelete(this);
				// Groups are grades 1 to 6. A grade whose list is missing or empty for the current
				// type gets no row; for example, type 2 with commanders only at grades 3 and 5
				// yields two rows keyed 3 and 5.
				for (int i = 0; i < 6; ++i)
				{
					int key = (mSelectedType * 10) + (i + 1);
					if (!mStarListDic.ContainsKey(key))
						continue;
					int itemCount = (mStarListDic[key]).Count;

					if (itemCount > 0)
					{
						LanvoTra.SortingData2 sd = null;
						a_GridBuilder.GetSortData(i, out sd);

						if (sd == null)
							sd = new LanvoTra.SortingData2();

						// The row's key value is the grade, which OnChangeGroup later reads back
						// as starGrade to find this row and fill its inner grid.
						sd.KeyValue = (i + 1);
						a_GridBuilder.AddData(i, sd);
					}
				}

				a_GridBuilder.AddMakeTable(this, false);
				mGroupGridBuilder = a_GridBuilder;
			}
			else if (a_GO.name == "g32_1_2_2_1_0_0_1_Grid")
			{
				a_GridBuilder.InitDataWithoutDelete(this);

				if (mStarListDic.ContainsKey((int)a_KeyValue + (mSelectedType * 10)))
				{
					List<long> cmdList = mStarListDic[(int)a_KeyValue + (mSelectedType * 10)];
					List<long> dataList = new List<long>();

					for (int i = 0; i < cmdList.Count; ++i)
					{
						dataList.Add(cmdList[i]);
					}
					for (int i = 0; i < dataList.Count; ++i)
					{
						LanvoTra.SortingData2 sd = null;
						a_GridBuilder.GetSortData(i, out sd);

						if (sd == null)
							sd = new LanvoTra.SortingData2();

						if (mSelectedType == 0)
						{
							sd.VarName = 1;
						}
						sd.KeyValue = dataList[i];
						a_GridBuilder.AddData(i, sd);
					}
				}
				// When the key is missing, the grid is still rebuilt with no rows, which leaves
				// the group empty.
				a_GridBuilder.AddMakeTable(this, false);
			}
			else if (a_GO.name == "g32_1_2_2_1_1_Grid")
			{
				// The rows come from GetSpiritList, so only commanders whose spirit items
				// currently meet the requirement appear here.
				mSpiritGridBuilder = a_GridBuilder;
				a_GridBuilder.InitDataWithoutDelete(this);
				List<long> cmdList = GetSpiritList();
				for (int i = 0; i < cmdList.Count; ++i)
				{
					LanvoTra.SortingData2 sd = null;
					a_GridBuilder.GetSortData(i, out sd);

					if (sd == null)
						sd = new LanvoTra.SortingData2();
					if (mSelectedType == 0)
					{
						sd.VarName = 1;
					}
					sd.KeyValue = cmdList[i];
					a_GridBuilder.AddData(i, sd);
				}
				a_GridBuilder.AddMakeTable(this, false);
			}
		}
	}
	#endregion override function

	#region call back function(button , toggle)
	/// <summary>
	/// Besides the base back handling, closes the voice popup g2_18 and switches back to the
	/// previous background music, undoing the BGM started in InitUI.
	/// </summary>
	public override void OnBackButton()
	{
		base.OnBackButton();

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_18");

		TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
	}

	/// <summary>
	/// Looks up the selected commander's form ID; form ID 900101 is replaced by the commander's own
	/// TID, the same substitution every spirit callback uses. Without a mapping in mSpiritDic
	/// nothing happens; otherwise the confirm message carries the spirit item TID.
	/// </summary>
	public void OnClick_SpiritUseBtn()
	{
		long tid = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", mSelectedCmdKeyvalue);
		if(tid== 900101)
		{
			tid = mSelectedCmdKeyvalue;
		}
		if (mSpiritDic.ContainsKey(tid))
		{
			long item_tid = mSpiritDic[tid];
			MsgSystem2.Instance.OnMessage("SYS_SPIRIT_CONFIRM", 0, item_tid);
		}
	}
	public void OnClick_SpiritAllUseBtn()
	{
	}
	/// <summary>
	/// Opens the s4_1 text popup with the intro text found through CMD_INTRO. The cast assumes that
	/// s4_1 is a CSS4_1.
	/// </summary>
	public void OnClick_CmdInfoBtn()
	{
		if (mSelectedCmdKeyvalue > 0)
		{
			UIManager2 go = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);
			if (go as UIManager2 != null)
			{
				long infoID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_INTRO", mSelectedCmdKeyvalue);
				string infoSTR = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DESC", infoID);
				((CSS4_1)go).SetText(infoSTR);
			}
		}
	}
	/// <summary>
	/// The guards run in order: an open s2_2 (scene change), uncached bundles (prompt to download),
	/// and an already open voice popup. After them, only a commander the player owns, meaning one
	/// with a ChampHistory, may play a voice.
	/// </summary>
	public void OnClick_CmdVoicePlayBtn()
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("s2_2"))
		{
			// 씬 이동중이면 return
			return;
		}
		if (TSingleton<CSBundleManager>.Instance.NotCacheEtcBundleCount > 0)
		{
			MsgSystem2.Instance.OnMessage("SYS_VOICE_DOWNLOAD", 0, 0);
			return;
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_18"))
		{
			return;
		}
		if (mSelectedCmdKeyvalue > 0)
		{
			bool had = false;
			LanvoTra.PlayerData.ChampHistory history = CSPlayer.Instance.GetPlayerNation().GetChampHistory(mSelectedCmdKeyvalue);
			if(history != null)
			{
				had = true;
			}

			if (had)
			{
				long voiceID = 0;
				List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList_ByTID(mSelectedCmdKeyvalue);
				if (voiceList.Count > 0)
				{
					// Random.Range with int arguments excludes the maximum, so three voices pick
					// index 0, 1 or 2.
					int rand = UnityEngine.Random.Range(0, voiceList.Count);
					voiceID = voiceList[rand];
				}

				// voiceID stays 0 when the commander has no voices, and then no popup opens.
				if (voiceID > 0)
				{
					CSG2_18 go = (CSG2_18)TSingleton<UIPrefabManager>.Instance.UIOpen("g2_18");
					if (go as CSG2_18 != null)
					{
						go.InitUI(voiceID);
						// The popup is placed at a fixed local offset of (-220, 44).
						go.SetPosition(new Vector3(-220, 44, 0));
					}
				}
			}
			else
			{
				MsgSystem2.Instance.OnMessage("SYS_CANPLAYVOICE_HAVINGCMD", 0, 0);
			}
		}
	}
	/// <summary>
	/// Uses the same guards and ownership check as the voice button, but opens g50_1 only when the
	/// commander has photos, passing the commander TID rather than a photo ID.
	/// </summary>
	public void OnClick_CmdPhotoPlayBtn()
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s2_2"))
		{
			// 씬 이동중이면 return
			return;
		}
		if (TSingleton<CSBundleManager>.Instance.NotCacheEtcBundleCount > 0)
		{
			MsgSystem2.Instance.OnMessage("SYS_VOICE_DOWNLOAD", 0, 0);
			return;
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_18"))
		{
			return;
		}
		if (mSelectedCmdKeyvalue > 0)
		{
			bool had = false;
			LanvoTra.PlayerData.ChampHistory history = CSPlayer.Instance.GetPlayerNation().GetChampHistory(mSelectedCmdKeyvalue);
			if (history != null)
			{
				had = true;
			}

			if (had)
			{
				List<long> photoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(mSelectedCmdKeyvalue);
				if (photoList.Count > 0)
				{
					CSG50_1 go = (CSG50_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g50_1");
					if (go as CSG50_1 != null)
					{
						go.InitUI(mSelectedCmdKeyvalue);
					}
				}
			}
			else
			{
				MsgSystem2.Instance.OnMessage("SYS_CANPLAYVOICE_HAVINGCMD", 0, 0);
			}
		}
	}
	public void OnClick_CmdCardImage(GameObject a_GO)
	{
		// Opens g3_36 in mode 1 for the selected commander; the cast assumes UIValOpen returns
		// that class.
		CSG3_36 go = (CSG3_36)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_36", 1, mSelectedCmdKeyvalue);

		go.OpenAct(a_GO.transform);
	}

	/// <summary>
	/// Public entry point for a row click; it delegates with parameter 0.
	/// </summary>
	public void OnClickCommand(GameObject a_GO)
	{
		OnChangeCommand(0, a_GO);
	}
	/// <summary>
	/// Acts only on the toggle turning on, so the off event of the previously selected row is
	/// ignored. The row's key value refreshes the left panel (g32_1_2_1_Left), becomes the
	/// selection, and any open voice popup is closed.
	/// </summary>
	private void OnChangeCommand(int param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();

			if (t != null && t.value)
			{
				UIContents c = a_GO.GetComponent<UIContents>();
				if (c != null)
				{
					long cmdUID = c.GetKeyValue();
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, cmdUID, "g32_1_2_1_Left");
					mSelectedCmdKeyvalue = cmdUID;
					TSingleton<UIPrefabManager>.Instance.UIDelete("g2_18");
				}
			}
		}
	}
	/// <summary>
	/// Handles both expanding and collapsing a grade group. The header toggle's UIContents key
	/// value is the grade, which is used to find the group row in mGroupGridBuilder.
	/// </summary>
	private void OnChangeGroup(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();
			if (t != null)
			{
				UIContents c = a_GO.GetComponent<UIContents>();
				if (c != null)
				{
					long starGrade = c.GetKeyValue();
					GameObject childGo = mGroupGridBuilder.GetChildByKeyValue(starGrade);
					NGUIGridBuilder childGridBuilder = childGo.GetComponentInChildren<NGUIGridBuilder>();
					if (t.value)
					{
						// Expanding makes this group's grid the target of later single-row
						// refreshes and fills it for this grade through the cmd-grid branch of
						// UpdateGridControls.
						mCmdGridBuilder = childGridBuilder;
						UpdateGridControls(childGridBuilder.gameObject, childGridBuilder, starGrade);
						int itemCount = childGridBuilder.GetChildCount();

						// The first row is turned on and selected, so opening a group always
						// selects its first commander and refreshes the left panel.
						GameObject childGo1 = childGridBuilder.GetChild(0);
						if (childGo1 != null)
						{
							UIToggle tg = childGo1.GetComponentInChildren<UIToggle>();
							if (tg != null)
							{
								TSingleton<CSUtilManager>.Instance.ToggleOn(tg);
								OnChangeCommand(0, tg.gameObject);
							}
							// The header toggle is hidden by scaling it to zero, and the grid
							// moves from its collapsed y of -130 to -60. The collapse branch
							// restores both values.
							a_GO.transform.localScale = Vector3.zero;
							childGridBuilder.transform.localPosition = new Vector3(-154, -60, 0);
							
							// The table must be repositioned before measuring, so childGo's world
							// position reflects the expanded layout.
							mTable.Reposition();

							// NGUI orders worldCorners bottom-left, top-left, top-right,
							// bottom-right, so corners 1 and 2 average to the middle of the
							// panel's top edge.
							Vector3[] scrollWorldConers = mScrollview.panel.worldCorners;
							Transform tr = mScrollview.panel.cachedTransform;
							//중앙 계산
							Vector3 dir = (scrollWorldConers[2] + scrollWorldConers[1]) * 0.5f;

							//보정해줄 값 계산.
							Vector3 localDistance = tr.InverseTransformPoint(childGo.transform.position) - tr.InverseTransformPoint(dir);
							//살짝 여유 만들기.
							localDistance.y += 15f;

							//현재 패널 localPosition에 반대방향으로 보정.
							Vector3 localScrollPos = tr.localPosition;
							// Both points are converted into the panel's local space, so
							// subtracting their difference from the panel position brings the
							// group near the top edge, offset by the 15-unit margin. SpringPanel
							// animates toward that position at strength 8.
							SpringPanel.Begin(mScrollview.panel.cachedGameObject,
								localScrollPos - localDistance, 8f);
						}
					}
					else
					{
						// Collapsing rebuilds the inner grid with no data, which removes the
						// group's rows until it is expanded again.
						childGridBuilder.InitDataWithoutDelete(this);
						childGridBuilder.AddMakeTable(this, false);
						a_GO.transform.localScale = Vector3.one;
						childGridBuilder.transform.localPosition = new Vector3(-154, -130, 0);
					}
				}
			}
		}
	}
	/// <summary>
	/// Only the toggle turning on changes the filter. The list is rebuilt for the new type, and the
	/// sort-info label receives the new type code.
	/// </summary>
	private void OnChangeType(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();

			if (t != null && t.value)
			{
				mSelectedType = a_Param;
				UpdateList();

				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1",
					UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, a_Param, "g32_1_2_2_10_SortInfo");
			}
		}
	}

	private void OnChangeSpiritToggle(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();

			if (t != null)
			{
				// Both on and off are applied, so switching modes always rebuilds the list for the
				// new mode.
				mIsSpiritToggle = t.value;
				UpdateList();
			}
		}
	}
	#endregion call back function(button , toggle)

	#region Pressed
	/// <summary>
	/// Opens the skill popup g3_6 only when the passive skill has an icon. The icon is looked up
	/// only for index 6, so any other index opens nothing.
	/// </summary>
	void OnPressPassiveSkill(GameObject go, long index)
	{
		UIContents c = go.GetComponent<UIContents>();
		long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(c.GetKeyValue(), index);

		if (skillTID > 0)
		{
			string iconName = "";
			if(index == 6)
			{
				iconName = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", skillTID);
			}

			if (!string.IsNullOrEmpty(iconName))
			{
				UIManager2 a = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", index, c.GetKeyValue(), false);
				if (a as UIManager2 != null)
					((CSG3_6)a).InitUI(c.GetKeyValue(), skillTID, index);
			}
		}
	}
	/// <summary>
	/// Opens g3_6 for any slot whose GetSkillTID result is positive, passing the commander key
	/// value from the collider's UIContents.
	/// </summary>
	void OnPressActiveSkill(GameObject go, long index)
	{
		UIContents c = go.GetComponent<UIContents>();
		long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(c.GetKeyValue(), index);

		if (skillTID > 0)
		{
			UIManager2 a = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", index, c.GetKeyValue(), false);
			if (a as UIManager2 != null)
				((CSG3_6)a).InitUI(c.GetKeyValue(), skillTID, index);
		}
	}
	#endregion Pressed

	#region xxxPar

	/// <summary>
	/// Every Onxxx_ callback has this shape: cgo is the control, keyValue the bound row or selected
	/// commander key, and resultType tells the caller how to use the returned string. StringName is
	/// used for text, ImageName for sprite or image names, and None where the callback changes the
	/// control itself.
	/// </summary>
	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG32_1__1");
	}
	/// <summary>
	/// Negative amounts give an empty label. Other amounts are formatted with group separators, for
	/// example 1234567 as 1,234,567 under an en-US culture.
	/// </summary>
	private string Onxxx_GoldCountLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		var retVal = string.Empty;
		long gold = CSPlayer.Instance.GetMyGold();
		if (gold >= 0)
		{
			retVal = string.Format("{0:N0}", gold);
		}

		return retVal;
	}
	private string Onxxx_SilverCountLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		var retVal = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if (silver >= 0)
		{
			retVal = string.Format("{0:N0}", silver);
		}

		return retVal;
	}
	/// <summary>
	/// Returns GetString_AllOrder as it is; the local retVal plays no part in the result.
	/// </summary>
	private string Onxxx_OrderCountLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		var retVal = string.Empty;

		return CSPlayer.Instance.GetString_AllOrder();
	}
	
	private string Onxxx_AllToggleLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG32_1__2");
	}

	/// <summary>
	/// Maps the type codes 0 to 5 to the constant-string keys used by the sort-info label; these
	/// are the same codes that InitToggleHandler passes. Any other code leaves the key empty.
	/// </summary>
	private string Onxxx_MosTypeString(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string typeStr = string.Empty;
		if (keyValue >= 0 && keyValue <= 5)
		{
			switch ((int)keyValue)
			{
				case 0:
					{
						typeStr = "STR_CMDGUIDE_TYPE_ALL";
						break;
					}
				case 1:
					{
						typeStr = "STR_CMDGUIDE_TYPE_MELEE";
						break;
					}
				case 2:
					{
						typeStr = "STR_CMDGUIDE_TYPE_MAGIC";
						break;
					}
				case 3:
					{
						typeStr = "STR_CMDGUIDE_TYPE_RANGE";
						break;
					}
				case 4:
					{
						typeStr = "STR_CMDGUIDE_TYPE_DEFENCE";
						break;
					}
				case 5:
					{
						typeStr = "STR_CMDGUIDE_TYPE_SUPPORT";
						break;
					}
			}
		}
		return MsgSystem2.Instance.GetConstStr(typeStr);
	}
	/// <summary>
	/// Copies the UI 2D camera's viewport rect and orthographic size onto the effect camera, when
	/// both cameras exist, so that both cameras frame the view the same way.
	/// </summary>
	private string Onxxx_g32_1_4_EffectCamera(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		Camera om = TSingleton<CS2DAssetManager>.Instance.UICamera2D;
		if (om)
		{
			Camera curCam = cgo.GetComponent<Camera>();
			if (curCam)
			{
				curCam.rect = om.rect;
				curCam.orthographicSize = om.orthographicSize;
			}
		}

		return str;
	}
	/// <summary>
	/// Shows the effect camera's render target in this UITexture. The camera is found by its
	/// control name, and nothing changes if either component is missing.
	/// </summary>
	private string Onxxx_g32_1_5_0_Texture(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		UITexture tex = cgo.GetComponent<UITexture>();
		if (tex)
		{
			GameObject camGo = GetGameObject("g32_1_4_EffectCamera");
			if (camGo)
			{
				Camera cam = camGo.GetComponent<Camera>();
				if (cam)
				{
					tex.mainTexture = cam.targetTexture;
				}
			}
		}

		return str;
	}

	#region 영웅 탭
	//스타등급에 따라 꾸미기 변경.
	private string Onxxx_GroupGrade(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		// Activates the first keyValue children (one per star) and hides the rest; for example,
		// grade 3 with six star children shows three. The UIGrid is then repositioned.
		// Non-positive grades leave the children untouched.
		if (keyValue > 0)
		{
			Transform result = cgo.transform;
			for (int i = 0; i < result.childCount; ++i)
			{
				GameObject childGo = result.GetChild(i).gameObject;
				if(i< keyValue)
				{
					childGo.SetActive(true);
				}
				else
				{
					childGo.SetActive(false);
				}
			}
			UIGrid table = cgo.GetComponent<UIGrid>();
			if (table != null)
			{
				table.Reposition();
			}
		}
		return str;
	}
	/// <summary>
	/// Moves the deco 16 units per star, to the left here and to the right in the next callback, so
	/// grade 3 places the pair at x -48 and 48.
	/// </summary>
	private string Onxxx_GroupLeftDecoPos(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.transform.localPosition = new Vector3(-16 * keyValue, 0, 0);
		}

		return null;
	}
	private string Onxxx_GroupRightDecoPos(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.transform.localPosition = new Vector3(16 * keyValue, 0, 0);
		}

		return null;
	}
	private string Onxxx_g32_1_2_2_1_0_0_2_0_Label(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__3");

		return str;
	}
	/// <summary>
	/// Rows are reused across rebuilds. A row whose key is not the current selection has its parent
	/// toggle switched off here, so an old row does not stay highlighted.
	/// </summary>
	private string Onxxx_g32_1_2_2_1_0_0_1_0_0_0_FG(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			if (mSelectedCmdKeyvalue != keyValue)
			{
				UIToggle parToggle = cgo.GetComponentInParent<UIToggle>();
				TSingleton<CSUtilManager>.Instance.ToggleOff(parToggle);
			}
		}

		return str;
	}
	/// <summary>
	/// The mask sprite is hidden when the player owns the commander, meaning a ChampHistory exists.
	/// With KeyVar 1, three IDs 100 apart are checked, for example 1000, 1100 and 1200, and owning
	/// any one clears the mask. With any other KeyVar the mask stays on.
	/// </summary>
	private string Onxxx_CmdHistoryMask(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			bool have = false;

			if (KeyVar == 0)
			{
				LanvoTra.PlayerData.ChampHistory history = CSPlayer.Instance.GetPlayerNation().GetChampHistory(keyValue);
				if (history != null)
				{
					have = true;
				}
			}
			else if(KeyVar == 1)
			{
				for(int i=0;i<3;++i)
				{
					long cmdID = keyValue + i * 100;
					LanvoTra.PlayerData.ChampHistory history = CSPlayer.Instance.GetPlayerNation().GetChampHistory(cmdID);
					if (history != null)
					{
						have = true;
					}
				}
			}

			UISprite mask = cgo.GetComponent<UISprite>();
			mask.enabled = !have;
		}

		return str;
	}
	private string Onxxx_CmdImageFR(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", keyValue);
		}

		return str;
	}
	/// <summary>
	/// Returns the MR portrait name and shows an effect on the icon according to CMD_DOGAM. For 2,
	/// the first child is reactivated if there is one; otherwise FX_UI_LoginCheck_03 is spawned as
	/// a child, scaled and moved to the 3DEffect layer, so the effect is created once and then
	/// reused. For other values, an existing child is hidden.
	/// </summary>
	private string Onxxx_CmdImageMR(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", keyValue);
			long dogam = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", keyValue);
			if (dogam == 2)
			{
				// Any existing first child is treated as the effect; the code does not check what
				// that child is.
				if (cgo.transform.childCount > 0)
				{
					Transform efGo = cgo.transform.GetChild(0);
					efGo.gameObject.SetActive(true);
				}
				else
				{
					GameObject efGo = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_LoginCheck_03", new Vector3(0, 0, 0), cgo.transform);
					if (efGo)
					{
						efGo.transform.localScale = new Vector3(1.6f, 1.8f, 1.0f);

						int layer = LayerMask.NameToLayer("3DEffect");
						NGUITools.SetLayer(efGo, layer);
					}
				}
			}
			else
			{
				if (cgo.transform.childCount > 0)
				{
					Transform efGo = cgo.transform.GetChild(0);
					efGo.gameObject.SetActive(false);
				}
			}
		}

		return str;
	}
	private string Onxxx_CmdName(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			str = CSCMDBasicInfo.Instance.GetCMDName_BYTID(keyValue);
		}

		return str;
	}
	/// <summary>
	/// Two-step lookup: CMD_CUR_TMOS gives the mos TID, and the Mos table gives its icon.
	/// </summary>
	private string Onxxx_CmdMos1Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			str = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID_BS);
		}

		return str;
	}
	/// <summary>
	/// Shows "(owned / required)" for the row's spirit item. Commanders with CMD_DOGAM 2 show
	/// nothing. Form ID 900101 is replaced by the commander's own TID before the mSpiritDic lookup.
	/// For other form IDs with minimum grade 5, the count of item 85402 is added; for example, 30
	/// spirit items plus 20 of 85402 against 60 required show "(50 / 60)". A total of 0 shows
	/// nothing.
	/// </summary>
	private string Onxxx_CmdSpiritCount(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long dogam = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", keyValue);
			if (dogam == 2)
			{
				return str;
			}
			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", keyValue);
			bool hasTime = false;
			if (formID != 900101 && CSCMDBasicInfo.Instance.GetCMDMinGrade_TID(keyValue) == 5)
			{
				hasTime = true;
			}
			if (formID == 900101)
			{
				formID = keyValue;
			}
			if (mSpiritDic.ContainsKey(formID))
			{
				long itemID = mSpiritDic[formID];
				long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				long spiritAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				if(hasTime)
				{
					long itemAmount1 = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
					itemAmount += itemAmount1;
				}
				if (itemAmount > 0)
				{
					str = "(" + itemAmount + " / " + spiritAmount + ")";
				}
			}
		}

		return str;
	}

	private string Onxxx_CmdGrade(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			// Same star toggling as Onxxx_GroupGrade, except that the star count comes from the
			// commander's CMD_GRADE and not from the key value.
			long starCount = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
			Transform result = cgo.transform;
			for (int i = 0; i < result.childCount; ++i)
			{
				GameObject childGo = result.GetChild(i).gameObject;
				if (i < starCount)
				{
					childGo.SetActive(true);
				}
				else
				{
					childGo.SetActive(false);
				}
			}
			UIGrid table = cgo.GetComponent<UIGrid>();
			if (table != null)
			{
				table.Reposition();
			}
		}

		return str;
	}
	#endregion 영웅 탭
	#region 영웅 정보
	private string Onxxx_CmdCardBG(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Always returns the same card background sprite, whatever the grade.
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		long starGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
		str = "Card_1007";


		return str;
	}
	private string Onxxx_CmdCardGrade(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string str = string.Empty;

		long starGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
		// CSUIManagerUtils draws the stars for the grade, using the same sprite name for both
		// sprite arguments.
		TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, starGrade, 0, "Card_1006", "Card_1006");

		return str;
	}
	private string Onxxx_CmdCardImage(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSCMDBasicInfo.Instance.GetCMDLargeIllustrationName_TID(a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardTitle(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSCMDBasicInfo.Instance.GetCMDTitle_BYTID(a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardName(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardMosName(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			// The mos TID comes from CSCMDBasicInfo, and its display name comes from the Mos
			// table.
			long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID_ByTID(a_KeyValue);
			str = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", mosTID);
		}

		return str;
	}
	private string Onxxx_CmdCardMosIcon(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSCMDBasicInfo.Instance.GetCMDMOSIcon_TID(a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardStrLabel(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__4");

		return str;
	}
	private string Onxxx_CmdCardStrValue(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			// Returns the raw CMD_STR text from the table. The INT and WIL callbacks below follow
			// the same pattern with their own columns and label keys.
			str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_STR", a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardIntLabel(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__5");

		return str;
	}
	private string Onxxx_CmdCardIntValue(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_INT", a_KeyValue);
		}

		return str;
	}
	private string Onxxx_CmdCardWillLabel(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__6");

		return str;
	}
	private string Onxxx_CmdCardWillValue(GameObject a_GO, long a_KeyName,
		long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (a_KeyValue > 0)
		{
			str = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_WIL", a_KeyValue);
		}

		return str;
	}
	/// <summary>
	/// Clears any tooltip event on the control before registering a click tooltip for the mos TID,
	/// so each refresh starts from one registration. OnMosTooltip later receives that TID as its
	/// key value.
	/// </summary>
	private string Onxxx_SelectCmdMos1Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			bool had = false;
			LanvoTra.PlayerData.ChampHistory history = CSPlayer.Instance.GetPlayerNation().GetChampHistory(keyValue);
			if (history != null)
			{
				had = true;
			}

			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			str = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID_BS);
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(mosTID_BS, cgo, "OnMosTooltip", CSEnum.INPUT.EVENT_TYPE.CLICK, this);

		}

		return str;
	}
	
	private string Onxxx_SelectCmdPSkillLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__10");

		return str;
	}
	private string Onxxx_SelectCmdPSkillIcon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			// The passive skill comes from CMD_TPSK_SP. The name callback below reads the same
			// column, so the icon and the name always describe the same skill.
			long pSkill = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP", keyValue);
			str = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", pSkill);
		}

		return str;
	}
	private string Onxxx_SelectCmdPSkillName(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long pSkill = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP", keyValue);
			str = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", pSkill);
			if(!string.IsNullOrEmpty(str))
			{
				// Only non-empty names go through FirstPrevSTR with "Lv"; the active and mos skill
				// name callbacks do the same.
				str = CSUtilManager.FirstPrevSTR(str, "Lv");
			}
		}

		return str;
	}

	private string Onxxx_SelectCmdSkillLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__11");

		return str;
	}
	private string Onxxx_SelectCmdSkill1Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			// Active skill 1 comes from CMD_GET_SKILL_1 and skill 2 from CMD_GET_SKILL_2, with
			// their icons and names taken from Skill_Active.
			long skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_1", keyValue);
			str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", skillTID);
		}

		return str;
	}
	private string Onxxx_SelectCmdSkill1Name(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_1", keyValue);
			str = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTID);
			if (!string.IsNullOrEmpty(str))
			{
				str = CSUtilManager.FirstPrevSTR(str, "Lv");
			}
		}

		return str;
	}
	private string Onxxx_SelectCmdSkill2Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_2", keyValue);
			str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", skillTID);
		}

		return str;
	}
	private string Onxxx_SelectCmdSkill2Name(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_2", keyValue);
			str = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTID);
			if (!string.IsNullOrEmpty(str))
			{
				str = CSUtilManager.FirstPrevSTR(str, "Lv");
			}
		}

		return str;
	}
	private string Onxxx_SelectCmdMosSkillLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__12");

		return str;
	}
	private string Onxxx_SelectCmdMosSkill1Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			// Chained lookup: CMD_CUR_TMOS gives the mos TID, MOS_TASK_BS gives its first skill,
			// and Skill_Active gives the icon. The second mos skill uses MOS_TASK_1 instead.
			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			long mosTID_1 = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", mosTID_BS); 
			str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", mosTID_1);
		}

		return str;
	}
	private string Onxxx_SelectCmdMosSkill1Name(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			long mosTID_1 = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", mosTID_BS);
			str = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", mosTID_1);
			
			if (!string.IsNullOrEmpty(str))
			{
				str = CSUtilManager.FirstPrevSTR(str, "Lv");
			}
		}

		return str;
	}
	private string Onxxx_SelectCmdMosSkill2Icon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			long mosTID_1 = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", mosTID_BS);
			str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", mosTID_1);
		}

		return str;
	}
	private string Onxxx_SelectCmdMosSkill2Name(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long mosTID_BS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			long mosTID_1 = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", mosTID_BS);
			str = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", mosTID_1);
			if (!string.IsNullOrEmpty(str))
			{
				str = CSUtilManager.FirstPrevSTR(str, "Lv");
			}
		}

		return str;
	}
	private string Onxxx_SelectCmdInfo(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			// Same intro lookup as OnClick_CmdInfoBtn, returned as label text instead of opened in
			// a popup.
			long infoID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_INTRO", keyValue);
			str = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DESC", infoID);
		}

		return str;
	}
	/// <summary>
	/// Sets the use button state with the same total as Onxxx_CmdSpiritCount. The button is enabled
	/// when the total reaches the requirement: 50 against 60 disables it, and 60 against 60 enables
	/// it. Without a mapping the button is disabled. For CMD_DOGAM 2 it returns before any change,
	/// so the previous state stays.
	/// </summary>
	private string Onxxx_SpiritUseBtn(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long dogam = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", keyValue);
			if (dogam == 2)
			{
				return str;
			}
			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", keyValue);
			bool hasTime = false;
			if (formID != 900101 && CSCMDBasicInfo.Instance.GetCMDMinGrade_TID(keyValue) == 5)
			{
				hasTime = true;
			}
			if (formID == 900101)
			{
				formID = keyValue;
			}

			if (mSpiritDic.ContainsKey(formID))
			{
				long itemID = mSpiritDic[formID];
				long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				long spiritAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				if (hasTime)
				{
					long itemAmount1 = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
					itemAmount += itemAmount1;
				}
				UIButton btn = cgo.GetComponent<UIButton>();
				if (btn != null)
				{
					if (itemAmount >= spiritAmount)
					{
						TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Collection_1029", true);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Collection_1029", false);
					}
				}
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Collection_1029", false);
			}
		}

		return str;
	}
	/// <summary>
	/// The progress value is owned / required. CMD_DOGAM 2, a missing mapping or a non-positive key
	/// all leave it at 0.
	/// </summary>
	private string Onxxx_SpiritProgress(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		float amount = 0;
		if (keyValue > 0)
		{
			long dogam = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", keyValue);
			if (dogam == 2)
			{
				UIProgressBar prog1 = cgo.GetComponent<UIProgressBar>();
				if (prog1)
				{
					prog1.value = amount;
				}
				return str;
			}
			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", keyValue);
			bool hasTime = false;
			if (formID != 900101 && CSCMDBasicInfo.Instance.GetCMDMinGrade_TID(keyValue) == 5)
			{
				hasTime = true;
			}
			if (formID == 900101)
			{
				formID = keyValue;
			}
			if (mSpiritDic.ContainsKey(formID))
			{
				long itemID = mSpiritDic[formID];
				long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				long spiritAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				if (hasTime)
				{
					long itemAmount1 = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
					itemAmount += itemAmount1;
				}

				// itemAmount is cast to float before dividing, so 50 / 60 gives about 0.83 rather
				// than 0 from long division. NGUI's UIProgressBar clamps values to 0..1, so a
				// surplus shows as full.
				amount = (float)itemAmount / spiritAmount;
			}
		}

		UIProgressBar prog = cgo.GetComponent<UIProgressBar>();
		if (prog)
		{
			prog.value = amount;
		}

		return str;
	}
	/// <summary>
	/// Same total as the count label, but without parentheses, and it is shown even when nothing is
	/// owned, for example "0 / 60".
	/// </summary>
	private string Onxxx_SpiritProgressValue(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			long dogam = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", keyValue);
			if (dogam == 2)
			{
				return str;
			}
			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", keyValue);
			bool hasTime = false;
			if (formID != 900101 && CSCMDBasicInfo.Instance.GetCMDMinGrade_TID(keyValue) == 5)
			{
				hasTime = true;
			}
			if (formID == 900101)
			{
				formID = keyValue;
			}
			if (mSpiritDic.ContainsKey(formID))
			{
				long itemID = mSpiritDic[formID];
				long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				long spiritAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				if (hasTime)
				{
					long itemAmount1 = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
					itemAmount += itemAmount1;
				}
				str = itemAmount + " / " + spiritAmount;
			}
		}

		return str;
	}
	private string Onxxx_SpiritUseBtnLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__7");

		return str;
	}
	private string Onxxx_SpiritToggleLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__8");

		return str;
	}
	private string Onxxx_SpiritAllUseBtnLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__9");

		return str;
	}
	private string Onxxx_SpiriItemIcon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		// The icon always comes from item 85402, the item whose count is added to the spirit
		// totals of minimum-grade-5 commanders.
		str = CSItemBasicInfo.Instance.GetItemIconName_TID(85402);


		return str;
	}
	private string Onxxx_SpiriItemAmount(GameObject cgo, long KeyVar,
	long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		long amount = CSItemBasicInfo.Instance.GetItemAmountTID(85402);

		str = ": " + CSUtils.Instance.GetString_Currency(amount);

		return str;
	}
	/// <summary>
	/// Registers press and release handlers that open and close the s4_1 description for item
	/// 85402. It returns the same amount text as Onxxx_SpiriItemAmount, but with resultType None.
	/// </summary>
	private string Onxxx_SpiriItemTooltip(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		long amount = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
		str = ": " + CSUtils.Instance.GetString_Currency(amount);

		// The existing events are removed first, so refreshing the control does not add the press
		// and release pair twice.
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSpiritTooltip", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSpiritTooltip", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

		return str;
	}
	#endregion 영웅 정보

	#region 영웅 음성
	private string Onxxx_CmdVoiceTitle(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__13");

		return str;
	}
	/// <summary>
	/// The actor name comes from the first voice entry. When there are no voices, the local string
	/// CSG32_1__15 is shown instead.
	/// </summary>
	private string Onxxx_CmdVoiceActorName(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList_ByTID(keyValue);
			if (voiceList.Count > 0)
			{
				str = CSVDataParser.Instance.GetKoreanName("CommanderVoice", "RES_CMD_NAME", voiceList[0]);
			}
			else
			{
				str = CSUtils.GetLocalString("CSG32_1__15");
			}
		}

		return str;
	}
	private string Onxxx_CmdVoicePlayBtn(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			//키비쥬얼이 있다면 음성 버튼을 비활성화 한다.
			//일반적으로는 키비쥬얼을 마지막에 받아서 음성을 대체할 것이기 때문.
			List<long> photoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(keyValue);
			if (photoList.Count > 0)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, false);
			}
			else
			{
				// Without photos, this button is enabled only when the commander has at least one
				// voice.
				List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList_ByTID(keyValue);
				if (voiceList.Count > 0)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, false);
				}
			}
		}

		return str;
	}
	/// <summary>
	/// Picks between two state sprites according to whether any voice exists. The second voice
	/// button shares this callback.
	/// </summary>
	private string Onxxx_CmdVoicePlayBtnIcon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
				List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList_ByTID(keyValue);
				if (voiceList.Count > 0)
				{
					str = "Collection_1042";
				}
				else
				{
					str = "Collection_1043";
				}
		}

		return str;
	}
	private string Onxxx_CmdVoicePlayBtnLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__14");

		return str;
	}
	/// <summary>
	/// Counterpart of Onxxx_CmdVoicePlayBtn. This second voice button is disabled when there are no
	/// photos; with photos, it is enabled only if voices exist. At most one of the two voice
	/// buttons is therefore enabled for a given commander.
	/// </summary>
	private string Onxxx_CmdVoicePlayBtn2(GameObject cgo, long KeyVar,
	long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			List<long> photoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(keyValue);
			if (photoList.Count <= 0)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, false);
			}
			else
			{
				List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList_ByTID(keyValue);
				if (voiceList.Count > 0)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, false);
				}
			}
		}

		return str;
	}
	/// <summary>
	/// The photo button is enabled exactly when the commander has photos, which matches the check
	/// in OnClick_CmdPhotoPlayBtn.
	/// </summary>
	private string Onxxx_CmdPhotoPlayBtn(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;

		if (keyValue > 0)
		{
			List<long> photoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(keyValue);
			if (photoList.Count <= 0)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, false);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
			}
		}

		return str;
	}
	private string Onxxx_CmdPhotoPlayBtnIcon(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (keyValue > 0)
		{
			List<long> photoList = CSCMDBasicInfo.Instance.GetCMDPhotoList_ByTID(keyValue);
			if (photoList.Count > 0)
			{
				str = "Collection_1042";
			}
			else
			{
				str = "Collection_1043";
			}
		}

		return str;
	}
	private string Onxxx_CmdPhotoPlayBtnLabel(GameObject cgo, long KeyVar,
		long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG32_1__16");

		return str;
	}
	#endregion 영웅 음성
	#endregion xxxPar
	#region tooltip
	/// <summary>
	/// Opens the s4_1 text popup with item 85402's description while the control is pressed;
	/// OnReleaseSpiritTooltip closes it.
	/// </summary>
	void OnPressSpiritTooltip(GameObject a_GO, long keyValue)
	{
		string desc = CSItemBasicInfo.Instance.GetItemDesc_TID(85402);
		CSS4_1 a = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
		if (a as CSS4_1 != null)
		{
			a.SetText(desc);
		}
	}
	void OnReleaseSpiritTooltip(GameObject a_GO, long a_Index)
	{
		// Closes s4_1 only if UIPrefabManager still manages it, so a release without a matching
		// press does nothing.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}
	/// <summary>
	/// keyValue is the mos TID registered in Onxxx_SelectCmdMos1Icon, and its MOS_DESC text fills
	/// the popup.
	/// </summary>
	void OnMosTooltip(GameObject a_GO, long keyValue)
	{
		string desc = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_DESC", keyValue);
		CSS4_1 a = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
		if (a as CSS4_1 != null)
		{
			a.SetText(desc);
		}
	}
	#endregion tooltip
	/// <summary>
	/// Shows the all-use button only in spirit mode. It returns early if the control cannot be
	/// found.
	/// </summary>
	private void UpdateButton()
	{
		GameObject button = GetGameObject("g32_1_2_2_12_AllUseBtn");

		if (button == null)
		{
			return;
		}

		if (mIsSpiritToggle)
		{
			button.SetActive(true);
		}
		else
		{
			button.SetActive(false);
		}
	}
	/// <summary>
	/// Rebuilds whichever list the spirit toggle selects and shows only that one. It assumes that
	/// the scroll view's first child is the grade-group list and its second child is the spirit
	/// list.
	/// </summary>
	private void UpdateList()
	{
		Transform scrollView = GetUIGameObject("g32_1_2_2_1_ScrollView");
		Transform list1 = scrollView.GetChild(0);
		Transform list2 = scrollView.GetChild(1);

		if (mIsSpiritToggle)
		{
			if (list2)
			{
				list2.gameObject.SetActive(true);
				
			}
			if (list1)
			{
				list1.gameObject.SetActive(false);
			}
			// After the spirit grid is rebuilt, the first row toggle found in it is turned on and
			// selected, so the left panel always follows the top of the list.
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g32_1", "g32_1_2_2_1_1_Grid");
			UIToggle t = list2.GetComponentInChildren<UIToggle>();
			if(t != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(t);
				OnChangeCommand(0, t.gameObject);
			}
		}
		else
		{
			if (list1)
			{
				list1.gameObject.SetActive(true);
			}
			if (list2)
			{
				list2.gameObject.SetActive(false);
			}
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g32_1", "g32_1_2_2_1_0_Table");

			// Every group is collapsed first, and then the last one in key order is turned back
			// on. Reopening it expands that group, selects its first commander and scrolls to it.
			if (mGroupGridBuilder != null)
			{
				List<long> keyList = mGroupGridBuilder.GetKeyList();
				UIToggle last = null;
				for (int i = 0; i < keyList.Count; ++i)
				{
					long sortData = keyList[i];

					// Key list entries are sort-data indices; GetSortData_KeyValue turns each one
					// into the group's grade, which finds the row.
					long key = mGroupGridBuilder.GetSortData_KeyValue((int)sortData);

					GameObject childGo = mGroupGridBuilder.GetChildByKeyValue(key);

					if (childGo == null)
					{
						continue;
					}

					// The header toggle is expected to be the third child (index 2) of each group
					// row.
					Transform toggleTR = childGo.transform.GetChild(2);
					UIToggle toggle = toggleTR.GetComponent<UIToggle>();
					NGUIGridBuilder childGridBuilder = childGo.GetComponentInChildren<NGUIGridBuilder>();
					TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
					OnChangeGroup(0, toggle.gameObject);
					last = toggle;
				}
				if (last != null)
				{
					TSingleton<CSUtilManager>.Instance.ToggleOn(last);
					OnChangeGroup(0, last.gameObject);
				}
			}
			if (mTable)
			{
				mTable.Reposition();
			}
		}

		// The scroll position is reset after either branch, so the rebuilt list starts at its top.
		if (mScrollview)
		{
			mScrollview.ResetPosition();
		}
	}
	/// <summary>
	/// Gathers the current type's commanders from grade 0 up to maxGrade, prepending each grade so
	/// that higher grades come first. It keeps those whose spirit count, plus item 85402 when the
	/// minimum grade is 5, meets the requirement and is above 0. It then sorts them through
	/// CSSortingController with (star, TID, name) data and returns element 0 of each sorted entry's
	/// data.
	/// </summary>
	private List<long> GetSpiritList()
	{
		List<long> spiritList = new List<long>();
		long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
		// Grade 0 has no key, because SetStarDic starts at 1, so ContainsKey skips i = 0 for every
		// type.
		for (int i = 0; i <= maxGrade; ++i)
		{
			int index = i + (mSelectedType * 10);
			if (mStarListDic.ContainsKey(index))
			{
				List<long> dataList = mStarListDic[index];
				spiritList.InsertRange(0, dataList);
			}
		}

		CSSortingController sortingCtr = new CSSortingController();

		List<object> param = new List<object>();

		for (int i = 0; i < spiritList.Count; ++i)
		{

			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", spiritList[i]);
			if (formID == 900101)
			{
				formID = spiritList[i];
			}
			if (mSpiritDic.ContainsKey(formID))
			{
				long star = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(spiritList[i]);
				string Name = CSCMDBasicInfo.Instance.GetCMDName_BYTID(spiritList[i]);
						
				long itemID = mSpiritDic[formID];
				long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				long spiritAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				// Here the 85402 bonus depends only on the minimum grade, with no check of the
				// form ID.
				if (CSCMDBasicInfo.Instance.GetCMDMinGrade_TID(spiritList[i]) == 5)
				{
					long itemAmount1 = CSItemBasicInfo.Instance.GetItemAmountTID(85402);
					itemAmount += itemAmount1;
				}
				// The itemAmount > 0 condition also drops a commander whose requirement is 0 while
				// the player holds none of the items.
				if (itemAmount >= spiritAmount && itemAmount>0)
				{
					param.Clear();
					param.Add(star);
					param.Add(spiritList[i]);
					param.Add(Name);

					sortingCtr.AddSortingData<CSSortingData>(param);
				}
			}
		}

		sortingCtr.OnSortingData(false, true);
		spiritList.Clear();

		List<ISorting> sortingList = sortingCtr.GetSortingDataList();
		for (int i = 0; i < sortingList.Count; ++i)
		{
			ISorting data = sortingList[i];
			param.Clear();
			param = data.GetData();
			spiritList.Add((long)param[0]);
		}

		return spiritList;
	}
	/// <summary>
	/// Reads Commander rows with CMD_TYPE "1". It keeps those whose CMD_GRADE equals CMD_MIN_GRADE
	/// and whose CMD_DOGAM is 0 or 2, in table order.
	/// </summary>
	private List<long> GetSummonableList()
	{
		List<long> retList = new List<long>();
		List<long> cmdTIDList = new List<long>();

		cmdTIDList = CSVDataParser.Instance.GetColumnSameList("Commander", "CMD_TYPE", "1");
		for (int i = 0; i < cmdTIDList.Count; ++i)
		{
			long gradeMax = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", cmdTIDList[i]);
			long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_MIN_GRADE", cmdTIDList[i]);
			if (gradeMax == grade)
			{
				long cmdDoagm = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_DOGAM", cmdTIDList[i]);
				if (cmdDoagm == 0 || cmdDoagm == 2)
				{
					retList.Add(cmdTIDList[i]);
				}
			}
		}

		return retList;
	}
	/// <summary>
	/// Returns a new list of the TIDs whose CMD_TYPE_TMOS equals type. Type 0 returns the
	/// mSummonableList field itself, so callers must not modify the result. A null or empty input
	/// returns an empty list before the type check.
	/// </summary>
	private List<long> GetListByType(List<long> subList, long type)
	{
		List<long> retList = new List<long>();

		if (subList == null || subList.Count == 0)
			return retList;

		if (type == 0)
			return mSummonableList;

		LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("Commander");
		for (int i = 0, cnt = subList.Count; i < cnt; ++i)
		{
			long tid = subList[i];
			long mosTid = csv.GetIntData(tid.ToString(), "CMD_TYPE_TMOS");

			if (type == mosTid)
				retList.Add(tid);
		}

		return retList;
	}

	/// <summary>
	/// Creates empty lists for types 0 to 5 and grades 1 to maxGrade; for example, maxGrade 6 gives
	/// keys 1 to 6, 11 to 16, and so on up to 51 to 56. It then adds each TID twice: under its own
	/// type key and under the type-0 key for its grade. Each TID's grade and CMD_TYPE_TMOS must
	/// fall inside those ranges, because the indexer reads below require existing keys.
	/// </summary>
	private void SetStarDic(List<long> list)
	{
		long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
		for (int i = 0; i < 6; ++i)
		{
			for (int l = 1; l <= maxGrade; l++)
			{
				mStarListDic[(i * 10) + l] = new List<long>();
			}
		}

		LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("Commander");
		for (int m = 0, cnt1 = list.Count; m < cnt1; ++m)
		{
			long tid = list[m];
			int grade = (int)csv.GetIntData(tid.ToString(), "CMD_GRADE");

			long mosTid = csv.GetIntData(tid.ToString(), "CMD_TYPE_TMOS");
			mStarListDic[((int)mosTid * 10) + grade].Add(tid);
			mStarListDic[grade].Add(tid);
		}
	}

	/// <summary>
	/// Counts the commanders in one grade of the current type. In spirit mode it skips mapped
	/// commanders that hold zero spirit items; commanders with no mapping are still counted. A
	/// missing key gives 0.
	/// </summary>
	private int GetGroupItemCount(long grade, bool isSpirit)
	{
		int itemCount = 0;
		if(mStarListDic.ContainsKey((int)grade + (mSelectedType * 10)))
		{
			List<long> groupList = mStarListDic[(int)grade + (mSelectedType * 10)];
			int cmdCount = 0;
			for(int i=0;i< groupList.Count;++i)
			{
				if(isSpirit)
				{
					long cmdTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", groupList[i]);
					if (cmdTID == 900101)
					{
						cmdTID = groupList[i];
					}
					if (mSpiritDic.ContainsKey(cmdTID))
					{
						long item_tid = mSpiritDic[cmdTID];
						long amount = CSItemBasicInfo.Instance.GetItemAmountTID(item_tid);
						if (amount == 0)
						{
							continue;
						}
					}
				}
				cmdCount += 1;
			}
			itemCount = cmdCount;
		}

		return itemCount;
	}
	#region func
	/// <summary>
	/// Must run first. The spirit map, the cached controls, the summonable list and the star index
	/// all have to exist before UpdateList builds the grids that read them.
	/// </summary>
	public void InitUI()
	{

		// Every Item row whose ITEM_TYPE is the commander spirit product type becomes a spirit
		// item.
		List<long> spiritList = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_TYPE", ((int)ePRODUCT_TYPE_2.PRO_TYPE_CMDSPIRIT).ToString());
		for (int i = 0; i < spiritList.Count; ++i)
		{
			long spiritTID = spiritList[i];
			long cmdTID = CSItemBasicInfo.Instance.GetCMDIDFromSpirit(spiritTID);
			// For five specific spirit items, the ID from GetCMDIDFromSpirit is overridden with
			// the fixed IDs 900101 to 900105.
			if (spiritTID == 85397)
			{
				cmdTID = 900101;
			}
			else if (spiritTID == 85398)
			{
				cmdTID = 900102;
			}
			else if (spiritTID == 85399)
			{
				cmdTID = 900103;
			}
			else if (spiritTID == 85400)
			{
				cmdTID = 900104;
			}
			else if (spiritTID == 85401)
			{
				cmdTID = 900105;
			}
			// Indexer assignment, so a later item with the same commander ID replaces an earlier
			// one instead of throwing.
			mSpiritDic[cmdTID] = spiritTID;
		}

		// The table and scroll view are cached before UpdateList, which needs mTable when it
		// expands a group.
		mTable = GetGameObject("g32_1_2_2_1_0_Table").GetComponent<UITable>();
		mScrollview = GetGameObject("g32_1_2_2_1_ScrollView").GetComponent<UIScrollView>();
		mSelectedType = 0;
		// The summonable list is built first because SetStarDic indexes it; both must be ready
		// before the grids are filled.
		mSummonableList = GetSummonableList();
		SetStarDic(mSummonableList);
		UpdateList();

		string title = CSUtils.GetLocalString("CSG32_1__1");
		SetTitle(title);

		// Opens the top HUD and starts this screen's background music; OnBackButton later restores
		// the previous track.
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);

		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M08");
	}

	/// <summary>
	/// Called after a spirit item is used. It refreshes the spirit area of the left panel and then
	/// decides between refreshing one row and rebuilding the whole list, depending on whether the
	/// selected commander still qualifies for the spirit-ready list.
	/// </summary>
	public void UpdateSpiritResult(long cmdUID)
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, mSelectedCmdKeyvalue, "g32_1_2_1_12_Spirit");
		List<long> spiritList = GetSpiritList();
		if (mIsSpiritToggle)
		{
			if (spiritList.Count<=0)
			{
				// When no commander is spirit-ready any more, the spirit toggle is switched off
				// through CSUtilManager.
				GameObject toggle = GetGameObject("g32_1_2_2_11_0_ToggleBG");
				TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0, 0);
			}			
			else if (spiritList.Contains(mSelectedCmdKeyvalue))
			{
				// The selected commander still qualifies, so only the left panel and its own row
				// in the spirit grid are refreshed, and the list is not rebuilt.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, mSelectedCmdKeyvalue, "g32_1_2_1_12_Spirit");
				if (mSpiritGridBuilder != null)
				{
					GameObject childGo = mSpiritGridBuilder.GetChildByKeyValue(mSelectedCmdKeyvalue);
					UpdateContents(childGo, 0, mSelectedCmdKeyvalue, null, true);
				}
				
			}
			else
			{
				// The selected commander dropped out of the ready list, so the list is rebuilt,
				// and its first row becomes the selection.
				UpdateList();
			}
		}
		else
		{
			// In grade mode the single-row refresh happens only while the selection is still
			// spirit-ready; otherwise the whole list is rebuilt and the selection resets.
			if (spiritList.Contains(mSelectedCmdKeyvalue))
			{
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, mSelectedCmdKeyvalue, "g32_1_2_1_12_Spirit");

				if (mCmdGridBuilder != null)
				{
					GameObject childGo = mCmdGridBuilder.GetChildByKeyValue(mSelectedCmdKeyvalue);
					UpdateContents(childGo, 0, mSelectedCmdKeyvalue, null, true);
				}
			}
			else
			{
				UpdateList();
			}
		}
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_cmd_awakening");
        // Opens the result popup g32_3 for the commander passed in, which can differ from the
        // current selection.
        UIManager2 a = (UIManager2)TSingleton<UIPrefabManager>.Instance.UIValOpen("g32_3",0,cmdUID,false);
        Action xz = () =>
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g32_3"))
            {
                TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/g_combine_tie");
            }
        };
        // After 3.8 seconds a second sound plays, but only if g32_3 is still managed at that
        // moment, so closing the popup early skips it.
        LeanTween.delayedCall(3.8f, xz);
    }

	#endregion func
}
