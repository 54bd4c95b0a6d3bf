/*
 * Builds the result screen shown after a won PVE battle. It registers one handler per UI control
 * name that fills that control from the battle result, and it fills two grids: commanders, and
 * dropped items. When the screen opens it plays the star, panel-scale and experience animations,
 * and if repeat mode is on it schedules the next battle. The battle result is stored in
 * m_battleResultInfo, which OnMsg2 fetches from the "g6_1" manager before passing the message to
 * the base class; every handler and OnOpenAct reads that field, so OnMsg2 must have run first. The
 * commander grid builder and the pending-equip fields are also kept as state between separate
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using UnityEngine;

using LanvoTra;

using EnumDef = CommonDefinderForClient.Define.EnumDef;

using TCommander = LanvoTra.PlayerData.Commander;
using TItemComponent = LanvoTra.PlayerData.ItemComponent;

/// <summary>
/// Result-screen manager. The base class turns control names into handler calls and grid updates;
/// this subclass supplies the content, the animations and the button actions for the "g6_2" prefab.
/// </summary>
public class CSG6_2 : CSBattleEndedManager
{
    /// <summary>
    /// Delayed call that runs OnUpdateRepeatUI once the opening animation is scheduled. The handle
    /// is kept so StopRepeat can cancel it by uniqueId.
    /// </summary>
    private LTDescr mCallNextBattle;
    /// <summary>
    /// Delayed call at the 4-second mark in repeat mode, which switches to the TEMP scene. It is
    /// kept so StopRepeat can cancel it.
    /// </summary>
    private LTDescr mCallTempScene;
    /// <summary>
    /// Delayed call at the 5-second mark in repeat mode, which starts the next scenario battle. It
    /// is kept so StopRepeat can cancel it.
    /// </summary>
    private LTDescr mCallBattleScene;

    /// <summary>
    /// Commander grid builder, saved when "g6_2_3_3_Grid" is rebuilt. OnUpdateEXP needs it to find
    /// each commander's row, and it does nothing while this is still null.
    /// </summary>
    private NGUIGridBuilder mCmdGridBuilder = null;

    // CMD 장비 장착
    private Vector3 mEquipBtnPos = Vector3.zero;
    /// <summary>
    /// Per-ability stat change, keyed by ability variable name, with value = new item total minus
    /// current item total. OnClickCmdEquipBtn fills it and FinishEquip turns each entry into a
    /// floating message.
    /// </summary>
    private Dictionary<string, float> mDiffDic = new Dictionary<string, float>();
    /// <summary>
    /// Cached UID of the dropped equipment item offered for equipping. While it is 0 or less,
    /// GetEquipItemUIDInDropList searches the drop list again; OnClickCmdEquipBtn sets it back to 0
    /// after an equip request.
    /// </summary>
    private long mDropEquipItemUID = 0L;
    /// <summary>
    /// Item UID of the pending equip. It is set together with mEquipCmdUID and mEquipSlotPos, sent
    /// by RequestEquip, and cleared by FinishEquip.
    /// </summary>
    private long mEquipItemUID = 0L;
    /// <summary>
    /// Slot position for the pending equip, taken from the item type with GetItemSlotPos.
    /// </summary>
    private long mEquipSlotPos = 0L;
    /// <summary>
    /// Commander UID for the pending equip. FinishEquip also uses it to look up the name shown at
    /// the start of each floating message.
    /// </summary>
    private long mEquipCmdUID = 0L;

    // 별 연출 정보
    public Vector3[] starsBeginPos;
    /// <summary>
    /// Scale each star grows to during the ready phase, before it shrinks back to its slot's scale.
    /// </summary>
    public Vector3[] starsScale;
    /// <summary>
    /// Delay added before each star. The delays add up, so star i starts after the sum of entries
    /// 0..i.
    /// </summary>
    public float[] starsElapsedTime;
    /// <summary>
    /// Length of the ready (grow) phase, shared by all stars. The move and shrink phase starts
    /// after it.
    /// </summary>
    public float readyTime;
    /// <summary>
    /// Length of each star's move and shrink (impact) phase.
    /// </summary>
    public float[] starsTime;

    /// <summary>
    /// Punch scale applied to a star's empty slot when that star lands.
    /// </summary>
    public Vector3 impactScale;
    /// <summary>
    /// Length of the punch on the empty slot. It is counted once in the total time that
    /// ActClearStar returns.
    /// </summary>
    public float impactTime;

    // 전투 결과 정보
    BattleEnded_PVE m_battleResultInfo = null;

    /// <summary>
    /// Calls Release, then cancels LeanTween tweens on every child transform, inactive ones
    /// included. Several handlers start endless ping-pong tweens on these objects, and those would
    /// otherwise keep targeting destroyed objects.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        // Passing true includes inactive children, so tweens on hidden rows are cancelled as well.
        var allTransform = gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < allTransform.Length; i++)
        {
            LeanTween.cancel(allTransform[i].gameObject);
        }
    }

    /// <summary>
    /// Maps each control name in the prefab to the handler that fills it. A name must match the
    /// control exactly or that control is left unfilled. Button bindings are added at the end by
    /// InitButtonHandler.
    /// </summary>
    protected override void InitUIManager()
    {
        // The control "g6_2_1_0_Title" is bound to Onxxx_ResultTitleImage, which returns a fixed
        // image name instead of a localized string.
        SpecialControlHandler.Add("g6_2_1_0_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_ResultTitleImage));
        SpecialControlHandler.Add("g6_2_1_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_1_1_Title));

        SpecialControlHandler.Add("g6_2_2_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_1_Title));
        // Row handlers in the drop grid ("g6_2_2_3_1_*") receive the row index as their key value,
        // because the drop grid stores indices rather than UIDs.
        SpecialControlHandler.Add("g6_2_2_3_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_1_Icon));
        SpecialControlHandler.Add("g6_2_2_3_1_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_2_Amount));
        SpecialControlHandler.Add("g6_2_2_3_1_3_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_3_Rarity));
        SpecialControlHandler.Add("g6_2_2_3_1_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_4_Grade));
        SpecialControlHandler.Add("g6_2_2_3_1_5_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_5_Sprite));

        SpecialControlHandler.Add("g6_2_3_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_1_Title));
        // Row handlers in the commander grid ("g6_2_3_3_1_*") receive a commander UID as their key
        // value; the commander grid stores UIDs.
        SpecialControlHandler.Add("g6_2_3_3_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_1_Icon));
        SpecialControlHandler.Add("g6_2_3_3_1_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_2_Level));
        SpecialControlHandler.Add("g6_2_3_3_1_3_EXP", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_3_EXP));
        SpecialControlHandler.Add("g6_2_3_3_1_3_1_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_3_1_Value));
        SpecialControlHandler.Add("g6_2_3_3_3_4_PlusEXP", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_3_4_PlusEXP));
        SpecialControlHandler.Add("g6_2_3_3_1_5_Enchant", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_5_Enchant));
        SpecialControlHandler.Add("g6_2_3_3_1_6_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_6_Grade));

        // These five equip-suggestion controls all repeat the same check (first free dropped
        // equipment item, recommendable for the commander, positive stat diff). They only show
        // something when that check passes.
        SpecialControlHandler.Add("g6_2_3_3_1_8_EquipInfo", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_8_EquipInfo));
        SpecialControlHandler.Add("g6_2_3_3_1_8_0_0_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_8_0_0_Sprite));
        SpecialControlHandler.Add("g6_2_3_3_1_8_1_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_8_1_Sprite));
        SpecialControlHandler.Add("g6_2_3_3_1_8_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_8_2_Label));
        SpecialControlHandler.Add("g6_2_3_3_1_8_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_3_3_1_8_4_Label));

        SpecialControlHandler.Add("g6_2_4_1_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_4_1_2_Name));
        SpecialControlHandler.Add("g6_2_4_2_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_4_2_2_Name));
        SpecialControlHandler.Add("g6_2_4_3_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_4_3_2_Name));
        SpecialControlHandler.Add("g6_2_4_4_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_4_4_2_Name));

        // Repeat-mode controls: the mask's collider, the info window, the title, the round counter
        // and the animated dots.
        SpecialControlHandler.Add("g6_2_5_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_5_Mask));

        SpecialControlHandler.Add("g6_2_6_Window", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_6_Window));
        SpecialControlHandler.Add("g6_2_6_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_6_0_Label));
        SpecialControlHandler.Add("g6_2_6_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_6_1_Label));
        SpecialControlHandler.Add("g6_2_6_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_6_3_Label));

        // Player experience panel. OnUpdatePlayerEXP later animates these controls from the values
        // worked out here.
        SpecialControlHandler.Add("g6_2_9_0_0_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_0_0_Sprite));
        SpecialControlHandler.Add("g6_2_9_1_NameLabel", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_1_NameLabel));
        SpecialControlHandler.Add("g6_2_9_2_Exp", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_2_Exp));
        SpecialControlHandler.Add("g6_2_9_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_2_2_Label));
        SpecialControlHandler.Add("g6_2_9_3_PlusValueLabel", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_3_PlusValueLabel));
        SpecialControlHandler.Add("g6_2_9_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_9_4_0_Label));

        // Buttons are bound after all the special-control handlers.
        InitButtonHandler();
    }

    /// <summary>
    /// 부모에게 전달된 이벤트 메시지 처리하는 부분.
    /// (OnMsg 가 호출되는 것보다 OnMsg2 가 이전에 호출된다)
    /// </summary>
    /// <param name="uiObjectName">이 player 클래스에 붙어있는 game object의 이름</param>
    /// <param name="msgID">어떤 메시지인지 파악하기 위한 id</param>
    /// <param name="VarKeyName">키 변수 이름</param>
    /// <param name="VarKeyValue">키 값</param>
    /// <param name="a_strPar">추가 파라미터</param>
    public override void OnMsg2(
        string uiObjectName,
        UIMessage msgID,
        long VarKeyName,
        long VarKeyValue,
        string a_strPar)
    {
        // The result data belongs to the "g6_1" manager. It is fetched again on every message
        // before the base class runs, so handlers called during base.OnMsg2 see the current
        // battle. The explicit casts throw if that manager is not a CSG6_1 or the result is not a
        // BattleEnded_PVE.
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1") as UIManager2;
        if (uiManager != null)
        {
            m_battleResultInfo = (BattleEnded_PVE)((CSG6_1)uiManager).GetBattleEnded();
        }

        // The base dispatch comes last because it can call the handlers, and they dereference
        // m_battleResultInfo.
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    // 종대 선택 UI 변경
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        // The base toggle handling runs first. After it, the key value is read only for an object
        // that is present and switched on.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
            if (uiToggle != null && uiToggle.value == true)
            {
                long uid = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }

    /// <summary>
    /// Called for each grid that needs rebuilding, with the grid chosen by object name. The
    /// commander grid is keyed by commander UID and the drop grid by list index, and the row
    /// handlers depend on that difference.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // CMD
        if (a_GO.name == "g6_2_3_3_Grid")
        {
            if (a_GridBuilder != null)
            {
                // Saved for OnUpdateEXP, which runs later from the OnOpenAct animation and must
                // find each commander's row by UID.
                mCmdGridBuilder = a_GridBuilder;

                // Removes the old rows before adding new ones, so a second update does not
                // duplicate commanders.
                a_GridBuilder.ClearAndDestroy(this);

                // CMD
                long lobbyCMDRemovedCount = 0;
                // All battle objects on the player's own side, before any filtering. They can
                // include commanders that are not PC type and repeated UIDs.
                List<long> battleObjectList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);

                List<long> cmdList = new List<long>();
                int cmdCnt = 0;
                // 로비 명장 제거
                for (int i = 0; i < battleObjectList.Count; i++)
                {
                    // Only PC-type commanders get a row. Each other type adds 1 to
                    // lobbyCMDRemovedCount, which the centering step below uses. A repeated PC UID
                    // is skipped and is not counted.
                    if (CSCMDBasicInfo.Instance.GetCMDType(battleObjectList[i]) == (long)EnumDef.CMDType.PC)
                    {
                        if (cmdList.Contains(battleObjectList[i]) == false)
                        {
                            cmdList.Add(battleObjectList[i]);
                            cmdCnt++;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        lobbyCMDRemovedCount++;
                    }
                }

                // Puts commanders who levelled up first, then those who only gained experience,
                // then the rest.
                cmdList = OnUpdatePositionCommander(cmdList);

                for (int i = 0; i < cmdList.Count; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // KeyValue and par1 both hold the commander UID, so every "g6_2_3_3_1_*"
                    // handler receives the UID as keyValue.
                    data.KeyValue = cmdList[i];
                    data.par1 = cmdList[i];
                    a_GridBuilder.AddData(i, data);
                }
                // Builds the visible rows from the data added above.
                a_GridBuilder.ReMakeTable(this, false);

                // 명장 중앙 정렬
                float pos = 0f;
                // Centers the row of commanders by shifting the grid left by half its span.
                // Example: 4 battle objects with 1 removed and cell width 120 gives (4 - 1 - 1) *
                // 120 / 2 = 120, so the grid moves to x = -120. With one commander or none the
                // shift is 0.
                if (battleObjectList.Count - 1 - lobbyCMDRemovedCount > 0)
                {
                    pos = (battleObjectList.Count - 1 - lobbyCMDRemovedCount) * a_GridBuilder._OneWidth / 2;
                }
                // Only x changes; y and z keep their current values.
                a_GO.transform.localPosition = new Vector3(-pos, a_GO.transform.localPosition.y, a_GO.transform.localPosition.z);
            }
        }
        // Drop
        else if (a_GO.name == "g6_2_2_3_Grid")
        {
            if (a_GridBuilder != null)
            {
                // Clears the grid so rebuilding it does not stack drop rows.
                a_GridBuilder.ClearAndDestroy(this);

                // Drop
                var itemList = m_battleResultInfo.dropItemList;
                // A missing drop list counts as empty, giving an empty grid instead of an
                // exception. The per-row handlers still check the list for null themselves.
                if (itemList == null)
                    itemList = new List<DropItemData>();
                for (int i = 0; i < itemList.Count; i++)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    // The key is the row's index into dropItemList, and the drop row handlers use
                    // it directly as a list index.
                    data.KeyValue = i;
                    a_GridBuilder.AddData(i, data);
                }
                a_GridBuilder.ReMakeTable(this, false);

                // Asks UIGrid to lay the new rows out again.
                a_GO.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    /// <summary>
    /// 추천순서 종대 정렬
    /// </summary>
    /// <param name="a_UIDList"></param>
    /// <returns></returns>
    private List<long> OnUpdatePositionCommander(List<long> a_UIDList)
    {
        // Returns the commander UIDs in display order. Each valid commander gets a sorting entry
        // [uid, orderCondition]: 1 if its level rose, 2 if only its experience changed, 3 if
        // nothing changed. CSSortingController decides the final order from these entries. UIDs of
        // 0 or less, and UIDs with no commander, are left out. A null input gives an empty list.
        List<long> returnList = new List<long>();

        if (a_UIDList != null)
        {
            CSSortingController sortingController = new CSSortingController();
            List<System.Object> sortingList = new List<object>();
            
            long currLVL = 0;
            long currEXP = 0;
            long prevLVL = 0;
            long prevEXP = 0;

            foreach (long uid in a_UIDList)
            {
                if (uid <= 0)
                    continue;

                TCommander commander = CSPlayer.Instance.GetCommander(uid);
                if (commander != null)
                {
                    // The same list object is cleared and refilled for every commander before it
                    // is given to AddSortingData.
                    sortingList.Clear();
                    sortingList.Add(uid);

                    // 지휘관 레벨
                    currLVL = commander.GetVarValue((long)EnumDef.SkillVariableType.HERO_LV);
                    // 지휘관 경험치
                    currEXP = commander.GetVarValue((long)EnumDef.SkillVariableType.HERO_BACKUP_EXP);

                    // 이전 경험치 정보 가져오기
                    prevLVL = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(uid, EnumDef.CommanderOldEnum.HERO_LV);
                    prevEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(uid, EnumDef.CommanderOldEnum.HERO_BACKUP_EXP);

                    long orderCondition = 0;
                    // 레벨 변경 된 경우 - 가장 먼저 정렬
                    if (currLVL > prevLVL)
                    {
                        orderCondition = 1;
                    }
                    else if (currEXP != prevEXP)
                    {
                        orderCondition = 2;
                    }
                    else
                    {
                        orderCondition = 3;
                    }

                    sortingList.Add(orderCondition);
                    sortingController.AddSortingData<CSSortingData>(sortingList);
                }
            }
            // Sorts all entries at once, and GetKeyList returns the UIDs in the resulting order.
            sortingController.OnSortingData(true);
            returnList = sortingController.GetKeyList();
        }
        return returnList;
    }

    /// <summary>
    /// Runs when the screen opens. It raises the first-win reward alert, plays the star animation
    /// and reads its length, starts the player experience animation, scales the center and bottom
    /// panels in after the stars, starts the commander experience animations, and schedules the
    /// repeat check.
    /// </summary>
    public override void OnOpenAct()
    {
        // 첫 승 보상 가능 여부 최종 체크
        long nationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
        long questTID = TSingleton<CSDicDataManager>.Instance.GetQuestIDInNation(nationTID);
        if (questTID > 0)
        {
            var questIng = CSPlayer.Instance.GetPlayerNation().GetQuestIng(questTID);
            if(questIng != null)
            {
                long questState = 0;
                questIng.GetData((int)SkillVariableType.QUEST_STATE, out questState);
                // The alert is sent only when the quest state is POSSIBLE. The nation TID goes
                // with the message as a one-element list.
                if (questState == (long)CONST_TYPE2.QUEST_STATE.POSSIBLE)
                {
                    // 첫승 보상 Alarm
                    List<long> changed_Nation = new List<long> { nationTID };
                    MsgSystem2.Instance.OnMessage("TEXTBOX_REWARD_POSSIBLE", 0, 0, null, changed_Nation);
                }
            }
        }

        // Star
        float totalTime = 0;
        // Lengths of the center and bottom panel scale-in tweens; the bottom starts after the
        // center has finished.
        float centerTime = 0.3f;
        float bottomTime = 0.3f;
        float starTime = 0f;

        // Stars come first: the panels and the commander experience wait for starTime, and the
        // same value is the length of the player experience animation.
        starTime = ActClearStar();   // 스타 연출 추가
        // PC EXP        
        long battleExp = m_battleResultInfo.playerExp;                  // 전투에서 획득한 경험치

        long myAID = CSPlayer.Instance.GetMyAID();
        long currLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);    // 현재 레벨
        long prevLevel = currLevel;                                     // 최종 레벨 - 변경 수치

        long currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.BATTLE_EXP); // 현재 경험치
        long prevEXP = currEXP;                                         // 최종 경험치 - 변경 수치
        long prevMaxEXP = currEXP;                                      // 이전 레벨의 MAX 경험치

        // If the gained experience is more than what is in the current level, the player levelled
        // up during the battle. The loop walks down the level table, subtracting each level's
        // requirement, until the remainder fits into a level. Example: level 5 with 30 exp after
        // gaining 100 gives gainExp 70; PEXP_REQ(4) = 50 gives -20, so 20 is carried on;
        // PEXP_REQ(3) = 40 gives 20, so the pre-battle state was level 3 with 20/40.
        if (currEXP - battleExp < 0)                                    // 경험치 회득 후 레벨업 한 경우
        {
            long gainExp = battleExp - currEXP;

            // If no level in the table absorbs the gain, prevLevel keeps the current level.
            for (long i = currLevel - 1; i > 0; --i)
            {
                long sheetExp2 = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
                prevEXP = sheetExp2 - gainExp;

                if (prevEXP >= 0)
                {
                    // 이전 레벨을 찾은 경우
                    prevLevel = i;
                    break;
                }

                gainExp = -prevEXP;
            }

            // 이전 레벨의 MAX EXP
            prevMaxEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", prevLevel);
        }
        else
        {
            prevEXP = -currEXP - battleExp;
        }

        // The player panel is shown only when the battle gave experience, and it stays hidden for
        // a player who was already at the level-90 cap and stayed there.
        if(battleExp > 0)
        {
            // 만렙일 경우 연출 없음
            if (!(prevLevel == currLevel && currLevel >= 90))
            {
                GameObject PlayerExp = GetGameObject("g6_2_9_PlayerExp");
                if (PlayerExp)
                {
                    PlayerExp.SetActive(true);
                    // Makes the children of the panel that was just activated run their handlers
                    // again, so the level, bar and labels show pre-battle values before the
                    // coroutine animates them.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g6_2_9_PlayerExp");
                    StartCoroutine(OnUpdatePlayerEXP(starTime));   // 플레이어 경험치 연출 추가
                }
            }
        }

        // Center
        Transform center = GetUIGameObject("g6_2_2_CenterUI");
        Transform bottom = GetUIGameObject("g6_2_3_BottomUI");

        // Both panels start with x scale 2 and y scale 0, which makes them invisible, and the
        // tweens below scale them to 1.
        center.localScale = new Vector3(2f, 0, 0);
        bottom.localScale = new Vector3(2f, 0, 0);

        // Starts after the stars. The center scales in first, the bottom follows after centerTime,
        // and the commander experience coroutines start at the same moment. totalTime is captured
        // by the closure and changes only when this callback runs.
        LeanTween.delayedCall(gameObject, starTime, () => {
            LeanTween.scale(center.gameObject, Vector3.one, centerTime).setDelay(totalTime);
            totalTime += centerTime;
            LeanTween.scale(bottom.gameObject, Vector3.one, bottomTime).setDelay(totalTime);
            totalTime += bottomTime;

            // Starts one coroutine for each commander row that the commander grid produced.
            OnUpdateEXP();  // 지휘관 경험치 연출 추가

            totalTime += starTime;  // 플레이어 경험치 연출 끝난 후
        });

        // Schedules the repeat check, keeping the handle so StopRepeat can cancel it before it
        // fires.
        mCallNextBattle = LeanTween.delayedCall(totalTime, () => {  // 연출 끝난 후 다음 전투 활성화
            OnUpdateRepeatUI(CSBattleObjectMgr.Instance.IsRepeat);
        });
    }

    /// <summary>
    /// 얻어낸 별 연출
    /// </summary>
    float ActClearStar()
    {
        // Plays the animation of the earned stars and returns its length in seconds. Star i starts
        // at starsBeginPos[i] and grows to starsScale[i] over readyTime. It then moves to its
        // slot's origin and shrinks back to the slot's scale over starsTime[i], and finally plays
        // an effect and punches the slot. Example: two stars with elapsed times 0.2 and 0.3,
        // readyTime 0.5, starsTime[1] 0.4 and impactTime 0.3 gives 0.4 + 0.5 + 0.3 + (0.2 + 0.3) =
        // 1.7. With no stars it returns 0.
        long cnt = m_battleResultInfo.wincon_starCount;

        float totalTime = 0f;
        float elapsedTime = 0f;

        Transform empties = GetUIGameObject("g6_2_7_0_EmptyStars");
        int maxStarCount = empties.childCount;

        for (int i = 0; i < cnt; ++i)
        {
            // Each earned star uses the empty slot at the same index, so the star count must not
            // exceed the number of child slots.
            Transform empty = empties.GetChild(i);
            // The second child of a slot is the star that gets animated.
            Transform star = empty.GetChild(1);

            Vector3 startPos = starsBeginPos[i];
            Vector3 endedPos = Vector3.zero;
            Vector3 endedScale = starsScale[i];
            // The star ends at the slot's own scale, so it ends up the same size as the empty slot
            // it fills.
            Vector3 starScale = empty.localScale;

            float impactDuration = starsTime[i];
            float ElapseTime = starsElapsedTime[i];
            
            // The delays add up, so the stars land one after another and not all at once.
            elapsedTime += ElapseTime;

            // Only the last star adds its impact, ready and punch times; the earlier stars finish
            // inside that span.
            if (i == cnt - 1)
            {
                totalTime += impactDuration;
                totalTime += readyTime;
                totalTime += impactTime;
            }

            star.localPosition = startPos;
            // The grow, then the shrink and move, happen in sequence: the second pair waits
            // readyTime longer than the first tween.
            LeanTween.scale(star.gameObject, endedScale, readyTime).setDelay(elapsedTime).setEase(LeanTweenType.easeInExpo);                                    // 별의 크기를 변경한다. Ready                
            LeanTween.scale(star.gameObject, starScale, impactDuration).setDelay(readyTime + elapsedTime).setEase(LeanTweenType.easeInExpo);                        // 별의 크기를 변경한다.
            LeanTween.moveLocal(star.gameObject, endedPos, impactDuration).setDelay(readyTime + elapsedTime).setEase(LeanTweenType.easeInExpo)                         // 별의 위치를 변경한다. impact
                .setOnComplete(() =>
                {
                    // The effect is attached to the star, and the punch is applied to the empty
                    // slot rather than to the star.
                    GameObject newGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_RankStar_01", Vector3.zero, star);
                    LeanTween.scale(empty.gameObject, impactScale, impactTime).setEasePunch();  // 별의 츠크비를 변경한다.
                });
        }
        totalTime += elapsedTime;

        return totalTime;
    }
    /// <summary>
    /// 오픈시 Repeat에 관한 함수
    /// </summary>
    /// <param name="a_IsRepeat"></param>
    void OnUpdateRepeatUI(bool a_IsRepeat)
    {
        // Does nothing unless repeat mode is on. Both delayed calls check IsRepeat again when they
        // fire, because it can be cleared in the meantime, for example by StopRepeat. If it was
        // cleared, each call only turns off the mask's collider so the screen takes input again.
        if (a_IsRepeat)
        {
            mCallTempScene = LeanTween.delayedCall(4f, () =>
                {
                    if (CSBattleObjectMgr.Instance.IsRepeat)
                    {                        
                        // Four seconds after the check, the scene changes to TEMP; one second
                        // after that, the next battle is started.
                        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
                    }
                    else
                    {
                        GameObject obj = GetGameObject("g6_2_5_Mask");
                        if (obj != null)
                        {
                            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(obj, false);
                        }
                    }
                });

            mCallBattleScene = LeanTween.delayedCall(5f, () =>
            {
                if (CSBattleObjectMgr.Instance.IsRepeat)
                {
                    // The next battle uses the nation and troop that the battle manager already
                    // holds, with 0 as the third argument.
                    long nationTID = CSBattleObjectMgr.Instance.NationTID;
                    long troopIndex = CSBattleObjectMgr.Instance.TroopsTID;
                    CSBattleObjectMgr.Instance.GoToWarOnScenario(nationTID, troopIndex, 0);

                    // Moves the camera to the battle start position after the new battle has been
                    // requested.
                    BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();
                }
                else
                {
                    GameObject obj = GetGameObject("g6_2_5_Mask");
                    if (obj != null)
                    {
                        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(obj, false);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Binds button names to method names. The _ParamGameObject variant calls a handler that takes
    /// the clicked GameObject; the plain variant calls a handler with no parameters. The method
    /// names must match the handlers below.
    /// </summary>
    protected void InitButtonHandler()
    {
        // 하단
        EventButtonAdder_ParamGameObject("g6_2_4_1_WorldMap", "OnClick_g6_2_4_1_WorldMap");
        EventButtonAdder_ParamGameObject("g6_2_4_2_Temple", "OnClick_g6_2_4_2_Temple");
        EventButtonAdder_ParamGameObject("g6_2_4_3_Replay", "OnClick_g6_2_4_3_Replay");
        EventButtonAdder_ParamGameObject("g6_2_4_4_Next", "OnClick_g6_2_4_4_Next");

        // 반복 정보
        EventButtonAdder("g6_2_6_2_0_close", "OnClickCloseBtn");
        EventButtonAdder("g6_2_6_4_Collider", "OnClick_g6_2_6_4_Collider");

        // Cmd 장비 장착
        EventButtonAdder_ParamGameObject("g6_2_3_3_1_8_3_Btn", "OnClickCmdEquipBtn");
    }


    /// <summary>
    /// In repeat mode the screen stays, because OnUpdateRepeatUI decides the next step; otherwise
    /// leaving goes to the world map.
    /// </summary>
    protected override void OnExitBattle()
    {
        if (CSBattleObjectMgr.Instance.IsRepeat == false)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
        }
    }

    void OnClick_g6_2_4_1_WorldMap(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
    }

    void OnClick_g6_2_4_2_Temple(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    void OnClick_g6_2_4_3_Replay(GameObject a_GO)
    {
        // Replay goes back to the lobby's squad screen in its current-win state.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Win);
    }

    /// <summary>
    /// Picks where "next" leads. If there is no next nation, the player gets a troop-closed message
    /// when GetOpenNextTroopsTID returns less than 0, and the next squad screen otherwise. With
    /// exactly one next nation it goes straight to the next squad screen. With several, the
    /// TroopsPosition table decides between the next squad screen and a selection popup.
    /// </summary>
    void OnClick_g6_2_4_4_Next(GameObject a_GO)
    {
        long recentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
        long recentNationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
        List<long> list = TSingleton<CSUtilManager>.Instance.GetNextNationList(recentNationTID);

        // 다음 전투가 없는 경우
        if (list.Count <= 0)
        {
            // buildings open troopsTID가 없는 경우 
            if (TSingleton<CSUtilManager>.Instance.GetOpenNextTroopsTID() < 0)
            {
                MsgSystem2.Instance.OnMessage("SYS_TROOP_CLOSE", 0, 0, null, null);
            }
            else
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
            }
        }
        else if (list.Count == 1)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
        }
        else
        {
            // The TPOS_IS_LAST_POS column for the most recent troop: 0 goes to the squad screen,
            // and any other value opens the g10_20 selection popup.
            long isLastPos = CSVDataParser.Instance.GetCSVIntData(
                "TroopsPosition", 
                "TPOS_IS_LAST_POS",
                recentTroopsTID);

            // 주둔지역 선택
            if (isLastPos == 0)
            {                
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
            }
            // 본진 선택
            else
            {                
                // The cast throws if "g10_20" does not open a CSG10_20. The popup is set up with
                // the recent nation and 1.
                CSG10_20 warSelectionPopUp = (CSG10_20)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_20");
                warSelectionPopUp.InitUI(recentNationTID, 1);

                UIPanel parentsUIPanel = GetComponent<UIPanel>();
                if (parentsUIPanel != null)
                {
                    UIPanel childUIPanel = warSelectionPopUp.GetComponent<UIPanel>();
                    if (childUIPanel)
                    {
                        // The popup gets the same sorting order as this panel.
                        childUIPanel.sortingOrder = parentsUIPanel.sortingOrder;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tapping the collider queues one localized message at the origin in white and plays the
    /// queue.
    /// </summary>
    void OnClick_g6_2_6_4_Collider()
    {
        TSingleton<CSTextQueue>.Instance.AddQueue(CSUtils.GetLocalString("CSG6_2__9"), Vector3.zero, Color.white);
        TSingleton<CSTextQueue>.Instance.PlayQueue();
    }

    void OnClickCloseBtn()
    {
        StopRepeat();
    }

    /// <summary>
    /// Ends repeat mode. It sets the remaining count to 0 and clears the flag, hides the mask and
    /// the repeat window through UI messages, stops the dot animation, and cancels the three
    /// delayed calls that are still pending. A call that has already run cannot be undone.
    /// </summary>
    void StopRepeat()
    {
        CSBattleObjectMgr.Instance.RepeatRemain = 0;
        CSBattleObjectMgr.Instance.IsRepeat = false;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "g6_2_5_Mask");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g6_2", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "g6_2_6_Window");

        // Stopping a coroutine by name only works because ContinueCoroutine is started with its
        // name as a string.
        StopCoroutine("ContinueCoroutine");

        // A handle is null when its delayed call was never scheduled, for example when repeat mode
        // was off at open.
        if (mCallNextBattle != null)
        {
            LeanTween.cancel(mCallNextBattle.uniqueId);
        }
        if (mCallTempScene != null)
        {
            LeanTween.cancel(mCallTempScene.uniqueId);
        }
        if (mCallBattleScene != null)
        {
            LeanTween.cancel(mCallBattleScene.uniqueId);
        }
    }

    // CMD 장비 장착
    void OnClickCmdEquipBtn(GameObject a_GO)
    {
        UIContents uiContents = a_GO.GetComponent<UIContents>();
        
        if (uiContents != null)
        {
            long uid = uiContents.GetKeyValue();
            if (uid > 0)
            {
                // 드랍 아이템에서 장착할 아이템 찾기
                long itemUID = GetEquipItemUIDInDropList();
                if (itemUID > 0)
                {
                    // 추천 대상 아이템이 맞는지 확인
                    bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(uid, itemUID);
                    if (isRecommendableItem == true)
                    {
                        // 현재 적용중인 아이템 UID 가져오기
                        long currentItemUID = 0;
                        long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                        TCommander commander = CSPlayer.Instance.GetCommander(uid);
                        
                        TItemComponent itemComp = null;
                        if (commander != null)
                        {
                            // 착용 위치에 다른 아이템이 있으면 해당 아이템 uid 가져오기
                            itemComp = commander.GetItemByType(itemType);
                            if (itemComp != null)
                            {
                                currentItemUID = itemComp.GetItemUID();
                            }
                        }
                        float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(currentItemUID, itemUID);

                        if (diffValue > 0)
                        {
                            mEquipCmdUID = uid;
                            mEquipItemUID = itemUID;
                            // The slot comes from the new item's type, so the new item replaces
                            // whatever the commander wears in that slot.
                            mEquipSlotPos = CSItemBasicInfo.Instance.GetItemSlotPos((ItemType)itemType);
                            // The button's world position is kept so FinishEquip can place the
                            // floating messages over it.
                            mEquipBtnPos = a_GO.transform.position;

                            // Target Item Data UID,CMD UID
                            long itemTID = CSItemBasicInfo.Instance.GetItemTID(itemUID);
                            // The message payload is [commander UID, item TID], and the item TID
                            // is looked up from the UID.
                            List<long> list = new List<long> { uid, itemTID };
                            MsgSystem2.Instance.OnMessage("SYS_ITEM_EQUIP", 0, 0, null, list);

                            // Clears the cache so the next lookup searches the drops again instead
                            // of offering this item a second time.
                            mDropEquipItemUID = 0;

                            // 강화 초기화
                            Dictionary<string, float> currSlotItemData = new Dictionary<string, float>();
                            Dictionary<string, float> currSlotItemPlusData = new Dictionary<string, float>();

                            // 착용 장비 강화 성공
                            if (currentItemUID > 0)
                            {
                                long enchantLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(currentItemUID);

                                string name1; string name2;
                                CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(currentItemUID, out name1, out name2);
                                float value1; float value2;
                                CSItemBasicInfo.Instance.GetItemBaseAbilityValue(currentItemUID, enchantLv, out value1, out value2);                                

                                // If both base abilities share a variable name, their values are
                                // added into one entry instead of one replacing the other.
                                if (string.IsNullOrEmpty(name1) == false)
                                {
                                    if (currSlotItemData.ContainsKey(name1))
                                    {
                                        var val = currSlotItemData[name1];
                                        currSlotItemData[name1] = (val + value1);
                                    }
                                    else
                                    {
                                        currSlotItemData[name1] = value1;
                                    }
                                }

                                if (string.IsNullOrEmpty(name2) == false)
                                {
                                    if (currSlotItemData.ContainsKey(name2))
                                    {
                                        var val = currSlotItemData[name2];
                                        currSlotItemData[name2] = (val + value2);
                                    }
                                    else
                                    {
                                        currSlotItemData[name2] = value2;
                                    }
                                }

                                // Extra-effect indices run from 1 to 4, and an index with an empty
                                // variable name adds nothing.
                                for (int i = 1; i <= 4; i++)
                                {
                                    string plusVariable = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemComp, i);
                                    float plusAmoount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemComp, enchantLv, i);

                                    if (string.IsNullOrEmpty(plusVariable) == false)
                                    {
                                        if (currSlotItemData.ContainsKey(plusVariable))
                                        {
                                            var val = currSlotItemData[plusVariable];
                                            currSlotItemData[plusVariable] = (val + plusAmoount);
                                        }
                                        else
                                        {
                                            currSlotItemData[plusVariable] = plusAmoount;
                                        }
                                    }
                                }
                            }

                            // 장착할 장비 강화 성공
                            if (itemUID > 0)
                            {
                                string name1; string name2;
                                CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out name1, out name2);
                                float value1; float value2;
                                CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUID, 0, out value1, out value2);

                                if (string.IsNullOrEmpty(name1) == false)
                                {
                                    if (currSlotItemPlusData.ContainsKey(name1))
                                    {
                                        var val = currSlotItemPlusData[name1];
                                        currSlotItemPlusData[name1] = (val + value1);
                                    }
                                    else
                                    {
                                        currSlotItemPlusData[name1] = value1;
                                    }
                                }

                                if (string.IsNullOrEmpty(name2) == false)
                                {
                                    if (currSlotItemPlusData.ContainsKey(name2))
                                    {
                                        var val = currSlotItemPlusData[name2];
                                        currSlotItemPlusData[name2] = (val + value2);
                                    }
                                    else
                                    {
                                        currSlotItemPlusData[name2] = value2;
                                    }
                                }

                                // The new item's component is fetched from the player's inventory
                                // by UID, because it is not worn by the commander yet.
                                TItemComponent plusItemComp = CSPlayer.Instance.GetItemByUID(itemUID);
                                for (int i = 1; i <= 4; i++)
                                {
                                    string plusVariable = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(plusItemComp, i);
                                    float plusAmoount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(plusItemComp, 0, i);

                                    if (string.IsNullOrEmpty(plusVariable) == false)
                                    {
                                        if (currSlotItemPlusData.ContainsKey(plusVariable))
                                        {
                                            var val = currSlotItemPlusData[plusVariable];
                                            currSlotItemPlusData[plusVariable] = (val + plusAmoount);
                                        }
                                        else
                                        {
                                            currSlotItemPlusData[plusVariable] = plusAmoount;
                                        }
                                    }
                                }
                            }

                            // Key union: the new item's abilities first, then the abilities only
                            // the current item has. Example: current ATK 110, new ATK 130 and HP
                            // 50 give ATK +20 and HP +50, and an ability only on the current item
                            // gives a negative entry.
                            List<string> addList = new List<string>();
                            addList.AddRange(currSlotItemPlusData.Keys);
                            foreach (string key in currSlotItemData.Keys)
                            {
                                if (!addList.Contains(key))
                                    addList.Add(key);
                            }

                            for (int i = 0; i < addList.Count; i++)
                            {
                                string key = addList[i];
                                float currValue = 0;
                                float rcvValue = 0;

                                if (currSlotItemData.ContainsKey(key))
                                {
                                    currValue = currSlotItemData[key];
                                }

                                if (currSlotItemPlusData.ContainsKey(key))
                                {
                                    rcvValue = currSlotItemPlusData[key];
                                }

                                // Overwrites any earlier value for the same key, so each ability
                                // keeps the result of the latest click.
                                mDiffDic[key] = rcvValue - currValue;
                            }
                        }
                    } // if
                } // if
            } // if
        } // if  
    }

    /// <summary>
    /// Cmd 장비 장착 목록에 있는 아이템 장착 요청
    /// </summary>
    public void RequestEquip()
    {
        // 아이템 장착 요청
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(mEquipCmdUID, mEquipItemUID, mEquipSlotPos);
    }

    // Cmd 장비 장착 - 장착 완료 후 꾸미기 UI 업데이트
    public void FinishEquip()
    {
        // Runs once the equip has finished. It opens the s6_1 floating-text UI and queues one
        // message per entry in mDiffDic, such as "Name : Ability +20%" coloured by sign, then
        // clears the pending-equip fields.
        GameObject obj = TSingleton<CS2DAssetManager>.Instance.OpenClone("s6_1");
        CSS6_1 ui = obj.GetComponent<CSS6_1>();
        if (ui != null)
        {
            ui.Init();

            StringBuilder sb = new StringBuilder();

            string cmdName = CSCMDBasicInfo.Instance.GetCMDName(mEquipCmdUID);
            foreach (string key in mDiffDic.Keys)
            {
                float value = mDiffDic[key];
                // The raw difference is converted by GetItemAbilityValue before it is shown, and
                // its sign picks the colour.
                value = CSItemBasicInfo.Instance.GetItemAbilityValue(key, value);

                string name = CSItemBasicInfo.Instance.GetItemAbilityVariableName(key);

                // One StringBuilder is reused; setting Length to 0 empties it for the next
                // ability.
                sb.Length = 0;
                sb.Append(cmdName);
                sb.Append(" : ");
                sb.Append(name);
                sb.Append(" ");

                // A positive value is green with an explicit "+", a negative one is red and brings
                // its own "-", and zero uses the default colour.
                if (value > 0)
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                    sb.Append("+");
                }
                else if (value < 0)
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                }
                else
                {
                    sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                }

                // Percentage abilities are formatted with one decimal and a "%", so 12.345 shows
                // as "12.3%"; other values are appended as they are.
                if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(key) == true)
                {
                    sb.Append(value.ToString("#,0.0"));
                    sb.Append("%");
                }
                else
                {
                    sb.Append(value);
                }

                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);


                var msgData = new MsgData();
                // The saved world position of the button is turned into the UI camera's local
                // space and moved by (-60, 30). Each message then drifts 100 units up over 2.6
                // seconds.
                msgData.pos = TSingleton<CS2DAssetManager>.Instance.UICamera2D.transform.InverseTransformPoint(mEquipBtnPos) + new Vector3(-60, 30, 0);
                msgData.move = new Vector3(0, 100, 0);
                msgData.time = 2.6f;
                msgData.fadeTime = 0.3f;
                msgData.delay = 0.0f;
                msgData.text = sb.ToString();

                ui.AddMsg(msgData);
            }

            ui.PlayQueue();
        }

        // Cleared afterwards, so the same pending equip cannot be shown twice.
        mEquipCmdUID = 0;
        mEquipItemUID = 0;
        mEquipSlotPos = 0;
        mEquipBtnPos = Vector3.zero;
    }

    #region Special Control
    /// <summary>
    /// Every special-control handler has the same signature and reports in a_ResultType what its
    /// return value means: ImageName for a sprite name, StringName for label text, and None when
    /// the handler changed the object itself and the return value is not used.
    /// </summary>
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        Result = "LOCALIZE_BattleResult_1005";

        return Result;
    }

    private string Onxxx_g6_2_1_1_Title(
    GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // A fixed localized string, with no dependence on the battle.
        string ResultString = CSUtils.GetLocalString("CSG6_2__1");

        return ResultString;
    }

    private string Onxxx_g6_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string Result = CSUtils.GetLocalString("CSG6_2__2");

        return Result;
    }

    private string Onxxx_g6_2_2_3_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        // a_KeyValue은 인덱스임.
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData data = m_battleResultInfo.dropItemList[(int)a_KeyValue];
            // Three resource TIDs each have an icon; any other resource TID gets an empty name.
            if (data.type == (long)CONST_TYPE2.DROPTYPE.RESOURCE)
            {
                // 복수화폐
                if (data.tid == 20)
                {
                    Result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.BIG_MONEY_2);
                }
                // 스탯포인트
                else if (data.tid == 50)
                {
                    Result = CSReadOnly.DEF_NAME_UI_1411;
                }
                // 공적
                else if (data.tid == 200)
                {
                    Result = CSReadOnly.DEF_NAME_UI_1437;
                }
            }
            // 장비
            else if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)
            {
                // Equipment and commander drops look their icon up by TID, since a drop row has no
                // owned instance to query.
                Result = CSItemBasicInfo.Instance.GetItemIconName_TID(data.tid);
            }
            // 지휘관
            else if (data.type == (long)CONST_TYPE2.DROPTYPE.MAININFO)
            {
                Result = CSCMDBasicInfo.Instance.GetCMDIconName_TID(data.tid);
            }            

            // delete old 
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

            // Press opens the detail popup for this drop index, and release closes it.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        return Result;
    }

    private string Onxxx_g6_2_2_3_1_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string Result = string.Empty;

        // a_KeyValue은 인덱스임.
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData data = m_battleResultInfo.dropItemList[(int)a_KeyValue];

            // Label
            Result = string.Format("{0:N0}", data.amount);
        }

        return Result;
    }

    private string Onxxx_g6_2_2_3_1_3_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        // a_KeyValue은 인덱스임.
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData data = m_battleResultInfo.dropItemList[(int)a_KeyValue];

            // Only equipment drops get a rarity background; resource and commander drops leave it
            // empty.
            if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)        // 장비
            {
                Result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(data.tid);
            }
        }

        return Result;
    }


	/// <summary>
	/// Shows one star sprite per grade point for an equipment or commander drop. All child sprites
	/// are hidden first, and then the first count of them are shown with the same sprite. Inactive
	/// objects are skipped, and a drop of another type keeps count at 0 so every sprite stays
	/// hidden. The grade must not exceed the number of child sprites.
	/// </summary>
	private string Onxxx_g6_2_2_3_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_GO.activeInHierarchy)
		{
			UISprite[] sprtiles = a_GO.GetComponentsInChildren<UISprite>(true);
			if (sprtiles != null)
			{
				for (int i = 0; i < sprtiles.Length; ++i)
					sprtiles[i].gameObject.SetActive(false);

				long count = 0;
				if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
				{
					DropItemData data = m_battleResultInfo.dropItemList[(int)a_KeyValue];
					if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)
					{
						count = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(data.tid);
					}
					else if (data.type == (long)CONST_TYPE2.DROPTYPE.MAININFO)
					{
						count = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(data.tid);
					}
				}

				// Sprites are shown again only when the object has a UIGrid, which is then laid
				// out again.
				UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
				if (uiGrid != null)
				{
					for (int i = 0; i < count; ++i)
					{
						sprtiles[i].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(sprtiles[i].gameObject, "BattleResult_1026");
					}

					uiGrid.repositionNow = true;
				}
			}
		}

		return string.Empty;
	}
	
    /// <summary>
    /// Makes a drop row's highlight blink when the dropped equipment is an upgrade for one of the
    /// PC commanders. Tweens are cancelled and alpha is set to 0 first, so a refreshed row never
    /// keeps an old blink.
    /// </summary>
    private string Onxxx_g6_2_2_3_1_5_Sprite(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string Result = string.Empty;       

        LeanTween.cancel(a_GO);
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0);

        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData data = m_battleResultInfo.dropItemList[(int)a_KeyValue];
            if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)
            {
                long itemType = CSItemBasicInfo.Instance.GetItemType_TID(data.tid);
                bool isEquipType = CSItemBasicInfo.Instance.IsEquipType(itemType);
                if (isEquipType == true)
                {
                    long itemUID = 0; 

                    bool isRecommendableItem = false;
                    float diffValue = 0;

                    List<long> battleCmdList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
                    // Stops at the first PC commander for whom the item is recommendable and
                    // better. When none matches, the values of the last commander checked are what
                    // remain.
                    for (int i = 0; i < battleCmdList.Count; i++)
                    {
                        long cmdType = CSCMDBasicInfo.Instance.GetCMDType(battleCmdList[i]);
                        if (cmdType == (long)EnumDef.CMDType.PC)
                        {
                            isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(battleCmdList[i], data.uid);
                            if (isRecommendableItem == false)
                            {
                                continue;
                            }

                            TCommander commander = CSPlayer.Instance.GetCommander(battleCmdList[i]);
                            if (commander != null)
                            {
                                TItemComponent itemComp = commander.GetItemByType(itemType);
                                if (itemComp != null)
                                {
                                    itemUID = itemComp.GetItemUID();
                                }
                                else
                                {
                                    itemUID = 0;
                                }

                                diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(itemUID, data.uid);
                                if (diffValue > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // The difference is worked out again from the state left by the loop, and only
                    // a positive result starts the blink.
                    if (isRecommendableItem == true)
                    {
                        diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(itemUID, data.uid);
                        if (diffValue > 0)
                        {
                            // 연출
                            LeanTween.value(a_GO, 1.0f, 0.0f, 0.5f)
                                .setOnUpdate((float a_Value) =>
                                {
                                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, a_Value);
                                }).setLoopPingPong();
                        }
                    }
                }
            }
        }

        return Result;
    }

    private string Onxxx_g6_2_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ResultString = CSUtils.GetLocalString("CSG6_2__3");

        return ResultString;
    }

    private string Onxxx_g6_2_3_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        // A key value of 0 or less means there is no commander, so the control is left empty.
        if (keyValue > 0)
        {
            // cmd
            Result = CSCMDBasicInfo.Instance.GetCMDIconName(keyValue);           
        }

        return Result;
    }

    private string Onxxx_g6_2_3_3_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        if (keyValue > 0)
        {
            // cmd
            long currLVL = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_LV);
            Result = "Lv " + currLVL.ToString();
        }

        return Result;
    }

    /// <summary>
    /// Sets the bar to the commander's pre-battle fill, experience divided by requirement, both
    /// from the snapshot, so the animation starts from the old state.
    /// </summary>
    private string Onxxx_g6_2_3_3_1_3_EXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            // cmd
            UIProgressBar uiProgressBar = cgo.GetComponent<UIProgressBar>();
                        
            if (uiProgressBar != null)
            {
                long currEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_BACKUP_EXP);
                long rqstEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_BACKUP_REQ_EXP);

                float value = (float)currEXP / (float)rqstEXP;

                uiProgressBar.value = value;                
            }
        }
        return string.Empty;
    }

    private string Onxxx_g6_2_3_3_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        string Result = string.Empty;

        if (keyValue > 0)
        {
            long prevLevel = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_LV);
            long currLevel = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
            // "MAX" appears only for a commander who was already at its maximum level and stayed
            // there.
            if (prevLevel == currLevel && currLevel >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
            {
                // Max
                Result = "MAX";
            }
            else
            {
                // cmd
                long currEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_BACKUP_EXP);
                long rqstEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_BACKUP_REQ_EXP);

                float value = (float)currEXP / (float)rqstEXP;

                Result = string.Format("{0:N0} / {1:N0}", currEXP, rqstEXP);

                // The fill as a percentage with two decimals: 45 of 200 gives "22.50%". It is the
                // same pre-battle fill as the bar.
                Result = string.Format("{0:F2}%", value * 100f);
            }
        }

        return Result;
    }

    private string Onxxx_g6_2_3_3_3_4_PlusEXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        if (keyValue > 0)
        {
            long prevLevel = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue, EnumDef.CommanderOldEnum.HERO_LV);
            long currLevel = CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
            // A commander who was capped before and after gets "+0 Exp"; every other commander
            // shows the battle's shared cmdExp with thousands separators.
            if (prevLevel == currLevel && currLevel >= CSCMDBasicInfo.Instance.GetCMD_MaxLevel(keyValue))
            {
                // 만렙이면 추가로 획득한 경험치가 없도록 함
                Result = string.Format("+0 Exp");
            }
            else
            {
                Result = string.Format("+{0:N0} Exp", m_battleResultInfo.cmdExp);
            }

        }

        return Result;
    }

    private string Onxxx_g6_2_3_3_1_5_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        if (keyValue > 0)
        {
            // An enchant level of 0 or less shows no icon.
            long cmdEnchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(keyValue);
            if (cmdEnchant > 0)
            {
                Result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cmdEnchant);
            }
        }

        return Result;
    }

    private string Onxxx_g6_2_3_3_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIGrid uiGrid = cgo.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                long awake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);

                // The cell width is fixed first and then passed on, so the grade sprites are laid
                // out at 11 units apart.
                uiGrid.cellWidth = 11.0f;

                // Sprite names for the grade display: two entries share one sprite and the third
                // uses another. Grade appears twice in the call and awakening once.
                string[] GradeImageName = new string[] { "BattleResult_1026", "BattleResult_1026", "BattleResult_1027" };
                TSingleton<CSUtilManager>.Instance.SetUIGridSprite(
                    cgo.transform,
                    grade,
                    grade,
                    awake,
                    GradeImageName,
                    new Vector2(15, 15),
                    2,
                    uiGrid.cellWidth);

                uiGrid.repositionNow = true;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Shows the equip suggestion for a commander row (alpha 1) only when the free dropped
    /// equipment item is recommendable for that commander and better than what it wears; otherwise
    /// alpha is 0.
    /// </summary>
    private string Onxxx_g6_2_3_3_1_8_EquipInfo(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        float conidtion = 0;

        if (keyValue > 0)
        {
            long itemUID = GetEquipItemUIDInDropList();
            if (itemUID > 0)
            {
                // 추천 대상 아이템이 맞는지 확인
                bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, itemUID);
                if (isRecommendableItem == true)
                {
                    // 현재 적용중인 아이템 UID 가져오기
                    long currentItemUID = 0;
                    long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                    TCommander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        // 착용 위치에 다른 아이템이 있으면 해당 아이템 uid 가져오기
                        TItemComponent itemComp = commander.GetItemByType(itemType);
                        if (itemComp != null)
                        {
                            currentItemUID = itemComp.GetItemUID();
                        }
                    }
                    float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(currentItemUID, itemUID);
                    if (diffValue > 0)
                    {
                        conidtion = 1;
                    }
                }
            }
        }

        // Alpha is set in every case, so a row whose suggestion has expired is hidden again.
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, conidtion);

        return string.Empty;
    }

    /// <summary>
    /// Same check as the suggestion visibility; when it passes, the sprite blinks like the drop
    /// highlight.
    /// </summary>
    private string Onxxx_g6_2_3_3_1_8_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string Result = string.Empty;

        if (keyValue > 0)
        {
            long itemUID = GetEquipItemUIDInDropList();
            if (itemUID > 0)
            {
                // 추천 대상 아이템이 맞는지 확인
                bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, itemUID);
                if (isRecommendableItem == true)
                {
                    // 현재 적용중인 아이템 UID 가져오기
                    long currentItemUID = 0;
                    long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                    TCommander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        // 착용 위치에 다른 아이템이 있으면 해당 아이템 uid 가져오기
                        TItemComponent itemComp = commander.GetItemByType(itemType);
                        if (itemComp != null)
                        {
                            currentItemUID = itemComp.GetItemUID();
                        }
                    }
                    float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(currentItemUID, itemUID);

                    if (diffValue > 0)
                    {
                        // 연출
                        LeanTween.value(cgo, 1.0f, 0.0f, 0.5f)
                            .setOnUpdate((float a_Value) =>
                            {
                                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, a_Value);
                            }).setLoopPingPong();
                    }
                }
            }
        }

        return Result;
    }

    /// <summary>
    /// Same check; when it passes, the sprite bobs to local y = 6 and back every 0.7 seconds,
    /// endlessly.
    /// </summary>
    private string Onxxx_g6_2_3_3_1_8_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string Result = string.Empty;
        
        if (keyValue > 0)
        {
            long itemUID = GetEquipItemUIDInDropList();
            if (itemUID > 0)
            {
                // 추천 대상 아이템이 맞는지 확인
                bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, itemUID);
                if (isRecommendableItem == true)
                {
                    // 현재 적용중인 아이템 UID 가져오기
                    long currentItemUID = 0;
                    long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                    TCommander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        // 착용 위치에 다른 아이템이 있으면 해당 아이템 uid 가져오기
                        TItemComponent itemComp = commander.GetItemByType(itemType);
                        if (itemComp != null)
                        {
                            currentItemUID = itemComp.GetItemUID();
                        }
                    }
                    float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(currentItemUID, itemUID);

                    if (diffValue > 0)
                    {
                        // 연출
                        LeanTween.moveLocalY(cgo, 6.0f, 0.7f).setLoopPingPong();
                    }
                }
            }
        }

        return Result;
    }

    /// <summary>
    /// Same check; the label shows the difference cut to a whole number, so 12.7 gives "+12". It
    /// stays empty when the check fails.
    /// </summary>
    private string Onxxx_g6_2_3_3_1_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        if (keyValue > 0)
        {
            long itemUID = GetEquipItemUIDInDropList();
            if (itemUID > 0)
            {
                // 추천 대상 아이템이 맞는지 확인
                bool isRecommendableItem = CSCMDBasicInfo.Instance.IsRecommendableItem(keyValue, itemUID);
                if (isRecommendableItem == true)
                {
                    // 현재 적용중인 아이템 UID 가져오기
                    long currentItemUID = 0;
                    long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
                    TCommander commander = CSPlayer.Instance.GetCommander(keyValue);
                    if (commander != null)
                    {
                        // 착용 위치에 다른 아이템이 있으면 해당 아이템 uid 가져오기
                        TItemComponent itemComp = commander.GetItemByType(itemType);
                        if (itemComp != null)
                        {
                            currentItemUID = itemComp.GetItemUID();
                        }
                    }
                    float diffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(currentItemUID, itemUID);

                    if (diffValue > 0)
                    {
                        Result = "+" + ((long)diffValue).ToString();                        
                    }
                }
            }
        }

        return Result;
    }

    private string Onxxx_g6_2_3_3_1_8_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        Result = CSUtils.GetLocalString("CSG6_2__8");

        return Result;
    }

    private string Onxxx_g6_2_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_2__4");
    }

    private string Onxxx_g6_2_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_2__5");
    }

    private string Onxxx_g6_2_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_2__6");
    }

    private string Onxxx_g6_2_4_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_2__7");
    }

    /// <summary>
    /// The mask's collider blocks input while repeating and lets it through otherwise.
    /// </summary>
    private string Onxxx_g6_2_5_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {

        resultType = ScriptNameType.None;

        if (CSBattleObjectMgr.Instance.IsRepeat == true)
        {
            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
        }

        return string.Empty;
    }

    /// <summary>
    /// The repeat window is hidden when repeat mode is off. This handler returns null instead of an
    /// empty string.
    /// </summary>
    private string Onxxx_g6_2_6_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (CSBattleObjectMgr.Instance.IsRepeat == false)
        {
            cgo.SetActive(false);
        }

        return null;
    }

    private string Onxxx_g6_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        if (CSBattleObjectMgr.Instance.IsRepeat == true)
        {
            Result = CSUtils.GetLocalString("CSG10_13__1");
        }

        return Result;
    }

    /// <summary>
    /// Shows the current round, counted from 1: MaxRepeat 5 with RepeatRemain 5 gives 1, and
    /// RepeatRemain 3 gives 3. The localized suffix is added after the number.
    /// </summary>
    private string Onxxx_g6_2_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder str = new StringBuilder();

        if (CSBattleObjectMgr.Instance.IsRepeat == true)
        {
            long diff = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
            str.Append(diff);
            str.Append(CSUtils.GetLocalString("CSG10_13__5"));
        }

        return str.ToString();
    }

    /// <summary>
    /// Restarts the dot animation on this label. It is stopped first so only one copy runs, and it
    /// is started by name so StopRepeat can stop it.
    /// </summary>
    private string Onxxx_g6_2_6_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (CSBattleObjectMgr.Instance.IsRepeat == true)
        {
            StopCoroutine("ContinueCoroutine");
            StartCoroutine("ContinueCoroutine", cgo);
        }

        return string.Empty;
    }

    /// <summary>
    /// Every 0.2 seconds the label shows 0 to 3 dots, cycling "", ".", "..", "...", "". It loops
    /// until it is stopped by name or its MonoBehaviour is destroyed, and a label without a UILabel
    /// ends it at once.
    /// </summary>
    IEnumerator ContinueCoroutine(GameObject a_GO)
    {
        long curCount = 0;
        long maxCount = 3;

        UILabel uiLabel = a_GO.GetComponent<UILabel>();
        if (uiLabel != null)
        {
            while (true)
            {
                if (a_GO != null && uiLabel != null)
                {
                    yield return new WaitForSeconds(0.2f);

                    uiLabel.text = string.Empty;

                    if (curCount > 0)
                    {
                        for (int i = 0; i < curCount; i++)
                        {
                            uiLabel.text += ".";
                        }
                    }

                    // curCount wraps from 3 back to 0, so the label never shows more than three
                    // dots.
                    if (curCount >= maxCount)
                        curCount = 0;
                    else
                        curCount++;
                }
            }
        }

        yield return null;
    }

    // success
    private string Onxxx_g6_2_9_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string Result = string.Empty;

        // The panel icon belongs to the player's leader commander, not to a commander that took
        // part in the battle.
        long leaderCMD = CSPlayer.Instance.GetLeaderCommander();

        Result = CSCMDBasicInfo.Instance.GetCMDIconName(leaderCMD);

        return Result;
    }

    private string Onxxx_g6_2_9_1_NameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        long myAID = CSPlayer.Instance.GetMyAID();

        Result = CSUsersInfo.Instance.GetPlayerName(myAID);

        return Result;
    }

    /// <summary>
    /// Shows the player's level from before the battle, using the same backward walk through
    /// PEXP_REQ as OnOpenAct. OnUpdatePlayerEXP then counts it up.
    /// </summary>
    private string Onxxx_g6_2_9_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;
        // 장수 경험치 변경
        long battleExp = m_battleResultInfo.playerExp;                  // 전투에서 획득한 경험치

        long myAID = CSPlayer.Instance.GetMyAID();
        long currLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);    // 현재 레벨
        long prevLevel = currLevel;                                     // 최종 레벨 - 변경 수치

        long currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.BATTLE_EXP); // 현재 경험치
        long prevEXP = currEXP;                                         // 최종 경험치 - 변경 수치
        long prevMaxEXP = currEXP;                                      // 이전 레벨의 MAX 경험치

        if (currEXP - battleExp < 0)                                    // 경험치 회득 후 레벨업 한 경우
        {
            long gainExp = battleExp - currEXP;

            for (long i = currLevel - 1; i > 0; --i)
            {
                long sheetExp2 = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
                prevEXP = sheetExp2 - gainExp;

                if (prevEXP >= 0)
                {
                    // 이전 레벨을 찾은 경우
                    prevLevel = i;
                    break;
                }

                gainExp = -prevEXP;
            }

            // 이전 레벨의 MAX EXP
            prevMaxEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", prevLevel);
        }
        else
        {
            prevEXP = currEXP - battleExp;
        }

        Result = prevLevel.ToString();

        return Result;
    }

    /// <summary>
    /// Sets the player's experience bar to its pre-battle fill, prevEXP / prevMaxEXP, from the same
    /// backward walk, so the animation starts from there.
    /// </summary>
    private string Onxxx_g6_2_9_2_Exp(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string Result = string.Empty;
        // 장수 경험치 변경
        long battleExp = m_battleResultInfo.playerExp;                  // 전투에서 획득한 경험치

        long myAID = CSPlayer.Instance.GetMyAID();
        long currLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);    // 현재 레벨
        long prevLevel = currLevel;                                     // 최종 레벨 - 변경 수치

        long currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.BATTLE_EXP); // 현재 경험치
        long prevEXP = currEXP;                                         // 최종 경험치 - 변경 수치
        long prevMaxEXP = currEXP;                                      // 이전 레벨의 MAX 경험치

        if (currEXP - battleExp < 0)                                    // 경험치 회득 후 레벨업 한 경우
        {
            long gainExp = battleExp - currEXP;

            for (long i = currLevel - 1; i > 0; --i)
            {
                long sheetExp2 = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
                prevEXP = sheetExp2 - gainExp;

                if (prevEXP >= 0)
                {
                    // 이전 레벨을 찾은 경우
                    prevLevel = i;
                    break;
                }

                gainExp = -prevEXP;
            }

            // 이전 레벨의 MAX EXP
            prevMaxEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", prevLevel);
        }
        else
        {
            prevEXP = currEXP - battleExp;
        }

        // 슬라이더
        UIProgressBar uiProgressBar = cgo.GetComponent<UIProgressBar>();
        if (uiProgressBar != null)
        {
            float value = (float)prevEXP / (float)prevMaxEXP;

            uiProgressBar.value = value;
        }

        return null;
    }

    /// <summary>
    /// Shows the pre-battle fill as a percentage with one decimal, formatted for the current
    /// culture, or "MAX" for a player at the level-90 cap who did not level up.
    /// </summary>
    private string Onxxx_g6_2_9_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        long battleExp = m_battleResultInfo.playerExp;                  // 전투에서 획득한 경험치

        long myAID = CSPlayer.Instance.GetMyAID();
        long currLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);    // 현재 레벨
        long prevLevel = currLevel;                                     // 최종 레벨 - 변경 수치

        long currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.BATTLE_EXP); // 현재 경험치
        long prevEXP = currEXP;                                         // 최종 경험치 - 변경 수치
        long prevMaxEXP = currEXP;                                      // 이전 레벨의 MAX 경험치

        if (currEXP - battleExp < 0)                                    // 경험치 회득 후 레벨업 한 경우
        {
            long gainExp = battleExp - currEXP;

            for (long i = currLevel - 1; i > 0; --i)
            {
                long sheetExp2 = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
                prevEXP = sheetExp2 - gainExp;

                if (prevEXP >= 0)
                {
                    // 이전 레벨을 찾은 경우
                    prevLevel = i;
                    break;
                }

                gainExp = -prevEXP;
            }

            // 이전 레벨의 MAX EXP
            prevMaxEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", prevLevel);
        }
        else
        {
            prevEXP = currEXP - battleExp;
        }


        // 만렙일 경우
        if (prevLevel == currLevel && currLevel >= 90)
        {
            Result = "MAX";
        }
        else
        {
            Result = string.Format("{0:P1}", (float)prevEXP / (float)prevMaxEXP);
        }

        return Result;
    }

    /// <summary>
    /// Always starts at "+0 Exp", and OnUpdatePlayerEXP counts it up to the gained amount.
    /// </summary>
    private string Onxxx_g6_2_9_3_PlusValueLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string Result = string.Empty;

        Result = string.Format("+0 Exp");

        return Result;
    }

    /// <summary>
    /// Animates the player's experience panel over about a_Time seconds. It works out the
    /// pre-battle level and experience again, counts the gain label up from 0, and fills the bar
    /// once per level gained with a level-up effect and a new level number after each fill.
    /// Example: level 3 at 20/40 to level 5 at 30/60 with a_Time 1.2 gives three 0.4-second
    /// segments, 0.5→1, 0→1 and 0→0.5, with the label going to 4 and then 5.
    /// </summary>
    IEnumerator OnUpdatePlayerEXP(float a_Time)
    {
        GameObject parent = GetGameObject("g6_2_9_PlayerExp");

        // All four controls must exist under this UI; a missing one makes GetComponent throw on
        // null.
        UILabel LBLLevel = GetGameObject("g6_2_9_4_0_Label").GetComponent<UILabel>();
        UIProgressBar PBEXP = GetGameObject("g6_2_9_2_Exp").GetComponent<UIProgressBar>();
        UILabel LBLValue = GetGameObject("g6_2_9_2_2_Label").GetComponent<UILabel>();
        UILabel plusValueLabel = GetGameObject("g6_2_9_3_PlusValueLabel").GetComponent<UILabel>();

        float time = a_Time;

        bool isChange = true;

        long plusValue = m_battleResultInfo.playerExp;                  // 전투에서 획득한 경험치

        long myAID = CSPlayer.Instance.GetMyAID();
        long currLevel = CSUsersInfo.Instance.GetPlayerLevel(myAID);    // 현재 레벨
        long prevLevel = currLevel;                                     // 최종 레벨 - 변경 수치
        long plusLevel = 0;                                             // 올라간 레벨

        long currEXP = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerDataType.BATTLE_EXP); // 현재 경험치
        long prevEXP = currEXP;                                         // 최종 경험치 - 변경 수치
        long prevMaxEXP = currEXP;                                      // 이전 레벨의 MAX 경험치
        long plusEXP = 0;                                               // 현재 레벨에서 올라간 경험치

        if (currEXP - plusValue < 0)                                    // 경험치 회득 후 레벨업 한 경우
        {
            long gainExp = plusValue - currEXP;

            for (long i = currLevel - 1; i > 0; --i)
            {
                long sheetExp2 = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", i);
                prevEXP = sheetExp2 - gainExp;

                if (prevEXP >= 0)
                {
                    // 이전 레벨을 찾은 경우
                    prevLevel = i;
                    break;
                }

                gainExp = -prevEXP;
            }

            // 이전 레벨의 MAX EXP
            prevMaxEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", prevLevel);
        }
        else
        {
            prevEXP = currEXP - plusValue;
        }

        // Number of levels gained; 0 selects the single-segment branch below.
        plusLevel = currLevel - prevLevel;  // 올라간 레벨
        plusEXP = currEXP;                  // 플레이어 현재 경험치
        
        // 변한 경우가 없다면 넘어감.
        if (currLevel == plusLevel && currEXP == prevEXP)
        {
            isChange = false;
        }

        if (isChange == true)
        {
            // The gain label runs across all segments: with a_Time 1.2 and 2 levels it counts for
            // (1.2 + 0.1) * 2 = 2.6 seconds. With no level gained it uses one interval.
            long times = Math.Max(1, plusLevel);
            float interval = (a_Time + 0.1f) * times;

            LeanTween.value(plusValueLabel.gameObject, 0, plusValue, interval)
                .setOnUpdate((float a_Value) =>
                {
                    plusValueLabel.text = string.Format("+{0:N0} Exp", a_Value);       // 플레이어 회득 경험치                    
                });

            // 레벨업이 일어난 경우
            if (plusLevel > 0)
            {
                List<GameObject> effectList = new List<GameObject>();
                long rqstOldEXP = prevMaxEXP;
                float startEXP = (float)prevEXP / (float)rqstOldEXP;
                float endedEXP = 1;

                // The time is split evenly over one segment per level gained plus the final
                // partial segment.
                float timeInterval = time / (plusLevel + 1);
                for (long i = 0; i < plusLevel + 1; i++)
                {
                    // 마지막 값이다.
                    if (prevLevel + i == currLevel)
                    {
                        rqstOldEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLevel);
                        endedEXP = (float)plusEXP / (float)rqstOldEXP;
                    }

                    // Progress Bar Update
                    LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval)
                        .setOnUpdate((float a_Value) =>
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F1}%", (a_Value * 100f));
                        });

                    // Waits 0.1 seconds longer than the tween so the bar is finished before the
                    // effect and the level number change.
                    yield return new WaitForSeconds(timeInterval + 0.1f);

                    GameObject newGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, parent.transform);
                    effectList.Add(newGO);

                    // The level number is raised after each completed level, but never after the
                    // final partial segment.
                    if (prevLevel + i < currLevel)
                    {
                        LBLLevel.text = (prevLevel + i + 1).ToString();
                    }

                    // Every segment after the first fills from empty.
                    startEXP = 0;
                    endedEXP = 1;

                }

                // The level-up effects build up during the animation and are destroyed together at
                // the end.
                foreach (GameObject e in effectList)
                {
                    NGUITools.Destroy(e);
                }
                effectList.Clear();
            }
            else
            {
                // Without a level-up, the bar moves from the pre-battle fill to the current fill
                // within the current level's requirement in one tween.
                long rqstEXP = CSVDataParser.Instance.GetCSVIntData("PExp", "PEXP_REQ", currLevel);
                float startEXP = (float)prevEXP / (float)rqstEXP;
                float endedEXP = (float)currEXP / (float)rqstEXP;

                // Progress Bar Update
                LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time)
                    .setOnUpdate((float a_Value) =>
                    {
                        PBEXP.value = a_Value;
                        LBLValue.text = string.Format("{0:F1}%", (a_Value * 100f));
                    });

                yield return new WaitForSeconds(a_Time);
            }
        }
        else
        {
            yield return new WaitForSeconds(a_Time);
        }

        yield return null;
    }
    #endregion

    /// <summary>
    /// exp 연출이 오픈 중에 되도록 하기 위해 받은 경험치량에 따른 연출 시간
    /// </summary>
    void OnUpdateEXP()
    {
        // Nothing happens before the commander grid has been built, because the rows are found
        // through that builder.
        if (mCmdGridBuilder == null)
            return;

        var battleObjectList = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);

        // Commander experience animations are given a fixed 3 seconds, whatever the star time was.
        OnUpdateEXP(mCmdGridBuilder, battleObjectList, 3f);
    }

    /// <summary>
    /// CMD 경험치 변경
    /// </summary>
    /// <param name="a_GridBuilder"></param>
    /// <param name="a_ChampionList"></param>
    /// <param name="a_Time"></param>
    void OnUpdateEXP(NGUIGridBuilder a_GridBuilder, List<long> a_ChampionList, float a_Time)
    {
        // Battle objects that have no row in the grid, such as non-PC commanders, are skipped
        // because their row lookup returns null.
        if (a_GridBuilder != null && a_ChampionList != null)
        {
            for (int i = 0; i < a_ChampionList.Count; i++)
            {
                GameObject parent = a_GridBuilder.GetChildByKeyValue(a_ChampionList[i]);
                if (parent != null)
                {
                    StartCoroutine(OnUpdateEXPCoroutine(parent, a_ChampionList[i], a_Time));
                }
            }
        }
    }

    /// <summary>
    /// CMD 경험치 변경 연출
    /// </summary>
    /// <param name="a_ParentGO"></param>
    /// <param name="a_CMDUID"></param>
    /// <param name="a_Time"></param>
    /// <returns></returns>
    IEnumerator OnUpdateEXPCoroutine(GameObject a_ParentGO, long a_CMDUID, float a_Time)
    {
        // Animates one commander row over about a_Time seconds, from the pre-battle snapshot to
        // the commander's current level and experience. On a level-up it starts the "LV Up" bounce
        // and the skill messages, then fills the bar once per level gained. Otherwise it moves the
        // bar once within the current level.
        if (a_ParentGO != null)
        {
            UILabel LBLLevel = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g6_2_3_3_1_2_Level");
            UIProgressBar PBEXP = UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g6_2_3_3_1_3_EXP");
            UILabel LBLValue = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g6_2_3_3_1_3_EXP/g6_2_3_3_1_3_1_Value");

            float time = a_Time;

            bool isChange = true;

            // 장수 경험치 변경
            long currLVL = 0;
            long currEXP = 0;

            long prevLVL = 0;
            long prevEXP = 0;

            long plusLVL = 0;
            long plusEXP = 0;

            TCommander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
            if (commander != null)
            {
                currLVL = commander.GetVarValue((long)SkillVariableType.HERO_LV);
                currEXP = commander.GetVarValue((long)SkillVariableType.HERO_BACKUP_EXP);

                prevLVL = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, EnumDef.CommanderOldEnum.HERO_LV);
                prevEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, EnumDef.CommanderOldEnum.HERO_BACKUP_EXP);

                plusLVL = currLVL - prevLVL;
                plusEXP = currEXP;
            }

            // 변한 경우가 없다면 넘어감.
            if (currLVL == prevLVL && currEXP == prevEXP)
            {
                isChange = false;
            }

            if (isChange == true)
            {
                if (plusLVL > 0)
                {
                    // 레벨업 연출
                    OnActLevelUp(a_ParentGO, a_CMDUID);

                    // 레벨업 알림
                    OnMessageSkillEnable(a_CMDUID);

                    GameObject levelupFX = null;
                    // The first segment is measured against the pre-battle requirement from the
                    // snapshot, and the final segment against the commander's current requirement.
                    long rqstOldEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, EnumDef.CommanderOldEnum.HERO_BACKUP_REQ_EXP);
                    float startEXP = (float)prevEXP / (float)rqstOldEXP;
                    float endedEXP = 1;

                    float timeInterval = time / (plusLVL + 1);
                    for (long i = 0; i < plusLVL + 1; i++)
                    {
                        // 마지막 값이다.
                        if (prevLVL + i == currLVL)
                        {
                            rqstOldEXP = commander.GetVarValue((long)SkillVariableType.HERO_BACKUP_REQ_EXP);
                            endedEXP = (float)plusEXP / (float)rqstOldEXP;
                        }

                        // The level-up effect from the previous segment is destroyed before a new
                        // one is made, so one is visible at a time; the last one stays.
                        if (levelupFX)
                        {
                            NGUITools.Destroy(levelupFX);
                        }

                        // 레벨업 이펙트 생성
                        levelupFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Levelup_01", Vector3.zero, a_ParentGO.transform);

                        // Progress Bar Update
                        LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval)
                            .setOnUpdate((float a_Value) =>
                            {
                                PBEXP.value = a_Value;
                                // Commander rows show two decimals, matching the row's initial
                                // label.
                                LBLValue.text = string.Format("{0:F2}%", (a_Value * 100f));
                            });
                        yield return new WaitForSeconds(timeInterval + 0.1f);

                        if (prevLVL + i < currLVL)
                        {
                            // Raised once per completed level, never after the final partial
                            // segment.
                            LBLLevel.text = "Lv." + (prevLVL + i + 1).ToString();
                        }

                        startEXP = 0;
                        endedEXP = 1;
                    }
                }
                else
                {
                    // Without a level-up, a single tween moves the bar from the old to the new
                    // fill, both divided by the current requirement.
                    long rqstEXP = commander.GetVarValue((long)SkillVariableType.HERO_BACKUP_REQ_EXP);
                    float startEXP = (float)prevEXP / (float)rqstEXP;
                    float endedEXP = (float)currEXP / (float)rqstEXP;

                    // Progress Bar Update
                    LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time)
                        .setOnUpdate((float a_Value) =>
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F2}%", (a_Value * 100f));
                        });

                    yield return new WaitForSeconds(a_Time);
                }
            }
            else
            {
                yield return new WaitForSeconds(a_Time);
            }
        }

        yield return null;
    }    

    /// <summary>
    /// LV.Up 연출
    /// </summary>
    /// <param name="a_ParentGO"></param>
    /// <param name="a_UID"></param>
    void OnActLevelUp(GameObject a_ParentGO, long a_UID)
    {
        // Shows the "LV Up" sprite on a commander row and makes it bob up 60 units and back every
        // 0.5 seconds, endlessly. Tweens on the row object are cancelled first; this does not
        // cancel tweens on the sprite itself.
        if (a_ParentGO != null)
        {
            Transform uiLVUp = UtilHelper.Find<Transform>(a_ParentGO.transform, "g6_2_3_3_1_7_LVUp");
            if (uiLVUp != null)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(uiLVUp.gameObject, "BattleResult_1032");

                // Cancel
                LeanTween.cancel(a_ParentGO);

                LeanTween.moveLocalY(uiLVUp.gameObject, 60, 0.5f).setLoopPingPong();
            }
        }
    }

    /// <summary>
    /// 스킬 알림
    /// </summary>
    /// <param name="a_CMDUID"></param>
    void OnMessageSkillEnable(long a_CMDUID)
    {
        // Sends one TEXTBOX_CMD_SKILL_OPEN message for each index returned by
        // GetSkillOpenIndexList, each carrying [commander UID, open level, skill TID]. A UID of 0
        // or less sends nothing.
        long uid = a_CMDUID;
        if (uid > 0)
        {
            List<long> cmdSkillIndexList = CSCMDBasicInfo.Instance.GetSkillOpenIndexList(uid);
            for (int i = 0; i < cmdSkillIndexList.Count; i++)
            {
                long openLevel = CSCMDBasicInfo.Instance.GetSkillOpenLevel(uid, (CSCMDBasicInfo.SkillIndexDef)cmdSkillIndexList[i]);
                long skillTID = CSCMDBasicInfo.Instance.GetSkillTID(uid, cmdSkillIndexList[i]);

                List<long> list = new List<long>();
                list.Add(uid);
                list.Add(openLevel);
                list.Add(skillTID);
                MsgSystem2.Instance.OnMessage("TEXTBOX_CMD_SKILL_OPEN", 0, 0, null, list);
            }
        }
    }

    /// <summary>
    /// S4 UI
    /// </summary>
    /// <param name="a_GO"></param>
    /// <param name="keyValue"></param>
    void OnPressSelectUI(GameObject a_GO, long keyValue)
    {
        // Opens the detail popup for a drop row while it is pressed: s4_1 with a text for the
        // three known resource TIDs, s4_6 for equipment and s4_4 for a commander, the last two
        // given the TID. The popup gets a sorting order one above this panel so it draws on top.
        UIPanel parent = base.gameObject.GetComponent<UIPanel>();
        UIPanel child = null;

        UIManager2 ui = null;

        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > keyValue)
        {
            DropItemData data = m_battleResultInfo.dropItemList[(int)keyValue];
            if (data.type == (long)CONST_TYPE2.DROPTYPE.RESOURCE)
            {
                // S4 로드
                ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
                if (ui != null)
                {
                    // 복수화폐
                    if (data.tid == 20)
                    {
                        string anmeRsc = TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.BIG_MONEY_2);

                        ((CSS4_1)ui).SetText(anmeRsc);
                    }
                    // 스탯포인트
                    else if (data.tid == 50)
                    {
                        string Result = CSUtils.GetLocalString("CSG10_5__41");
                        ((CSS4_1)ui).SetText(Result);
                    }
                    // 공적
                    else if (data.tid == 200)
                    {
                        string Result = CSUtils.GetLocalString("CSG10_5__42");
                        ((CSS4_1)ui).SetText(Result);
                    }
                }
            }
            // 장비
            else if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)
            {
                // S4 로드
                ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, data.tid);
            }
            // CMD
            else if (data.type == (long)CONST_TYPE2.DROPTYPE.MAININFO)
            {
                // S4 로드
                ui = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, data.tid);
            }
        }

        if(ui != null)
        {
            child = ui.GetComponent<UIPanel>();
            if (parent != null && child != null)
            {
                child.sortingOrder = parent.sortingOrder + 1;
            }
        }
    }

    /// <summary>
    /// Closes whichever of the three detail popups is open. The index is not used, so releasing any
    /// drop closes them all.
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
    /// Cmd 장비 장착 목록에 있는 아이템 찾기
    /// </summary>
    /// <returns></returns>
    long GetEquipItemUIDInDropList()
    {
        // Returns the UID of the first dropped equipment item that no commander wears, or 0 if
        // there is none. The result is cached in mDropEquipItemUID, so every commander row and the
        // equip button are compared against this one item until OnClickCmdEquipBtn clears the
        // cache.
        long Result = 0;

        Result = mDropEquipItemUID;
        if (mDropEquipItemUID <= 0 && m_battleResultInfo.dropItemList != null)
        {
            for (int i = 0; i < m_battleResultInfo.dropItemList.Count; i++)
            {
                DropItemData data = m_battleResultInfo.dropItemList[i];
                if (data.type == (long)CONST_TYPE2.DROPTYPE.ITEM)
                {
                    long itemType = CSItemBasicInfo.Instance.GetItemType_TID(data.tid);
                    bool isEquipType = CSItemBasicInfo.Instance.IsEquipType(itemType);
                    if (isEquipType == true)
                    {
                        // A result of 0 or less means no commander has the item equipped, so it
                        // can be offered.
                        long currCMD = CSPlayer.Instance.GetCmdIDbyItemEID_All(data.uid);

                        // 장착되어있지 않은 아이템 선택
                        if (currCMD <= 0)
                        {
                            mDropEquipItemUID = data.uid;
                            Result = data.uid;
                            break;
                        }
                    }
                }
            }
        }

        return Result;
    }

    /// <summary>
    /// 반복 미션 시, 마스크 팝업 제어
    /// </summary>
    /// <param name="a_IsState"></param>
    public void OnUpdateMask(bool a_IsState)
    {
        // Sets the mask's collider from outside this class: true blocks input during a repeat run,
        // false lets it through.
        GameObject obj = GetGameObject("g6_2_5_Mask");
        if (obj != null)
        {
            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(obj, a_IsState);
        }
    }
}
