/*
 * Fills a reusable scroll grid with the skills banned for one boss troop position. InitUI stores
 * the position ID and rebuilds the list. The ban group ID is read from the TroopsPosition table,
 * and up to 15 skill IDs are read from that group's BanSkill row. Each positive skill ID becomes a
 * grid cell keyed by that ID. The name handler registered in InitUIManager turns each cell's key
 * into a skill name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 금지 스킬 목록창
/// </summary>
public class CSG46_12 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Takes this window off the UI stack by its object name before the base class handles the
        // message.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
        
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected override void InitUIManager()
	{
		// 텍스트 라벨 핸들러
		SpecialControlHandler.Add("g46_12_0_1_0_Label", Onxxx_TitleLabel);

		// The keyValue this handler receives is the skill ID stored in each cell by UpdateList.
		SpecialControlHandler.Add("g46_12_0_2_0_0_0_0_1_Name", Onxxx_BanSkillName);// 금지 스킬 이름
		
		InitButtonHandler();
	}

    protected void InitButtonHandler()
    {        
    }

    public void UpdateList()
    {
        // 금지 스킬 리스트
        GameObject goUIReuseScrollView = GetGameObject("g46_12_0_2_0_0_0_Grid");
        // If the grid object or its component is missing, the method returns before clearing, so
        // the old contents remain.
        if (goUIReuseScrollView == null)
        {
            return;
        }
        
        UIReuseGrid uiReuseGrid = goUIReuseScrollView.GetComponent<UIReuseGrid>();
        if (uiReuseGrid == null)
        {
            return;
        }
        
        // The grid is set up only the first time. Later calls just clear and refill it.
        if (uiReuseGrid.IsInit() == false)
        {
            // 리스트가 초기화 되지 않았다면 초기화 한다.(생성된 아이템들을 초기화 함)
            uiReuseGrid.InitData();
        }

        // 아이템 초기화
        uiReuseGrid.ClearItem(false);
                
        // A group ID of zero or less means no ban list. The grid then stays empty, but the scroll
        // view is still reset below.
        long banSkill_GroupID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", m_BossTposID);
        if (banSkill_GroupID > 0)
        {
            // 실제 데이터는 최대 15개
            for (int i = 0; i < 15; ++i)
            {
                // The columns are numbered from 1, so i = 0 reads BS_1 and i = 14 reads BS_15.
                // Entries of zero or less are skipped, so gaps in the row create no empty cells.
                long banSkill_ID = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + (i + 1), banSkill_GroupID);
                
                if (banSkill_ID > 0)
                {
                    UIReuseContentsData cntData = new UIReuseContentsData();
                    cntData.SetKeyValue(banSkill_ID);
                    
                    uiReuseGrid.AddItem(cntData, false);
                }
            }

            // All cells are refreshed once, after every item has been added.
            uiReuseGrid.UpdateAllCellData();
        }


        // The scroll view is looked up on the grid's parents and reset, so the rebuilt list is
        // shown from its starting position.
        UIReuseScrollView removeScrollView = uiReuseGrid.GetComponentInParent<UIReuseScrollView>();
        if (removeScrollView)
        {
            removeScrollView.ResetPosition();
        }        
    }

	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;        
        
		// 타이틀은 고정 사용
        string dic_str = CSUtils.GetLocalString("CSG46_12__1");

		return dic_str;
	}

	private string Onxxx_BanSkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string bonusDesc = string.Empty;
		if (keyValue > 0)
		{
            string name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
            if (name != null)
            {
                // 첫 공백 이후는 표시하지 않음.
                string[] nameArrSp = name.Split(' ');

                // A name with no space is used whole. "Fire Ball" becomes "Fire". An empty name
                // splits into one element and is returned as is.
                if (nameArrSp.Length <= 1)
                    bonusDesc = name;
                else
                    bonusDesc = nameArrSp[0];
            }
        }
		return bonusDesc;
	}
    
    long m_BossTposID       = 0;    // 보스의 주둔지
    long m_BossLevel        = 0;    // 보스의 레벨(스테이지의 레벨)
    /// <summary>
    /// UpdateList reads m_BossTposID, so it must be stored before the list is rebuilt. The level
    /// defaults to 1 when omitted.
    /// </summary>
    public void InitUI(long a_BossTposID, long a_BossLevel = 1)
    {
        m_BossTposID    = a_BossTposID;
        m_BossLevel     = a_BossLevel;        

        UpdateList();
    }
}
