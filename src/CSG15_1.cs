/*
 * Runs a twelve-slot ring roulette screen. UpdateGridControls fills a fifteen-cell grid, hides
 * three cells and keys the other highlight sprites 0 to 11 in _dic_Srpites. The start button
 * confirms when the free wait is over, or otherwise asks to pay GetCost gold. OnUpdateConfirm
 * sends the launch request, and Launch runs IEnumLaunch, which steps the highlight round the ring,
 * speeds up, slows and stops on the result slot before sending the complete request. A one-second
 * timer started by the first OnMsg2 runs Update_Mask, which shows the mask and wait timer and
 * requests a new list once the wait ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//--------------------------------------------------------------
public class CSG15_1 : UIManager2
{
    //--------------------------------------------------------------------
    private UISprite _sprite_Mask;
    /// <summary>
    /// Both this label and _sprite_Mask are looked up once in Set_Mask; Update_Mask and
    /// Set_IsEnable_Btn use them without null checks, so both must be found before the timer first
    /// fires.
    /// </summary>
    private UILabel _label_Timer;

    /// <summary>
    /// Set by OnUpdateConfirm when a launch is requested and cleared at the end of
    /// UpdateGridControls; while it is set the mask stays opaque and no list request is sent.
    /// </summary>
    private bool _isEnable_Btn;
    /// <summary>
    /// Keeps Update_Mask from sending the list request on every tick; it is cleared again whenever
    /// a launch is pending or the wait is nonzero.
    /// </summary>
    private bool _isReqList;

    /// <summary>
    /// True while IEnumLaunch runs; Launch and the start button do nothing while it is set, and the
    /// 3_1 label shows its caption only then.
    /// </summary>
    private bool _isUpdate;
    /// <summary>
    /// Set by IEnumLaunch when the acceleration count runs out, so the next step switches to
    /// deceleration; it is reset when the spin ends.
    /// </summary>
    private bool _isStop;

    /// <summary>
    /// Ring index, 0 to 11, that the highlight must stop on; given to Launch and sent back with the
    /// complete request.
    /// </summary>
    private int _index_Result;
    /// <summary>
    /// Result of the previous spin, used by OnClick_TestBtn as the starting angle offset.
    /// </summary>
    private int _prev_Result;

    /// <summary>
    /// Highlight sprites keyed by ring index 0 to 11 and rebuilt by UpdateGridControls; IEnumLaunch
    /// reads it by integer key, so every key in that range must be present before a spin.
    /// </summary>
    private Dictionary<long, UISprite> _dic_Srpites = new Dictionary<long, UISprite>();
    //--------------------------------------------------------------------
    private float _delay_Start = 0.08f;
    /// <summary>
    /// Step delays in seconds: acceleration blends from _delay_Start 0.08 toward _delay_Max 0.025,
    /// and deceleration blends from 0.025 back toward _delay_Stop 0.8 as the blend factor falls.
    /// </summary>
    private float _delay_Stop = 0.8f;
    private float _delay_Max = 0.025f;
    //--------------------------------------------------------------------
    public override void OnBackButton()
    {
        // The screen closes only while the exit button is enabled; Launch disables it, so back
        // navigation is blocked during a spin.
        Transform closeBtn = GetUIGameObject("g15_1_1_2_ExitBtn");
        UIButton closeButton = closeBtn.GetComponent<UIButton>();
        if (closeButton.isEnabled)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(name))
                TSingleton<UIPrefabManager>.Instance.UIDelete(name);
        }
    }
    //--------------------------------------------------------------    
    protected override void OnDestroy()
    {
        Release();

        _sprite_Mask = null;
        _label_Timer = null;
        _dic_Srpites.Clear();

        // The timer is cancelled by the same string name used in OnMsg2, so renaming OnTimerEvent
        // means updating both strings.
        CancelInvoke("OnTimerEvent");

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
    }
    //--------------------------------------------------------------
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g15_1_1_1_Name", Onxxx_g15_1_1_1_Name);

        SpecialControlHandler.Add("g15_1_2_1_1_0_BG", Onxxx_g15_1_2_1_1_0_BG);
        SpecialControlHandler.Add("g15_1_2_1_1_1_IconBG", Onxxx_g15_1_2_1_1_1_IconBG);
        SpecialControlHandler.Add("g15_1_2_1_1_2_Icon", Onxxx_g15_1_2_1_1_2_Icon);

        SpecialControlHandler.Add("g15_1_2_1_1_3_Name", Onxxx_g15_1_2_1_1_3_Name);
        SpecialControlHandler.Add("g15_1_2_1_1_4_Amount", Onxxx_g15_1_2_1_1_4_Amount);

        SpecialControlHandler.Add("g15_1_2_2_1_1_Label", Onxxx_g15_1_2_2_1_1_Label);
        SpecialControlHandler.Add("g15_1_2_2_3_1_Label", Onxxx_g15_1_2_2_3_1_Label);

        // Handlers are bound by control name, and the method names need not match: control
        // g15_1_2_2_1_2_Lbl uses Onxxx_g15_1_2_2_2_Lbl and g15_1_2_2_1_3_Lbl uses
        // Onxxx_g15_1_2_2_5_Lbl.
        SpecialControlHandler.Add("g15_1_2_2_1_2_Lbl", Onxxx_g15_1_2_2_2_Lbl);
        SpecialControlHandler.Add("g15_1_3_1_Desc", Onxxx_g15_1_3_1_Desc);
        SpecialControlHandler.Add("g15_1_2_2_1_3_Lbl", Onxxx_g15_1_2_2_5_Lbl);
        SpecialControlHandler.Add("g15_1_2_2_1_4_Lbl", Onxxx_g15_1_2_2_1_4_Lbl);

        InitButtonHandler();

        // Caches the mask sprite and timer label that Update_Mask and Set_IsEnable_Btn read.
        Set_Mask();
    }
    //--------------------------------------------------------------
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        // The IsInvoking check starts the Update_Mask timer only on the first message; it fires at
        // once and then every second until OnDestroy cancels it.
        if (!IsInvoking("OnTimerEvent"))
            InvokeRepeating("OnTimerEvent", 0, 1.0f);
    }
    //--------------------------------------------------------------
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            // Acts only when the toggle's value is on, reading the cell's grid key from its
            // UIContents.
            if (toggle != null && toggle.value)
            {
                long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }
    //----------------------------------------------------------------------------------
    int Convet_SlotIndex(int index)
    {
        // Maps a grid cell index to its ring index. Over cells 0 to 14, minus the hidden 6 to 8,
        // it yields each of 0 to 11 exactly once: for example 14 maps to 6 and 9 maps to 5, while
        // 0 to 4 and 10 keep their index.
        switch (index)
        {
            case 5: return 11;
            case 9: return 5;
            case 11: return 9;
            case 12: return 8;
            case 13: return 7;
            case 14: return 6;
        }

        return index;
    }
    //----------------------------------------------------------------------------------
    int Convert_gridIndex(int index)
    {
        // Inverse of Convet_SlotIndex for ring indices: 9 goes back to cell 11, 11 to cell 5, 5 to
        // cell 9, and 6, 7 and 8 to cells 14, 13 and 12.
        switch (index)
        {
            case 5: return 9;
            case 9: return 11;
            case 8: return 12;
            case 7: return 13;
            case 6: return 14;
            case 11: return 5;
        }

        return index;
    }
    //----------------------------------------------------------------------------------
    bool IsActive_Index(long index)
    {
        // Grid cells 6, 7 and 8 are not part of the ring: UpdateGridControls gives them VarName 0,
        // hides them and registers no sprite for them.
        if (index == 6 || index == 7 || index == 8)
            return true;

        return false;
    }
    //----------------------------------------------------------------------------------
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GridBuilder != null && a_GridBuilder.name == "g15_1_2_1_ItemList")
        {
            // The s4_6 window opened by OnClickSelectUI is closed before the slots are rebuilt.
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

            // Cleared before refilling because Dictionary.Add throws on a key that is already
            // present.
            _dic_Srpites.Clear();

            a_GridBuilder.ClearAndDestroy(this);

            // Each of the 15 cells gets KeyValue i + 1, so 1 to 15, and VarName set to its ring
            // index, or 0 for the hidden cells 6 to 8.
            for (int i = 0, count = 15; i < count; i++)
            {
                long index = 0;
                if (!IsActive_Index(i))
                    index = Convet_SlotIndex(i);

                LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
                sortingData.KeyValue = (i + 1);
                sortingData.VarName = index;

                a_GridBuilder.AddData((int)i, sortingData);
            }

            a_GridBuilder.ReMakeTable(this, false);

            LanvoTra.PlayerData.Nation player = CSPlayer.Instance.GetPlayerNation();
            // With no player nation the method returns here, before the sprites are registered and
            // before Set_IsEnable_Btn(false) runs.
            if (player == null)
                return;

            for (int i = 0, count = 15; i < count; i++)
            {
                // Items are found by the same KeyValue i + 1 assigned above; each visible cell's
                // BG_Sub sprite is stored under its ring index and hidden until the spin lights
                // it.
                GameObject item = a_GridBuilder.GetChildByKeyValue(i + 1);
                if (item != null)
                {
                    if (IsActive_Index(i))
                    {
                        item.SetActive(false);
                    }
                    else
                    {
                        Transform bg = item.transform.Find("g15_1_2_1_1_0_BG_Sub");
                        if (bg != null)
                        {
                            UISprite sprite = bg.GetComponent<UISprite>();

                            int index = Convet_SlotIndex(i);
                            _dic_Srpites.Add(index, sprite);

                            sprite.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        // Any grid refresh clears _isEnable_Btn; the mask alpha itself drops to 0 on the next
        // Update_Mask tick.
        Set_IsEnable_Btn(false);        
    }
    //--------------------------------------------------------------------
    int GetIndex_Previous(int index)
    {
        // Steps back one place on the ring of 12, wrapping 0 to 11.
        int prev = index - 1;
        if (prev < 0)
            prev = 11;

        return prev;
    }
    //--------------------------------------------------------------------
    int GetIndex(int index)
    {
        // Steps forward one place on the ring, wrapping 11 to 0.
        index++;
        if (index == 12)
            index = 0;

        return index;
    }
    //--------------------------------------------------------------------
    IEnumerator IEnumLaunch()
    {
        // Hides every highlight first, reading keys 0 to Count - 1, which matches the ring keys 0
        // to 11.
        for (int i = 0; i < _dic_Srpites.Count; i++)
            _dic_Srpites[i].gameObject.SetActive(false);

        int index = 0;
        float time = 0;
        float delay = 0;

        int _count_Stop = 7 * 2;
        int _count_Acc = 6 * 2;

        bool isDeceleration = false;

        //체크
        _count_Acc = 36 + _index_Result + 3;
        // The counts in effect are N = 39 + _index_Result acceleration steps and 10 deceleration
        // steps. The loop lights N + 10 = 49 + r cells starting at 0, so the last one lit is (48 +
        // r) mod 12 = r. For example, r = 3 gives 52 steps ending on index 3. Changing either
        // count moves the stopping slot.
        _count_Stop = 5 * 2;

        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10004");
        while (_isUpdate)
        {
            // Each step hides the cell lit on the step before, lights the current one and
            // advances; after the final step the break leaves the result cell lit.
            int preIndex = GetIndex_Previous(index);
            _dic_Srpites[preIndex].gameObject.SetActive(false);
            _dic_Srpites[index].gameObject.SetActive(true);

            index = GetIndex(index);

            //STOP
            if (_isStop)
                isDeceleration = true;

            //감속
            if (isDeceleration)
            {
                // In deceleration the blend factor falls, so the delay rises toward 0.8 s; the
                // stop count allows exactly 10 more steps.
                _count_Stop--;
                time = Mathf.Max(time - delay * Time.deltaTime * 20f, 0);
                delay = Mathf.Lerp(_delay_Stop, _delay_Max, time);
            }
            else
            {   //가속
                // On the first step the delay is still 0, so time stays 0 and the delay becomes
                // 0.08 s. On the next step time grows by 0.08 × 1/60 × 40 ≈ 0.053 at 60 fps. It
                // keeps growing until it caps at 1, where the delay reaches 0.025 s.
                time = Mathf.Min(time + delay * Time.deltaTime * 40f, 1f);
                delay = Mathf.Lerp(_delay_Start, _delay_Max, time);
                _count_Acc--;
            }

            //강제종료
            if (_count_Acc == 0)
                _isStop = true;

            //종료
            if (_count_Stop == 0)
            {
                // The stop flag is reset and _isUpdate cleared so a later Launch can start a new
                // spin; the break skips the last wait.
                _isStop = false;
                _isUpdate = false;

                break;
            }

            yield return new WaitForSeconds(delay);
        }

        // The complete request carries the stopped index and is sent only after the highlight has
        // settled.
        CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);
    }
    //--------------------------------------------------------------
    protected void InitButtonHandler()
    {
        // Exit is routed to OnBackButton, so it obeys the same enabled check; the start and test
        // buttons pass their GameObject to the handler.
        EventButtonAdder("g15_1_1_2_ExitBtn", "OnBackButton");
        EventButtonAdder_ParamGameObject("g15_1_2_2_1_Btn", "OnClick_g15_1_2_2_1_Btn");

        EventButtonAdder_ParamGameObject("TestBtn", "OnClick_TestBtn");
    }
    //--------------------------------------------------------------
    void Set_Mask()
    {
        Transform mask = GetUIGameObject("g15_1_2_2_3_Mask");
        if (mask != null)
        {
            _sprite_Mask = mask.GetComponent<UISprite>();
        }
        mask = null;

        mask = GetUIGameObject("g15_1_2_2_4_Time");
        if (mask != null)
        {
            _label_Timer = mask.GetComponent<UILabel>();
        }
        mask = null;
    }

    //----------------------------------------------------------------------------------
    public void Update_Mask()
    {
        long readyLimit = GetMaxCount();
        // A remainSec of 0 is the ready state that both checks below test.
        long cur = CSPlayer.Instance.GetPlayerData(0, 10129);
        double remainSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(cur);

        // While a launch is pending or time remains, the list-request guard is reset. The seconds
        // are added to DateTime's zero value so the format can show them as a time of day; for
        // example 3725 s becomes 01:02:05 on the zero date.
        if (_isEnable_Btn || remainSec != 0)
        {
            _isReqList = false;

            DateTime time = new DateTime();
            DateTime today = time.AddSeconds(remainSec);
            _label_Timer.text = string.Format(CSUtils.GetLocalString("CSG15_1__1"), today);
        }

        if (_isEnable_Btn)
            _sprite_Mask.alpha = 1f;
        else
            _sprite_Mask.alpha = 0f;

        // The list request is sent once when no launch is pending and the wait has ended;
        // _isReqList blocks repeats until the reset above.
        if (!_isEnable_Btn && !_isReqList && remainSec == 0)
        {
            CSGameConnector.Instance.Reqeust_LuckyTempleList();
            _isReqList = true;
        }
    }
    //----------------------------------------------------------------------------------
    public void Launch(int a_slotNumber)
    {
        // Only one spin runs at a time; a call while _isUpdate is set does nothing.
        if (_isUpdate == false)
        {
            // Disabling the exit button also blocks OnBackButton for the length of the spin.
            Transform closeBtn = GetUIGameObject("g15_1_1_2_ExitBtn");
            UIButton closeButton = closeBtn.GetComponent<UIButton>();
            closeButton.isEnabled = false;

            _index_Result = a_slotNumber;
            // _isUpdate is set before the message so Onxxx_g15_1_2_2_3_1_Label sees the spin as
            // running when that label refreshes.
            _isUpdate = true;

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g15_1",
                UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g15_1_2_2_3_1_Label");

            StartCoroutine(IEnumLaunch());

            // _prev_Result is set right after the coroutine starts, so it already equals the new
            // result during the spin.
            _prev_Result = _index_Result;
        }
    }
    //----------------------------------------------------------------------------------
    public void Set_IsEnable_Btn(bool flag)
    {
        // Turning the flag on makes the mask opaque at once; turning it off leaves clearing the
        // alpha to Update_Mask.
        _isEnable_Btn = flag;

        if (_isEnable_Btn)
            _sprite_Mask.alpha = 1f;
    }
    //----------------------------------------------------------------------------------
    public void OnClickSelectUI(GameObject a_GO, long keyValue)
    {
        // Named as the callback in the tooltip event set up by Onxxx_g15_1_2_1_1_0_BG; it opens
        // s4_6 only for positive keys.
        if (keyValue > 0)
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue);
    }
    //----------------------------------------------------------------------------------
    public void OnUpdateConfirm()
    {
        // 스타트
        Set_IsEnable_Btn(true);
        // Set_IsEnable_Btn(true) runs first so the mask is opaque and Update_Mask sends no list
        // request while the launch request is outstanding.
        CSGameConnector.Instance.Reqeust_LucyTemple_Launch();
    }
    //----------------------------------------------------------------------------------
    void OnClick_g15_1_2_2_1_Btn(GameObject a_GO)
    {
        // Clicks do nothing during a spin. When the free wait is over the launch is requested at
        // once. Otherwise, too little gold shows a lack message, and enough gold shows a confirm
        // notice with the cost.
        if (!_isUpdate)
        {
            //무료 체크   
            bool isFree = IsFree();
            if (isFree)
            {
                OnUpdateConfirm();
            }
            else
            {
                //구매가능 체크
                if (!IsBuyable())
                {
                    MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
                }
                else
                {
                    long cost = GetCost();
                    TSingleton<CSNoticeWrapper>.Instance.OnMessage(gameObject.name, a_GO.name, "SYS_CONSUM_GOLDMIX", 0, cost);
                }
            }
        }
    }

    //--------------------------------------------------------------
    void OnClick_TestBtn(GameObject a_GO)
    {
        // Rotates the items transform about z from 0 to degree × prevResult + four full turns +
        // degree × index_Result over 4 s with cubic ease-out. For example, 8 children with
        // previous 2 and result 5 give 45° steps and 90 + 1440 + 225 = 1755°.
        Transform itemsTrans = GetUIGameObject("g15_1_4_1_Items");

        NGUIGridBuilder gridBuilder = itemsTrans.GetComponent<NGUIGridBuilder>();

        int prevResult = _prev_Result;
        int index_Result = _index_Result;
        int count = 0;

        int revolutionCount = 4;

        if (gridBuilder != null)
            count = gridBuilder.GetChildCount();

        float degree = (360f / count);
        float degree_start = degree * prevResult;

        float degree_result = (degree * prevResult) + (360 * revolutionCount) + (degree * index_Result);
        float degree_middle = degree_result / 2f;

        LeanTween.value(itemsTrans.gameObject, (float value) =>
        {
            if (itemsTrans != null)
                itemsTrans.localEulerAngles = new Vector3(0, 0, value);

        }, 0f, degree_result, 4f).setEase(LeanTweenType.easeOutCubic).
            setOnComplete(() =>
            {
                // When the tween ends the complete request is sent, and the result is kept as the
                // next start offset.
                CSGameConnector.Instance.Reqeust_LucyTemple_Complete(_index_Result);
                _prev_Result = _index_Result;
            });
    }
    //--------------------------------------------------------------
    string Onxxx_g15_1_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        // Returns no text; for ITEM slots it replaces the control's tooltip click event with one
        // keyed by the product id that calls OnClickSelectUI. Other slot types are left unchanged.
        resultType = ScriptNameType.None;
        string name = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.CSLuckyTempleItem slotItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (slotItem != null)
            {
                long index = 0;
                LanvoTra.NikeShopItemType itemType = slotItem.GetItemType();
                switch (itemType)
                {
                    case LanvoTra.NikeShopItemType.ITEM:
                        index = slotItem.GetProductID();

                        TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnClickSelectUI", 
                            CSEnum.INPUT.EVENT_TYPE.CLICK, this);
                        break;
                }
            }
        }

        return name;
    }
    //--------------------------------------------------------------
    string Onxxx_g15_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG15_1__2");
    }

    //--------------------------------------------------------------
    string Onxxx_g15_1_2_1_1_1_IconBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        // ITEM slots use the grade background of the product id and MONEY slots a fixed sprite;
        // other types and non-positive keys give an empty name.
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.CSLuckyTempleItem slotItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (slotItem != null)
            {
                LanvoTra.NikeShopItemType itemType = slotItem.GetItemType();
                switch (itemType)
                {
                    case LanvoTra.NikeShopItemType.ITEM:
                        long itemTid = slotItem.GetProductID();
                        name = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTid);
                        break;

                    case LanvoTra.NikeShopItemType.MONEY:
                        name = "g3_box_5";
                        break;
                }
            }
        }

        return name;
    }
    //--------------------------------------------------------------
    string Onxxx_g15_1_2_1_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;

        string name = string.Empty;

        // The product id means an item table id for ITEM slots and a MoneyType value for MONEY
        // slots; any other type leaves the icon name empty.
        if (keyValue > 0)
        {
            LanvoTra.PlayerData.CSLuckyTempleItem slotItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (slotItem != null)
            {
                LanvoTra.NikeShopItemType itemType = slotItem.GetItemType();
                switch (itemType)
                {
                    case LanvoTra.NikeShopItemType.ITEM:
                        {
                            long index = slotItem.GetProductID();
                            name = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", index);
                        }
                        break;
                    case LanvoTra.NikeShopItemType.MONEY:
                        {
                            long index = slotItem.GetProductID();
                            name = TSingleton<CSUIManagerUtils>.Instance.GetMoneyBigIconString((LanvoTra.MoneyType)index);
                        }
                        break;
                }
            }
        }

        return name;
    }

    //--------------------------------------------------------------
    string Onxxx_g15_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        // Uses the same split as the icon: the item table's name string for ITEM, the money name
        // for MONEY.
        if (keyValue > 0)
        {
            LanvoTra.PlayerData.CSLuckyTempleItem slotItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (slotItem != null)
            {
                LanvoTra.NikeShopItemType itemType = slotItem.GetItemType();
                switch (itemType)
                {
                    case LanvoTra.NikeShopItemType.ITEM:
                        {
                            long index = slotItem.GetProductID();
                            name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", index);
                        }
                        break;
                    case LanvoTra.NikeShopItemType.MONEY:
                        {
                            name = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)slotItem.GetProductID());
                        }
                        break;
                }
            }
        }

        return name;
    }

    //--------------------------------------------------------------
    string Onxxx_g15_1_2_1_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        long amount = 0;

        // Amounts appear only for material-type items and for money; other items and zero amounts
        // show no text. For example, a MONEY slot of 1000 shows 1000 in currency format.
        if (keyValue > 0)
        {
            LanvoTra.PlayerData.CSLuckyTempleItem slotItem = CSPlayer.Instance.GetPlayerNation().GetLuckyTempleItem(KeyVar);
            if (slotItem != null)
            {
                LanvoTra.NikeShopItemType itemType = slotItem.GetItemType();
                switch (itemType)
                {
                    case LanvoTra.NikeShopItemType.ITEM:
                        {
                            long index = slotItem.GetProductID();
                            LanvoTra.ItemType type = (LanvoTra.ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", index);
                            if (CSItemBasicInfo.Instance.IsMaterialType(type))
                                amount = slotItem.GetProductAmount();
                        }
                        break;

                    case LanvoTra.NikeShopItemType.MONEY:
                        {
                            amount = slotItem.GetProductAmount();
                        }
                        break;
                }
            }
        }

        if (amount > 0)
            return CSUtils.Instance.GetString_Currency(amount);

        return string.Empty;
    }
    //---------------------------------------------------------------------
    string Onxxx_g15_1_2_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;

        bool isFree = IsFree();

        // When free, the label's layout is left unchanged and empty text is returned; otherwise it
        // is right-aligned at size 18 with the paid caption.
        if (cgo != null)
        {
            UILabel label = cgo.GetComponent<UILabel>();
            if (label != null)
            {
                if (isFree)
                {
                    //무료 .. 보이면 안됨
                    return name;
                }
                else
                {
                    label.pivot = UIWidget.Pivot.Right;
                    label.fontSize = 18;
                    name = CSUtils.GetLocalString("CSG15_1__9");
                }
            }
        }

        return name;
    }
    //-------------------------------------------------------------
    string Onxxx_g15_1_2_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        // Shows its caption only while a spin runs; Launch asks for this label to refresh after
        // setting _isUpdate.
        if (_isUpdate)
            name = CSUtils.GetLocalString("CSG15_1__4");

        return name;
    }
    //---------------------------------------------------------------------
    string Onxxx_g15_1_2_2_2_Lbl(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;

        bool isFree = IsFree();

        // Bound to control g15_1_2_2_1_2_Lbl: visible with the free caption once the free wait is
        // over, hidden otherwise.
        if (cgo != null)
        {
            if (isFree)
            {
                cgo.gameObject.SetActive(true);
                name = CSUtils.GetLocalString("CSG15_1__8");
            }
            else
            {
                cgo.gameObject.SetActive(false);
            }
        }

        return name;
    }
    //-------------------------------------------------------------
    string Onxxx_g15_1_2_2_5_Lbl(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;

        bool isFree = IsFree();

        // Bound to control g15_1_2_2_1_3_Lbl: the cost text is always built, but the widget is
        // transparent when free. [FF2563] is an NGUI colour tag, so with less gold than the cost
        // the price, such as 50, is drawn in that colour.
        if (cgo != null)
        {
            if (isFree)
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
            else
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
        }

        long cost = GetCost();
        if (IsBuyable() == false)
            name += "[FF2563]";
        name += CSUtils.Instance.GetString_Currency(cost);

        return name;
    }
    //-------------------------------------------------------------------
    string Onxxx_g15_1_2_2_1_4_Lbl(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;

        bool isFree = IsFree();

        // When not free, shows the remaining wait and restarts UpdateRemainTimeForFree so
        // refreshes don't stack loops. The string overload of StopCoroutine stops only coroutines
        // started by name, so both calls use the name.
        if (cgo != null && !isFree)
        {
            double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan time = TimeSpan.FromSeconds(remainSec);
            name = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(time, 0);

            //timer
            StopCoroutine("UpdateRemainTimeForFree");
            StartCoroutine("UpdateRemainTimeForFree");
        }

        return name;
    }
    //------------------------------------------------------------------------
    IEnumerator UpdateRemainTimeForFree()
    {
        // Polls every 0.5 s until the free wait reaches 0. It then clears the label and asks the
        // start button's children to refresh, so the free and cost handlers check IsFree again. If
        // the wait is already over, the label is cleared at once.
        GameObject labelObj = GetGameObject("g15_1_2_2_1_4_Lbl");
        UILabel label = labelObj.GetComponent<UILabel>();

        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();

        WaitForSeconds wait = new WaitForSeconds(0.5f);
        while (remainSec > 0)
        {
            remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
            TimeSpan t = TimeSpan.FromSeconds(remainSec);
            label.text = TSingleton<CSTimeManager>.Instance.GetArrTimeSTR(t, 0);
            yield return wait;
        }
        label.text = string.Empty;

        GameObject btnObj = GetGameObject("g15_1_2_2_1_Btn");
        this.RefreshChildren(btnObj);

        yield return null;
    }
    //-------------------------------------------------------------
    string Onxxx_g15_1_3_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG15_1__6");
    }
    //---------------------------------------------------------------
    void OnTimerEvent()
    {
        // Called by name by InvokeRepeating from OnMsg2 and cancelled by name in OnDestroy.
        Update_Mask();
    }
    //---------------------------------------------------------------
    long GetMaxCount()
    {
        // Returns the constant 5 whatever the player data holds.
        long maxFree = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
        long readyLimit = maxFree / 10 + 3;

        return 5;
    }
    //---------------------------------------------------------------
    bool IsFree()
    {
        bool isFree = false;

        // Free once the remaining free-shop seconds are zero or less.
        double remainSec = CSPlayer.Instance.GetRemainSecFreeLuckyShop();
        if (remainSec <= 0)
            isFree = true;

        return isFree;
    }
    //---------------------------------------------------------------
    bool IsBuyable()
    {
        // Buyable when gold is at least the cost: with the cost of 50, 50 gold passes and 49
        // fails.
        long myGold = CSPlayer.Instance.GetMyGold();
        long cost = GetCost();

        if (myGold < cost)
            return false;

        return true;
    }
    //---------------------------------------------------------------
    public long GetCost()
    {
        // Fixed cost shared by the click check, the confirm notice, the price label and IsBuyable.
        return 50;
    }
}
