/*
 * Base for HUD screens: handlers for the money plus buttons, chat, options and mail, plus a
 * register hook that ties controls to alarms. Alarms registered under this object's name are
 * removed again when it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSHUDController : UIManager2 {

	public CSHUDController()
	{
	}
	/****UI 관리 함수****/
	#region InitNOpenUI
	/// <summary>
	/// When Attach in Prefab, Clean up or remove linked target.
	/// </summary>
	protected override void OnDestroy() 
	{
		Release();
		// Drops the alarms that Onxxx_OnRegisterAlarm registered under this object's name.
		TSingleton < CSAlarmManager >.Instance. OnRemoveAlarms(gameObject.name);
	}

	#endregion

	protected virtual void OnClickMoneyPlus(int a_MoneyType)
	{
		long tmp_Game = LanvoTra.CSGlobalGameServerInfo.Instance.GetShareGameServerID();
		// On the shared game server, the plus buttons do nothing.
		if(GlobalConfig.Instance.CurGameServerID == tmp_Game)
		{
			return;
		}

		// The int is read as a MONEY_TYPE; values with no matching case are ignored.
		switch((CSEnum.MONEY_TYPE)a_MoneyType)
		{
		case CSEnum.MONEY_TYPE.GOLD:		TSingleton<CSUIManagerUtils>.Instance.OnTouchedGoldPlus();			break;
		case CSEnum.MONEY_TYPE.SILVER:		TSingleton<CSUIManagerUtils>.Instance.OnTouchedSilverPlus();		break;
		case CSEnum.MONEY_TYPE.ORDER:		TSingleton<CSUIManagerUtils>.Instance.OnTouchedOrderPlus();			break;
		case CSEnum.MONEY_TYPE.MANTOMANORDER:	TSingleton<CSUIManagerUtils>.Instance.OnTouchedManToManOrderPlus();	break;
		default:							break;
		}
	}

	protected virtual void OnClickChatting()
	{
		CSChatManager.Instance.Set_Active_ChatUI(true);
	}

	protected virtual void OnClickOption()
	{
		List<long> tmp_BillList = CSVDataParser.Instance.GetColumnSameList	("Billing", "BILL_REQ_CURRENT",	90L.ToString());
		for(int i=0; i<tmp_BillList.Count; ++i)
		{
			long TID					= tmp_BillList[i];
			string	strNeoProduct		= CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID",	TID);
			string	StrTStoreProduct	= CSVDataParser.Instance.GetCSVData("Billing", "BILL_TSTORE_PRODUCT_ID",	TID);
		}


		TSingleton<UIPrefabManager>.Instance.UIOpen("g26_1");
	}

	protected virtual void OnClickMail()
	{
		CSGameConnector.Instance.RequestLoadMail();
	}

/************************************************************************/
// OnRegister Handler
/************************************************************************/
	protected string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		// Each control is registered under this screen's object name, so OnDestroy removes them
		// all together. The empty name and None result give the caller nothing further to do.
		TSingleton < CSAlarmManager >. Instance. OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);

		return string.Empty;
	}
}
