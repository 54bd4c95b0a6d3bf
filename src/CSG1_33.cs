/*
 * Shows a guild skill popup that sets the current level's name and description beside those of the
 * next level, which is read from row keyValue+1. It also builds two requirement lines for that
 * next row. These compare the guild's GLD_VOTE_PRES and GLD_CUR_FUND values with its
 * GLDSKL_LV_VALUE and GLDSKL_COST_VALUE, and color each line by whether the requirement is met.
 * InitUI places the popup near the last UI event position, offset toward the screen centre, and
 * then keeps it inside the first UIRoot's height. Tapping the background closes it through
 * UIClose.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using LanvoTra.PlayerData;

// 길드 스킬 체크 팝업
public class CSG1_33 : UIManager2
{
        public CSG1_33()
        { }

        protected override void OnDestroy() 
        {
	        base.Release();
        }

        protected override void InitUIManager()
        {
	        base.InitUIManager();
	        
	        SpecialControlHandler.Add( "g1_33_0_1_0_Name", Onxxx_g1_33_0_1_0_Name );
	        SpecialControlHandler.Add( "g1_33_0_1_1_Desc", Onxxx_g1_33_0_1_1_Desc );
	        SpecialControlHandler.Add( "g1_33_0_1_2_Label", Onxxx_g1_33_0_1_2_Label );
	        
	        SpecialControlHandler.Add( "g1_33_0_2_0_Name", Onxxx_g1_33_0_2_0_Name );
	        SpecialControlHandler.Add( "g1_33_0_2_1_Desc", Onxxx_g1_33_0_2_1_Desc );
	        SpecialControlHandler.Add( "g1_33_0_2_2_Label", Onxxx_g1_33_0_2_2_Label );
	        
	        SpecialControlHandler.Add( "g1_33_0_3_0_Label", Onxxx_g1_33_0_3_0_Label );
	        SpecialControlHandler.Add( "g1_33_0_3_1_Label", Onxxx_g1_33_0_3_1_Label );
	        
	        InitButtonHandler();
        }
        
        void InitButtonHandler()
        {
	        // The background itself is the close button, so a tap anywhere on it dismisses the
	        // popup.
	        EventButtonAdder( "g1_33_0_BG", "OnClick_CloseBtn" );
        }
        
        void OnClick_CloseBtn()
        {
		TSingleton<UIPrefabManager>.Instance.UIClose( gameObject.name );
        }
	        
        // 스크립트 레이블 핸들러
        #region -g1_33_0_1_Label-
        
	string Onxxx_g1_33_0_1_0_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		// Keys of zero or less return an empty name without a table lookup.
		if ( keyValue > 0 )
		{
			textString = CSVDataParser.Instance.GetKoreanName( "GuildSkill", "GLDSKL_NAME", keyValue);
		}
                
		return textString;
	}
	
	string Onxxx_g1_33_0_1_1_Desc( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		if ( keyValue > 0 )
		{
			textString = CSVDataParser.Instance.GetKoreanName( "GuildSkill", "GLDSKL_DESC", keyValue);
		}
                
		return textString;
	}

	string Onxxx_g1_33_0_1_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;

		textString = CSUtils.GetLocalString("CSG1_33__1");
        
		return textString;
	}
	
        #endregion

	string Onxxx_g1_33_0_2_0_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		if ( keyValue > 0 )
		{
			// The next level comes from the following row; when that lookup yields null or empty,
			// the localized CSG1_33__5 text is shown instead.
			textString = CSVDataParser.Instance.GetKoreanName( "GuildSkill", "GLDSKL_NAME", keyValue+1);
			if ( string.IsNullOrEmpty(textString) == true )
			{
				textString = CSUtils.GetLocalString("CSG1_33__5");
			}
		}
                
		return textString;
	}
	
	string Onxxx_g1_33_0_2_1_Desc( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;
        
		if ( keyValue > 0 )
		{
			// Unlike the next-level name, the next-level description has no fallback and stays as
			// returned.
			textString = CSVDataParser.Instance.GetKoreanName( "GuildSkill", "GLDSKL_DESC", keyValue+1);
		}
                
		return textString;
	}
	
	string Onxxx_g1_33_0_2_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string textString = string.Empty;

		textString = CSUtils.GetLocalString("CSG1_33__2");
        
		return textString;
	}
	
	string Onxxx_g1_33_0_3_0_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		StringBuilder sbName = new StringBuilder();
		
		if ( keyValue > 0 )
		{
			// The requirement is read from the next row, and values at or below zero are treated
			// as 0.
			long lvValue = CSVDataParser.Instance.GetCSVIntData( "GuildSkill", "GLDSKL_LV_VALUE", keyValue+1);
			
			long votePres = 0;
			if( lvValue <= 0 )
			{
				lvValue = 0;
			}
			
			// If the player's guild is not found, votePres stays 0; so with lvValue 500 the line
			// takes the second color.
			long guild_id = CSPlayer.Instance.Get_GuildID_Me();
			Guild guildData = GuildManager.Instance.Find_Guild( guild_id );
			if ( guildData != null )
			{
				votePres = guildData.GetVarValue( (long)eGuildVar.GLD_VOTE_PRES );
			}
			
			// The text is wrapped in a color tag and closed with "[-]"; with lvValue 500 it reads
			// "[" plus color, "]", the localized label, "500", "[-]".
			sbName.Append("[");
			if ( votePres >= lvValue )
			{
				sbName.Append( "63F20CFF" );
			}
			else
			{
				sbName.Append( "D91C1CFF" );
			}
			sbName.Append("]");
			
			sbName.Append( CSUtils.GetLocalString("CSG1_33__3") );
			sbName.Append( lvValue );
			sbName.Append("[-]");
		}
            
		return sbName.ToString();
	}
	
	string Onxxx_g1_33_0_3_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		StringBuilder sbName = new StringBuilder();
		
		if ( keyValue > 0 )
		{
			// Same pattern for funds: a cost of 1200 against a current fund of 1000 picks
			// COLOR_HEX_RED_BRIGHT, and a fund of 1200 or more picks COLOR_HEX_GREEN_BRIGHT.
			long costValue = CSVDataParser.Instance.GetCSVIntData( "GuildSkill", "GLDSKL_COST_VALUE", keyValue+1);
			
			long curFund = 0;
			if( costValue <= 0 )
			{
				costValue = 0;
			}
			
			long guild_id = CSPlayer.Instance.Get_GuildID_Me();
			Guild guildData = GuildManager.Instance.Find_Guild( guild_id );
			if ( guildData != null )
			{
				curFund = guildData.GetVarValue( (long)eGuildVar.GLD_CUR_FUND );
			}
			
			sbName.Append("[");
			if ( curFund >= costValue )
			{
				sbName.Append( CSReadOnly.COLOR_HEX_GREEN_BRIGHT );
			}
			else
			{
				sbName.Append( CSReadOnly.COLOR_HEX_RED_BRIGHT );
			}
			sbName.Append("]");
			
			sbName.Append( CSUtils.GetLocalString("CSG1_33__4") );
			sbName.Append( costValue );
			sbName.Append("[-]");
		}
            
		return sbName.ToString();
	}
	
	
	/// <summary>
	/// Needs the g1_33_0_UI and g1_33_0_0_BG controls and uses UICamera.lastEventPosition, so it is
	/// meant to run right after the tapping event that opened the popup.
	/// </summary>
	public void InitUI()
	{
	        // 윈도우 계산
	        //--------------------------------------------------------------------------
	        Camera nguiCam = null;
	        // The variable always starts null here, so the camera is always looked up from this
	        // object's layer.
	        if (nguiCam == null)
	        {
	            nguiCam = NGUITools.FindCameraForLayer(this.gameObject.layer);
	        }
	        
	        
	        Vector2 pos = UICamera.lastEventPosition;
	        Transform go = this.GetUIGameObject("g1_33_0_UI");
	        Transform tooltipBG = this.GetUIGameObject("g1_33_0_0_BG");
	        
	        UISprite BGSprite = tooltipBG.GetComponent<UISprite>();
	        float xMargin = BGSprite.width / 2f;
	        float yMargin = BGSprite.height / 2f;
	        float maigin = 15f;
		float yPos = tooltipBG.localPosition.y;

	        // Pixel coordinates become clamped viewport fractions; a tap at (960, 270) on a
	        // 1920x1080 screen gives (0.5, 0.25).
	        pos.x = Mathf.Clamp01(pos.x / Screen.width);
	        pos.y = Mathf.Clamp01(pos.y / Screen.height);
	        go.position = nguiCam.ViewportToWorldPoint(pos);
	        // Re-reading localPosition puts the tap point in the parent's local units, where the
	        // sprite-size offsets are applied.
	        pos = go.localPosition;
		// The popup shifts toward the centre by half the background width plus 15; with width 400
		// a point at x -300 moves to -85.
		if (pos.x < 0f)
		{
			pos.x += xMargin + maigin;
		}
		else
		{
			pos.x -= xMargin + maigin;
		}
		
		// The vertical shift also subtracts the background's own local y, so the sprite rather
		// than its parent lands beside the tap.
		if (pos.y < 0f)
		{
			pos.y += yMargin + maigin - yPos;
		}
		else
		{
			pos.y -= yMargin + maigin + yPos;
		}

	        // 반올림
	        pos.x = Mathf.Round(pos.x);
	        // Rounding keeps the popup on whole units.
	        pos.y = Mathf.Round(pos.y);
	        
	        //--------------------------------------------------------------------------

	        go.localPosition = pos;

		// 팝업이 뷰포트 주변으로 벗어나지 않도록 보정
		if (UIRoot.list.Count > 0)
		{
		        float y2 = UIRoot.list[0].activeHeight / 2;  
		        float x2 = UIRoot.list[0].manualWidth / 2;

			// h is the background's top edge; if it exceeds half the active height, the popup
			// moves down by the excess, so with h 600 and y2 540 it drops 60.
			float h = pos.y + (BGSprite.height / 2) + yPos;
			if (h > y2)
			{
				pos.y -= h - y2;
			}
				
			// l measures the bottom edge from the screen bottom, and a value of zero or below
			// pushes the popup up by that amount.
			float l = pos.y - (BGSprite.height / 2) + yPos + y2;
			if (l <= 0)
			{
				pos.y += -l;
			}

			// Only the vertical position is corrected here; x keeps the value computed above.
			go.localPosition = pos;
		}
	}
}
