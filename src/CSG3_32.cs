/*
 * Drives a commander jewel-slot panel built on UIManager2. InitUIManager binds named controls to
 * handler methods, and each handler turns the commander UID in a_KeyValue into an image name, a
 * display string, or a direct change on the GameObject. Seven slot backgrounds, slot numbers 101
 * to 107, are wired to OnSelectItem. OnMsg2 stores the commander UID in m_SelectUID, which
 * OnSelectItem, RequestSlotOpen and OnUpdateUI read together with m_SelectItemSlot, the one
 * highlighted slot or 0. Clicking an open slot opens the g3_33 and g3_34 panels, the next closed
 * slot starts a paid open request, and a later slot shows a notice; the window slides between
 * m_StartPos and m_EndedPos with input blocked during the tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;
using GameObject = UnityEngine.GameObject;

using LanvoTra.PlayerData;


public class CSG3_32 : UIManager2
{  
	
	/// <summary>
	/// Release comes from the base class; this override does not call base.OnDestroy.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
	}
	
	/// <summary>
	/// Runs base.Reset first, then puts the selection state back to its initial values and snaps
	/// the window to m_StartPos at once, without a tween.
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
		m_SelectItemSlot = 0;

		m_OpenReqSlot = 0;
		m_CurEquipEffectType = EQUIP_EFFECT_TYPE.NONE;
		
		Transform MyGUI = this.GetUIGameObject("g3_32_0_Window");
		if( MyGUI != null )
		{
			MyGUI.localPosition = m_StartPos;
		}
	}

	/// <summary>
	/// Binds each control name to its handler. The header controls reuse handlers named for g3_7
	/// positions. Every jewel control forwards to a shared Jewel_Group method with its slot number,
	/// so slot 1 maps to 101 and slot 7 to 107. Each slot has five control kinds: rarity, icon,
	/// plus, enchant and lock.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add( "g3_32_0_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_0_2_Name", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_2_Name) );
		SpecialControlHandler.Add( "g3_32_0_0_3_Level", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_3_Level) );
		SpecialControlHandler.Add( "g3_32_0_0_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_4_2_Icon) );
		SpecialControlHandler.Add( "g3_32_0_0_5_0_Grade", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_5_1_Grade) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_1_0_Name", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_1_1_Name) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_1_1_Value", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_1_2_Value) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_2_0_Name", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_2_1_Name) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_2_1_Value", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_2_2_Value) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_3_0_Name", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_3_1_Name) );
		SpecialControlHandler.Add( "g3_32_0_0_6_0_3_1_Value", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_6_1_3_2_Value) );
		SpecialControlHandler.Add( "g3_32_0_0_7_0_Icon", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_9_1_Icon) ); // 7->9
		SpecialControlHandler.Add( "g3_32_0_0_8_EnchantLV", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_10_EnchantLV) ); // 8->10
		SpecialControlHandler.Add( "g3_32_0_0_9_Slider", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_11_Slider) ); // 9->11
		SpecialControlHandler.Add( "g3_32_0_0_9_2_Thumb", new ProcessSpecialControlFn(Onxxx_g3_7_1_1_1_11_1_Thumb) ); // 9->11


		// 보석 슬롯 1
		SpecialControlHandler.Add( "g3_32_0_1_1_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_1_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_2_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_2_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_3_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_3_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_4_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_4_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_5_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_5_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_6_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_6_0_0_Rarity) );
		SpecialControlHandler.Add( "g3_32_0_1_7_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_7_0_0_Rarity) );
		
		SpecialControlHandler.Add( "g3_32_0_1_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_1_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_2_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_2_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_3_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_3_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_4_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_4_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_5_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_5_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_6_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_6_0_1_Icon) );
		SpecialControlHandler.Add( "g3_32_0_1_7_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_7_0_1_Icon) );
		
		SpecialControlHandler.Add( "g3_32_0_1_1_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_1_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_2_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_2_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_3_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_3_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_4_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_4_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_5_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_5_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_6_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_6_0_2_Plus) );
		SpecialControlHandler.Add( "g3_32_0_1_7_0_2_Plus", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_7_0_2_Plus) );
		
		SpecialControlHandler.Add( "g3_32_0_1_1_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_1_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_2_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_2_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_3_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_3_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_4_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_4_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_5_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_5_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_6_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_6_0_4_Enchant) );
		SpecialControlHandler.Add( "g3_32_0_1_7_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_7_0_4_Enchant) );
		
		SpecialControlHandler.Add( "g3_32_0_1_1_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_1_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_2_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_2_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_3_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_3_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_4_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_4_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_5_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_5_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_6_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_6_0_5_Lock) );
		SpecialControlHandler.Add( "g3_32_0_1_7_0_5_Lock", new ProcessSpecialControlFn(Onxxx_g3_32_0_1_7_0_5_Lock) );


		// Buttons are registered after the special controls. Each background passes its own slot
		// number, 101 to 107, as the click parameter.
		InitButtonHandler();
	}

	/// <summary>
	/// Back is forwarded to the g3_7 manager, which closes itself, instead of closing this panel
	/// directly. If no g3_7 manager is returned, nothing happens.
	/// </summary>
	public override void OnBackButton()
	{
		CSG3_7 MyUI = ((CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7"));
		if( MyUI != null )
		{
			MyUI.OnCloseUI();
		}
		
	}
	
	/// <summary>
	/// On an open-window message the previous highlight is cleared before anything else.
	/// m_SelectUID is then overwritten with a_KeyValue for every message ID, not only the open
	/// message. So any message that reaches here changes which commander OnSelectItem,
	/// RequestSlotOpen and OnUpdateUI act on.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par )
	{
		if( a_MessageID == UIMessage.MSG_OPEN_WINDOW )
		{
			this.OnResetUI();
		}

		m_SelectUID = a_KeyValue;
		
		base.OnMsg2( a_Name, a_MessageID, a_KeyName,  a_KeyValue, a_Par );
	}
	
	
	/// <summary>
	/// The long parameter 101 to 107 is the jewel slot number used throughout this class;
	/// GetIndexJewelSlot turns it into index 0 to 6.
	/// </summary>
	protected void InitButtonHandler()
	{		
		EventButtonAdder( "g3_32_0_1_1_0_BG", "OnClick_Jewel_Group_BG", 101L );
		EventButtonAdder( "g3_32_0_1_2_0_BG", "OnClick_Jewel_Group_BG", 102L );
		EventButtonAdder( "g3_32_0_1_3_0_BG", "OnClick_Jewel_Group_BG", 103L );
		EventButtonAdder( "g3_32_0_1_4_0_BG", "OnClick_Jewel_Group_BG", 104L );
		EventButtonAdder( "g3_32_0_1_5_0_BG", "OnClick_Jewel_Group_BG", 105L );
		EventButtonAdder( "g3_32_0_1_6_0_BG", "OnClick_Jewel_Group_BG", 106L );
		EventButtonAdder( "g3_32_0_1_7_0_BG", "OnClick_Jewel_Group_BG", 107L );
	}
	
	/// <summary>
	/// Also called from Update with the currently selected slot, which toggles that selection off.
	/// </summary>
	private void OnClick_Jewel_Group_BG( int a_Slot )
	{
		this.OnSelectItem( a_Slot );
	}
	
	
	
	
	private string Onxxx_g3_7_1_1_1_0_BG( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = CSReadOnly.DEF_NAME_UI_1326;
		if( a_KeyValue > 0L )
		{			
			long CurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade( a_KeyValue );
			long HighGrade = CSCMDBasicInfo.Instance.GetCMDHighGrade();
			if( CurGrade < HighGrade )
			{
				DefaultIcon = CSReadOnly.DEF_NAME_UI_1354;
			}
			else
			{
				DefaultIcon = CSReadOnly.DEF_NAME_UI_1355;
			}
		}
		return DefaultIcon;
	}
	
	/// <summary>
	/// Each header handler treats a_KeyValue as a commander UID and returns empty for zero or
	/// negative keys. a_ResultType tells the caller whether the returned string is a sprite name or
	/// display text.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			DefaultIcon = CSCMDBasicInfo.Instance.GetCMDIllustrationName( a_KeyValue );
		}		
		return DefaultIcon;
	}
	
	private string Onxxx_g3_7_1_1_1_2_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			DefaultIcon = CSCMDBasicInfo.Instance.GetCMDName( a_KeyValue );
		}		
		return DefaultIcon;
	}
	
	/// <summary>
	/// Produces text such as "Lv.3/10" for level 3 of a maximum of 10. A level of 0 or below leaves
	/// the label empty, even when the key is valid.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_3_Level( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			long CurLevel = CSCMDBasicInfo.Instance.GetCMDLevel( a_KeyValue );
			long MaxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel( a_KeyValue );
			if( CurLevel > 0L )
			{
				DefaultIcon = "Lv." + CurLevel.ToString() + "/" + MaxLevel.ToString();
			}
		}		
		return DefaultIcon;
	}
	
	private string Onxxx_g3_7_1_1_1_4_1_Type( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{			
			long MosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID( a_KeyValue );
			if( MosTID > 0L )
			{
				DefaultIcon = CSVDataParser.Instance.GetKoreanName( "Mos", "MOS_TYPE_STRING", MosTID );
			}			
		}
		return DefaultIcon;
	}
	
	
	/// <summary>
	/// Follows the same pattern as the illustration icon, returning the commander's MOS icon sprite
	/// name, or empty for a non-positive key.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_4_2_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = string.Empty;
		
		if( a_KeyValue > 0L )
		{			
			DefaultIcon = CSCMDBasicInfo.Instance.GetCMDMOSIcon( a_KeyValue );
		}
		return DefaultIcon;
	}
	
	/// <summary>
	/// Returns no value for the caller to apply. The grade grid on a_GO is rebuilt directly, and
	/// only while that object is active in the hierarchy.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_5_1_Grade( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;
		
		if( a_GO.activeInHierarchy == true )
		{
			TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid( a_GO, a_KeyValue );
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Label text comes from the localisation table by key. The paired Value handler that follows
	/// supplies the matching number.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_6_1_1_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;
	
		return CSUtils.GetLocalString( "CSG3_7__1" );
	}
	
	/// <summary>
	/// Reads one commander variable by its numeric key and prints it as a plain integer. A missing
	/// commander gives an empty label. The two sibling Value handlers differ only in the key they
	/// read.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_6_1_1_2_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				long CurStr = MyCmd.GetVarValue( 106L );
				DefaultIcon = CurStr.ToString();
			}			
		}
		return DefaultIcon;
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_2_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString( "CSG3_7__2" );
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_2_2_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				long CurStr = MyCmd.GetVarValue( 108L );
				DefaultIcon = CurStr.ToString();
			}			
		}
		return DefaultIcon;
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_3_1_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString( "CSG3_7__3" );
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_3_2_Value( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				long CurStr = MyCmd.GetVarValue( 107L );
				DefaultIcon = CurStr.ToString();
			}			
		}
		return DefaultIcon;
	}
	
	/// <summary>
	/// Tooltip events on a_GO are removed on every refresh, before any other check. The widget is
	/// then enabled only when the current enchant level has reached or passed the maximum. With a
	/// non-positive key, or no UIWidget, the widget keeps its previous enabled state.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_9_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;
		
		TSingleton<CSTooltipManager>.Instance.OnDelEvent( a_GO );
		
		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{
			UIWidget MyIconWidget = a_GO.GetComponent<UIWidget>();
			if( MyIconWidget )
			{
				long CurLevel = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV( a_KeyValue );
				long MaxEnchantLevel = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
				if( CurLevel >= MaxEnchantLevel )
				{			
					MyIconWidget.enabled = true;
				}
				else
				{
					MyIconWidget.enabled = false;
				}
			}			
		}
		return DefaultIcon;
	}
	
	/// <summary>
	/// Returns the sprite for the commander's current enchant level. Level 0 returns empty, so no
	/// enchant image is set.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_10_EnchantLV( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{
			long CurLevel = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV( a_KeyValue );
			if( CurLevel > 0L )
			{
				DefaultIcon = CSCMDBasicInfo.Instance.GetCMDEnchantIcon( CurLevel );
			}			
		}
		return DefaultIcon;
	}
	
	/// <summary>
	/// Fill is 1.0 at or above max level; otherwise it is CurEXP / ReqEXP. A ReqEXP of 0 or less
	/// leaves the slider value unchanged, which also avoids dividing by zero.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_11_Slider( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;
		
		if( a_KeyValue > 0L )
		{			
			UISlider MySlider = a_GO.GetComponent<UISlider>();
			if( MySlider != null )
			{
				long CurLevel = CSCMDBasicInfo.Instance.GetCMDLevel( a_KeyValue );
				long CurMaxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel( a_KeyValue );
				if( CurLevel >=  CurMaxLevel )
				{
					MySlider.value = 1.0f;
				}
				else
				{
					long CurEXP = CSCMDBasicInfo.Instance.GetCMDCurEXP( a_KeyValue );
					long ReqEXP = CSCMDBasicInfo.Instance.GetCMDReqEXP( a_KeyValue );
					if( ReqEXP > 0L )
					{
						// Both operands are cast to float before dividing, so 250 and 1000 give
						// 0.25 rather than integer 0.
						MySlider.value = (float)( CurEXP ) / (float)( ReqEXP );						
					}
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Mirrors the slider's branches as text: "MAX" at max level, otherwise for example
	/// "1,250/2,000". N0 applies group separators from the current culture. A ReqEXP of 0 or less
	/// gives empty text.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_11_1_Thumb( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		if( a_KeyValue > 0L )
		{						
			long CurLevel = CSCMDBasicInfo.Instance.GetCMDLevel( a_KeyValue );
			long CurMaxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel( a_KeyValue );
			if( CurLevel >=  CurMaxLevel )
			{
				DefaultIcon = "MAX";
			}
			else
			{
				long CurEXP = CSCMDBasicInfo.Instance.GetCMDCurEXP( a_KeyValue );
				long ReqEXP = CSCMDBasicInfo.Instance.GetCMDReqEXP( a_KeyValue );
				if( ReqEXP > 0L )
				{
					DefaultIcon = string.Format( "{0:N0}/{1:N0}", CurEXP, ReqEXP );
				}
			}
		}		
		return DefaultIcon;
	}
	
	
	// 보석 슬롯 1 Start
	private string Onxxx_g3_32_0_1_1_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		// Each per-slot wrapper below fixes its slot number, 101 for the first through 107 for the
		// seventh, and forwards everything else unchanged to the shared handler. The icon, plus,
		// enchant and lock wrappers follow the same pattern.
		return Onxxx_Jewel_Group_Rarity( a_GO, 101L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_2_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 102L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_3_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 103L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_4_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 104L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_5_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 105L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_6_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 106L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_7_0_0_Rarity( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Rarity( a_GO, 107L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	/// <summary>
	/// Returns the grade background sprite of the item equipped in a_Slot, looked up by the item's
	/// TID. The result is empty when the key, the commander or the item is missing.
	/// </summary>
	private string Onxxx_Jewel_Group_Rarity( GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = string.Empty;
		
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				if( IsExceptItemSlot( a_Slot ) == false )
				{
					ItemComponent MyItem = MyCmd.GetItemBySlot( a_Slot );
					if( MyItem != null )
					{
						DefaultIcon = CSItemBasicInfo.Instance.GetItemGradeBGNameTID( MyItem.GetItemTID() );
					}
				}
			}			
		}		
		return DefaultIcon;
	}
	
	
	private string Onxxx_g3_32_0_1_1_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 101L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_2_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 102L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_3_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 103L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_4_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 104L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_5_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 105L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_6_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 106L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_7_0_1_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Icon( a_GO, 107L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	/// <summary>
	/// Starts from a per-slot placeholder sprite chosen by a_Slot - 101, so slot 103 uses case 2; a
	/// slot outside 101 to 107 starts empty. When the commander has an item in the slot, that
	/// item's own icon replaces the placeholder.
	/// </summary>
	private string Onxxx_Jewel_Group_Icon( GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = string.Empty;
		
		if( a_Slot >= 101L && a_Slot <= 107L )
		{
			switch( a_Slot - 101L )
			{
			case 0:	DefaultIcon	= "CommanderJewelry_1029";	break;
			case 2:	DefaultIcon	= "CommanderJewelry_1033";	break;
			case 1:	DefaultIcon	= "CommanderJewelry_1031";	break;
			case 3:	DefaultIcon	= "CommanderJewelry_1034";	break;
			case 4:	DefaultIcon	= "CommanderJewelry_1030";	break;
			case 5:	DefaultIcon	= "CommanderJewelry_1032";	break;
			case 6:	DefaultIcon	= "CommanderJewelry_1035";	break;
			}
		}
			
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				if( IsExceptItemSlot( a_Slot ) == true )
				{
					DefaultIcon = CSReadOnly.DEF_NAME_UI_1279;
				}
				else
				{
					ItemComponent MyItem = MyCmd.GetItemBySlot( a_Slot );
					if( MyItem != null )
					{
						// The icon lookup uses the item UID, while the rarity background uses the
						// item TID.
						DefaultIcon = CSItemBasicInfo.Instance.GetItemIconName( MyItem.GetItemUID() );
					}
				}				
			}			
		}		
		return DefaultIcon;
	}
	
	private string Onxxx_g3_32_0_1_1_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 101L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_2_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 102L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_3_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 103L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_4_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 104L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_5_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 105L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_6_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 106L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_7_0_2_Plus( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Plus( a_GO, 107L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	/// <summary>
	/// Hides the plus marker first, so every refresh starts from hidden. It is shown only when the
	/// slot is open, nothing is equipped there, and the player nation reports an equipable item for
	/// this commander and slot. Example: with an open count of 2, slots 101 to 103 (index 0 to 2)
	/// can show it and 104 cannot.
	/// </summary>
	private string Onxxx_Jewel_Group_Plus( GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;

		string DefaultIcon = string.Empty;
		
		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( a_GO, 0.0f );
		
		if( a_KeyValue > 0L )
		{
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				long CmdJewelSlotOpenCount = CSCMDBasicInfo.Instance.GetCMDJewelOpenCount( a_KeyValue );
				// Index runs 0 to 6, so the first slot passes the open check for any open count of
				// 0 or more.
				long JewelIndex = GetIndexJewelSlot( a_Slot );
				if( CmdJewelSlotOpenCount >= JewelIndex ) // 슬롯 개방된 보석인지 체크
				{
					if( MyCmd.IsAlreadyEquipInSlot( a_Slot ) == false && CSPlayer.Instance.GetPlayerNation().IsHaveEquipableBySlot( a_KeyValue, a_Slot ) )
					{
						TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( a_GO, 1.0f );
					}		
				}
			}		
		}		
		return DefaultIcon;
	}
	
	
	private string Onxxx_g3_32_0_1_1_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 101L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_2_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 102L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_3_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 103L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_4_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 104L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_5_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 105L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_6_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 106L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_7_0_4_Enchant( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Enchant( a_GO, 107L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	/// <summary>
	/// Shows "+N" for the equipped item's enchant level, for example 7 gives "+7" and 1200 gives
	/// "+1,200" under N0 grouping. A level of 0, or an empty slot, gives empty text.
	/// </summary>
	private string Onxxx_Jewel_Group_Enchant( GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.StringName;

		string DefaultIcon = string.Empty;
		
		if( a_KeyValue > 0L )
		{						
			Commander MyCmd = CSPlayer.Instance.GetCommander( a_KeyValue );
			if( MyCmd != null )
			{
				ItemComponent MyItem = MyCmd.GetItemBySlot( a_Slot );
				if( MyItem != null )
				{
					long CurLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV( MyItem.GetItemUID() );
					if( CurLevel > 0L )
					{
						DefaultIcon = string.Format( "+{0:N0}", CurLevel );
					}
				}
			}			
		}		
		return DefaultIcon;
	}
	
	
	private string Onxxx_g3_32_0_1_1_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 101L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_2_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 102L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_3_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 103L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_4_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 104L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_5_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 105L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_6_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 106L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	private string Onxxx_g3_32_0_1_7_0_5_Lock( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		return Onxxx_Jewel_Group_Lock( a_GO, 107L, a_KeyName, a_KeyValue, out a_ResultType, a_Par );
	}
	
	/// <summary>
	/// Picks the lock sprite by comparing the open count plus one with the slot index. With an open
	/// count of 2 the threshold is 3: slot 104 (index 3) equals it and gets the next-to-open
	/// sprite. Slots 105 to 107 (index 4 to 6) exceed it and get the other sprite, and 101 to 103
	/// return empty. These boundaries match OnSelectItem and the plus handler.
	/// </summary>
	private string Onxxx_Jewel_Group_Lock( GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;

		string DefaultIcon = string.Empty;
		
		if( a_KeyValue > 0L )
		{
			long CmdJewelSlotOpenCount = CSCMDBasicInfo.Instance.GetCMDJewelOpenCount( a_KeyValue ); 
			if( CmdJewelSlotOpenCount + 1L < GetIndexJewelSlot( a_Slot ) )
			{
				DefaultIcon = "CommanderJewelry_1040";
			}
			else if( CmdJewelSlotOpenCount + 1L == GetIndexJewelSlot( a_Slot ) )
			{
				DefaultIcon = "CommanderJewelry_1039";
			}
		}		
		return DefaultIcon;
	}
	// 보석 슬롯 1 End
	
	
	private bool IsExceptItemType( long a_Type )
	{
		bool IsExcept = false;
		
		return IsExcept;
	}
	
	private bool IsExceptItemSlot( long a_Slot )
	{
		bool IsExcept = false;
		
		return IsExcept;
	}
	
	/// <summary>
	/// Routes a slot click by comparing CmdJewelSlotCount, the open count plus one, with the slot
	/// index, using the same boundaries as the lock icon. Example with an open count of 2, so
	/// CmdJewelSlotCount is 3: slot 102 (index 1) is open, slot 104 (index 3) is the next to buy,
	/// and slot 106 (index 5) is locked.
	/// </summary>
	private void OnSelectItem( long a_ItemSlot )
	{
		long CurItemSlot = a_ItemSlot;
		
		if( IsExceptItemSlot( CurItemSlot ) == true )
		{
			return;
		}
		
		// Nothing happens until OnMsg2 has stored a commander UID above the initial value.
		if( m_SelectUID <= CSReadOnly.DEF_INIT_VALUE )
		{
			return;
		}
		
		// 사령관 얻기
		Commander MyCmd = CSPlayer.Instance.GetCommander( m_SelectUID );
		
		if( MyCmd == null )					
		{
			return;
		}		
		
		
		// Adding one makes the comparisons below strict: every index below this count is open, and
		// the index equal to it is the next slot to buy.
		long CmdJewelSlotCount = CSCMDBasicInfo.Instance.GetCMDJewelOpenCount( m_SelectUID ) + 1;
		long JewelIndex = GetIndexJewelSlot( a_ItemSlot );	// ex. slot 3 일때 index 2
		
		// An open slot always closes g3_35. A newly clicked slot opens g3_34 for its item, or
		// deletes g3_34 if the slot is empty, and opens g3_33 for the slot. Clicking the
		// highlighted slot again closes both. SetSelectItemState then moves or toggles the
		// highlight to match.
		if( CmdJewelSlotCount > JewelIndex )  // 개방된 보석창일때
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_35" );
			// When Update passes 0 while nothing is selected, index 0 lands in this branch for any
			// open count of 0 or more. The else path then simply closes g3_33 and g3_34.
			if( CurItemSlot != m_SelectItemSlot )
			{
				ItemComponent MyItem = MyCmd.GetItemBySlot( CurItemSlot );
				if( MyItem != null )
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen( "g3_34", CurItemSlot, MyItem.GetItemUID(), false );
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_34" );
				}					
				
				// 보석창
				UIManager2 UI33 = TSingleton<UIPrefabManager>.Instance.UIOpen( "g3_33", true, false );
				if( UI33 != null )
				{
					((CSG3_33)UI33).InitUI( CurItemSlot );
					((CSG3_33)UI33).OnOpenUI();
				}
			}
			else
			{					
				TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_33" );
				TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_34" );
			}
			
			this.SetSelectItemState( CurItemSlot );
		}
		else if( CmdJewelSlotCount == JewelIndex )
		{
			// For the next closed slot, the panels close and any highlight is toggled off before
			// asking to buy it. With enough gold, a confirm message carries the price and the slot
			// index, and m_OpenReqSlot remembers the slot for RequestSlotOpen. The slot itself is
			// not opened here.
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_33" );
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_34" );
			
			if( m_SelectItemSlot != 0 )
			{
				this.SetSelectItemState( m_SelectItemSlot );
			}
			
			long OpenPrice = CSCMDBasicInfo.Instance.GetPriceOpenJewelSlot( m_SelectUID );
			long MyGold = CSPlayer.Instance.GetMyGold();
			
			// Gold exactly equal to the price is enough.
			if( MyGold >= OpenPrice )
			{
				List<long> ParList = new List<long>();
				ParList.Add( OpenPrice );
				ParList.Add( JewelIndex );
				MsgSystem2.Instance.OnMessage( "SYS_JEWEL_SLOT_EXTEND", 0L, 0L, null, ParList, null );
				
				this.m_OpenReqSlot = CurItemSlot;
			}
			else
			{
				MsgSystem2.Instance.OnMessage( "SYS_LACK_GOLDMIX", 0L, 0L, null, null, null );
			}
			
		}
		else	// 잠긴 보석창일때
		{
			// Slots beyond the next openable one only close the panels, clear the highlight and
			// show a notice; m_OpenReqSlot is left as it was.
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_33" );
			TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_34" );
			
			if( m_SelectItemSlot != 0 )
			{
				this.SetSelectItemState( m_SelectItemSlot );
			}
			
			MsgSystem2.Instance.OnMessage( "TEXTBOX_JEWEL_SLOT_AFTER", 0L, 0L, null, null, null );
		}
	}
	
	/// <summary>
	/// Sends the open request for m_SelectUID and the slot saved by the purchase branch of
	/// OnSelectItem. After Reset that slot is 0.
	/// </summary>
	public void RequestSlotOpen()
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_EXTEND_JEWELSLOT_PAR2( m_SelectUID, m_OpenReqSlot );
	}
	
	/// <summary>
	/// Keeps at most one slot highlighted by setting mask alpha. With nothing selected, the new
	/// mask is shown. A different slot hides the old mask and shows the new one. The same slot
	/// hides its mask and clears the selection. Example: select 102, then 105 hides 102's mask and
	/// shows 105's, then 105 again hides it and leaves 0. Passing 0 while nothing is selected keeps
	/// 0, since slot 0 has no mask name.
	/// </summary>
	private void SetSelectItemState( long a_ItemSlot )
	{
		if( m_SelectItemSlot == 0 )
		{
			string MaskName = this.GetControlName( a_ItemSlot );
			if( string.IsNullOrEmpty(MaskName) == false )
			{
				GameObject MyMask = GetGameObject( MaskName );
				if( MyMask != null )
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( MyMask, 1.0f );
				}
			}

			m_SelectItemSlot = a_ItemSlot;
		}
		else if( m_SelectItemSlot != a_ItemSlot )
		{
			string OldMaskName = this.GetControlName( m_SelectItemSlot );
			if( string.IsNullOrEmpty(OldMaskName) == false )
			{
				GameObject MyMask = GetGameObject( OldMaskName );
				if( MyMask != null )
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( MyMask, 0.0f );
				}
			}
			
			string MaskName = this.GetControlName( a_ItemSlot );
			if( string.IsNullOrEmpty(MaskName) == false )
			{
				GameObject MyMask = GetGameObject( MaskName );
				if( MyMask != null )
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( MyMask, 1.0f );
				}
			}

			m_SelectItemSlot = a_ItemSlot;
		}
		else
		{
			string MaskName = this.GetControlName( a_ItemSlot );
			if( string.IsNullOrEmpty(MaskName) == false )
			{
				GameObject MyMask = GetGameObject( MaskName );
				if( MyMask != null )
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( MyMask, 0.0f );
				}
			}

			m_SelectItemSlot = 0;
		}
	}
	
	/// <summary>
	/// Maps slot 101 to 107 to its mask control name. Any other value, including 0, returns empty,
	/// so callers skip the alpha change.
	/// </summary>
	private string GetControlName( long a_ItemSlot )
	{
		string ControlName = string.Empty;
		if( a_ItemSlot >= 101L && a_ItemSlot <= 107L )
		{
			switch( a_ItemSlot - 101L )
			{
			case 0:
				ControlName = "g3_32_0_1_1_0_3_Mask";
				break;

			case 1:	
				ControlName	= "g3_32_0_1_2_0_3_Mask";
				break;

			case 2:	
				ControlName	= "g3_32_0_1_3_0_3_Mask";
				break;

			case 3:	
				ControlName	= "g3_32_0_1_4_0_3_Mask";
				break;

			case 4:	
				ControlName	= "g3_32_0_1_5_0_3_Mask";
				break;

			case 5:	
				ControlName	= "g3_32_0_1_6_0_3_Mask";
				break;

			case 6:	
				ControlName	= "g3_32_0_1_7_0_3_Mask";
				break;
			}
		}
		
		return ControlName;
	}
	
	
	/// <summary>
	/// Turns slot 101 to 107 into index 0 to 6. Any other slot, including 0, also yields 0, the
	/// same index as slot 101.
	/// </summary>
	private long GetIndexJewelSlot( long a_ItemSlot )
	{
		long JewelIndex = 0;
		if( a_ItemSlot >= 101L && a_ItemSlot <= 107L )
		{
			switch( a_ItemSlot - 101L )
			{
			case 0:
				JewelIndex = 0L;
				break;
			
			case 1:	
				JewelIndex = 1L;
				break;
			
			case 2:	
				JewelIndex = 2L;
				break;
			
			case 3:	
				JewelIndex = 3L;
				break;
			
			case 4:	
				JewelIndex = 4L;
				break;
			
			case 5:	
				JewelIndex = 5L;
				break;
			
			case 6:	
				JewelIndex = 6L;
				break;
			}
		}
		
		return JewelIndex;
	}
	
	public long GetSelectedCmdUID()
	{
		return m_SelectUID;
	}
	
	/// <summary>
	/// Reopens g3_34 with the item now in the highlighted slot. With no commander, no selection or
	/// an empty slot it does nothing, and g3_34 is left as it was.
	/// </summary>
	public void OnUpdateUI()
	{
		Commander MyCmd = CSPlayer.Instance.GetCommander( m_SelectUID );
		if( MyCmd != null )
		{
			ItemComponent MyItem = MyCmd.GetItemBySlot( m_SelectItemSlot );
			if( MyItem != null )
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen( "g3_34", m_SelectItemSlot, MyItem.GetItemUID(), false );
			}
		}
	}
	
	/// <summary>
	/// Hides the highlight mask and clears the selection without touching g3_33 or g3_34. When
	/// nothing is selected it does nothing.
	/// </summary>
	public void OnResetUI()
	{
		if( m_SelectItemSlot > 0 )
		{
			string OldMaskName = this.GetControlName( m_SelectItemSlot );
			if( string.IsNullOrEmpty(OldMaskName) == false )
			{
				GameObject MyMask = GetGameObject( OldMaskName );
				if( MyMask != null )
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha( MyMask, 0.0f );
				}
			}
			
			m_SelectItemSlot = 0;
		}
	}
	
	/// <summary>
	/// Places the window at the end position at once; OnOpenAction is the animated variant.
	/// </summary>
	public void OnOpenUI()
	{
		Transform MyGUI = this.GetUIGameObject( "g3_32_0_Window" );
		if( MyGUI != null )
		{
			MyGUI.localPosition = m_EndedPos;
		}
	}
	
	/// <summary>
	/// Slides the window to the end position over 0.3 seconds with linear easing, and input stays
	/// blocked until the tween's completion callback. The move is skipped when the window is
	/// already there, so input is never blocked without a tween to release it.
	/// </summary>
	public void OnOpenAction()
	{
		Transform MyGUI = this.GetUIGameObject( "g3_32_0_Window" );
		if( MyGUI != null && MyGUI.localPosition != m_EndedPos )
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput( true );
			
			float moveTime = 0.3f;
			float delayTime = 0.0f;
			LeanTween.moveLocal( MyGUI.gameObject, m_EndedPos, moveTime ).setDelay(delayTime).setEase( LeanTweenType.linear ).setOnComplete( ()=>{ TSingleton<CSUIManagerUtils>.Instance.PreventInput( false ); } );	
		}
	}
	
	/// <summary>
	/// Clears the selection, then slides back to the start position. Only when the tween completes
	/// is input released and this UI closed and reset by its GameObject name. If the window already
	/// sits at the start position, no tween runs and UIClose and UIReset are not called here.
	/// </summary>
	public void OnCloseAction()
	{
		this.OnResetUI();
		
		Transform MyGUI = this.GetUIGameObject( "g3_32_0_Window" );
		if( MyGUI != null && MyGUI.localPosition != m_StartPos )
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput( true );
						
			float moveTime = 0.3f;
			float delayTime = 0.0f;
			LeanTween.moveLocal( MyGUI.gameObject, m_StartPos, moveTime ).setDelay(delayTime).setEase( LeanTweenType.linear ).setOnComplete( ()=>{ TSingleton<CSUIManagerUtils>.Instance.PreventInput( false ); TSingleton<UIPrefabManager>.Instance.UIClose( this.gameObject.name ); TSingleton<UIPrefabManager>.Instance.UIReset( this.gameObject.name ); } );	
		}		
	}
	
	
	/// <summary>
	/// Polls NGUI's selected object every frame. Selecting a g3_ object that has no UIButton and is
	/// not part of g3_33, g3_34 or g3_35, or selecting g3_1_2_0_BG, acts as a click outside.
	/// OnClick_Jewel_Group_BG then runs with the current slot, which toggles the highlight off and
	/// closes the side panels. The selection is cleared so this fires only once.
	/// </summary>
	public void Update()
	{
		if( UICamera.selectedObject != null )
		{
			GameObject SelectObject = UICamera.selectedObject;
			if( SelectObject.name.Contains("g3_") )
			{
				UIButton MyButton = SelectObject.GetComponent<UIButton>();
				// Unity's object-to-bool conversion: true when the selected object has no UIButton
				// component.
				if( MyButton == false )
				{
					if( SelectObject.name.Contains("g3_34") == false
						&& SelectObject.name.Contains("g3_35") == false
						&& SelectObject.name.Contains("g3_33") == false )
					{
						// The cast narrows the long slot to int; the values 0 and 101 to 107 fit.
						OnClick_Jewel_Group_BG( (int)m_SelectItemSlot );
						
						UICamera.selectedObject = null;
					}
				}
				else
				{
					if( SelectObject.name == "g3_1_2_0_BG" )
					{
						OnClick_Jewel_Group_BG( (int)m_SelectItemSlot );
						
						UICamera.selectedObject = null;
					}
				}
			}
		}
	}
	
	public enum EQUIP_EFFECT_TYPE : int
	{
		NONE	= 0,
		ALL,
		COMPARE,
		EQUIP,
		SELECT,
	}
	
	
	/// <summary>
	/// Commander UID stored by OnMsg2. Values at or below DEF_INIT_VALUE mean no commander, and
	/// OnSelectItem returns early.
	/// </summary>
	private long m_SelectUID 		= CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// Highlighted slot number, 101 to 107, or 0 for none. SetSelectItemState and OnResetUI keep
	/// the mask alpha in step with it.
	/// </summary>
	private long m_SelectItemSlot 	= 0;
	
	/// <summary>
	/// Slot chosen for purchase in OnSelectItem and sent by RequestSlotOpen.
	/// </summary>
	private long m_OpenReqSlot 		= 0;
	private EQUIP_EFFECT_TYPE m_CurEquipEffectType = EQUIP_EFFECT_TYPE.NONE;

	
	/// <summary>
	/// Local position used by Reset and as the target of the close slide.
	/// </summary>
	private Vector3 m_StartPos 								= new Vector3( -1000.0f, 0.0f, 0.0f );
	/// <summary>
	/// Local position used by OnOpenUI and as the target of the open slide. OnOpenAction and
	/// OnCloseAction compare the window's position against these exactly to decide whether to
	/// tween.
	/// </summary>
	private Vector3 m_EndedPos 								= new Vector3( -214.0f, 0.0f, 0.0f );
}
