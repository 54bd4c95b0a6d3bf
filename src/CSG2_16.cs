/*
 * HUD bar shared by several UI managers, keeping a stack of them in mUIManagerList with the newest
 * at the end. SetUIManager pushes or moves a manager to the end and makes it current. It also
 * refreshes the title, records the manager's HUD type and sets this panel's depth one above the
 * manager's panel. OnBackButton forwards the back press to the current manager and removes it from
 * the stack. It then restores the new top with its stored HUD type, or deletes the HUD when the
 * stack is empty. The label handlers show currency and order counts, and two coroutines count down
 * until the order counts reach their maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG2_16 : CSHUDController
{
    private class UIInfo
    {
        public UIManager2	manager;
        public string		name;
    }

    private UIInfo              mCurrentUIInfo                          = null;
    private UIManager2          mCurrentUIManager                       = null;
    private List<UIInfo>        mUIInfoList                             = new List<UIInfo>();

    /// <summary>
    /// Stack of managers that use this HUD; the last element is the one on top.
    /// </summary>
    private List<UIManager2>    mUIManagerList                          = new List<UIManager2>();
    /// <summary>
    /// HUD type per manager, so the right currency row can be restored when a manager becomes the
    /// top again.
    /// </summary>
    private Dictionary<UIManager2, HUDType> mUIManagerHUDTypeDic        = new Dictionary<UIManager2, HUDType>();

    public override void OnBackButton()
    {
        if (mCurrentUIManager != null)
        {
            // The manager handles its own back press first; only then is it removed from the HUD
            // stack.
            mCurrentUIManager.OnBackButton();

            if (mUIManagerList.Contains(mCurrentUIManager))
            {
                mUIManagerList.Remove(mCurrentUIManager);

                if (mUIManagerHUDTypeDic.ContainsKey(mCurrentUIManager))
                {
                    mUIManagerHUDTypeDic.Remove(mCurrentUIManager);
                }
                    
                UIManager2 uiManagerTemp = null;

                // Both branches take the last element; for example, a stack of [A, B, C] with C
                // current becomes [A, B] and B is restored.
                if (mUIManagerList.Count > 1)
                {
                    uiManagerTemp = mUIManagerList[mUIManagerList.Count - 1];
                }
                else if (mUIManagerList.Count == 1)
                {
                    uiManagerTemp = mUIManagerList[0];
                }
                else
                {
                    uiManagerTemp = null;
                }

				if (uiManagerTemp)
				{
					HUDType type = HUDType.Default;

					// A manager with no recorded type falls back to Default.
					if (mUIManagerHUDTypeDic.ContainsKey(uiManagerTemp))
					{
						type = mUIManagerHUDTypeDic[uiManagerTemp];
					}

					// SetUIManager moves the restored manager to the end of the list and makes it
					// current again.
					SetUIManager(uiManagerTemp, type);
				}
				else
				{
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger(this.name))
					{
	                    // With no managers left, the HUD deletes itself and the notice wrapper's
	                    // data is reset.
	                    TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
                        TSingleton<CSNoticeWrapper>.Instance.ResetData();
	                }
				}
            }
        }
    }
        
    #region Base UI Manager
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_16_0_2_Title", Onxxx_g2_16_0_2_Title);
		SpecialControlHandler.Add("g2_16_0_3_0_2_Label", Onxxx_g2_16_0_3_0_2_Label);
		SpecialControlHandler.Add("g2_16_0_3_0_4_Label", Onxxx_g2_16_0_3_0_4_Label);
		SpecialControlHandler.Add("g2_16_0_3_1_2_Label", Onxxx_g2_16_0_3_1_2_Label);
		SpecialControlHandler.Add("g2_16_0_3_2_2_Label", Onxxx_g2_16_0_3_2_2_Label);
		SpecialControlHandler.Add("g2_16_0_3_3_2_Label", Onxxx_g2_16_0_3_3_2_Label);
		SpecialControlHandler.Add("g2_16_0_3_4_2_Label", Onxxx_g2_16_0_3_4_2_Label);
		SpecialControlHandler.Add("g2_16_0_3_4_4_Label", Onxxx_g2_16_0_3_4_4_Label);
		SpecialControlHandler.Add("g2_16_0_6_MessageBtn", Onxxx_OnRegisterAlarm);
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
		// All five currency buttons call OnClickMoneyPlus, each passing its own integer argument.
		EventButtonAdder("g2_16_0_3_0_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g2_16_0_3_1_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g2_16_0_3_2_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g2_16_0_3_3_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g2_16_0_3_4_3_Btn", "OnClickMoneyPlus", 130);
		EventButtonAdder("g2_16_0_4_ChatBtn", "OnClickChatting");
		EventButtonAdder("g2_16_0_5_OptionBtn", "OnClickOption");
		EventButtonAdder("g2_16_0_6_MessageBtn", "OnClickMail");

		//Back... 
		EventButtonAdder("g2_16_0_1_BackBtn", "OnBackButton");
    }
    #endregion
    #region 스크립트 처리
	private string Onxxx_g2_16_0_2_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string title = string.Empty;

		if (mCurrentUIManager != null)
		{
			title = mCurrentUIManager.GetTitle();
		}

		return title;
	}

	private string Onxxx_g2_16_0_3_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		long orderNum = CSPlayer.Instance.GetMyOrder();
		// The label is moved to y = -2 when the order count is at or above its maximum, and to y =
		// 6 when it is below. A negative count leaves the position unchanged.
		if(orderNum >= 0)
		{
			if(orderNum >= CSPlayer.Instance.GetMaxOrder() )
			{
				Vector3 v = cgo.transform.localPosition;
				v.y = -2;
				cgo.transform.localPosition = v;
			}
			else
			{
				Vector3 v = cgo.transform.localPosition;
				v.y = 6;
				cgo.transform.localPosition = v;
			}
		}

		return CSPlayer.Instance.GetString_AllOrder();
	}

	private string Onxxx_g2_16_0_3_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		// Stopping by name first means each label refresh restarts a single countdown instead of
		// stacking another coroutine.
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

		return string.Empty;
	}
		
	private string Onxxx_g2_16_0_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string strResult = string.Empty;
		long gold = CSPlayer.Instance.GetMyGoldOnly();
		// A negative amount shows as an empty label.
		if(gold >= 0)
		{
			// N0 adds group separators and drops decimals; for example, 1234567 shows as
			// "1,234,567" under a comma-grouping culture.
			strResult = string.Format("{0:N0}", gold);
		}

		return strResult;
	}

	private string Onxxx_g2_16_0_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string strResult = string.Empty;
		long silverRate = CSPlayer.Instance.GetMySilverCheck();
		if(silverRate >= 0)
		{
			strResult = string.Format("{0:N0}", silverRate);
		}

		return strResult;
	}

	private string Onxxx_g2_16_0_3_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string strResult = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if(silver >= 0)
		{
			strResult = string.Format("{0:N0}", silver);
		}

		return strResult;
	}
		
	private string Onxxx_g2_16_0_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		long orderNum = CSPlayer.Instance.GetMyManToManOrder();
		if(orderNum >= 0)
		{
			if(orderNum >= CSPlayer.Instance.GetMaxManToManOrder() )
			{
				Vector3 v = cgo.transform.localPosition;
				v.y = -2;
				cgo.transform.localPosition = v;
			}
			else
			{
				Vector3 v = cgo.transform.localPosition;
				v.y = 6;
				cgo.transform.localPosition = v;
			}
		}

		return CSPlayer.Instance.GetString_AllManToManOrder();
	}

	private string Onxxx_g2_16_0_3_4_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		StopCoroutine("OnUpdateManToManOrderTimeCoroutine");
		StartCoroutine("OnUpdateManToManOrderTimeCoroutine", cgo);

		return string.Empty;
	}

    private void UpdateTitle()
    {
        // Sends an update to the title control, so Onxxx_g2_16_0_2_Title reads the title of the
        // current manager again.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_16", UIMessage.UI_UPDATE, 0, 0, "g2_16_0_2_Title");
    }

	IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				long userCommandUID = 31;

				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if(userCommand != null)
				{
					// Writes the text returned by CSUtilManager.FirstNextSTR for the command's
					// remaining time once per second, and stops when the order count reaches its
					// maximum. The label is cleared on exit, and also right away if the user
					// command is not found.
					while(true)
					{
						if(CSPlayer.Instance.IsMaxOrder() == true)
						{
							break;
						}

						string RestTimerSTR = userCommand.GetRestTimeSTR();
						a_Label.text = CSUtilManager.FirstNextSTR(RestTimerSTR, ":");

						yield return new WaitForSeconds(1.0f);
					}
				}

				a_Label.text = string.Empty;
			}
		}

		yield return null;
	}

	IEnumerator OnUpdateManToManOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				long userCommandUID = 181;

				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if(userCommand != null)
				{
					// Same countdown loop as the order timer, but using command 181 and the
					// man-to-man maximum check.
					while(true)
					{
						if(CSPlayer.Instance.IsMaxManToMaOrder() == true)
						{
							break;
						}

						string RestTimerSTR = userCommand.GetRestTimeSTR();
						a_Label.text = CSUtilManager.FirstNextSTR(RestTimerSTR, ":");

						yield return new WaitForSeconds(1.0f);
					}
				}

				a_Label.text = string.Empty;
			}
		}

		yield return null;
	}

	private void SetType(UIManager2 manager, HUDType type)
	{
		if(mUIManagerHUDTypeDic.ContainsKey(manager))
		{
			// Overwrites an existing entry so a manager keeps only its latest type.
			mUIManagerHUDTypeDic[manager] = type;
		}
		else
		{
			mUIManagerHUDTypeDic.Add(manager, type);
		}

		// Default shows the Money1 row and hides Money5, ManToMan does the reverse, and any other
		// type leaves both rows as they are.
		if(type == HUDType.Default)
		{
			GameObject a_GO1 = GetGameObject("g2_16_0_3_0_Money1");
			GameObject a_GO2 = GetGameObject("g2_16_0_3_4_Money5");
			a_GO1.SetActive(true);
			a_GO2.SetActive(false);
		}
		else if(type == HUDType.ManToMan)
		{
			GameObject a_GO1 = GetGameObject("g2_16_0_3_0_Money1");
			GameObject a_GO2 = GetGameObject("g2_16_0_3_4_Money5");
			a_GO1.SetActive(false);
			a_GO2.SetActive(true);
		}
	}
    #endregion
        
    #region Set&Event
    public void SetUIManager(UIManager2 manager, HUDType type = HUDType.Default)
    {
        // Calling again with the current manager keeps its place in the stack. A different manager
        // is removed if already present and appended, so it appears at most once.
        if (mCurrentUIManager != manager)
        {
            if (mUIManagerList.Contains(manager))
            {
                mUIManagerList.Remove(manager);
            }

            mCurrentUIManager = manager;
            mUIManagerList.Add(manager);
        }

        UpdateTitle();

		SetType(manager, type);
        
        UIPanel parentUIPanel = gameObject.GetComponent<UIPanel>();
        UIPanel managerUIPanel = manager.GetComponent<UIPanel>();
        // Puts the HUD above the manager's panel; for example, a manager at depth 10 gives the HUD
        // depth 11.
        parentUIPanel.depth = managerUIPanel.depth + 1;
    }
    #endregion
}
