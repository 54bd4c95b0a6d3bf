/*
 * Builds a panel for one selected entry whose key arrives through OnMsg2 and is kept in
 * m_SelectUID. Each registered special-control callback returns a text or image name for a named
 * control. Most callbacks follow the same lookup chain: key to a MOSChange or Mos table id, then
 * to CSV fields. Those fields give the required item, the item count and the gold cost. The change
 * button sends a request for the stored key, and the skill-list button toggles a companion g3_12
 * panel fed the same key.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using System.Text;

public class CSG3_11 : UIManager2
{
    /// <summary>
    /// Holds the key from the most recent OnMsg2. IsEnoughCost and IsEnoughGold read it instead of
    /// a callback argument, so they return false until a value above DEF_INIT_VALUE has arrived.
    /// </summary>
    private long		m_SelectUID			= CSReadOnly.DEF_INIT_VALUE;

    public CSG3_11()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Each control name is tied to the callback that fills it. A control whose name is not
	/// registered here gets no custom text or image from this class.
	/// </summary>
	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g3_11_1_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_1_1_Title));
        SpecialControlHandler.Add("g3_11_2_1_MosType", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_1_MosType));
        SpecialControlHandler.Add("g3_11_2_2_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_2_Desc));
        SpecialControlHandler.Add("g3_11_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_3_1_Name));
        SpecialControlHandler.Add("g3_11_2_4_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_4_1_Icon));
        SpecialControlHandler.Add("g3_11_2_4_2_Cost", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_4_2_Cost));
        SpecialControlHandler.Add("g3_11_2_4_3_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_2_4_3_Title));
        SpecialControlHandler.Add("g3_11_3_1_ChangeBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_3_1_ChangeBtn));
        SpecialControlHandler.Add("g3_11_3_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_3_1_1_Label));
        SpecialControlHandler.Add("g3_11_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_3_1_2_Icon));
        SpecialControlHandler.Add("g3_11_3_1_3_Price", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_3_1_3_Price));
        SpecialControlHandler.Add("g3_11_3_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g3_11_3_2_1_Label));

		InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Every message overwrites the key, whatever its message id. It is stored before
        // base.OnMsg2 runs, so anything the base class does during this call already sees the new
        // value.
        m_SelectUID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_11_1_3_ExitBtn", "OnClick_g3_11_1_3_ExitBtn");
        EventButtonAdder_ParamGameObject("g3_11_2_3_SkillListBtn", "OnClick_g3_11_2_3_SkillListBtn");
        EventButtonAdder_ParamGameObject("g3_11_3_1_ChangeBtn", "OnClick_g3_11_3_1_ChangeBtn");
        EventButtonAdder_ParamGameObject("g3_11_3_2_CancelBtn", "OnClick_g3_11_3_2_CancelBtn");
    }

    /// <summary>
    /// Exit and cancel do the same thing: they remove the companion g3_12 panel if it is open, then
    /// delete this panel's own object.
    /// </summary>
    void OnClick_g3_11_1_3_ExitBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_12"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_12");
        }

        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Works as a toggle: a second click removes g3_12 instead of opening it again. On open, the
    /// same key is passed to UIValOpen and to the grid update. CSG3_12.UpdateGridControls then
    /// resolves that key into its skill list.
    /// </summary>
    void OnClick_g3_11_2_3_SkillListBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_12"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_12");
        }
        else
        {
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_12", 0, m_SelectUID, false);
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_12", "g3_12_1_1_1_Grid", m_SelectUID);
        }
    }

    void OnClick_g3_11_3_1_ChangeBtn(GameObject a_GO)
    {
        // Sends the stored key to the server with no local cost check. Whether the button is
        // usable is decided separately in Onxxx_g3_11_3_1_ChangeBtn.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(m_SelectUID);
    }

    void OnClick_g3_11_3_2_CancelBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_12"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_12");
        }
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    #region Func

    string Onxxx_g3_11_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_11__1");
    }

    string Onxxx_g3_11_2_1_MosType(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        string label = string.Empty;
        // A key of zero or less, or a missing Mos table id, returns an empty label rather than a
        // partial one.
        if (a_KeyValue > 0)
        {
			long cmddosttid = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
			if (cmddosttid > 0)
            {
                label = CSUtils.GetLocalString("CSG3_11__2");
				label += CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", cmddosttid);
            }
        }
        return label;
    }

    string Onxxx_g3_11_2_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        string label = string.Empty;
        if (a_KeyValue > 0)
        {
			long cmddosttid = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
			if (cmddosttid > 0)
            {
                label = CSUtils.GetLocalString("CSG3_11__3");
				label += CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", cmddosttid);
                label += CSUtils.GetLocalString("CSG3_11__4");
            }
        }
        return label;
    }

    string Onxxx_g3_11_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_11__5");
    }

    string Onxxx_g3_11_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The image is the icon of the first required item, MOSC_SKC_ITEM_1. The control also gets
        // press and release tooltip handlers bound to that item id.
        a_ResultType = UIManager2.ScriptNameType.ImageName;
        string imageName = string.Empty;
        if (a_KeyValue > 0)
        {
			long cmdmostchangetid = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(a_KeyValue);
			if (cmdmostchangetid > 0)
            {
				long nMOSCItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_ITEM_1", cmdmostchangetid);
				if (nMOSCItem > 0)
                {
					// Removes any earlier tooltip registration on this control before adding new
					// ones. The callback may run again each time the panel refreshes.
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(nMOSCItem, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(nMOSCItem, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
					imageName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", nMOSCItem);
                }
					
            }
        }
        return imageName;
    }

    /// <summary>
    /// Opens the s4_6 panel for the pressed item id while the press lasts. OnReleaseSelectUI closes
    /// it again.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
        }
    }

    void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
    }

    /// <summary>
    /// Shows the owned and required amounts of the first required item. The text is yellow when the
    /// player holds enough and red otherwise. For example, owning 3 with 5 required gives the red
    /// colour tag, then "3 / 5", then the closing tag.
    /// </summary>
    string Onxxx_g3_11_2_4_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        StringBuilder label = new StringBuilder();
        if (a_KeyValue > 0)
        {
			long cmdmostchangetid = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(a_KeyValue);
			if (cmdmostchangetid > 0)
            {
				long nMOSCItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_ITEM_1", cmdmostchangetid);
                if (nMOSCItem > 0)
                {
                    long itemCount_money = CSItemBasicInfo.Instance.GetItemAmountTID(nMOSCItem);
					long nMOSCItemCount1 = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_ITEM_COUNT_1", cmdmostchangetid);
					if (itemCount_money >= nMOSCItemCount1)
                        label.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
                    else
                        label.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    label.Append(itemCount_money.ToString());
                    label.Append(" / ");
					label.Append(nMOSCItemCount1.ToString());
                    label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                }
            }
        }
        return label.ToString();
    }

    string Onxxx_g3_11_2_4_3_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_11__6");
    }

    string Onxxx_g3_11_3_1_ChangeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.None;
        // The button is disabled with DEF_NAME_UI_1569 only when both checks fail. Enough items or
        // enough gold alone enables it with DEF_NAME_UI_1568. Both checks read m_SelectUID, not
        // a_KeyValue.
        if (a_KeyValue > 0)
        {
            if (!IsEnoughCost() && !IsEnoughGold())
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
            else
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1568, true);
        }
        return string.Empty;
    }   

    string Onxxx_g3_11_3_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        if (a_KeyValue > 0)
        {
            // When the items are short, the label is lifted 8 units. This leaves room for the gold
            // icon and price that the two callbacks below show only in that same case. Otherwise
            // it stays centred at zero.
            if (!IsEnoughCost())
                a_GO.transform.localPosition = new Vector3(0, 8, 0);
            else
                a_GO.transform.localPosition = Vector3.zero;
        }
        return CSUtils.GetLocalString("CSG3_11__7");
    }      

    string Onxxx_g3_11_3_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.ImageName;
        string imageName = string.Empty;
        if (a_KeyValue > 0)
        {
            // The gold icon appears only when the items are short. In that case the button stands
            // for paying gold instead.
            if (!IsEnoughCost())
                imageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GOLD);            
        }
        return imageName;
    }

    /// <summary>
    /// The gold price is shown only when the items are short. It is formatted with group
    /// separators, so 12000 becomes "12,000" under a culture that uses commas. It is wrapped in red
    /// colour tags when the player's gold is below it.
    /// </summary>
    string Onxxx_g3_11_3_1_3_Price(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        StringBuilder label = new StringBuilder();
        if (a_KeyValue > 0)
        {
            if (!IsEnoughCost())
            {
				long cmdmostchangetid = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(a_KeyValue);
				if (cmdmostchangetid > 0)
                {
                    long gold = CSPlayer.Instance.GetMyGold();
					long nMOSCReqGold = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_REQ_GOLD", cmdmostchangetid);
					if (gold >= nMOSCReqGold)
                    {
						label.Append(string.Format("{0:N0}", nMOSCReqGold));
                    }
                    else
                    {
                        label.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
						label.Append(string.Format("{0:N0}", nMOSCReqGold));
                        label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }                    
                }                 
            }
        }
        return label.ToString();
    }      

    string Onxxx_g3_11_3_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_11__8");
    }
    #endregion

    #region Util
    /// <summary>
    /// Returns true only when m_SelectUID is set and a MOSChange id and a first item id both exist.
    /// The owned count must also be at least MOSC_SKC_ITEM_COUNT_1. A required count of zero passes
    /// with any owned amount.
    /// </summary>
    bool IsEnoughCost()
    {
        bool isCost = false;
		if (m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
        {
			long cmdmostchangetid = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_SelectUID);
			if (cmdmostchangetid > 0)
            {
				long nMOSCItem = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_ITEM_1", cmdmostchangetid);
				if (nMOSCItem > 0)
                {
                    long itemCount_money = CSItemBasicInfo.Instance.GetItemAmountTID(nMOSCItem);
					long nMOSCItemCount1 = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_ITEM_COUNT_1", cmdmostchangetid);
					if (itemCount_money >= nMOSCItemCount1)
                        isCost = true;
                }
            }            
        }
        return isCost;
    }

    /// <summary>
    /// Compares the player's gold with MOSC_SKC_REQ_GOLD for the stored key. Unlike IsEnoughCost it
    /// does not check for a required item first.
    /// </summary>
    bool IsEnoughGold()
    {
        bool isGold = false;
		if (m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
        {
			long cmdmostchangetid = CSCMDBasicInfo.Instance.GetCMDMOSChangeTID(m_SelectUID);
			if (cmdmostchangetid > 0)
            {
                long gold = CSPlayer.Instance.GetMyGold();
				long nMOSCReqGold = CSVDataParser.Instance.GetIntData("MOSChange", "MOSC_SKC_REQ_GOLD", cmdmostchangetid);
				if (gold >= nMOSCReqGold)
                {
                    isGold = true;
                }
            }
        }
        return isGold;
    }
    #endregion
}
