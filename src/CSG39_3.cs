/*
 * Shows the result popup for one item instance chosen through OnSelectUI, which stores the item
 * UID and count that every display handler reads. Each bound handler fills its widget only when
 * the UID is positive and otherwise blanks or hides it: the info panel, rarity background, name,
 * icon, grade sprites and a stat line. Showing the info panel also plays a firework sound and
 * effect. The effect is kept so that a click on the background can destroy it before the UI
 * deletes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG39_3 : UIManager2
{
	/// <summary>
	/// Item instance ID, where zero means nothing is selected; it is set only by OnSelectUI, so the
	/// handlers show nothing until that call has run.
	/// </summary>
	private long m_ItemUID = 0;
	/// <summary>
	/// Quantity, shown as currency text for material items only.
	/// </summary>
	private long m_ItemCount = 0;
	/// <summary>
	/// Effect spawned by the info handler and destroyed when the background is clicked.
	/// </summary>
	private GameObject m_EffectGO = null;

	public CSG39_3()
	{

	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Script Binding
		SpecialControlHandler.Add("g39_3_1_1_Info", Onxxx_g39_3_1_1_Info);
		SpecialControlHandler.Add("g39_3_1_1_0_RarityBG", Onxxx_g39_3_1_1_0_RarityBG);
		SpecialControlHandler.Add("g39_3_1_1_1_Name", Onxxx_g39_3_1_1_1_Name);
		SpecialControlHandler.Add("g39_3_1_1_2_Icon", Onxxx_g39_3_1_1_2_Icon);
		SpecialControlHandler.Add("g39_3_1_1_3_Grade", Onxxx_g39_3_1_1_3_Grade);
		SpecialControlHandler.Add("g39_3_1_1_4_Stat", Onxxx_g39_3_1_1_4_Stat);

		InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g39_3_0_BG", "OnClick_g39_3_0_BG");
	}

	void OnClick_g39_3_0_BG()
	{
		// The reference is set only after the info handler has run with a selected item, so it can
		// still be null here.
		if (m_EffectGO != null)
			Destroy(m_EffectGO);

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	string Onxxx_g39_3_1_1_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The result type is None because this handler only sets the widget's alpha and starts the
		// sound and effect, returning no text.
		a_ResultType = ScriptNameType.None;

		if (m_ItemUID > 0)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1");
			// Each run with a selected item plays the sound again and spawns a new effect at the
			// widget's origin, replacing the stored reference.
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework", Vector3.zero, a_GO.transform);
		}
		else
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);

		return string.Empty;
	}

	string Onxxx_g39_3_1_1_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retFileName = string.Empty;

		if (m_ItemUID > 0)
		{
			retFileName = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_ItemUID);
		}

		return retFileName;
	}

	string Onxxx_g39_3_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retValue = string.Empty;

		if (m_ItemUID > 0)
		{
			retValue = CSItemBasicInfo.Instance.GetItemName(m_ItemUID);
		}

		return retValue;
	}

	string Onxxx_g39_3_1_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retFileName = string.Empty;

		if (m_ItemUID > 0)
		{
			retFileName = CSItemBasicInfo.Instance.GetItemIconName(m_ItemUID);
		}

		return retFileName;
	}

	string Onxxx_g39_3_1_1_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (m_ItemUID > 0)
		{
			UIGrid gridControl = a_GO.GetComponent<UIGrid>();
			if (gridControl != null)
			{	
				long itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(m_ItemUID);
				long itemAwake = CSItemBasicInfo.Instance.GetItemAwakening(m_ItemUID);

				// Sets the grid spacing, fills the grid with sprites for the current grade and
				// awakening, then asks the grid to reposition them; with no selection, the
				// existing grid sprites are removed instead.
				gridControl.cellWidth = 10.0f;
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, itemGrade, itemGrade, itemAwake, new Vector2(16, 16), 14);
				gridControl.repositionNow = true;
			}
		}
		else
			TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

		return string.Empty;
	}

	string Onxxx_g39_3_1_1_4_Stat(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retValue = string.Empty;

		if (m_ItemUID > 0)
		{
			long itemType = CSItemBasicInfo.Instance.GetItemType(m_ItemUID);
			bool result = CSItemBasicInfo.Instance.IsMaterialType(itemType);
			// Materials show the stored count as currency text. Other items show "ability name :
			// value", where the value is computed for the current enchant level and comes back
			// through the first out parameter of GetItemBaseAbilityValue.
			if (result == true)
			{
				retValue = CSUtils.Instance.GetString_Currency(m_ItemCount);
			}
			else
			{
				string strName = string.Empty;
				string strValue = string.Empty;
				CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out strName, out strValue);
				retValue = retValue + strName + " : ";
				long enchantLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
				CSItemBasicInfo.Instance.GetItemBaseAbilityValue(m_ItemUID, enchantLevel, out strName, out strValue);
				retValue = retValue + strName;
			}
		}

		return retValue;
	}

	/// <summary>
	/// Only stores the item to show and does not refresh any widget itself.
	/// </summary>
	public void OnSelectUI(long a_ItemUID, long a_ItemCount)
	{
		m_ItemUID = a_ItemUID;
		m_ItemCount = a_ItemCount;
	}
}
