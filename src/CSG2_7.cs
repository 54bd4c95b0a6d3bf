/*
 * Runs a mailbox screen. It builds the mail list grid for three tabs, fills each row's widgets
 * through named script handlers, and turns row taps into read requests or attachment claims.
 * InitUIManager registers the handlers and tab toggles. OnChangeTabs stores the chosen tab in
 * m_CurSelectedTab and rebuilds the grid, and UpdateGridControls filters the manager's mail IDs by
 * mail type for that tab. Every row handler gets the mail ID as its key value and looks the mail
 * up in CSMailManager. Claims go through TakeAllItemFromMail, either for one tapped mail or for
 * every mail in the TakeAndDeleteAllMail coroutine. A repeating timer, started by the first
 * message received, refreshes the countdown labels once a minute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;

public class CSG2_7 : UIManager2
{
    /// <summary>
    /// Set to true by OnChangeTabs whenever a tab is switched on, and cleared again by
    /// InitUIManager.
    /// </summary>
    private bool m_IsTapChanged = false;
    /// <summary>
    /// The EMAIL_DATA_TYPE of the active tab, stored as a long because grid key values are longs.
    /// UpdateGrid and RefreshGrid() pass it as the grid filter key, and ToggleEventHandlerOnlyGrid
    /// reads it to decide what a tap on a row's foreground does.
    /// </summary>
    private long m_CurSelectedTab = (long)EMAIL_DATA_TYPE.EMAIL_ALL;

    /// <summary>
    /// Besides releasing the base UI, closes the popups this screen can open from its rows: s4_1
    /// from OnClickSelectMoney, s4_4 from OnClickSelectCmd and s4_6 from OnClickSelectUI. Each is
    /// deleted only if the prefab manager reports it open.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        // Stops the once-a-minute countdown refresh that OnMsg2 started with InvokeRepeating.
        CancelInvoke("OnTimerEvent");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_1");
        }

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
		}

        // Both claim paths set IsUpdateAlarm to true. Closing the screen resets it to false.
        CSMailManager.Instance.IsUpdateAlarm = false;
    }

    /// <summary>
    /// Recomputes alarms before the base back handling runs, since reading and claiming on this
    /// screen change the unread and attachment state.
    /// </summary>
    public override void OnBackButton()
    {
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        base.OnBackButton();
    }

    /// <summary>
    /// Maps each control name to the handler that supplies its text, image or side effects.
    /// Controls under g2_7_2_1_1_1 belong to a grid row and receive that row's mail ID as keyValue.
    /// The tab and flag state are reset, so every open starts on the all-mail tab.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_7_0_1_1_Title", Onxxx_g2_7_0_1_1_Title);
        SpecialControlHandler.Add("g2_7_2_1_1_1_1_1_Icon", Onxxx_g2_7_2_1_1_1_1_1_Icon);
        SpecialControlHandler.Add("g2_7_2_1_1_1_2_Sender", Onxxx_g2_7_2_1_1_1_2_Sender);
        SpecialControlHandler.Add("g2_7_2_1_1_1_3_0_Subject", Onxxx_g2_7_2_1_1_1_3_0_Subject);
        SpecialControlHandler.Add("g2_7_2_1_1_1_6_Ellipsis", Onxxx_g2_7_2_1_1_1_6_Ellipsis);
        SpecialControlHandler.Add("g2_7_2_1_1_1_5_Timer", Onxxx_g2_7_2_1_1_1_5_Timer);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_1_Icon", Onxxx_g2_7_2_1_1_1_4_1_1_Icon);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_2_Value", Onxxx_g2_7_2_1_1_1_4_1_2_Value);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_3_Cursor", Onxxx_g2_7_2_1_1_1_4_1_3_Cursor);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_4_Grade", Onxxx_g2_7_2_1_1_1_4_1_4_Grade);
		SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_5_Rarity", Onxxx_g2_7_2_1_1_1_4_1_5_Rarity);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_1_0_BG", Onxxx_g2_7_2_1_1_1_4_1_0_BG);
        SpecialControlHandler.Add("g2_7_2_1_1_1_4_2_1_Icon", Onxxx_g2_7_2_1_1_1_4_2_1_Icon);
        SpecialControlHandler.Add("g2_7_2_1_1_1_0_1_State", Onxxx_g2_7_2_1_1_1_0_1_State);
        SpecialControlHandler.Add("g2_7_2_6_1_Name", Onxxx_g2_7_2_6_1_Name);
        SpecialControlHandler.Add("g2_7_2_3_1_Name", Onxxx_g2_7_2_3_1_Name);
        SpecialControlHandler.Add("g2_7_2_4_1_Name", Onxxx_g2_7_2_4_1_Name);
        SpecialControlHandler.Add("g2_7_2_2_1_0_1_Name", Onxxx_g2_7_2_2_1_0_1_Name);
		// Two tab label controls share one handler, so both receive the same localized text; the
		// same applies to the pair at the next two registrations.
		SpecialControlHandler.Add("g2_7_2_2_1_1_1_Name", Onxxx_g2_7_2_2_1_0_1_Name);
        SpecialControlHandler.Add("g2_7_2_2_2_0_1_Name", Onxxx_g2_7_2_2_2_0_1_Name);
		SpecialControlHandler.Add("g2_7_2_2_2_1_1_Name", Onxxx_g2_7_2_2_2_0_1_Name);

        SpecialControlHandler.Add("g2_7_2_7_mailCount", Onxxx_g2_7_2_7_mailCount);

        m_CurSelectedTab = (long)EMAIL_DATA_TYPE.EMAIL_ALL;
        m_IsTapChanged = false;

        InitButtonHandler();
        InitToggleHandler();

        // Opening the mailbox clears the new-mail flag, and the alarm update below is called after
        // the flag is cleared.
        CSMailManager.Instance.IsHavingNewMail = false;

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }

    /// <summary>
    /// Handlers are bound by method-name strings, so renaming one of the OnClick methods below also
    /// requires changing the matching string here.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g2_7_0_0_BackBtn", "OnBackButton");
        EventButtonAdder("g2_7_2_4_TakeDelBtn", "OnClick_g2_7_2_4_TakeDelBtn");
        EventButtonAdder("g2_7_2_6_SendMailBtn", "OnClick_g2_7_2_6_SendMailBtn");
    }

    /// <summary>
    /// Each tab toggle passes its EMAIL_DATA_TYPE to OnChangeTabs as the int parameter. That value
    /// becomes m_CurSelectedTab and the grid key, and the third value, admin, leads
    /// UpdateGridControls to an empty grid.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g2_7_2_2_1_0_BG", "OnChangeTabs", (int)EMAIL_DATA_TYPE.EMAIL_ALL);
        EventToggleAdder("g2_7_2_2_2_0_BG", "OnChangeTabs", (int)EMAIL_DATA_TYPE.EMAIL_SYSTEM);
        EventToggleAdder("g2_7_2_2_3_0_BG", "OnChangeTabs", (int)EMAIL_DATA_TYPE.EMAIL_ADMIN);
    }


    #region message handler
    /// <summary>
    /// Lets the base class dispatch the message, then starts the countdown refresh lazily:
    /// OnTimerEvent first runs after 60 seconds and then every 60 seconds. The IsInvoking check
    /// stops later messages from stacking a second repeat.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        if (!IsInvoking("OnTimerEvent"))
        {
            InvokeRepeating("OnTimerEvent", 60, 60.0f);
        }
    }
    #endregion

    #region grid initializer

    /// <summary>
    /// Rebuilds the rows of the mail list grid for the key passed in, and only for the object named
    /// g2_7_2_1_1_Grid. The all tab keeps every positive ID except broadcast post, broadcast series
    /// and action notice mails. The system tab keeps only the two broadcast types, and any other
    /// key clears the grid. For example, with mails 5 (normal), 8 (broadcast post) and 9 (action
    /// notice), the all tab shows 5, the system tab shows 8, and 9 appears in neither.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO != null && a_GO.name == "g2_7_2_1_1_Grid")
        {
            if (a_KeyValue == (long)EMAIL_DATA_TYPE.EMAIL_ALL)
            {   // 전체 메일//
                List<long> MailIDList = CSMailManager.Instance.GetMailBasicInfoAllList();

                if (MailIDList.Count >= 0 && a_GridBuilder != null)
                {
                    // Clears the builder's data before refilling it; AddMakeTable at the end
                    // builds the table from the entries added in between.
                    a_GridBuilder.InitDataWithoutDelete(this);

                    for (int ii = 0, maxii = MailIDList.Count; ii < maxii; ii++)
                    {
                        long MailID = MailIDList[ii];
                        // A mail of any of the three filtered types is skipped before the ID
                        // check. The same mail info is looked up again for each comparison.
                        if (CSMailManager.Instance.GetMailBasicInfo(MailID).GMB_Type == (int)MAILTYPE.MAIL_BROADCAST_POST
                            || CSMailManager.Instance.GetMailBasicInfo(MailID).GMB_Type == (int)MAILTYPE.MAIL_BROADCAST_SERIES
                            || CSMailManager.Instance.GetMailBasicInfo(MailID).GMB_Type == (int)MAILTYPE.MAIL_ACTION_NOTICE)
                        {
                            // 필터된 메일들은 건너 뜁니다 // 
                            continue;
                        }

                        // Non-positive IDs never become rows, which matches the row handlers
                        // treating keyValue <= 0 as an empty row.
                        if (MailID > 0)
                        {
                            LanvoTra.SortingData2 SortData = new LanvoTra.SortingData2();
                            SortData.KeyValue = MailID;
                            // The position ii in the manager's list is passed with each entry, so
                            // skipped mails leave gaps in those indices.
                            a_GridBuilder.AddData(ii, SortData);
                        }
                    }

                    a_GridBuilder.AddMakeTable(this);
                }
            }
            else if (a_KeyValue == (long)EMAIL_DATA_TYPE.EMAIL_SYSTEM)
            {   // gm 메일 //
                List<long> MailIDList = CSMailManager.Instance.GetMailBasicInfoAllList();

                if (MailIDList.Count >= 0 && a_GridBuilder != null)
                {
                    a_GridBuilder.InitDataWithoutDelete(this);

                    for (int ii = 0, maxii = MailIDList.Count; ii < maxii; ii++)
                    {
                        long MailID = MailIDList[ii];
                        // Only the two broadcast types pass here. Action notices, excluded from
                        // the all tab as well, are listed on neither tab.
                        if (CSMailManager.Instance.GetMailBasicInfo(MailID).GMB_Type == (int)MAILTYPE.MAIL_BROADCAST_POST
                            || CSMailManager.Instance.GetMailBasicInfo(MailID).GMB_Type == (int)MAILTYPE.MAIL_BROADCAST_SERIES)
                        {
                            if (MailID > 0)
                            {
                                LanvoTra.SortingData2 SortData = new LanvoTra.SortingData2();
                                SortData.KeyValue = MailID;
                                a_GridBuilder.AddData(ii, SortData);
                            }
                        }
                    }

                    a_GridBuilder.AddMakeTable(this);
                }
            }
            else
            {   // 관리자 메일 //
                // admin mail //
                a_GridBuilder.ClearAndDestroy(this);

                a_GridBuilder.ReMakeTable(this);
            }
        }
    }
    
    #endregion

    #region custom event handler
    /// <summary>
    /// Handles taps on grid row toggles, keyed by the row's UIContents whose key value is the mail
    /// ID. A background (BG) tap always opens the mail. A foreground (FG) tap opens it on the
    /// system tab. On the all tab, an FG tap opens a mail without attachments and claims the
    /// attachments of any other mail. On the admin tab an FG tap does nothing beyond the final
    /// ToggleOff call.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (CSUtils.IsDebug())
        {
            Debug.Log(a_go);
        }
        if (a_go != null)
        {
            UIToggle T = a_go.GetComponent<UIToggle>();
            UIContents con = null;
            if (T != null && T.value == true)
            {
                con = GetUIContents(T.name);
            }
            // Reached with con still null when the toggle is switching off or the row has no
            // registered contents. The method returns early, and ToggleOff is not called.
            if (con == null)
            {
                return;
            }

            // The tapped object's name is matched with Contains, not equality.
            if (a_go.name.Contains("g2_7_2_1_1_1_0_BG"))
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("편지 내용 요청");
                }

                // 읽음 표시  //
                if (CSMailManager.Instance.MailBasicList.ContainsKey(con.GetKeyValue()))
                {
                    // The entry is fetched from MailBasicList and changed in place. Setting
                    // GMB_Read and calling UpdateUnreadMailDic updates the stored object and the
                    // unread bookkeeping before the alarms are recomputed.
                    CSMailManager.MailBasic_INFO MailBasic = (CSMailManager.MailBasic_INFO)CSMailManager.Instance.MailBasicList[con.GetKeyValue()];
                    MailBasic.GMB_Read = (int)BOOL_TYPE.TRUE;
                    CSMailManager.Instance.UpdateUnreadMailDic(MailBasic);

                    TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                }

                // Asks the screen to refresh the children of the tapped row, named by the row
                // object's parent, with the mail ID as value, so that row's handlers run again for
                // the changed read state.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, con.GetKeyValue(), a_go.transform.parent.name);

                // 현재 편지 정보를 보낸다 //
                CSGameConnector.Instance.RequestReadMail(con.GetKeyValue());

                // Reports the read to the server, then opens the g2_9 screen with the row's key
                // name and mail ID.
                TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_9", con.GetKeyname(), con.GetKeyValue(),false);
            }
            else if (a_go.name.Contains("g2_7_2_1_1_1_0_FG"))
            {
                // An FG tap behaves differently per tab. On the all tab it claims attachments when
                // there are any, and on the system tab it always opens the mail.
                if (m_CurSelectedTab == (long)EMAIL_DATA_TYPE.EMAIL_ALL)
                {
                    long MailID = con.GetKeyValue();
                    if (MailID > 0)
                    {
                        CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
                        // A mail counts as having no attachment only when money type, item TID and
                        // commander TID are all zero or below. The state label handler uses the
                        // same test, so the label on a row matches what tapping it does.
                        if (MailBasic.GMB_MoneyType <= 0 && MailBasic.GMB_itemTID <= 0 && MailBasic.GMB_commanderTID <= 0)
                        {
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("편지 내용 요청");
                            }
                            // 읽음 표시  //
                            if (CSMailManager.Instance.MailBasicList.ContainsKey(con.GetKeyValue()))
                            {
                                CSMailManager.MailBasic_INFO MailBasic2 = (CSMailManager.MailBasic_INFO)CSMailManager.Instance.MailBasicList[con.GetKeyValue()];
                                MailBasic2.GMB_Read = (int)BOOL_TYPE.TRUE;
                                CSMailManager.Instance.UpdateUnreadMailDic(MailBasic2);
                                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                            }
                            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, con.GetKeyValue(), a_go.transform.parent.name);

                            // 현재 편지 정보를 보낸다 //
                            CSGameConnector.Instance.RequestReadMail(con.GetKeyValue());

                            TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_9", con.GetKeyname(), con.GetKeyValue(), false);
                        }
                        else
                        {
                            // Sets the alarm flag before the claim, the same flag that OnDestroy
                            // clears.
                            CSMailManager.Instance.IsUpdateAlarm = true;

                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("첨부 아이템 수령 요청");
                            }
                            
                            // IsShowMsg is true, so a full bag or full commander list shows the
                            // slot expansion prompt. Only a result of 0 sends the completion
                            // packet; for example, a full bag returns 1 and no completion packet
                            // is sent.
                            long Result = TakeAllItemFromMail(MailID, true);
                            if (Result == 0)
                            {
                                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE_VAR0();
                            }
                        }
                    }
                }
                else if (m_CurSelectedTab == (long)EMAIL_DATA_TYPE.EMAIL_SYSTEM)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("편지 내용 요청");
                    }
                    // 읽음 표시  //
                    if (CSMailManager.Instance.MailBasicList.ContainsKey(con.GetKeyValue()))
                    {
                        CSMailManager.MailBasic_INFO MailBasic2 = (CSMailManager.MailBasic_INFO)CSMailManager.Instance.MailBasicList[con.GetKeyValue()];
                        MailBasic2.GMB_Read = 1;
                        CSMailManager.Instance.UpdateUnreadMailDic(MailBasic2);
                        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                    }
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, con.GetKeyValue(), a_go.transform.parent.name);

                    // 현재 편지 정보를 보낸다 //
                    CSGameConnector.Instance.RequestReadMail(con.GetKeyValue());

                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_9", con.GetKeyname(), con.GetKeyValue(), false);
                }
            }
            // Runs after either branch for every row that passed the early return, handing the
            // tapped toggle to ToggleOff with the arguments 0 and 0.3f.
            TSingleton<CSUtilManager>.Instance.ToggleOff(T, 0, 0.3f);
        }
    }

    /// <summary>
    /// Only logs when debug mode is on; nothing else happens at the end of a scroll drag.
    /// </summary>
    public void OnScrollDragEnd()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("드래그 끝");
        }
    }


	#endregion

	#region button event Handler

	/// <summary>
	/// Deletes this screen's UI directly by its name g2_7. The back button registered in
	/// InitButtonHandler is bound to OnBackButton instead.
	/// </summary>
	private void OnClick_g2_7_0_0_BackBtn()
	{	// 백버튼
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_7");
	}

    // 모두 받기 버튼 //
	public void OnClick_g2_7_2_4_TakeDelBtn()
	{
        // Started by name as a coroutine. TakeAndDeleteAllMail blocks input while it runs, so this
        // button cannot be tapped again until it finishes.
        StartCoroutine("TakeAndDeleteAllMail");
	}

    //보내기 버튼//
	public void OnClick_g2_7_2_6_SendMailBtn()
	{
        // Opens the compose screen g2_8 with both key values set to zero.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, 0, false);
	}

    // 여러개의 편지 중에서 하나를 선택 //
    // grid 기능 //
	public void OnClick_g2_7_2_1_1_1_0_BG()
	{
        if (CSUtils.IsDebug())
        {
            Debug.Log("편지 내용 창");
        }
	    // Opens g2_9 without passing a mail ID, unlike the row handlers, which use UIValOpen with
	    // the tapped mail's key.
	    TSingleton<UIPrefabManager>.Instance.UIOpen("g2_9", true, false);
	}


    // event handler //
    public void OnClickSelectMoney(UnityEngine.GameObject a_GO, long keyValue)
    {
        // Tooltip click callback registered by the row background handler with the mail ID as
        // keyValue. For the amara diamond money type, GMB_MoneyAmount holds a Billing row ID, not
        // an amount, and that ID selects the tooltip text. The icon handlers below use the same
        // convention, and every other money type shows its resource description.
        if (keyValue > 0)
        {
            CSS4_1 mailInfo = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
            if (mailInfo != null)
            {
                CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
                if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMARA_DIAMOND)
                {
                    long BillingID = MailBasic.GMB_MoneyAmount;
                    string moneyName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", BillingID);
                    mailInfo.SetText(moneyName);
                }
                else
                {
                    mailInfo.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)MailBasic.GMB_MoneyType));
                }
            }
        }
    }

    /// <summary>
    /// Registered by the row background handler with the attached item TID, which is passed on to
    /// the s4_6 popup.
    /// </summary>
    public void OnClickSelectUI(UnityEngine.GameObject a_GO, long keyValue)
    {
        if (keyValue > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue, false);
        }
    }

    /// <summary>
    /// Registered by the row background handler with the attached commander TID, which is passed on
    /// to the s4_4 popup.
    /// </summary>
    public void OnClickSelectCmd(UnityEngine.GameObject a_GO, long keyValue)
    {
        if (keyValue > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, keyValue, false);
        }
    }

    #endregion
    /// <summary>
    /// Receives the EMAIL_DATA_TYPE bound in InitToggleHandler. Only a toggle whose value is now
    /// true is handled, so the event for the tab being switched off changes nothing.
    /// </summary>
    void OnChangeTabs(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle T = a_GO.GetComponent<UIToggle>();
            if (T != null && T.value == true)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("탭 전환");
                }
                m_IsTapChanged = true;
                m_CurSelectedTab = a_Param;

                // The claim-all button is visible only on the all tab. TakeAndDeleteAllMail works
                // from the manager's own mail list, so the button does not depend on what the
                // current tab shows.
                Transform takeDelBtn = GetUIGameObject("g2_7_2_4_TakeDelBtn");

                if (a_Param != (long)EMAIL_DATA_TYPE.EMAIL_ALL)
                {
                    takeDelBtn.gameObject.SetActive(false);
                }
                else
                {
                    takeDelBtn.gameObject.SetActive(true);
                }
                // Rebuilds with the new tab key, which also resets the scroll position.
                RefreshGrid(a_Param);
            }
        }
    }
    /// <summary>
    /// Rebuilds the grid for the current tab and refreshes the mail count label, but unlike
    /// RefreshGrid it leaves the scroll position where it is.
    /// </summary>
    public void UpdateGrid()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g2_7", "g2_7_2_1_1_Grid", m_CurSelectedTab);

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_7_2_7_mailCount");
    }

    /// <summary>
    /// Public entry that rebuilds the grid for whichever tab is currently stored.
    /// </summary>
    public void RefreshGrid()
    {
        RefreshGrid(m_CurSelectedTab);
    }

    /// <summary>
    /// Rebuilds the grid for a_Option, refreshes the count label, and then resets the list's scroll
    /// view to its start so a new list is not shown at the old offset. If the scroll view object or
    /// component is missing, the reset is skipped.
    /// </summary>
    void RefreshGrid(long a_Option)
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g2_7", "g2_7_2_1_1_Grid", a_Option);
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_7_2_7_mailCount");

        GameObject tmpGO = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_7", "g2_7_2_1_MailList");
        if (tmpGO != null)
        {
            UIScrollView tmpScrollView = (UIScrollView)tmpGO.GetComponent<UIScrollView>();
            if (tmpScrollView != null)
            {
                tmpScrollView.ResetPosition();
            }
        }
    }

    #region script handler
    /// <summary>
    /// Static labels: each of these handlers returns a fixed localized string and ignores its key
    /// values.
    /// </summary>
    string Onxxx_g2_7_0_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__1");
    }

    string Onxxx_g2_7_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__2");
    }

    string Onxxx_g2_7_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__3");
    }

    string Onxxx_g2_7_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__4");
    }

    string Onxxx_g2_7_2_2_1_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__5");
    }

    string Onxxx_g2_7_2_2_2_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_7__6");
    }

    /// <summary>
    /// Counts every mail in GetMailBasicInfoAllList, including the types filtered out of both tabs,
    /// whichever tab is active. The limit is fixed at 100, so 37 mails show as "37/100".
    /// </summary>
    string Onxxx_g2_7_2_7_mailCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        long mailCount = CSMailManager.Instance.GetMailBasicInfoAllList().Count;
        long mailLimit = 100;

        return string.Format("{0}/{1}", mailCount, mailLimit);
    }

    /// <summary>
    /// For a real mail row, sets the button state with full value, then picks one of two localized
    /// labels using the same no-attachment test as the FG tap. An empty row (keyValue 0) gets an
    /// empty string.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_0_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1.0f, true);

            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            if (MailBasic.GMB_MoneyType <= 0 && MailBasic.GMB_itemTID <= 0 && MailBasic.GMB_commanderTID <= 0)
            {
                ret = CSUtils.GetLocalString("CSG2_7__7");
            }
            else
            {
                ret = CSUtils.GetLocalString("CSG2_7__8");
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns one sprite name when GMB_Read equals BOOL_TYPE.FALSE and the other for any other
    /// value, so the icon follows the read mark set on tap.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            if (MailBasic.GMB_Read == (int)BOOL_TYPE.FALSE)
            {
                ret = "UI_1020";
            }
            else
            {
                ret = "UI_1351";
            }
        }
        return ret;
    }

    /// <summary>
    /// Chooses the attachment icon by money type. MAIL_MONEY_CERT uses the item's ITEM_ICON and
    /// MAIL_MONEY_CMD the commander portrait. Any other positive type uses the Billing icon for
    /// amara diamond or the generic money icon. A type of zero or below leaves the image empty and
    /// sets the parent's alpha to 0.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            // Alpha is reset to 1 before the type check, so a row hidden for an earlier mail
            // becomes visible again when it shows a mail with an attachment.
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo.transform.parent.gameObject, 1f);
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);

            if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CERT)
            {
                if (MailBasic.GMB_itemTID > 0)
                {
                    long itemTid = MailBasic.GMB_itemTID;
                    if (itemTid > 0)
                    {
                        ret = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTid);
                    }
                }
            }
            else if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CMD)
            {
                if (MailBasic.GMB_commanderTID > 0)
                {
                    long cmdTid = MailBasic.GMB_commanderTID;
                    if (cmdTid > 0)
                    {
                        ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTid);
                    }
                }
            }
            else if (MailBasic.GMB_MoneyType > 0)
            {
                if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMARA_DIAMOND)
                {
                    long moneyID = MailBasic.GMB_MoneyAmount;
                    ret = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", moneyID);
                }
                else
                {
                    ret = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)MailBasic.GMB_MoneyType);
                }
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo.transform.parent.gameObject, 0f);
            }
        }
        return ret;
    }

    /// <summary>
    /// Shows GMB_itemCount for item and commander attachments and GMB_MoneyAmount for other
    /// positive money types, formatted with N0 group separators; for example, 12500 becomes
    /// "12,500" under a culture that groups with commas. Amara diamond shows nothing, because that
    /// field holds a Billing ID.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);

            if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CERT)
            {
                ret = string.Format("{0:N0}", MailBasic.GMB_itemCount);
            }
            else if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CMD)
            {
                ret = string.Format("{0:N0}", MailBasic.GMB_itemCount);
            }
            else if (MailBasic.GMB_MoneyType > 0 && MailBasic.GMB_MoneyType != (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMARA_DIAMOND)
            {
                ret = string.Format("{0:N0}", MailBasic.GMB_MoneyAmount);
            }
        }
        return ret;
    }

    /// <summary>
    /// Clears the sprite and removes any existing TweenAlpha first, so running the handler again on
    /// the same row does not stack tweens. Only a MAIL_MONEY_MAGIC_DIAMOND attachment then gets its
    /// sprite and a looping fade from 0 to 1.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_1_3_Cursor(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, string.Empty);
        TweenAlpha ta = cgo.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            DestroyObject(ta);
        }
        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_MAGIC_DIAMOND)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, "Mail_1012");
                ta = cgo.AddComponent<TweenAlpha>();
                if (ta != null)
                {
                    ta.from = 0.0f;
                    ta.to = 1.0f;
                    ta.style = UITweener.Style.Loop;
                }
            }
        }
        return string.Empty;
    }

	/// <summary>
	/// Sets up the star row, and only when the object is active in the hierarchy. All child
	/// sprites, inactive ones included, are hidden first. Stars are shown only for a commander
	/// attachment, or for an item that is an equip type, ML or SC. The first awakencount stars get
	/// the awakened sprite; for example, starcount 5 and awakencount 2 give two awakened and three
	/// plain stars.
	/// </summary>
	string Onxxx_g2_7_2_1_1_1_4_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		if (a_GO.activeInHierarchy == true)
		{
			UISprite[] starsprites = a_GO.GetComponentsInChildren<UISprite>(true);
			if (starsprites != null)
			{
				for (int ii = 0; ii < starsprites.Length; ++ii)
				{
					starsprites[ii].gameObject.SetActive(false);
				}
				if (a_KeyValue > 0)
				{
					CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(a_KeyValue);
					if (MailBasic != null)
					{
						bool IsExist = false;
						long starcount = 0;
						long awakencount = 0;
						if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CMD)
						{
							if (MailBasic.GMB_commanderTID > 0)
							{
								IsExist = true;
								starcount = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(MailBasic.GMB_commanderTID);
								awakencount = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(MailBasic.GMB_commanderTID);
							}
						}
						else if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CERT)
						{
							if (MailBasic.GMB_itemTID > 0)
							{
								long itemType = CSItemBasicInfo.Instance.GetItemType_TID(MailBasic.GMB_itemTID);
								if ((CSItemBasicInfo.Instance.IsEquipType(itemType) == true) || (itemType == (long)ITEM_TYPE.ML || itemType == (long)ITEM_TYPE.SC))
								{
									IsExist = true;
									starcount = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(MailBasic.GMB_itemTID);
									awakencount = CSItemBasicInfo.Instance.GetItemAwakening_TID(MailBasic.GMB_itemTID);
								}
							}
						}

						if (IsExist == true)
						{
                            UIGrid grid = a_GO.GetComponent<UIGrid>();
                            if(grid != null)
                            {
                                // Indexes starsprites up to starcount - 1, so the object needs at
                                // least starcount UISprite components among itself and its
                                // children.
                                for (int ii = 0; ii < starcount; ++ii)
                                {
                                    starsprites[ii].gameObject.SetActive(true);
                                    if (awakencount > ii)
                                    {
                                        TSingleton<CSUtilManager>.Instance.SetUISprite(starsprites[ii].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                    }
                                    else
                                    {
                                        TSingleton<CSUtilManager>.Instance.SetUISprite(starsprites[ii].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                    }
                                }
                                // Re-lays out the grid after the visible stars change, and only
                                // when the object has a UIGrid component.
                                grid.Reposition();
                            }
						}
					}
				}
			}
		}
		return string.Empty;
	}

    /// <summary>
    /// Returns the image for the rarity frame. Items use their grade background name, commanders
    /// the same portrait as the icon, and money the same icons as the attachment icon. The parent
    /// is switched on first and switched off when the money type is zero or below, so reused rows
    /// do not keep an old state.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_1_5_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            cgo.transform.parent.gameObject.SetActive(true);

            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);

            if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CERT)
            {
                if (MailBasic.GMB_itemTID > 0)
                {
                    long itemTid = MailBasic.GMB_itemTID;
                    if (itemTid > 0)
                    {
                        ret = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTid);
                    }
                }
            }
            else if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CMD)
            {
                if (MailBasic.GMB_commanderTID > 0)
                {
                    long cmdTid = MailBasic.GMB_commanderTID;
                    if (cmdTid > 0)
                    {
                        ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTid);
                    }
                }
            }
            else if (MailBasic.GMB_MoneyType > 0)
            {
                if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMARA_DIAMOND)
                {
                    long moneyID = MailBasic.GMB_MoneyAmount;
                    ret = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", moneyID);
                }
                else
                {
                    ret = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)MailBasic.GMB_MoneyType);
                }
            }
            else
            {
                cgo.transform.parent.gameObject.SetActive(false);
            }
        }
        return ret;
    }

    /// <summary>
    /// Removes any tooltip click registered on this control, then registers one for the current
    /// attachment. Item attachments pass the item TID to OnClickSelectUI, and commander attachments
    /// pass the commander TID to OnClickSelectCmd. Other positive money types pass the mail ID to
    /// OnClickSelectMoney. Removing first stops a row from keeping the handler of the mail it
    /// showed earlier.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            if (MailBasic != null)
            {
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CERT)
                {
                    if (MailBasic.GMB_itemTID > 0)
                    {
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(MailBasic.GMB_itemTID, cgo, "OnClickSelectUI", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                    }
                }
                else if (MailBasic.GMB_MoneyType == (int)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_CMD)
                {
                    if (MailBasic.GMB_commanderTID > 0)
                    {
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(MailBasic.GMB_commanderTID, cgo, "OnClickSelectCmd", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                    }
                }
                else if (MailBasic.GMB_MoneyType > 0)
                {
                    TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnClickSelectMoney", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Shows the item icon whenever the mail has a positive item TID, without looking at the money
    /// type.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_4_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ret = string.Empty;
        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            long itemTid = MailBasic.GMB_itemTID;

            if (CSUtils.IsDebug())
            {
                Debug.Log("item1: " + itemTid);
            }

            if (itemTid > 0)
            {
                ret = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTid);
            }
        }
        return ret;
    }

    /// <summary>
    /// Shows "GM" when the sender account passes IsGM or the mail type is MAIL_SYSTEM, and
    /// otherwise the player name looked up by sender account ID.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_2_Sender(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (keyValue > 0)
        {   // 보낸사람 처리 //
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);
            
            if (CSPlayer.Instance.IsGM(MailBasic.GMB_SrcAID))
            {   // GM 처리 //
                ret = "GM";
            }
            else if (MailBasic.GMB_Type == (int)MAILTYPE.MAIL_SYSTEM)
            {   // GM 처리 //
                ret = "GM";
            }
            else
            {   // 일반 유저 //
                ret = CSUsersInfo.Instance.GetPlayerName(MailBasic.GMB_SrcAID);
                if (ret == string.Empty)
                {
                    ret = CSUsersInfo.Instance.GetPlayerName(MailBasic.GMB_SrcAID);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// System mail stores a message key in GMB_Contents, which is converted with its four
    /// parameters. If conversion returns null, the raw contents are used. Newlines become spaces so
    /// the subject stays on one line. The text is also written straight to the label, and its
    /// printed width is compared with the parent panel's width. For example, a 420 wide label in a
    /// 300 wide panel enables the sibling ellipsis label.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_3_0_Subject(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (keyValue > 0)
        {
            CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(keyValue);

            if (MailBasic.GMB_Type == (int)MAILTYPE.MAIL_SYSTEM)
            {   // GM 처리 //
                List<long> pars = new List<long>();
                pars.Add(MailBasic.GMB_Par1);
                pars.Add(MailBasic.GMB_Par2);
                pars.Add(MailBasic.GMB_Par3);
                pars.Add(MailBasic.GMB_Par4);
                ret = MsgSystem2.Instance.GetConvertedMsgString(MailBasic.GMB_Contents, pars);

                if (ret == null)
                    ret = MailBasic.GMB_Contents;
            }
            else
            {   
                ret = MailBasic.GMB_Contents;
            }

            if (!string.IsNullOrEmpty(ret))
            {
                ret = ret.Replace("\n", " ");
            }

            /////////////////////////////
            // 말더음표 처리 //
            UIPanel parentPanel = cgo.GetComponentInParent<UIPanel>();

            UILabel lbl = cgo.GetComponent<UILabel>();
            lbl.text = ret;

            float panelSzX = parentPanel.width;
            float lblSzX = lbl.printedSize.x;

            // The ellipsis label is a sibling of the clipping panel, looked up on the panel's
            // parent. If it is missing, no ellipsis is shown.
            Transform ellipsis = parentPanel.transform.parent.Find("g2_7_2_1_1_1_6_Ellipsis");
            if (ellipsis)
            {
                UILabel lbl_ellipsis = ellipsis.GetComponent<UILabel>();
                if (lblSzX > panelSzX)
                {
                    lbl_ellipsis.enabled = true;
                }
                else
                {
                    lbl_ellipsis.enabled = false;
                }
            }

            //////////////////////
        }
        return ret;
    }

    /// <summary>
    /// Gives every real row the "..." text; the Subject handler decides whether that label is
    /// enabled.
    /// </summary>
    string Onxxx_g2_7_2_1_1_1_6_Ellipsis(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;

        if (keyValue > 0)
        {
            ret = "...";
        }

        return ret;
    }

    string Onxxx_g2_7_2_1_1_1_5_Timer(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (keyValue > 0)
        { // 타이머 처리 //
            ret = GetDeadline(keyValue);
        }
        return ret;
    }

    /// <summary>
    /// Sends an update to the timer controls by name, so every row runs its timer handler again and
    /// recomputes its remaining time.
    /// </summary>
    void OnTimerEvent()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_7", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_7_2_1_1_1_5_Timer");
    }
    #endregion

    /// GM 메일 처리를 위해 추가된 내용 ///
    private string GetDeadline(long MailID)
    {
        // Formats the time left until GMB_ExpiredTime against the synchronized current time, using
        // the largest unit that is nonzero. More days than the limit give a fixed localized
        // string. Otherwise the result is days, then hours, then minutes, each followed by its
        // localized suffix. For example, 2 days 5 hours gives "2" plus the day suffix, and 3 hours
        // 40 minutes gives "3" plus the hour suffix. Under one minute, or after expiry when all
        // parts are negative, the result is empty.
        StringBuilder sb = new StringBuilder();
        CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(MailID);

        DateTime currTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

        if (MailBasic != null)
        {
            DateTime expireTime = MailBasic.GMB_ExpiredTime;
            TimeSpan span = expireTime.Subtract(currTime);
            if (span.Days > CSReadOnly.DEF_MAIL_DELETE_TIME_LIMIT_DAYS)
            {
                sb.Append(CSUtils.GetLocalString("CSG2_7__9"));
            }
            else if (span.Days > 0)
            {
                sb.Append(span.Days);
                sb.Append(CSUtils.GetLocalString("CSG2_7__10"));
            }
            else if (span.Hours > 0)
            {
                sb.Append(span.Hours);
                sb.Append(CSUtils.GetLocalString("CSG2_7__11"));
            }
            else if (span.Minutes > 0)
            {
                sb.Append(span.Minutes);
                sb.Append(CSUtils.GetLocalString("CSG2_7__12"));
            }
        }

        return sb.ToString();
    }

    /** 
     @brief 특정 메일에서 아이템, 장수 등의 첨부파일 수령
     @param mailID 메일 EID
     @return 0 수령 시도, 1 가방 용량 가득, 2 장수 용량 가득
     */
    private long TakeAllItemFromMail(long mailID, bool IsShowMsg)
    {
        // Sends one move request per kind of attachment, in this order: money, item, commander.
        // The item and commander are each checked against capacity before their request. An early
        // return of 1 or 2 can therefore follow a money request that was already sent. For
        // example, a mail with gold and a commander, claimed with a full commander list, sends the
        // gold request and returns 2. A mail with no attachments also returns 0 without sending
        // anything.
        long result = 0;
        CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(mailID);

        #region Attach Money
        if (MailBasic.GMB_MoneyType > 0)
        {
            // Only these five money types send a request; any other positive money type sends
            // nothing.
            if (MailBasic.GMB_MoneyType == (long)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_GOLD)
            {
                CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.GOLD);
            }
            else if (MailBasic.GMB_MoneyType == (long)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_MAGIC_DIAMOND)
            {
                CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.MAGIC_DIAMOND);
            }
            else if (MailBasic.GMB_MoneyType == (long)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMA)
            {
                CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.AMA);
            }
            else if (MailBasic.GMB_MoneyType == (long)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AP)
            {
                CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.AP);
            }
            else if (MailBasic.GMB_MoneyType == (long)CSMailManager.Mail_Money_Type_ID.MAIL_MONEY_AMARA_DIAMOND)
            {
                CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.AMARA_DIAMOND);
            }
        }
        #endregion Attach Money

        #region Attach Item

        if (MailBasic.GMB_itemTID > 0)
        {
            long itemType = CSItemBasicInfo.Instance.GetItemType_TID(MailBasic.GMB_itemTID);
            bool IsMaterialType = CSItemBasicInfo.Instance.IsMaterialType(itemType);
            // MaxEquipCount is read from player data and compared with the current equip item
            // count. Material items skip this check entirely.
            long MaxEquipCount = CSPlayer.Instance.GetPlayerData(0, 10005);
            long ItemSlotHighLimit = 156;

            if (IsMaterialType == false)
            {
                // The full-bag stop applies only while MaxEquipCount is below ItemSlotHighLimit.
                // At or above it, the request is sent even when the count has reached the maximum.
                if (CSPlayer.Instance.GetPlayerNation().GetEquipItemCount() >= MaxEquipCount && MaxEquipCount < ItemSlotHighLimit)
                {
                    if (IsShowMsg)
                    {
                        long tmpUpgradeCost = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
                        long tmpUpgradeUnit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;
                        List<long> pars = new List<long>();
                        pars.Add(tmpUpgradeCost);
                        pars.Add(tmpUpgradeUnit);
                        MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, pars, null);
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("가방 공간 부족으로 첨부 아이템 수령 실패 가방");
                        }
                    }
                    return 1;
                }
            }
            // Records the attached item TID with the mail manager before sending the request.
            CSMailManager.Instance.SetSaveMailElement(AttatchedType.ITEM_TID, MailBasic.GMB_itemTID);
            CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.ITEM_TID);
        }
        #endregion Attach Item

        #region Attach Cmd
        if (MailBasic.GMB_commanderTID > 0)
        {
            long MaxCmdCount = CSPlayer.Instance.GetPlayerData(0, 10006);
            long CmdSlotHighLimit = 156;

            // Same rule as the bag check: the full commander list only stops the claim while
            // MaxCmdCount is below CmdSlotHighLimit.
            if (CSPlayer.Instance.GetPlayerNation().GetCommanderCount() >= MaxCmdCount && MaxCmdCount < CmdSlotHighLimit)
            {
                if (IsShowMsg)
                {
                    long tmpUpgradeCost = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
                    long tmpUpgradeUnit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;
                    List<long> pars = new List<long>();
                    pars.Add(tmpUpgradeCost);
                    pars.Add(tmpUpgradeUnit);
                    MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0, null, pars, null);
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("장수 공간 부족으로 첨부 장수 수령");
                    }
                }
                return 2;
            }
            CSMailManager.Instance.SetSaveMailElement(AttatchedType.CMD_TID, MailBasic.GMB_commanderTID);
            CSGameConnector.Instance.SendRequestMoveAttatchedData(MailBasic.GMB_EID, (long)AttatchedType.CMD_TID);
        }
        #endregion Attach Cmd

        return result;
    }

    /// <summary>
    /// Requests deletion from the server only when the mail reports no remaining attachments;
    /// otherwise it does nothing apart from the debug log.
    /// </summary>
    private void DeleteMail(long mailID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("메일 삭제");
        }
        CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(mailID);

        if (!MailBasic.IsHavingAttatched())
        {
            CSGameConnector.Instance.RequestDeleteMail(mailID);
        }
    }

    /// <summary>
    /// Polls every 0.2 seconds until the mail's local record shows no attachments, then calls
    /// DeleteMail. The loop has no time limit, so it keeps waiting as long as attachments remain
    /// and the coroutine runs.
    /// </summary>
    IEnumerator IEnumCheckMailDeletable(long mailID)
    {
        CSMailManager.MailBasic_INFO MailBasic = CSMailManager.Instance.GetMailBasicInfo(mailID);
        while (MailBasic.IsHavingAttatched())
        {   // 서버에서 클라이언트 내부 정보 수정이 완료될 때까지 기다려줌
            yield return new WaitForSeconds(0.2f);
        }
        DeleteMail(mailID);
    }

    /// <summary>
    /// Blocks input and claims each mail in GetMailBasicInfoList with messages suppressed, waiting
    /// 0.2 seconds between mails. It stops at the first full bag or full commander list, sends the
    /// completion packet if any mail returned 0, and shows at most one slot expansion prompt. For
    /// example, with three mails where the second hits a full bag, the first is claimed, the loop
    /// stops at the second, and the packet and bag prompt follow.
    /// </summary>
    IEnumerator TakeAndDeleteAllMail()
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        // Kept false while claims run and set back to true at the end, just before the alarms are
        // recomputed.
        CSMailManager.Instance.IsUpdateAlarm = false;

        bool isUpdateElement = false;
        bool cmdslotMax = false;
        bool itemslotMax = false;

        List<long> mailList = CSMailManager.Instance.GetMailBasicInfoList();
        // mailList.Count is read on every pass, and the loop stops at the first result of 1 or 2.
        for (int i = 0; i < mailList.Count; ++i)
        {
            long result = TakeAllItemFromMail(mailList[i], false);
            if (result == 1)
            {
                itemslotMax = true;
                break;
            }
            else if (result == 2)
            {
                cmdslotMax = true;
                break;
            }
            else
            {
                // Any result of 0 counts as an update here, including a mail that had nothing to
                // claim.
                isUpdateElement = true;
                // No wait is added after the last mail, so the summary steps run right after the
                // final request.
                if (i < mailList.Count - 1)
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
        
        if(isUpdateElement)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE_VAR0();
        }

        // The bag prompt takes precedence over the commander one, though only one of the two flags
        // can be set because the loop stops at the first full result.
        if (itemslotMax)
        {
            long slotCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
            long ItemSlotHighLimit = 156;

            // The prompt is shown only below ItemSlotHighLimit, the same bound that lets
            // TakeAllItemFromMail return 1.
            if (slotCount < ItemSlotHighLimit)
            {
                long tmpUpgradeCost = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
                long tmpUpgradeUnit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;
                List<long> pars = new List<long>();
                pars.Add(tmpUpgradeCost);
                pars.Add(tmpUpgradeUnit);
                MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, pars, null);
            }
        }
        else if (cmdslotMax)
        {
            long cmdslotCount = CSPlayer.Instance.GetPlayerData(0, 10006);
            long CmdSlotHighLimit = 156;

            // Mirrors the bag case with the commander data value and CmdSlotHighLimit.
            if (cmdslotCount < CmdSlotHighLimit)
            {
                long tmpUpgradeCost = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
                long tmpUpgradeUnit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;
                List<long> pars = new List<long>();
                pars.Add(tmpUpgradeCost);
                pars.Add(tmpUpgradeUnit);
                MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0, null, pars, null);
            }
        }

        CSMailManager.Instance.IsUpdateAlarm = true;
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

        // Input is released only after the alarm flag and alarms are restored.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    /// <summary>
    /// Sets the first tab's toggle, g2_7_2_2_1_0_BG, to on.
    /// </summary>
    private void ResetTab()
    {
        GameObject UnReadBtn = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_7", "g2_7_2_2_1_0_BG");
        UIToggle TModeTab = UnReadBtn.GetComponent<UIToggle>();
        TModeTab.value = true;
    }
}
