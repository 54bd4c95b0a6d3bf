/*
 * Popup that offers the three map modes of one nation (grass, city and ridge), masks the modes the
 * player cannot open yet, and explains what unlocks the city and ridge modes. When the player
 * picks a mode, it sends that mode's nation TID to g10_1 and closes. OnMsg2 stores the nation TID,
 * and each mask and label callback rebuilds m_NationModeSaveTIDList from it. The drop-down click
 * reads the entry at the button's index from that list, so the list reflects the nation last
 * rendered and a click relies on the callbacks having filled it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;

[UIControl("g10_4_1_1_1_1_Label", typeof(UILabel), "Onxxx_g10_4_1_1_1_1_Label")]
[UIControl("g10_4_1_1_2_1_Label", typeof(UILabel), "Onxxx_g10_4_1_1_2_1_Label")]
[UIControl("g10_4_1_1_3_1_Label", typeof(UILabel), "Onxxx_g10_4_1_1_3_1_Label")]
[UIControl("g10_4_1_1_1_2_Mask", typeof(UISprite), "Onxxx_g10_4_1_1_1_2_Mask")]
[UIControl("g10_4_1_1_2_2_Mask", typeof(UISprite), "Onxxx_g10_4_1_1_2_2_Mask")]
[UIControl("g10_4_1_1_3_2_Mask", typeof(UISprite), "Onxxx_g10_4_1_1_3_2_Mask")]
[UIControl("g10_4_1_2_0_Item", typeof(Transform), "Onxxx_g10_4_1_2_0_Item")]
[UIControl("g10_4_1_2_1_Item", typeof(Transform), "Onxxx_g10_4_1_2_1_Item")]
[UIControl("g10_4_1_2_0_1_Label", typeof(UILabel), "Onxxx_g10_4_1_2_0_1_Label")]
[UIControl("g10_4_1_2_1_1_Label", typeof(UILabel), "Onxxx_g10_4_1_2_1_1_Label")]
public class CSG10_4 : UIManager2
{
	/// <summary>
	/// Nation TID of the mode last opened, passed in as VarKeyValue; the click handler compares the
	/// chosen TID with it.
	/// </summary>
	private long m_NationTID;
	/// <summary>
	/// TIDs of the grass, city and ridge variants of the shown nation, in that order, rewritten by
	/// every IsOpenMode and GetUnlockConditionStr call.
	/// </summary>
	private List<long> m_NationModeSaveTIDList = new List<long>();

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g10_4_1_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_1_1_Label));
		SpecialControlHandler.Add("g10_4_1_1_2_1_Label", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_2_1_Label));
		SpecialControlHandler.Add("g10_4_1_1_3_1_Label", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_3_1_Label));
		SpecialControlHandler.Add("g10_4_1_1_1_2_Mask", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_1_2_Mask));
		SpecialControlHandler.Add("g10_4_1_1_2_2_Mask", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_2_2_Mask));
		SpecialControlHandler.Add("g10_4_1_1_3_2_Mask", new ProcessSpecialControlFn(Onxxx_g10_4_1_1_3_2_Mask));
		SpecialControlHandler.Add("g10_4_1_2_0_Item", new ProcessSpecialControlFn(Onxxx_g10_4_1_2_0_Item));
		SpecialControlHandler.Add("g10_4_1_2_1_Item", new ProcessSpecialControlFn(Onxxx_g10_4_1_2_1_Item));
		SpecialControlHandler.Add("g10_4_1_2_0_1_Label", new ProcessSpecialControlFn(Onxxx_g10_4_1_2_0_1_Label));
		SpecialControlHandler.Add("g10_4_1_2_1_1_Label", new ProcessSpecialControlFn(Onxxx_g10_4_1_2_1_1_Label));
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g10_4_0_BG", "OnClick_g10_4_0_BG");
		// The extra argument selects the list slot: 0 is grass, 1 is city and 2 is ridge.
		EventButtonAdder("g10_4_1_1_1_TypeBtn", "OnClick_DropDownList", 0);
		EventButtonAdder("g10_4_1_1_2_TypeBtn", "OnClick_DropDownList", 1);
		EventButtonAdder("g10_4_1_1_3_TypeBtn", "OnClick_DropDownList", 2);
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		m_NationTID = VarKeyValue;
		// Forwarding m_NationTID as the key value lets each control callback receive the nation
		// TID as keyValue.
		base.OnMsg2(uiObjectName, msgID, VarKeyName, m_NationTID, a_strPar);
	}

	private void OnClick_g10_4_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	private void OnClick_DropDownList(long a_Index)
	{
		// Nothing happens, not even closing, while IsUIManger reports g10_3.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g10_3"))
		{
			return;
		}
		// The message is sent only for a different TID, so choosing the current mode just closes
		// the popup. The indexing assumes a callback has already filled the three-entry list.
		if (m_NationTID != (long)m_NationModeSaveTIDList[(int)a_Index])
		{
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1",
																			UIMessage.UI_UPDATE_IN_CHILDRENS,
																			0, m_NationModeSaveTIDList[(int)a_Index], "g10_1");
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	[Preserve]
	private string Onxxx_g10_4_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_4__1");
	}

	[Preserve]
	private string Onxxx_g10_4_1_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_4__2");
	}

	[Preserve]
	private string Onxxx_g10_4_1_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_4__3");
	}

	/// <summary>
	/// The mask is active when the grass variant cannot be opened; the city and ridge masks below
	/// follow the same rule for their own modes.
	/// </summary>
	[Preserve]
	private string Onxxx_g10_4_1_1_1_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.SetActive(!IsOpenMode(keyValue, (long)eMapMode.MM_ModeGrass));
		}

		return string.Empty;
	}

	[Preserve]
	private string Onxxx_g10_4_1_1_2_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.SetActive(!IsOpenMode(keyValue, (long)eMapMode.MM_ModeCity));
		}

		return string.Empty;
	}

	[Preserve]
	private string Onxxx_g10_4_1_1_3_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.SetActive(!IsOpenMode(keyValue, (long)eMapMode.MM_ModeRidge));
		}

		return string.Empty;
	}

	/// <summary>
	/// The unlock-condition rows for city and ridge use the same test as their masks, so they show
	/// only while that mode is locked.
	/// </summary>
	[Preserve]
	private string Onxxx_g10_4_1_2_0_Item(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.SetActive(!IsOpenMode(keyValue, (long)eMapMode.MM_ModeCity));
		}

		return string.Empty;
	}

	[Preserve]
	private string Onxxx_g10_4_1_2_1_Item(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			cgo.SetActive(!IsOpenMode(keyValue, (long)eMapMode.MM_ModeRidge));
		}

		return string.Empty;
	}

	[Preserve]
	private string Onxxx_g10_4_1_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retstr = string.Empty;

		if (keyValue > 0)
		{
			retstr = GetUnlockConditionStr(keyValue, (long)eMapMode.MM_ModeCity);
		}

		return retstr;
	}

	[Preserve]
	private string Onxxx_g10_4_1_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retstr = string.Empty;

		if (keyValue > 0)
		{
			retstr = GetUnlockConditionStr(keyValue, (long)eMapMode.MM_ModeRidge);
		}

		return retstr;
	}

	/// <summary>
	/// Builds the unlock text for one mode. The mode's NAT_REQ_SPAWN_1 value is read as a nation
	/// TID, and that nation's NAT_PARTS_STRING name and its GetNationMode name fill the CSG10_4__4
	/// template as arguments 0 and 1. Returns empty when the mode has no list entry, for example
	/// for a TID outside the grass-to-ridge range.
	/// </summary>
	private string GetUnlockConditionStr(long a_NationTID, long a_Mode)
	{
		string retstr = string.Empty;

		m_NationModeSaveTIDList = GetNationModeList(a_NationTID);
		if (m_NationModeSaveTIDList.Count > a_Mode)
		{
			long unlockItemTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN_1", (long)m_NationModeSaveTIDList[(int)a_Mode]);
			string nationName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", unlockItemTID);
			string modeName = TSingleton<CSUtilManager>.Instance.GetNationMode(unlockItemTID);

			retstr = CSUtils.GetLocalString("CSG10_4__4");
			retstr = string.Format(retstr, nationName, modeName);
		}

		return retstr;
	}

	/// <summary>
	/// Uses the mode value as the list index; an empty list or out-of-range mode counts as not
	/// openable, so the mask is shown.
	/// </summary>
	private bool IsOpenMode(long a_NationTID, long a_Mode)
	{
		m_NationModeSaveTIDList = GetNationModeList(a_NationTID);
		if (m_NationModeSaveTIDList.Count > a_Mode)
		{
			return TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(m_NationModeSaveTIDList[(int)a_Mode]);
		}

		return false;
	}

	/// <summary>
	/// Rebuilds the three mode TIDs from any one of them using fixed offsets (grass +0, city
	/// +10000, ridge +100000), taking City and Ridge as the mode values right after Grass, as the
	/// +1 and +2 steps assume. City TID 10005 gives grass TID 5 and the list [5, 10005, 100005],
	/// and ridge TID 100005 gives the same list. A mode outside the range gives an empty list.
	/// </summary>
	private List<long> GetNationModeList(long a_NationTID)
	{
		List<long> retTIDList = new List<long>();

		if (a_NationTID > 0)
		{
			long nationMode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", a_NationTID);
			if (nationMode >= (long)eMapMode.MM_ModeGrass && nationMode <= (long)eMapMode.MM_ModeRidge)
			{
				switch (nationMode)
				{
					// 지역 눌럿을 때
					case (long)eMapMode.MM_ModeGrass:
						retTIDList.Add(a_NationTID);
						retTIDList.Add(a_NationTID + GetNationIntervalValue(nationMode + 1));
						retTIDList.Add(a_NationTID + GetNationIntervalValue(nationMode + 2));
						break;

					// 도시 눌렀을 때
					case (long)eMapMode.MM_ModeCity:
						{
							long cityTID = a_NationTID - GetNationIntervalValue(nationMode);
							retTIDList.Add(cityTID);
							retTIDList.Add(a_NationTID);
							retTIDList.Add(cityTID + GetNationIntervalValue(nationMode + 1));
						}
						break;

					// 능선 눌렀을 때
					case (long)eMapMode.MM_ModeRidge:
						{
							long cityTID = a_NationTID - GetNationIntervalValue(nationMode);
							retTIDList.Add(cityTID);
							retTIDList.Add(cityTID + GetNationIntervalValue(nationMode - 1));
							retTIDList.Add(a_NationTID);
						}
						break;
				}
			}
		}

		return retTIDList;
	}

	/// <summary>
	/// Offset added to the grass TID for each mode; any other value maps to 0.
	/// </summary>
	private long GetNationIntervalValue(long a_NationMode)
	{
		long retValue = 0;

		if (a_NationMode == (long)eMapMode.MM_ModeGrass)
		{
			retValue = 0L;
		}
		else if (a_NationMode == (long)eMapMode.MM_ModeCity)
		{
			return 10000L;
		}
		else if (a_NationMode == (long)eMapMode.MM_ModeRidge)
		{
			retValue = 100000L;
		}

		return retValue;
	}
}
