/*
 * Drives a rotating slot-wheel panel. InitUI reads the L_SLOT_RATIO column of the LuckyTempleSlot
 * table, stores the smallest ratio, asks for the item grid to be rebuilt and starts the
 * free-countdown coroutine. UpdateGridControls then fills the wheel with one 1-based entry per
 * table key and spaces the entries at equal angles; the per-control handlers turn each key into
 * text or sprite names from the player's slot items. The launch button either launches for free or
 * checks gold and shows a confirmation. Launch spins the wheel onto a slot and sends the
 * completion request when the spin ends. OnMsg2 starts a one-second timer that keeps the cooldown
 * label and slot-list request in step through Update_Mask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using System;

public class CSG16_1 : UIManager2
{
    /// <summary>
    /// Smallest distinct L_SLOT_RATIO, set by InitUI before the grid is rebuilt; the icon handler
    /// shows a highlight effect on every slot whose ratio equals it, and it stays 0 if the table
    /// has no keys.
    /// </summary>
    private long mMinProbValue = 0;
    /// <summary>
    /// Firework effect created when a spin lands on one of the two lowest ratios; it is destroyed
    /// at the start of the next Launch and in OnDestroy.
    /// </summary>
    private GameObject m_HighGradeFX;
    private GameObject _freeObj;
    private UILabel _label_Timer;
    private UIButton _launchBtn;
    /// <summary>
    /// Set once the slot list has been requested, so Update_Mask sends that request only once per
    /// cooldown; it is cleared again while the button is disabled or a cooldown is running.
    /// </summary>
    private bool _isReqList;
    private bool _isUpdate;
    private bool _isStop;
    /// <summary>
    /// Slot the current spin lands on; the completion callback reads it, and its value plus one is
    /// the table row key.
    /// </summary>
    private int _index_Result;
    /// <summary>
    /// Slot the wheel currently rests on, starting at 0; it gives the start angle of the next spin
    /// and the foreground that is hidden when that spin begins.
    /// </summary>
    private int _prev_Result;
    /// <summary>
    /// Mirrors the launch button state set by Set_IsEnable_Btn; Update_Mask shows the countdown and
    /// holds back the list request while it is false.
    /// </summary>
    private bool _isEnable_Btn = true;

    #region Init & Term
    protected override void OnDestroy()
    {
        Release();
        _label_Timer = null;
        // Stops the repeating timer so Update_Mask does not run again now that the timer label
        // reference has been cleared.
        CancelInvoke("OnTimerEvent");
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        // Closes the item tooltip that OnClickSelectItem may have opened, so it does not outlive
        // this panel.
        TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
        TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();

        // Stops the firework sound and removes the effect in case the panel closes while the
        // celebration from the last spin is still playing.
        TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
        NGUITools.Destroy(m_HighGradeFX);
    }

    protected override void InitUIManager()
    {
        // SpecialControlHandler
        SpecialControlHandler.Add("g16_1_1_0_Title", Onxxx_g15_1_1_1_Name);
        // The next five registrations fill each slot of the wheel; every handler reads the entry's
        // 1-based key as the slot index plus one.
        SpecialControlHandler.Add("g16_1_2_1_1_0_0_0_BG", Onxxx_g15_1_2_1_1_0_BG);
        SpecialControlHandler.Add("g16_1_2_1_1_0_0_1_Icon", Onxxx_g15_1_2_1_1_2_Icon);
        SpecialControlHandler.Add("g16_1_2_1_1_0_0_2_Amount", Onxxx_g15_1_2_1_1_4_Amount);
        SpecialControlHandler.Add("g16_1_2_1_1_0_0_3_Label", Onxxx_g15_1_2_1_1_3_Name);
        SpecialControlHandler.Add("g16_1_2_1_1_0_0_5_Grade", Onxxx_g16_1_2_1_1_0_0_5_Grade);

     
        SpecialControlHandler.Add("g16_1_2_2_0_0_Free", Onxxx_g16_1_2_2_0_0_Free);
        SpecialControlHandler.Add("g16_1_2_2_0_1_Forced", Onxxx_g16_1_2_2_0_1_Forced);
        SpecialControlHandler.Add("g16_1_2_2_0_0_0_Label", Onxxx_g16_1_2_2_0_0_0_Label);
        SpecialControlHandler.Add("g16_1_2_2_0_1_0_Label", Onxxx_g16_1_2_2_0_1_0_Label);
        SpecialControlHandler.Add("g16_1_2_2_0_1_1_Label", Onxxx_g16_1_2_2_0_1_1_Label);
        // The cost-side countdown label is bound to the same time handler that formats the
        // remaining free-launch time.
        SpecialControlHandler.Add("g16_1_2_2_0_1_3_Label", Onxxx_g16_1_3_1_Time);

        InitButtonHandler();
        // Caches the timer label and launch button after the handlers are in place; Update_Mask
        // later writes to the cached label.
        Set_Mask();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        // The IsInvoking check keeps repeated messages from stacking several one-second timers;
        // with a zero delay the first Update_Mask runs at once.
        if( !IsInvoking("OnTimerEvent") )
        {
            InvokeRepeating("OnTimerEvent", 0f, 1.0f);
        }
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if( a_GO != null )
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if( toggle != null && toggle.value == true )
            {
                long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if( a_GridBuilder != null )
        {
            // Any grid refresh closes the item tooltip, because the entries it pointed at are
            // being rebuilt.
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

            if( a_GridBuilder.name == "g16_1_2_1_1_ItemList" )
            {
                // One entry per row key of LuckyTempleSlot; the KeyValue is i+1, so entry 0 has
                // key 1, which the handlers turn back into slot index 0 and also use as the CSV
                // row key.
                List<long> list_key = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
                
                a_GridBuilder.InitDataWithoutDelete(this);
                for( int i=0; i < list_key.Count; i++ )
                {
                    SortingData2 data = new SortingData2();
                    data.KeyValue = (long)(i+1);
                    a_GridBuilder.AddData(i, data);
                }

                a_GridBuilder.AddMakeTable(this, false);

                // Fans the entries around the wheel: with 8 children iAngle is 45, so child i sits
                // at 45*i degrees on the z axis; Launch relies on this spacing when it computes
                // the stop angle.
                int childcnt = a_GridBuilder.GetChildCount();
                float iAngle = 360.0f / childcnt;

                for( int i=0; i < childcnt; i++ )
                {
                    GameObject child = a_GridBuilder.GetChild(i);
                    child.transform.localEulerAngles = new Vector3(0f, 0f, iAngle * i);
                }
            }
        }

        // Re-enables the launch button and input on every grid refresh, including refreshes of
        // other grids; this is what releases the lock set by OnUpdateConfirm once the wheel is
        // rebuilt.
        Set_IsEnable_Btn(true);
    }

    protected void InitButtonHandler()
    {
        // The launch handler receives the button object, which OnClick_LaunchBtn passes on to the
        // confirmation notice.
        EventButtonAdder_ParamGameObject("g16_1_2_2_0_Btn", "OnClick_LaunchBtn");
        EventButtonAdder("g16_1_3_2_InfoBtn", "OnClick_InfoBtn");
    }

    private void Set_Mask()
    {
        GameObject gb_Countdown = GetGameObject("g16_1_3_1_Time");
        if( gb_Countdown != null ) _label_Timer = gb_Countdown.GetComponent<UILabel>();

        GameObject go_Launch = GetGameObject("g16_1_2_2_0_Btn");
        if( go_Launch ) _launchBtn = go_Launch.GetComponent<UIButton>();
    }
    /// <summary>
    /// Runs every second from OnTimerEvent. sec is the remaining time for the player value read
    /// below; while the button is disabled or sec is not zero it clears the request flag and shows
    /// the countdown, and once the button is enabled and sec has fallen to zero it requests the
    /// slot list a single time.
    /// </summary>
    public void Update_Mask()
    {
        long count_max = GetMaxCount();
        long count_used = CSPlayer.Instance.GetPlayerData(0L, 10129L);
        double sec = CSTimeManager.Instance.GetRemainSeconds(count_used);
        
        if( _isEnable_Btn == false || sec != 0d )
        {
            // 슬롯 목록 요청 Flag Off
            _isReqList = false;
 
            // Adds the remaining seconds to DateTime.MinValue so the localized format can print
            // them as clock parts; sec = 90 gives 00:01:30 on the first day.
            DateTime time, value_time;
            value_time = new DateTime();
            time = value_time.AddSeconds(sec);
            _label_Timer.text = string.Format( CSUtils.GetLocalString("CSG15_1__1"), time );
        }

        if( _isEnable_Btn == true && _isReqList == false && sec <= 0d )
        {
            CSGameConnector.Instance.Reqeust_LuckyTempleList();
            _isReqList = true;
        }
    }

    public void Launch(int a_slotNumber)
    {
        // Clears the firework from an earlier spin before the new spin starts.
        TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
        NGUITools.Destroy(m_HighGradeFX);
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10004");

        _index_Result = a_slotNumber;
        Transform itemsTrans = GetUIGameObject("g16_1_2_1_1_ItemList");
        NGUIGridBuilder itemLayout = itemsTrans.GetComponent<NGUIGridBuilder>();
        int iSrc = _prev_Result;
        int iDest = _index_Result;
        // Both GetChild calls assume the grid already holds entries for the previous and target
        // slots.
        GameObject objPrev = itemLayout.GetChild(iSrc);
        GameObject objSlected = itemLayout.GetChild(iDest);
        Transform prevFGObj = UtilHelper.Find<Transform>(objPrev.transform, "g16_1_2_1_1_0_0_GameObject/g16_1_2_1_1_0_0_4_FG");
        Transform destFGObj = UtilHelper.Find<Transform>(objSlected.transform, "g16_1_2_1_1_0_0_GameObject/g16_1_2_1_1_0_0_4_FG");

        int iTotCnt = 0;
        int iRoundCnt = -6;
        if( itemLayout != null ) iTotCnt = itemLayout.GetChildCount();
        // Entries were placed at +360/N * i, so rotating the list by -360/N * dest brings the
        // target entry to where entry 0 started. With N = 8, prev = 2 and dest = 5, iAng1 = -45,
        // the spin runs from -90 to 360 * -6 - 225 = -2385, which is six extra full turns before
        // stopping on slot 5.
        float iAng1 = (-360.0f) / iTotCnt;
        float iAng0 = iAng1 * iSrc;
        
        float iAng2 = 360 * iRoundCnt + iAng1 * iDest;

        // Hides the highlight on the slot the wheel is leaving; the target's highlight is shown
        // only after the tween completes.
        CSUtilManager.Instance.SetWidgetAlpha(prevFGObj.gameObject, 0.0f);

        // Tweens the list's z rotation over 6 seconds with a cubic ease-out; the null check stops
        // the callback from touching a list destroyed mid-spin.
        LeanTween.value(itemsTrans.gameObject, 
                        (float value) => {
                                                if( itemsTrans != null )
                                                    itemsTrans.localEulerAngles = new Vector3(0f, 0f, value);}, iAng0, iAng2, 6.0f)
                                                    .setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
                                                    {
                                                        CSUtilManager.Instance.SetWidgetAlpha(destFGObj.gameObject, 1.0f);
                                                        // The completion request is sent only when the
                                                        // animation ends, and _prev_Result is updated so the
                                                        // next spin starts from this slot.
                                                        CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);
                                                        _prev_Result = _index_Result;

                                                        // list_prob holds the distinct ratios in ascending
                                                        // order. When there are more than two, the firework
                                                        // plays if the result's ratio equals the lowest or
                                                        // second-lowest; otherwise both values stay 0 and
                                                        // only a ratio of 0 would match.
                                                        List<long> list_prob = GetProbabilityList();
                                                        long resultProb = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", _index_Result + 1);
                                                        long minProb = 0;
                                                        long nextMinProb = 0;
                                                        if( list_prob.Count > 2 )
                                                        {
                                                            minProb = list_prob[0];
                                                            nextMinProb = list_prob[1];
                                                        }

                                                        if( minProb == resultProb || nextMinProb == resultProb )
                                                        {
                                                            TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
                                                            m_HighGradeFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);
                                                        }
                                                    });
    }
    public void Set_IsEnable_Btn(bool flag)
    {
        // Stored for Update_Mask, which holds back the list request and keeps showing the
        // countdown while launching is locked.
        _isEnable_Btn = flag;

        GameObject go_Launch = GetGameObject("g16_1_2_2_0_Btn");
        if( go_Launch ) TSingleton<CSUtilManager>.Instance.SetButtonState(go_Launch, flag);
        
        // Blocks global input while the button is disabled, so no other control can be used while
        // a launch request is pending.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput( !flag );

        // Coroutines started by name can be stopped only by name, so both calls use the string
        // form; restarting keeps a single countdown loop running.
        StopCoroutine("UpdateRemainTimeForFree"); 
        StartCoroutine("UpdateRemainTimeForFree");
    }
    /// <summary>
    /// Tooltip click callback registered by the background handler for item slots; the key is the
    /// item's product ID, and 0 or below opens nothing.
    /// </summary>
    public void OnClickSelectItem(GameObject a_GO, long keyValue)
    {
        if( keyValue > 0 )
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue, false);
        }
    }
    public void OnClickSelectMoney(GameObject a_GO, long keyValue)
    {
        // Callback for money slots; keyValue is a money type value, cast to MoneyType to fetch the
        // description shown in the s4_1 popup.
        if( keyValue > 0 )
        {
            CSS4_1 uiS4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
            if( uiS4_1 != null )
            {
                string moneyKoreanStr = string.Empty;
                moneyKoreanStr = CSUIManagerUtils.Instance.GetMoneyDesc((MoneyType)((int)keyValue));

                uiS4_1.SetText(moneyKoreanStr);
            }
        }
    }
    #endregion

    #region UPDATE EVENT

    public void OnUpdateConfirm()
    {
        // Disables the button and input before sending the request, so the launch cannot be sent
        // twice before the reply rebuilds the grid.
        Set_IsEnable_Btn(false);

        CSGameConnector.Instance.Reqeust_LucyTemple_Launch();
    }

    #endregion

    #region CLICK EVENT
    void OnClick_LaunchBtn(GameObject a_GO)
    {
        // _isUpdate is only read here, and nothing shown assigns it, so this branch always runs.
        if( _isUpdate == false )
        {
            bool isFree = IsFree();
            if( isFree == true )
            {
                OnUpdateConfirm();
            }
            else
            {
                // A paid launch needs gold of at least GetCost; with enough gold the player is
                // asked to confirm, and the panel and button names are passed with the cost.
                bool isBuyable = IsBuyable();
                if( isBuyable == false )
                {
                    // 보유금액 부족. 구매 불가
                    MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
                }
                else
                {
                    long cost = GetCost();
                    TSingleton<CSNoticeWrapper>.Instance.OnMessage(gameObject.name, a_GO.name, "SYS_CONSUM_GOLDMIX", 0L, cost);
                }
            }
        }
    }

    void OnClick_InfoBtn()
    {
        CSG16_2 ui = (CSG16_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g16_2", true);
        if( ui != null )
        {
            // The popup builds its ratio list only when InitUI is called, so it is called right
            // after opening.
            ui.InitUI();
        }
    }
    #endregion

    #region SpecialControlHandler
    private string Onxxx_g15_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG15_1__2");
    }
 
    private string Onxxx_g15_1_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string icon_bg = string.Empty;
        if( keyValue > 0 )
        {
            // Handlers map the 1-based key back to the player's slot index; key 3 reads slot item
            // 2 but CSV row 3.
            int iSlotIdx = (int)keyValue-1;

            icon_bg = CSVDataParser.Instance.GetCSVData("LuckyTempleSlot", "L_SLOT_BG", keyValue);

            CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
            if( item != null )
            {
                switch( item.GetItemType() )
                {
                    case NikeShopItemType.ITEM:
                    {
                        long itemID = item.GetProductID();
                        // The old tooltip binding is removed before the new one is added, so
                        // repeated grid refreshes do not stack click handlers on the same control.
                        CSTooltipManager.Instance.OnDelEvent(cgo);
                        CSTooltipManager.Instance.OnAddEvent(itemID, cgo, "OnClickSelectItem", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                    }
                    break;
                    case NikeShopItemType.MONEY:
                        {
                            long moneyType = item.GetProductID();
                            CSTooltipManager.Instance.OnDelEvent(cgo);
                            CSTooltipManager.Instance.OnAddEvent(moneyType, cgo, "OnClickSelectMoney", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        return icon_bg;
    }

    private string Onxxx_g15_1_2_1_1_1_IconBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconbg = string.Empty;
        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue-1;
            CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
            if( item != null )
            {
                NikeShopItemType type = item.GetItemType();
                if( type == NikeShopItemType.ITEM )
                {
                    long itemTid = item.GetProductID();
                    iconbg = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTid);   
                }
            }
        }

        return iconbg;
    }
    private string Onxxx_g15_1_2_1_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconStr = string.Empty;
        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue - 1;
            CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
            if( item != null )
            {
                switch( item.GetItemType() )
                {
                    case NikeShopItemType.ITEM:
                        {
                            long itemTid = item.GetProductID();
                            // Item icons come from the Item table by product ID, while money icons
                            // come from the money type.
                            iconStr = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", itemTid);
                        }
                        break;
                    case NikeShopItemType.MONEY:
                        {
                            long moneyType = item.GetProductID();
                            iconStr = CSUIManagerUtils.Instance.GetMoneyBigIconString((MoneyType)((int)moneyType));
                        }
                        break;
                    default:
                        break;
                }                

                // Slots whose ratio equals the smallest one get a highlight effect. The effect is
                // created once as the first child at unit scale and is then only toggled on later
                // refreshes; for other ratios an existing first child is hidden.
                long prob = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", keyValue);
                if( prob == mMinProbValue )
                {
                    if( cgo.transform.childCount > 0 )
                    {
                        Transform fxEffect = cgo.transform.GetChild(0);
                        fxEffect.gameObject.SetActive(true);
                    }
                    else
                    {
                        GameObject go = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_LoginCheck_03", new Vector3(0f, 0f, 0f), cgo.transform );
                        if( go )
                        {
                            go.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                }
                else
                {
                    if( cgo.transform.childCount > 0 )
                    {
                        Transform fxEffect = cgo.transform.GetChild(0);
                        fxEffect.gameObject.SetActive(false);
                    }
                }
            }
        }

        return iconStr;
    }

    private string Onxxx_g15_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;
        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue - 1;
            CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
            if( item != null )
            {
                switch( item.GetItemType() )
                {
                    case NikeShopItemType.ITEM:
                        {
                            long itemTid = item.GetProductID();
                            // The name comes from the Item table for items or from the money type
                            // for money; other types leave the label empty.
                            name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemTid);
                        }
                        break;
                    case NikeShopItemType.MONEY:
                        {
                            name = CSUIManagerUtils.Instance.GetMoneyName( (MoneyType)((int)item.GetProductID()));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        return name;
    }
    private string Onxxx_g15_1_2_1_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long amount = 0;
        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue - 1;
            CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
            if( item != null )
            {
                switch( item.GetItemType() )
                {
                    case NikeShopItemType.ITEM:
                        {
                            long itemTid = item.GetProductID();
                            ItemType type = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTid);
                            amount = item.GetProductAmount();
                        }
                        break;
                    case NikeShopItemType.MONEY:
                        {
                            amount = item.GetProductAmount();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        // A zero amount, or a slot type that is neither item nor money, leaves the label blank
        // instead of showing 0.
        if( amount > 0 )
        {
            return CSUtils.Instance.GetString_Currency(amount);
        }

        return string.Empty;
    }

    private string Onxxx_g16_1_2_1_1_0_0_5_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns an empty string with ScriptNameType.None; the work is done by toggling the star
        // sprites under the control.
        resultType = ScriptNameType.None;

        string grade = string.Empty;
        if( keyValue > 0 && cgo.activeInHierarchy )
        {
            // Passing true also collects inactive sprites, so every star is hidden first and the
            // earlier grade does not carry over.
            UISprite[] aryUISprites = cgo.GetComponentsInChildren<UISprite>(true);
            if( aryUISprites != null )
            {
                for( int i=0; i < aryUISprites.Length; i++ )
                {
                    aryUISprites[i].gameObject.SetActive(false);
                }

                long gradeCount = 0;
                int iSlotIdx = (int)keyValue-1;
                CSLuckyTempleItem item = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(iSlotIdx);
                if( item != null )
                {
                    NikeShopItemType type = item.GetItemType();
                    if( type == NikeShopItemType.ITEM )
                    {
                        long itemTid = item.GetProductID();
                        ItemType itemtype = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTid);
                        // Only items accepted by IsGettableSpirit get stars; their current grade
                        // gives the count, so grade 3 shows sprites 0 to 2 with the same sprite,
                        // and the grid then repositions them.
                        if( CSItemBasicInfo.Instance.IsGettableSpirit(itemTid) == true )
                        {
                            gradeCount = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTid);
                        }
                    }
                }

                UIGrid grid = cgo.GetComponent<UIGrid>();
                if( grid != null )
                {
                    for( int i=0; i < gradeCount; i++ )
                    {
                        aryUISprites[i].gameObject.SetActive(true);
                        TSingleton<CSUtilManager>.Instance.SetUISprite(aryUISprites[i].gameObject, "Common_1033");
                    }

                    grid.repositionNow = true;
                }
            }
            
        }
        

        return grade;
    }
    

    private string Onxxx_g16_1_2_2_0_0_Free(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string string_result = string.Empty;

        // This control and the Forced one below use opposite alphas, so exactly one of the free
        // and paid layouts is visible for the current IsFree result.
        bool isFree = IsFree();
        if( isFree == true )
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        
        return string_result;
    }
    private string Onxxx_g16_1_2_2_0_1_Forced(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string string_result = string.Empty;

        bool isFree = IsFree();
        if( isFree == true )
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }

        return string_result;
    }

    private string Onxxx_g16_1_2_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string string_result = string.Empty;

        string_result = CSUtils.GetLocalString("CSG15_1__8");

        return string_result;
    }
    private string Onxxx_g16_1_2_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string string_result = string.Empty;

        string_result = CSUtils.GetLocalString("CSG15_1__9");

        return string_result;
    }
    private string Onxxx_g16_1_2_2_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string string_result = string.Empty;

        // The cost text gets an NGUI color tag in front when the player's gold is below the cost,
        // so the price is shown in a different color when the launch cannot be afforded.
        long amount = GetCost();
        if( IsBuyable() == false )
        {
            string_result += "[FF2563]";
        }
        string_result += CSUtils.Instance.GetString_Currency(amount);

        return string_result;
    }
    private string Onxxx_g16_1_3_1_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string string_result = string.Empty;

        // While a free launch is available the label is empty; otherwise the remaining seconds are
        // formatted as a TimeSpan.
        bool isFree = IsFree();
        if( cgo != null && isFree == false )
        {
            double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan time = TimeSpan.FromSeconds(remainSec);
            string_result = CSTimeManager.Instance.GetArrTimeSTR(time, 0);
        }

        return string_result;
    }
    #endregion

    #region
    IEnumerator UpdateRemainTimeForFree()
    {
        // Refreshes the controls under the launch button first, then rewrites the countdown label
        // every half second until the free timer reaches zero. If no time is left, the loop is
        // skipped and the label is cleared at once.
        GameObject btnObj = GetGameObject("g16_1_2_2_0_Btn");
        RefreshChildren(btnObj);

        GameObject labelObj = GetGameObject("g16_1_2_2_0_1_3_Label");
        UILabel label = labelObj.GetComponent<UILabel>();
        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
        WaitForSeconds wait = new WaitForSeconds(0.5f);
        while( remainSec > 0 )
        {
            remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan time = TimeSpan.FromSeconds(remainSec);
            label.text = CSTimeManager.Instance.GetArrTimeSTR(time, 0);

            yield return wait;
        }

        // After the countdown ends the label is cleared and the button's children are refreshed
        // again, now that IsFree returns true.
        label.text = string.Empty;
        RefreshChildren(btnObj);

        yield return null;
    }
    /// <summary>
    /// Target of the string-based InvokeRepeating and CancelInvoke calls, so renaming it breaks the
    /// timer.
    /// </summary>
    void OnTimerEvent()
    {
        Update_Mask();
    }
    #endregion

    private long GetMaxCount()
    {
        return 5;
    }
    /// <summary>
    /// Distinct ratios in ascending order: ratios 10, 10, 30 and 5 give [5, 10, 30].
    /// </summary>
    List<long> GetProbabilityList()
    {
        List<long> list_prob = new List<long>();
        List<long> list_key = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
        for( int i=0; i < list_key.Count; i++ )
        {
            long probability = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", list_key[i]);
            if( list_prob.Contains(probability) == false )
            {
                list_prob.Add(probability);
            }
        }
        list_prob.Sort();

        return list_prob;
    }
    private bool IsFree()
    {
        bool flag = false;

        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
        // Zero or negative remaining time counts as free.
        if( remainSec <= 0 )
        {
            flag = true;
        }

        return flag;
    }
    private bool IsBuyable()
    {
        long myGold = CSPlayer.Instance.GetMyGold();
        long bonus_cost = GetCost();
        // Gold equal to the cost is enough, since only a smaller amount fails.
        if( myGold < bonus_cost )
        {
            return false;
        }

        return true;
    }
    public long GetCost()
    {
        return 50;
    }

    /// <summary>
    /// The minimum ratio must be stored before UpdateGrid runs, because the icon handler compares
    /// each slot against mMinProbValue while the grid is built.
    /// </summary>
    public void InitUI()
    {
        List<long> list_prob = new List<long>();
        List<long> list_key = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
        for( int i=0; i < list_key.Count; i++ )
        {
            long probability = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", list_key[i]);
            if( list_prob.Contains(probability) == false )
            {
                list_prob.Add(probability);
            }
        }
        list_prob.Sort();
        if( list_prob.Count > 0 )
        {
            mMinProbValue = list_prob[0];
        }

        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g16_1", "g16_1_2_1_1_ItemList", 0);

        // Restarts the free countdown by name so the label starts ticking when the panel opens.
        StopCoroutine("UpdateRemainTimeForFree");
        StartCoroutine("UpdateRemainTimeForFree");

        string s = CSUtils.GetLocalString("CSG15_1__2");
        SetTitle(s);
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M09");
    }
}
