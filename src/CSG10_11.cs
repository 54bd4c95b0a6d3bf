/*
 * Runs a read-only popup that describes one TroopsPosition row. Every callback treats keyValue as
 * that row's ID and builds a label string or an icon name from its columns. Each callback returns
 * an empty string when keyValue is not positive. Some labels need a second lookup: the protect
 * command is read from the ValidPosition row named by TPOS_VALIDPOSITON, and skill icons are read
 * from Skill_Active using TPOS_USE_SKILL. The skill section has two title/icon slots.
 * TPOS_USE_SKILL_MAIN decides which slot is filled: value 0 fills one slot and value 1 fills the
 * other, so at most one pair shows. The only button closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;


public class CSG10_11 : UIManager2
{
	/// <summary>
	/// 생성자
	/// </summary>
	public CSG10_11()
	{
	}

	/// <summary>
	/// 파괴자
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// 부모 UIManager2버튼 핸들러를 등록한다.
		base.InitUIManager();

		// The base class is initialised first, and then each control name is mapped to the
		// callback that fills it.
		SpecialControlHandler.Add("g10_11_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_g10_11_1_1_1_Name));
		SpecialControlHandler.Add("g10_11_1_2_1_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_1_1_Title));
		SpecialControlHandler.Add("g10_11_1_2_1_2_Label", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_1_2_Label));
		SpecialControlHandler.Add("g10_11_1_2_2_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_2_1_Title));
		SpecialControlHandler.Add("g10_11_1_2_2_2_Label", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_2_2_Label));
		SpecialControlHandler.Add("g10_11_1_2_3_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_3_1_Title));
		SpecialControlHandler.Add("g10_11_1_2_3_2_Label", new ProcessSpecialControlFn(Onxxx_g10_11_1_2_3_2_Label));
		SpecialControlHandler.Add("g10_11_1_3_1_Desc", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_1_Desc));
		SpecialControlHandler.Add("g10_11_1_3_2_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_2_1_Title));
		SpecialControlHandler.Add("g10_11_1_3_2_2_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_2_2_1_Title));
		SpecialControlHandler.Add("g10_11_1_3_2_2_2_Icon", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_2_2_2_Icon));
		SpecialControlHandler.Add("g10_11_1_3_2_3_1_Title", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_2_3_1_Title));
		SpecialControlHandler.Add("g10_11_1_3_2_3_2_Icon", new ProcessSpecialControlFn(Onxxx_g10_11_1_3_2_3_2_Icon));

		InitButtonHandler();
	}


	protected void InitButtonHandler()
	{
		EventButtonAdder("g10_11_1_1_2_ExitBtn", "OnClick_g10_11_1_1_2_ExitBtn");
	}

	//취소 버튼 클릭
	private void OnClick_g10_11_1_1_2_ExitBtn()
	{
		// The popup is closed through UIClose, and nothing is sent or saved.
		TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
	}


	//----------------------------------------------
	// Callback 함수들
	//----------------------------------------------

	// <Label Cage="g10_11_1_1_1_Name">
	private string Onxxx_g10_11_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_11__1");
	}

	// <Label Cage="g10_11_1_2_1_1_Title">
	private string Onxxx_g10_11_1_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_11__2");
	}

	// <Label Cage="g10_11_1_2_1_2_Label">
	private string Onxxx_g10_11_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szRange = string.Empty;

		if (keyValue > 0 )
		{
			long TPOS_ASPECT = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_ASPECT", keyValue);

			// Only the exact values -5000 and 5000 get their own strings. Every other value,
			// including 0, falls through to the third string.
			if (TPOS_ASPECT == -5000)
			{
				szRange = CSUtils.GetLocalString ("CSG10_11__3");
			}
			else if (TPOS_ASPECT == 5000)
			{
				szRange = CSUtils.GetLocalString ("CSG10_11__4");
			}
			else	// 10000
			{
				szRange = CSUtils.GetLocalString ("CSG10_11__5");
			}
		}

		return szRange;
	}

	// <Label Cage="g10_11_1_2_2_1_Title">
	private string Onxxx_g10_11_1_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_11__6");
	}

	// <Label Cage="g10_11_1_2_2_2_Label">
	private string Onxxx_g10_11_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// A StringBuilder collects the pieces, so when no branch matches the result stays an empty
		// string.
		System.Text.StringBuilder szResultValue = new System.Text.StringBuilder();

		if (keyValue > 0)
		{
			long TPOS_VALIDPOSITON = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_VALIDPOSITON", keyValue);
			long TPOS_BATTLE_AIM = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_AIM", keyValue);
			// This is a two-step lookup: the TroopsPosition row names a ValidPosition row, and the
			// protect command is read from that row.
			long VP_CMD_PROTECT = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", TPOS_VALIDPOSITON);

			// The four branches cover every combination of zero and positive values for the aim
			// and protect command IDs. A negative value matches none of them and leaves the label
			// empty.
			if (TPOS_BATTLE_AIM == 0 && VP_CMD_PROTECT == 0)
			{
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__7"));
			}
			else if (TPOS_BATTLE_AIM == 0 && VP_CMD_PROTECT > 0)
			{
				szResultValue.Append("[");
				// For example, aim 0 with protect 7 builds "[" followed by command 7's name and
				// then the CSG10_11__8 text.
				szResultValue.Append (CSCMDBasicInfo.Instance.GetCMDName_BYTID(VP_CMD_PROTECT));
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__8"));
			}
			else if (TPOS_BATTLE_AIM > 0 && VP_CMD_PROTECT == 0)
			{
				szResultValue.Append("[");
				szResultValue.Append(CSCMDBasicInfo.Instance.GetCMDName_BYTID(TPOS_BATTLE_AIM));
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__9"));
			}
			else if (TPOS_BATTLE_AIM > 0 && VP_CMD_PROTECT > 0 )
			{
				// When both IDs are set, the protect command's name comes first and the aim
				// command's name second, with local strings between and after them.
				szResultValue.Append("[");
				szResultValue.Append(CSCMDBasicInfo.Instance.GetCMDName_BYTID(VP_CMD_PROTECT));
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__10"));
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__11"));
				szResultValue.Append(CSCMDBasicInfo.Instance.GetCMDName_BYTID(TPOS_BATTLE_AIM));
				szResultValue.Append(CSUtils.GetLocalString("CSG10_11__12"));
			}
		}

		return szResultValue.ToString();
	}

	// <Label Cage="g10_11_1_2_3_1_Title">
	private string Onxxx_g10_11_1_2_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_11__13");
	}

	// <Label Cage="g10_11_1_2_3_2_Label">
	private string Onxxx_g10_11_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szResultValue = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_BATTLE_TURN = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_BATTLE_TURN", keyValue);

			// A positive turn is shown as the number followed by a local suffix: for example, 3
			// becomes "3" plus the CSG10_11__14 text. A zero or negative turn uses a single local
			// string instead.
			if (TPOS_BATTLE_TURN > 0)
			{
				//N 번째 차례
				szResultValue = TPOS_BATTLE_TURN.ToString() + CSUtils.GetLocalString("CSG10_11__14");
			}
			else
			{
				//모든 차례
				szResultValue = CSUtils.GetLocalString("CSG10_11__15");



			}


		}

		return szResultValue;
	}

	// <Label Cage="g10_11_1_3_1_Desc">
	private string Onxxx_g10_11_1_3_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szDescValue = string.Empty;

		if (keyValue > 0)
		{
			// The advice text comes from the TroopsPosition row through GetKoreanName, with no
			// further formatting.
			szDescValue = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE", keyValue);
		}

		return szDescValue;
	}

	// <Label Cage="g10_11_1_3_2_1_Title">
	private string Onxxx_g10_11_1_3_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szResult = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_USE_SKILL = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL", keyValue);

			// The skill heading appears only when the row names a skill, so rows without one leave
			// the whole section's title empty.
			if (TPOS_USE_SKILL > 0)
			{
				szResult = CSUtils.GetLocalString("CSG10_11__16");
			}
		}

		return szResult;
	}

	// <Label Cage="g10_11_1_3_2_2_1_Title">
	private string Onxxx_g10_11_1_3_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szResult = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_USE_SKILL = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL", keyValue);

			if (TPOS_USE_SKILL > 0)
			{
				//서브
				long TPOS_USE_SKILL_MAIN = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", keyValue);

				// This slot is filled only when TPOS_USE_SKILL_MAIN is 0. Its title and icon use
				// the same checks, so they appear or stay empty together.
				if (TPOS_USE_SKILL_MAIN == 0)
				{
					szResult = CSUtils.GetLocalString("CSG10_11__17");
				}
			}
		}

		return szResult;
	}

	// <Image Cage="g10_11_1_3_2_2_2_Icon">
	private string Onxxx_g10_11_1_3_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string szResult = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_USE_SKILL = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL", keyValue);

			if (TPOS_USE_SKILL > 0)
			{
				//서브
				long TPOS_USE_SKILL_MAIN = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", keyValue);

				if (TPOS_USE_SKILL_MAIN == 0)
				{
					// The icon comes from the Skill_Active row named by TPOS_USE_SKILL, read
					// through the ASK_ICON column.
					szResult = CSVDataParser.Instance.GetStringData("Skill_Active", "ASK_ICON", TPOS_USE_SKILL);
				}
			}
		}

		return szResult;
	}

	// <Label Cage="g10_11_1_3_2_3_1_Title">
	private string Onxxx_g10_11_1_3_2_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string szResult = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_USE_SKILL = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL", keyValue);

			if (TPOS_USE_SKILL > 0)
			{
				long TPOS_USE_SKILL_MAIN = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", keyValue);

				// This slot needs TPOS_USE_SKILL_MAIN to be exactly 1. Any value other than 0 or 1
				// leaves both skill slots empty.
				if (TPOS_USE_SKILL_MAIN == 1)
				{
					szResult = CSUtils.GetLocalString("CSG10_11__18");
				}
			}
		}

		return szResult;
	}

	// <Image Cage="g10_11_1_3_2_3_2_Icon">
	private string Onxxx_g10_11_1_3_2_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string szResult = string.Empty;

		if (keyValue > 0)
		{
			long TPOS_USE_SKILL = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL", keyValue);

			if (TPOS_USE_SKILL > 0)
			{
				long TPOS_USE_SKILL_MAIN = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", keyValue);

				if (TPOS_USE_SKILL_MAIN == 1)
				{
					// Uses the same Skill_Active icon lookup as the other slot, but is gated on
					// the value 1 instead of 0.
					szResult = CSVDataParser.Instance.GetStringData("Skill_Active", "ASK_ICON", TPOS_USE_SKILL);
				}
			}
		}

		return szResult;
	}
	
}
