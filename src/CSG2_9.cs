/*
 * Shows one received mail, identified by the key value of the g2_9 window, and handles its delete,
 * reply and back buttons. Label callbacks look up the mail in CSMailManager by that key value to
 * fill in the sender, body, date and delete caption, and they disable reply for GM mail. The
 * delete button does one of two things. It requests deletion and closes the window, or, while the
 * mail still holds attachments, it asks the server to move them out instead. Reply carries the
 * sender label text into a newly opened g2_8 compose window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG2_9 : UIManager2
{
	public CSG2_9()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g2_9_0_0_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_0_0_1_Title));
		SpecialControlHandler.Add("g2_9_1_4_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_4_0_Label));
		SpecialControlHandler.Add("g2_9_1_5_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_5_0_Label));
		SpecialControlHandler.Add("g2_9_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_1_0_Label));
		SpecialControlHandler.Add("g2_9_1_2_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_2_0_Label));
		SpecialControlHandler.Add("g2_9_1_3_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_3_0_Label));
		SpecialControlHandler.Add("g2_9_1_6_Day", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_6_Day));
		SpecialControlHandler.Add("g2_9_1_2_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_2_1_Label));
		SpecialControlHandler.Add("g2_9_1_5_ReplyBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g2_9_1_5_ReplyBtn));

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_9_1_4_DeleteBtn", "OnClick_g2_9_1_4_DeleteBtn");
		EventButtonAdder("g2_9_1_5_ReplyBtn", "OnClick_g2_9_1_5_ReplyBtn");
		EventButtonAdder("g2_9_1_7_BackBtn", "OnClick_g2_9_1_7_BackBtn");
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public void OnClick_g2_9_1_4_DeleteBtn()
	{
		// Uses the same window key value the label callbacks used, so the action applies to the
		// mail on screen.
		UIContents currentContents = GetUIContents("g2_9");
		long mailID = currentContents.GetKeyValue();
		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(mailID);

		// A mail with attachments is not deleted on this click; only its attachments are
		// requested. The delete label callback shows a matching caption for each case.
		if (!mailInfo.IsHavingAttatched())
		{
			CSGameConnector.Instance.RequestDeleteMail(mailID);
			TSingleton<UIPrefabManager>.Instance.UIClose("g2_9");
		}
		else
		{
			TakeAllItemFromMail(mailID);
		}
	}

	public void OnClick_g2_9_1_5_ReplyBtn()
	{
		GameObject goControlLabel = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_9", "g2_9_1_2_0_Label");
		UILabel controlLabel = goControlLabel.GetComponent<UILabel>();
		// The sender name is read from the label before g2_9 is deleted.
		string senderName = controlLabel.text;

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, 0, false);

		// g2_8 has to be opened first so that its inputs can be looked up. The body is then
		// cleared and the receiver is prefilled with the sender name.
		UIInput uiInput_Contents = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_1_Input").GetComponent<UIInput>();
		UIInput uiInput_Receiver = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_2_Receiver").GetComponent<UIInput>();

		uiInput_Contents.value = string.Empty;
		uiInput_Receiver.value = senderName;
	}

	public void OnClick_g2_9_1_7_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");
	}

	private string Onxxx_g2_9_0_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__1");
	}

	private string Onxxx_g2_9_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;
		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);

		// Shows an empty caption when no mail matches the key. Otherwise it switches between the
		// delete caption and the receive-attachment caption, the same split the delete button
		// follows.
		if (mailInfo != null)
		{
			if (!mailInfo.IsHavingAttatched())
			{
				retString = CSUtils.GetLocalString("CSG2_9__2");
			}
			else
			{
				// 파일 수령
				retString = CSUtils.GetLocalString("CSG2_9__3");
			}
		}

		return retString;
	}

	private string Onxxx_g2_9_1_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__4");
	}

	private string Onxxx_g2_9_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__5");
	}

	private string Onxxx_g2_9_1_5_ReplyBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		UIButton currentButton = cgo.GetComponent<UIButton>();
		if(currentButton != null)
		{
			CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
			// GM mail gets a disabled reply button. This also keeps the fixed "GM" sender label
			// from becoming a reply receiver.
			if ( mailInfo != null && mailInfo.GMB_Type == (long)LanvoTra.MailType.MT_BASIC_GM )
			{
				currentButton.isEnabled = false;
			}
		}

		// Returns null with resultType None, so the callback only changes the button state and
		// supplies no text.
		return null;
	}

	private string Onxxx_g2_9_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;

		// Key values of 0 or below show an empty body. For a positive key a missing mail also
		// shows an empty body.
		if (keyValue > 0)
		{
			CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
			if (mailInfo == null)
			{
				return retString;
			}
			// A GM mail body is treated as a message key and expanded with the four parameters.
			// When conversion returns null, the raw contents are shown instead.
			if (mailInfo.GMB_Type == (long)LanvoTra.MailType.MT_BASIC_GM)
			{
				List<long> parms = new List<long>();
				parms.Add (mailInfo.GMB_Par1);
				parms.Add (mailInfo.GMB_Par2);
				parms.Add (mailInfo.GMB_Par3);
				parms.Add (mailInfo.GMB_Par4);

				retString = MsgSystem2.Instance.GetConvertedMsgString(mailInfo.GMB_Contents, parms);
				if (retString == null)
				{
					retString = mailInfo.GMB_Contents;
				}
			}
			else
			{
				retString = mailInfo.GMB_Contents;
			}
		}

		return retString;
	}

	private string Onxxx_g2_9_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;
		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);

		if (mailInfo != null)
		{
			// GM mail shows the fixed text "GM". Other mail shows the player name for a positive
			// source AID and stays empty otherwise.
			if ( mailInfo.GMB_Type == (long)LanvoTra.MailType.MT_BASIC_GM )
			{
				retString = "GM";
			}
			else
			{
				if (mailInfo.GMB_SrcAID > 0)
				{
					retString = CSUsersInfo.Instance.GetPlayerName(mailInfo.GMB_SrcAID);
				}
			}
		}

		return retString;
	}

	private string Onxxx_g2_9_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;
		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);

		if (mailInfo != null)
		{
			retString = mailInfo.GMB_Contents;
		}
		Debug.Log(keyValue + " " + retString);
		return retString;
	}

	private string Onxxx_g2_9_1_6_Day(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;
		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);

		if (mailInfo != null)
		{
			// Formats the receive time with the "yyyy-MM-dd, HH:mm" pattern: four-digit year,
			// month and day, then 24-hour hours and minutes.
			retString = string.Format("{0:yyyy-MM-dd, HH:mm}", mailInfo.GMB_GetTime);
		}

		return retString;
	}

	/// <summary>
	/// Sends one move request for each attachment kind the mail holds: money first (code 1 for
	/// tower, 2 for gold), then the item (3), then the commander (4). A full inventory stops the
	/// run with false. A full item inventory returns before the commander is tried, and any money
	/// request has already been sent by then. retValue is never changed, so true means every
	/// attachment kind present passed its check.
	/// </summary>
	private bool TakeAllItemFromMail(long mailID)
	{
		bool retValue = true;

		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(mailID);

		// Money types other than tower and gold send no request.
		if (mailInfo.GMB_MoneyType > 0)
		{
			if (mailInfo.GMB_MoneyType == (long)LanvoTra.MAIL_MONEY_TYPE.MMT_TOWER)
			{
				CSGameConnector.Instance.SendRequestMoveAttatchedData(mailInfo.GMB_EID, 1);
			}
			else if (mailInfo.GMB_MoneyType == (long)LanvoTra.MAIL_MONEY_TYPE.MMT_GOLD)
			{
				CSGameConnector.Instance.SendRequestMoveAttatchedData(mailInfo.GMB_EID, 2);
			}
		}

		if (mailInfo.GMB_itemTID > 0)
		{
			long equipItemCount = CSPlayer.Instance.GetPlayerData(0, (long)eBalanceKey.USER_KEY_CASTLE_EQUIP_ITEMS_MAX);
			// The check blocks once the count reaches the cap. For example, 50 items against a cap
			// of 50 returns false, while 49 still requests the item.
			if (CSPlayer.Instance.GetPlayerNation().GetEquipItemCount() >= equipItemCount)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("인벤토리 공간 부족으로 첨부 아이템 수령 실패 가방");
				}

				return false;
			}

			CSGameConnector.Instance.SendRequestMoveAttatchedData(mailInfo.GMB_EID, 3); //-- 3:아이템
		}

		if (mailInfo.GMB_commanderTID > 0)
		{
			long commanderCount = CSPlayer.Instance.GetPlayerData(0, (long)eBalanceKey.USER_KEY_CASTLE_COMMANDERS_MAX);
			// The same cap rule applies to commanders, using the castle commander maximum from the
			// player data.
			if (CSPlayer.Instance.GetPlayerNation().GetCommanderCount() >= commanderCount)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("인벤토리 공간 부족으로 첨부 장수 수령");
				}
				return false;
			}

			CSGameConnector.Instance.SendRequestMoveAttatchedData(mailInfo.GMB_EID, 4); //-- 4:장수
		}

		return retValue;
	}
}
