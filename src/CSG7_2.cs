/*
 * Drives a battle-result screen. Setup registers one content provider per named control with
 * SpecialControlHandler, binds four navigation buttons, clears the battle controller's dialog-wait
 * state and plays a staged open animation. When the base class calls UpdateGridControls, two grids
 * are filled from CSBattleObjectMgr: a reward row built from m_battleResultInfo, and a commander
 * row built from the player's own origin list. The Onxxx providers then fill each cell by its key
 * value, and one coroutine per shown commander animates level and experience from the stored
 * pre-battle values to the commander's current values. In repeat mode, two timed calls leave for a
 * temporary scene and restart the battle; the public Pause, Resume and Cancel methods act on those
 * two timers.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG7_2 : UIManager2
{
    /// <summary>
    /// Handle of the 3.5 s call that changes to the TEMP scene. It is assigned only in
    /// InitUIManager when IsRepeat is true, and it is later paused, resumed or cancelled through
    /// this handle.
    /// </summary>
    private LTDescr delayedTempScene;
    /// <summary>
    /// Handle of the 4.5 s call that restarts the scenario battle. It is assigned together with
    /// delayedTempScene and controlled the same way.
    /// </summary>
    private LTDescr delayedBattleScene;

    public CSG7_2()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Order matters here: providers and buttons are set up first, then the open tween runs, and
    /// only then are the repeat timers scheduled.
    /// </summary>
    protected override void InitUIManager()
    {
        // Each provider receives the control's GameObject and the key value of its grid cell. It
        // returns a string, and resultType says whether that string is text, an image name or
        // nothing.
        SpecialControlHandler.Add("g7_2_1_1_Title", Onxxx_g7_2_1_1_Title);
        SpecialControlHandler.Add("g7_2_2_1_Title", Onxxx_g7_2_2_1_Title);
        SpecialControlHandler.Add("g7_2_2_3_Items", Onxxx_g7_2_2_3_Items);
        SpecialControlHandler.Add("g7_2_2_3_1_1_Icon", Onxxx_g7_2_2_3_1_1_Icon);
        SpecialControlHandler.Add("g7_2_2_3_1_2_Amount", Onxxx_g7_2_2_3_1_2_Amount);
        SpecialControlHandler.Add("g7_2_2_3_1_3_Rarity", Onxxx_g7_2_2_3_1_3_Rarity);
        SpecialControlHandler.Add("g7_2_3_1_Title", Onxxx_g7_2_3_1_Title);
        SpecialControlHandler.Add("g7_2_3_3_1_1_Icon", Onxxx_g7_2_3_3_1_1_Icon);
        SpecialControlHandler.Add("g7_2_3_3_1_2_Level", Onxxx_g7_2_3_3_1_2_Level);
        SpecialControlHandler.Add("g7_2_3_3_1_3_EXP", Onxxx_g7_2_3_3_1_3_EXP);
        SpecialControlHandler.Add("g7_2_3_3_1_3_1_Value", Onxxx_g7_2_3_3_1_3_1_Value);
        SpecialControlHandler.Add("g7_2_3_3_3_4_PlusEXP", Onxxx_g7_2_3_3_3_4_PlusEXP);
        SpecialControlHandler.Add("g7_2_3_3_1_5_Enchant", Onxxx_g7_2_3_3_1_5_Enchant);
        SpecialControlHandler.Add("g7_2_3_3_1_6_Grade", Onxxx_g7_2_3_3_1_6_Grade);
        SpecialControlHandler.Add("g7_2_4_1_2_Name", Onxxx_g7_2_4_1_2_Name);
        SpecialControlHandler.Add("g7_2_4_2_2_Name", Onxxx_g7_2_4_2_2_Name);
        SpecialControlHandler.Add("g7_2_4_3_2_Name", Onxxx_g7_2_4_3_2_Name);
        SpecialControlHandler.Add("g7_2_4_4_2_Name", Onxxx_g7_2_4_4_2_Name);

        InitButtonHandler();

        // Resets the battle controller's wait-for-dialog state to None before the result screen
        // animates in.
        CSBattleController.Instance.SetIsWaitingDialogEnd(WaitingDialogEndState.None);

        // Besides scaling the panels in, this also hides the buttons and schedules the return to
        // the dungeon scene when the result is from a dungeon.
        UIOpenTween();

        if (CSBattleObjectMgr.Instance.IsRepeat)
        {
            // The navigation buttons stay disabled while the two repeat timers are pending.
            SetButtonIsEnable(false);
            // First timer: after 3.5 s the screen is left for the TEMP scene. The second timer
            // fires one second later.
            delayedTempScene = LeanTween.delayedCall(3.5f, delegate
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
            });

            // After 4.5 s the loading view starts, and the nation and troops TIDs stored on
            // CSBattleObjectMgr start the scenario battle again. The camera is then placed at its
            // battle start position.
            delayedBattleScene = LeanTween.delayedCall(4.5f, delegate
            {
                TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.DefaultImg);
                var nationTID = CSBattleObjectMgr.Instance.NationTID;
                var troopsTID = CSBattleObjectMgr.Instance.TroopsTID;
                CSBattleObjectMgr.Instance.GoToWarOnScenario(nationTID, troopsTID, 0L);
                BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();
            });
        }
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// After the base toggle handling, a cell whose UIToggle is on has GetKeyValue called on its
    /// UIContents component.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
        if (a_GO != null)
        {
            var uIToggle = a_GO.GetComponent<UIToggle>();
            if (uIToggle != null)
            {
                if (uIToggle.value)
                {
                    a_GO.GetComponent<UIContents>().GetKeyValue();
                }
            }
        }
    }

    /// <summary>
    /// Dispatches on the grid GameObject's name. Any other grid receives only the base handling.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
        if (a_GO.name == "g7_2_3_3_Grid")
        {
            if (a_GridBuilder != null)
            {
                // Existing cells are destroyed first, so each update rebuilds the grid rather than
                // appending to it.
                a_GridBuilder.ClearAndDestroy(this);
                // The grid lists the player's own side in origin order. Entries with no matching
                // commander in CSPlayer are skipped and counted in skippedCount, so the centring below uses
                // only the cards actually shown.
                var list_BattleObect_Origin = CSBattleObjectMgr.Instance.m_Battledata.GetList_BattleObect_Origin(
                    SGTarget.HIMSELF);
                long skippedCount = 0L;
                for (var i = 0; i < list_BattleObect_Origin.Count; i++)
                {
                    if (CSPlayer.Instance.GetCommander(list_BattleObect_Origin[i]) != null)
                    {
                        var sortingData = new LanvoTra.SortingData2();
                        sortingData.KeyValue = list_BattleObect_Origin[i];
                        // The index passed is the origin index i, so skipped entries leave gaps.
                        // For example, with four entries and the second skipped, cells are added
                        // at 0, 2 and 3.
                        a_GridBuilder.AddData(i, sortingData);
                    }
                    else
                    {
                        skippedCount += 1L;
                    }
                }

                a_GridBuilder.ReMakeTable(this);
                var offsetX = 0f;
                // Centres the shown cards on the parent. With 5 origin entries, 1 skipped and
                // _OneWidth 100, the offset is (5-1-1)*100/2 = 150, so the four cards span -150 to
                // 150. With one card shown, or none, the expression is 0 or negative and the
                // offset stays 0.
                if (list_BattleObect_Origin.Count - 1 - skippedCount > 0L)
                {
                    offsetX = (list_BattleObect_Origin.Count - 1 - skippedCount) * a_GridBuilder._OneWidth / 2f;
                }

                // Only x is replaced; the grid keeps its y and z.
                a_GO.transform.localPosition = new Vector3(-offsetX, a_GO.transform.localPosition.y,
                    a_GO.transform.localPosition.z);
                // The full origin list is passed. Skipped commanders have no cell, so OnUpdateEXP
                // finds no child for them and starts no coroutine. Each card animates over 3 s.
                OnUpdateEXP(a_GridBuilder, list_BattleObect_Origin, 3f);
            }
        }
        else if (a_GO.name == "g7_2_2_3_Items")
        {
            if (a_GridBuilder != null)
            {
                a_GridBuilder.ClearAndDestroy(this);
                // Keys 1, 2 and 3 stand for silver, item and player experience, and each is added
                // only when its amount is positive. The Icon, Amount and Rarity providers switch
                // on these same keys. For example, no silver but an item and experience gives keys
                // [2, 3] at indices 0 and 1.
                var rewardKeys = new List<long>();
                if (CSBattleObjectMgr.Instance.m_battleResultInfo.silver > 0L)
                {
                    rewardKeys.Add(1L);
                }

                if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
                {
                    rewardKeys.Add(2L);
                }

                if (CSBattleObjectMgr.Instance.m_battleResultInfo.playerExp > 0L)
                {
                    rewardKeys.Add(3L);
                }

                for (var j = 0; j < rewardKeys.Count; j++)
                {
                    var sortingData = new LanvoTra.SortingData2();
                    sortingData.KeyValue = rewardKeys[j];
                    a_GridBuilder.AddData(j, sortingData);
                }

                a_GridBuilder.ReMakeTable(this);
                // Tells the NGUI grid to lay out the newly built cells.
                a_GO.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    /// <summary>
    /// Starts one coroutine per listed commander that has a cell in the grid. All of them run at
    /// the same time for a_Time seconds.
    /// </summary>
    private void OnUpdateEXP(NGUIGridBuilder a_GridBuilder, List<long> a_ChampionList, float a_Time)
    {
        if (a_GridBuilder != null && a_ChampionList != null)
        {
            for (var i = 0; i < a_ChampionList.Count; i++)
            {
                var childByKeyValue = a_GridBuilder.GetChildByKeyValue(a_ChampionList[i]);
                if (childByKeyValue != null)
                {
                    StartCoroutine(UpdateEXPCoroutine(childByKeyValue, a_ChampionList[i], a_Time));
                }
            }
        }
    }

    /// <summary>
    /// Handlers are bound by their method name as a string, so renaming any OnClick method requires
    /// changing the matching string here.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g7_2_4_1_WorldMap", "OnClick_g7_2_4_1_WorldMap");
        EventButtonAdder_ParamGameObject("g7_2_4_2_Temple", "OnClick_g7_2_4_2_Temple");
        EventButtonAdder_ParamGameObject("g7_2_4_3_Replay", "OnClick_g7_2_4_3_Replay");
        EventButtonAdder_ParamGameObject("g7_2_4_4_Next", "OnClick_g7_2_4_4_Next");
    }

    /// <summary>
    /// The WorldMap, Temple and Replay buttons all change to the LOBBY scene, each with a different
    /// sub-scene. Replay opens a squad lobby view rather than restarting the battle directly.
    /// </summary>
    private void OnClick_g7_2_4_1_WorldMap(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
    }

    private void OnClick_g7_2_4_2_Temple(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    private void OnClick_g7_2_4_3_Replay(GameObject a_GO)
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Win);
    }

    private void OnClick_g7_2_4_4_Next(GameObject a_GO)
    {
        // A negative next-troops TID sends the SYS_TROOP_CLOSE system message and leaves the scene
        // unchanged. Zero or above moves to the next-troop squad lobby.
        if (TSingleton<CSUtilManager>.Instance.GetOpenNextTroopsTID() < 0L)
        {
            MsgSystem2.Instance.OnMessage("SYS_TROOP_CLOSE", 0L);
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
        }
    }

    /// <summary>
    /// The title and button-name providers return localized text looked up by fixed keys.
    /// </summary>
    private string Onxxx_g7_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = CSUtils.GetLocalString("CSG7_2__1");
        return str;
    }

    private string Onxxx_g7_2_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = CSUtils.GetLocalString("CSG7_2__2");
        return str;
    }

    /// <summary>
    /// The reward grid control itself receives no content: resultType is None and the string is
    /// empty.
    /// </summary>
    private string Onxxx_g7_2_2_3_Items(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        return string.Empty;
    }

    /// <summary>
    /// keyValue is the reward key set in UpdateGridControls. Each branch checks its source amount
    /// again, so a zero amount or an unknown key yields an empty image name. Experience uses one
    /// fixed sprite name.
    /// </summary>
    private string Onxxx_g7_2_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        var str = string.Empty;
        if (keyValue == 1L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.silver > 0L)
            {
                str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_SILVER);
            }
        }
        else if (keyValue == 2L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
            {
                str = CSItemBasicInfo.Instance.GetItemIconName(CSBattleObjectMgr.Instance.m_battleResultInfo.getItem);
            }
        }
        else if (keyValue == 3L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.playerExp > 0L)
            {
                str = "UI_209";
            }
        }

        return str;
    }

    /// <summary>
    /// Silver and experience show their raw amounts. An item shows getItemCount only when its type
    /// is a material type; any other item gets an empty amount.
    /// </summary>
    private string Onxxx_g7_2_2_3_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (keyValue == 1L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.silver > 0L)
            {
                str = CSBattleObjectMgr.Instance.m_battleResultInfo.silver.ToString();
            }
        }
        else if (keyValue == 2L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
            {
                var itemTID = CSBattleObjectMgr.Instance.m_battleResultInfo.getItem;
                var itemType = CSItemBasicInfo.Instance.GetItemType(itemTID);
                if (CSItemBasicInfo.Instance.IsMaterialType(itemType))
                {
                    str = CSBattleObjectMgr.Instance.m_battleResultInfo.getItemCount.ToString();
                }
            }
        }
        else if (keyValue == 3L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.playerExp > 0L)
            {
                str = CSBattleObjectMgr.Instance.m_battleResultInfo.playerExp.ToString();
            }
        }

        return str;
    }

    /// <summary>
    /// Only the item key (2) gets a grade background. Silver and experience cells get an empty
    /// image name.
    /// </summary>
    private string Onxxx_g7_2_2_3_1_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        var str = string.Empty;
        if (keyValue == 2L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
            {
                str = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(CSBattleObjectMgr.Instance.m_battleResultInfo.
                    getItem);
            }
        }

        return str;
    }

    private string Onxxx_g7_2_2_3_2_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        var str = string.Empty;
        if (keyValue == 2L)
        {
            if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
            {
                str = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(CSBattleObjectMgr.Instance.m_battleResultInfo.
                    getItem);
            }
        }

        return str;
    }

    /// <summary>
    /// Unlike the keyed Icon provider, this one ignores keyValue and depends only on whether an
    /// item was received.
    /// </summary>
    private string Onxxx_g7_2_2_3_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        var str = string.Empty;
        if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
        {
            str = CSItemBasicInfo.Instance.GetItemIconName(CSBattleObjectMgr.Instance.m_battleResultInfo.getItem);
        }

        return str;
    }

    /// <summary>
    /// This variant ignores keyValue and shows getItemCount for any item type, with no material
    /// check.
    /// </summary>
    private string Onxxx_g7_2_2_3_2_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
        {
            str = CSBattleObjectMgr.Instance.m_battleResultInfo.getItemCount.ToString();
        }

        return str;
    }

    private string Onxxx_g7_2_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = CSUtils.GetLocalString("CSG7_2__3");
        return str;
    }

    /// <summary>
    /// In the commander grid, keyValue is the commander id taken from the origin list, and a
    /// non-positive id yields no icon.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        var str = string.Empty;
        if (keyValue > 0L)
        {
            str = CSCMDBasicInfo.Instance.GetCMDIconName(keyValue);
        }

        return str;
    }

    /// <summary>
    /// Shows the level stored before the battle. UpdateEXPCoroutine later overwrites this label in
    /// the "Lv." form as levels are gained.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (keyValue > 0L)
        {
            long result;
            result = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue,
                ENUMLIST.TEMP_COMMANDER_LEVEL);
            str = "Lv " + result;
        }

        return str;
    }

    /// <summary>
    /// Sets the bar directly and returns an empty string with resultType None. The fill is the
    /// stored pre-battle experience over the stored pre-battle requirement; for example, 150 of 600
    /// gives 0.25. Both values are cast to long first, which drops any fraction.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_3_EXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0L)
        {
            var uIProgressBar = cgo.GetComponent<UIProgressBar>();
            if (uIProgressBar != null)
            {
                var oldExp = CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue,
                    ENUMLIST.TEMP_COMMANDER_EXP);
                var oldRequiredExp = CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue,
                    ENUMLIST.TEMP_COMMANDER_ENEXP);
                var fill = (float)(long)oldExp / (float)(long)oldRequiredExp;
                uIProgressBar.value = fill;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Formats the pre-battle values with thousands separators, for example 1234 and 5000 give
    /// "1,234 / 5,000" in the current culture. The coroutine later replaces this text with a
    /// percentage.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (keyValue > 0L)
        {
            var oldExp = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue,
                ENUMLIST.TEMP_COMMANDER_EXP);
            var oldRequiredExp = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(keyValue,
                ENUMLIST.TEMP_COMMANDER_ENEXP);
            str = string.Format("{0:N0} / {1:N0}", oldExp, oldRequiredExp);
        }

        return str;
    }

    /// <summary>
    /// Every commander card shows the same cmdExp from the battle result; keyValue only decides
    /// whether the text appears.
    /// </summary>
    private string Onxxx_g7_2_3_3_3_4_PlusEXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (keyValue > 0L)
        {
            var cmdExp = CSBattleObjectMgr.Instance.m_battleResultInfo.cmdExp;
            str = string.Format("+{0:N0}exp", cmdExp);
        }

        return str;
    }

    /// <summary>
    /// Reads the value stored under 109 on the player's own commander. Only a positive value is
    /// shown, so 3 becomes "+3", while 0 or a missing commander gives an empty string.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_5_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        var str = string.Empty;
        if (keyValue > 0L)
        {
            var commander = CSPlayer.Instance.GetCommander(keyValue);
            if (commander != null)
            {
                long enchantLevel;
                commander.GetData(109L, out enchantLevel);
                if (enchantLevel > 0L)
                {
                    str = "+" + enchantLevel;
                }
            }
        }

        return str;
    }

    /// <summary>
    /// The cell width is set before the grade sprites are built, and repositionNow is set after so
    /// they are laid out 11 units apart. The current grade is passed for both grade arguments.
    /// </summary>
    private string Onxxx_g7_2_3_3_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0L)
        {
            var uIGrid = cgo.GetComponent<UIGrid>();
            if (uIGrid != null)
            {
                var cmdCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                var cmdCurAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
                uIGrid.cellWidth = 11f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, cmdCurGrade, cmdCurGrade,
                    cmdCurAwakening, new Vector2(15f, 15f), 14);

                uIGrid.repositionNow = true;
            }
        }

        return string.Empty;
    }

    private string Onxxx_g7_2_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG7_2__4");
    }

    private string Onxxx_g7_2_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG7_2__5");
    }

    private string Onxxx_g7_2_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG7_2__6");
    }

    private string Onxxx_g7_2_4_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,
        List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG7_2__7");
    }

    private long GetItemCount()
    {
        long itemCount = 0;
        if (CSBattleObjectMgr.Instance.m_battleResultInfo.silver > 0L)
        {
            itemCount += 1L;
        }

        if (CSBattleObjectMgr.Instance.m_battleResultInfo.getItem > 0L)
        {
            itemCount += 1L;
        }

        return itemCount;
    }

    /// <summary>
    /// The labels and bar are found by child path under the card, and the value label sits under
    /// the EXP bar. A missing card skips straight to the final yield.
    /// </summary>
    private IEnumerator UpdateEXPCoroutine(GameObject a_ParentGO, long a_ChampionUID, float a_Time)
    {
        if (a_ParentGO != null)
        {
            var LBLLevel = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g7_2_3_3_1_2_Level");
            var PBEXP =
                UtilHelper.Find<UIProgressBar>(a_ParentGO.transform, "g7_2_3_3_1_3_EXP");
            var LBLValue = UtilHelper.Find<UILabel>(a_ParentGO.transform, "g7_2_3_3_1_3_EXP/g7_2_3_3_1_3_1_Value");
            var time = a_Time;
            var isChange = true;
            long currLVL = 0;
            long currEXP = 0;
            long prevLVL = 0;
            long prevEXP = 0;
            long plusLVL = 0;
            long plusEXP = 0;
            var commander = CSPlayer.Instance.GetCommander(a_ChampionUID);
            if (commander != null)
            {
                // currEXP is the experience within the current level, which is why plusEXP takes
                // it unchanged as the final fill amount. If the commander is not found, all values
                // stay 0 and the change check below turns the animation off.
                currLVL = commander.GetVarValue(105L);
                currEXP = commander.GetVarValue(117L);
                prevLVL = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_ChampionUID,
                    ENUMLIST.TEMP_COMMANDER_LEVEL);
                prevEXP = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_ChampionUID,
                    ENUMLIST.TEMP_COMMANDER_EXP);
                plusLVL = currLVL - prevLVL;
                plusEXP = currEXP;
            }

            // With no change in level or experience, the card only waits a_Time, so it finishes
            // alongside the animated cards.
            if (currLVL == prevLVL && currEXP == prevEXP)
            {
                isChange = false;
            }

            if (isChange)
            {
                if (plusLVL > 0L)
                {
                    var rqstOldEXP =
                        (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_ChampionUID,
                            ENUMLIST.TEMP_COMMANDER_ENEXP);
                    // The starting fill is the pre-battle experience over the pre-battle
                    // requirement.
                    var startEXP = prevEXP / (float)rqstOldEXP;
                    float endedEXP = 1;
                    // Time is split evenly over plusLVL+1 passes. For example, a_Time 3 and a gain
                    // from Lv 4 to Lv 6 gives three 1 s passes: first from the old fill to 1 then
                    // "Lv.5", next from 0 to 1 then "Lv.6", and last from 0 to currEXP over the
                    // value under 118. With 200 of 800, that final fill is 0.25.
                    var timeInterval = time / (plusLVL + 1L);
                    var i = 0;
                    while (i <= plusLVL)
                    {
                        // Only the final pass, at the current level, ends below a full bar. It
                        // divides by the commander's value under 118 in place of the old
                        // requirement.
                        if (prevLVL + i == currLVL)
                        {
                            rqstOldEXP = commander.GetVarValue(118L);
                            endedEXP = plusEXP / (float)rqstOldEXP;
                        }

                        // Each tween step updates the bar and shows the fill as a percentage with
                        // two decimals, so 0.25 reads "25.00%".
                        LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, timeInterval).setOnUpdate(
                            delegate(float a_Value)
                            {
                                PBEXP.value = a_Value;
                                LBLValue.text = string.Format("{0:F2}%", a_Value * 100f);
                            });
                        // Waits 0.1 s past the tween length so the bar finishes before the level
                        // label changes and the next pass starts.
                        yield return new WaitForSeconds(timeInterval + 0.1f);
                        if (prevLVL + i < currLVL)
                        {
                            LBLLevel.text = "Lv." + (prevLVL + i + 1L);
                        }

                        // Every later pass starts from an empty bar, and, unless it is the last
                        // pass, ends full.
                        startEXP = 0;
                        endedEXP = 1;
                        i++;
                    }
                }
                else
                {
                    // No level gained (plusLVL zero or less): one tween runs from the old fill to
                    // the new one over the current requirement. For example, 100 and then 250 of
                    // 500 animates 0.2 to 0.5.
                    var rqstEXP = commander.GetVarValue(118L);
                    var startEXP = prevEXP / (float)rqstEXP;
                    var endedEXP = currEXP / (float)rqstEXP;
                    LeanTween.value(PBEXP.gameObject, startEXP, endedEXP, a_Time).setOnUpdate(
                        delegate(float a_Value)
                        {
                            PBEXP.value = a_Value;
                            LBLValue.text = string.Format("{0:F2}%", a_Value * 100f);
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
    /// Scales the top panel over 0.3 s, then the centre panel after 0.3 s, then the bottom panel
    /// after 0.6 s, and returns the total delay of 0.9 s. A dungeon result returns 0.6 instead.
    /// </summary>
    private float UIOpenTween()
    {
        float delay = 0;
        var topTime = 0.3f;
        var centerTime = 0.3f;
        var bottomTime = 0.3f;
        var topUI = GetUIGameObject("g7_2_1_TopUI");
        var centerUI = GetUIGameObject("g7_2_2_CenterUI");
        var bottomUI = GetUIGameObject("g7_2_3_BottomUI");
        LeanTween.scale(topUI.gameObject, Vector3.one, topTime);
        delay += topTime;
        LeanTween.scale(centerUI.gameObject, Vector3.one, centerTime).setDelay(delay);
        delay += centerTime;
        var battleDetailType = CSBattleObjectMgr.Instance.m_battleResultInfo.battleDetailType;
        // A dungeon result hides the buttons, leaves the bottom panel unscaled, and changes to the
        // DUNGEON scene 1 s after the centre panel finishes, which is 1.6 s in all.
        if (battleDetailType == BattleDetailType.BDT_DUNGEON)
        {
            var buttonsUI = GetUIGameObject("g7_2_4_Buttons");
            if (buttonsUI != null)
            {
                buttonsUI.gameObject.SetActive(false);
            }

            LeanTween.delayedCall(delay + 1f, delegate
            {
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DUNGEON);
            });
            return delay;
        }

        LeanTween.scale(bottomUI.gameObject, Vector3.one, bottomTime).setDelay(delay);
        delay += bottomTime;
        return delay;
    }

    private long GetGradeCount(long a_ID)
    {
        var commander = CSPlayer.Instance.GetCommander(a_ID);
        if (commander != null)
        {
            long gradeCount;
            commander.GetData(114L, out gradeCount);
            if (gradeCount != 0L)
            {
                return gradeCount;
            }
        }

        return 0L;
    }

    /// <summary>
    /// Sets isEnabled on every UIButton under g7_2_4_Buttons. GetComponentsInChildren is called
    /// without includeInactive, so buttons on inactive children are left out.
    /// </summary>
    public void SetButtonIsEnable(bool enable)
    {
        var buttonsUI = GetUIGameObject("g7_2_4_Buttons");
        var componentsInChildren = buttonsUI.GetComponentsInChildren<UIButton>();
        if (componentsInChildren != null)
        {
            for (var i = 0; i < componentsInChildren.Length; i++)
            {
                componentsInChildren[i].isEnabled = enable;
            }
        }
    }

    /// <summary>
    /// Intended for use after InitUIManager has scheduled the repeat timers, since both handles are
    /// assigned only there.
    /// </summary>
    public void PauseRepeatBattle()
    {
        delayedTempScene.pause();
        delayedBattleScene.pause();
    }

    public void ResumeRepeatBattle()
    {
        delayedTempScene.resume();
        delayedBattleScene.resume();
    }

    /// <summary>
    /// Cancels both scheduled calls by id, so neither scene change happens. The buttons stay
    /// disabled unless SetButtonIsEnable(true) is called.
    /// </summary>
    public void CancelRepeatBattle()
    {
        LeanTween.cancel(delayedTempScene.id);
        LeanTween.cancel(delayedBattleScene.id);
    }
}
