/*
 * Fills the sprite of the no-network window. Its one handler is registered before
 * base.InitUIManager runs and returns a fixed image name for g11_5_1_0_Sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////////////
//------------------------------------------------------------------------------------
//@ 네트워크 연결이 되지 않았을시에 보여지는UI
//------------------------------------------------------------------------------------
public class CSG11_5 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}
	
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g11_5_1_0_Sprite", new ProcessSpecialControlFn(Onxxx_g11_5_1_0_Sprite));
		base.InitUIManager();
	}

	private string Onxxx_g11_5_1_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;

		string retStr = string.Empty;
		// The name is constant; the handler does not read the control, keys or parameter list.
		retStr = "LOCALIZE_UI_1001";
		return retStr;
	}
}
