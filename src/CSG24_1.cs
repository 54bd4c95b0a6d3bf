/*
 * Drives a panel with four content entries, numbered 1 to 4, each made of a clickable background,
 * icon, title, two description labels, a condition line, a mask, an alarm dot and a status label.
 * InitUIManager registers a fill callback for every named control and then binds the four
 * background clicks plus an exit button. Each per-entry callback only forwards its fixed entry
 * number to a shared Group method, which switches on that number. IsActiveContents is the common
 * lock test used for the background collider, the icon and the title. When a status label has
 * nothing to show, a coroutine writes a countdown into it directly and, once the countdown ends,
 * sends an update message naming that label back to the g24_1 window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using INT64 = System.Int64;

/// <summary>
/// Holds no fields of its own; every value shown is read from player, dungeon, global and alarm
/// singletons at the moment a control is filled, so refilling a control always reflects current
/// data.
/// </summary>
public class CSG24_1 : UIManager2
{
	/// <summary>
	/// Release is not defined in this class, so the base teardown runs whenever Unity destroys this
	/// object.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Each key is a control name in the prefab and each value is the callback that fills it;
		// the returned string and the out ScriptNameType together tell the caller what to do with
		// the result. Adding a fifth entry means registering its names here and extending every
		// switch on a_Index below.
		SpecialControlHandler.Add("g24_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g24_1_1_1_Title));

		SpecialControlHandler.Add("g24_1_2_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_0_BG));
		SpecialControlHandler.Add("g24_1_2_1_2_0_BG", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_0_BG));
		SpecialControlHandler.Add("g24_1_2_1_3_0_BG", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_0_BG));
		SpecialControlHandler.Add("g24_1_2_1_4_0_BG", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_0_BG));

		SpecialControlHandler.Add("g24_1_2_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_1_Icon));
		SpecialControlHandler.Add("g24_1_2_1_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_1_Icon));
		SpecialControlHandler.Add("g24_1_2_1_3_1_Icon", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_1_Icon));
		SpecialControlHandler.Add("g24_1_2_1_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_1_Icon));

		SpecialControlHandler.Add("g24_1_2_1_1_2_Title", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_2_Title));
		SpecialControlHandler.Add("g24_1_2_1_2_2_Title", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_2_Title));
		SpecialControlHandler.Add("g24_1_2_1_3_2_Title", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_2_Title));
		SpecialControlHandler.Add("g24_1_2_1_4_2_Title", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_2_Title));

		SpecialControlHandler.Add("g24_1_2_1_1_4_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_4_Desc));
		SpecialControlHandler.Add("g24_1_2_1_2_4_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_4_Desc));
		SpecialControlHandler.Add("g24_1_2_1_3_4_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_4_Desc));
		SpecialControlHandler.Add("g24_1_2_1_4_4_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_4_Desc));

		SpecialControlHandler.Add("g24_1_2_1_1_5_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_5_Desc));
		SpecialControlHandler.Add("g24_1_2_1_2_5_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_5_Desc));
		SpecialControlHandler.Add("g24_1_2_1_3_5_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_5_Desc));
		SpecialControlHandler.Add("g24_1_2_1_4_5_Desc", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_5_Desc));

		SpecialControlHandler.Add("g24_1_2_1_1_6_Condition", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_6_Condition));
		SpecialControlHandler.Add("g24_1_2_1_2_6_Condition", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_6_Condition));
		SpecialControlHandler.Add("g24_1_2_1_3_6_Condition", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_6_Condition));
		SpecialControlHandler.Add("g24_1_2_1_4_6_Condition", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_6_Condition));

		SpecialControlHandler.Add("g24_1_2_1_1_7_Mask", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_7_Mask));
		SpecialControlHandler.Add("g24_1_2_1_2_7_Mask", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_7_Mask));
		SpecialControlHandler.Add("g24_1_2_1_3_7_Mask", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_7_Mask));
		SpecialControlHandler.Add("g24_1_2_1_4_7_Mask", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_7_Mask));

		SpecialControlHandler.Add("g24_1_2_1_1_8_Alarm", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_8_Alarm));
		SpecialControlHandler.Add("g24_1_2_1_2_8_Alarm", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_8_Alarm));
		SpecialControlHandler.Add("g24_1_2_1_3_8_Alarm", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_8_Alarm));
		SpecialControlHandler.Add("g24_1_2_1_4_8_Alarm", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_8_Alarm));

		SpecialControlHandler.Add("g24_1_2_1_1_9_1_Label", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_1_9_1_Label));
		SpecialControlHandler.Add("g24_1_2_1_2_9_1_Label", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_2_9_1_Label));
		SpecialControlHandler.Add("g24_1_2_1_3_9_1_Label", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_3_9_1_Label));
		SpecialControlHandler.Add("g24_1_2_1_4_9_1_Label", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_4_9_1_Label));

		// Runs after the fill callbacks are registered; the four BG controls appear in both
		// tables, so they get both a collider state and a click handler.
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// The handler is passed as a string, so each OnClick_ method name below must match its
		// string exactly.
		EventButtonAdder("g24_1_1_3_ExitBtn", "OnClick_g24_1_1_3_ExitBtn");

		EventButtonAdder("g24_1_2_1_1_0_BG", "OnClick_g24_1_2_1_1_0_BG");
		EventButtonAdder("g24_1_2_1_2_0_BG", "OnClick_g24_1_2_1_2_0_BG");
		EventButtonAdder("g24_1_2_1_3_0_BG", "OnClick_g24_1_2_1_3_0_BG");
		EventButtonAdder("g24_1_2_1_4_0_BG", "OnClick_g24_1_2_1_4_0_BG");
	}


	private void OnClick_g24_1_1_3_ExitBtn()
	{
		// Closes this panel by deleting the prefab registered under this GameObject's name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	// 맨투맨.
	private void OnClick_g24_1_2_1_1_0_BG()
	{
		// Entry 1 only sends a request packet; unlike entries 2 to 4 it reports no quest event
		// here.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0();
	}

	// 개인전.
	private void OnClick_g24_1_2_1_2_0_BG()
	{
		// 개인던전 진입 여부 체크.
		List<long> list = LanvoTra.PlayerData.DungeonManager.Instance.GetPDungeonList();
		// An empty list from GetPDungeonList means there is nothing to enter, so a system message
		// is shown instead; with at least one entry it requests the info list for all private
		// dungeons and reports quest event 1512 with this control's name.
		if (list.Count > 0)
		{
			LanvoTra.PlayerData.DungeonManager.Instance.RequestPrivateDunAllInfoList();
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g24_1_2_1_2_0_BG");
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null);
		}
	}

	// 일일던전 .
	private void OnClick_g24_1_2_1_3_0_BG()
	{
		// If the open fails or the result is not a CSG27_1, ui is null, so neither
		// InitDailyDungeon nor the quest event runs.
		CSG27_1 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g27_1", true, false) as CSG27_1;
		if (ui != null)
		{
			ui.InitDailyDungeon();
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g24_1_2_1_3_0_BG");
		}
	}

	// 자유전쟁.
	private void OnClick_g24_1_2_1_4_0_BG()
	{
		// Entry 4 sends its request and reports the quest event unconditionally, with no lock
		// check in the click path itself.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g24_1_2_1_4_0_BG");
	}

	private string Onxxx_OnRegisterAlarm(GameObject cgo, INT64 KeyVar, INT64 keyValue, out ScriptNameType resultType, List<INT64> par1)
	{
		resultType = ScriptNameType.None;
		TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
		return string.Empty;
	}

	// Title.
	private string Onxxx_g24_1_1_1_Title(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		// Across this class, StringName is paired with returned text, ImageName with a returned
		// sprite name, and None with handlers that set the control themselves or leave it
		// unchanged.
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG24_1__1");
	}

	// 맨투맨.
	private string Onxxx_g24_1_2_1_1_0_BG(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		// Like every per-entry wrapper below, this differs from its siblings only in the literal
		// entry number passed to the shared Group method.
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	// 개인전.
	private string Onxxx_g24_1_2_1_2_0_BG(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	// 일일던전.
	private string Onxxx_g24_1_2_1_3_0_BG(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	// 자유전쟁.
	private string Onxxx_g24_1_2_1_4_0_BG(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_BG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Enables the box collider only while IsActiveContents is true for the entry, so a locked
	/// entry's background takes no touch and its OnClick_ handler is not reached through it;
	/// nothing is written through the return value.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, IsActiveContents(a_Index));

		return string.Empty;
	}

	// Icon.
	private string Onxxx_g24_1_2_1_1_1_Icon(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_1_Icon(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_1_Icon(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_1_Icon(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the entry's sprite name for the caller to apply and grays it out when the entry is
	/// locked. Example: with the value under player data key 10030 at 7, entry 1 (threshold 10) is
	/// grayed while entry 3 (threshold 5) keeps its colors.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string spriteName = string.Empty;

		spriteName = GetSpriteName(a_Index);

		if (IsActiveContents(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, true);
		}

		return spriteName;
	}

	private string Onxxx_g24_1_2_1_1_2_Title(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_2_Title(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_2_Title(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_2_Title(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Title(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Unlike the icon, sets the sprite on the control itself and returns null with None. An
	/// a_Index outside 1 to 4 passes an empty sprite name.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string spriteName = string.Empty;

		switch (a_Index)
		{
			case 1: spriteName = "LOCALIZE_UI_1004"; break;
			case 2: spriteName = "LOCALIZE_UI_1005"; break;
			case 3: spriteName = "LOCALIZE_UI_1006"; break;
			case 4: spriteName = "LOCALIZE_UI_1007"; break;
		}

		// The sprite has to be assigned before MakePixelPerfect, because that call resizes the
		// widget to the native size of whichever sprite is current.
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, spriteName);
		UISprite sprite = a_GO.GetComponent<UISprite>();
		// Unity's implicit bool conversion is false for a missing or destroyed component, so
		// controls without a UISprite skip the resize.
		if (sprite)
		{
			sprite.MakePixelPerfect();
		}

		if (IsActiveContents(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, false);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetSpriteGrayscale(a_GO, true);
		}

		return null;
	}

	// Desc1.
	private string Onxxx_g24_1_2_1_1_4_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_4_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_4_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_4_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc1(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Picks one localized string per entry; any other index returns the empty string.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Desc1(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		switch (a_Index)
		{
			case 1: str = CSUtils.GetLocalString("CSG24_1__6"); break;
			case 2: str = CSUtils.GetLocalString("CSG24_1__7"); break;
			case 3: str = CSUtils.GetLocalString("CSG24_1__8"); break;
			case 4: str = CSUtils.GetLocalString("CSG24_1__9"); break;
		}

		return str;
	}

	// Desc2.
	private string Onxxx_g24_1_2_1_1_5_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_5_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_5_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_5_Desc(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Desc2(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Same pattern as Desc1 with the next block of localized keys.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Desc2(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		switch (a_Index)
		{
			case 1: str = CSUtils.GetLocalString("CSG24_1__10"); break;
			case 2: str = CSUtils.GetLocalString("CSG24_1__11"); break;
			case 3: str = CSUtils.GetLocalString("CSG24_1__12"); break;
			case 4: str = CSUtils.GetLocalString("CSG24_1__13"); break;
		}

		return str;
	}

	// Condition.
	private string Onxxx_g24_1_2_1_1_6_Condition(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_6_Condition(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_6_Condition(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_6_Condition(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Condition(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Produces a red requirement line only while an entry is locked; an unlocked entry returns the
	/// empty string, which blanks the condition label. The "[" + hex + "]" prefix is NGUI's inline
	/// color markup.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Condition(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        StringBuilder ret = new StringBuilder();

		switch (a_Index)
		{
			case 1:
				{
					// Threshold 10 matches case 1 of IsActiveContents; if one changes without the
					// other, the red text and the gray state disagree. Example: a 10030 value of 9
					// yields the red color tag, then "10", then the localized suffix.
					long requiredLevel = 10;
					long curLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
					if (curLevel < requiredLevel)
					{
						ret.Append("[");
						ret.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
						ret.Append("]");
						ret.Append(requiredLevel);
						ret.Append(CSUtils.GetLocalString("CSG24_1__15"));
					}
				}
				break;

			case 2:
				{
					// Follows a chain: first private dungeon id, then its required nation id from
					// the Dungeon CSV column DG_REQ_NAT_ID, then that nation object. Any zero id
					// or null nation ends the chain with empty text, and the line appears only
					// when the nation's var 303 is exactly 0. This test is separate from
					// CheckUnlockDungeon, which IsActiveContents uses for the same entry.
					long natId = CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID; // 1개인던전.
					if (natId > 0)
					{
						long requiredNatId = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_NAT_ID", natId);
						if (requiredNatId > 0)
						{
							LanvoTra.PlayerData.Nation requiredNat = CSPlayer.Instance.myPlayerInfoManager.GetNation(requiredNatId);
							if (requiredNat != null)
							{
								long val = requiredNat.GetVarValue(303);
								if (val == 0)
								{
									string ksr = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", requiredNatId);
									ret.Append("[");
									ret.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
									ret.Append("]");
									ret.Append(ksr);
									ret.Append(CSUtils.GetLocalString("CSG24_1__14")); // <nat> 점령 후 개방 가능합니다.
								}
							}
						}
					}
				}
				break;

			case 3:
				{
					// Threshold 5 matches case 3 of IsActiveContents.
					long requiredLevel = 5;
					long curLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
					if (curLevel < requiredLevel)
					{
						ret.Append("[");
						ret.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
						ret.Append("]");
						ret.Append(requiredLevel);
						ret.Append(CSUtils.GetLocalString("CSG24_1__15"));
					}
				}
				break;

			// Entry 4 has no requirement, so its condition text is always empty; IsActiveContents
			// likewise always treats it as active.
			case 4:
				{

				}
				break;
		}

		return ret.ToString();
	}

	// Mask.
	private string Onxxx_g24_1_2_1_1_7_Mask(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_7_Mask(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_7_Mask(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_7_Mask(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Mask(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the mask sprite name only when IsExistContents is false; since that returns true for
	/// 1 to 4, every registered entry gets an empty image name.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Mask(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if (IsExistContents(a_Index) == false)
		{
			str = CSReadOnly.DEF_NAME_UI_1279;
		}

		return str;
	}

	// Alarm.
	private string Onxxx_g24_1_2_1_1_8_Alarm(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_8_Alarm(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_8_Alarm(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_8_Alarm(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Alarm(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// The sprite is first disabled, so it stays hidden unless a CSAlarmManager check turns it on.
	/// Entries 2 and 3 are checked only when the CSUsersInfo level is above 10, so at level 10 both
	/// stay hidden and at 11 the alarm manager decides. Entry 4 never shows.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Alarm(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string str = string.Empty;

		long level = CSUsersInfo.Instance.GetPlayerLevel(0);

		UISprite alarmSpr = a_GO.GetComponent<UISprite>();
		if (alarmSpr)
		{
			alarmSpr.enabled = false;

			switch (a_Index)
			{
				case 1: alarmSpr.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_1_0_BG(string.Empty, string.Empty); break;
				case 2: if (level > 10) alarmSpr.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_2_0_BG(string.Empty, string.Empty); break;
				case 3: if (level > 10) alarmSpr.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_3_0_BG(string.Empty, string.Empty); break;
				case 4: break;
			}
		}

		return str;
	}


	// Label.
	private string Onxxx_g24_1_2_1_1_9_1_Label(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_2_9_1_Label(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_3_9_1_Label(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g24_1_2_1_4_9_1_Label(GameObject a_GO, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		return Onxxx_g24_1_2_1_Group_Info(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// When an entry has something to show, it returns text with StringName; otherwise it returns
	/// None and starts a countdown coroutine that owns the label's text from then on. Stopping by
	/// the same string name before starting keeps a single countdown per entry, even though this
	/// method runs again each time the label is refreshed, including after a countdown's own update
	/// message.
	/// </summary>
	private string Onxxx_g24_1_2_1_Group_Info(GameObject a_GO, long a_Index, long a_KeyName, INT64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		switch (a_Index)
		{
			// 맨투맨.
			case 1:
				{
					long remainCount = CSPlayer.Instance.GetMyManToManOrder();
					if (remainCount > 0)
					{
						// Entry 1 shows whatever GetString_AllManToManOrder formats, not a count
						// over a fixed maximum.
						str = CSPlayer.Instance.GetString_AllManToManOrder();
					}
					else
					{
						a_ResultType = ScriptNameType.None;
						StopCoroutine("OnUpdateManToManOrderTimeCoroutine");
						StartCoroutine("OnUpdateManToManOrderTimeCoroutine", a_GO);
					}
				}
				break;

			// 개인전.
			case 2:
				{
					long remainCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, 10049);
					// The maximum of 3 exists only in the displayed text. Example: a 10049 value
					// of 2 gives "2/3"; 0 or any negative value starts the countdown instead.
					long maxCount = 3;
					if (remainCount > 0)
					{
						str = remainCount + "/" + maxCount;
					}
					else
					{
						a_ResultType = ScriptNameType.None;
						StopCoroutine("OnUpdatePDunTimeCoroutine");
						StartCoroutine("OnUpdatePDunTimeCoroutine", a_GO);
					}
				}
				break;

			// 일일던전.
			case 3:
				{
					long remainCount = CSPlayer.Instance.GetTodayDDunRemainCount();
					long maxCount = 3;
					if (remainCount > 0)
					{
						str = remainCount + "/" + maxCount;
					}
					else
					{
						a_ResultType = ScriptNameType.None;
						StopCoroutine("OnUpdateDDunTimeCoroutine");
						StartCoroutine("OnUpdateDDunTimeCoroutine", a_GO);
					}
				}
				break;

			// 자유전쟁.
			case 4:
				{
					long freewarOpenStatus = 0;
					// Only a stored value of exactly 1 shows the localized open text; any other
					// value, including the 0 the local starts with, starts the countdown to the
					// next start time.
					LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011, out freewarOpenStatus);
					if (freewarOpenStatus == 1)
					{
						str = CSUtils.GetLocalString("CSG24_1__16");
					}
					else
					{
						a_ResultType = ScriptNameType.None;
						StopCoroutine("OnUpdateFreewarimeCoroutine");
						StartCoroutine("OnUpdateFreewarimeCoroutine", a_GO);
					}
				}
				break;
		}

		return str;
	}

	/// <summary>
	/// The single lock test shared by the background collider, icon and title; any index outside 1
	/// to 4 returns false.
	/// </summary>
	private bool IsActiveContents(long a_Index)
	{
		bool ret = false;

		switch (a_Index)
		{
			// 맨투맨.
			case 1:
				{
					// Must stay equal to the threshold in case 1 of Group_Condition, which builds
					// the matching red text.
					long requiredLevel = 10;
					long curLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
					if (curLevel >= requiredLevel)
					{
						ret = true;
					}
				}
				break;

			// 개인전.
			case 2:
				{
					// 아국 점령 여부 확인. (지휘부 체크)
					ret = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID); // 1개인던전.
				}
				break;

			// 일일던전.
			case 3:
				{
					long requiredLevel = 5;
					long curLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
					if (curLevel >= requiredLevel)
					{
						ret = true;
					}
				}
				break;

			// 자유전쟁.
			case 4:
				ret = true;
				break;
		}

		return ret;
	}

	/// <summary>
	/// Maps an entry number to a fixed sprite constant; any other index returns the empty string.
	/// </summary>
	private string GetSpriteName(long a_Index)
	{
		string spriteName = string.Empty;

		switch (a_Index)
		{
			case 1:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_1;
				break;

			case 2:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_2;
				break;

			case 3:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_3;
				break;

			case 4:
				spriteName = CSReadOnly.DEF_NAME_COMBAT_4;
				break;
		}

		return spriteName;
	}

	/// <summary>
	/// True for every entry from 1 to 4 and false otherwise, so only out-of-range indexes would get
	/// the mask sprite.
	/// </summary>
	private bool IsExistContents(long a_Index)
	{
		bool ret = false;

		switch (a_Index)
		{
			case 1: ret = true; break;
			case 2: ret = true; break;
			case 3: ret = true; break;
			case 4: ret = true; break;
		}

		return ret;
	}

	private IEnumerator OnUpdateDuelOrderTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				long userCommandUID = 91;
				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if (userCommand != null)
				{
					while (true)
					{
						long remainCount = CSPlayer.Instance.GetMyDuelOrder();
						if (remainCount <= 0)
						{
							label.text = userCommand.GetRestTimeSTR();
						}
						else
						{
							break;
						}

						yield return new WaitForSeconds(1);
					}
				}
			}
		}

		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_1_9_1_Label");
	}

	/// <summary>
	/// Looks up user command 181 from the player's own nation. Once per second, while
	/// IsMaxManToMaOrder is false, it writes that command's rest time passed through FirstNextSTR
	/// with ":"; when it becomes true, the loop ends. A null object, label or command skips
	/// straight to the final step, so the slot-1 label is asked to update again one second later.
	/// </summary>
	private IEnumerator OnUpdateManToManOrderTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				long userCommandUID = 181;
				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if (userCommand != null)
				{
					while (true)
					{
						if (CSPlayer.Instance.IsMaxManToMaOrder() == false)
						{
							string str = userCommand.GetRestTimeSTR();

							label.text = CSUtilManager.FirstNextSTR(str, ":");
						}
						else
						{
							break;
						}

						yield return new WaitForSeconds(1);
					}
				}
			}
		}

		// The extra one-second wait precedes the update message naming the slot-1 label, which
		// lets Group_Info decide again whether to show text or restart this countdown.
		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_1_9_1_Label");
	}

	/// <summary>
	/// Counts down to the next midnight of the synced clock, then asks for the slot-2 label to be
	/// updated. It ends on time alone and does not check the remaining count.
	/// </summary>
	private IEnumerator OnUpdatePDunTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				// new DateTime(year, month, day) gives today's midnight, and AddDays(1) moves it
				// to the next midnight, across month and year ends as well. Example: synced time
				// 22:30:15 gives a first diff of 1:29:45.
				DateTime targetTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				targetTime = targetTime.AddDays(1);

				TimeSpan diff = targetTime - nowTime;
				// diff is recomputed from the synced clock after each wait rather than
				// decremented, so late frames or pauses in the scaled-time WaitForSeconds never
				// build up error; the loop ends once diff reaches zero or below.
				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);
					yield return new WaitForSeconds(1);
					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}

		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_2_9_1_Label");
	}

	/// <summary>
	/// Same midnight countdown as the private dungeon entry, ending with an update request for the
	/// slot-3 label.
	/// </summary>
	private IEnumerator OnUpdateDDunTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				DateTime targetTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				targetTime = targetTime.AddDays(1);

				TimeSpan diff = targetTime - nowTime;
				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);
					yield return new WaitForSeconds(1);
					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}

		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_3_9_1_Label");
	}

	/// <summary>
	/// Counts down to the next free-war start and then asks for the slot-4 label to be updated.
	/// </summary>
	private IEnumerator OnUpdateFreewarimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				DateTime nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

				// Builds three candidate times from today's midnight: today's afternoon start,
				// today's night start and tomorrow's afternoon start, each offset by a minute
				// constant.
				DateTime afternoon = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				afternoon = afternoon.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_AFTERNOON_START_MIN);

				DateTime night = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				night = night.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_NIGHT_START_MIN);

				DateTime nextAfternoon = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day);
				nextAfternoon = nextAfternoon.AddDays(1);
				nextAfternoon = nextAfternoon.AddMinutes(CSReadOnly.DEF_TIME_FREEWAR_AFTERNOON_START_MIN);

				// If no candidate lies in the future, the target stays at now, so diff is zero,
				// the loop is skipped and only the delayed update runs.
				DateTime targetTime = nowTime;

				// Picks the first candidate still in the future, in that order. Example with a
				// made-up afternoon start of 720 minutes and night start of 1200: at 13:00 the
				// target is 20:00 today, and at 21:00 it is 12:00 tomorrow.
				if ((afternoon - nowTime).TotalMilliseconds > 0)
				{
					targetTime = afternoon;
				}
				else if ((night - nowTime).TotalMilliseconds > 0)
				{
					targetTime = night;
				}
				else if ((nextAfternoon - nowTime).TotalMilliseconds > 0)
				{
					targetTime = nextAfternoon;
				}

				TimeSpan diff = targetTime - nowTime;
				while (diff.TotalMilliseconds > 0)
				{
					label.text = TSingleton<CSTimeManager>.Instance.GetTimeStr(diff);
					yield return new WaitForSeconds(1);
					nowTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					diff = targetTime - nowTime;
				}
			}
		}

		// After the wait, asks for the slot-4 label to be updated, so Group_Info reads the open
		// status again.
		yield return new WaitForSeconds(1);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g24_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g24_1_2_1_4_9_1_Label");
	}
}
