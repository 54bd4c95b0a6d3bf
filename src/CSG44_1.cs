/*
 * Drives a UI screen with three event slots. Each slot shows an icon, a title, the player's rank,
 * a point total, a live countdown, a progress bar over four reward thresholds read from the
 * ActivityIndividualReward CSV table, and a highlight once the last threshold is reached.
 * InitUIManager maps control names to handler methods through SpecialControlHandler, and each
 * handler is called with that control's GameObject. The per-slot handlers only forward to a shared
 * Group method with a slot index of 1 to 3. The time handlers start one countdown coroutine per
 * slot, and when it expires the coroutine asks UIPrefabManager to refresh that time control.
 * Clicking a slot's background opens the "g44_2" screen for the matching ActionPointType.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

/// <summary>
/// Builds on UIManager2, which supplies SpecialControlHandler, EventButtonAdder and Release used
/// below.
/// </summary>
public class CSG44_1 : UIManager2
{
    #region GameObject가 삭제 될때 호출됨
    protected override void OnDestroy()
    {
        // Destroy 될때 스크립트 Release 처리
        Release();
    }
    #endregion // GameObject가 삭제 될때 호출됨

    #region UIManager abstract-override 함수
    /// <summary>
    /// CSUIManager를 초기화 할 때 호출됨
    /// </summary>
    protected override void InitUIManager()
    {
        #region Text 설정
        // Each key is a control name and each value is the delegate that fills that control. A
        // handler returns a string and sets an out ScriptNameType: StringName returns text,
        // ImageName returns a sprite name, and None means the handler changed the control itself
        // and the returned string is not used.
        SpecialControlHandler.Add("g44_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g44_1_1_1_Title));
        #endregion

        #region Icon 설정
        // In control names, the fourth number group picks the slot (g44_1_2_1_0_…, _1_…, _2_…).
        // The forwarding methods turn slots 0, 1 and 2 into Group indexes 1, 2 and 3.
        SpecialControlHandler.Add("g44_1_2_1_0_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_0_Icon));
        SpecialControlHandler.Add("g44_1_2_1_1_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_0_Icon));
        SpecialControlHandler.Add("g44_1_2_1_2_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_0_Icon));
        #endregion

        #region Title 설정
        // Title handlers set a sprite from the localize key and also return that key, so the key
        // chosen per slot controls both.
        SpecialControlHandler.Add("g44_1_2_1_0_0_4_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_4_Title));
        SpecialControlHandler.Add("g44_1_2_1_1_0_4_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_4_Title));
        SpecialControlHandler.Add("g44_1_2_1_2_0_4_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_4_Title));
        #endregion

        #region Sub Value 설정
        // Rank, point and time labels per slot; all three point handlers share the "CSG44_1__6"
        // format string.
        SpecialControlHandler.Add("g44_1_2_1_0_0_5_Rank", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_5_Rank));       // 순위
        SpecialControlHandler.Add("g44_1_2_1_1_0_5_Rank", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_5_Rank));
        SpecialControlHandler.Add("g44_1_2_1_2_0_5_Rank", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_5_Rank));
        SpecialControlHandler.Add("g44_1_2_1_0_0_6_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_6_Point));   // 포인트
        SpecialControlHandler.Add("g44_1_2_1_1_0_6_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_6_Point));
        SpecialControlHandler.Add("g44_1_2_1_2_0_6_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_6_Point));
        SpecialControlHandler.Add("g44_1_2_1_0_0_7_Time", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_7_Time));     // 남은 시간
        SpecialControlHandler.Add("g44_1_2_1_1_0_7_Time", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_7_Time));
        SpecialControlHandler.Add("g44_1_2_1_2_0_7_Time", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_7_Time));
        #endregion // Sub Value 설정

        #region Progress 설정
        // Progress handlers set UIProgressBar.value on the control directly rather than returning
        // a display string.
        SpecialControlHandler.Add("g44_1_2_1_0_0_8_Progress", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_8_Progress));
        SpecialControlHandler.Add("g44_1_2_1_1_0_8_Progress", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_8_Progress));
        SpecialControlHandler.Add("g44_1_2_1_2_0_8_Progress", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_8_Progress));
        #endregion

        #region 개인보상 포인트 상태
        // The _8_3_Point labels show the same point value as the _6_Point labels. The
        // _8_4_Highlight sprites switch on only when that value reaches the slot's last reward
        // threshold.
        SpecialControlHandler.Add("g44_1_2_1_0_0_8_3_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_8_3_Point));
        SpecialControlHandler.Add("g44_1_2_1_1_0_8_3_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_8_3_Point));
        SpecialControlHandler.Add("g44_1_2_1_2_0_8_3_Point", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_8_3_Point));

        SpecialControlHandler.Add("g44_1_2_1_0_0_8_4_Highlight", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_8_4_Highlight));
        SpecialControlHandler.Add("g44_1_2_1_1_0_8_4_Highlight", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_8_4_Highlight));
        SpecialControlHandler.Add("g44_1_2_1_2_0_8_4_Highlight", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_8_4_Highlight));
        #endregion

        #region Event Label 설정
        // All three event labels share one handler, because the text does not depend on the slot.
        SpecialControlHandler.Add("g44_1_2_1_0_0_9_1_Label", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_Group_EventLabel));
        SpecialControlHandler.Add("g44_1_2_1_1_0_9_1_Label", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_Group_EventLabel));
        SpecialControlHandler.Add("g44_1_2_1_2_0_9_1_Label", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_Group_EventLabel));
        #endregion // Event Label 설정

        #region Event
        // Event handlers show or hide the whole slot control, depending on whether the activity
        // event for that slot is running.
        SpecialControlHandler.Add("g44_1_2_1_0_0_9_Event", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_9_Event));
        SpecialControlHandler.Add("g44_1_2_1_1_0_9_Event", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_9_Event));
        SpecialControlHandler.Add("g44_1_2_1_2_0_9_Event", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_9_Event));
        #endregion
        // Buttons are registered after every display handler is added.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The second argument names the handler method as a string. Renaming a method below means
        // changing the matching string here as well.
        EventButtonAdder("g44_1_1_2_ExitBtn", "OnBackButton");

        // The background of each slot acts as its button: slot 0 opens attendance, slot 1 opens
        // PVP and slot 2 opens growth, matching Group indexes 1 to 3.
        EventButtonAdder("g44_1_2_1_0_0_BG", "OnClick_g44_1_2_1_0_0_BG");
        EventButtonAdder("g44_1_2_1_1_0_BG", "OnClick_g44_1_2_1_1_0_BG");
        EventButtonAdder("g44_1_2_1_2_0_BG", "OnClick_g44_1_2_1_2_0_BG");
    }

   // n일 출석 이벤트
    void OnClick_g44_1_2_1_0_0_BG()
    {
        // Opens the shared "g44_2" prefab and initialises it for POINT_ATTENDANCE; the returned
        // UIManager2 is cast to CSG44_2 to reach InitUI.
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2", true, false);
        (ui as CSG44_2).InitUI(LanvoTra.ActionPointType.POINT_ATTENDANCE);
    }

    // 야차 토벌전 이벤트
    void OnClick_g44_1_2_1_1_0_BG()
    {
        // Same prefab as the attendance slot, initialised with POINT_PVP.
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2", true, false);
        (ui as CSG44_2).InitUI(LanvoTra.ActionPointType.POINT_PVP);
    }

    // 황건마성 토벌전 이벤트
    void OnClick_g44_1_2_1_2_0_BG()
    {
        // Same prefab as the attendance slot, initialised with POINT_GROWTH.
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g44_2", true, false);
        (ui as CSG44_2).InitUI(LanvoTra.ActionPointType.POINT_GROWTH);
    }
    
    #region UI 초기화
    /// <summary>
    /// Registers this screen's GameObject name together with the control's name with CSAlarmManager
    /// as a Normal alarm. It returns an empty string with result type None, so the control's
    /// content is left alone.
    /// </summary>
    string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }

    #region Text 초기화
    /// <summary>
    /// The screen title is text from the "CSG44_1__1" localized string, returned as StringName.
    /// </summary>
    string Onxxx_g44_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG44_1__1");
    }
    #endregion

    /// <summary>
    /// Wrappers like this one exist only so each control name has its own delegate. They fix the
    /// slot index and pass every other argument through unchanged, including the out result type.
    /// </summary>
    string Onxxx_g44_1_2_1_0_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns ImageName together with a fixed sprite name for the slot from GetSpriteName. An
    /// index outside 1 to 3 gives an empty sprite name.
    /// </summary>
    string Onxxx_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string ret = string.Empty;

        // 이미지 데이터가 따로 없으므로 index에 해당하는 스프라이트 이름을 사용한다.
        ret = GetSpriteName(a_Index);

        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Chooses localize key LOCALIZE_UI_1011, 1012 or 1013 for slots 1 to 3. It applies that key to
    /// the control's sprite, then returns the same key as a StringName.
    /// </summary>
    string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string localizeKey = string.Empty;

        // An unknown index leaves localizeKey empty, and that empty key is still passed to
        // SetUISprite and returned.
        switch (a_Index)
        {
            case 1:
                {
                    localizeKey = "LOCALIZE_UI_1011";
                }
                break;
            case 2:
                {
                    localizeKey = "LOCALIZE_UI_1012";
                }
                break;
            case 3:
                {
                    localizeKey = "LOCALIZE_UI_1013";
                }
                break;
            default:
                {

                }
                break;
        }

        // The sprite is assigned before resizing, so MakePixelPerfect works on the new image.
        TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, localizeKey);

        // A control without a UISprite skips the resize step, but SetUISprite above has still been
        // called for it.
        UISprite sprite = a_GO.GetComponent<UISprite>();
        if (sprite)
        {
            sprite.MakePixelPerfect();
        }

        return localizeKey;
    }

    string Onxxx_g44_1_2_1_0_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Rank(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Rank(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_5_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Rank(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Looks up the player's rank for the slot's ActionPointType. A positive rank is formatted into
    /// "CSG44_1__5"; anything else shows "CSG44_1__7" (out of rank).
    /// </summary>
    string Onxxx_Group_Rank(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;

        // Starts at 0, so an unknown index falls into the out-of-rank branch below.
        long myRank = 0;
        switch (a_Index)
        {
            case 1:
                {
                    myRank = CSRankManager.Instance.GetActMyRank(ActionPointType.POINT_ATTENDANCE);
                }
                break;
            case 2:
                {
                    myRank = CSRankManager.Instance.GetActMyRank(ActionPointType.POINT_PVP);
                }
                break;
            case 3:
                {
                    myRank = CSRankManager.Instance.GetActMyRank(ActionPointType.POINT_GROWTH);
                }
                break;
            default:
                {
                }
                break;
        }

        // Only ranks of 1 or more count as ranked. A rank of 0 or below, whether returned by the
        // rank manager or left by the default case, shows the out-of-rank text.
        if (myRank > 0)
        {
            ret = string.Format(CSUtils.GetLocalString("CSG44_1__5"), myRank);
        }
        else
        {
            ret = CSUtils.GetLocalString("CSG44_1__7");     // 순위 밖
        }

        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Point(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Point(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_6_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Point(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Reads the slot's point total from player data keys 10149, 10150 or 10151 and formats it into
    /// "CSG44_1__6". The Progress, ProgressPoint and ProgressHighlight handlers read the same three
    /// keys.
    /// </summary>
    string Onxxx_Group_Point(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;
        long point = 0;

        switch (a_Index)
        {
            case 1:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149);
                }
                break;
            case 2:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150);
                }
                break;
            case 3:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151);
                }
                break;
            default:
                {

                }
                break;
        }

        // An unknown index still formats a point value of 0.
        ret = string.Format(CSUtils.GetLocalString("CSG44_1__6"), point);

        return ret;
    }

    /// <summary>
    /// These three alarm handlers carry g24 names and call Group_Alarm with indexes 1 to 3.
    /// </summary>
    string Onxxx_g24_1_2_1_1_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Alarm(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g24_1_2_1_2_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Alarm(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g24_1_2_1_3_8_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Alarm(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Hides the control's UISprite, then shows it again only if the CSAlarmManager check for that
    /// index returns true. Result type None means the returned empty string is not used.
    /// </summary>
    string Onxxx_Group_Alarm(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string ret = string.Empty;

        UISprite sprite = a_GO.GetComponent<UISprite>();
        if (sprite)
        {
            // Disabling first makes the sprite end up hidden for index 4 and for any index without
            // a case below.
            sprite.enabled = false;

            switch (a_Index)
            {
                case 1:
                    {
                        sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_1_0_BG(string.Empty, string.Empty);
                    }
                    break;
                case 2:
                    {
                        sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_2_0_BG(string.Empty, string.Empty);
                    }
                    break;
                case 3:
                    {
                        sprite.enabled = TSingleton<CSAlarmManager>.Instance.g24_1_2_1_3_0_BG(string.Empty, string.Empty);
                    }
                    break;
                // Index 4 has no alarm check yet, so the sprite stays disabled.
                case 4:
                    {
                        // 명월의 유혹 알림이 추가 되어질 경우
                    }
                    break;
            }
        }
        else
        {

        }

        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Time(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Time(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_7_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Time(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// For each slot, it reads the event end time from player data and asks CSTimeManager how many
    /// seconds remain. If none remain, it returns the "CSG44_1__8" text. Otherwise it hands the
    /// label to a per-slot coroutine that rewrites it every second.
    /// </summary>
    string Onxxx_Group_Time(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;

        switch (a_Index)
        {
            
            case 1:
                {
                    var endData = CSPlayer.Instance.GetPlayerData(0, 12225);            // 일일 출석 이벤트 종료 시간
                    var remainTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(endData);

                    // Zero or negative remaining time counts as ended, so the label gets static
                    // text and no coroutine starts.
                    if (remainTotalSec <= 0)
                    {
                        ret = CSUtils.GetLocalString("CSG44_1__8");
                    }
                    else
                    {
                        // Returning None stops the caller from overwriting the label that the
                        // coroutine now owns; ret stays empty.
                        a_ResultType = ScriptNameType.None; // 코루틴에서 문자열을 갱신하므로 처리 안 함.

                        // Stopping by name first keeps at most one attendance countdown running
                        // when this handler is called again, for example after the refresh message
                        // at the end of the coroutine.
                        StopCoroutine("OnUpdateAdvTimeCoroutine");
                        StartCoroutine("OnUpdateAdvTimeCoroutine", a_GO);
                    }
                    
                }
                break;
            case 2:
                {
                    // Same flow as the attendance slot, using key 12226 and the PK coroutine.
                    var pkEndData = CSPlayer.Instance.GetPlayerData(0, 12226);          // 야차 토벌전 이벤트 종료 시간
                    var pkRemainTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(pkEndData);

                    if (pkRemainTotalSec <= 0)
                    {
                        ret = CSUtils.GetLocalString("CSG44_1__8");
                    }
                    else
                    {
                        a_ResultType = ScriptNameType.None; // 코루틴에서 문자열을 갱신하므로 처리 안 함.

                        StopCoroutine("OnUpdatePKTimeCoroutine");
                        StartCoroutine("OnUpdatePKTimeCoroutine", a_GO);
                    }
                  
                }
                break;
            case 3:
                {
                    // Same flow as the attendance slot, using key 12227 and the growth coroutine.
                    var growthEndData = CSPlayer.Instance.GetPlayerData(0, 12227);      // 황건 마성 토벌전 이벤트 종료 시간
                    var growthRemainTotalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(growthEndData);

                    if (growthRemainTotalSec <= 0)
                    {
                        ret = CSUtils.GetLocalString("CSG44_1__8");
                    }
                    else
                    {
                        a_ResultType = ScriptNameType.None; // 코루틴에서 문자열을 갱신하므로 처리 안 함.

                        StopCoroutine("OnUpdateGrowthTimeCoroutine");
                        StartCoroutine("OnUpdateGrowthTimeCoroutine", a_GO);
                    }

                }
                break;
                
            default:
                {

                }
                break;
        }

        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Progress(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Progress(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_8_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Progress(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

	/// <summary>
	/// Turns the slot's points into a bar value from 0 to 1. The bar is split into four equal
	/// quarters, one per reward threshold. Thresholds come from CSV rows baseIndex+1 to
	/// baseIndex+4, where baseIndex is 0, 10000 or 20000 for slots 1, 2 and 3.
	/// </summary>
	string Onxxx_Group_Progress( GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
	{
		a_ResultType = ScriptNameType.None;

        string ret = string.Empty;

        UIProgressBar progressBar = a_GO.GetComponent<UIProgressBar>();
        // Without a UIProgressBar on the control, it returns null before any data is read.
        if (progressBar == null) return null;

        long point = 0;
        // Slot 1 keeps baseIndex 0, so its rows are 1 to 4; slots 2 and 3 use rows 10001–10004 and
        // 20001–20004.
        long baseIndex = 0;

        switch (a_Index)
        {
            case 1:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149);
                }
                break;
            case 2:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150);
                    baseIndex = 10000;
                }
                break;
            case 3:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151);
                    baseIndex = 20000;
                }
                break;
            default:
                {

                }
                break;
        }

        // 값이 클 경우 1.0으로 고정
        long endPoint = 0;
        long nowMinValue = 0;
        long nowMaxValue = 0;
        long PreMaxValue = 0;
        int pointIndex = 0;
        // The fourth threshold marks the point where the bar is full.
        endPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", baseIndex + 4);
        // Finds the first threshold the points do not exceed. When the loop breaks, pointIndex is
        // the number of quarters already completed, nowMaxValue is that threshold and PreMaxValue
        // is the threshold before it (0 for the first).
        for (int i = 1; i <= 4; i++)
        {
            // For i == 1, PreMaxValue keeps its starting value of 0, so the first quarter runs
            // from 0 up to the first threshold.
            if (i > 1)
            {
                PreMaxValue = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", baseIndex + i - 1);
            }

            nowMaxValue = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", baseIndex + i);

            // The check is inclusive: points equal to a threshold stay in that quarter and fill it
            // completely rather than starting the next one.
            if (point <= nowMaxValue)
            {
                pointIndex = i - 1;
                break;
            }
        }

        // Points above the fourth threshold pin the bar at 1.0. If the loop ran to the end without
        // breaking, this branch is taken whenever that point total is also above endPoint.
        if (point > endPoint)
        {
            progressBar.value = 1.0f;
        }
        else
        {
            // This is the width of the current quarter in points.
            long rank_top = nowMaxValue - PreMaxValue;

            if (rank_top > 0)
            {
                // Example: thresholds 100, 200, 300 and 400 with 250 points. The loop breaks at i
                // = 3, so pointIndex = 2, PreMaxValue = 200 and nowMaxValue = 300. The value is 2
                // × 0.25 + (50 / 100) × 0.25 = 0.625.
                progressBar.value = pointIndex * (1.0f / 4.0f) + (((point - PreMaxValue)) / (float)rank_top) * (1.0f / 4.0f);
            }
            else
            {
                // A quarter of zero or negative width would divide by zero or go backwards, so the
                // bar is set to empty instead.
                progressBar.value = 0;
            }

        }

        

        // ret is never assigned after the bar is set, so the framework gets an empty string
        // together with result type None.
        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressPoint(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressPoint(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_8_3_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressPoint(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Reads the slot's points and its last reward threshold (row 4, 10004 or 20004). The returned
    /// text uses only the points, formatted with "CSG44_1__6", just like Group_Point.
    /// </summary>
    string Onxxx_Group_ProgressPoint(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;

        long point = 0;
        long activityEndPoint = 0;

        switch (a_Index)
        {
            case 1:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 4);
                }
                break;
            case 2:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 10004);
                }
                break;
            case 3:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 20004);
                }
                break;
            default:
                {

                }
                break;
        }

        // activityEndPoint is not part of the output; only point goes into the string.
        ret = string.Format(CSUtils.GetLocalString("CSG44_1__6"), point);

        return ret;
    }

    string Onxxx_g44_1_2_1_0_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressHighlight(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressHighlight(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_8_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_ProgressHighlight(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns the sprite name "UI_1335" as an ImageName once the slot's points reach its last
    /// reward threshold. Below that it returns an empty name.
    /// </summary>
    string Onxxx_Group_ProgressHighlight(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        
        long point = 0;
        long activityEndPoint = 0;

        switch (a_Index)
        {
            case 1:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 4);
                }
                break;
            case 2:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 10004);
                }
                break;
            case 3:
                {
                    point = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151);
                    activityEndPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", 20004);
                }
                break;
            default:
                {

                }
                break;
        }

        // The comparison is >=, so points exactly equal to the last threshold already show the
        // highlight, while the progress bar reaches 1.0 at that same value.
        if (point >= activityEndPoint)
        {
            ret = "UI_1335";
        }
          

        return ret;
    }
    #endregion

    #region 활동 이벤트 라벨

    /// <summary>
    /// Shared by all three slot labels; it always returns the "CSG47_1__8" localized text.
    /// </summary>
    string Onxxx_g44_1_2_1_Group_EventLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string ret = string.Empty;

        ret = CSUtils.GetLocalString("CSG47_1__8");

        return ret;
    }

    #endregion // 활동 이벤트 라벨

    #region 활동 이벤트
    /// <summary>
    /// Unlike the other per-slot wrappers, the event wrappers pass slot numbers 0 to 2, not 1 to 3,
    /// because the index goes straight to IsActivityEvent.
    /// </summary>
    string Onxxx_g44_1_2_1_0_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g44_1_2_1_Group_Event(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_1_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g44_1_2_1_Group_Event(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_1_2_1_2_0_9_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g44_1_2_1_Group_Event(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Result type None: the handler only toggles the control's active state and does not set any
    /// content.
    /// </summary>
    string Onxxx_g44_1_2_1_Group_Event(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string ret = string.Empty;

        bool bActive = false;

        // The long index is cast to int for IsActivityEvent; only values 0 to 2 come from the
        // wrappers above.
        bActive = CSPlayer.Instance.IsActivityEvent((int)a_Index);
        a_GO.SetActive(bActive);    // 임무 활성화 여부에 따라서 게시판 숨기기/보여주기 작업

        return ret;
    }

    

    /// <summary>
    /// Reports whether the content for index 1 to 4 is open to the player. Indexes 1 and 3 compare
    /// player data key 10030 against 10 and 5; index 2 asks DungeonManager whether
    /// DEF_FIRST_PRIVATE_DUNGEON_TID is unlocked; index 4 is always open. Any other index returns
    /// false.
    /// </summary>
    bool IsActiveContents(long a_Index)
    {
        bool ret = false;

        switch (a_Index)
        {
            case 1:
                {
                    // The comparison below is >=, so a value of exactly 10 already counts as open.
                    long Active_LV = 10;        //<레벨제한

                    long player_LV = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);

                    if (player_LV >= Active_LV)
                    {
                        ret = true;
                    }
                }
                break;
            case 2:
                {
                    ret = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
                }
                break;
            case 3:
                {
                    long Active_LV = 5;        //<레벨제한

                    long player_LV = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);

                    if (player_LV >= Active_LV)
                    {
                        ret = true;
                    }
                }
                break;
            // Index 4 has no condition and always returns true.
            case 4:     //<명월의 유혹( )
                {
                    ret = true;
                }
                break;
            default:
                {
                }
                break;
        }

        return ret;
    }

    #endregion
    #endregion

    #region Update Timer

    /// <summary>
    /// Maps slot indexes 1 to 3 to the fixed ActivityGate sprite names used by the icon handlers.
    /// Any other index returns an empty string.
    /// </summary>
    string GetSpriteName(long a_Index)
    {
        string ret = string.Empty;

        switch(a_Index)
        {
            case 1:
                {
                    ret = "ActivityGate_1015";
                }
                break;
            case 2:
                {
                    ret = "ActivityGate_1016";
                }
                break;
            case 3:
                {
                    ret = "ActivityGate_1017";
                }
                break;
        }

        return ret;
    }

    //<확정 예정 컨텐츠 체크 기능임.
    bool IsExistContents(long a_Index)
    {
        // Indexes 1 to 4 return true and every other index returns false, with no data lookup.
        bool ret = false;

        switch (a_Index)
        {
            case 1:
                {
                    ret = true;
                }
                break;
            case 2:
                {
                    ret = true;
                }
                break;
            case 3:
                {
                    ret = true;
                }
                break;
            case 4:
                {
                    ret = true;
                }
                break;
        }

        return ret;
    }

    

    /// <summary>
    /// Countdown for slot 1. It reads end time key 12225 once and then recomputes the remaining
    /// seconds after every one-second wait, so the label follows the real clock rather than
    /// counting down its own variable. It runs only while the label exists; when the time is up it
    /// asks for the time control to be refreshed.
    /// </summary>
    System.Collections.IEnumerator OnUpdateAdvTimeCoroutine(GameObject a_GO)
    {
        // A null control or a missing UILabel skips the countdown, but the refresh message at the
        // end is still sent.
        if (a_GO != null)
        {
            UILabel timeLabel = a_GO.GetComponent<UILabel>();
            if (timeLabel != null)
            {
                long time = CSPlayer.Instance.GetPlayerData(0, 12225);        // 일일 출석 이벤트 종료 시간
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                // TimeSpan is built from fractional seconds, so GetTimeStrKR receives the full
                // remaining time, including days.
                System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);

                // The loop exits as soon as GetRemainSeconds returns zero or less. If it is
                // already zero or less on entry, the label is never written here.
                while (totalSec > 0)
                {
                    // The gradient is switched on once, on the first tick with less than one day
                    // remaining, and is not set again on later ticks.
                    if (!timeLabel.applyGradient && (remainTime.TotalDays < 1))
                        timeLabel.applyGradient = true;

                    timeLabel.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime, true);

                    // Labels update about once per second; WaitForSeconds uses scaled time, so a
                    // changed Time.timeScale changes how often it ticks.
                    yield return new WaitForSeconds(1f);

                    // Recomputing from the stored end time each tick stops drift from accumulating
                    // in the display.
                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                    remainTime = System.TimeSpan.FromSeconds(totalSec);
                }

                // Clears the gradient at expiry, so a later refresh starts from the normal label
                // style.
                timeLabel.applyGradient = false;
            }
        }
        // Waits one frame before sending the refresh message.
        yield return null;
        // Sends UI_UPDATE_IN_CHILDRENS to "g44_1" under "uimainroot", naming slot 0's time
        // control. This lets Group_Time run again; that call sees zero time remaining and writes
        // the ended text.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_0_0_7_Time");
    }

    /// <summary>
    /// Same countdown as OnUpdateAdvTimeCoroutine, for slot 2: it reads end time key 12226 and
    /// refreshes "g44_1_2_1_1_0_7_Time" when the time is up.
    /// </summary>
    System.Collections.IEnumerator OnUpdatePKTimeCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UILabel timeLabel = a_GO.GetComponent<UILabel>();
            if (timeLabel != null)
            {
                long time = CSPlayer.Instance.GetPlayerData(0, 12226);        // 야차 토벌전 이벤트 종료 시간
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);

                while (totalSec > 0)
                {
                    if (!timeLabel.applyGradient && (remainTime.TotalDays < 1))
                        timeLabel.applyGradient = true;

                    timeLabel.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime, true);

                    yield return new WaitForSeconds(1f);

                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                    remainTime = System.TimeSpan.FromSeconds(totalSec);
                }

                timeLabel.applyGradient = false;
            }
        }
        yield return null;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_1_0_7_Time");
    }

    /// <summary>
    /// Same countdown as OnUpdateAdvTimeCoroutine, for slot 3: it reads end time key 12227 and
    /// refreshes "g44_1_2_1_2_0_7_Time" when the time is up.
    /// </summary>
    System.Collections.IEnumerator OnUpdateGrowthTimeCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UILabel timeLabel = a_GO.GetComponent<UILabel>();
            if (timeLabel != null)
            {
                long time = CSPlayer.Instance.GetPlayerData(0, 12227);        // 황건 마성 토벌전 이벤트 종료 시간
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);

                while (totalSec > 0)
                {
                    if (!timeLabel.applyGradient && (remainTime.TotalDays < 1))
                        timeLabel.applyGradient = true;

                    timeLabel.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime, true);

                    yield return new WaitForSeconds(1f);

                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                    remainTime = System.TimeSpan.FromSeconds(totalSec);
                }

                timeLabel.applyGradient = false;
            }
        }
        yield return null;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_2_0_7_Time");
    }
    #endregion // Update Timer
}
