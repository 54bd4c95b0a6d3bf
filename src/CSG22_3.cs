/*
 * Drives a dungeon screen with a running timer, a time limit, an info panel for one troops object,
 * and back and enter buttons. InitUIManager binds control names to handlers and starts the
 * UpdateElapsed coroutine, which pushes elapsed milliseconds to the timer label through
 * UIPrefabManager.SendMsg until GuildManager reports a clear time. The info-panel handlers read
 * keyValue as a troops object ID, look it up in DungeonManager and follow its current troops
 * position through the CSV tables to commander name, level, portrait, HP and slot icons.
 * UpdateInfoUI sends that ID to the panel, and OnDestroy stops the coroutine that setup started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SGameRule;


public class CSG22_3 : UIManager2
{
	public CSG22_3()
	{
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// OnMsg2는 override해서 사용되더라도, base.OnMsg2(...) 함수 첫줄에서 호출해 주셔야 합니다.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		// This runs for every message, whatever its ID, so any message sent to this screen also
		// takes it off the UI stack.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
	}

	protected override void OnDestroy()
	{
		Release();
		// Stopping by name only works because InitUIManager started the coroutine with the string
		// overload of StartCoroutine.
		StopCoroutine("UpdateElapsed");
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Dynamic String Bind
		SpecialControlHandler.Add("g22_3_0_1_Title",Onxxx_g22_3_0_1_Title);
		SpecialControlHandler.Add("g22_3_0_2_Elapsed",Onxxx_g22_3_0_2_Elapsed);
		SpecialControlHandler.Add("g22_3_2_0_Limit",Onxxx_g22_3_2_0_Limit);
		SpecialControlHandler.Add("g22_3_1_0_0_Label",Onxxx_g22_3_1_0_0_Label);
		SpecialControlHandler.Add("g22_3_1_1_0_0_Icon",Onxxx_g22_3_1_1_0_0_Icon);
		SpecialControlHandler.Add("g22_3_1_1_1_1_Label",Onxxx_g22_3_1_1_1_1_Label);
		SpecialControlHandler.Add("g22_3_1_1_2_0_Label",Onxxx_g22_3_1_1_2_0_Label);
		SpecialControlHandler.Add("g22_3_1_1_2_1_Label",Onxxx_g22_3_1_1_2_1_Label);
		SpecialControlHandler.Add("g22_3_1_1_2_2_Label",Onxxx_g22_3_1_1_2_2_Label);
		SpecialControlHandler.Add("g22_3_1_1_2_3_Label",Onxxx_g22_3_1_1_2_3_Label);
		SpecialControlHandler.Add("g22_3_1_1_3_0_Label",Onxxx_g22_3_1_1_3_0_Label);
		SpecialControlHandler.Add("g22_3_1_1_2_4_0_2_Icon",Onxxx_g22_3_1_1_2_4_0_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_1_2_Icon",Onxxx_g22_3_1_1_2_4_1_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_2_2_Icon",Onxxx_g22_3_1_1_2_4_2_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_3_2_Icon",Onxxx_g22_3_1_1_2_4_3_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_4_2_Icon",Onxxx_g22_3_1_1_2_4_4_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_5_2_Icon",Onxxx_g22_3_1_1_2_4_5_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_6_2_Icon",Onxxx_g22_3_1_1_2_4_6_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_7_2_Icon",Onxxx_g22_3_1_1_2_4_7_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_4_8_2_Icon",Onxxx_g22_3_1_1_2_4_8_2_Icon);
		SpecialControlHandler.Add("g22_3_1_1_2_5_0_2_Icon",Onxxx_g22_3_1_1_2_5_0_2_Icon);

		// Event Button Handler Binding
		InitButtonHandler();

		// The coroutine is started last, after all handlers are bound. Its first pass runs inside
		// this call and already sends an update aimed at the Elapsed label.
		StartCoroutine("UpdateElapsed");
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g22_3_0_0_BackBtn", "OnClickBackBtn");

		EventButtonAdder("g22_3_1_1_3_EnterBtn", "OnClickEnterBtn");

	}

	void OnClickBackBtn()
	{
		// Exiting the dungeon goes through the message system with zero keys and null arguments;
		// this screen does not close itself here.
		MsgSystem2.Instance.OnMessage("GSYS_DUNGEON_EXIT", 0, 0, null, null, null);
	}

	void OnClickEnterBtn()
	{
		// Entering starts an attack on the troops object through the character object manager,
		// without passing any ID from this screen.
		CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
	}


	string Onxxx_g22_3_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__1");
	}

	/// <summary>
	/// keyValue is elapsed milliseconds. It is turned into seconds, added to DateTime's zero value
	/// and formatted as minutes, seconds and hundredths, so 61500 gives 01:01.50. Hours are not
	/// shown: 3661000 gives 01:01.00. Zero or less gives an empty label.
	/// </summary>
	string Onxxx_g22_3_0_2_Elapsed(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string resultName = string.Empty;

		if(keyValue > 0)
		{
			double elapsed = keyValue / 1000.0f;
			var dateTime = new System.DateTime().AddSeconds(elapsed);

			resultName = string.Format("{0:mm:ss.ff}", dateTime);
		}

		return resultName;
	}

	IEnumerator UpdateElapsed()
	{
		// Holds the clear time read before the loop; inside the loop it is read again after each
		// wait.
		long clearTime = LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime;

		while(true)
		{
			// Elapsed time is measured from the start time stored on GuildManager against the
			// local clock, then truncated to whole milliseconds.
			System.TimeSpan elapsedTime = System.DateTime.Now - LanvoTra.PlayerData.GuildManager.Instance.PDunStartTime;
			long total_milli = (long)elapsedTime.TotalMilliseconds;

			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_3", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, total_milli, "g22_3_0_2_Elapsed");

			// Unity resumes a WaitForSeconds no earlier than the next frame, so the label updates
			// at most once per frame.
			yield return new WaitForSeconds(0.01f);

			clearTime = LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime;
			
			// Once a clear time is set, it is sent to the same label handler, so it is read as
			// milliseconds, and the loop ends, leaving the label at the clear time.
			if(clearTime > 0)
			{
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_3", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, clearTime, "g22_3_0_2_Elapsed");
				yield break;
			}

		}

	}

	/// <summary>
	/// DG_REQ_TIME from the default dungeon's row is treated as minutes and shown as mm:ss after a
	/// localized prefix, so 15 gives 15:00. Since hours are dropped, 90 gives 30:00. No default
	/// dungeon, zero or less, leaves the label empty.
	/// </summary>
	string Onxxx_g22_3_2_0_Limit(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string resultName = string.Empty;

		long dunId = 0;

		dunId = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonOID();

		if(dunId > 0)
		{
			long requireTime = CSVDataParser.Instance.GetIntData("Dungeon", "DG_REQ_TIME", dunId);

			var dateTime = new System.DateTime().AddMinutes(requireTime);

			resultName = CSUtils.GetLocalString("CSG22_3__2") + string.Format("{0:mm:ss}", dateTime);
		}

		return resultName;
	}

	/// <summary>
	/// The troops object's current troops position gives the commander row through
	/// TPOS_GENERAL_CMD. The label is that commander's name, then " Lv." and the CMD_LV value, such
	/// as a name followed by Lv.12. A missing object or a commander ID of zero or less gives an
	/// empty label.
	/// </summary>
	string Onxxx_g22_3_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string resultName = string.Empty;

		LanvoTra.PlayerData.DunTroopsObject dunObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);

		if(dunObj != null)
		{
			long dunObj_cmdtpos = 0;

			dunObj.GetData((ushort)EPCharObj.EPCharObj_PC_CUR_TROOPS_POS, out dunObj_cmdtpos);

			long dunObj_cmdtid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", dunObj_cmdtpos);

			if(dunObj_cmdtid > 0)
			{
				resultName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(dunObj_cmdtid);
				resultName += " Lv.";
				resultName += CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_LV", dunObj_cmdtid);
			}		
		}

		return resultName;
	}

	/// <summary>
	/// Follows the same path as the name label but returns the commander's CMD_PORTRAIT_FR as an
	/// image name.
	/// </summary>
	string Onxxx_g22_3_1_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string resultName = string.Empty;

		LanvoTra.PlayerData.DunTroopsObject dunObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);

		if(dunObj != null)
		{
			long dunObj_cmdtpos = 0;

			dunObj.GetData((ushort)EPCharObj.EPCharObj_PC_CUR_TROOPS_POS, out dunObj_cmdtpos);

			long dunObj_cmdtid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", dunObj_cmdtpos);

			if(dunObj_cmdtid > 0)
			{
				resultName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", dunObj_cmdtid);
			}		
		}

		return resultName;
	}

	/// <summary>
	/// HP is read as a percent out of 100, so 75 gives the prefixed text 75% and a bar value of
	/// 0.75. The progress bar is searched from cgo upward, this object included. When no troops
	/// object is found, the text stays empty but the bar is still set to 0.
	/// </summary>
	string Onxxx_g22_3_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string resultName = string.Empty;

		LanvoTra.PlayerData.DunTroopsObject dunObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);

		long progress = 0;
		long maxProgress = 100;

		if(dunObj != null)
		{
			dunObj.GetData((ushort)EPCharObj.EPCharObj_PC_HP, out progress);

			resultName = CSUtils.GetLocalString("CSG22_3__3") + progress + "%";
		}

		UIProgressBar progressBar = cgo.GetComponentInParent<UIProgressBar>();

		if(progressBar != null)
		{
			progressBar.value = (float)progress / (float)maxProgress;
		}

		return resultName;
	}

	string Onxxx_g22_3_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__4");
	}
	string Onxxx_g22_3_1_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__5");
	}
	string Onxxx_g22_3_1_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__6");
	}
	string Onxxx_g22_3_1_1_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__7");
	}

	/// <summary>
	/// The remaining fixed-text handlers ignore every input and return the localized string for
	/// their key.
	/// </summary>
	string Onxxx_g22_3_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_3__8");
	}


	/// <summary>
	/// These ten icons map to slot indexes 1 to 10 in registration order.
	/// </summary>
	string Onxxx_g22_3_1_1_2_4_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 6, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_6_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 7, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_7_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 8, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_4_8_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 9, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_3_1_1_2_5_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// keyValue here is a troops object ID rather than a position. The object's current troops
	/// position is used as the TroopsPosition row key, and the TPOS_CORD_ column for this slot
	/// leads through CommanderTID's CMD_CUR_TMOS to the Mos icon name. A missing object or position
	/// of zero or less gives an empty image name.
	/// </summary>
	string Onxxx_TroopsIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string resultName = string.Empty;

		LanvoTra.PlayerData.DunTroopsObject dunObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);

		if(dunObj != null)
		{
			long dunObj_cmdtpos = 0;

			dunObj.GetData((ushort)EPCharObj.EPCharObj_PC_CUR_TROOPS_POS, out dunObj_cmdtpos);

			string Table_Name = "TPOS_CORD_"+index;

			long CMD_TPos = CSVDataParser.Instance.GetIntData("TroopsPosition", Table_Name, dunObj_cmdtpos);

			if(CMD_TPos > 0)
			{
				long CMD_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TPos);

				resultName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", CMD_TID);
			}
		}

		return resultName;
	}

	/// <summary>
	/// dunObjID goes out as the message key value, which the info-panel handlers above read as the
	/// troops object to show.
	/// </summary>
	public void UpdateInfoUI(long dunObjID)
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_3", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, dunObjID, "g22_3_1_InfoUI");
	}

	public void DisableInfoUI()
	{
		// This only hides the panel; nothing in this class turns it back on.
		Transform infoUI = GetUIGameObject("g22_3_1_InfoUI");
		infoUI.gameObject.SetActive(false);
	}
}
