/*
 * A dialog for writing a guild board post, with a title, an input label, a notice line and Enter
 * and Cancel buttons whose texts come from the localized string table. Enter sends the current
 * text of "g1_26_2_1_1_Label" as a write request and then closes the dialog. Cancel only closes
 * it. The script handler for that same label fills it with a localized string at first, so the
 * text sent is whatever the label holds when Enter is pressed.
 */
using UnityEngine;

public class CSG1_26 : UIManager2
{
	public CSG1_26()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g1_26_1_1_1_Title",	new ProcessSpecialControlFn(Onxxx_g1_26_1_1_1_Title)); // 제목
		SpecialControlHandler.Add("g1_26_2_1_1_Label",	new ProcessSpecialControlFn(Onxxx_g1_26_2_1_1_Label)); // 길원 공지
		SpecialControlHandler.Add("g1_26_2_2_Label",	new ProcessSpecialControlFn(Onxxx_g1_26_2_2_Label)); // 금지 단어 안내문
		SpecialControlHandler.Add("g1_26_2_3_1_Label",	new ProcessSpecialControlFn(Onxxx_g1_26_2_3_1_Label)); // 입력 버튼
		SpecialControlHandler.Add("g1_26_2_4_1_Label",	new ProcessSpecialControlFn(Onxxx_g1_26_2_4_1_Label)); // 취소 버튼
		
		// Register Event Handler
		InitButtonHandler();
	}

	/// <summary>
	/// Passes every message straight to the base, with no handling of its own.
	/// </summary>
	public override void OnMsg2( string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g1_26_2_3_EnterBtn",			"OnClick_g1_26_2_3_EnterBtn"					); // 입력 버튼
		EventButtonAdder_ParamGameObject("g1_26_2_4_CancelBtn",			"OnClick_g1_26_2_4_CancelBtn"					); // 취소 버튼
	}

	/// <summary>
	/// If the label object or its UILabel is missing, no request is sent but the dialog still
	/// closes.
	/// </summary>
	private void OnClick_g1_26_2_3_EnterBtn(GameObject a_GO)
	{
		// 텍스트 가져오기, 패킷 전송
		GameObject inputObject = GetGameObject("g1_26_2_1_1_Label");
		if(inputObject != null)
		{
			UILabel label = inputObject.GetComponent<UILabel>();
			if(label != null)
			{
				string Comment = label.text;
				// The label's text is sent as it stands, with no length check or other change on
				// this side.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMANDID_CG_WRITE_GUILDBOARD_BIN_VAR1(Comment);
			}
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnClick_g1_26_2_4_CancelBtn(GameObject a_GO)
	{
		// 닫기
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private string Onxxx_g1_26_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, System.Collections.Generic.List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_26__1");
	}
	
	/// <summary>
	/// This is also the label that the Enter button reads, so its initial text is what gets sent if
	/// the player types nothing.
	/// </summary>
	private string Onxxx_g1_26_2_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, System.Collections.Generic.List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_26__2");
	}
	
	private string Onxxx_g1_26_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, System.Collections.Generic.List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_26__3");
	}
	
	private string Onxxx_g1_26_2_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, System.Collections.Generic.List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG1_26__4");
	}
	
	private string Onxxx_g1_26_2_4_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, System.Collections.Generic.List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG1_26__5");
	}
}
