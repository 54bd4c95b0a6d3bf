/*
 * Shows a confirmation popup for using one guild skill, with its labels filled from the GuildSkill
 * table row given by keyValue. InitUIManager registers text callbacks by control name in
 * SpecialControlHandler and then wires the close and use buttons. Each callback sets resultType to
 * StringName and returns the control's text. On use, the skill id is read from the clicked button
 * and passed to GuildManager.ActUseGuildSkill. If the g1_30 manager is present, its timer for that
 * skill is refreshed and its GuildSkillUseBtn notice cleared, and then this popup is deleted.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvoTra.PlayerData;

// 길드 스킬 팝업
public class CSG1_32 : UIManager2
{
        public CSG1_32()
        { }

        protected override void OnDestroy() 
        {
	        // Cleanup on destroy goes through the base class Release.
	        base.Release();
        }

        protected override void InitUIManager()
        {
	        base.InitUIManager();
	        
	        // Each entry binds a control name to a callback that builds that control's text; the
	        // callbacks that read data use keyValue as the GuildSkill row key.
	        SpecialControlHandler.Add( "g1_32_1_0_0_Label", Onxxx_TitleLabel );
	        
	        SpecialControlHandler.Add( "g1_32_1_2_PriceLabel", Onxxx_g1_31_1_2_PriceLabel );
	        SpecialControlHandler.Add( "g1_32_1_3_Label", Onxxx_g1_31_1_3_Label );
	        SpecialControlHandler.Add( "g1_32_1_4_DescLabel", Onxxx_g1_31_1_4_DescLabel );
	        
	        SpecialControlHandler.Add( "g1_32_1_5_0_Label", Onxxx_UpgradeBtnLabel );
	        SpecialControlHandler.Add( "g1_32_1_6_0_Label", Onxxx_CancelBtnLabel );
	        
	        InitButtonHandler();
        }
        
        void InitButtonHandler()
        {
	        // The close handler takes no argument, while the use handler receives the clicked
	        // GameObject so it can read the skill key from it.
	        EventButtonAdder( "g1_32_1_6_Btn", "OnClick_CloseBtn" );
	        
	        EventButtonAdder_ParamGameObject( "g1_32_1_5_Btn", "OnClick_UseBtn" );
        }

        // 스크립트 레이블 핸들러
        string Onxxx_TitleLabel( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
        {
	        resultType = ScriptNameType.StringName;
	        string textString = string.Empty;

	        
	        // The title is a fixed localized string and does not depend on keyValue.
	        textString = CSUtils.GetLocalString("CSG1_32__1");

	        return textString;
        }
 
	string Onxxx_UpgradeBtnLabel( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
		
		
		textString = CSUtils.GetLocalString("CSG1_32__2");
		
		return textString;
	}
	
	string Onxxx_CancelBtnLabel( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
		
		
		textString = CSUtils.GetLocalString("CSG1_32__3");
		
		return textString;
	}

	string Onxxx_g1_31_1_2_PriceLabel( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		// A key of zero or less skips the table lookup and leaves the label empty.
		if ( keyValue > 0 )
		{
			long reqPres = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", keyValue);
			
			// With GLDSKL_REQ_PRES of 300 the text becomes "300", then a color tag built from
			// COLOR_HEX_GOLD_BRIGHT, then the localized suffix.
			textString += reqPres;
			
			textString += "["+CSReadOnly.COLOR_HEX_GOLD_BRIGHT+"]";
			textString += CSUtils.GetLocalString("CSG1_32__4");
                }
                
		return textString;
	}
	
	string Onxxx_g1_31_1_3_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		if ( keyValue > 0 )
		{
			// The skill name is followed directly by the localized CSG1_32__5 suffix.
			textString = CSVDataParser.Instance.GetKoreanName( "GuildSkill", "GLDSKL_NAME", keyValue);
			
			textString += CSUtils.GetLocalString("CSG1_32__5");
		}
                
		return textString;
	}
	
	string Onxxx_g1_31_1_4_DescLabel( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		if ( keyValue > 0 )
		{
			long lv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", keyValue);
			string desc = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue);
			
			// The result is two lines; a row at level 3 gives "Lv.3" and then "-" plus the
			// description.
			textString = "Lv."+lv;
			textString += "\n-"+desc;
		}
                
		return textString;
	}
	

        void OnClick_CloseBtn()
        {
	        OnBackButton();
        }
        
	void OnClick_UseBtn(GameObject go)
	{
		// The skill key is read from the UIContents on the clicked button, so that button must
		// carry the component.
		UIContents contents = go.GetComponent<UIContents>();
		long keyValue = contents.GetKeyValue();
		
		GuildManager.Instance.ActUseGuildSkill(keyValue);
	
		// The g1_30 refresh runs only when that UI manager exists; it updates the timer for the
		// same skill key that was just used.
		if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_30") == true )
		{
			CSG1_30 g1_30_PopUpManager = (CSG1_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_30");
			
			g1_30_PopUpManager.UpdateSkillTimer(keyValue);

			if( TSingleton<CSNoticeWrapper>.Instance.IsNotice("g1_30", "GuildSkillUseBtn") == true )
			{
				TSingleton<CSNoticeWrapper>.Instance.OnAdd( "g1_30", "GuildSkillUseBtn", false );
			}
		}
		
		// The popup is removed by its own object name after every use, whether or not g1_30 was
		// open.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
	}
}
