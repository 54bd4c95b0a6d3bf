/// <summary>
/// The two-button message box (Internal/UI/2D/9999_2_popup). MsgSystem2 opens it with the message
/// number as key name; select and cancel report the number and the button back to MsgSystem2.
/// </summary>
public class CSMessageWindow_Type_2 : UIManager2
{
	long m_MsgNo = 0;

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		EventButtonAdder("9999_2_1_4_Btn", "OnTouch_9999_2_1_4_Btn");
		EventButtonAdder("9999_2_1_5_Btn", "OnTouch_9999_2_1_5_Btn");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		if (a_Name == gameObject.name)
			m_MsgNo = a_KeyName;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public void OnTouch_9999_2_1_4_Btn()
	{
		MsgSystem2.Instance.OnButtonTouched(m_MsgNo, "9999_2_1_4_Btn");
	}

	public void OnTouch_9999_2_1_5_Btn()
	{
		MsgSystem2.Instance.OnButtonTouched(m_MsgNo, "9999_2_1_5_Btn");
	}
}
