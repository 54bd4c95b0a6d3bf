/*
 * Supplies display values for one screen's special controls, each handler registered in
 * InitUIManager under a control name. The Icon, Mos, Enchant and Level handlers read the first
 * entry of the parameter list as an id and query CSCMDBasicInfo, then report through the out type
 * whether the string is an image name or text. Grade instead redraws a grid on the control and
 * returns nothing. A null or empty parameter list gives an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG3_28 : UIManager2
{
    #region CallBack

	/// <summary>
	/// OnDestroy is overridden without calling base, so Release is the only step taken when the
	/// object is destroyed.
	/// </summary>
	protected override void OnDestroy()
    {
        Release();
    }
    #endregion

    #region Init
    protected override void InitUIManager()
    {
        #region SpecialControlHandler
        // Icon
        SpecialControlHandler.Add("g3_28_0_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_28_0_0_Icon));
		// Mos
		SpecialControlHandler.Add("g3_28_0_1_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_28_0_1_Mos));
		// Enchant
		SpecialControlHandler.Add("g3_28_0_2_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_28_0_2_Enchant));
		// Grade
		SpecialControlHandler.Add("g3_28_0_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_28_0_3_Grade));
		// Level
		SpecialControlHandler.Add("g3_28_0_5_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_28_0_5_Level));
        #endregion

    }

    #endregion;

    #region Special
    private string Onxxx_g3_28_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long tid = a_Par[0];
			result = CSCMDBasicInfo.Instance.GetCMDIconName(tid);
		}

		return result;
	}

	private string Onxxx_g3_28_0_1_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long tid = a_Par[0];
			result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(tid);
		}

		return result;
	}

	private string Onxxx_g3_28_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long tid = a_Par[0];
			// The icon is looked up by the current enchant level, not by the id. A level of 0 or
			// below leaves the result empty, so no icon is shown.
			long level = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(tid);
			if(level > 0)
				result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(level);
		}

		return result;
	}

	private string Onxxx_g3_28_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// None tells the caller there is no name to apply, because this handler changes the grid
		// directly.
		a_ResultType = ScriptNameType.None;

		// Inactive controls are skipped. Here the first parameter is a slot count, not an id.
		if(true == a_GO.activeInHierarchy)
		{
			if(a_Par != null && a_Par.Count > 0)
			{
	            long slotCount = a_Par[0];

	            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, slotCount);
	        }      
	    }

        return string.Empty;
	}

	private string Onxxx_g3_28_0_5_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if(a_Par != null && a_Par.Count > 0)
		{
			long tid = a_Par[0];
			long level = CSCMDBasicInfo.Instance.GetCMDLevel(tid);
			if(level > 0)
				result = "Lv." + level.ToString();
		}

		return result;
	}

	#endregion
}
