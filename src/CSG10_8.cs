/*
 * Shows a detail popup for one champion skill, backed by the Skill_Active and Skill_Passive data
 * tables. OnMsg2 stores the champion UID and skill type and resolves the skill's table ID; every
 * display handler registered in InitUIManager then reads those fields when its control is filled.
 * Skill types below 6 are treated as active and read from Skill_Active, the rest from
 * Skill_Passive, and the cost, distance and range rows are filled only for active skills. The
 * toggle sends a server request to flip the skill's option, then blocks input for 0.3 s before
 * refreshing two skill lists in the parent window.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG10_8 : UIManager2
{
	private long m_ChampionUID;

	private long m_SkillTID;

	/// <summary>
	/// Last skill type received in OnMsg2; it stays unchanged when a message arrives without a
	/// positive champion UID.
	/// </summary>
	private long m_SkillType;

	public long Skilltype
	{
		get
		{
			return this.m_SkillType;
		}
	}

	public CSG10_8()
	{
	}

	protected override void OnDestroy()
	{
		this.Release();
	}

	protected override void InitUIManager()
	{
		// Each control name maps to the handler that supplies its text, image or state. The four
		// Label controls reuse the Title handlers, which return a fixed localized string whatever
		// the skill.
		this.SpecialControlHandler.Add("g10_8_1_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_1_1_Name));
		this.SpecialControlHandler.Add("g10_8_1_2_1_5_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_5_Icon));
		this.SpecialControlHandler.Add("g10_8_1_2_1_6_UseType", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_6_UseType));
		this.SpecialControlHandler.Add("g10_8_1_2_1_7_SkillType", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_7_SkillType));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_1_1_Title));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_0_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_8_0_Value));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_2_1_Title));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_8_1_Value));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_3_1_Title));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_8_2_Value));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_3_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_4_1_Title));
		this.SpecialControlHandler.Add("g10_8_1_2_1_8_3_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_1_8_3_Value));
		this.SpecialControlHandler.Add("g10_8_1_2_2_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_2_Desc));
		this.SpecialControlHandler.Add("g10_8_1_2_3_0_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_3_0_BG));
		this.SpecialControlHandler.Add("g10_8_1_2_3_1_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_8_1_2_3_1_Desc));
		this.InitButtonHandler();
		this.InitToggleHandler();
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder("g10_8_1_1_2_ExitBtn", "OnClick_g10_8_1_1_2_ExitBtn");
	}

	protected void InitToggleHandler()
	{
		base.EventToggleAdder("g10_8_1_2_3_0_0_BG", "OnTouch_g10_8_1_2_3_0_BG", 0, null);
	}

	/// <summary>
	/// The champion UID is always overwritten, but the skill type and table ID are replaced only
	/// when the UID is positive. A message with UID 0 therefore leaves the previous skill fields in
	/// place, and handlers that check m_SkillTID may still show that older skill. The fields are
	/// set before forwarding to the base, so anything the base call runs sees the new values.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		this.m_ChampionUID = VarKeyValue;
		if (this.m_ChampionUID > 0L)
		{
			this.m_SkillType = VarKeyName;
			this.m_SkillTID = CSCMDBasicInfo.Instance.GetSkillTID(this.m_ChampionUID, this.m_SkillType);
		}
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	private void OnClick_g10_8_1_1_2_ExitBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	private void OnTouch_g10_8_1_2_3_0_BG(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle component = a_GO.GetComponent<UIToggle>();
			if (component != null)
			{
				// The request carries the inverse of the toggle's value at the moment of the
				// touch, together with the option name the basic-info instance maps from the
				// stored skill type.
				long cid = this.m_ChampionUID;
				long saveSkillParamName = CSCMDBasicInfo.Instance.GetSaveSkillParamName(this.m_SkillType);
				bool flag = !component.value;
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3(cid, saveSkillParamName, flag);
				// Input stays blocked until the delayed callback re-enables it, so a second touch
				// cannot send a request before the lists refresh.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				LeanTween.delayedCall(0.3f, delegate()
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, this.m_ChampionUID, "g10_7_1_2_3_1_Skills");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, this.m_ChampionUID, "g10_7_1_2_9_1_Skills");
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				});
			}
		}
	}

	private string Onxxx_g10_8_1_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_ChampionUID > 0L)
		{
			if (CSPlayer.Instance.IsMyChampion(this.m_ChampionUID))
			{
				cgo.transform.localPosition = new Vector3(-66f, -59f, 0f);
			}
			else
			{
				cgo.transform.localPosition = new Vector3(66f, -59f, 0f);
			}
		}
		return string.Empty;
	}

	private string Onxxx_g10_8_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L)
		{
			// The slot index decides the table: indexes below 6 read the ASK_ columns of
			// Skill_Active, and any other index reads the PSK_ columns of Skill_Passive.
			if (this.IsActiveSkill(KeyVar))
			{
				result = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", this.m_SkillTID);
			}
			else
			{
				result = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", this.m_SkillTID);
			}
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_5_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L)
		{
			if (this.IsActiveSkill(KeyVar))
			{
				result = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", this.m_SkillTID);
			}
			else
			{
				result = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", this.m_SkillTID);
			}
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_6_UseType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L)
		{
			if (this.IsActiveSkill(KeyVar))
			{
				result = CSUtils.GetLocalString("CSG10_8__1");
			}
			else
			{
				result = CSUtils.GetLocalString("CSG10_8__2");
			}
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_7_SkillType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L)
		{
			// Indexes below 4 get one label and indexes 4 and 5 another. Passive indexes of 6 or
			// more get an empty string.
			if (KeyVar < 4L)
			{
				result = CSUtils.GetLocalString("CSG10_8__3");
			}
			else if (KeyVar < 6L)
			{
				result = CSUtils.GetLocalString("CSG10_8__4");
			}
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_8__5");
	}

	private string Onxxx_g10_8_1_2_1_8_0_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// Like the other Value handlers, this returns an empty string for passive skills, so the
		// row shows only its label.
		if (this.m_SkillTID > 0L && this.IsActiveSkill(KeyVar))
		{
			result = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", this.m_SkillTID).ToString();
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_8__6");
	}

	private string Onxxx_g10_8_1_2_1_8_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L && this.IsActiveSkill(KeyVar))
		{
			result = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_USE_BACT", this.m_SkillTID).ToString();
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_8__7");
	}

	private string Onxxx_g10_8_1_2_1_8_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L && this.IsActiveSkill(KeyVar))
		{
			// The localized suffix is appended to the integer distance, for example 5 followed by
			// the unit text.
			result = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_MAX_DIST", this.m_SkillTID).ToString() + CSUtils.GetLocalString("CSG10_8__8");
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_1_4_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_8__9");
	}

	private string Onxxx_g10_8_1_2_1_8_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L && this.IsActiveSkill(KeyVar))
		{
			long intData = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_RANGETYPE", this.m_SkillTID);
			// The colour tag comes from the range type's tens group: 1 or 10–19 (value / 10 == 1)
			// get the first tag, and 20–39 (value / 20 == 1) get the second. For example, 31 / 10
			// = 3 fails the first test, while 31 / 20 = 1 passes the second, so it takes the
			// second tag.
			if (intData == 1L || intData / 10L == 1L)
			{
				result = "[4BACC6]";
			}
			else if (intData / 20L == 1L)
			{
				result = "[C0504D]";
			}
			switch (intData)
			{
			case 1L:
				result += CSUtils.GetLocalString("CSG10_8__10");
				break;
			case 10L:
				result += CSUtils.GetLocalString("CSG10_8__11");
				break;
			case 11L:
				result += CSUtils.GetLocalString("CSG10_8__12");
				break;
			case 20L:
				result += CSUtils.GetLocalString("CSG10_8__13");
				break;
			case 21L:
				result += CSUtils.GetLocalString("CSG10_8__14");
				break;
			case 22L:
				result += CSUtils.GetLocalString("CSG10_8__15");
				break;
			case 23L:
				result += "??";
				break;
			case 30L:
				result += CSUtils.GetLocalString("CSG10_8__16");
				break;
			case 31L:
				result += CSUtils.GetLocalString("CSG10_8__17");
				break;
			case 32L:
				result += CSUtils.GetLocalString("CSG10_8__18");
				break;
			case 33L:
				result += CSUtils.GetLocalString("CSG10_8__19");
				break;
			}
			// "[-]" closes the colour tag. An unmatched range type such as 0 gets no prefix and no
			// name, and returns just "[-]".
			result += "[-]";
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (this.m_SkillTID > 0L)
		{
			string text = string.Empty;
			if (this.IsActiveSkill(KeyVar))
			{
				text = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_DESC", this.m_SkillTID);
			}
			else
			{
				text = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", this.m_SkillTID);
			}
			if (!string.IsNullOrEmpty(text))
			{
				// With the champion's Commander available, MakeString builds the text with that
				// champion's values and may overwrite resultType through its out parameter.
				// Without one, the text goes through RemoveInternalSTR with the "(" and ")"
				// delimiters.
				if (CSPlayer.Instance.GetCommander(this.m_ChampionUID) != null)
				{
					result = StringManager.Instance.MakeString(text, null, 0L, this.m_ChampionUID, out resultType);
				}
				else
				{
					result = CSUtilManager.RemoveInternalSTR(text, "(", ")");
				}
				// The table text marks line breaks as "{N}", which is converted here for both
				// branches.
				result = result.Replace("{N}", "\n");
			}
		}
		return result;
	}

	private string Onxxx_g10_8_1_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_SkillTID > 0L)
		{
			UIToggle component = cgo.GetComponent<UIToggle>();
			if (component != null)
			{
				// An owned champion shows the toggle. For an active skill, the toggle mirrors the
				// Commander's stored state for that slot, with 0 meaning off and anything else on.
				// A passive skill is forced off.
				if (CSPlayer.Instance.GetCommander(this.m_ChampionUID) != null)
				{
					if (this.IsActiveSkill(KeyVar))
					{
						cgo.SetActive(true);
						Commander commander = CSPlayer.Instance.GetCommander(this.m_ChampionUID);
						if (commander != null)
						{
							long num;
							commander.GetData(this.GetSkillActiveStateName(KeyVar), out num);
							if (num == 0L)
							{
								TSingleton<CSUtilManager>.Instance.ToggleOff(component, 0f, 0f);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.ToggleOn(component, 0f, 0f);
							}
						}
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.ToggleOff(component, 0f, 0f);
					}
					// This ownership check uses the keyValue passed with the control, not
					// m_ChampionUID. For a champion that is not the player's, the collider is
					// disabled and the parent widget is dimmed to half alpha, which leaves the
					// toggle visible but not touchable.
					if (!CSPlayer.Instance.IsMyChampion(keyValue))
					{
						cgo.GetComponent<BoxCollider>().enabled = false;
						UIWidget component2 = cgo.transform.parent.GetComponent<UIWidget>();
						component2.alpha = 0.5f;
					}
				}
				else
				{
					// With no Commander for the champion, the toggle is hidden and cleared.
					cgo.SetActive(false);
					TSingleton<CSUtilManager>.Instance.ToggleOff(component, 0f, 0f);
					if (!CSPlayer.Instance.IsMyChampion(keyValue))
					{
						cgo.GetComponent<BoxCollider>().enabled = false;
						UIWidget component3 = cgo.transform.parent.GetComponent<UIWidget>();
						component3.alpha = 0.5f;
					}
				}
			}
		}
		return string.Empty;
	}

	private string Onxxx_g10_8_1_2_3_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_SkillTID > 0L)
		{
			UISprite component = cgo.GetComponent<UISprite>();
			if (component != null)
			{
				if (CSPlayer.Instance.GetCommander(this.m_ChampionUID) != null)
				{
					if (this.IsActiveSkill(KeyVar))
					{
						cgo.SetActive(true);
						Commander commander = CSPlayer.Instance.GetCommander(this.m_ChampionUID);
						if (commander != null)
						{
							long num;
							commander.GetData(this.GetSkillActiveStateName(KeyVar), out num);
							if (num == 0L)
							{
								component.color = CSReadOnly.COLOR_RGBA_ALPHA_NONE;
							}
							else
							{
								component.color = CSReadOnly.COLOR_RGBA_ALPHA_FULL;
							}
						}
					}
					else
					{
						component.color = CSReadOnly.COLOR_RGBA_ALPHA_FULL;
					}
				}
				else
				{
					cgo.SetActive(false);
				}
			}
		}
		return string.Empty;
	}

	private string Onxxx_g10_8_1_2_3_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// The hint text appears only when a Commander exists for the champion, the same condition
		// under which the toggle is shown.
		if (CSPlayer.Instance.GetCommander(this.m_ChampionUID) != null)
		{
			result = CSUtils.GetLocalString("CSG10_8__20");
		}
		return result;
	}

	private bool IsActiveSkill(long a_SkillIndex)
	{
		// Indexes 0 through 5, and any negative index, count as active.
		bool result = false;
		if (a_SkillIndex < 6L)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Maps skill types 1–5 to the Commander data keys 133–137 in order. For example, 3 - 1 = 2
	/// selects case 2, which returns 135. Any type outside 1–5 returns 0.
	/// </summary>
	private long GetSkillActiveStateName(long a_SkillType)
	{
		long result = 0L;
		if (a_SkillType >= 1L && a_SkillType <= 5L)
		{
			switch ((int)(a_SkillType - 1L))
			{
			case 0:
				result = 133L;
				return result;
			case 1:
				result = 134L;
				return result;
			case 2:
				result = 135L;
				return result;
			case 3:
				result = 136L;
				return result;
			case 4:
				result = 137L;
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Types 1 and 2 mirror the window left or right at the same height, and type 3 raises it. Any
	/// other type, or a missing window object, leaves the position unchanged.
	/// </summary>
	public void SetWindowPos(long type)
	{
		Transform uIGameObject = base.GetUIGameObject("g10_8_1_Window");
		if(uIGameObject == null)
		{
			return;
		}
		if (type == 1L)
		{
			uIGameObject.localPosition = new Vector3(-66f, -53f, 0f);
		}
		else if (type == 2L)
		{
			uIGameObject.localPosition = new Vector3(66f, -53f, 0f);
		}
		else if (type == 3L)
		{
			uIGameObject.localPosition = new Vector3(-10f, 70f, 0f);
		}
	}
}
