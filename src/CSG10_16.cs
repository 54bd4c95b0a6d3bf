/*
 * Drives a UI screen that describes the skill advice tied to a troops position, along with a grid
 * of commanders and their advice texts. InitUIManager registers callbacks in
 * SpecialControlHandler, keyed by control name, and binds the exit button. UpdateGridControls
 * fills the grid named g10_16_2_1_1_Grid with one row per commander TID for the given key and
 * caches the grid builder in m_GridBuilder. The row callbacks read each row's commander TID back
 * from that builder by row index, so they return empty text until the grid has been built once.
 * The top-area callbacks read the position's skill from the TroopsPosition CSV table and build
 * colored, localized descriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




public class CSG10_16 : UIManager2
{
    /// <summary>
    /// Assigned the first time the g10_16_2_1_1_Grid control is updated with a non-null builder,
    /// and kept after that; the name and description callbacks for rows check it for null and
    /// return an empty string while it is unset.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;

    public CSG10_16() {}

    //============================================================================
    protected override void OnDestroy()
    {
        Release();
    }

    //============================================================================
    protected override void InitUIManager()
    {
        // Each key is a control name mapped to the callback that supplies that control's text or
        // state; the two g10_16_1_3_0_0_ description keys route to handlers whose names do not
        // match the keys.
        SpecialControlHandler.Add("g10_16_1_2_Title",               new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_1_2_Title));
        SpecialControlHandler.Add("g10_16_1_3_1_Name",              new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_1_3_1_Name));       
        SpecialControlHandler.Add("g10_16_1_3_0_0_0_Desc",          new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_1_3_2_1_Desc)); 
        SpecialControlHandler.Add("g10_16_1_3_0_0_1_Desc",          new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_1_3_2_2_Desc));      
        SpecialControlHandler.Add("g10_16_2_CenterUI",              new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_CenterUI));     
        SpecialControlHandler.Add("g10_16_2_1_1_1_1_1_Name",        new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_1_1_1_1_1_Name));
        SpecialControlHandler.Add("g10_16_2_1_1_1_1_2_1_Desc",      new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_1_1_1_1_2_1_Desc));  
        SpecialControlHandler.Add("g10_16_2_1_1_1_1_2_2_Desc",      new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_1_1_1_1_2_2_Desc));
        SpecialControlHandler.Add("g10_16_2_1_1_1_1_2_3_Desc",      new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_1_1_1_1_2_3_Desc));
        SpecialControlHandler.Add("g10_16_2_2_Name",                new UIManager2.ProcessSpecialControlFn(Onxxx_g10_16_2_2_Name));
        // The exit button is bound after the special-control callbacks are registered.
        InitButtonHandler(); 
    }

    //============================================================================
    //로컬에서 기달릴 메시지
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par); 
    }

    //============================================================================
    //로컬에서 기달릴 메시지
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // The base update runs first; only the grid named g10_16_2_1_1_Grid gets the extra
        // handling below.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// g10_16_2_1_1_Grid
		if( a_GO.name.Equals("g10_16_2_1_1_Grid") && a_GridBuilder != null )
        {
            // Only the first builder is cached, so later calls fill the cached builder even if a
            // different a_GridBuilder is passed in.
            if( m_GridBuilder == null )
                m_GridBuilder = a_GridBuilder;

            m_GridBuilder.InitDataWithoutDelete(this);
            List<long> t_List = TSingleton<CSUIManagerUtils>.Instance.GetAdviceCommanderTIDList(a_KeyValue);
            for( int i = 0; i < t_List.Count; ++i )
            {
                // Each row's KeyValue is its list index and par1 is the commander TID; the row
                // callbacks pass that index to GetSortData_Par1 to get the TID back. For example,
                // the list [501, 702] gives row 0 with par1 501 and row 1 with par1 702.
                LanvoTra.SortingData2 t_Data = new LanvoTra.SortingData2();
                t_Data.KeyValue     = i;
                t_Data.par1         = t_List[i];
                m_GridBuilder.AddData(i, t_Data);
            }

            m_GridBuilder.AddMakeTable(this, false);
            return;
        }
    } 

    //============================================================================
    //ButtonHandler
    protected void InitButtonHandler()
    {
        // The handler is bound by its method name as a string, so renaming
        // OnClick_g10_16_1_1_ExitBtn would break the binding.
        EventButtonAdder("g10_16_1_1_ExitBtn",                  "OnClick_g10_16_1_1_ExitBtn");
        
    }

    //============================================================================
    private void OnClick_g10_16_1_1_ExitBtn()
    {
        // Removes this screen by passing its own game object's name to the prefab manager.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }
 
    //============================================================================
    //패널들 SetActive 여부나 텍스트, 이미지 등등 특수한 조작을 필요로 할때 사용하는 핸들러
    private string Onxxx_g10_16_1_2_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The static title and name labels set StringName and return a fixed localized string,
        // whatever key they are given.
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_16__1");
    }

    //============================================================================
    private string Onxxx_g10_16_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_16__2");
    }

    //============================================================================
    private string Onxxx_g10_16_1_3_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType         = ScriptNameType.StringName;
        // CSG10_16__4 is the fallback text; it is returned unchanged when the key is not positive,
        // when the position has no skill, or when the advice name is empty.
        string t_Desc        = CSUtils.GetLocalString("CSG10_16__4");

        if( a_KeyValue > 0 )
        {
            long t_SKillKeyValue = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_USE_SKILL", a_KeyValue); 
            if( t_SKillKeyValue > 0 )
            {
                string t_Main       = string.Empty;
                long t_SkillMain    = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", a_KeyValue);
                // A TPOS_USE_SKILL_MAIN value of 1 gives a red tag and 0 gives a green one; any
                // other value leaves t_Main empty, so the format receives an empty first argument.
                if( t_SkillMain == 1 )
                {
                    t_Main = "[FF0000FF]" + CSUtils.GetLocalString("CSG10_16__6") + CSReadOnly.LBL_COLOR_HEX_QUIT;
                }
                else if ( t_SkillMain == 0 )
                {
                    t_Main = "[00FB16FF]" + CSUtils.GetLocalString("CSG10_16__7") + CSReadOnly.LBL_COLOR_HEX_QUIT;
                }

                // The advice lookup here always passes 1 as the first argument, while the second
                // description passes the position's TPOS_USE_SKILL_MAIN value.
                long t_AdviceTID = TSingleton<CSDicDataManager>.Instance.GetTroopsAdviceTID(1, t_SKillKeyValue);
                if( t_AdviceTID > 0 )
                {
                    string t_Temp = CSVDataParser.Instance.GetKoreanName("TroopsAdvice", "TPADV_NAME", t_AdviceTID);
                    if( string.IsNullOrEmpty( t_Temp) == false )
                    {
                        string t_Name   = CSReadOnly.LBL_COLOR_HEX_BASE_RED + t_Temp + CSReadOnly.LBL_COLOR_HEX_QUIT;
                        // The format receives the colored main/sub tag and the red advice name as
                        // its two arguments.
                        t_Desc          = string.Format( CSUtils.GetLocalString("CSG10_16__5"), t_Main, t_Name);
                    }
                }
                else
                {
                    // With no advice TID, the active skill's name is used instead; there is no
                    // empty check on this branch, so an empty name still replaces the fallback
                    // text.
                    string t_Temp = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", t_SKillKeyValue);
                    string t_Name = CSReadOnly.LBL_COLOR_HEX_BASE_RED + t_Temp + CSReadOnly.LBL_COLOR_HEX_QUIT;
                    t_Desc        = string.Format( CSUtils.GetLocalString("CSG10_16__5"), t_Main, t_Name);
                }
                
            }
        }
        return t_Desc;
    }

    //============================================================================
    private string Onxxx_g10_16_1_3_2_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType            = ScriptNameType.StringName;        
        // An empty string is returned when the key is not positive or the position has no skill.
        string t_AdviceDesc     = string.Empty;

        if( a_KeyValue > 0 )
        {
            long t_SKillKeyValue = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_USE_SKILL", a_KeyValue);
            if( t_SKillKeyValue > 0 )
            {

                long t_SkillMain        = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_USE_SKILL_MAIN", a_KeyValue);
                // The main flag is passed through here, so positions with different main flags can
                // resolve to different advice entries for the same skill.
                long t_AdviceTID        = TSingleton<CSDicDataManager>.Instance.GetTroopsAdviceTID(t_SkillMain, t_SKillKeyValue);
                if( t_AdviceTID > 0 )
                {
                    t_AdviceDesc = CSVDataParser.Instance.GetKoreanName("TroopsAdvice", "TPADV_STRING", t_AdviceTID);
                }
                else
                {
                    //스킬기반으로 액티브어드바이스 데이터를 찾을 수 없어서 스킬이 동일한 Index & 레벨이 가장 높은 AdviceTID_ Act를 넣어준다.
                    t_AdviceTID         = TSingleton<CSDicDataManager>.Instance.FindTroopsAdviceSameGroup(t_SKillKeyValue);
                    // The TID from the same-group search is used for the lookup without checking
                    // that it is positive.
                    t_AdviceDesc        = CSVDataParser.Instance.GetKoreanName("TroopsAdvice", "TPADV_STRING", t_AdviceTID);
                }
            }
        }
        
        return t_AdviceDesc;
    }

    //============================================================================
    private string Onxxx_g10_16_2_CenterUI(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // This callback sets no text; it shows or hides the control by changing its widget alpha.
        a_ResultType = ScriptNameType.None;

        // When the key is not positive, the alpha is left as it was.
        if( a_KeyValue > 0 )
        {
            if( TSingleton<CSUIManagerUtils>.Instance.IsAdvicePassiveSkill(a_KeyValue) )
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
            }
        }

        return string.Empty;
    }

    //============================================================================
    private string Onxxx_g10_16_2_1_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    = ScriptNameType.StringName;
        string t_Name   = string.Empty;

        if( m_GridBuilder != null )
        {
            // a_KeyValue is the row index assigned in UpdateGridControls; it is cast to int to
            // read that row's commander TID.
            long t_TID       = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if( t_TID > 0 )
            {
                t_Name = CSCMDBasicInfo.Instance.GetCMDName_BYTID(t_TID);
            }
        }

        return t_Name;
    }

    //============================================================================
    private string Onxxx_g10_16_2_1_1_1_1_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The three description slots differ only in the advice index they pass to the shared
        // method: 0, 1 and 2.
        return Onxxx_g10_16_2_1_1_1_1_2_Desc_Group(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
    }

    //============================================================================
    private string Onxxx_g10_16_2_1_1_1_1_2_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g10_16_2_1_1_1_1_2_Desc_Group(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
    }

    //============================================================================
    private string Onxxx_g10_16_2_1_1_1_1_2_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g10_16_2_1_1_1_1_2_Desc_Group(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
    }

    //============================================================================
    private string Onxxx_g10_16_2_1_1_1_1_2_Desc_Group(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    = ScriptNameType.StringName;
        string t_Desc   = string.Empty;

        if( m_GridBuilder != null )
        {
            long t_TID       = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if( t_TID > 0 )
            {
                // a_Index selects the nth entry of the commander's advice list.
                long t_AdviceTID = GetActiveAdviceTID(t_TID, a_Index);
                if( t_AdviceTID > 0 )
                {
                    t_Desc = CSVDataParser.Instance.GetKoreanName("TroopsAdvice", "TPADV_STRING", t_AdviceTID);
                }
                else if( a_Index == 0)
                {
                    t_Desc = CSUtils.GetLocalString("CSG10_16__4");
                }
            }
        }

        return t_Desc;
    }

    //============================================================================
    private string Onxxx_g10_16_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType    = ScriptNameType.StringName;   
        // Label text for the grid area, fixed and localized.
        return CSUtils.GetLocalString("CSG10_16__3");   
    }

    //============================================================================
    //Index에 해당하는 TroopsAdvice TID 리턴
    private long GetActiveAdviceTID(long a_CommanderTID, long a_Index)
    {   
        long t_AdviceTID = 0;
        List<long> t_ActiveAdvice = TSingleton<CSUIManagerUtils>.Instance.GetAdviceTIDList(a_CommanderTID);
        // The loop returns the element at a_Index when the index is below Count; otherwise
        // t_AdviceTID stays 0. For example, a list of two entries with an index of 2 gives 0, and
        // callers treat that as having no advice.
        for( int i = 0; i < t_ActiveAdvice.Count; ++i )
        {
            if( a_Index == i)
            {
                t_AdviceTID = t_ActiveAdvice[i];
                break;
            }
        }
        return t_AdviceTID;
    }
}
