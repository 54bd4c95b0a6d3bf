/*
 * Supplies the image name for the g45_2_0_0_Icon control, which InitUIManager registers as a
 * special control handler. Key 1 reads the icon straight from an item template id. Key 2 reads an
 * item stored on one of the player nation's tactic slots and returns that item's icon. Any other
 * case yields an empty name.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG45_2 : UIManager2
{
    public CSG45_2()
    {
    }

	//--------------------------------------------------------------------------------After This Line


    protected override void OnDestroy()
    {
		Release();
    }

    protected override void InitUIManager()
    {       
		SpecialControlHandler.Add( "g45_2_0_0_Icon" , new ProcessSpecialControlFn(Onxxx_g45_2_0_0_Icon) );

    }

	private string Onxxx_g45_2_0_0_Icon( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.ImageName;
		string sResult = string.Empty;

		// A key value of zero or less skips both branches and returns the empty string.
		if (a_KeyValue > 0)
		{
			if( a_KeyName == 1 )
			{
				sResult = CSItemBasicInfo.Instance.GetItemIconName_TID(a_KeyValue) ;
			}
			else if( a_KeyName == 2)
			{
                long iInfoType = 0;
                // The first extra parameter picks which slot variable to read, and it defaults to
                // 0 when the list is null or empty.
                if (a_Par != null && a_Par.Count > 0)
                {
                    iInfoType = a_Par[0];
                }

				// 진형 관련 처리
				CSTactSlot l_linfo = CSPlayer.Instance.GetPlayerNation().GetTactSlot( a_KeyValue - 1 );
				// The slot index is the key value minus one, so key value 1 reads slot 0.
				if( null != l_linfo )
				{
                    // The enum name is the prefix plus the info type with a leading underscore, so
                    // info type 2 gives "_FIN_PC_TACTICS_SLOT_2".
                    string L_stype = "FIN_PC_TACTICS_SLOT_" + iInfoType.ToString();
                    ENUMLIST L_kenum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + L_stype);
					
					long lItem =  l_linfo.GetVarValue((int)L_kenum) ;
					// An empty slot variable (zero or less) leaves the icon name empty.
					if( lItem > 0 )
						sResult = CSItemBasicInfo.Instance.GetItemIconName(lItem) ;
				}

			}
		}
		return sResult;
	}

}
