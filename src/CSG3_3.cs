/*
 * Runs a squad-group dropdown popup with three entries whose group ids are 10, 20 and 30. Each
 * button passes its group id to OnClick_DropDownList. That method finds the current squad for the
 * group and refreshes g3_1 if it is active. It then deletes g3_6 and g3_5 if present and closes
 * itself. Each entry's label shows the group name for the same id, and the back button also
 * removes g3_2 and g3_1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG3_3 : UIManager2
{

	#region CallBack
	
	protected override void OnDestroy()
    {
        Release();
    }
    #endregion

    #region Init
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_3_1_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_g3_3_1_1_1_1_Label));
        SpecialControlHandler.Add("g3_3_1_1_2_1_Label", new ProcessSpecialControlFn(Onxxx_g3_3_1_1_2_1_Label));
        SpecialControlHandler.Add("g3_3_1_1_3_1_Label", new ProcessSpecialControlFn(Onxxx_g3_3_1_1_3_1_Label));
        
        InitButtonHandler();
    }
	
	public override void OnBackButton()
	{
		// After the base back handling, g3_2 and g3_1 are deleted as well, so neither screen stays
		// open behind this popup.
		base.OnBackButton();

		TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_2" );
        TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_1" );
	}
    
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    
    protected void InitButtonHandler()
    {
        EventButtonAdder( "g3_3_0_BG", "OnClick_g3_3_0_BG" );
        
        // The third argument is passed to OnClick_DropDownList as a_Index. It matches the ids that
        // the label handlers use, so each button and its label refer to the same group.
        EventButtonAdder( "g3_3_1_1_1_TypeBtn", "OnClick_DropDownList", 10);
        EventButtonAdder( "g3_3_1_1_2_TypeBtn", "OnClick_DropDownList", 20);
        EventButtonAdder( "g3_3_1_1_3_TypeBtn", "OnClick_DropDownList", 30);
    }
    #endregion
    
	void OnClick_g3_3_0_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete( gameObject.name );
    }
    
    void OnClick_DropDownList(long a_Index)
    {
        // 분대 GID 바꾸기
        long dropDownIdx = a_Index;

        // The group id picks the squad currently assigned to that group. For example, the second
        // button passes 20.
        long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(dropDownIdx);
      
	    // 1.g3_1 의 OnUpdateUI()
	    if ( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") )
	    {
	        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
	        if (ui != null)
	        {
	            ((CSG3_1)ui).OnUpdateUI(dropDownIdx, squadTID);
                ((CSG3_1)ui).OnUpdateSquad();
	        }
	    }
	    
        // 2.g3_6 ui delete
        if( TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_6") )
	    {
    	    TSingleton<UIPrefabManager>.Instance.UIDelete( "g3_6" );
	    }

        // 3.g3_5 ui Delete
	    if( TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_5") )
	    {
    	    TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
	    }

        // The popup closes itself last, after the other screens have been updated or removed.
        TSingleton<UIPrefabManager>.Instance.UIDelete( gameObject.name );
    }

    #region SpecialControl

    private string Onxxx_g3_3_1_1_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{	
		// Each label handler passes its fixed group id. The shared method ignores the key and the
		// parameters and uses only that id.
		return Onxxx_g3_3_1_1_Group_Label(a_GO, 10, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_3_1_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{	

		return Onxxx_g3_3_1_1_Group_Label(a_GO, 20, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_3_1_1_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{	

		return Onxxx_g3_3_1_1_Group_Label(a_GO, 30, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

    /// <summary>
	/// Squad Group
	/// </summary>
	private string Onxxx_g3_3_1_1_Group_Label(GameObject a_GO, long a_SquadGID, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{	
		a_ResultType = ScriptNameType.StringName;
		string result = "";

		// The group name is returned straight from CSUIManagerUtils, and the result type marks it
		// as text.
		return TSingleton<CSUIManagerUtils>.Instance.GetSquadGroupName(a_SquadGID); 
	}

    private string Onxxx_g3_3_1_1_1_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		// The mask is shown only when IsOpenCondition returns false. For index 1, it returns true,
		// so the mask is hidden.
		cgo.SetActive(!IsOpenCondition(1)); 

		return string.Empty;
	}

	private string Onxxx_g3_3_1_1_2_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		cgo.SetActive(!IsOpenCondition(2)); 

		return string.Empty;
	}

	private string Onxxx_g3_3_1_1_3_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		cgo.SetActive(!IsOpenCondition(3)); 

		return string.Empty;
	}

	private bool IsOpenCondition(long a_Index)
	{
		bool bRet = false;

		// Indexes outside 1 to 3 return false. Inside that range, index minus one is matched
		// against cases 0 to 2, and each case gives true. For example, 2 maps to case 1 and
		// returns true, while 4 returns false.
		if(a_Index >= 1 && a_Index <= 3)
		{
			switch(a_Index-1) 
			{
				case 0: bRet = true; break;
				case 1: bRet = true; break;
				case 2: bRet = true; break;
			} 
		}

		return bRet;
	}
	#endregion
}
