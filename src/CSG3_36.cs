/*
 * Fills a pop-up card window for a commander and animates it in and out with LeanTween. OpenAct
 * places the window at a given transform, records that pose, and tweens it to the centre.
 * OnBackButton, which the background button triggers, tweens it back to the recorded pose and then
 * deletes the UI. InitUIManager registers one handler per named control. Each handler returns a
 * string plus a ScriptNameType saying whether it is an image name, a text string or neither.
 * Handlers read template data when the key name is TID and owned-commander data otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_36 : UIManager2
{
	/// <summary>
	/// Pose the window started from, captured by OpenAct and tweened back to by OnBackButton; until
	/// OpenAct runs, these hold zero position, zero rotation and unit scale.
	/// </summary>
	Vector3 mStartPos = Vector3.zero;
	Vector3 mStartRotate = Vector3.zero;
	Vector3 mStartScale = Vector3.one;

	/// <summary>
	/// Durations in seconds for the move, rotate and scale tweens, shared by the opening and
	/// closing animations.
	/// </summary>
	public float PosTime = 0.5f;
	public float RotateTime = 0.5f;
	public float ScaleTime = 0.5f;

	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		// Input stays blocked from here until the delayed call below fires, so the window cannot
		// be clicked again mid-animation.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		GameObject wnd = GetGameObject("g3_36_1_Window");
		LeanTween.moveLocal(wnd, mStartPos, PosTime);
		LeanTween.rotateLocal(wnd, mStartRotate, RotateTime);
		LeanTween.scale(wnd, mStartScale, ScaleTime);

		float time = Mathf.Max(RotateTime, ScaleTime);

		// Once the tweens finish, input is re-enabled and the UI is removed by this object's name;
		// deletion waits so the close animation is visible.
		LeanTween.delayedCall(gameObject, time, delegate ()
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
		});
	}

	protected override void InitUIManager()
	{
		// Each key is a control name and each value is the handler that supplies that control's
		// content, so a renamed control must be renamed here too.
		SpecialControlHandler.Add("g3_36_1_0_BG", this.Onxxx_g3_36_1_0_BG);
		SpecialControlHandler.Add("g3_36_1_1_0_Grade", this.Onxxx_g3_36_1_1_0_Grade);
		SpecialControlHandler.Add("g3_36_1_2_0_Image", this.Onxxx_g3_36_1_2_0_Image);
		SpecialControlHandler.Add("g3_36_1_2_1_0_Label", this.Onxxx_g3_36_1_2_1_0_Label);
		SpecialControlHandler.Add("g3_36_1_2_1_1_Label", this.Onxxx_g3_36_1_2_1_1_Label);
		SpecialControlHandler.Add("g3_36_1_3_0_0_Label", this.Onxxx_g3_36_1_3_0_0_Label);
		SpecialControlHandler.Add("g3_36_1_3_0_1_0_Sprite", this.Onxxx_g3_36_1_3_0_1_0_Sprite);
		SpecialControlHandler.Add("g3_36_1_3_1_0_0_Label", this.Onxxx_g3_36_1_3_1_0_0_Label);
		SpecialControlHandler.Add("g3_36_1_3_1_0_1_Value", this.Onxxx_g3_36_1_3_1_0_1_Value);
		SpecialControlHandler.Add("g3_36_1_3_1_1_0_Label", this.Onxxx_g3_36_1_3_1_1_0_Label);
		SpecialControlHandler.Add("g3_36_1_3_1_1_1_Value", this.Onxxx_g3_36_1_3_1_1_1_Value);
		SpecialControlHandler.Add("g3_36_1_3_1_2_0_Label", this.Onxxx_g3_36_1_3_1_2_0_Label);
		SpecialControlHandler.Add("g3_36_1_3_1_2_1_Value", this.Onxxx_g3_36_1_3_1_2_1_Value);

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// Clicking the background closes the window through OnBackButton.
		EventButtonAdder("g3_36_1_0_BG", "OnBackButton");
	}

	/// <summary>
	/// Always yields the fixed image name "Card_1007", whatever the key; the grade lookups above it
	/// do not change the result.
	/// </summary>
	string Onxxx_g3_36_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string sRet = string.Empty;

		if (a_KeyName == (long)CSCM.Type.TID)
		{
			CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(a_KeyValue);
		}
		else
		{
			CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
			CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
		}

		sRet = "Card_1007";
		return sRet;
	}

	/// <summary>
	/// Draws stars straight onto a_GO and returns an empty string with result type None. On the TID
	/// path the awakening id stays 0, so a template shows grade stars only.
	/// </summary>
	string Onxxx_g3_36_1_1_0_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string sRet = string.Empty;

		long nGradeId = 0;
		long nAwakeningId = 0;

		// Unlike the other data handlers, this one has no a_KeyValue > 0 guard, so a key of 0 is
		// still passed to the lookups.
		if (a_KeyName == (long)CSCM.Type.TID)
		{
			nGradeId = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(a_KeyValue);
		}
		else
		{
			nGradeId = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
			nAwakeningId = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
		}
		// The same sprite name is passed for both star kinds.
		TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(a_GO, nGradeId, nAwakeningId, "Card_1006", "Card_1006");

		return sRet;
	}

	string Onxxx_g3_36_1_2_0_Image(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string sRet = string.Empty;

		// A key of 0 or below skips the lookup and returns an empty image name; the title, name
		// and icon handlers below use the same guard.
		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDLargeIllustrationName_TID(a_KeyValue);
			}
			else
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDLargeIllustrationName(a_KeyValue);
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_2_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDTitle_BYTID(a_KeyValue);
			}
			else
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDTitle(a_KeyValue);
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_2_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_KeyValue);
			}
			else
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
			}
		}
			
		return sRet;
	}

	string Onxxx_g3_36_1_3_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		// Two-step lookup: the commander gives a MOS id, which then selects the MOS_NAME entry
		// from the "Mos" table.
		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				long nMOS_ID = CSCMDBasicInfo.Instance.GetCMDMOSTID_ByTID(a_KeyValue);
				sRet = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", nMOS_ID);
			}
			else
			{
				long nMOS_ID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
				sRet = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", nMOS_ID);
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_3_0_1_0_Sprite(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string sRet = string.Empty;

		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDMOSIcon_TID(a_KeyValue);
			}
			else
			{
				sRet = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_3_1_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		// Fixed localised caption for the first stat row, shown whatever the key.
		sRet = CSUtils.GetLocalString("CSG3_7__1");
		return sRet;
	}

	string Onxxx_g3_36_1_3_1_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		// For a template (TID) the value is the raw CMD_STR text from the CommanderTID table. For
		// an owned commander it is the STRSC variable turned into text, or empty if no commander
		// has that id.
		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_STR", a_KeyValue);
			}
			else
			{
				LanvoTra.PlayerData.Commander Cm = CSPlayer.Instance.GetCommander(a_KeyValue);

				if (Cm != null)
				{
					sRet = Cm.GetVarValue((long)LanvoTra.CommanderVarTypes.STRSC).ToString();
				}
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_3_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		// Fixed localised caption for the second stat row, paired with the CMD_INT / INTSC value
		// below.
		sRet = CSUtils.GetLocalString("CSG3_7__2");
		return sRet;
	}

	string Onxxx_g3_36_1_3_1_1_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_INT", a_KeyValue);
			}
			else
			{
				LanvoTra.PlayerData.Commander Cm = CSPlayer.Instance.GetCommander(a_KeyValue);

				if (Cm != null)
				{
					sRet = Cm.GetVarValue((long)LanvoTra.CommanderVarTypes.INTSC).ToString();
				}
			}
		}

		return sRet;
	}

	string Onxxx_g3_36_1_3_1_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		// Fixed localised caption for the third stat row, paired with the CMD_WIL / WILSC value
		// below.
		sRet = CSUtils.GetLocalString("CSG3_7__3");
		return sRet;
	}

	string Onxxx_g3_36_1_3_1_2_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string sRet = string.Empty;

		if (a_KeyValue > 0)
		{
			if (a_KeyName == (long)CSCM.Type.TID)
			{
				sRet = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_WIL", a_KeyValue);
			}
			else
			{
				LanvoTra.PlayerData.Commander Cm = CSPlayer.Instance.GetCommander(a_KeyValue);

				if (Cm != null)
				{
					sRet = Cm.GetVarValue((long)LanvoTra.CommanderVarTypes.WILSC).ToString();
				}
			}
		}

		return sRet;
	}

	/// <summary>
	/// Call before OnBackButton, since this is what records the pose the close animation returns
	/// to.
	/// </summary>
	public void OpenAct(Transform trans)
	{
		GameObject wnd = GetGameObject("g3_36_1_Window");

		// The window is first moved to trans in world space; the resulting local pose becomes the
		// start pose.
		wnd.transform.position = trans.position;
		mStartPos = wnd.transform.localPosition;
		mStartRotate = wnd.transform.localEulerAngles;
		mStartScale = wnd.transform.localScale;

		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		// 指揮官 ui 이동
		LeanTween.moveLocal(wnd, Vector3.zero, PosTime);
		// The open pose is centred, turned 90 degrees about Z and at unit scale.
		LeanTween.rotateLocal(wnd, new Vector3(0.0f, 0.0f, 90.0f), RotateTime);
		LeanTween.scale(wnd, Vector3.one, ScaleTime);

		// Input unblocks after the longest of the three tweens; with the defaults of 0.5, 0.5 and
		// 0.5 that is 0.5 seconds.
		float time = Mathf.Max(new[] { PosTime, RotateTime, ScaleTime });

		LeanTween.delayedCall(gameObject, time, delegate ()
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		});
	}
}
