/*
 * Runs the tavern screen, which lists visiting commanders in a grid and offers a hire button per
 * visitor plus footer buttons to revisit, hire all, and add visit slots. The grid is filled from
 * CSUIManagerUtils.GetCMDUIDList, with each row's index as its key and the commander UID stored as
 * par1. The string and image handlers registered in InitUIManager receive that row index as
 * a_KeyValue and look the UID up through m_GridBuilder, which they all share. Buttons mostly check
 * silver, gold or slot limits locally and then send a CSGamePacket request. OnOpenAct plays a
 * recruit effect on a row and afterwards reopens the screen so the grid is rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;

public class CSG19_1 : UIManager2
{
    /// <summary>
    /// Builder of the visitor grid, set in UpdateGridControls and dropped on MSG_UIOPEN. Its par1
    /// values are the visitor UIDs, indexed by grid row. Every per-row handler returns an empty
    /// string while it is null, so cells stay blank until the grid has been rebuilt.
    /// </summary>
    NGUIGridBuilder  m_GridBuilder  = null;
    // Methods

    public CSG19_1()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }
    
    /// <summary>
    /// Binds each control name to the handler with the same suffix. The four numbered controls of
    /// each visit-slot row (…_2_2_1 to …_2_2_4) forward to one shared group method and pass the
    /// slot index 1 to 4. Button handlers are registered last.
    /// </summary>
    protected override void InitUIManager()
    {
        // 글로벌 UI 스트링 / 이미지 커맨드 핸들링
        SpecialControlHandler.Add("g19_1_1_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_1_1_Title));
        
        // Cells of each visitor row. These handlers read the row index from a_KeyValue and the UID
        // from m_GridBuilder.
        SpecialControlHandler.Add("g19_1_2_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_0_BG));
        SpecialControlHandler.Add("g19_1_2_1_1_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_2_1_Value));
        SpecialControlHandler.Add("g19_1_2_1_1_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_2_2_Icon));
        SpecialControlHandler.Add("g19_1_2_1_1_2_3_Buy", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_2_3_Buy));
        SpecialControlHandler.Add("g19_1_2_1_1_3_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_1_Icon));
        SpecialControlHandler.Add("g19_1_2_1_1_3_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_2_Name));
        SpecialControlHandler.Add("g19_1_2_1_1_3_3_Mos", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_3_Mos));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_1_1_Name));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_2_1_Name));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_3_1_Name));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_1_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_1_2_Value));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_2_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_2_2_Value));
        SpecialControlHandler.Add("g19_1_2_1_1_3_4_3_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_4_3_2_Value));
        SpecialControlHandler.Add("g19_1_2_1_1_3_6_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_1_1_3_6_Grade));
        
        // Controls of the four visit-slot rows. What they show depends only on GetVisitType for
        // their slot index, not on the grid.
        SpecialControlHandler.Add("g19_1_2_2_1_Item", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_Item));
        SpecialControlHandler.Add("g19_1_2_2_2_Item", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_Item));
        SpecialControlHandler.Add("g19_1_2_2_3_Item", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_Item));
        SpecialControlHandler.Add("g19_1_2_2_4_Item", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_Item));

        SpecialControlHandler.Add("g19_1_2_2_1_0_BG_Sub", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_0_BG_Sub));
        SpecialControlHandler.Add("g19_1_2_2_2_0_BG_Sub", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_0_BG_Sub));
        SpecialControlHandler.Add("g19_1_2_2_3_0_BG_Sub", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_0_BG_Sub));
        SpecialControlHandler.Add("g19_1_2_2_4_0_BG_Sub", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_0_BG_Sub));

        SpecialControlHandler.Add("g19_1_2_2_1_2_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_2_2_1_Value));
        SpecialControlHandler.Add("g19_1_2_2_2_2_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_2_2_1_Value));
        SpecialControlHandler.Add("g19_1_2_2_3_2_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_2_2_1_Value));
        SpecialControlHandler.Add("g19_1_2_2_4_2_2_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_2_2_1_Value));

        SpecialControlHandler.Add("g19_1_2_2_1_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_2_2_2_Icon));
        SpecialControlHandler.Add("g19_1_2_2_2_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_2_2_2_Icon));
        SpecialControlHandler.Add("g19_1_2_2_3_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_2_2_2_Icon));
        SpecialControlHandler.Add("g19_1_2_2_4_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_2_2_2_Icon));

        SpecialControlHandler.Add("g19_1_2_2_1_2_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_2_3_Name));
        SpecialControlHandler.Add("g19_1_2_2_2_2_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_2_3_Name));
        SpecialControlHandler.Add("g19_1_2_2_3_2_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_2_3_Name));
        SpecialControlHandler.Add("g19_1_2_2_4_2_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_2_3_Name));

        SpecialControlHandler.Add("g19_1_2_2_1_3_Confirm", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_1_3_Confirm));
        SpecialControlHandler.Add("g19_1_2_2_2_3_Confirm", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_2_3_Confirm));
        SpecialControlHandler.Add("g19_1_2_2_3_3_Confirm", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_3_3_Confirm));
        SpecialControlHandler.Add("g19_1_2_2_4_3_Confirm", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_2_2_4_3_Confirm));

        // Footer controls, driven by the tavern refresh state and by the player's current
        // visit-slot count.
        SpecialControlHandler.Add("g19_1_3_1_Timer", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_1_Timer));
        SpecialControlHandler.Add("g19_1_3_1_1_Timer", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_1_1_Timer));
        SpecialControlHandler.Add("g19_1_3_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_2_1_Label));
        SpecialControlHandler.Add("g19_1_3_2_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_2_2_1_Icon));
        SpecialControlHandler.Add("g19_1_3_2_2_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_2_2_2_Value));
        SpecialControlHandler.Add("g19_1_3_2_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_2_2_3_Label));
        SpecialControlHandler.Add("g19_1_3_3_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_3_1_Label));
        SpecialControlHandler.Add("g19_1_3_4_IncreaseBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_4_IncreaseBtn));
        SpecialControlHandler.Add("g19_1_3_4_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_4_1_Label));
        SpecialControlHandler.Add("g19_1_3_4_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_4_2_1_Icon));
        SpecialControlHandler.Add("g19_1_3_4_2_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g19_1_3_4_2_2_Value));
    
        InitButtonHandler();
    }

    /// <summary>
    /// On MSG_UIOPEN the old grid rows are destroyed and the reference is cleared before the base
    /// class handles the message. From then on every per-row handler renders empty until
    /// UpdateGridControls adopts a builder again.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if(a_MessageID == UIMessage.MSG_UIOPEN && m_GridBuilder != null)
        {
            m_GridBuilder.ClearAndDestroy(this);
            m_GridBuilder = null;
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    //GridEvent
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle t_Toggle = a_GO.GetComponent<UIToggle>();
            if(t_Toggle != null)
            {
                if (t_Toggle.value)
                {
                    long t_KeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
                }
            }            
        }
    }
    /// <summary>
    /// Rebuilds only the grid named g19_1_2_1_Grid and leaves other grids to the base class.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if(a_GO.name == "g19_1_2_1_Grid" && a_GridBuilder != null)
        {
            // Both the builder held until now and the incoming one are cleared before the incoming
            // one is adopted, so rows from an earlier fill never stay behind.
            if (m_GridBuilder != null)
            {
                m_GridBuilder.ClearAndDestroy(this);
            }

            a_GridBuilder.ClearAndDestroy(this);
            m_GridBuilder = a_GridBuilder;
            // Row i gets KeyValue i and par1 set to the i-th UID. For the list [501, 733], row 0
            // carries 501 and row 1 carries 733, and handlers called with a_KeyValue 1 then
            // resolve to 733. An empty list produces a table with no rows.
            List<long> t_CMDList = TSingleton<CSUIManagerUtils>.Instance.GetCMDUIDList();
            for (int i = 0; i < t_CMDList.Count; i++)
            {
                SortingData2 t_GridData = new SortingData2();
                t_GridData.KeyValue = i;
                t_GridData.par1 = t_CMDList[i];
                m_GridBuilder.AddData(i, t_GridData);
            }
            m_GridBuilder.ReMakeTable(this, false);
        }
    }
    
    /// <summary>
    /// The first two buttons are bound with the GameObject variant, so their handlers receive the
    /// clicked object; the hire button needs it to read its row index.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g19_1_1_2_ExitBtn", "OnClick_g19_1_1_2_ExitBtn");
        EventButtonAdder_ParamGameObject("g19_1_2_1_1_1_Btn", "OnClick_g19_1_2_1_1_1_Btn");
        EventButtonAdder("g19_1_3_2_ReVisitBtn", "OnClick_g19_1_3_2_ReVisitBtn");
        EventButtonAdder("g19_1_3_3_AllHireBtn", "OnClick_g19_1_3_3_AllHireBtn");
        EventButtonAdder("g19_1_3_4_IncreaseBtn", "OnClick_g19_1_3_4_IncreaseBtn");
    }

    /// <summary>
    /// Alarms are refreshed first, and then this screen is deleted by the name of its own
    /// GameObject.
    /// </summary>
    private void OnClick_g19_1_1_2_ExitBtn(GameObject a_GO)
    {
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Hires the visitor of the clicked row. The button's UIContents key value is the row index,
    /// and par1 of that row gives the UID. A negative index or a UID of zero or less does nothing.
    /// </summary>
    private void OnClick_g19_1_2_1_1_1_Btn(GameObject a_GO)
    {
        UIContents t_Contents = a_GO.GetComponent<UIContents>();
        if (t_Contents != null)
        {
            long t_Index = t_Contents.GetKeyValue();
            if (t_Index >= 0)
            {
                // Reads m_GridBuilder directly, so a click can only be handled after the grid has
                // been built.
                long t_UID = m_GridBuilder.GetSortData_Par1((int)t_Index);
                if (t_UID > 0)
                {
                   

                    // Silver is checked first. The roster limits are checked only when the player
                    // can pay the visit price.
                    if (IsConditionSilver(t_UID))
                    {
                        long t_CurCount = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
                        long t_MaxCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);
                        long t_LimitMaxCount = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;

                        // The fixed DEF_CMD_SLOT_COUNT_MAX cap is tested before the player's own
                        // capacity (player data 10006). A player at the hard cap therefore gets
                        // SYS_CMD_SLOT_MAX and is never offered an extension. For example, with 20
                        // commanders, capacity 20 and a cap of 20, the first branch is taken.
                        if (t_CurCount >= t_LimitMaxCount)
                        {
                            //메세지     더이상  ~~ 할수 없습니다.
                            MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX", 0);
                        }
                        else if (t_CurCount >= t_MaxCount)
                        {
                            // Input is unblocked before the extension prompt opens, so the player
                            // can answer it. The prompt receives the expansion price and unit as
                            // its two parameters, in that order.
                            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);


                            //슬롯 확장이 필요 합니다.    슬롯 확장
                            long t_Price = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
                            long t_Unit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;

                            List<long> a_ParamList = new List<long>();
                            a_ParamList.Add(t_Price);
                            a_ParamList.Add(t_Unit);

                            MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0
                                , null, a_ParamList);
                        }
                        else
                        {
                            // IsAllHire is set to false to mark a single hire.
                            // OnUpdateAllHireCoroutine sets it to true for its run.
                            TSingleton<CSUIManagerUtils>.Instance.IsAllHire = false;
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1(t_UID);
                        }
                    }
                    else
                    {
                        //메세지     실버가 부족합니다.     실버 이동 
                        MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// When IsForceRefresh is true, the revisit is a paid forced visit costing
    /// GetRequestRevisitPrice gold. Otherwise a free visit request is sent. For example, with 80
    /// gold against the price of 100, SYS_LACK_GOLDMIX is shown and no request is sent.
    /// </summary>
    private void OnClick_g19_1_3_2_ReVisitBtn()
    {
        if (TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
        {
            long t_MyGold = CSPlayer.Instance.GetMyGold();
            long t_Price = GetRequestRevisitPrice();
            if (t_MyGold >= t_Price)
            {
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_FORCE_VISITTAVERN();
            }
            else
            {
                //메세지     비달권이 부족합니다.     비달권 교환 팝업
                MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0);
            }
        }
        else
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_VISITTAVERN();
        }
    }

    /// <summary>
    /// Fixed price of a forced revisit. The footer icon and value handlers show the price only
    /// while it is above zero, so a value of 0 hides both.
    /// </summary>
    private long GetRequestRevisitPrice()
    {
        return 100;
    }

    /// <summary>
    /// Starts the hire-all coroutine only while GetRestCount reports visitors left. It is started
    /// by name, so it can also be stopped by that name.
    /// </summary>
    private void OnClick_g19_1_3_3_AllHireBtn()
    {
        if (TSingleton<CSUIManagerUtils>.Instance.GetRestCount() > 0)
        {
            StartCoroutine("OnUpdateAllHireCoroutine");
        }
    }

    /// <summary>
    /// Buys one more visit slot. The current count comes from player data 10007. The price is 1000
    /// gold at 2 slots, 2000 at 3, and 0 for any other count below the maximum. For example, with 3
    /// slots and 1500 gold, 1500 is less than 2000 and SYS_LACK_GOLDMIX is shown. The same two
    /// prices appear in Onxxx_g19_1_2_2_Group_PriceValue and Onxxx_g19_1_3_4_2_2_Value, which key
    /// them by the slot that would open (current + 1), so all three must change together.
    /// </summary>
    private void OnClick_g19_1_3_4_IncreaseBtn(int a_Param)
    {
        long t_MaxSlot = GlobalVar.CONST_MaxTavernSlot;
        long t_CurSlot = CSPlayer.Instance.GetPlayerData(0, 10007);

        if (t_CurSlot < t_MaxSlot)
        {
            long t_Price = 0;

            if (t_CurSlot == 2)
            {
                t_Price = 1000;
            }
            else if (t_CurSlot == 3)
            {
                t_Price = 2000;
            }

            long t_CurGold = CSPlayer.Instance.GetMyGold();

            if (t_CurGold >= t_Price)
            {
                // The request carries no price, so the gold check here only decides whether the
                // request is sent.
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ADD_TARVERNSLOT();
            }
            else
            {
                //메세지     비달권이 부족합니다.     비달권 교환 팝업
                MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0);
            }
        }
    }

    //Processor
    private string Onxxx_g19_1_1_1_Title(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Every handler returns the text or image name for its control, and sets a_ResultType to
        // say which one it is. When it sets None, the handler has changed the control itself and
        // the returned string is empty.
        a_ResultType = ScriptNameType.StringName;

        string t_String = CSUtils.GetLocalString("CSG19_1__1");

        return t_String;
    }

    /// <summary>
    /// Picks the row background by whether the visitor is high grade: DEF_NAME_UI_1355 for high
    /// grade, DEF_NAME_UI_1354 otherwise. Returns an empty name when there is no grid or the UID is
    /// zero or less.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_0_BG(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        if(m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if(t_UID > 0)
            {
                if(CSCMDBasicInfo.Instance.IsCMDHighGrade(t_UID))
                {
                    t_ImageName = CSReadOnly.DEF_NAME_UI_1355;
                }
                else
                {
                    t_ImageName = CSReadOnly.DEF_NAME_UI_1354;
                }
            }
        }

        return t_ImageName;
    }

    private string Onxxx_g19_1_2_1_1_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                long t_Visitsilver = CSCMDBasicInfo.Instance.GetCMDVisitPriceSilver(t_UID);
                // Formats with thousands grouping in the current culture; a price of 12500 shows
                // as "12,500" in an English culture.
                t_String = string.Format("{0:N0}", t_Visitsilver);
            }
        }

        return t_String;
    }

    private string Onxxx_g19_1_2_1_1_2_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        if (m_GridBuilder != null)
        {
            // Needs only the grid to exist. Every row shows the same silver-stone icon, since the
            // visit price is always paid in silver (see IsConditionSilver).
            t_ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)soCharMoneyType2.siSliverStone);
        }

        return t_ImageName;
    }

    private string Onxxx_g19_1_2_1_1_2_3_Buy(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG19_1__2");
    }

    /// <summary>
    /// Illustration of the row's visitor, looked up by UID.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_3_1_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_ImageName = CSCMDBasicInfo.Instance.GetCMDIllustrationName(t_UID);
            }
        }

        return t_ImageName;
    }

    private string Onxxx_g19_1_2_1_1_3_2_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_String = CSCMDBasicInfo.Instance.GetCMDName(t_UID);
            }
        }

        return t_String;
    }

    /// <summary>
    /// Icon name taken from GetCMDMOSIcon for the row's UID.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_3_3_Mos(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_ImageName = CSCMDBasicInfo.Instance.GetCMDMOSIcon(t_UID);
            }
        }

        return t_ImageName;
    }

    /// <summary>
    /// The three stat captions are fixed localized labels, shown only for a row that resolves to a
    /// valid UID.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_3_4_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_String = CSUtils.GetLocalString("CSG19_1__3");
            }
        }

        return t_String;
    }

    private string Onxxx_g19_1_2_1_1_3_4_2_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_String = CSUtils.GetLocalString("CSG19_1__4");
            }
        }

        return t_String;
    }

    private string Onxxx_g19_1_2_1_1_3_4_3_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                t_String = CSUtils.GetLocalString("CSG19_1__5");
            }
        }

        return t_String;
    }

    /// <summary>
    /// The three stat values come from the player's Commander record for the UID and stay empty
    /// when GetCommander returns null. The rows are not in numeric order: _1_2 shows variable 111,
    /// _2_2 shows 113 and _3_2 shows 112.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_3_4_1_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                PlayerData.Commander t_Commander = CSPlayer.Instance.GetCommander(t_UID);

                if (t_Commander != null)
                    t_String = t_Commander.GetVarValue(111).ToString();
            }
        }

        return t_String;
    }

    private string Onxxx_g19_1_2_1_1_3_4_2_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                PlayerData.Commander t_Commander = CSPlayer.Instance.GetCommander(t_UID);

                if (t_Commander != null)
                    t_String = t_Commander.GetVarValue(113).ToString();
            }
        }

        return t_String;
    }

    private string Onxxx_g19_1_2_1_1_3_4_3_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                PlayerData.Commander t_Commander = CSPlayer.Instance.GetCommander(t_UID);
                if (t_Commander != null)
                    t_String = t_Commander.GetVarValue(112).ToString();
            }
        }

        return t_String;
    }

    /// <summary>
    /// Draws the grade sprites itself, so it returns None and an empty string.
    /// </summary>
    private string Onxxx_g19_1_2_1_1_3_6_Grade(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        //이전 이펙트 삭제
        TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

        string t_String = string.Empty;

        if (m_GridBuilder != null)
        {
            long t_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (t_UID > 0)
            {
                UIGrid t_Grid = a_GO.GetComponent<UIGrid>();

                if (t_Grid != null)
                {
                    //각성 여부는 얻는 곳에 따라 달라진다.  커맨더 리스트의 경우 AWAKE 를 지정 해줘하지만 여관데이터의 경우 수치가 들어가 있다.
                    long t_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(t_UID);
                    // The awakening lookup takes the same UID that the grade lookup takes.
                    long t_AwakeClass = CSCMDBasicInfo.Instance.GetCMDCurAwakening(t_UID);
                    // The cell width is set before the sprites are added, and repositionNow makes
                    // the NGUI UIGrid lay its children out again on its next update.
                    t_Grid.cellWidth = 16;
                    TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, t_Grade, t_Grade, t_AwakeClass
                        , new Vector2(20, 20), 25, -1f);
                    t_Grid.repositionNow = true;
                }
            }
        }

        return t_String;
    }

    //@brief/@desc: g19_1_2_2_1_Item 처리자
    private string Onxxx_g19_1_2_2_1_Item(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Item(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_Item 처리자
    private string Onxxx_g19_1_2_2_2_Item(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Item(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_Item 처리자
    private string Onxxx_g19_1_2_2_3_Item(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Item(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_Item 처리자
    private string Onxxx_g19_1_2_2_4_Item(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Item(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shows a visit-slot row unless its slot is CLOSE, in which case the whole row is hidden and
    /// its other controls go unseen.
    /// </summary>
    private string Onxxx_g19_1_2_2_Group_Item(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string t_String = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.CLOSE)
        {
            a_GO.gameObject.SetActive(false);
        }
        else
        {
           a_GO.gameObject.SetActive(true);
        }

        return t_String;
    }

    //@brief/@desc: g19_1_2_2_1_0_BG 처리자
    private string Onxxx_g19_1_2_2_1_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_BG_Sub(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_0_BG 처리자
    private string Onxxx_g19_1_2_2_2_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_BG_Sub(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_0_BG 처리자
    private string Onxxx_g19_1_2_2_3_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_BG_Sub(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_0_BG 처리자
    private string Onxxx_g19_1_2_2_4_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_BG_Sub(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Only a COMPLETE slot gets the DEF_NAME_UI_1326 background. OPEN and CLOSE slots get an empty
    /// image name.
    /// </summary>
    private string Onxxx_g19_1_2_2_Group_BG_Sub(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.COMPLETE)
        {
            t_ImageName = CSReadOnly.DEF_NAME_UI_1326;
        }

        return t_ImageName;
    }

    //@brief/@desc: g19_1_2_2_1_2_2_1_Value 처리자
    private string Onxxx_g19_1_2_2_1_2_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceValue(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_2_2_1_Value 처리자
    private string Onxxx_g19_1_2_2_2_2_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceValue(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_2_2_1_Value 처리자
    private string Onxxx_g19_1_2_2_3_2_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceValue(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_2_2_1_Value 처리자
    private string Onxxx_g19_1_2_2_4_2_2_1_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceValue(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Price label of an OPEN slot: "1000" for slot 3 and "2000" for slot 4. Slots 1 and 2 stay
    /// empty even when OPEN. Unlike the N0-formatted prices elsewhere, these strings have no
    /// thousands separator.
    /// </summary>
    private string Onxxx_g19_1_2_2_Group_PriceValue(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.OPEN)
        {
            if (a_Index == 3)
            {
                t_String = 1000.ToString();
            }
            else if(a_Index == 4)
            {
                t_String = 2000.ToString();
            }
        }

        return t_String;
    }

    //@brief/@desc: g19_1_2_2_1_2_2_2_Icon 처리자
    private string Onxxx_g19_1_2_2_1_2_2_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceIcon(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_2_2_2_Icon 처리자
    private string Onxxx_g19_1_2_2_2_2_2_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceIcon(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_2_2_2_Icon 처리자
    private string Onxxx_g19_1_2_2_3_2_2_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceIcon(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_2_2_2_Icon 처리자
    private string Onxxx_g19_1_2_2_4_2_2_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_PriceIcon(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Every OPEN slot shows the gold-stone icon, including slots 1 and 2, whose price label stays
    /// empty.
    /// </summary>
    private string Onxxx_g19_1_2_2_Group_PriceIcon(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.OPEN)
        {
            t_ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)soCharMoneyType2.siGoldStone);
        }

        return t_ImageName;
    }

    //@brief/@desc: g19_1_2_2_1_2_3_Name 처리자
    private string Onxxx_g19_1_2_2_1_2_3_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Name(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_2_3_Name 처리자
    private string Onxxx_g19_1_2_2_2_2_3_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Name(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_2_3_Name 처리자
    private string Onxxx_g19_1_2_2_3_2_3_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Name(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_2_3_Name 처리자
    private string Onxxx_g19_1_2_2_4_2_3_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Name(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// OPEN slots carry the CSG19_1__6 caption, and COMPLETE slots carry the CSG19_1__7 confirm
    /// label instead. The two never show together.
    /// </summary>
    private string Onxxx_g19_1_2_2_Group_Name(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.OPEN)
        {
            t_String = CSUtils.GetLocalString("CSG19_1__6");
        }

        return t_String;
    }

    //@brief/@desc: g19_1_2_2_1_3_Confirm 처리자
    private string Onxxx_g19_1_2_2_1_3_Confirm(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Confirm(a_GO, 1, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_2_3_Confirm 처리자
    private string Onxxx_g19_1_2_2_2_3_Confirm(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Confirm(a_GO, 2, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_3_3_Confirm 처리자
    private string Onxxx_g19_1_2_2_3_3_Confirm(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Confirm(a_GO, 3, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    //@brief/@desc: g19_1_2_2_4_3_Confirm 처리자
    private string Onxxx_g19_1_2_2_4_3_Confirm(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g19_1_2_2_Group_Confirm(a_GO, 4, a_KeyVar, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g19_1_2_2_Group_Confirm(GameObject a_GO, long a_Index, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        VISIT_TYPE t_Type = GetVisitType(a_Index);

        if (t_Type == VISIT_TYPE.COMPLETE)
        {
            t_String = CSUtils.GetLocalString("CSG19_1__7");
        }

        return t_String;
    }

    /// <summary>
    /// Places the timer at its parent's origin while a slot can still be added, and 100 units to
    /// the left when the slot maximum has been reached.
    /// </summary>
    private string Onxxx_g19_1_3_1_Timer(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (IsVisitSlotIncrease())
        {
            a_GO.transform.localPosition = Vector3.zero;
        }
        else
        {
            a_GO.transform.localPosition = new Vector3(-100, 0, 0);
        }

        return string.Empty;
    }

    private string Onxxx_g19_1_3_1_1_Timer(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Stopping by name before starting keeps a single ticking timer, even though this handler
        // runs again on every redraw.
        StopCoroutine("OnUpdateTimeCoroutine");
        StartCoroutine("OnUpdateTimeCoroutine", a_GO);

        return string.Empty;
    }

    private string Onxxx_g19_1_3_2_1_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        // The free-visit caption shows only while IsForceRefresh is false. The three paid-revisit
        // controls that follow show only while it is true, so the two groups never show together.
        if (!TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
        {
            t_String = CSUtils.GetLocalString("CSG19_1__8");
        }

        return t_String;
    }

    private string Onxxx_g19_1_3_2_2_1_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        // The gold icon and the price appear only when the revisit is paid and the price is above
        // zero. With the fixed price of 100, the value reads "100".
        if (TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
        {
            long t_Price = GetRequestRevisitPrice();
            if (t_Price > 0)
            {
                t_ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)soCharMoneyType2.siGoldStone);
            }
        }

        return t_ImageName;
    }

    private string Onxxx_g19_1_3_2_2_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
        {
            long t_Price = GetRequestRevisitPrice();
            if (t_Price > 0)
            {
                t_String = string.Format("{0:N0}", t_Price);
            }
        }
        

        return t_String;
    }

    private string Onxxx_g19_1_3_2_2_3_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
        {
            t_String = CSUtils.GetLocalString("CSG19_1__9");
        }
        

        return t_String;
    }

    private string Onxxx_g19_1_3_3_1_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = CSUtils.GetLocalString("CSG19_1__10");

        return t_String;
    }

    /// <summary>
    /// While more slots can be added, the button is set with 1.0f and true. At the maximum it is
    /// set with 0.0f and false.
    /// </summary>
    private string Onxxx_g19_1_3_4_IncreaseBtn(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (IsVisitSlotIncrease())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
        }
        
        return string.Empty;
    }

    private string Onxxx_g19_1_3_4_1_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = CSUtils.GetLocalString("CSG19_1__11");
        return t_String;
    }

    private string Onxxx_g19_1_3_4_2_1_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string t_ImageName = string.Empty;

        if (IsVisitSlotIncrease())
        {
            t_ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)soCharMoneyType2.siGoldStone);
        }

        return t_ImageName;
    }

    /// <summary>
    /// Price of the next slot to open. With 2 slots the next index is 3 and the label shows "1000";
    /// with 3 slots it is 4 and shows "2000". Any other index, and the 0 returned at the maximum,
    /// leaves the label empty.
    /// </summary>
    private string Onxxx_g19_1_3_4_2_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string t_String = string.Empty;

        if (IsVisitSlotIncrease())
        {
            long t_Idx = GetNextOpenSlotIndex();
            if (t_Idx > 0)
            {
                switch (t_Idx)
                {
                    case 3:
                        t_String = 1000.ToString();
                        break;
                    case 4:
                        t_String = 2000.ToString();
                        break;
                }
            }
        }

        return t_String;
    }

    /// <summary>
    /// A UID of zero or less is never affordable. Equal amounts count as enough: 500 silver against
    /// a price of 500 returns true.
    /// </summary>
    private bool IsConditionSilver(long a_UID)
    {
        bool t_Result = false;

        if (a_UID > 0)
        {
            long t_CurSilver = CSPlayer.Instance.GetMySilver();
            long t_Reqsilver = CSCMDBasicInfo.Instance.GetCMDVisitPriceSilver(a_UID);

            if (t_CurSilver >= t_Reqsilver)
            {
                t_Result = true;
            }
        }

        return t_Result;
    }

    /// <summary>
    /// Classifies slot a_Index (1 to 4) against the current slot count and the rest count. Above
    /// the slot count it is OPEN; otherwise above the rest count it is COMPLETE; otherwise it is
    /// CLOSE. For example, with 2 slots and a rest count of 1, slot 1 is CLOSE (hidden), slot 2 is
    /// COMPLETE, and slots 3 and 4 are OPEN.
    /// </summary>
    private VISIT_TYPE GetVisitType(long a_Index)
    {
        long t_MaxSlot = GlobalVar.CONST_MaxTavernSlot;
        long t_CurSlot = CSPlayer.Instance.GetPlayerData(0, 10007);
        long t_CMDRestCount = TSingleton<CSUIManagerUtils>.Instance.GetRestCount();

        // Initialised to CLOSE explicitly, because the enum's default value, 0, is OPEN.
        VISIT_TYPE t_Type = VISIT_TYPE.CLOSE;
        if (a_Index > t_CurSlot) { t_Type = VISIT_TYPE.OPEN; }
        else if (a_Index > t_CMDRestCount) { t_Type = VISIT_TYPE.COMPLETE; }

        return t_Type;
    }

    /// <summary>
    /// True while the current slot count (player data 10007) is below CONST_MaxTavernSlot. The
    /// timer position, the increase button state and the price icon all depend on this.
    /// </summary>
    private bool IsVisitSlotIncrease()
    {
        long t_MaxSlot = GlobalVar.CONST_MaxTavernSlot;
        long t_CurSlot = CSPlayer.Instance.GetPlayerData(0, 10007);
        if (t_MaxSlot > t_CurSlot)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the current slot count plus one while below the maximum, and 0 once the maximum is
    /// reached. For example, 3 slots gives 4.
    /// </summary>
    private long GetNextOpenSlotIndex()
    {
        long t_MaxSlot = GlobalVar.CONST_MaxTavernSlot;
        long t_CurSlot = CSPlayer.Instance.GetPlayerData(0, 10007);
        long t_Idx = 0;
        if (t_CurSlot < GlobalVar.CONST_MaxTavernSlot)
        {
            t_Idx = t_CurSlot + 1;
        }

        return t_Idx;
    }

    private enum VISIT_TYPE
    {
        OPEN,
        CLOSE,
        COMPLETE
    }

    /// <summary>
    /// While IsForceRefresh holds, rewrites the label once a second as the CSG19_1__12 prefix
    /// followed by the tavern command's remaining time. Once the state ends, or when there is no
    /// tavern data, it writes CSG19_1__13 and finishes. A missing GameObject or label ends it
    /// without any change.
    /// </summary>
    IEnumerator OnUpdateTimeCoroutine(GameObject a_GO)
    {
        if(a_GO != null)
        {
            UILabel t_Label = a_GO.GetComponent<UILabel>();
            if(t_Label != null)
            {
                PlayerData.UserCommand t_TavernData = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(GlobalVar.COMMAND_ID_TAVERN);

                if (t_TavernData != null)
                {
                    while (true)
                    {
                        // The state is checked before each write, so the label switches at most
                        // one second after a refresh becomes free.
                        if (TSingleton<CSUIManagerUtils>.Instance.IsForceRefresh())
                        {
                            t_Label.text = CSUtils.GetLocalString("CSG19_1__12") + t_TavernData.GetRestTimeSTR();
                        }
                        else
                        {
                            break;
                        }
                        yield return new WaitForSeconds(1);
                    }
                }
                t_Label.text = CSUtils.GetLocalString("CSG19_1__13");
            }
        }

        yield return null;
    }

    /// <summary>
    /// Hires visitors one by one until the list empties, silver runs out or the commander roster is
    /// full. Input is blocked for the whole run and unblocked on each exit; the exits for a full
    /// roster and for lacking silver also clear IsAllHire.
    /// </summary>
    IEnumerator OnUpdateAllHireCoroutine()
    {
        TSingleton<CSUIManagerUtils>.Instance.IsAllHire = true;
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        while(true)
        {
            long t_CurCount = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
            long t_MaxAvailableCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10006);

            // Roster full: input is unblocked before the 0.5 s wait. The extension prompt is
            // offered only if visitors are still waiting after that wait.
            if (t_CurCount >= t_MaxAvailableCount)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

                yield return new WaitForSeconds(0.5f);

                List<long> t_UIDList = TSingleton<CSUIManagerUtils>.Instance.GetCMDUIDList();
                if (t_UIDList.Count > 0)
                {
                    //슬롯 확장이 필요 합니다.    슬롯 확장
                    long t_Price = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
                    long t_Unit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;

                    List<long> a_ParamList = new List<long>();
                    a_ParamList.Add(t_Price);
                    a_ParamList.Add(t_Unit);

                    MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0
                        , null, a_ParamList);
                }
                
                TSingleton<CSUIManagerUtils>.Instance.IsAllHire = false;
                yield break;
            }
            else
            {
                // The list is fetched anew on each pass, so every pass hires whatever UID sits
                // first in the list as it stands after the previous wait.
                List<long> t_UIDList = TSingleton<CSUIManagerUtils>.Instance.GetCMDUIDList();
                if (t_UIDList.Count > 0)
                {
                    if (IsConditionSilver(t_UIDList[0]))
                    {
                        // Sends the hire request, waits 1.5 s, and then presses the button of the
                        // 9999_1 popup if that window is open, so the run goes on without the
                        // player touching it.
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1(t_UIDList[0]);
                        //임시코드 - 메세지 팝업을 통해 초기화 시켜줌
                        yield return new WaitForSeconds(1.5f);

                        CSMessageWindow_Type_1 t_MessageWindow = (CSMessageWindow_Type_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("Internal/UI/2D/9999_1_popup");
                        if (t_MessageWindow != null)
                        {
                            t_MessageWindow.OnTouch_9999_1_1_4_Btn();
                        }
                    }
                    else
                    {
                        //메세지     실버가 부족합니다.     실버 이동 
                        MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0);
                        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                        TSingleton<CSUIManagerUtils>.Instance.IsAllHire = false;
                        yield break;
                    }
                }
                else
                {
                    // List empty: waits 0.5 s and unblocks input. IsAllHire is left unchanged on
                    // this exit.
                    yield return new WaitForSeconds(0.5f);
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    yield break;
                }
            }
            // Waits one frame before the roster is checked again.
            yield return null;
        }
        
    }

    /// <summary>
    /// Opens g19_1 again and asks for its g19_1_2_1_Grid to be updated with key 0. That grid is the
    /// one UpdateGridControls rebuilds from the current UID list.
    /// </summary>
    public void OnUpdateUI()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g19_1", true, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g19_1", "g19_1_2_1_Grid", 0);
    }

    /// <summary>
    /// The recruit effect and the input block last one second.
    /// </summary>
    public void OnOpenAct(long a_CMDUID)
    {
        float t_Time = 1f;
        StartCoroutine(OpenActCoroutine(a_CMDUID, t_Time));
    }

    /// <summary>
    /// Finds the grid row whose par1 equals the UID and needs m_GridBuilder to be set. A UID of
    /// zero or less, or no matching row, does nothing and skips the refresh.
    /// </summary>
    IEnumerator OpenActCoroutine(long a_CMDUID, float a_Time)
    {
        if (a_CMDUID > 0)
        {
            GameObject t_GO = m_GridBuilder.GetChild_Par1(a_CMDUID);
            if (t_GO != null)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                // The effect is parented to the row. The refresh runs only after the effect has
                // been destroyed, so the row is not rebuilt while the effect plays on it.
                GameObject t_Effect = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_visit_cmd", Vector3.zero, t_GO.transform);

                List<long> a_ParamList = new List<long>();
                a_ParamList.Add(a_CMDUID);
                //지휘관 이름
                //가 영입되었습니다.
                MsgSystem2.Instance.OnMessage("TEXTBOX_CMD_RECRUIT_SUCCESS", 0, 0
                , null, a_ParamList);

                yield return new WaitForSeconds(a_Time);

                DestroyImmediate(t_Effect);
                // Input is unblocked before OnUpdateUI, so the refreshed screen accepts input at
                // once.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

                OnUpdateUI();
            }
        }
        yield return null;
    }
}
