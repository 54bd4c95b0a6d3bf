/*
 * Drives a screen with two chance grids and a three-step cumulative reward bar. UpdateGridControls
 * fills a five-row grid of registered chances and a sorted waiting-queue grid padded with locked
 * slots, each row keyed by chance UID. The callbacks registered in InitUIManager then draw every
 * cell from CSChance variables and from the Chance and ChanceReward CSV tables. Button handlers
 * turn clicks into CSGamePacket requests, message boxes, or the g43_2 and g43_3 popups.
 * mCardStateDic keeps each card's flip side across grid rebuilds, and currentTouchPos lets Update
 * close reward tooltips once the pointer drifts. InitUI starts a one-second timer that OnDestroy
 * cancels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG43_1 : CSHUDController
{
    /// <summary>
    /// Only one tab exists. OnActiveContents uses its integer value as the child index of the
    /// content group to show, so Normal shows child 0.
    /// </summary>
    private enum TabCategory
    {
        Normal = 0,
    }

    private TabCategory mCurrTab;

    // 한명의 유저 당 찬스 최대 갯수는 5개.
    private enum ConRewardState
    {
        /// <summary>
        /// Result of GetConRewardState for one reward step. None is only the starting value there,
        /// because the method always replaces it with one of the other four states.
        /// </summary>
        None = 0,
        Ing,            // 진행중
        Finished,      // 조건 만족
        Gainable,       // 수령가능
        Gained,         // 수령완료
    }
    

    /// <summary>
    /// GetCardState fills this lazily with 1 for each UID it looks up for the first time, and the
    /// flip handlers negate the value. A card redrawn by a grid rebuild therefore keeps the side
    /// the user last turned it to.
    /// </summary>
    private Dictionary<long, long> mCardStateDic = new Dictionary<long, long>();   // 카드 뒤집혔는지 상태값 캐싱 (1: 앞면, -1: 뒷면)

    /// <summary>
    /// Pointer position recorded when a reward icon is pressed. Update measures drag distance from
    /// it to decide when to close the tooltip.
    /// </summary>
    Vector3 currentTouchPos;
    /// <summary>
    /// Tears the screen down. Release runs first, then the two child popups this screen opens are
    /// deleted so they do not outlive it: g43_2 from reward steps and g43_3 from detail buttons.
    /// Alarm badges are recomputed, and the repeating countdown timer started in InitUI is
    /// cancelled.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        TSingleton<UIPrefabManager>.Instance.UIDelete("g43_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g43_3");

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        CancelInvoke("OnRemainTimerEvent");
    }


    /// <summary>
    /// Before the base back behaviour runs, asks the g2_3 UI under the main root to refresh its
    /// chance button child, so that button reflects anything changed on this screen.
    /// </summary>
    public override void OnBackButton()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_3_13_ChanceBtn");
        base.OnBackButton();
    }

    //
    //	초기화
    //		

    #region Inherited Member Fn

    protected override void InitUIManager()
    {
        // Maps each named control to the callback that produces its text, image name or layout
        // whenever the UI manager refreshes it. The back-face Name and button Label entries
        // further down reuse the front-face callbacks, so both faces of a card show the same title
        // and button text.
        SpecialControlHandler.Add("g43_1_2_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_0_0_1_Name));
		SpecialControlHandler.Add("g43_1_2_0_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_0_1_1_Name));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_BG));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_0_1_Frame", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_0_1_Frame));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_0_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_0_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_0_3_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_1_Complete", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_1_Complete));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_2_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_3_0_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_4_Progress", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_4_Progress));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_4_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_4_2_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_0_0_0_0_0_5_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_0_0_0_0_0_5_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_Card", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_Card));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_Front", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_Front));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_1_Name));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_3_1_Frame", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_1_Frame));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_3_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_3_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_0_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_4_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_1_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_7_Flip", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_7_Flip));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_1_Name));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_1_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_0_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_1_6_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_1_6_Desc));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_1_Rarity));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_4_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_5_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_2_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_0_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_1_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_2_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_3_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_4_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_5_3_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_3_Grade));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_0_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_1_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_2_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_3_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_4_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_0_1_0_0_0_0_5_5_4_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_4_Count));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_4_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_4_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_3_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_3_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_4_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_4_0_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_0_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_0_0_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_0_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_0_2_Alarm", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_0_2_Alarm));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_1_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_1_0_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_1_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_1_2_Alarm", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_1_2_Alarm));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_2_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_2_0_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_2_1_Label));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_1_2_2_Alarm", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_1_2_2_Alarm));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_2_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_2_0_Icon));
        SpecialControlHandler.Add("g43_1_2_1_0_1_1_2_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g43_1_2_1_0_1_1_2_2_1_Label));

        // 1대1 메시지 박스 알림버튼
        SpecialControlHandler.Add("g43_1_1_2_1_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

        // init button handler
        InitButtonHandler();

        // init toggle handler
        InitToggleHandler();        
    }

    /// <summary>
    /// Rebuilds row data for the two grids when the UI manager asks. Any other grid name only gets
    /// the base class behaviour.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Registered-slot grid. It always has GetRegChanceMaxCount rows (5), however many chances
        // the player has. Row i takes the i-th in-course or complete chance, or UID 0 when there
        // are fewer. VarName carries i, the slot number that the cell callbacks compare against
        // unlock levels. Example: two active chances give rows keyed UID1, UID2, 0, 0, 0 with
        // VarName 0 to 4.
        if (a_GO.name == "g43_1_2_1_0_0_0_0_Grid")
        {
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> regList = CSPlayer.Instance.GetChanceListByType(QuestFlagType.IN_COURSE
                , QuestFlagType.COMPLETE);
            int regMaxCount = GetRegChanceMaxCount();
            // The loop runs to the fixed maximum rather than regList.Count, so empty and
            // level-locked slots still get rows to draw.
            for (int i = 0; i < regMaxCount; ++i)
            {
                long chanceUID = 0;
                if (regList.Count > i)
                {
                    chanceUID = regList[i];
                }

                SortingData2 sortData = new SortingData2();
                sortData.KeyValue = chanceUID;
                sortData.VarName = i;
                a_GridBuilder.AddData(i, sortData);
            }
            a_GridBuilder.AddMakeTable(this, false);
        }
        else if (a_GO.name == "g43_1_2_1_0_1_0_1_0_Grid")
        {
            a_GridBuilder.InitDataWithoutDelete(this);

            // Waiting-queue grid. Chances with the default flag type are the queued cards, ordered
            // by GetSortedChanceList before rows are built.
            List<long> waitList = CSPlayer.Instance.GetChanceListByType(default(QuestFlagType));
            waitList = GetSortedChanceList(waitList);

            // The row count is the number of queued cards plus the still-locked slots, which is 6
            // minus the unlocked count, floored at 0. Slot numbers for locked rows start at the
            // unlocked count read from player data 10144.
            int totalCount = waitList.Count + GetWaitChanceLockCount();
            long lockIndex = CSPlayer.Instance.GetPlayerData(0, 10144);
            for (int i = 0; i < totalCount; ++i)
            {
                long chanceUID = 0;
                if (waitList.Count > i)
                {
                    chanceUID = waitList[i];
                }

                SortingData2 sortData = new SortingData2();
                sortData.KeyValue = chanceUID;
                // Each UID-0 row takes the next slot number as VarName, which the unlock button
                // and price label use. Example: 10144 = 2 with one queued card gives 1 + 4 = 5
                // rows. Row 0 is the card, and rows 1 to 4 get VarName 2, 3, 4 and 5, priced 1000,
                // 2000, 4000 and 8000 by GetWaitUnlockPrice.
                if (chanceUID <= 0)
                {
                    // 잠긴 대기열 슬롯 번호
                    sortData.VarName = lockIndex++;
                }
                a_GridBuilder.AddData(i, sortData);
            }
            a_GridBuilder.AddMakeTable(this, false);

            // Scrolls the queue back to its start after its rows are replaced.
            UIScrollView scrollView = a_GridBuilder.GetComponentInParent<UIScrollView>();
            if (scrollView)
            {
                scrollView.ResetPosition();
            }
        }
    }
    #endregion

    #region Button Handler
    /// <summary>
    /// Binds click handlers by control name. The _ParamGameObject form passes the clicked object,
    /// so the handler can read its row UID from UIContents. The three reward-step icons instead get
    /// fixed step numbers 1 to 3 as their parameter.
    /// </summary>
    private void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_0_0_0_0_0_BG", "OnClick_RegChanceBG");
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_0_0_0_0_0_3_Btn", "OnClick_RewardGainBtn");
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_0_0_0_0_0_6_DetailBtn", "OnClick_DetailBtn");
        
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn", "OnClick_CardBtn");
        // The front and back faces share OnClick_CardBtn, so the register or expand action works
        // whichever side is showing.
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_1_0_1_0_0_0_1_4_Btn", "OnClick_CardBtn");
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_1_0_1_0_0_0_Card", "OnClick_Card");
        EventButtonAdder_ParamGameObject("g43_1_2_1_0_1_0_1_0_0_0_0_1_Name", "OnClick_CardName");


        EventButtonAdder("g43_1_2_1_0_1_1_2_1_0_0_Icon", "OnClick_ChanceRewardBtn", 1);
        EventButtonAdder("g43_1_2_1_0_1_1_2_1_1_0_Icon", "OnClick_ChanceRewardBtn", 2);
        EventButtonAdder("g43_1_2_1_0_1_1_2_1_2_0_Icon", "OnClick_ChanceRewardBtn", 3);
        EventButtonAdder("g43_1_2_1_0_1_1_4_RefreshBtn", "OnClick_ChanceRefreshBtn");
    }

    /// <summary>
    /// Clicking an empty registered slot (UID 0 or below) closes the detail popup if it is open.
    /// Clicks on filled slots do nothing in this handler.
    /// </summary>
    private void OnClick_RegChanceBG(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long uid = uiContents.GetKeyValue();

        // 빈 슬롯
        if (uid <= 0 && TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3"))
        {
            CSG43_3 csg43_3 = (CSG43_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_3");
            csg43_3.ResetTweenBtn();
            TSingleton<UIPrefabManager>.Instance.UIDelete(csg43_3.name);
        }
    }

    /// <summary>
    /// Sends the claim request only for a real chance UID. Any open detail popup is then closed
    /// either way.
    /// </summary>
    private void OnClick_RewardGainBtn(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long uid = uiContents.GetKeyValue();

        if (0 < uid)
        {
            TSingleton<CSGamePacket>.Instance.RequestGainReward(uid);
        }

		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3"))
		{
			CSG43_3 csg43_3 = (CSG43_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_3");
            csg43_3.ResetTweenBtn();
			TSingleton<UIPrefabManager>.Instance.UIDelete(csg43_3.name);
		}
    }

    /// <summary>
    /// Toggles the g43_3 detail popup. Clicking the same row's button again closes it. Clicking
    /// another row's button retargets the open popup to the new UID and tween button instead of
    /// reopening it. With no popup open, only a positive UID opens one.
    /// </summary>
    private void OnClick_DetailBtn(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long uid = uiContents.GetKeyValue();

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3"))
        {
            CSG43_3 csg43_3 = (CSG43_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_3");
            UIContents contents = csg43_3.GetComponent<UIContents>();
            // The popup's own UIContents key is the UID it currently shows, and comparing it to
            // the clicked UID decides between closing and retargeting.
            long opendValue = contents.GetKeyValue();

            if (uid == opendValue)
            {
                csg43_3.ResetTweenBtn();
                TSingleton<UIPrefabManager>.Instance.UIDelete("g43_3");
                return;
            }
            else
            {
                csg43_3.PlayTweenBtn();
                csg43_3.UpdateContents(csg43_3.gameObject, 0, uid);
                csg43_3.SetTweenBtn(go);
            }
        }
        else
        {
            if (0 < uid)
            {
                CSG43_3 csg43_3 = (CSG43_3)TSingleton<UIPrefabManager>.Instance.UIValOpen("g43_3", 0, uid);
                csg43_3.SetTweenBtn(go);
            }
        }
    }

    /// <summary>
    /// The same button either registers a card or buys another queue slot, depending on whether the
    /// row holds a card.
    /// </summary>
    private void OnClick_CardBtn(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long uid = uiContents.GetKeyValue();
        long fundex = uiContents.GetKeyname();
   
        if (0 < uid)
        {
            // 카드가 등록되어 있는 경우
            long regCurrCount = GetCurrRegChanceCount();
            // Registration is allowed only while active chances are fewer than the slots the
            // player's level opens. Example: at level 25, GetCurrRegChanceMaxCount gives 3, so a
            // fourth registration shows CHANCE_MSG_REGISTER_IMPOSSIBLE instead of sending the
            // request.
            long regMaxCount = GetCurrRegChanceMaxCount();
            if (regCurrCount < regMaxCount)
            {
                TSingleton<CSGamePacket>.Instance.RequestAcceptChance(uid, 1);
            }
            else
            {
                MsgSystem2.Instance.OnMessage("CHANCE_MSG_REGISTER_IMPOSSIBLE", 0, 0, null, null, null);
            }
        }
        else
        {
            // 등록할 수 있는 카드가 없는 경우, 대기열 확장
            long regCurrCount = CSPlayer.Instance.GetPlayerData(0, 10144);
            // The price is for the slot after the current unlocked count from player data 10144.
            // Example: 3 unlocked gives GetWaitUnlockPrice(3) = 2000.
            // CHANCE_MSG_ASSIGNMENT_EXPAND_BTN receives that price only when gold covers it;
            // otherwise the lack-of-gold message appears.
            long nextPrice = GetWaitUnlockPrice(regCurrCount);
            long currPrice = CSPlayer.Instance.GetMyGold();
            if (currPrice >= nextPrice)
            {
                MsgSystem2.Instance.OnMessage("CHANCE_MSG_ASSIGNMENT_EXPAND_BTN", 0, nextPrice, null, null, null);
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
            }
        }
    }

    /// <summary>
    /// Flips a queued card in two 0.2 second halves, with input blocked for the whole flip. The
    /// first half turns the card edge-on at 90 degrees, where the faces are swapped and the stored
    /// side is negated. The second half ends at 180 minus the starting angle, so a card at 0 ends
    /// at 180 and one at 180 ends at 0. These are the same angles the Card callback assigns per
    /// side.
    /// </summary>
    private void OnClick_Card(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        Transform trans = go.transform;

        Transform goFront = trans.Find("g43_1_2_1_0_1_0_1_0_0_0_0_Front");
        Transform goBack = trans.Find("g43_1_2_1_0_1_0_1_0_0_0_1_Back");

        if(goFront == null || goBack == null)
        {
            return;
        }

        GameObject frontObj = goFront.gameObject;
        GameObject backObj = goBack.gameObject;
        UIContents uiContents = go.GetComponent<UIContents>();

        // The key comes from the card root's UIContents. A UID of 0 or below is an empty or locked
        // row and has nothing to flip.
        long chanceUID = uiContents.GetKeyValue();

        if(0 < chanceUID)
        {
            // 카드가 등록되어 있는 경우
            // 현재 오픈상태 확인
            long prevState = GetCardState(chanceUID);
            // Captured before tweening, so the return rotation is computed from the starting angle
            // rather than from the 90 degrees reached midway.
            float yAngle = trans.localEulerAngles.y;
            
            // 카드를 뒤집어준다
            LeanTween.rotateY(go, 90, 0.2f).setOnComplete(() => {

                // The faces are swapped at the edge-on point, so the change is not visible.
                // prevState was captured before the tween, so the face chosen here follows the
                // side read at tap time.
                if(prevState == 1)
                {
                    frontObj.SetActive(false);
                    backObj.SetActive(true);
                }
                else if(prevState == -1)
                {
                    frontObj.SetActive(true);
                    backObj.SetActive(false);
                }

                // Stores the new side, turning 1 into -1 and back, so later redraws and the next
                // flip start from it.
                mCardStateDic[chanceUID] = -prevState;
                                                
                // Input is released only when the second half finishes, which stops another tap
                // from starting an overlapping flip.
                LeanTween.rotateY(go, 180 - yAngle, 0.2f).setOnComplete(() => {
                                        
                    // 다시 터치 가능 상태로 변경
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                });
                
            });
        }
        else
        {
            // 카드가 등록되어 있지 않은 경우
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
    }

    /// <summary>
    /// Performs the same flip as OnClick_Card, started from the card's name label. The card root is
    /// two levels above the label, and the UID comes from the label's own UIContents.
    /// </summary>
    private void OnClick_CardName(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        Transform objTrans = go.transform.parent.parent;

        Transform goFront = objTrans.Find("g43_1_2_1_0_1_0_1_0_0_0_0_Front");
        Transform goBack = objTrans.Find("g43_1_2_1_0_1_0_1_0_0_0_1_Back");

        if(goFront == null || goBack == null)
        {
            return;
        }

        GameObject frontObj = goFront.gameObject;
        GameObject backObj = goBack.gameObject;
        UIContents uiContents = go.GetComponent<UIContents>();

        long chanceUID = uiContents.GetKeyValue();

        if(0 < chanceUID)
        {
            // 카드가 등록되어 있는 경우
            // 현재 오픈상태 확인
            long prevState = GetCardState(chanceUID);

            // The angle is read from the card root, because that is the object being rotated.
            float yAngle = objTrans.localEulerAngles.y;
            // 카드를 뒤집어준다
            LeanTween.rotateY(objTrans.gameObject, 90, 0.2f).setOnComplete(() => {

                if(prevState == 1)
                {
                    frontObj.SetActive(false);
                    backObj.SetActive(true);
                }
                else if(prevState == -1)
                {
                    frontObj.SetActive(true);
                    backObj.SetActive(false);
                }

                mCardStateDic[chanceUID] = -prevState;
                                                
                LeanTween.rotateY(objTrans.gameObject, 180 - yAngle, 0.2f).setOnComplete(() => {

                    
                    // 다시 터치 가능 상태로 변경
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                });

            });

            
        }
        else
        {
            // 카드가 등록되어 있지 않은 경우
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
    }

    /// <summary>
    /// Acts on one of the three reward steps. Only a Gainable step sends a claim, and the claim
    /// request carries no step number. A Finished step has its count met while an earlier step is
    /// still unclaimed, so it shows a message. An Ing step opens g43_2 for that step and positions
    /// it by step number. Gained steps do nothing.
    /// </summary>
    private void OnClick_ChanceRewardBtn(int param)
    {
        ConRewardState state = GetConRewardState(param);
        if(state == ConRewardState.Gainable)
        {
            // 조건충족, 보상 수령 가능한 경우
            TSingleton<CSGamePacket>.Instance.RequestGainConReward();
        }
        else if(state == ConRewardState.Finished)
        {
            MsgSystem2.Instance.OnMessage("TEXTBOX_WINCON_REWARD_NONRECEIVE", 0, 0, null, null, null);
        }
        else if(state == ConRewardState.Ing)
        {
            // 조건 미충족
            CSG43_2 csg43_2 = (CSG43_2)TSingleton<UIPrefabManager>.Instance.UIValOpen("g43_2", 0, param);

            csg43_2.SetPosition(param);
        }
    }


    /// <summary>
    /// Compares the owned refresh items against the required count, which is the unlocked queue
    /// count from player data 10144 via GetUnlockCount. CHANCE_MSG_RENEW_BTN receives the item TID
    /// in a one-element list.
    /// </summary>
    private void OnClick_ChanceRefreshBtn()
    {
        long haveCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_NORMAL_CHANCE);
        long reqItemCount = GetUnlockCount();
        if (haveCount < reqItemCount)
        {
            MsgSystem2.Instance.OnMessage("CHANCE_MSG_RENEW_DEFICIENT", 0, 0, null, null, null);
        }
        else
        {
            long reqTID = CSReadOnly.DEF_ITEM_TID_NORMAL_CHANCE;
            List<long> tidList = new List<long>();
            tidList.Add(reqTID);

            MsgSystem2.Instance.OnMessage("CHANCE_MSG_RENEW_BTN", 0, 0, null, tidList, null);
        }
    }
    #endregion

	#region Toggle Handler
    /// <summary>
    /// There is nothing to bind here, because the screen has no toggles.
    /// </summary>
    private void InitToggleHandler()
    {
    }
    #endregion


    //
    //	Special Control Handling Fn
    //	

    #region Special Control Handling Fn
	string Onxxx_g43_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Fixed localized title. InitUI sets the same key through SetTitle.
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG43_1__1");
	}

    /// <summary>
    /// Formats gold with group separators and no decimals, so 1234567 becomes 1,234,567 under a
    /// comma-grouping culture. A negative amount yields an empty string.
    /// </summary>
    string Onxxx_GoldLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string resultStr = string.Empty;
        long pCom = CSPlayer.Instance.GetMyGold();
        if (pCom >= 0)
        {
            resultStr = string.Format("{0:N0}", pCom);
        }
        return resultStr;
    }

    /// <summary>
    /// Same as the gold label, but for silver.
    /// </summary>
    string Onxxx_SilverLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string resultStr = string.Empty;
        long pCom = CSPlayer.Instance.GetMySilver();
        if (pCom >= 0)
        {
            resultStr = string.Format("{0:N0}", pCom);
        }
        return resultStr;
    }

    string Onxxx_OrderLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }

    string Onxxx_g43_1_2_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__2");
        return resultStr;
    }
	
	string Onxxx_g43_1_2_0_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__17");
        return resultStr;
    }

    /// <summary>
    /// Lays out one registered-slot row from the chance's state variable 1959, then refreshes only
    /// the children left active. A missing child aborts with null. State 0 (empty or unknown UID)
    /// shows only the completion label, or the rarity group instead when the player's level is
    /// below the slot's unlock level. State 1 shows rarity, progress and detail. State 2 shows
    /// rarity, the claim button and detail. Other values leave the children as last set.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;
        
        Transform rarityTrans = cgo.transform.Find("g43_1_2_1_0_0_0_0_0_0_0_Rarity");
        Transform regTrans = cgo.transform.Find("g43_1_2_1_0_0_0_0_0_0_3_Btn");
        Transform progTrans = cgo.transform.Find("g43_1_2_1_0_0_0_0_0_0_4_Progress");
        Transform complTrans = cgo.transform.Find("g43_1_2_1_0_0_0_0_0_0_5_Label");
        Transform detailTrans = cgo.transform.Find("g43_1_2_1_0_0_0_0_0_0_6_DetailBtn");

        if(rarityTrans == null)
        {
            return null;
        }
        if(regTrans == null)
        {
            return null;
        }
        if(progTrans == null)
        {
            return null;
        }
        if(complTrans == null)
        {
            return null;
        }
        if(detailTrans == null)
        {
            return null;
        }

        // A UID whose CSChance is missing keeps state 0 and is drawn as an empty slot.
        long state = 0;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                state = csChance.GetVarValue(1959);
            }
        }

        if(state == 0)
        {
            rarityTrans.gameObject.SetActive(false);
            regTrans.gameObject.SetActive(false);
            progTrans.gameObject.SetActive(false);
            complTrans.gameObject.SetActive(true);
            detailTrans.gameObject.SetActive(false);

            // KeyVar is the slot number. For slots 2, 3 and 4, GetRegUnlockLevel requires levels
            // 20, 40 and 60. Slots 0 and 1 require 0, so they stay open at any non-negative level.
            long reqLev = GetRegUnlockLevel(KeyVar);
            long currLev = CSUsersInfo.Instance.GetPlayerLevel(0);
            if(currLev < reqLev)
            {
                rarityTrans.gameObject.SetActive(true);
                complTrans.gameObject.SetActive(false);
            }
        }
        else if(state == 1)
        {
            rarityTrans.gameObject.SetActive(true);
            regTrans.gameObject.SetActive(false);
            progTrans.gameObject.SetActive(true);
            complTrans.gameObject.SetActive(false);
            detailTrans.gameObject.SetActive(true);
        }
        else if(state == 2)
        {
            rarityTrans.gameObject.SetActive(true);
            regTrans.gameObject.SetActive(true);
            progTrans.gameObject.SetActive(false);
            complTrans.gameObject.SetActive(false);
            detailTrans.gameObject.SetActive(true);
        }

        // Only children left active are refreshed, so callbacks for parts hidden in this state are
        // not run.
        if(rarityTrans.gameObject.activeSelf)
        {
            UpdateContents(rarityTrans.gameObject, KeyVar, keyValue, par1);
        }

        if(regTrans.gameObject.activeSelf)
        {
            UpdateContents(regTrans.gameObject, KeyVar, keyValue, par1);
        }

        if(progTrans.gameObject.activeSelf)
        {
            UpdateContents(progTrans.gameObject, KeyVar, keyValue, par1);
        }

        if(complTrans.gameObject.activeSelf)
        {
            UpdateContents(complTrans.gameObject, KeyVar, keyValue, par1);
        }

        if(detailTrans.gameObject.activeSelf)
        {
            UpdateContents(detailTrans.gameObject, KeyVar, keyValue, par1);        
        }
        return resultStr;
    }
    
    /// <summary>
    /// Background frame for the chance's rarity group. Variable 1955 is the Chance table row and
    /// CHANCE_GROUP gives the group. The group times ten is passed as the rarity key, so group 3
    /// asks for rarity 30.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_0_1_Frame(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = CSItemBasicInfo.Instance.GetRarityBGString(dataIndex * 10);     //raritytid *10
            }
        }
        return resultStr;
    }

    /// <summary>
    /// Returns the rarity icon for a filled slot. An empty slot whose unlock level is not yet
    /// reached gets the UI_1279 image; an open empty slot gets an empty string.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = GetChanceRarityIcon(dataIndex);
            }
        }
        else
        {
            // 해금
            long reqLev = GetRegUnlockLevel(KeyVar);
            long currLev = CSUsersInfo.Instance.GetPlayerLevel(0);
            if(currLev < reqLev)
            {
                resultStr = "UI_1279";
            }

        }
        return resultStr;
    }
    
    /// <summary>
    /// Returns the localized rarity name for the group. Groups outside 1 to 6 give an empty string.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = GetChanceRarityString(dataIndex);

                
            }
        }
        return resultStr;
    }

    /// <summary>
    /// Shows the LOCALIZE_UI_1020 image only when state 1959 is 2, the state in which the BG
    /// callback exposes the claim button.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_1_Complete(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long state = csChance.GetVarValue(1959);
                if(state == 2)
                {
                    resultStr = "LOCALIZE_UI_1020";
                }
            }
        }
        return resultStr;
    }

    /// <summary>
    /// A filled slot shows the chance title from the CSV. A level-locked empty slot shows the
    /// CSG43_1__6 format with the required level as {0}, for example 40 for slot 3. An open empty
    /// slot shows an empty string.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                resultStr = CSVDataParser.Instance.GetKoreanName("Chance", "CHANCE_TITLE", chanceTid);
            }
        }
        else
        {
            long reqLev = GetRegUnlockLevel(KeyVar);
            long currLev = CSUsersInfo.Instance.GetPlayerLevel(0);
            if(currLev < reqLev)
            {
                resultStr = CSUtils.GetLocalString("CSG43_1__6");
                resultStr = string.Format(resultStr, reqLev);
            }
        }
        return resultStr;
    }
    
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__5");
        return resultStr;
    }

    /// <summary>
    /// Sets the bar from progress variable 1960 over the CHANCE_COUNT target, capped at 1 so
    /// overshoot shows as full. For example, 45 of 60 sets 0.75 and 70 of 60 sets 1. It returns an
    /// empty string because the bar is set directly.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_4_Progress(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long val = csChance.GetVarValue(1960);
                long count = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_COUNT", chanceTid);
                // The float cast keeps integer division from truncating, for example turning 45 /
                // 60 into 0.
                float prog = (float)val / count;
                prog = Mathf.Min(1, prog);

                UIProgressBar progBar = cgo.GetComponent<UIProgressBar>();
                if (progBar)
                {
                    progBar.value = prog;
                }
            }
        }
        return resultStr;
    }

    /// <summary>
    /// Uses the same capped ratio as the progress bar, formatted as a percentage with one decimal.
    /// For example, 45 of 60 gives about 75.0%, with the percent sign placed by the current
    /// culture.
    /// </summary>
    string Onxxx_g43_1_2_1_0_0_0_0_0_0_4_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long val = csChance.GetVarValue(1960);
                long count = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_COUNT", chanceTid);
                float prog = (float)val / count;
                prog = Mathf.Min(1, prog);
                resultStr = string.Format("{0:P1}", prog);
            }
        }

        return resultStr;
    }

    string Onxxx_g43_1_2_1_0_0_0_0_0_0_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__4");
        return resultStr;
    }
    
    /// <summary>
    /// Draws a queued card on the side stored for its UID. The root rotation is set to 0 for the
    /// front or 180 for the back, so later flips start from a consistent angle. Empty rows (UID 0
    /// or below) show the front without touching mCardStateDic. Both faces are refreshed before one
    /// is hidden, so the hidden face is already current when a flip reveals it.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_Card(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;

        Transform frontTrans = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_Front");
        Transform backTrans = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_1_Back");

        if(frontTrans !=null && backTrans != null)
        {
            long currState = 1;     // 1은 표면 -1은 뒷면
            if(keyValue > 0)
            {
                currState = GetCardState(keyValue);           
            }

            if(currState == 1)
            {
                UpdateContents(frontTrans.gameObject, KeyVar, keyValue, par1);
                UpdateContents(backTrans.gameObject, KeyVar, keyValue, par1);
                cgo.transform.localEulerAngles = Vector3.zero;
                frontTrans.gameObject.SetActive(true);
                backTrans.gameObject.SetActive(false);
            }
            else if(currState == -1)
            {
                UpdateContents(frontTrans.gameObject, KeyVar, keyValue, par1);
                UpdateContents(backTrans.gameObject, KeyVar, keyValue, par1);
                cgo.transform.localEulerAngles = new Vector3(0, 180, 0);
                frontTrans.gameObject.SetActive(false);
                backTrans.gameObject.SetActive(true);
            }
        }
        
        return resultStr;
    }

    /// <summary>
    /// Front face of a card. A real card shows its rarity and reward items, while an empty row
    /// shows only the lock panel. A missing child aborts with null.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_Front(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;

        
        Transform rarityTrans = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_3_Rarity");
        Transform itemsTrans = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_5_Items");
        Transform lockTrans = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_6_Lock");

        if(rarityTrans == null)
        {
            return null;
        }
        if(itemsTrans == null)
        {
            return null;
        }
        if(lockTrans == null)
        {
            return null;
        }


        if (keyValue > 0)
        {
            // 잠금되지 않음
            rarityTrans.gameObject.SetActive(true);
            itemsTrans.gameObject.SetActive(true);
            lockTrans.gameObject.SetActive(false);

            // 데이터 세팅
            UpdateContents(rarityTrans.gameObject, KeyVar, keyValue, par1);
            UpdateContents(itemsTrans.gameObject, KeyVar, keyValue, par1);
        }
        else
        {
            // 잠금됨
            rarityTrans.gameObject.SetActive(false);
            itemsTrans.gameObject.SetActive(false);
            lockTrans.gameObject.SetActive(true);
            UpdateContents(lockTrans.gameObject, KeyVar, keyValue, par1);
        }
        return resultStr;
    }
    
    /// <summary>
    /// Returns the card title from the CSV for a real card, or the CSG43_1__9 text for an empty
    /// row. The back face's name control uses this same callback.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                resultStr = CSVDataParser.Instance.GetKoreanName("Chance", "CHANCE_TITLE", chanceTid);
            }
        }
        else
        {
            resultStr = CSUtils.GetLocalString("CSG43_1__9");
        }
        return resultStr;
    }
    
    /// <summary>
    /// Same rarity background lookup as the registered-slot frame, group times ten, drawn on the
    /// card front.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_1_Frame(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = CSItemBasicInfo.Instance.GetRarityBGString(dataIndex * 10);     //raritytid *10
            }

        }


        return resultStr;
    }

    /// <summary>
    /// Same rarity-group icon as the registered slot, but with no lock image for empty rows.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = GetChanceRarityIcon(dataIndex);
            }
        }

        return resultStr;
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_3_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                resultStr = GetChanceRarityString(dataIndex);
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Shows the register label for a real card, or the unlock panel for an empty row. An empty
    /// row's button stays enabled only when its slot number (KeyVar) is not above the unlocked
    /// count from 10144, so only the first locked slot can be bought. Example: with 2 unlocked,
    /// locked rows carry 2, 3, 4 and 5, and only the row carrying 2 stays enabled. If either child
    /// is missing, the button stays enabled.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;
        
        Transform tempTrans0 = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_4_0_Label");
        Transform tempTrans1 = cgo.transform.Find("g43_1_2_1_0_1_0_1_0_0_0_0_4_1_Unlock");

        bool isActive = true;
        if(tempTrans0 != null && tempTrans1 != null)
        {
            if(keyValue > 0)
            {
                tempTrans0.gameObject.SetActive(true);
                tempTrans1.gameObject.SetActive(false);
                UpdateContents(tempTrans0.gameObject, KeyVar, keyValue, par1);
            }
            else
            {
                // 잠금    
                tempTrans0.gameObject.SetActive(false);
                tempTrans1.gameObject.SetActive(true);

                // 대기열 개수 확장
                long regCurrCount = CSPlayer.Instance.GetPlayerData(0, 10144);
                if(regCurrCount < KeyVar)
                {
                    isActive = false;
                }
                
                UpdateContents(tempTrans1.gameObject, KeyVar, keyValue, par1);
            }
        }

        if(isActive)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
        }
        return resultStr;
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG43_1__3");

        return resultStr;
    }

    /// <summary>
    /// Price text for a locked row's slot number, blank for real cards. For example, slot number 4
    /// gives GetWaitUnlockPrice(4) = 4000, formatted by GetString_Currency.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_4_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string resultStr = string.Empty;

        if(keyValue <= 0)
        {
            long price = GetWaitUnlockPrice(KeyVar);
            resultStr = CSUtils.Instance.GetString_Currency(price);
        }

        return resultStr;
    }

    /// <summary>
    /// The UI_1783 flip-hint image appears only on real cards.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_7_Flip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            resultStr = "UI_1783";
        }
        return resultStr;
    }

    /// <summary>
    /// Back-face description text, read from the CHANCE_STRING column of the chance's row.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_1_6_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                resultStr = CSVDataParser.Instance.GetKoreanName("Chance", "CHANCE_STRING", chanceTid);
            }

        }
        return resultStr;
    }

    /// <summary>
    /// The six item slots map to reward columns 1 to 6 of the ChanceReward row. Each of these
    /// wrappers only passes its slot's column index to the shared helper.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }
    
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }
    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_1_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_2_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_4_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    string Onxxx_g43_1_2_1_0_1_0_1_0_0_0_0_5_5_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_ReturnItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    /// <summary>
    /// Grade background for reward column index. Rewards use variable 1956 as the ChanceReward row,
    /// unlike the Chance table lookups keyed by 1955. The column name is built by appending the
    /// index, so index 3 reads CHANCE_REWARD_TYPE3 and CHANCE_REWARD_ITEM3. Only item rewards get a
    /// background.
    /// </summary>
    string Onxxx_ReturnItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1956);
                long rewardType = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE" + index, chanceTid);
                long rewardItemTid = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM" + index, chanceTid);
                if(rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    resultStr = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(rewardItemTid);
                }
            }

        }
        return resultStr;
    }

    /// <summary>
    /// Icon for reward column index. BOW_QUARTZ_LIMIT items use their own icon, and other items use
    /// a drop icon chosen by grade and type. Resources use a money icon, with the item value cast
    /// to MoneyType. Other reward types return an empty string.
    /// </summary>
    string Onxxx_ReturnItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1956);
                long rewardType = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE" + index, chanceTid);
                long rewardItemTid = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM" + index, chanceTid);
                if(rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(rewardItemTid);
                    if(itemType == (long)ItemType.BOW_QUARTZ_LIMIT)
                    {
                        resultStr = CSItemBasicInfo.Instance.GetItemIconName_TID(rewardItemTid);
                    }
                    else
                    {
                        long itemGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardItemTid);
                        resultStr = CSItemBasicInfo.Instance.GetDropItemIconName(itemGrade, (ItemType)itemType);
                    }
                }
                else if(rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    resultStr = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)rewardItemTid);
                }

                //툴팁 교체
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // Tooltip handlers are removed and re-added on every refresh so they do not pile
                // up. The column index is stored with them and comes back as a_Index in
                // OnPressSelectUI.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }
        }

        return resultStr;
    }



    /// <summary>
    /// Shows the reward item's grade as a row of sprites. All child sprites, including inactive
    /// ones, are hidden first. Then the first rarity sprites are shown, where rarity is the item's
    /// current grade. reinforced stays 0 here, so every shown sprite gets DEF_NAME_UI_1308. Objects
    /// that are inactive in the hierarchy are skipped entirely.
    /// </summary>
    string Onxxx_ReturnItemGrade(GameObject a_GO,  long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == false)
            return string.Empty;

        UISprite[] arrSprite = a_GO.GetComponentsInChildren<UISprite>(true);
        if (arrSprite != null)
        {
            // 활성화 전부 비활성화
            for (int i = 0; i < arrSprite.Length; ++i)
            {
                arrSprite[i].gameObject.SetActive(false);
            }

            // GameObject Active & Set
            if (0 < a_KeyValue)
            {
                // rarity starts at 0, so a missing CSChance leaves every sprite hidden.
                long rarity = 0;        //최대 등급
                long reinforced = 0;    //강화수치

                CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(a_KeyValue);
                if (csChance != null)
                {
                    long chanceTid = csChance.GetVarValue(1956);
                    long rewardType = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE" + index, chanceTid);
                    long rewardItemTid = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM" + index, chanceTid);
                    rarity = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(rewardItemTid);
                }

                UIGrid grid = a_GO.GetComponent<UIGrid>();
                if (grid != null)
                {
                    // rarity is used as a sprite count, so the object needs at least that many
                    // child sprites.
                    for (int i = 0; i < rarity; ++i)
                    {
                        arrSprite[i].gameObject.SetActive(true);
                        if (reinforced > i)
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(arrSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                        }
                        else
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(arrSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                        }
                    }

                    // Repositioning lets the grid close the gaps left by the hidden sprites.
                    grid.repositionNow = true;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Amount text appears only for BOW_QUARTZ_LIMIT items with a positive count and for resources.
    /// Other items show no number.
    /// </summary>
    string Onxxx_ReturnItemAmount(GameObject cgo, long index , long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        if(keyValue > 0)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(keyValue);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1956);
                long rewardType = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE" + index, chanceTid);
                long rewardItemTid = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM" + index, chanceTid);
                long rewardItemCount = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_NUM" + index, chanceTid);
              
                if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
                {
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(rewardItemTid);
                    if(itemType == (long)ItemType.BOW_QUARTZ_LIMIT)
                    {
                        if (rewardItemCount > 0)
                        {
                            resultStr = CSUtils.Instance.GetString_Currency(rewardItemCount);
                        }
                    }
                }
                else if (rewardType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE)
                {
                    resultStr = CSUtils.Instance.GetString_Currency(rewardItemCount);
                }
            }

        }
        return resultStr;
    }

    string Onxxx_g43_1_2_1_0_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__7");
        return resultStr;
    }

    /// <summary>
    /// Countdown to the next free refresh, based on timestamp 10148 and redrawn every second by
    /// OnRemainTimerEvent. Once less than one second remains, it requests a fresh chance list. The
    /// remaining seconds are added to the zero DateTime, so the format string sees a time of day
    /// equal to the duration; for example, 3725 seconds becomes 01:02:05. Returns null when no
    /// timestamp is set.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        long nextFreeTime = 0;

        nextFreeTime = CSPlayer.Instance.GetPlayerData(0, 10148);

        //남은시간 체크
        if (nextFreeTime > 0)
        {
            double remainedSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(nextFreeTime);
            
            //확인후 시간이 오면 다시 패킷 받기
            if (remainedSeconds < 1.0)
            {
                TSingleton<CSGamePacket>.Instance.RequestChanceList();
            }
            
            DateTime freeTime = new System.DateTime();
            freeTime = freeTime.AddSeconds(remainedSeconds);

            string resultStr = CSUtils.GetLocalString("CSG43_1__16");
            return string.Format(resultStr, freeTime);
        }

        return null;
    }

    string Onxxx_g43_1_2_1_0_1_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSUtils.GetLocalString("CSG43_1__8");
        return resultStr;
    }

    /// <summary>
    /// Builds the refresh cost as a color tag, the required count, then the owned count in
    /// parentheses, closed by the NGUI [-] color reset. With enough items it is white, for example
    /// 2(5) when 2 are needed and 5 owned. With some but too few it is red, for example 2(1). With
    /// none it is red, with the CSG43_1__18 text in place of the count.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_4_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        long haveCount = CSItemBasicInfo.Instance.GetItemAmountTID(CSReadOnly.DEF_ITEM_TID_NORMAL_CHANCE);
        long reqItemCount = GetUnlockCount();
        
        resultStr = "{0}{1}({2})[-]";
        if (haveCount >= reqItemCount)
        {
            resultStr = string.Format(resultStr, CSReadOnly.LBL_COLOR_HEX_BASE_WHITE, reqItemCount, haveCount);
        }
        else if (haveCount > 0)
        {
            resultStr = string.Format(resultStr, CSReadOnly.LBL_COLOR_HEX_BASE_RED, reqItemCount, haveCount);
        }
        else
        {
            resultStr = string.Format(resultStr, CSReadOnly.LBL_COLOR_HEX_BASE_RED, reqItemCount, CSUtils.GetLocalString("CSG43_1__18"));
        }

        return resultStr;
    }

    /// <summary>
    /// Picks the step-1 icon sprite and passes it to SetButtonState. Every state returned by
    /// GetConRewardState maps to Mission_1040 here.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        ConRewardState state = GetConRewardState(1);
        
        if(state == ConRewardState.Ing)
        {
            resultStr = "Mission_1040";
        }
        else if(state == ConRewardState.Gainable)
        {
            resultStr = "Mission_1040";
        }
        else if(state == ConRewardState.Finished)
        {
            resultStr = "Mission_1040";
        }
        else if(state == ConRewardState.Gained)
        {
            resultStr = "Mission_1040";
        }

        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, resultStr, true);

        return resultStr;
    }

    /// <summary>
    /// Threshold for step 1, which is 30, as plain text.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = GetReqGainCount(1).ToString();
        return resultStr;
    }

    /// <summary>
    /// The step-1 badge is lit and pulsing only while the step is Gainable. When it is off, the
    /// tween is stopped and the scale reset to its from value, so the badge does not stay frozen
    /// mid-pulse.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_0_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        bool alarmOn = false;
        ConRewardState state = GetConRewardState(1);
        if (state == ConRewardState.Gainable) // 획득가능
        {
            alarmOn = true;
        }
        

        TweenScale tween = cgo.GetComponent<TweenScale>();
        UISprite sprite = cgo.GetComponent<UISprite>();
        
        if(alarmOn)
        {
            sprite.enabled = true;
            tween.enabled = true;
        }
        else
        {
            sprite.enabled = false;
            tween.enabled = false;
            tween.transform.localScale = tween.from;
        }
        
        return resultStr;
    }

    /// <summary>
    /// Step-2 version of the icon callback. Every state maps to Mission_1041.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        ConRewardState state = GetConRewardState(2);
        
        if(state == ConRewardState.Ing)
        {
            resultStr = "Mission_1041";
        }
        else if(state == ConRewardState.Gainable)
        {
            resultStr = "Mission_1041";
        }
        else if(state == ConRewardState.Finished)
        {
            resultStr = "Mission_1041";
        }
        else if(state == ConRewardState.Gained)
        {
            resultStr = "Mission_1041";
        }

        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, resultStr, true);

        return resultStr;
    }

    /// <summary>
    /// Threshold for step 2, which is 60.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = GetReqGainCount(2).ToString();
        return resultStr;
    }

    /// <summary>
    /// Step-2 badge, which pulses only while the step is Gainable and resets its scale when off.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_1_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        bool alarmOn = false;
        ConRewardState state = GetConRewardState(2);
        if (state == ConRewardState.Gainable) // 획득가능
        {
            alarmOn = true;
        }
        
        TweenScale tween = cgo.GetComponent<TweenScale>();
        UISprite sprite = cgo.GetComponent<UISprite>();
        
        if(alarmOn)
        {
            sprite.enabled = true;
            tween.enabled = true;
        }
        else
        {
            sprite.enabled = false;
            tween.enabled = false;
            tween.transform.localScale = tween.from;
        }
        
        return resultStr;
    }
    
    /// <summary>
    /// Step-3 version of the icon callback. Every state maps to Mission_1042.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_2_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        ConRewardState state = GetConRewardState(3);
        
        if(state == ConRewardState.Ing)
        {
            resultStr = "Mission_1042";
        }
        else if(state == ConRewardState.Gainable)
        {
            resultStr = "Mission_1042";
        }
        else if(state == ConRewardState.Finished)
        {
            resultStr = "Mission_1042";
        }
        else if(state == ConRewardState.Gained)
        {
            resultStr = "Mission_1042";
        }

        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, resultStr, true);

        return resultStr;
    }
    
    /// <summary>
    /// Threshold for step 3, which is 90.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = GetReqGainCount(3).ToString();
        return resultStr;
    }

    /// <summary>
    /// Step-3 badge, following the same on and off rules as steps 1 and 2.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_1_2_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;        
        string resultStr = string.Empty;

        bool alarmOn = false;
                
        ConRewardState state = GetConRewardState(3);
        if (state == ConRewardState.Gainable) // 획득가능
        {
            alarmOn = true;
        }
        
        TweenScale tween = cgo.GetComponent<TweenScale>();
        UISprite sprite = cgo.GetComponent<UISprite>();
        
        if(alarmOn)
        {
            sprite.enabled = true;
            tween.enabled = true;
        }
        else
        {
            sprite.enabled = false;
            tween.enabled = false;
            tween.transform.localScale = tween.from;
        }
        
        return resultStr;
    }

    string Onxxx_g43_1_2_1_0_1_1_2_2_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;
        resultStr = "LOCALIZE_UI_1020";
        return resultStr;
    }

    /// <summary>
    /// Shows the current cumulative count, player data 10146, the same value GetConRewardState
    /// compares against 30, 60 and 90.
    /// </summary>
    string Onxxx_g43_1_2_1_0_1_1_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        resultStr = CSPlayer.Instance.GetPlayerData(0, 10146).ToString();
        return resultStr;
    }

    #endregion

    #region Normal Member Fn

    
    /// <summary>
    /// Tooltip press for a reward icon. It records the pointer for Update's drag check, then opens
    /// a view chosen by reward type. Commander rewards open s4_4 and BOW_QUARTZ_LIMIT items open
    /// s4_6. POINT items open s4_1 with a fixed text, other items open s4_1 with a random-drop
    /// tooltip built from rarity and type, and resources open s4_1 with the resource description.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_Index)
    {
        currentTouchPos = Input.mousePosition;

        UIContents uiContents = a_GO.GetComponent<UIContents>();
        long chanceUID = uiContents.GetKeyValue();

        CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceUID);
        if (csChance != null)
        {
            //아이템 tid 받아오기
            long chanceTid = csChance.GetVarValue(1956);
            // a_Index is the reward column registered with the tooltip event, so the same column
            // as the icon is read.
            long rewardType = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_TYPE" + a_Index, chanceTid);
            long rewardItemTid = CSVDataParser.Instance.GetCSVIntData("ChanceReward", "CHANCE_REWARD_ITEM" + a_Index, chanceTid);
            // Nothing opens unless the item TID is above CSReadOnly.DEF_INIT_VALUE.
            if (CSReadOnly.DEF_INIT_VALUE < rewardItemTid)
            {
                switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)rewardType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardItemTid);
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        long itemType = CSItemBasicInfo.Instance.GetItemType_TID(rewardItemTid);
                        switch((ItemType)itemType)
                        {
                            case ItemType.BOW_QUARTZ_LIMIT:
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardItemTid);
                                break;
                            case ItemType.POINT:
                                string toolTipStr = CSUtils.GetLocalString("CSG10_5__39");
                                CSS4_1 s4_1point = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                                if (s4_1point != null)
                                {
                                    s4_1point.SetText(toolTipStr);
                                }
                                break;
                            default:
                                long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(rewardItemTid);
                                string toolTipStr2 = CSItemBasicInfo.Instance.GetChanceRandomDropToolTip(rarity, itemType);
                                CSS4_1 s4_1item = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                                if (s4_1item != null)
                                {
                                    s4_1item.SetText(toolTipStr2);
                                }
                                break;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                        if (s4_1 != null)
                        {
                            s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)rewardItemTid));
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Closes whichever of the three tooltip views is open. It is called on release and from Update
    /// and ignores its arguments.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }

    /// <summary>
    /// Fired every second by InvokeRepeating from InitUI. It refreshes only the free-refresh
    /// countdown label.
    /// </summary>
    private void OnRemainTimerEvent()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g43_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g43_1_2_1_0_1_1_3_1_Label");
    }

    /// <summary>
    /// Derives one step's state from cumulative count 10146 and the last claimed step 10147. A
    /// count below the threshold gives Ing. Otherwise the step is Gained if already claimed,
    /// Gainable if it is the next one to claim, and stays Finished while an earlier step is
    /// unclaimed. Example: count 65 with last claimed step 1 gives step 1 Gained, step 2 Gainable
    /// and step 3 Ing.
    /// </summary>
    private ConRewardState GetConRewardState(long step)
    {
        ConRewardState state = ConRewardState.None;  

        long count = CSPlayer.Instance.GetPlayerData(0, 10146);
        long nextStep = CSPlayer.Instance.GetPlayerData(0, 10147);
        long reqCount = GetReqGainCount(step);

        // 진행중/조건만족 체크
        if (count >= reqCount)
        {
            state = ConRewardState.Finished;
        }
        else
        {
            state = ConRewardState.Ing;
        }

        // 진행상황 체크
        if (state == ConRewardState.Finished)
        {
            if(step <= nextStep)
            {
                state = ConRewardState.Gained;
            }
            else if(step == (nextStep + 1))
            {
                state = ConRewardState.Gainable;
            }
            
        }

        return state;
    }

    /// <summary>
    /// Returns thresholds 30, 60 and 90 for steps 1 to 3. Any other step gets 0, which every
    /// non-negative count meets.
    /// </summary>
    private long GetReqGainCount(long step)
    {
        // 보상 획득 조건 : 30, 60, 90
        long reqCount = 0;
        if (step == 1)
        {
            reqCount = 30;
        }
        else if (step == 2)
        {
            reqCount = 60;
        }
        else if (step == 3)
        {
            reqCount = 90;
        }
        return reqCount;
    }

    /// <summary>
    /// Returns the stored side for a UID. The first time, it inserts 1 (front), so the flip
    /// handlers always find an entry to negate.
    /// </summary>
    private long GetCardState(long chanceUID)
    {
        long state = 0;
        if(mCardStateDic.ContainsKey(chanceUID))
        {
            state = mCardStateDic[chanceUID];
        }
        else
        {
            mCardStateDic[chanceUID] = 1;
            state = 1;
        }
        return state;
    }

    /// <summary>
    /// The refresh item requirement equals the unlocked queue count from player data 10144,
    /// truncated to int.
    /// </summary>
    private int GetUnlockCount()
    {
        int unLockCount = (int)CSPlayer.Instance.GetPlayerData(0, 10144);
        return unLockCount;
    }

    private int GetRegChanceMaxCount()
    {
        return 5;
    }

    /// <summary>
    /// Cap on queue slots, used only to count how many are still locked.
    /// </summary>
    private int GetWaitChanceMaxCount()
    {
        return 6;
    }

    /// <summary>
    /// Counts locked queue slots as 6 minus the unlocked count, floored at 0. For example, 2
    /// unlocked gives 4 and 7 unlocked gives 0.
    /// </summary>
    private int GetWaitChanceLockCount()
    {
        long unLockCount = CSPlayer.Instance.GetPlayerData(0, 10144);
        long lockCount = GetWaitChanceMaxCount() - unLockCount;
        if (lockCount < 0)
        {
            lockCount = 0;
        }
        return (int)lockCount;
    }

    /// <summary>
    /// Gold price for buying a queue slot, given the current unlocked count or a locked row's slot
    /// number. The index is shifted by one first, so inputs 2 to 5 cost 1000, 2000, 4000 and 8000.
    /// Any other input costs 0.
    /// </summary>
    private long GetWaitUnlockPrice(long index)
    {
        long price = 0;
        index++;
        if (index == 3)
        {
            price = 1000;
        }
        else if (index == 4)
        {
            price = 2000;
        }
        else if (index == 5)
        {
            price = 4000;
        }
        else if (index == 6)
        {
            price = 8000;
        }
        return price;
    }

    /// <summary>
    /// Level required for a registered slot number. Slot 2 needs 20, slot 3 needs 40 and slot 4
    /// needs 60; any other slot needs 0.
    /// </summary>
    private long GetRegUnlockLevel(long index)
    {
        long reqLev = 0;
        if(index == 2)
        {
            reqLev = 20;
        }
        else if(index == 3)
        {
            reqLev = 40;
        }
        else if(index == 4)
        {
            reqLev = 60;
        }
        return reqLev;
    }

    /// <summary>
    /// Counts in-course and complete chances, the same list that fills the registered grid.
    /// </summary>
    private long GetCurrRegChanceCount()
    {
        List<long> chanceList = CSPlayer.Instance.GetChanceListByType(QuestFlagType.IN_COURSE
            , QuestFlagType.COMPLETE);
        return chanceList.Count;
    }

    /// <summary>
    /// Number of registered slots open at the current level. It scans slots 0 to 4, keeps the
    /// highest slot whose level requirement is met, and adds one. Level 1 meets slots 0 and 1,
    /// giving 2. Level 45 reaches slot 3, giving 4. Level 60 or more gives 5.
    /// </summary>
    private long GetCurrRegChanceMaxCount()
    {
        long openSlotIndex = 0;
        long currLev = CSUsersInfo.Instance.GetPlayerLevel(0);
        long reqLev = 0;
        long countMax = GetRegChanceMaxCount();
        for(int i = 0; i < countMax; ++i)
        {
            reqLev = GetRegUnlockLevel(i);
            if(currLev >= reqLev)
            {
                openSlotIndex = i;
            }
        }
        openSlotIndex += 1;
        return openSlotIndex;
    }

    #region 찬스 리소스 관련

    /// <summary>
    /// Maps rarity groups 1 to 6 to their icon sprites. Any other value returns an empty string.
    /// </summary>
    string GetChanceRarityIcon(long chanceRarity)
    {
        string iconStr = string.Empty;
        if(chanceRarity == 1)
        {
            iconStr = "UI_1777";
        }
        else if(chanceRarity == 2)
        {
            iconStr = "UI_1778";
        }
        else if(chanceRarity == 3)
        {
            iconStr = "UI_1779";
        }
        else if(chanceRarity == 4)
        {
            iconStr = "UI_1780";
        }
        else if(chanceRarity == 5)
        {
            iconStr = "UI_1781";
        }
        else if(chanceRarity == 6)
        {
            iconStr = "UI_1782";
        }
        return iconStr;
    }

    /// <summary>
    /// Maps rarity groups 1 to 6 to localized names CSG43_1__10 to CSG43_1__15. Any other value
    /// returns an empty string.
    /// </summary>
    string GetChanceRarityString(long chanceRarity)
    {
        string btStr = string.Empty;
        if(chanceRarity == 1)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__10");
        }
        else if(chanceRarity == 2)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__11");
        }
        else if(chanceRarity == 3)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__12");
        }
        else if(chanceRarity == 4)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__13");
        }
        else if(chanceRarity == 5)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__14");
        }
        else if(chanceRarity == 6)
        {
            btStr = CSUtils.GetLocalString("CSG43_1__15");
        }
        return btStr;
    }

    /// <summary>
    /// Orders queued chance UIDs by their CHANCE_GROUP value through StructSort, then copies the
    /// keys back out. UIDs with no CSChance are dropped, so the result can be shorter than the
    /// input.
    /// </summary>
    private List<long> GetSortedChanceList(List<long> chanceList)
    {
        List<long> sortedList = new List<long>();
        StructSort sortInfo = new StructSort();

        for(int i = 0; i < chanceList.Count; ++i)
        {
            CSChance csChance = CSPlayer.Instance.GetPlayerNation().GetChance(chanceList[i]);
            if (csChance != null)
            {
                long chanceTid = csChance.GetVarValue(1955);
                long dataIndex = CSVDataParser.Instance.GetCSVIntData("Chance", "CHANCE_GROUP", chanceTid);
                sortInfo.AddData(chanceList[i], dataIndex, 0, 0);
            }
        }

        // 정렬
        sortInfo.Sort();

        // 정렬반영
        for (int i = 0; i < sortInfo.GetSize(); ++i)
        {
            LongSortingData pSortData = new LongSortingData();
            sortInfo.GetData(i, ref pSortData);
            sortedList.Add(pSortData.KeyValue);
        }
        sortInfo.Reset();

        return sortedList;
    }

    #endregion

    #endregion

    /// <summary>
    /// Shows only the content-group child whose index equals the tab's value and hides the rest. It
    /// returns without changes if the group is missing.
    /// </summary>
    void OnActiveContents(TabCategory category)
    {        
        Transform containers = GetUIGameObject("g43_1_2_1_ContentGroup");
        if(containers == null)
        {
            return;
        }
        for(int i = 0; i < containers.childCount; ++i)
        {
            GameObject contain = containers.GetChild(i).gameObject;
            if(i == (int)category)
            {
                contain.SetActive(true);
            }
            else
            {
                contain.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For the Normal tab, performs the same three refreshes as OnUpdateUI.
    /// </summary>
    void OnUpdateContents(TabCategory category)
    {
        if (category == TabCategory.Normal)
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGrid("g43_1", "g43_1_2_1_0_0_0_0_Grid", 0);
            TSingleton<UIPrefabManager>.Instance.UpdateGrid("g43_1", "g43_1_2_1_0_1_0_1_0_Grid", 0);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g43_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g43_1_2_1_0_1_1_RewardUI");
        }
    }

    /// <summary>
    /// Full refresh. It rebuilds both grids through UpdateGridControls and asks the reward bar
    /// subtree to redraw its controls.
    /// </summary>
    public void OnUpdateUI()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g43_1", "g43_1_2_1_0_0_0_0_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g43_1", "g43_1_2_1_0_1_0_1_0_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g43_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g43_1_2_1_0_1_1_RewardUI");
    }

    /// <summary>
    /// Entry point after opening. It refreshes content and starts the one-second countdown timer
    /// unless it is already running, so repeated calls do not stack timers. It then sets the title
    /// and opens the default top HUD.
    /// </summary>
    public void InitUI(int tab = 0)
    {
        OnUpdateUI();

        if (!IsInvoking("OnRemainTimerEvent"))
        {
            InvokeRepeating("OnRemainTimerEvent", 1f, 1f);
        }

        string titleName = CSUtils.GetLocalString("CSG43_1__1");
        SetTitle(titleName);

        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
    
    /// <summary>
    /// Closes reward tooltips once the pointer is more than 20 pixels from the press position,
    /// unless g2_7, g2_16 or g43_3 is active. Example: a press at (100, 100) followed by a move to
    /// (115, 115) is about 21.2 pixels away and closes them.
    /// </summary>
    public void Update()
    {
        Vector3 nextTouchPos = Input.mousePosition;

        if((nextTouchPos - currentTouchPos).magnitude > 20f && 
            (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_7") == false && 
                TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_16") == false && 
                TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3") == false))
        {
            // Passing null is harmless because OnReleaseSelectUI never reads its arguments.
            OnReleaseSelectUI(null, 0);
        }
        
    }
}
