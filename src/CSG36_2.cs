/*
 * A confirmation popup tied to g36_1. The return button deletes only this popup and leaves g36_1
 * open. The close button sends the same result request as g36_1, with mission TID 104 and option
 * -1, then deletes both popups. The labels return fixed localized strings.
 */
using UnityEngine;
using DralaTec;
using LanvoTra;
using System.Collections.Generic;

public class CSG36_2 : UIManager2
{
	#region Constructor
	
	public CSG36_2()
	{
	}
	
	#endregion
	
	#region OnDestroy
	
	protected override void OnDestroy()
	{
		Release();
	}
	
	#endregion
	
	#region SpecialControlHandler
	
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g36_2_1_1_Label", Onxxx_g36_2_1_1_Label);
		SpecialControlHandler.Add("g36_2_1_2_0_Label", Onxxx_g36_2_1_2_0_Label);
		SpecialControlHandler.Add("g36_2_1_3_0_Label", Onxxx_g36_2_1_3_0_Label);
		
		// 버튼 핸들러 초기화
		InitButtonHandler();
	}
	
	#endregion
	
	#region Private Button Func
	// 버튼 핸들러 초기화
	protected void InitButtonHandler()
	{
		EventButtonAdder("g36_2_1_2_Btn", "OnClick_ReturnBtn");
		EventButtonAdder("g36_2_1_3_Btn", "OnClick_CloseBtn");
	}
	
	/// <summary>
	/// No request is sent here, so returning does not complete the mission.
	/// </summary>
	private void OnClick_ReturnBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}
	
	private void OnClick_CloseBtn()
	{
		// The request goes out before either popup is deleted.
		RequestGainQuest(104, -1);

		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
		
		// g36_1 is deleted by name as well, so closing here also closes the review popup
		// underneath.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g36_1");
	}
	
	#endregion
	
	#region Func_Write
	private string Onxxx_g36_2_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_2__3");
		
		return RetStr;
	}
	
	private string Onxxx_g36_2_1_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_2__1");
		
		return RetStr;
	}
	
	private string Onxxx_g36_2_1_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_2__2");
		
		return RetStr;
	}
	#endregion
	
	#region Network
	/// <summary>
	/// The packet layout is the same as in CSG36_1: the TID varint, then the option varint, sent
	/// with only the written length.
	/// </summary>
	private void RequestGainQuest(long a_missionTID, long a_gainNoticeOption)
	{
		byte[] bufInt1 = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer ob = new COutputBuffer(bufInt1);
		
		// 미션 TID
		ob.WriteVariant64((long)a_missionTID);
		
		// 알람 설정
		ob.WriteVariant64((long)a_gainNoticeOption);
		
		// 미션 완료 요청
		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.ODIN_REQ_RESULT, ob.Length(), bufInt1);
	}
	#endregion

	#region Func_Write
	public void InitUI()
	{
		
	}
	#endregion
}
