using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Template guide screen. Its control names are empty and its handlers are stubs, so this class is
/// meant to be copied and filled in.
/// </summary>
public class CSG0_0 : UIManager2 {

	/****************************************************************/
	/// <summary>
	/// GridBullder Data »ý¼º½Ã °ü·Ã º¯¼ö¸¦ ¼³Á¤ÇÑ´Ù.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder = null;
	/****************************************************************/
	/// <summary>
	/// When Attach in Prefab, Clean up or remove linked target.
	/// </summary>
	protected override void OnDestroy() 
	{
		Release();
	}
	/// <summary>
	/// UIManager ÃÊ±â»ý¼º½Ã (½ÇÇà¼ÀÀÌ ¾ø´Ù¸é this) ÇÔ¼öÀÇ Call BackÀ» Á¤ÀÇÇÑ´Ù.
	/// </summary>
	protected override void InitUIManager()
	{
		//ÇöÀç ÃÊ±â »óÅÂÀÇ ÄÁÆ®·ÑÀÌ ¼ÒÈ¯µÉ ½Ã Á¤ÀÇµÈ ÇÔ¼ö°¡ ÀÌ¹Ì µî·ÏµÇ¾î ÀÖÁö ¾Ê´Ù¸é
		//µî·ÏÇÔ¼ö È£ÃâÇÔ.	ÀÌ¹Ì µî·ÏµÇ¾úÀ¸¸é ÇÔ¼ö È£Ãâ X (µÚ¿¡ È£ÃâÇÏ´Â ÇÔ¼öÀÇ ÀÎÀÚ Setting Type Check)
		SpecialControlHandler.Add(string.Empty, this.Onxxx_Normal);
		// Both special handlers are registered under the same empty name.
		SpecialControlHandler.Add(string.Empty, this.Onxxx_Grid);
		InitButtonHandler();
		InitToggleHandler();
	}

	public override void OnMsg2 (string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2 (a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	/// <summary>
	/// Grid Build½Ã¿¡¸¸ »ç¿ëµÇ´Â EventHandler
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if(a_GO != null)
		{
			UIToggle tmp_Toggle = a_GO.GetComponent<UIToggle>();
			if(tmp_Toggle != null)
			{
				if(tmp_Toggle.value == true)
				{
					long tmp_CategoryID = a_GO.GetComponent<UIContents>().GetKeyValue();
				}
			}
		}
	}
	
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		
		// Grid¿¡ SellType Ãß°¡
		if(a_GO.name.Equals(string.Empty) == true)
		{
			if(a_GridBuilder != null)
			{
				if(m_GridBuilder == null)
				{
					m_GridBuilder = a_GridBuilder;
				}
				
				m_GridBuilder.InitDataWithoutDelete(this);

				// This list is empty, so the loop adds no rows until data is put into it.
				List<long> tmp_list = new List<long> ();

				for(int i = 0; i < tmp_list.Count; i++)
				{
					LanvoTra.SortingData2 tmp_Data = new LanvoTra.SortingData2();
					tmp_Data.KeyValue = i;
					tmp_Data.par1 = tmp_list[i];
					tmp_Data.par2 = tmp_list[i];
					tmp_Data.par3 = tmp_list[i];
					m_GridBuilder.AddData(i, tmp_Data);
				}
				
				m_GridBuilder.AddMakeTable(this);
			}
		}
	}
	
	protected void InitButtonHandler()
	{
		// The handlers are bound by method name. Renaming OnClick_1, OnClick_2, OnClick_3 or
		// OnTouch_ breaks the binding without any compiler error.
		EventButtonAdder_ParamGameObject(string.Empty, "OnClick_1");
		EventButtonAdder(string.Empty, "OnClick_2");
		EventButtonAdder(string.Empty, "OnClick_3", 3);
	}

	protected void InitToggleHandler()
	{
		EventToggleAdder (string.Empty, "OnTouch_", 0, null);
	}

	void OnClick_1(GameObject _button)
	{
	}

	void OnClick_2()
	{
	}
	
	void OnClick_3(long nIndex)
	{
	}
	
	void OnTouch_(int a_Param, GameObject a_GO)
	{
	}
	
	
	/*************************************************************************/
	// Methods For Special Control Handler
	/*************************************************************************/
	string Onxxx_Normal(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		string strControlName = string.Empty;
		
		if(keyValue > 0)
		{
		}

		return strControlName;
	}

	string Onxxx_Grid(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		string strControlName = string.Empty;

		if(m_GridBuilder != null)
		{
		}
		
		return strControlName;
	}
}
