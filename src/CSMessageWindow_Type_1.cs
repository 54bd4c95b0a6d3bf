using UnityEngine;

/// <summary>
/// The one-button message box (Internal/UI/2D/9999_1_popup). MsgSystem2 opens it with the message
/// number as key name and fills its labels itself; code can also set title and text directly. The
/// button reports the number back to MsgSystem2.
/// </summary>
public class CSMessageWindow_Type_1 : UIManager2
{
	long m_MsgNo = 0;

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		EventButtonAdder("9999_1_1_4_Btn", "OnTouch_9999_1_1_4_Btn");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		if (a_Name == gameObject.name)
			m_MsgNo = a_KeyName;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public new void SetTitle(string a_Title)
	{
		base.SetTitle(a_Title);
		SetLabel("9999_1_1_1_Title", a_Title);
	}

	public void SetText(string a_Text)
	{
		SetLabel("9999_1_1_2_Text", a_Text);
	}

	/// <summary>
	/// An unknown number (a box opened without MsgSystem2) makes MsgSystem2 close the message boxes.
	/// </summary>
	public void OnTouch_9999_1_1_4_Btn()
	{
		MsgSystem2.Instance.OnButtonTouched(m_MsgNo, "9999_1_1_4_Btn");
	}

	void SetLabel(string a_Control, string a_Text)
	{
		GameObject go = GetGameObject(a_Control);
		if (go != null)
			go.GetComponent<UILabel>().text = a_Text;
	}
}
