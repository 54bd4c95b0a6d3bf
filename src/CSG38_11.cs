/*
 * Runs the defense-setup popup for the castle picked in the guild-battle castle manager. It shows
 * the castle name, a deploy button whose state follows whether a battle is active, and a countdown
 * of the player's leave time. Pressing the deploy button sends a packet holding the selected
 * castle TID. Both the label handler and the coroutine compute the remaining time as the member's
 * leave time plus two minutes, minus the synced server time. Each time the handler shows a
 * positive remainder it restarts the coroutine, which refreshes the label until the time runs out.
 * Going back resets the selection on g38_1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// 길드 데스매치 방어설정 UI (우군구역)
/// </summary>
public class CSG38_11 : UIManager2
{
    #region Unity & Control Methods

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// 하단 메뉴로의 복귀시(UI_0049)
    /// </summary>
    public override void OnBackButton()
    {
        // Clears the selection on g38_1, if that UI exists, before the base back handling closes
        // this popup.
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_1");
        if (ui != null)
        {
            (ui as CSG38_1).OnResetSelectUI();
        }

        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        this.SpecialControlHandler.Add("g38_11_1_1_Label", new ProcessSpecialControlFn(this.Onxxx_g38_11_1_1_Label));
        this.SpecialControlHandler.Add("g38_11_2_1_2_Label", new ProcessSpecialControlFn(this.Onxxx_g38_11_2_1_2_Label));
        this.SpecialControlHandler.Add("g38_11_2_2_Btn", new ProcessSpecialControlFn(this.Onxxx_g38_11_2_2_Btn));
        this.SpecialControlHandler.Add("g38_11_2_2_0_Label", new ProcessSpecialControlFn(this.Onxxx_g38_11_2_2_0_Label));
        this.SpecialControlHandler.Add("g38_11_2_3_0_Label", new ProcessSpecialControlFn(this.Onxxx_g38_11_2_3_0_Label));


        this.InitButtonHandler();
    }


    /// <summary>
    /// 버튼 이벤트 등록
    /// </summary>
    protected void InitButtonHandler()
    {
        // Exit goes through OnBackButton, so the g38_1 reset also happens when exit is pressed.
        EventButtonAdder("g38_11_1_2_ExitBtn", "OnClick_g38_6_1_1_3_CloseBtn");     //g38_0/나가기 클릭시         
        // Uses the variant that passes the button's GameObject, matching the handler's parameter.
        EventButtonAdder_ParamGameObject("g38_11_2_2_Btn", "OnClick_g38_6_2_4_Btn");
    }
    #endregion

    #region Control Button Methods

    /// <summary>
    /// g38_0/나가기 클릭시
    /// </summary>
    void OnClick_g38_6_1_1_3_CloseBtn()
    {
        OnBackButton();
    }

    void OnClick_g38_6_2_4_Btn(GameObject a_GO)
    {
        // With no castle selected (TID 0 or below), nothing is sent.
        long castleTid = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;

        if (castleTid > 0)
        {
            //buffer
            byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
            DralaTec.COutputBuffer sppkt = new DralaTec.COutputBuffer(buffer);

            // The payload is two 64-bit variants: the castle TID, then 0.
            sppkt.WriteVariant64(castleTid);
            sppkt.WriteVariant64(0);

            // Sends only the bytes written so far, taken from the encoder's length rather than the
            // full buffer size.
            CSGameConnector.Instance.SendSerialPacket((LanvoTra.PacketCommandID)565, sppkt.Length(), buffer);
        }
    }



    void OnClick_g38_6_2_5_DropInfoBtn()
    {
        // Opens g38_10 with the selected castle TID as key value, then refreshes its drop grid,
        // which rebuilds the list from the castle TID that g38_10 stored.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_10", 0, TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_10", "g38_10_2_2_1_1_Grid", 0);
    }


    #endregion

    #region Control Hanlders

    /// <summary>
    /// GuildBattle 성 타이틀
    /// </summary>
    private string Onxxx_g38_11_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string _Desc = string.Empty;

        long _castleTid = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;

        if (_castleTid > 0)
        {
            // Reads the castle's CT_NAME column; an empty title remains when no castle is
            // selected.
            _Desc = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", _castleTid);
        }

        return _Desc;
    }




    /// <summary>
    /// 점령상태
    /// </summary>
    private string Onxxx_g38_11_2_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string _Desc = string.Empty;

        // Fixed localized text; it does not depend on the castle or the player.
        _Desc = CSUtils.GetLocalString("CSG38_11__1");

        return _Desc;
    }


    /// <summary>
    /// 출전후 퇴거시간(00:00:00)
    /// </summary>
    private string Onxxx_g38_11_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        string _Desc = string.Empty;

        // Default text when there is no castle, no member record, no leave time or less than a
        // second left.
        strBuilder.Append(CSUtils.GetLocalString("CSG38_11__4"));
        _Desc = strBuilder.ToString();

        long castleTid = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;

        if (castleTid > 0)
        {
            long myAID = CSPlayer.Instance.GetMyAID();
            LanvoTra.PlayerData.CSGuildBattleMember battleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(castleTid, myAID);

            if (battleMember != null)
            {
                // CSG_TMP_VALUE_4 holds the leave timestamp; 0 or below means no pending leave, so
                // the default text stays.
                long leaveTime = battleMember.GetVarValue((int)LanvoTra.PlayerData.Variables.CSG_TMP_VALUE_4);

                if (leaveTime > 0)
                {
                    DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(leaveTime);
                    // The countdown ends two minutes after the stored time.
                    lastTime = lastTime.AddMinutes(2);

                    TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                    double totalSec = diffTime.TotalSeconds;

                    // Below one second the label keeps the default text and no coroutine starts.
                    if (totalSec >= 1)
                    {
                        DateTime d;
                        d = new DateTime();
                        // Adding the seconds to DateTime's zero value and formatting hours,
                        // minutes and seconds turns a span into a clock string, e.g. 95 seconds
                        // gives "00 : 01 : 35".
                        DateTime dd = d.AddSeconds(totalSec);

                        strBuilder.Length = 0;
                        strBuilder.Append(String.Format("{0:HH : mm : ss}", dd));

                        _Desc = strBuilder.ToString();

                        // Starts the per-half-second refresh, so the label keeps counting after
                        // this one-off value.
                        UpdateRemainTime();                        
                    }
                }
            }
        }

        return _Desc;
    }

    /// <summary>
    /// 출전버튼 제어
    /// </summary>
    private string Onxxx_g38_11_2_2_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The two branches pass different button resource keys and enabled flags, so the button
        // can be pressed only while a battle is active.
        if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveBattleState())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "UI_1553", true);

        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "UI_1561", false);
        }

        return string.Empty;
    }

    /// <summary>
    /// 출전버튼 text
    /// </summary>
    private string Onxxx_g38_11_2_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;


        return CSUtils.GetLocalString("CSG38_11__2");
    }


    /// <summary>
    /// 보상정보 text
    /// </summary>
    private string Onxxx_g38_11_2_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        


        return CSUtils.GetLocalString("CSG38_11__5");
    }

    


    #endregion

    #region 남은 시간 UI 갱신

    private IEnumerator EndedTimeLabelCoroutine()
    {
        // Finds the same label that Onxxx_g38_11_2_1_2_Label fills; if it or its UILabel is
        // missing, the coroutine just ends.
        GameObject go = GetGameObject("g38_11_2_1_2_Label");
        StringBuilder strBuilder = new StringBuilder();

        if (go != null)
        {
            UILabel a_Label = go.GetComponent<UILabel>();
            if (a_Label != null)
            {
                strBuilder.Length = 0;
                strBuilder.Append(CSUtils.GetLocalString("CSG38_11__4"));
                a_Label.text = strBuilder.ToString();

                // Reads the selected castle and member again on each start, so a restart picks up
                // a changed leave time.
                long castleTid = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
                long myAID = CSPlayer.Instance.GetMyAID();
                LanvoTra.PlayerData.CSGuildBattleMember battleMember = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleMember(castleTid, myAID);

                if (battleMember != null)
                {
                    long leaveTime = battleMember.GetVarValue((int)LanvoTra.PlayerData.Variables.CSG_TMP_VALUE_4);

                    if (leaveTime > 0)
                    {
                        // Recomputes from the synced time on every pass rather than counting down
                        // locally, so a late or skipped frame cannot make the display drift.
                        while (true)
                        {
                            DateTime lastTime = CSUtils.GetConvertedDateTimeFromLong(leaveTime);
                            lastTime = lastTime.AddMinutes(2);

                            TimeSpan diffTime = lastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                            double totalSec = diffTime.TotalSeconds;

                            // Once under a second, the default text comes back and the loop exits.
                            if (totalSec < 1)
                            {
                                strBuilder.Length = 0;
                                strBuilder.Append(CSUtils.GetLocalString("CSG38_11__4"));
                                a_Label.text = strBuilder.ToString();

                                break;
                            }

                            DateTime a;
                            a = new DateTime();
                            DateTime b = a.AddSeconds(totalSec);

                            strBuilder.Length = 0;
                            strBuilder.Append(String.Format("{0:HH : mm : ss}", b));

                            a_Label.text = strBuilder.ToString();

                            // Refreshes twice a second so that each whole-second change shows
                            // promptly.
                            yield return new WaitForSeconds(0.5f);
                        }
                    }
                }
            }
        }

        yield return null;
    }

    public void UpdateRemainTime()
    {
        // Stopping by name first keeps only one countdown running when the label handler calls
        // this again.
        StopCoroutine("EndedTimeLabelCoroutine");
        StartCoroutine("EndedTimeLabelCoroutine");
    }

    #endregion
}
