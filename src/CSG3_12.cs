/*
 * Shows a grid of skills for a key sent by CSG3_11. The key resolves to a Mos table id, then to a
 * MOS_ASK_TYPE value, then to a list of skill ids. UpdateGridControls keeps the grid builder in
 * m_GridBuilder and stores one skill id per row. The icon and name callbacks then read each row
 * back by its index. Pressing a skill icon opens a g3_6 detail panel, and releasing it removes
 * that panel.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// 보유중인 스킬 정보
/// </summary>
public class CSG3_12 : UIManager2
{
	/// <summary>
	/// Holds the grid builder last passed to UpdateGridControls. The icon and name callbacks return
	/// empty strings while it is null.
	/// </summary>
	private NGUIGridBuilder	m_GridBuilder					= null;

    public CSG3_12()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g3_12_1_1_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_12_1_1_1_1_1_Icon));
        SpecialControlHandler.Add("g3_12_1_1_1_1_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_12_1_1_1_1_2_Name));

		InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// On close, the held grid is cleared and dropped before the base class handles the
		// message. A later grid update starts from an empty builder.
		if (a_MessageID == UIMessage.MSG_CLOSE)
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder	= null;
			}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Only the skill grid is rebuilt; other grids get just the base handling. Both the old and
		// the incoming builder are cleared before the incoming one is kept and filled.
		if (a_GO.name == "g3_12_1_1_1_Grid" && a_GridBuilder != null)
		{
			if(m_GridBuilder != null)
				m_GridBuilder.ClearAndDestroy(this);

			// 끝나고 가지고 있기
			a_GridBuilder.ClearAndDestroy (this);
			m_GridBuilder	= a_GridBuilder;
			long dosTid = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
			long movType = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_ASK_TYPE", dosTid);
			List<long> skillList = TSingleton<CSDicDataManager>.Instance.GetCMDMosTypeSkillTIDList(movType);
			for (int i = 0 ; i < skillList.Count ; ++i)
			{
				SortingData2 gridData = new SortingData2();
				// Each row's KeyValue is its list index, and par1 holds the skill id. The
				// callbacks below receive that index as a_KeyValue and recover the id with
				// GetSortData_Par1.
				gridData.KeyValue	= i;
				gridData.par1 = skillList[i];
				m_GridBuilder.AddData((int)i, gridData);
			}

			m_GridBuilder.ReMakeTable(this, false);

			// Matches the i-th collider to skillList[i], which relies on the colliders coming back
			// in row order. Each one then gets press and release tooltip handlers for its skill.
			BoxCollider[] gridChilds = m_GridBuilder.GetComponentsInChildren<BoxCollider>();
			for (int i = 0 ; i < gridChilds.Length ; ++i)
			{
				string itemName = gridChilds[i].name;
				TSingleton<CSTooltipManager>.Instance.OnAddEventUI(skillList[i], gameObject.name,itemName, "OnPressSkillIcon", "OnReleaseSkillIcon");
			}	
		}
	}

	void OnPressSkillIcon(GameObject go,long a_SkillTID)
	{
		if(a_SkillTID > 0)
		{
			// The panel is opened with the skill id, and then InitUI is called with ShowTID to
			// fill it in. The cast assumes g3_6 is managed by CSG3_6.
			UIManager2 uiManger = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", 0, a_SkillTID);
			if(uiManger != null)
			{
				CSG3_6 uiG3_6 = (CSG3_6)((object)uiManger);
				uiG3_6.InitUI(0, a_SkillTID, (long)CSG3_6.INITTYPE.ShowTID);
			}
		}
	}
	
	void OnReleaseSkillIcon(GameObject go, long index)
	{
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
		}
	}

    protected void InitButtonHandler()
    {

    }

    void OnClick_(GameObject a_GO)
    {

    }
    string Onxxx_g3_12_1_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = UIManager2.ScriptNameType.ImageName;
		 string imageName = string.Empty;
		// a_KeyValue here is a row index, not a key. It is turned back into a skill id to read
		// ASK_ICON from Skill_Active.
		if(m_GridBuilder != null)
		{
			long skillTid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (skillTid > 0)
			{
				imageName = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", skillTid);	
			}
		}
		
		return imageName;
	}
	
	string Onxxx_g3_12_1_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = UIManager2.ScriptNameType.StringName;
		 string skillName = string.Empty;	
		if(m_GridBuilder != null)
		{
			long skillTid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (skillTid > 0)
			{
				string name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTid);
				// The raw ASK_NAME is passed through CSUtilManager.FirstPrevSTR with "Lv" only
				// when it is non-empty. Otherwise the row shows an empty name.
				if(!string.IsNullOrEmpty(name))
				{
					skillName = CSUtilManager.FirstPrevSTR(name, "Lv");	
				}
			}
		}
		
		return skillName;
	}
}
