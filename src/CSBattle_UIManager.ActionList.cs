/*
 * Fills and animates the battle HUD. UI callbacks return label text or texture names and set
 * commander force bars, and other methods animate an action gauge, action-list icons, the two
 * drop-count bars on each battle icon, and the buff and help-buff grids with their tooltips.
 * UpdateGridControls matches each grid by object name and stores its builder in a field. Those
 * fields are then read by the icon lookups, the drop-count setters and the tooltip handlers, so a
 * grid has to be built before those methods can find its children. State carried between calls
 * lives in LastUpdate_ASPE and on each CSBattleObject: LastUpdate_CurForce, LastBlueSiez and
 * LastRedSize.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Previous gauge reading kept between UpdateASPE calls. When it holds -1, the next call takes
    /// the current reading as its start, so that update animates from the current value to itself
    /// rather than from zero.
    /// </summary>
    public long LastUpdate_ASPE
    {
        get
        {
            return _lastUpdate_ASPE;
        }
        set
        {
            _lastUpdate_ASPE = value;
        }
    }

    #region UIProgressBar Event
    /// <summary>
    /// Passes all its arguments to InitMiddleCommanderUIProgressBar, which sets the bar on cgo and
    /// returns an empty string.
    /// </summary>
    string Onxxx_8201_2_3_1_1_ProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long rightID = CSBattleObjectMgr.Instance.GetRightAID();

        return InitMiddleCommanderUIProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// The key value is the commander used for the level lookup, and the level is appended to the
    /// prefix. A level of 12 gives "Lv.12". StringName tells the caller to show the result as text.
    /// </summary>
    string Onxxx_8201_2_3_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string level = "Lv.";

        level += CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);

        return level;
    }

    /// <summary>
    /// Returns colour-tagged name text and sets the label's effect style to match. A non-positive
    /// key returns an empty string and leaves the label untouched. In PVP the name comes straight
    /// from the basic info table; otherwise it goes through GetConvertCMDName.
    /// </summary>
    string Onxxx_8201_2_3_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        if (keyValue > 0)
        {
            string name = string.Empty;

            if (CSBattleObjectMgr.Instance.IsPVP() == true)
            {
                name = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                name = GetConvertCMDName(keyValue);
            }

            // The label is read without a null check, so cgo must carry a UILabel whenever
            // keyValue is positive.
            UILabel label = cgo.GetComponent<UILabel>();

            string gradeColorHex = string.Empty;
            gradeColorHex = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
            // The normal-grade colour is cleared so that a normal commander falls into the plain
            // branch below.
            if (gradeColorHex == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)
            {   // 투명
                gradeColorHex = string.Empty;
            }
            // A graded commander gets its grade colour with an outline. Any other commander gets
            // the black base colour with no effect. Both wrap the name with the same closing tag.
            if (string.IsNullOrEmpty(gradeColorHex) == false)
            {   // 강화지휘관 : 윤곽선
                sb.Append(gradeColorHex);
                sb.Append(name);
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

                label.effectStyle = UILabel.Effect.Outline;
            }
            else
            {   // 일반지휘관 : 바탕
                sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);
                sb.Append(name);
                sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

                label.effectStyle = UILabel.Effect.None;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// The key value is a commander UID. CSPlayer turns it into a template ID, and the CommanderTID
    /// table's CMD_PORTRAIT_FR column gives the texture name. If either ID is not positive, an
    /// empty name is returned.
    /// </summary>
    string Onxxx_8201_2_3_1_5_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.TextureName;
        string md5name = string.Empty;

        if (keyValue > 0)
        {
            long cmd_tid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmd_tid > 0)
            {
                md5name = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmd_tid);
            }
        }

        return md5name;
    }

    /// <summary>
    /// Uses a two-step table lookup: the commander template gives its current mos TID from
    /// Commander2, and that TID gives the icon name in the Mos table. The "Img/" prefix is added
    /// whenever the template ID is positive, whatever the second lookup returns.
    /// </summary>
    string Onxxx_8201_2_3_1_6_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.TextureName;
        string md5name = string.Empty;

        if (keyValue > 0)
        {
            long cmd_tid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (cmd_tid > 0)
            {
                long mos_tid = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", cmd_tid);
                md5name = "Img/" + CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mos_tid);
            }
        }

        return md5name;
    }

    /// <summary>
    /// Shares its body with the matching handler below. Both read the current force and cache it on
    /// the battle object through InitBattleIconCommanderProgressBar.
    /// </summary>
    string Onxxx_8201_2_2_2_2_HP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long leftID = CSBattleObjectMgr.Instance.GetLeftAID();

        return InitBattleIconCommanderProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_8201_2_3_2_2_HP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long leftID = CSBattleObjectMgr.Instance.GetLeftAID();

        return InitBattleIconCommanderProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Uses the force cached by InitBattleIconCommanderProgressBar rather than reading live data. A
    /// cached -1 means nothing has been stored yet, so the bar shows full. For example, cached 300
    /// with maximum 1200 gives 0.25. resultType is None, so the returned empty string carries no
    /// content.
    /// </summary>
    string InitMiddleCommanderUIProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue <= 0)
        {
            return string.Empty;
        }

        long commander_UID = keyValue;
        CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (co != null)
        {
            int curForce = (int)co.LastUpdate_CurForce;
            // The value read under key 124 is used as the bar's maximum, the same one the icon bar
            // uses.
            int maxForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(commander_UID, 124L);

            if (curForce == -1)
            {
                // This replacement happens before the clamp below. A -1 cache with a maximum of 0
                // therefore becomes 0/1, an empty bar, not a full one.
                curForce = maxForce;
            }

            // The clamp to at least 1 keeps the division from dividing by zero.
            maxForce = Mathf.Max(1, maxForce);

            float value = (float)curForce / (float)maxForce;

            UIProgressBar progressBar = cgo.GetComponent<UIProgressBar>();
            if (progressBar != null)
            {
                // Writing 0 first means the next assignment differs from the stored value whenever
                // the target is non-zero, so the bar redraws even if it already held the target.
                progressBar.value = 0f;
                progressBar.value = value;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads the live current force (key 123) and maximum (key 124) for the commander. The current
    /// force is written into the battle object's LastUpdate_CurForce, which the middle bar reads
    /// later. The icon bar therefore has to be updated before the middle bar shows the same figure.
    /// </summary>
    string InitBattleIconCommanderProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue <= 0)
        {
            return string.Empty;
        }

        long commander_UID = keyValue;
        CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (co != null && cgo != null)
        {
            int curForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(commander_UID, 123L);
            co.LastUpdate_CurForce = curForce;

            int maxForce = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(commander_UID, 124L);
            maxForce = Mathf.Max(1, maxForce);

            float value = (float)curForce / (float)maxForce;

            UIProgressBar progressBar = cgo.GetComponent<UIProgressBar>();
            if (progressBar != null)
            {
                progressBar.value = 0f;
                progressBar.value = value;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads the commander ID from the UIContents named after the active toggle in group 1. A
    /// non-positive ID is reported in debug builds and stops the method. Otherwise the ID is only
    /// logged in debug builds.
    /// </summary>
    void OnTouch_8202_2_AttackBtn()
    {
        UIToggle toggle = UIToggle.GetActiveToggle(1);
        if (toggle != null && toggle.value)
        {
            UIContents contents = GetUIContents(toggle.name);
            if (contents != null)
            {
                long cmd_id = contents.GetKeyValue();

                if (cmd_id <= 0)
                {
                    if (CSUtils.IsDebug())
                        Debug.LogError("Can Not Found CMDID");
                    return;
                }

                if (CSUtils.IsDebug())
                    Debug.Log("CMDID : " + cmd_id);
            }
        }
    }

    /// <summary>
    /// Animates the shared gauge from the previous reading of battle variable 14009 to the current
    /// one, on a fixed scale of 1000. The value is shown from the local player's side, a blue or
    /// red one-shot effect marks the direction of the change, and the number label is animated over
    /// the same 0.7 seconds.
    /// </summary>
    public void UpdateASPE()
    {
        tr = GetUIGameObject("8201_1_1_1_1_ProgressBar");

        if (tr != null)
        {
            long tmp_asLeft = 0L;
            long tmp_asMax = 1000L;
            CSBattleObjectMgr.Instance.m_Battledata.GetVarValue(14009L, out tmp_asLeft);
            // Negative readings count as 0 for both display and storage.
            if (tmp_asLeft < 0L)
            {
                tmp_asLeft = 0L;
            }

            if (LastUpdate_ASPE == -1L)
            {
                LastUpdate_ASPE = tmp_asLeft;
            }

            long lastUpdate_asLeft = LastUpdate_ASPE;
            // The reading is stored before the upper clamp, so the remembered value can exceed
            // 1000. Only the new reading is clamped for display.
            LastUpdate_ASPE = tmp_asLeft;

            if (tmp_asLeft > tmp_asMax)
            {
                tmp_asLeft = tmp_asMax;
            }

            long serverLeftAID = CSBattleObjectMgr.Instance.GetServerLeftAID();
            long myAID = CSPlayer.Instance.GetMyAID();

            // When the server's left side is not the local player, both values are mirrored
            // against 1000. Previous 300 and current 450 become 700 and 550, so the bar falls from
            // 0.7 to 0.55 and the red effect plays. Unmirrored, it would rise from 0.3 to 0.45
            // with the blue effect.
            if (serverLeftAID != myAID)
            {   // Left다 보여주자.
                lastUpdate_asLeft = tmp_asMax - lastUpdate_asLeft;
                tmp_asLeft = tmp_asMax - tmp_asLeft;
            }

            float updateValue = (float)lastUpdate_asLeft / (float)tmp_asMax;
            float newValue = (float)tmp_asLeft / (float)tmp_asMax;

            float durationTime = 0.7f;

            UpdateProgressBar(tr.gameObject, updateValue, newValue, durationTime);

            labeltr = GetUIGameObject("8201_1_1_1_1_2_1_Label");

            if (labeltr != null)
            {
                UpdateProgressNumberLabel(labeltr.gameObject, (int)lastUpdate_asLeft, (int)tmp_asLeft, durationTime);
            }

            GameObject thumbgo = GetGameObject("8201_1_1_1_1_2_Thumb");

            if (thumbgo != null)
            {
                GameObject effectgo = null;

                // Blue plays for a rise and red for a fall. Equal values play no effect, and then
                // no destroy is scheduled.
                if (updateValue < newValue)
                {
                    effectgo = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("Battle_Gauge_Effect_blue", Vector3.zero, thumbgo.transform);
                }
                else if (updateValue > newValue)
                {
                    effectgo = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("Battle_Gauge_Effect_red", Vector3.zero, thumbgo.transform);
                }

                if (effectgo != null)
                {
                    // Cancels any tweens already on the effect object, then destroys it once the
                    // bar animation's duration has passed, so the effect lasts as long as the
                    // fill.
                    LeanTween.cancel(effectgo);
                    LeanTween.delayedCall(durationTime, () =>
                    {
                        GameObject.DestroyImmediate(effectgo);
                    });
                }
            }
        }
    }
    #endregion

    #region BattleActionIcons
    // 2019.09.26 battleactionlist drag update
    public void OnResetActionList()
    {
        // Empties the action-icon bars for the first entries of the battle action list, with zero
        // duration. The loop stops at whichever comes first: 8 entries, the value of battle
        // variable 14011, the number of commanders the manager reports, or the list length. With
        // 14011 at 3 and five commanders, only entries 0 to 2 are reset.
        long cmdCount = CSBattleObjectMgr.Instance.GetTotalCurBackOfCMDs();
        int maxLoop = 8;
        int maxBattleSkillCount;

        long _var = 0L;
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue(14011L, out _var);
        maxBattleSkillCount = (int)_var;

        for (int i = 0; i < maxLoop; i++)
        {
            if (i >= maxBattleSkillCount || i >= cmdCount)
            {
                break;
            }

            if (i >= CSBattleObjectMgr.Instance.m_Battledata.m_ActionList.Count)
            {
                break;
            }

            long commander_uid = CSBattleObjectMgr.Instance.m_Battledata.m_ActionList[i];

            // Empty slots hold non-positive IDs and are skipped without ending the loop.
            if (commander_uid <= 0)
            {
                continue;
            }

            bool isLeft;
            GameObject go = GetBattleActionIcon(commander_uid, out isLeft);

            if (go != null)
            {
                // Left and right icon prefabs name their bars differently, so the side returned by
                // the lookup picks the child name.
                if (isLeft)
                {
                    hpbar = UIHelper.GetGameObjectInChilds(go, "8201_2_1_3_1_3_ProgressBar");
                    UpdateProgressBar(hpbar, 0.0f, 0f, 0.0f);
                }
                else
                {
                    hpbar = UIHelper.GetGameObjectInChilds(go, "8201_2_1_3_2_3_ProgressBar");
                    UpdateProgressBar(hpbar, 0.0f, 0f, 0.0f);
                }
            }
        }
    }

    /// <summary>
    /// Animates one commander's action-icon bar and number label from the value under key 54206 to
    /// the value under key 14206, on a scale of 1000, after the given delay. The label animates the
    /// raw numbers, not the fractions. A non-positive UID or a missing icon does nothing.
    /// </summary>
    public void UpdateActionAP(float delay, long commander_UID)
    {
        if (commander_UID > 0)
        {
            // ap 지휘문장에 의해 최대 1000보다 늘어난 경우가 존재 하기에 1000으로 제안하지 않는다.
            float hp_nowvalue = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14206L);
            float hp_beforevalue = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 54206L);
            float maxvalue = 1000.0f;

            float value = hp_nowvalue / (float)maxvalue;
            float beforevalue = hp_beforevalue / (float)maxvalue;
            float durationTime = 0.5f;

            bool isLeft;
            GameObject actionIcon = GetBattleActionIcon(commander_UID, out isLeft);

            if (actionIcon != null)
            {
                GameObject LabelGO = null;

                // Each side's prefab has its own bar and label child names.
                if (isLeft)
                {
                    hpbar = UIHelper.GetGameObjectInChilds(actionIcon, "8201_2_1_3_1_3_ProgressBar");
                    LabelGO = UIHelper.GetGameObjectInChilds(actionIcon, "8201_2_1_3_1_4_AP");
                }
                else
                {
                    hpbar = UIHelper.GetGameObjectInChilds(actionIcon, "8201_2_1_3_2_3_ProgressBar");
                    LabelGO = UIHelper.GetGameObjectInChilds(actionIcon, "8201_2_1_3_2_4_AP");
                }

                if (hpbar != null)
                {
                    // Progress update
                    UpdateProgressBar(hpbar, beforevalue, value, durationTime, delay);

                    // thumb off / on
                    UIProgressBar progressBar = hpbar.GetComponent<UIProgressBar>();
                    // This uses Unity's object truth test, which is also false for a destroyed
                    // component.
                    if (progressBar)
                    {
                        GameObject thumbgo = progressBar.thumb.gameObject;

                        // The thumb shows only while the bar is below full. A value of 1200 gives
                        // 1.2, so the thumb is hidden.
                        if (value < 1)
                        {
                            thumbgo.SetActive(true);
                        }
                        else
                        {
                            thumbgo.SetActive(false);
                        }
                    }
                }

                if (LabelGO != null)
                {
                    // label
                    UpdateProgressNumberLabel(LabelGO, hp_beforevalue, hp_nowvalue, durationTime, delay);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds an action-icon grid from commander UIDs. An empty list leaves the existing grid as
    /// it is. Each row keeps its list index, so skipped non-positive UIDs leave gaps in the indices
    /// passed to AddData.
    /// </summary>
    void MakeActionListObject(List<long> cmdList, NGUIGridBuilder gridBuilder)
    {
        if (cmdList.Count > 0)
        {
            gridBuilder.ClearAndDestroy(this);

            for (int i = 0, count = cmdList.Count; i < count; i++)
            {
                long cmd_uid = cmdList[i];

                if (cmd_uid > 0)
                {
                    SortingData2 sort_data = new SortingData2();
                    sort_data.KeyValue = cmd_uid;

                    gridBuilder.AddData(i, sort_data);
                }
            }

            gridBuilder.ReMakeTable(this, false);
        }
    }

    /// <summary>
    /// Searches the centre grid for the commander's side by key value, and reports that side
    /// through isLeft. Both builders are the fields set by UpdateGridControls.
    /// </summary>
    GameObject GetBattleActionIcon(long commander_UID, out bool isLeft)
    {
        GameObject icon = null;
        if (CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID))
        {
            icon = m_centerLeftBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
            isLeft = true;
        }
        else
        {
            icon = m_centerRightBattleIconGridBuilder.GetChildByKeyValue(commander_UID);
            isLeft = false;
        }
        return icon;
    }

    /// <summary>
    /// Slots stack downward 31 units apart with x fixed at 0. Slot 0 is at y 0 and slot 3 is at y
    /// -93.
    /// </summary>
    void GetBattleActionPosition(long desposition, out float xPos, out float yPos)
    {
        xPos = 0;
        yPos = -desposition * 31;
    }

    /// <summary>
    /// Hides the icon and parks it at y -500. MoveBattleActionIcons reactivates it before moving it
    /// into its slot.
    /// </summary>
    public void InitBattacActionIcons(long commander_UID)
    {
        bool isLeft;
        GameObject icon = GetBattleActionIcon(commander_UID, out isLeft);
        if (icon != null)
        {
            icon.SetActive(false);
            icon.transform.localPosition = new Vector3(0, -500, 0);
        }
    }

    /// <summary>
    /// Reactivates a hidden icon first, then tweens its local position to the slot's coordinates
    /// with easeOutQuad, starting after the delay and lasting playtime.
    /// </summary>
    public void MoveBattleActionIcons(long commander_UID, long desposition, float delay, float playtime)
    {
        bool isLeft;
        GameObject icon = GetBattleActionIcon(commander_UID, out isLeft);
        if (icon != null)
        {
            if (icon.activeSelf == false)
            {
                icon.SetActive(true);
            }
            float xPos;
            float yPos;
            GetBattleActionPosition(desposition, out xPos, out yPos);
            iTween.MoveTo(icon, iTween.Hash(
                    "isLocal", true,
                    "x", xPos,
                    "y", yPos,
                    "easetype", "easeOutQuad",
                    "time", playtime,
                    "delay", delay));
        }
    }
    #endregion

    #region BattleIcons
    /// <summary>
    /// Each count adds 0.125, so 8 gives 1.0.
    /// </summary>
    float GetBactSize(long bact_count)
    {
        float retBactsize = 0.125f * bact_count;

        return retBactsize;
    }

    // 2019.10.22 파란핏방울수조정
    public void PlusBattleIconBactBlue(long commander_UID, long count)
    {
        long update_count = 0;
        CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (co != null)
        {
            update_count = co.LastBlueSiez;
        }

        SetBattleIconBactBlue(commander_UID, update_count + count);
    }
    /// <summary>
    /// A passed count of 0 cannot set zero directly: it is replaced by the stored battle value
    /// under key 14207. Negative results are then raised to 0.
    /// </summary>
    public void UpdateBattleIconBactBlue(long commander_UID, long count)
    {
        if (count == 0)
        {
            count = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14207L);
        }

        if (count < 0)
        {
            count = 0;
        }
        SetBattleIconBactBlue(commander_UID, count);
    }
    /// <summary>
    /// Caches the blue count on the battle object and lights that many drop children under the
    /// side's bar. The cache is updated even when the bar child is missing or too short, so later
    /// Plus calls build on the new count.
    /// </summary>
    public void SetBattleIconBactBlue(long commander_UID, long count)
    {
        bool isLeft;
        GameObject battleIcon = GetBattleIcon(commander_UID, out isLeft);
        if (battleIcon != null)
        {
            NGUIGridBuilder gridBuilder = null;
            if (isLeft)
            {
                gridBuilder = m_leftBattleIconGridBuilder;
            }
            else
            {
                gridBuilder = m_rightBattleIconGridBuilder;
            }

            GameObject go = gridBuilder.GetChildByKeyValue(commander_UID);

            if (go != null)
            {
                GameObject tempBarGO = null;
                if (isLeft)
                {
                    tempBarGO = UIHelper.GetGameObjectInChilds(go, "8201_2_2_2_7_1_FG");
                }
                else
                {
                    tempBarGO = UIHelper.GetGameObjectInChilds(go, "8201_2_3_2_7_1_FG");
                }

                float bactSize = GetBactSize(count);

                CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
                if (co != null)
                {
                    co.LastBlueSiez = count;
                }

                if (tempBarGO != null)
                {
                    int count_bact = tempBarGO.transform.childCount;
                    // Display changes only when the bar has at least count children, which keeps
                    // GetChild inside range. With 10 children and a count of 4, all ten are hidden
                    // and then children 0 to 3 are shown. A count of 12 leaves the bar unchanged.
                    if (count_bact >= count)
                    {
                        // 초기화시키고
                        for (int j = 0; j < count_bact; j++)
                        {
                            Transform curBact = tempBarGO.transform.GetChild(j);
                            curBact.gameObject.SetActive(false);
                        }

                        for (int j = 0; j < count; j++)
                        {
                            Transform curBact = tempBarGO.transform.GetChild(j);
                            curBact.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    // 2019.10.22 빨간핏방울수조정
    public void PlusBattleIconBactRed(long commander_UID, long count)
    {
        long update_count = 0;
        CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (co != null)
        {
            update_count = co.LastRedSize;
        }

        SetBattleIconBactRed(commander_UID, update_count + count);
    }
    // 턴회복 액션 적용시 최종 HP보다 낮을시 턴회복 음영이 남아있을시 음영을 맞춰줌 30점 20점 ->> 30점 13점 턴회복량이 높았을시
    public void UpdateBactRedOnUIUpdatorIFMinus(long commander_UID)
    {
        long lastRedSize = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14207L);
        long pastRedSize = 0;
        CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if (co != null)
        {
            pastRedSize = co.LastRedSize;
        }
        if(pastRedSize > lastRedSize)
        {
            SetBattleIconBactRed(commander_UID, lastRedSize);
        }
    }
    /// <summary>
    /// Sets the red count to the stored battle value under key 14207, whether it is higher or lower
    /// than the cached one.
    /// </summary>
    public void UpdateBattleIconBactRed(long commander_UID)
    {
        long lastRedSize = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectValue(commander_UID, 14207L);
        SetBattleIconBactRed(commander_UID, lastRedSize);
    }
    /// <summary>
    /// Mirrors SetBattleIconBactRed's blue counterpart step for step. The only differences are the
    /// FGSub children it targets and the cache field it writes.
    /// </summary>
    public void SetBattleIconBactRed(long commander_UID, long count)
    {
        bool isLeft;
        GameObject battleIcon = GetBattleIcon(commander_UID, out isLeft);
        if (battleIcon != null)
        {
            NGUIGridBuilder gridBuilder = null;
            if (isLeft)
            {
                gridBuilder = m_leftBattleIconGridBuilder;
            }
            else
            {
                gridBuilder = m_rightBattleIconGridBuilder;
            }

            GameObject go = gridBuilder.GetChildByKeyValue(commander_UID);

            if (go != null)
            {
                GameObject tempBarGO = null;
                if (isLeft)
                {
                    tempBarGO = UIHelper.GetGameObjectInChilds(go, "8201_2_2_2_7_1_FGSub");
                }
                else
                {
                    // The right-side child name differs from the left in two places, not one.
                    tempBarGO = UIHelper.GetGameObjectInChilds(go, "8201_2_3_2_7_2_FGSub");
                }

                float bactSize = GetBactSize(count);

                CSBattleObject co = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
                if (co != null)
                {
                    co.LastRedSize = count;
                }

                if (tempBarGO != null)
                {
                    int count_bact = tempBarGO.transform.childCount;
                    if (count_bact >= count)
                    {
                        // 초기화시키고
                        for (int j = 0; j < count_bact; j++)
                        {
                            Transform curBact = tempBarGO.transform.GetChild(j);
                            curBact.gameObject.SetActive(false);
                        }

                        for (int j = 0; j < count; j++)
                        {
                            Transform curBact = tempBarGO.transform.GetChild(j);
                            curBact.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Dispatches by grid object name and keeps each builder in a field for the lookups above. The
    /// two battle-icon grids and the two centre action grids each overwrite the shared cmdList with
    /// their side's list before building. For the buff grids, keyValue is the commander UID. Names
    /// that match no branch are ignored.
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
    {
        if (uigo.name == "8201_2_2_2_Grid")
        {
            m_leftBattleIconGridBuilder = gridBuilder;
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
            MakeBattleIcons_Sub(cmdList, gridBuilder);
            // Disabling comes after building and before repositioning, so RePositioningBattleIcons
            // works on freshly built, disabled icons.
            DisableAllBattleIcons(true);
            RePositioningBattleIcons(cmdList, true, gridBuilder);
        }
        else if (uigo.name == "8201_2_3_2_Grid")
        {
            m_rightBattleIconGridBuilder = gridBuilder;
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
            MakeBattleIcons_Sub(cmdList, gridBuilder);
            DisableAllBattleIcons(false);
            RePositioningBattleIcons(cmdList, false, gridBuilder);
        }
        else if (uigo.name == "8201_2_1_3_1_GridLeft")
        {
            m_centerLeftBattleIconGridBuilder = gridBuilder;
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(true);
            MakeActionListObject(cmdList, gridBuilder);
            InitPositioningBattleActionList(cmdList, true, gridBuilder);
        }
        else if (uigo.name == "8201_2_1_3_2_GridRight")
        {
            m_centerRightBattleIconGridBuilder = gridBuilder;
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false);
            MakeActionListObject(cmdList, gridBuilder);
            InitPositioningBattleActionList(cmdList, false, gridBuilder);
        }
        else if (uigo.name == "8201_1_2_2_Grid")
        {
            m_LeftBufIconGridBuilder = gridBuilder;
            long commander_UID = keyValue;
            MakeBuffList(commander_UID, gridBuilder);
        }
        else if (uigo.name == "8201_1_3_2_Grid")
        {
            m_RightBufIconGridBuilder = gridBuilder;
            long commander_UID = keyValue;
            MakeBuffList(commander_UID, gridBuilder);
        }
        else if (uigo.name == "8201_1_2_5_Grid")
        {
            MakeHelpBuffList(true, gridBuilder);
        }
        else if (uigo.name == "8201_1_3_5_Grid")
        {
            MakeHelpBuffList(false, gridBuilder);
        }
    }

    /// <summary>
    /// Lists help buffs for one side. These are the CLICK-type commander effects on the first
    /// commander of that side's battle object list, followed by the GWar player buffs of that
    /// side's nation, mapped through the PBuff table. Rows are added in that order and built with
    /// AddMakeTable.
    /// </summary>
    public void MakeHelpBuffList(bool isLeft, NGUIGridBuilder gridBuilder)
    {
        if (gridBuilder == null)
        {
            return;
        }

        long pid = 0;
        long cmd_UID = 0;
        List<long> cmdList = null;
        if (isLeft)
        {
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(true);
            pid = CSBattleObjectMgr.Instance.GetLeftAID();
        }
        else
        {
            cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false);
            pid = CSBattleObjectMgr.Instance.GetRightAID();
        }

        // An empty or missing list leaves cmd_UID at 0, and that ID is then used for the battle
        // object lookup.
        if (cmdList != null && cmdList.Count > 0)
        {
            cmd_UID = cmdList[0];
        }

        List<long> helpBuffList = new List<long>();

        CSBattleObject info = CSBattleObjectMgr.Instance.GetBattleObject(cmd_UID);

        if (info != null)
        {
            gridBuilder.InitDataWithoutDelete(this);

            List<CSBuff> aList = info.GetList_Buff();
            for (int i = 0; i < aList.Count; i++)
            {
                // Each buff's effect TID is read from variable 14402 and classified by its
                // CAE_TYPE in the AE_Commander table.
                long cae_tid = aList[i].GetVarValue(14402L);

                long cae_type = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", cae_tid);

                if (cae_type == (long)NCommandAE.AE_Commander_Type.CLICK)
                {
                    helpBuffList.Add(cae_tid);
                }
            }
        }

        // The player info comes from the side's AID, not from the commander, so nation buffs are
        // added even when no battle object was found.
        PlayerInfoManager mylunchboxinfo = CSPlayer.Instance.GetPlayerInfo(pid);



        if (mylunchboxinfo != null)
        {
            Nation myNation = mylunchboxinfo.GetMyNation();
            if (myNation != null)
            {
                List<long> pbuff_list = myNation.GetPlayerBuffList(PBuffType.GWar);

                for (int i = 0; i < pbuff_list.Count; i++)
                {
                    long ae_tid = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_AE_BUFF", pbuff_list[i]);

                    helpBuffList.Add(ae_tid);
                }
            }
        }

        for (int i = 0; i < helpBuffList.Count; i++)
        {
            SortingData2 sortA = new SortingData2();
            sortA.KeyValue = helpBuffList[i];
            gridBuilder.AddData(i, sortA);
        }

        gridBuilder.AddMakeTable(this, false);

    }

    /// <summary>
    /// Lists a commander's battle buff types as grid rows. Non-special types go first, in sorted
    /// order, with KeyValue set to the type number and par1 set to the commander UID. Each special
    /// entry follows as its own row, with KeyValue 10 and par1 set to its ID. A tooltip press
    /// handler is then attached to every row.
    /// </summary>
    public void MakeBuffList(long commander_UID, NGUIGridBuilder gridBuilder)
    {
        CSBattleObject info = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        List<BTLBuff.BBuffinfoType> arr = null;
        if (info != null)
        {
            arr = info.GetList_BattleBuffInfoType(commander_UID);
        }

        // With no battle object or no buff list, the grid is rebuilt empty and the method returns
        // before the tooltip and reposition steps.
        if (arr == null)
        {
            gridBuilder.InitDataWithoutDelete(this);
            gridBuilder.AddMakeTable(this, false);
            return;
        }

        arr.Sort();

        int count = arr.Count;

        gridBuilder.InitDataWithoutDelete(this);

        if (count > 0)
        {
            int index = 0;

            // index advances only for added rows, so the special rows continue straight after the
            // normal ones and the row numbers stay contiguous.
            for (int i = 0; i < count; i++)
            {
                if (arr[i] != BTLBuff.BBuffinfoType._SPECIAL)
                {
                    SortingData2 data = new SortingData2();
                    data.KeyValue = (int)arr[i];
                    data.par1 = commander_UID;
                    gridBuilder.AddData(index, data);
                    index++;
                }
            }

            // info is known to be non-null here, because a null info leaves arr null and returns
            // above.
            List<long> spData = info.GetList_BuffInfo(BTLBuff.BBuffinfoType._SPECIAL);
            if (spData != null)
            {
                spData.Sort();
                for (int i = 0, sCount = spData.Count; i < sCount; i++)
                {
                    SortingData2 data = new SortingData2();

                    data.KeyValue = 10L; // Only Special State
                    data.par1 = spData[i];
                    gridBuilder.AddData(index, data);
                    index++;

                }
            }

            gridBuilder.AddMakeTable(this, false);

            for (int i = 0; i < index; i++)
            {
                GameObject uiGO = gridBuilder.GetChild(i);
                if (uiGO != null)
                {
                    BoxCollider bCollider = uiGO.GetComponentInChildren<BoxCollider>();

                    // Registers OnPressSelectUI by name on this GameObject, with the row index i
                    // as its key. OnPressSelectUI passes that key back to GetSortData.
                    TSingleton<CSTooltipManager>.Instance.OnAddEventGrid(i, gridBuilder, this.gameObject.name, bCollider.name, "OnPressSelectUI", string.Empty);
                }
            }
        }

        gridBuilder.gameObject.GetComponent<UITable>().Reposition();
    }

    // 지휘관 스킬 툴팁 연동 [creator mode version]
    void OnPressSelectUI(GameObject a_GO, long a_KEY)
    {
        SortingData2 sorting;

        string parentName = a_GO.transform.parent.name;
        if (parentName == "8201_1_2_2_Grid")
        {
            m_LeftBufIconGridBuilder.GetSortData((int)a_KEY, out sorting);
        }
        else
        {
            m_RightBufIconGridBuilder.GetSortData((int)a_KEY, out sorting);
        }

        long skill_tid = sorting.KeyValue;
        long SkillUID = sorting.par1;

        // Capacity is 256 and the maximum is 512. Appending past 512 characters throws instead of
        // growing.
        System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder(256, 512);
        System.Text.StringBuilder desBuilder = new System.Text.StringBuilder(256, 512);

        // 10 is the KeyValue MakeBuffList writes for special entries, whose par1 is an
        // AE_Commander TID.
        if ((int)skill_tid == 10)
        {
            nameBuilder.Append("[");
            nameBuilder.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
            nameBuilder.Append("]");
            nameBuilder.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", SkillUID));
            nameBuilder.Append("[-]\n");
            nameBuilder.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", SkillUID));

            // Each "{N}" marker becomes a line break, and empty pieces are dropped. "A{N}B" gives
            // "A", a newline, then "B", and two adjacent markers leave no blank line.
            string[] splitDesc = nameBuilder.ToString().Split(new string[] { "{N}" }, System.StringSplitOptions.RemoveEmptyEntries);

            if (splitDesc != null)
            {
                nameBuilder.Length = 0;
                for (int i = 0, count = splitDesc.Length; i < count; i++)
                {
                    nameBuilder.Append(splitDesc[i]);
                    if (i < count - 1)
                    {
                        nameBuilder.Append("\n");
                    }
                }
            }
            desBuilder.Append(" ");
        }
        else
        {
            // For normal rows, par1 is the commander UID and KeyValue is the buff type number, so
            // the lookup starts from the battle object.
            CSBattleObject buffInfo = CSBattleObjectMgr.Instance.GetBattleObject(SkillUID);

            if (buffInfo != null)
            {
                BTLBuff.BBuffInfo aTemp = buffInfo.GetBBuffInfo((BTLBuff.BBuffinfoType)((int)skill_tid));

                aTemp.GetString_ToBuffProperty(ref nameBuilder, ref desBuilder, 12);

            }
        }

        CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);

        if (s4_1 != null)
        {
            s4_1.SetText(nameBuilder.ToString());
        }
    }

    // 2019.10.22 지휘관 도움 버프 툴팁 연동 [creator mode version, pvp]
    void OnPressHelpBuff(GameObject a_GO, long a_KEY)
    {
        if (a_GO != null)
        {
            UIContents contents = a_GO.GetComponent<UIContents>();

            long tid = contents.GetKeyValue();

            System.Text.StringBuilder des = new System.Text.StringBuilder();
            // 이름 부분
            des.Append(CSReadOnly.LBL_COLOR_HEX_GREEN_BRIGHT);
            des.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", tid));
            des.AppendLine();
            des.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            // 설명글 부분
            des.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", tid));

            CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);

            if (s4_1 != null)
            {
                s4_1.SetText(des.ToString());
            }
        }
    }


    /// <summary>
    /// Sets the icon's mask sprite to full alpha, which greys the skill out. A skill with no icon
    /// is ignored.
    /// </summary>
    public void SetDisableColorSkillIcon(long skill_UID)
    {
        GameObject icon = GetSkillIcon(skill_UID);
        if (icon != null)
            SetSpriteAlphaState(icon, "8201_3_3_1_1_2_Mask", true, 1.0f);
    }

    // 중심지휘관에 대한 스킬인경우 유저 입력을 막는다.
    public void SetDisableTouchEventSkillIcon(long skill_UID)
    {
        GameObject icon = GetSkillIcon(skill_UID);
        if (icon != null)
        {
            Debug.LogWarning("DisableSkillIcons " + skill_UID);
            TSingleton<CSUtilManager>.Instance.SetBoxColliderState(icon, false);
        }
    }

    /// <summary>
    /// Returns the child of the skill-icon grid whose key value is the skill UID.
    /// </summary>
    GameObject GetSkillIcon(long skill_UID)
    {
        GameObject icon = null;

        icon = m_SkillIconGridBuilder.GetChildByKeyValue(skill_UID);

        return icon;
    }


    public void MakeSkillList(long commander_UID)
    {
    }
}
