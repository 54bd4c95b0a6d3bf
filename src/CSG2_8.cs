/*
 * Drives a mail compose window. OnMsg2 records the send type, and that type then decides whether
 * the receiver field is enabled, which receiver caption is shown, and how the send button checks
 * and addresses the mail. The send handler reads the receiver and body inputs and strips banned
 * words from the body. It then sends the mail through CSGameConnector with the mail type that
 * matches the send type, and deletes the window. Label callbacks registered in InitUIManager fill
 * the title, the captions and the fee text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSG2_8 : UIManager2
{
	/// <summary>
	/// Set only in OnMsg2 from VarKeyValue. The send handler, the receiver callback and the
	/// receiver caption callback all branch on it, so those read whatever value the last message
	/// stored.
	/// </summary>
	private CSEnum.MAIL.SEND_TYPE m_SendType;

	public CSG2_8()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g2_8_0_0_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_0_0_1_Title));
		SpecialControlHandler.Add("g2_8_1_2_Receiver", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_1_2_Receiver));
		SpecialControlHandler.Add("g2_8_1_2_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_1_2_0_Label));
		SpecialControlHandler.Add("g2_8_1_2_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_1_2_1_Label));
		SpecialControlHandler.Add("g2_8_1_4_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_1_4_0_Label));
		SpecialControlHandler.Add("g2_8_1_5_Charge", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_8_1_5_Charge));

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_8_1_4_SendMailBtn", "OnClick_g2_8_1_4_SendMailBtn");
		EventButtonAdder("g2_8_0_0_3_BackBtn", "OnClick_g2_8_0_0_3_BackBtn");
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		m_SendType = (CSEnum.MAIL.SEND_TYPE)VarKeyValue;
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	private void OnClick_g2_8_1_4_SendMailBtn()
	{
		UIInput uiInput_Receiver = FindGameObject("g2_8_1_2_Receiver").GetComponent<UIInput>();
		UIInput uiInput_Contents = FindGameObject("g2_8_1_1_Input").GetComponent<UIInput>();

		string receiverName = uiInput_Receiver.value;

		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				// Player mail needs a typed receiver. A warning message is shown and nothing is
				// sent when the field is empty.
				if (string.IsNullOrEmpty(receiverName))
				{
					MsgSystem2.Instance.OnMessage("SYS_MAIL_WARN_RECEIVE_USER", 0, 0, null, null);
					return;
				}
				CSUsersInfo.USER_INFO myInfo = CSUsersInfo.Instance.GetUserInfo(CSPlayer.Instance.GetMyAID());
				// The comparison lowercases both names, so "ABC" typed by a player named "abc"
				// counts as mail to yourself and is refused.
				if (receiverName.ToLower().Equals(myInfo.PlayerName.ToLower()))
				{
					MsgSystem2.Instance.OnMessage("SYS_MAIL_WARN_NO_SELFMAIL", 0, 0, null, null);
					return;
				}
			break;

			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				// Guild mail ignores any typed text and always goes to the fixed receiver name
				// "system". The receiver callback disables the field for this type.
				receiverName = "system";
			break;
		}

		//!@ check banned words
		string sendingMsg = CSBanString.Instance.GetFiltedContainingBanChatField(uiInput_Contents.value);

		// Copies the attachment IDs into fixed three-slot arrays. Any slot past the list count
		// keeps its initial 0.
		long[] cmndArray = new long[3] {0, 0, 0};
		for (int i = 0, count = CSMailManager.Instance.CmdAttatchedList.Count; i < count; i++)
		{
			cmndArray[i] = CSMailManager.Instance.CmdAttatchedList[i];
		}

		long[] itemArray = new long[3] {0, 0, 0};
		for (int i = 0, count = CSMailManager.Instance.ItemAttatchedList.Count; i < count; i++)
		{
			itemArray[i] = CSMailManager.Instance.ItemAttatchedList[i];
		}

		// Any send type other than these two sends nothing, but the window is still deleted below.
		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				CSGameConnector.Instance.SendMail(
					receiverName,
					LanvoTra.MailType.MT_BASIC_PLAYER,
					sendingMsg
				);
			break;

			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				CSGameConnector.Instance.SendMail(
				receiverName,
				LanvoTra.MailType.MT_BASIC_GUILD,
				sendingMsg
			);
			break;
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_8");
	}

	private void OnClick_g2_8_0_0_3_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_8");
	}

	private string Onxxx_g2_8_0_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__1");
	}

	private string Onxxx_g2_8_1_2_Receiver(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns an empty string with resultType None, so only the collider state changes. Player
		// mail enables the receiver field's box collider and guild mail disables it. Other send
		// types leave the collider as it was.
		resultType = ScriptNameType.None;

		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
				break;
			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
				break;
		}
		return string.Empty;
	}

	private string Onxxx_g2_8_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;

		// Picks the receiver caption by send type. Any other type returns an empty caption.
		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				retString = CSUtils.GetLocalString("CSG2_8__2");
			break;
			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				retString = CSUtils.GetLocalString("CSG2_8__3");
			break;
		}

		return retString;
	}

	private string Onxxx_g2_8_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__4");
	}

	private string Onxxx_g2_8_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__5");
	}

	private string Onxxx_g2_8_1_5_Charge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = CSUtils.GetLocalString("CSG2_8__6");
		// The fee is 200 per rate step plus 50, appended to the localized prefix. For example, a
		// rate of 3 gives 650. A negative rate leaves the fee at 0.
		long sendRate = CSPlayer.Instance.GetPlayerData(0, (long)eBalanceKey.USER_KEY_SND_MAIL_FEE);
		long fee = 0;
		if(sendRate >= 0)
		{
			fee = 200 * sendRate + 50;			
		}

		retString += fee;


		return retString;
	}
}
