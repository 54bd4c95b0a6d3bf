/*
 * Drives a screen for one dungeon troop object, identified by a key value that reaches each
 * control callback through UIManager2's special-control dispatch. InitUI pushes the troop ID to
 * the child controls, rebuilds a 3x3 formation grid and a ban-skill grid, and stores the troop's
 * variable 16312 in CSPlayer.RaidBossLevel. The attack and repeat buttons both end in
 * AttackTroopsObject once the squad formation check passes. The repeat button first sets repeat
 * state in CSBattleObjectMgr from the owned amount of item 71025 and GetSummonItemCount, and
 * OnBackButton clears that state again.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG31_2 : UIManager2
{
	public CSG31_2()
	{
	}

	public void OnDisable()
	{
	}

	protected override void OnDestroy()
	{
		this.Release();
	}

	public override void OnBackButton()
	{
		// Undoes what InitUI and OnClickRepeatBtn wrote into shared singletons, so a later battle
		// does not start with a leftover level or repeat count.
		CSPlayer.Instance.RaidBossLevel = 0L;
		CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
		CSBattleObjectMgr.Instance.IsRepeat = false;
		CSBattleObjectMgr.Instance.RepeatRemain = 0L;
		CSBattleObjectMgr.Instance.MaxRepeat = 0L;
		CSBattleObjectMgr.Instance.TroopsObjectID = 0L;
		base.OnBackButton();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();
		// Each control name is bound to a callback that returns a string plus a ScriptNameType
		// telling the caller to use it as text (StringName) or as an image name (ImageName).
		base.SpecialControlHandler.Add("g31_2_1_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TitleLabel));
		base.SpecialControlHandler.Add("g31_2_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_BossIcon));
		base.SpecialControlHandler.Add("g31_2_2_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_MosIcon));
		base.SpecialControlHandler.Add("g31_2_2_3_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g31_2_2_3_0_Label));
		base.SpecialControlHandler.Add("g31_2_2_3_2_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_BanSkillName));
		base.SpecialControlHandler.Add("g31_2_2_4_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_AttackBtnLabel));
		base.SpecialControlHandler.Add("g31_2_2_4_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_AttackCountLabel));
		base.SpecialControlHandler.Add("g31_2_2_5_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_OwnedItemAmount));
		base.SpecialControlHandler.Add("g31_2_2_6_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g31_2_2_6_0_Label));
		this.InitButtonHandler();
	}

	private void InitButtonHandler()
	{
		base.EventButtonAdder("g31_2_1_2_CloseBtn", "OnBackButton");
		base.EventButtonAdder("g31_2_2_4_AttackBtn", "OnClickAttackBtn");
		// The ParamGameObject variants hand the clicked button to the handler, which reads the
		// troop key from the button's UIContents.
		base.EventButtonAdder_ParamGameObject("g31_2_2_6_RepeatBtn", "OnClickRepeatBtn");
		base.EventButtonAdder_ParamGameObject("g31_2_2_7_RewardBtn", "OnClicRewardInfoBtn");
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name == "g31_2_2_2_FormationGrid")
		{
			a_GridBuilder.InitDataWithoutDelete(this);
			// Numbers the nine cells with each row of three reversed: i = 0,1,2 give 3,2,1, i =
			// 3,4,5 give 6,5,4, and i = 6,7,8 give 9,8,7.
			for (int i = 0; i < 9; i++)
			{
				SortingData2 sortingData = new SortingData2();
				long num = (long)(3 - i % 3);
				num += (long)(3 * (i / 3));
				sortingData.VarName = num;
				sortingData.KeyValue = a_KeyValue;
				a_GridBuilder.AddData(i, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g31_2_2_3_2_0_Grid")
		{
			// Variable 16305 selects a TroopsPosition row, whose TPOS_BATTLE_BANSKILL value
			// selects a BanSkill row; when that value is not positive the grid is not rebuilt.
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);
			long varValue = dunTroopsObject.GetVarValue(16305L);
			long csvintData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", varValue);
			if (csvintData > 0L)
			{
				// Reads columns BS_1 to BS_15 and skips non-positive entries, but keeps j as the
				// index, so empty columns leave gaps in the indices.
				for (int j = 0; j < 15; j++)
				{
					long csvintData2 = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + (j + 1), csvintData);
					if (csvintData2 > 0L)
					{
						SortingData2 sortingData2 = new SortingData2();
						sortingData2.KeyValue = csvintData2;
						a_GridBuilder.AddData(j, sortingData2);
					}
				}
				a_GridBuilder.AddMakeTable(this, false);
			}
		}
		// Returns the enclosing scroll view to its start after the grid contents change.
		UIScrollView componentInParent = a_GO.GetComponentInParent<UIScrollView>();
		if (componentInParent != null)
		{
			componentInParent.ResetPosition();
		}
	}

	private void OnClickAttackBtn()
	{
		// The attack goes ahead only when this formation check returns true.
		if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30L, 0L))
		{
			this.OnCheckSquadFormationStateConfirm();
		}
	}

	private void OnClickRepeatBtn(GameObject a_GO)
	{
		long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(71025L);
		long num = 0L;
		UIContents component = a_GO.GetComponent<UIContents>();
		long keyValue = component.GetKeyValue();
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long varValue = dunTroopsObject.GetVarValue(16312L);
				num = this.GetSummonItemCount(varValue, 1L);
			}
		}
		// Repeat count is owned amount divided by the per-entry cost, so 7 owned at a cost of 2
		// gives 3 repeats. When either value is zero, no repeat state is set, but the single
		// attack below still runs.
		if (itemAmountTID > 0L && num > 0L)
		{
			long num2 = itemAmountTID / num;
			CSBattleObjectMgr.Instance.IsRepeat = true;
			CSBattleObjectMgr.Instance.RepeatRemain = num2;
			CSBattleObjectMgr.Instance.MaxRepeat = num2;
			// The repeat is tied to whichever object is currently selected, not to the button's
			// key value.
			CSBattleObjectMgr.Instance.TroopsObjectID = CSCharacterObjectInfoManager.Instance.SelectObectID;
		}
		if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30L, 0L))
		{
			this.OnCheckSquadFormationStateConfirm();
		}
	}

	public void OnCheckSquadFormationStateConfirm()
	{
		CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
	}

	private void OnClicRewardInfoBtn(GameObject a_GO)
	{
		UIContents component = a_GO.GetComponent<UIContents>();
		long keyValue = component.GetKeyValue();
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long varValue = dunTroopsObject.GetVarValue(16305L);
				long varValue2 = dunTroopsObject.GetVarValue(16312L);
				// Opens the reward screen and passes the same two troop variables that the title
				// and count labels use.
				CSG46_10 rewardInfoUI = (CSG46_10)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_10", true, false);
				rewardInfoUI.InitUI(varValue, varValue2);
			}
		}
	}

	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			// Unlike the button handlers, this does not check dunTroopsObject for null. The title
			// is the TPOS_STRING name followed by a space and variable 16312, for example "Name
			// 25".
			long varValue = dunTroopsObject.GetVarValue(16312L);
			long varValue2 = dunTroopsObject.GetVarValue(16305L);
			text = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", varValue2);
			text = text + " " + varValue;
		}
		return text;
	}

	private string Onxxx_BossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			long varValue = dunTroopsObject.GetVarValue(16305L);
			// The portrait is found in two steps: TroopsPosition gives a CommanderTID row, and
			// that row's CMD_PORTRAIT_FR is the image name. A non-positive ID leaves the icon name
			// empty.
			long csvintData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", varValue);
			if (csvintData > 0L)
			{
				text = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", csvintData);
			}
		}
		return text;
	}

	private string Onxxx_MosIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			long varValue = dunTroopsObject.GetVarValue(16305L);
			// KeyVar is built into the column name, so each formation cell reads its own
			// TPOS_CORD_ column. Through the CommanderTID row's CMD_CUR_TMOS value, that column
			// leads to a Mos icon.
			string text2 = "TPOS_CORD_" + KeyVar;
			long intData = CSVDataParser.Instance.GetIntData("TroopsPosition", text2, varValue);
			if (intData > 0L)
			{
				long csvintData = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", intData);
				text = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvintData);
			}
		}
		return text;
	}

	private string Onxxx_g31_2_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG31_2__1");
		return result;
	}

	private string Onxxx_BanSkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		if (keyValue > 0L)
		{
			string koreanName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
			if (koreanName != null)
			{
				string[] array = koreanName.Split(new char[]
				{
					' '
				});
				// Keeps only the text before the first space, so "Fire Storm" shows as "Fire",
				// while a one-word name is kept whole.
				if (array.Length <= 1)
				{
					text = koreanName;
				}
				else
				{
					text = array[0];
				}
			}
		}
		return text;
	}

	private string Onxxx_AttackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG31_2__2");
		return result;
	}

	private string Onxxx_AttackCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long varValue = dunTroopsObject.GetVarValue(16312L);
				// Type 1 selects the ENTERITEM column, so this label shows the same per-entry cost
				// that OnClickRepeatBtn divides by.
				result = this.GetSummonItemCount(varValue, 1L).ToString();
			}
		}
		return result;
	}

	private string Onxxx_OwnedItemAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(71025L);
		text = CSUtils.GetLocalString("CSG31_2__3");
		// The localized string is a format pattern whose placeholder receives the owned amount of
		// item 71025 as a currency string.
		text = string.Format(text, CSUtils.Instance.GetString_Currency(itemAmountTID));
		return text;
	}

	private string Onxxx_g31_2_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG31_2__4");
		return result;
	}

	/// <summary>
	/// Scans the RaidSummon rows in key-list order and takes the first row where FROM &lt;= level
	/// &lt;= TO, so with rows 1–10 and 11–20 a level of 11 matches the second. Type 0 reads the
	/// SUMMONTEM count, and any other type reads the ENTERITEM count. The result is 0 when no row
	/// covers the level.
	/// </summary>
	private long GetSummonItemCount(long level, long type)
	{
		long result = 0L;
		List<long> columnKeyList = CSVDataParser.Instance.GetColumnKeyList("RaidSummon");
		string key = string.Empty;
		if (type == 0L)
		{
			key = "RAIDSUMMON_SUMMONTEM_COUNT";
		}
		else
		{
			key = "RAIDSUMMON_ENTERITEM_COUNT";
		}
		for (int i = 0; i < columnKeyList.Count; i++)
		{
			long csvintData = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_FROM", columnKeyList[i]);
			long csvintData2 = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_TO", columnKeyList[i]);
			if (csvintData <= level && level <= csvintData2)
			{
				result = CSVDataParser.Instance.GetCSVIntData("RaidSummon", key, columnKeyList[i]);
				break;
			}
		}
		return result;
	}

	public void InitUI(long dunTroopID)
	{
		// Sends the troop ID first so that the labels refresh with it as their key value, then
		// rebuilds both grids with the same ID.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, dunTroopID, "g31_2");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_2", "g31_2_2_2_FormationGrid", dunTroopID);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_2", "g31_2_2_3_2_0_Grid", dunTroopID);
		// RaidBossLevel is only updated for a positive ID. Otherwise the previous value stays, or
		// the 0 that OnBackButton wrote.
		if (dunTroopID > 0L)
		{
			DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(dunTroopID);
			long varValue = dunTroopsObject.GetVarValue(16312L);
			CSPlayer.Instance.RaidBossLevel = varValue;
		}
	}
}
