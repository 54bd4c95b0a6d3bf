/*
 * A popup that invites the player to review the app. InitUIManager blocks rewind while it is open,
 * and OnDestroy lifts the block and reopens the daily check. Both buttons send the same result
 * request, with mission TID 104 and option -1, then delete this popup. The review button then also
 * opens the store URL for the configured store type. Every label returns a fixed localized string.
 */
using UnityEngine;
using DralaTec;
using LanvoTra;
using System.Collections.Generic;

public class CSG36_1 : UIManager2
{
	#region Constructor
	
	public CSG36_1()
	{
	}
	
	#endregion
	
	#region OnDestroy
	
	/// <summary>
	/// This reverses the PreventRewind(true) set in InitUIManager, so the two must stay paired.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
		TSingleton<CSUIManagerUtils>.Instance.OpenDailyCheck(true);
		TSingleton<UIPrefabManager>.Instance.PreventRewind(false);
	}
	
	#endregion
	
	#region OnMsg2
	
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	#endregion
	
	#region SpecialControlHandler
	
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g36_1_1_0_1_Label", Onxxx_g36_1_1_0_1_Label);
		SpecialControlHandler.Add("g36_1_1_1_Label", Onxxx_g36_1_1_1_Label);
		SpecialControlHandler.Add("g36_1_1_6_1_label", Onxxx_g36_1_1_6_1_label);
		SpecialControlHandler.Add("g36_1_1_3_0_Label", Onxxx_g36_1_1_3_0_Label);
		SpecialControlHandler.Add("g36_1_1_4_0_Label", Onxxx_g36_1_1_4_0_Label);

		// 버튼 핸들러 초기화
		InitButtonHandler();

		// Rewind stays blocked until OnDestroy clears it.
		TSingleton<UIPrefabManager>.Instance.PreventRewind(true);
	}
	
	#endregion
	
	#region Private Button Func
	// 버튼 핸들러 초기화
	protected void InitButtonHandler()
	{
		EventButtonAdder("g36_1_1_3_Btn", "OnClick_ReviewBtn");	// 평가하기
		EventButtonAdder("g36_1_1_4_Btn", "OnClick_CloseBtn");	// 닫기
	}

	private void OnClick_ReviewBtn()
	{
		// The request is sent before the popup is deleted and before the URL opens, so a review
		// counts the same as a close.
		RequestGainQuest(104, -1);

		TSingleton<UIPrefabManager>.Instance.UIDelete(name);

		// A store type other than the two checked opens no URL.
		if (GlobalConfig.Instance.StoreType == StoreType.APPLE_STORE)
		{
			Application.OpenURL(TSingleton<CSBundleManager>.Instance._AppVersionInfo.AppUrl);
		}
		else if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_PLAY)
		{
			Application.OpenURL(TSingleton<CSBundleManager>.Instance._AppVersionInfo.GoogleAppUrl);
		}

	}

	private void OnClick_CloseBtn()
	{
		RequestGainQuest(104, -1);

		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	#endregion

	#region Func_Write
	private string Onxxx_g36_1_1_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;

		RetStr = CSUtils.GetLocalString("CSG36_1__1");

		return RetStr;
	}
	
	private string Onxxx_g36_1_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_1__4");
		
		return RetStr;
	}
	
	private string Onxxx_g36_1_1_6_1_label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_1__5");
		
		return RetStr;
	}
	
	private string Onxxx_g36_1_1_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_1__2");
		
		return RetStr;
	}
	
	private string Onxxx_g36_1_1_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		RetStr = CSUtils.GetLocalString("CSG36_1__3");
		
		return RetStr;
	}
	#endregion

	#region Network
	/// <summary>
	/// Two variable-length 64-bit values are written in order, mission TID then notice option, into
	/// a PACKETSIZE_64 buffer. Only ob.Length() bytes of that buffer are sent.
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
