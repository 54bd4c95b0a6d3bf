/*
 * Fills a panel's named controls through callbacks registered in InitUIManager, and wires its exit
 * button and first group background to handlers. Each callback returns a string plus a
 * ScriptNameType that says how the caller uses it: localized text as StringName, a sprite name as
 * ImageName, or None when the callback has already changed the GameObject itself. Per-group
 * wrappers pass a fixed group index (1, 2 or 3) to shared helpers that switch on that index. The
 * timer coroutines count down from stored player times, refreshing a label each second, and then
 * send an update message to the g44_1 panel naming its time control.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CSEnum;

public class CSG47_1 : UIManager2
{
    //. initialize % release
    protected override void OnDestroy() { Release(); }

    /// <summary>
    /// Each entry maps a control name to the callback that produces its content. Several g47
    /// control names are served by methods with g44 or g24 names, and the "_0_2_Title" controls use
    /// methods ending in "_0_4_Title", so match by the string key, not by the method name.
    /// </summary>
    protected override void InitUIManager() {
        SpecialControlHandler.Add("g47_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g47_1_1_1_Title));
        SpecialControlHandler.Add("g47_1_2_1_0_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_0_Icon));
        SpecialControlHandler.Add("g47_1_2_1_1_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_0_Icon));
        SpecialControlHandler.Add("g47_1_2_1_2_0_0_Icon", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_0_Icon));
        SpecialControlHandler.Add("g47_1_2_1_0_0_2_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_0_0_4_Title));
        SpecialControlHandler.Add("g47_1_2_1_1_0_2_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_1_0_4_Title));
        SpecialControlHandler.Add("g47_1_2_1_2_0_2_Title", new ProcessSpecialControlFn(Onxxx_g44_1_2_1_2_0_4_Title));
        SpecialControlHandler.Add("g47_1_2_1_0_0_3_Label", new ProcessSpecialControlFn(Onxxx_g47_1_2_1_0_0_3_Label));
        SpecialControlHandler.Add("g47_1_2_1_1_0_3_Label", new ProcessSpecialControlFn(Onxxx_g47_1_2_1_1_0_3_Label));
        SpecialControlHandler.Add("g47_1_2_1_2_0_3_Label", new ProcessSpecialControlFn(Onxxx_g47_1_2_1_2_0_3_Label));
        // This label inside the event subtree always gets the same localized string, whichever
        // group it belongs to.
        SpecialControlHandler.Add("g47_1_2_1_0_0_4_1_Label", new ProcessSpecialControlFn(Onxxx_g24_1_2_1_Group_EventLabel));
        SpecialControlHandler.Add("g47_1_2_1_0_0_4_Event", new ProcessSpecialControlFn(Onxxx_g47_1_2_1_0_0_4_Event));

        InitButtonHandler();
    }

    /// <summary>
    /// Handlers are bound by method name as a string, so the string and the private method name
    /// must stay in step.
    /// </summary>
    protected void InitButtonHandler() {
        EventButtonAdder("g47_1_1_2_ExitBtn", "OnBackButton");
        EventButtonAdder("g47_1_2_1_0_0_BG", "OnClick_g44_1_2_1_0_0_BG");
    }

    // Event handler

    private void OnClick_g44_1_2_1_0_0_BG()
    {
        // Only sends the activity rank request; nothing is opened or updated here.
        TSingleton<CSGamePacket>.Instance.RequestActivityRank();
    }

    private void OnClick_g44_1_2_1_1_0_BG()
    {
        // If UIOpen returns null the call is skipped; a non-null result is hard-cast to CSG23_1,
        // which throws if the opened UI is another type.
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g23_1", true, false);
        if (ui != null)
        {
            ((CSG23_1)ui).OnOpenUI(WORLD_BATTLE.WINDOW_TYPE.SHARERANKING);
        }
    }

    private void OnClick_g44_1_2_1_2_0_BG()
    {
    }

        
    // Callback method
    private string Onxxx_OnRegisterAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        // The alarm is keyed by this panel's object name and the name of the control being filled.
        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        return string.Empty;
    }
    // 제목설정
    private string Onxxx_g47_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // StringName tells the caller the returned string is already localized text.
        a_ResultType = ScriptNameType.StringName;        
        return CSUtils.GetLocalString("CSG47_1__1");
    }
    // UI좌측 아이콘 이미지 설정
    private string Onxxx_g44_1_2_1_0_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Group 1; the two wrappers below pass groups 2 and 3 to the same helper.
        return Onxxx_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g44_1_2_1_1_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g44_1_2_1_2_0_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    // 그룹 인덱스별로 UI 이미지 이름을 리턴해줌
    private string Onxxx_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // ImageName tells the caller to use the returned string as a sprite name. For example,
        // group 2 returns "ServerCombine_1006" through GetSpriteName; any index outside 1 to 3
        // yields string.Empty.
        a_ResultType = ScriptNameType.ImageName;

        string ui_iamge_name = string.Empty;
        ui_iamge_name = GetSpriteName(a_Index);

        return ui_iamge_name;
    }

    // 그룹 타이틀
    private string Onxxx_g44_1_2_1_0_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g44_1_2_1_1_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g44_1_2_1_2_0_4_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Title(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    // 그룹 인덱스별 그룹 타이틀 설정
    private string Onxxx_g24_1_2_1_Group_Title(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // None because this method swaps the sprite on the GameObject itself; the key is returned
        // but the caller is not told to apply it again.
        a_ResultType = ScriptNameType.None;

        string title = string.Empty;

        // Groups 1, 2 and 3 pick one of three sprite keys; any other index leaves title as
        // string.Empty.
        switch (a_Index)
        {
            case 1:
                title = "LOCALIZE_UI_1008";
                break;

            case 2:
                title = "LOCALIZE_UI_1009";
                break;

            case 3:
                title = "LOCALIZE_UI_1010";
                break;
        }

        TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, title);
        // The UISprite lookup is null-checked, so a control without the component still gets its
        // sprite set and returns its key.
        UISprite Tittle_sprite = a_GO.GetComponent<UISprite>();

        if(Tittle_sprite)
        {
            // Resizes the sprite to its native pixel size after the swap, so titles of different
            // sizes are not stretched to the old dimensions.
            Tittle_sprite.MakePixelPerfect();
        }

        return title;
    }

    // 그룹 본문 설정.
    private string Onxxx_g47_1_2_1_0_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Label(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g47_1_2_1_1_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Label(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g47_1_2_1_2_0_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Label(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    // 그룹 인덱스별로 본문 설정
    private string Onxxx_g24_1_2_1_Group_Label(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string content = string.Empty;

        // Group 1 reads one localized key, groups 2 and 3 read the same key, and any other index
        // returns string.Empty.
        switch (a_Index)
        {
            case 1:
                content = CSUtils.GetLocalString("CSG47_1__5");
                break;

            case 2:
                content = CSUtils.GetLocalString("CSG47_1__7");
                break;

            case 3:
                content = CSUtils.GetLocalString("CSG47_1__7");
                break;
        }

        return content;
    }

    private string Onxxx_g24_1_2_1_Group_EventLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Event_Str = string.Empty;

        Event_Str = CSUtils.GetLocalString("CSG47_1__8");

        return Event_Str;
    }

    private string Onxxx_g47_1_2_1_0_0_4_Event(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g24_1_2_1_Group_Event(a_GO, 0, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    // 그룹 이벤트 설정
    private string Onxxx_g24_1_2_1_Group_Event(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // This callback works only through visibility: it returns an empty string with None, and
        // its effect is the SetActive call below.
        a_ResultType = ScriptNameType.None;

        string Event_Str = string.Empty;

        bool isTerm = false; // 현재 이벤트 진행중이라면 true / 이벤트 기간이 아니라면 false

        // Only index 0 is handled; any other index leaves isTerm false, so the control is hidden.
        switch(a_Index)
        {
            case 0:
                // The break exits the for loop, not the switch, so isTerm ends true if any of
                // activity events 0, 1 or 2 is active. For example, event 0 false and event 1 true
                // stops at i = 1 and the control is shown.
                for ( int i = 0; i < 3; ++i )
                {
                    isTerm = CSPlayer.Instance.IsActivityEvent(i);
                    if(isTerm == true)
                    {
                        break;
                    }
                }

                break;
        }                

        a_GO.SetActive(isTerm);

        return Event_Str;
    }

    /// <summary>
    /// Decides from player state whether content 1 to 4 is available; any other index returns
    /// false.
    /// </summary>
    private bool IsActiveContents (long a_Index)
    {
        bool bActive = false;

        switch( a_Index )
        {
            case 1:
                {
                    long target_tid = 10L;
                    // Cases 1 and 3 compare the same player value, 10030, against different
                    // thresholds: with a value of 7, case 1 (needs 10) is false and case 3 (needs
                    // 5) is true.
                    long current_igwon = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10030L);
                    if(current_igwon >= target_tid)
                    {
                        bActive = true;
                    }
                }
                break;

            case 2:
                {
                    // Case 2 depends only on whether the dungeon with
                    // DEF_FIRST_PRIVATE_DUNGEON_TID is unlocked.
                    bActive = LanvoTra.PlayerData.DungeonManager.Instance.CheckUnlockDungeon(CSReadOnly.DEF_FIRST_PRIVATE_DUNGEON_TID);
                }
                break;

            case 3:
                {
                    long target_tid = 5L;
                    long current_igwon = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10030L);
                    if(current_igwon >= target_tid)
                    {
                        bActive = true;
                    }
                }
                break;

            case 4:
                bActive = true;
                break;
        }

        return bActive;
    }

    /// <summary>
    /// Maps group index 1 to 3 onto an icon sprite name; other indexes give string.Empty.
    /// </summary>
    private string GetSpriteName(long a_Index)
    {
        string Icon_Sprite_Name = string.Empty;

        switch(a_Index)
        {
            case 1:
                Icon_Sprite_Name = "ServerCombine_1005";
                break;

            case 2:
                Icon_Sprite_Name = "ServerCombine_1006";
                break;

            case 3:
                Icon_Sprite_Name = "ServerCombine_1007";
                break;
        }

        return Icon_Sprite_Name;
    }

    /// <summary>
    /// Indexes 1 to 4 return true and every other index returns false.
    /// </summary>
    private bool IsExistContents(long a_Index)
    {
        bool bExistContents = false;

        switch ( a_Index )
        {
            case 1:
                bExistContents = true;
                break;

            case 2:
                bExistContents = true;
                break;

            case 3:
                bExistContents = true;
                break;

            case 4:
                bExistContents = true;
                break;
        }

        return bExistContents;
    }

    /// <summary>
    /// Counts down to the stored time held in player data 12225 and shows the remaining time on the
    /// control's UILabel.
    /// </summary>
    private IEnumerator OnUpdateAdvTimeCoroutine(GameObject a_GO)
    {
        // With a null object or no UILabel the countdown is skipped, but the update message at the
        // end is still sent.
        if ( null != a_GO )
        {
            UILabel a_Label = a_GO.GetComponent<UILabel>();
            if ( null != a_Label )
            {
                long time = CSPlayer.Instance.GetPlayerData( 0L, 12225L );
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds( time );
                TimeSpan remainTime = TimeSpan.FromSeconds( totalSec );

                // If the time has already passed, totalSec is not positive, so the loop does not
                // run and the gradient is reset at once.
                while ( totalSec > 0 )
                {
                    // The gradient turns on once, when less than a day remains. For example, 90000
                    // seconds is about 1.04 days and stays plain; 86000 seconds is under a day and
                    // switches it on.
                    if( false == a_Label.applyGradient &&
                        remainTime.TotalDays < 1 )
                    {
                        a_Label.applyGradient = true;
                    }

                    a_Label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR( remainTime, true );
                    yield return new WaitForSeconds( 1f );

                    // Remaining seconds are recomputed from the stored time after each wait rather
                    // than decremented, so the display does not drift if a wait runs longer than
                    // one second.
                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds( time );
                    remainTime = TimeSpan.FromSeconds( totalSec );
                }

                // Clears the gradient so the label does not keep the under-a-day styling after the
                // countdown ends.
                a_Label.applyGradient = false;
            }
        }

        // Waits one more frame before the update message, which asks g44_1 under uimainroot to
        // refresh its child control "g44_1_2_1_0_0_7_Time".
        yield return null;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_0_0_7_Time");
    }

    /// <summary>
    /// Same flow as the coroutine above, but it reads player data 12226 and, when done, refreshes
    /// "g44_1_2_1_1_0_7_Time".
    /// </summary>
    private IEnumerator OnUpdatePKTimeCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UILabel label = a_GO.GetComponent<UILabel>();

            if (label != null)
            {
                long time = CSPlayer.Instance.GetPlayerData(0L, 12226L);
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                TimeSpan remainTime = TimeSpan.FromSeconds(totalSec);

                while (totalSec > 0)
                {
                    if (false == label.applyGradient &&
                        remainTime.TotalDays < 1)
                    {
                        label.applyGradient = true;
                    }

                    label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime, true);
                    yield return new WaitForSeconds(1f);

                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                    remainTime = TimeSpan.FromSeconds(totalSec);
                }

                label.applyGradient = false;
            }
        }

        yield return null;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_1_0_7_Time");
    }

    /// <summary>
    /// Same flow again with player data 12227, refreshing "g44_1_2_1_2_0_7_Time" when the countdown
    /// ends.
    /// </summary>
    private IEnumerator OnUpdateGrowthTimeCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UILabel label = a_GO.GetComponent<UILabel>();

            if (label != null)
            {
                long time = CSPlayer.Instance.GetPlayerData(0L, 12227L);
                double totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                TimeSpan remainTime = TimeSpan.FromSeconds(totalSec);

                while (totalSec > 0)
                {
                    if (false == label.applyGradient &&
                        remainTime.TotalDays < 1)
                    {
                        label.applyGradient = true;
                    }

                    label.text = TSingleton<CSTimeManager>.Instance.GetTimeStrKR(remainTime, true);
                    yield return new WaitForSeconds(1f);

                    totalSec = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(time);
                    remainTime = TimeSpan.FromSeconds(totalSec);
                }

                label.applyGradient = false;
            }
        }

        yield return null;
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g44_1_2_1_2_0_7_Time");
    }
}
