/*
 * Shows a grid of flag buttons, one for each key that CSVDataParser returns for the "GaBldgList"
 * column list, and runs a different guild action depending on which flag is clicked.
 * UpdateGridControls builds the rows and stamps each child with its flag key. The label and alarm
 * script handlers then read that key to draw the vertical name and the alarm sprite.
 * OnUpdateAlarms can be called later to re-check every alarm without rebuilding the grid. Clicks
 * do nothing unless the current agit ID equals the player's own guild ID.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using System.Text;
using LanvoTra.PlayerData;

public class CSG1_24 : UIManager2
{
	public CSG1_24()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Maps control names to the script functions that supply their content; the label and
		// alarm entries receive the flag key as keyValue.
		SpecialControlHandler.Add("g1_24",						new ProcessSpecialControlFn(Onxxx_g1_24));				// Script
		SpecialControlHandler.Add("g1_24_0_0_0_Label", 			new ProcessSpecialControlFn(Onxxx_FlagLabel));
		SpecialControlHandler.Add("g1_24_0_0_2_Alarm", 			new ProcessSpecialControlFn(Onxxx_FlagAlarm));


		// Register Event Handler
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g1_24_0_0_1_Sprite", "OnClickFlagBtn");
	}

	public override void UpdateGridControls(UnityEngine.GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the flag grid is rebuilt here; every other grid goes through the base handler
		// alone.
		if(a_GO.name == "g1_24_0_AgitFlagGroup")
		{
			// Clearing first keeps repeated calls from stacking duplicate rows.
			a_GridBuilder.ClearAndDestroy(this);

			List<long> FlagList = CSVDataParser.Instance.GetColumnKeyList("GaBldgList");
			for(int i = 0; i < FlagList.Count; i++)
			{
				SortingData2 sortData = new SortingData2();
				sortData.KeyValue = FlagList[i];
				a_GridBuilder.AddData(i, sortData);
			}

			a_GridBuilder.ReMakeTable(this, false);	// 그리드를 다시 그리기

			// Runs after ReMakeTable so the child objects exist, and relies on child i matching
			// FlagList[i].
			for(int i = 0; i < FlagList.Count; i++)
			{
				GameObject goFlagBtn = a_GridBuilder.GetChild(i);
				CSUIObject uiObject = goFlagBtn.GetComponent<CSUIObject>();
				uiObject.SetKeyValue(FlagList[i]);
			}
		}
	}

	private void OnClickFlagBtn(GameObject go)
	{
		UIContents uiContents = (UIContents) go.GetComponent<UIContents>();
		long flagkey = uiContents.GetKeyValue();

		long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
		long curAgitID = LanvoTra.PlayerData.GuildManager.Instance.CurAgitID;
		if(curAgitID != myGuildID)
		{
			// 연합 길드일 경우 깃발 선택 불가.
			return;
		}

		// Keys outside 1 to 5 fall through every branch and do nothing.
		if(flagkey == 1)
		{
			// 길원
			if(myGuildID == curAgitID)
			{
				CSG1_17 ui = (CSG1_17)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_17");
				if(ui != null)
				{
					ui.InitUI(myGuildID);
				}
			}
		}
		else if(flagkey == 2)
		{
			// 상점
			TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GUILD, ShopListType.GUILD);
		}
		else if(flagkey == 3)
		{
			// 길드 게시판
			LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();
			if(myGuild != null)
			{
				// Resets the guild's board data before asking the server for it; when the player
				// has no guild, nothing is requested.
				myGuild.InitBoard();
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMANDID_CG_GET_GUILDBOARD_BIN_VAR0();
			}
		}
		else if(flagkey == 4)
		{
			// 각성
			CSG1_30 ui = (CSG1_30)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_30");
			if(ui != null)
			{
				ui.InitUI();
			}
		}
		else if(flagkey == 5)
		{
			// 연맹
			GuildManager.Instance.IsRequest_GuildAgit = true;
			GuildManager.Instance.Request_GuildList();
		}
	}

	// Name				: Onxxx_g1_24
	// Des				: 해당 UI가 열렸을 때 스크립트 방식으로 처리하는 함수
	// Des				: Script Method Processing Function When UI Open
	protected string Onxxx_g1_24(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name);

		return string.Empty;
	}

	/// <summary>
	/// Writes the flag name one character per line with no trailing newline, so a three-character
	/// name "ABC" becomes "A\nB\nC"; a keyValue of 0 or below gives an empty label.
	/// </summary>
	private string Onxxx_FlagLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder sb = new StringBuilder();

		string flagName = string.Empty;
		if(keyValue > 0)
		{
			flagName = CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", keyValue);
			char[] cList = flagName.ToCharArray();
			for(int i = 0; i < cList.Length; i++)
			{
				sb.Append(cList[i]);
				if(cList.Length != (i + 1))
				{
					sb.Append("\n");
				}
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Always returns the same image name; the key only decides, through OnUpdateAlarm, whether
	/// that sprite and its tween are shown.
	/// </summary>
	private string Onxxx_FlagAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string strRet = string.Empty;
		if(keyValue > 0)
		{
			OnUpdateAlarm(cgo, keyValue);
		}

		return CSReadOnly.DEF_NAME_UI_1435;
	}

	/// <summary>
	/// Only key 4 can turn the alarm on, and only when at least one usable guild skill is not in
	/// use. When the alarm is off, the scale is reset to tween.from so a pulse stopped midway does
	/// not leave the sprite enlarged.
	/// </summary>
	private void OnUpdateAlarm(GameObject a_GO, long keyValue)
	{
		TweenScale tween = a_GO.GetComponent<TweenScale>();
		UISprite alarmSprite = a_GO.GetComponent<UISprite>();
		bool bAlarmFlag = false;

		if (keyValue == 4)
		{
			// 사용가능한 길드 스킬이 있으면 알람 표시.
			List<long> listSkillID = LanvoTra.PlayerData.GuildManager.Instance.GetListUsableGuildSkill();
			for(int i = 0; i < listSkillID.Count; ++i)
			{
				if (LanvoTra.PlayerData.GuildManager.Instance.IsUsingGuildSkill(listSkillID[i]) == false)
				{
					bAlarmFlag = true;
					break;
				}
			}
		}

		if(bAlarmFlag == true)
		{
			alarmSprite.enabled = bAlarmFlag;
			tween.enabled = bAlarmFlag;
		}
		else
		{
			alarmSprite.enabled = bAlarmFlag;
			tween.enabled = bAlarmFlag;
			tween.transform.localScale = tween.from;
		}
	}

	/// <summary>
	/// Expects each grid child to carry a UIContents and a child named "g1_24_0_0_2_Alarm".
	/// </summary>
	public void OnUpdateAlarms()
	{
		// 업데이트 알람 업데이트.
		GameObject goFlagGrid = GetGameObject("g1_24_0_AgitFlagGroup");
		if(goFlagGrid == null)
		{
			return;
		}

		NGUIGridBuilder uiGrid = goFlagGrid.GetComponent<NGUIGridBuilder>();
		if(uiGrid == null)
		{
			return;
		}

		int nCount = uiGrid.GetChildCount();
		for(int i = 0; i < nCount; ++i)
		{
			GameObject goFlag = uiGrid.GetChild(i);

			UIContents uiContents = goFlag.GetComponent<UIContents>();

			Transform goAlarm = goFlag.transform.Find("g1_24_0_0_2_Alarm");
			OnUpdateAlarm(goAlarm.gameObject, uiContents.GetKeyValue());
		}
	}
}
