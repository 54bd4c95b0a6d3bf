/*
 * Fills a panel about one player, chosen by id, and manages its two action buttons. Each
 * registered handler produces the text, image name or button state for one named control, and all
 * of them read the target id stored by InitUI. InitUI sets that id, asks the UI manager to refresh
 * every child of the "g30_4" panel, and starts a coroutine that refreshes only the defense time
 * label twice a second. When that label finds the defense time has passed, it stops the coroutine
 * and refreshes the plunder button, which is then enabled unless both players share a guild.
 * Clicks request scout info for the same id, or send an attack request after a squad formation
 * check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSG30_4 : UIManager2
{
    /// <summary>
    /// Target player's id, set only by InitUI; while it is 0 (the default) or below, most value
    /// handlers return empty text and both click handlers do nothing.
    /// </summary>
    long mUserID;

    public CSG30_4()
    {
    }

    public void OnDisable()
    {
        // The coroutine is stopped by the same string name it was started with in InitUI, because
        // Unity's string form of StopCoroutine only stops coroutines that were started by name.
        base.StopCoroutine("UpdateDefenseTime");
    }

    protected override void OnDestroy()
    {
        Release();
    }
    
    protected override void InitUIManager()
    {
        base.InitUIManager();
        // Each entry maps a control name in the panel to the handler that fills it; the handler's
        // resultType marks its returned string as text, an image name, or None when the handler
        // sets the button state directly.
        SpecialControlHandler.Add("g30_4_1_3_Label", new ProcessSpecialControlFn(Onxxx_UserNameLabel));
        SpecialControlHandler.Add("g30_4_2_2_0_Icon", new ProcessSpecialControlFn(Onxxx_LeaderIcon));
        SpecialControlHandler.Add("g30_4_2_3_0_Level", new ProcessSpecialControlFn(Onxxx_UserLevel));
        SpecialControlHandler.Add("g30_4_2_3_1_Defense", new ProcessSpecialControlFn(Onxxx_UserDefensePower));
        SpecialControlHandler.Add("g30_4_2_3_2_Point", new ProcessSpecialControlFn(Onxxx_UserPopularPoint));
        SpecialControlHandler.Add("g30_4_2_3_3_PlusPoint", new ProcessSpecialControlFn(Onxxx_PlusPoint));
        SpecialControlHandler.Add("g30_4_2_3_4_TipLabel", new ProcessSpecialControlFn(Onxxx_TipLabel));
        SpecialControlHandler.Add("g30_4_2_3_5_DefTime", new ProcessSpecialControlFn(Onxxx_DefTimeLabel));
        SpecialControlHandler.Add("g30_4_2_4_InfoBtn", new ProcessSpecialControlFn(Onxxx_InfoBtn));
        SpecialControlHandler.Add("g30_4_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_InfoBtnLabel));
        SpecialControlHandler.Add("g30_4_2_5_PlunderBtn", new ProcessSpecialControlFn(Onxxx_PlunderBtn));
        SpecialControlHandler.Add("g30_4_2_5_0_Label", new ProcessSpecialControlFn(Onxxx_PlunderBtnLabel));
        SpecialControlHandler.Add("g30_4_2_5_2_Label", new ProcessSpecialControlFn(Onxxx_CostLabel));
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Click handlers are named by string, so renaming any of these three methods needs the
        // matching string changed here too.
        EventButtonAdder("g30_4_1_2_CloseBtn", "OnClickBG");
        EventButtonAdder("g30_4_2_4_InfoBtn", "OnClick_InfoBtn");
        EventButtonAdder("g30_4_2_5_PlunderBtn", "OnClick_PlunderBtn");
    }


    //  Handlers
    //======================================================================
    string Onxxx_UserNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;
        if (mUserID > 0)
        {
            value = CSUsersInfo.Instance.GetPlayerName(mUserID);
        }

        return value;
    }

    string Onxxx_LeaderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string value = string.Empty;
        if (mUserID > 0)
        {
            long pID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(mUserID);
            if (pID > 0)
            {
                // Looks up the portrait column for the leader in the CommanderTID table; a leader
                // id of 0 or below leaves the image name empty.
                value = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", pID);
            }
        }

        return value;
    }

    string Onxxx_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();
        if (mUserID > 0)
        {
            long level = CSUsersInfo.Instance.GetPlayerLevel(mUserID);
            // The bracketed hex opens a colour tag and "[-]" closes it, so only the prefix is
            // tinted and the number keeps the label's own colour; level 12 gives "[EDC67BFF]Lv.
            // [-]12".
            value.Append("[");
            value.Append("EDC67BFF");
            value.Append("]");
            value.Append("Lv. ");
            value.Append("[-]");
            value.Append(level);
        }
        return value.ToString();
    }

    string Onxxx_UserDefensePower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();
        if (mUserID > 0)
        {
            // Defense power comes from the target's player data; the same field also feeds the
            // bonus formula in Onxxx_PlusPoint.
            long defPower = CSPlayer.Instance.GetPlayerInfo(mUserID).GetPlayerData(0, 10141);
            value.Append("[");
            value.Append("EDC67BFF");
            value.Append("]");
            value.Append(CSUtils.GetLocalString("CSG30_4__1"));
            value.Append("[-]");
            value.Append(CSUtils.Instance.GetString_Currency(defPower));
        }

        return value.ToString();
    }

    string Onxxx_UserPopularPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();
        if (mUserID > 0)
        {
            long myGID = CSPlayer.Instance.Get_GuildID(mUserID);
            // The member record is looked up within the target's own guild; when none is found the
            // label stays empty.
            GuildMember gMem = GuildManager.Instance.Find_GuildMember(myGID, mUserID);
            if (gMem != null)
            {
                long candPower = gMem.GetVarValue(18123);
                value.Append("[");
                value.Append("EDC67BFF");
                value.Append("]");
                value.Append(CSUtils.GetLocalString("CSG30_4__2"));
                value.Append("[-]");
                value.Append(CSUtils.Instance.GetString_Currency(candPower));
            }
        }

        return value.ToString();
    }

    string Onxxx_PlusPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();
        if (mUserID > 0)
        {
            long addPoint = 0;

            PlayerInfoManager pinfo = CSPlayer.Instance.GetPlayerInfo(mUserID);
            if (pinfo != null)
            {
                // myPower is read from the local player and defPower from the target, so the bonus
                // depends on both sides.
                long myPower = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, 10142);
                long defPower = CSPlayer.Instance.GetPlayerInfo(mUserID).GetPlayerData(0, 10141);
                // Integer division truncates each step. For example, with defPower 100000 and
                // myPower 60000: 25000 + 15000 + 8000 = 48000, then 48000/550 = 87, then max(87,
                // 10) = 87, plus 150 gives 237. With both powers at 0 the result is 10 + 150 =
                // 160.
                addPoint = Math.Max((defPower/4 + myPower/4 + (defPower-myPower)/5) / 550, 10) + 150;

                value.Append("[");
                value.Append("EDC67BFF");
                value.Append("]");
                value.Append(CSUtils.GetLocalString("CSG30_4__3"));
                value.Append("[-]");
                value.Append(CSUtils.Instance.GetString_Currency(addPoint));
            }
        }

        return value.ToString();
    }

    string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG30_4__4");
    }

    string Onxxx_DefTimeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();

        PlayerInfoManager pinfo = CSPlayer.Instance.GetPlayerInfo(mUserID);
        if (pinfo != null)
        {
            // The stored value is converted to a time and compared with the synced current time; a
            // positive gap means defense is still running.
            long token = pinfo.GetPlayerData(0, 10082);
            DateTime battleTime = CSUtils.GetConvertedDateTimeFromLong(token);
            TimeSpan deltaTime = battleTime - CSTimeManager.Instance.GetCurSyncTime();
            bool isDefending = false;
            if (deltaTime.CompareTo(TimeSpan.Zero) > 0)
            {
                isDefending = true;
            }

            if (isDefending == true)
            {
                value.Append("[");
                value.Append("EDC67BFF");
                value.Append("]");
                value.Append(CSUtils.GetLocalString("CSG30_4__5"));

                // The remaining span becomes a DateTime from its ticks only so that it can be
                // formatted as HH:mm:ss; for example, 1 h 2 min 5 s left shows "01:02:05".
                battleTime = new DateTime(deltaTime.Ticks);
                value.Append(String.Format("{0:HH:mm:ss}", battleTime));
            }
            else
            {
                value.Append("[");
                value.Append("D91C1CFF");
                value.Append("]");
                value.Append(CSUtils.GetLocalString("CSG30_4__6"));
                // Once defense has ended, the half-second refresh is no longer needed, and the
                // plunder button is refreshed so that Onxxx_PlunderBtn re-evaluates it and can
                // enable it.
                base.StopCoroutine("UpdateDefenseTime");
                
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_4", UIMessage.UI_UPDATE_IN_CHILDRENS
                    , 0, 0, "g30_4_2_5_PlunderBtn");
            }

            // Closes whichever colour tag was opened in either branch.
            value.Append("[-]");
        }

        return value.ToString();
    }

    string Onxxx_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // Sets isEnabled to false only when the target id is the local player's own id.
        UIButton btn = cgo.GetComponent<UIButton>();
        long myID = CSPlayer.Instance.GetMyAID();
        if (myID == mUserID)
        {
            btn.isEnabled = false;
        }

        return null;
    }

    string Onxxx_PlunderBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // With no target id, the button's state is left as it was.
        if (mUserID > 0)
        {
            UIButton btn = cgo.GetComponent<UIButton>();

            //  found same guild.
            long myGID = CSPlayer.Instance.Get_GuildID_Me();
            long guildID = CSPlayer.Instance.Get_GuildID(mUserID);
            // A target in the same guild as the local player is never plunderable here, whatever
            // the defense time.
            if (myGID == guildID)
            {
                btn.isEnabled = false;
                return null;
            }

            PlayerInfoManager pinfo = CSPlayer.Instance.GetPlayerInfo(mUserID);
            long token = pinfo.GetPlayerData(0, 10082);
            DateTime battleTime = CSUtils.GetConvertedDateTimeFromLong(token);
            TimeSpan deltaTime = battleTime - CSTimeManager.Instance.GetCurSyncTime();
            bool isDefending = false;
            if (deltaTime.CompareTo(TimeSpan.Zero) > 0)
            {
                isDefending = true;
            }

            // The button is enabled only after the defense period has passed; the defense time
            // label triggers this refresh at that moment.
            if (isDefending == true)
            {
                btn.isEnabled = false;
            }
            else
            {
                btn.isEnabled = true;
            }
        }

        return null;
    }

    string Onxxx_InfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG30_4__7");
    }

    string Onxxx_PlunderBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG30_4__8");
    }

    string Onxxx_CostLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // Fixed cost text, not derived from any data.
        return "1";
    }

    /// <summary>
    /// On buttons.
    /// </summary>
    void OnClickBG()
    {
        OnBackButton();
    }

    void OnClick_InfoBtn()
    {
        if (mUserID <= 0)
        {
            return;
        }

        CSGameConnector.Instance.RequestScoutUserInfo(mUserID);
    }

    void OnClick_PlunderBtn()
    {
        if (mUserID > 0)
        {
            // The formation check is called with 20 and 0, and only a true result sends the attack
            // request immediately.
            if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(20, 0) == true)
            {
                OnCheckSquadFormationStateConfirm();
            }
        }
    }

    public void OnCheckSquadFormationStateConfirm()
    {
        // Sends the attack request for the stored target with 0 as the second argument; it does
        // not check mUserID itself, so callers need a valid id stored first.
        GuildManager.Instance.Request_AttackChaos(mUserID, 0);
    }


    /// <summary>
    /// Refreshes the defense time label.
    /// </summary>
    IEnumerator UpdateDefenseTime()
    {
        // Loops until it is stopped by OnDisable or by Onxxx_DefTimeLabel when defense ends; each
        // pass refreshes only the defense time control, so the countdown updates every 0.5 s.
        while (true)
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_4", UIMessage.UI_UPDATE_IN_CHILDRENS
                    , 0, 0, "g30_4_2_3_5_DefTime");
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void InitUI(long id)
    {
        // The id must be stored before the refresh message, because the handlers run by that
        // refresh read mUserID.
        mUserID = id;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_4", UIMessage.UI_UPDATE_IN_CHILDRENS
                , 0, 0, "g30_4");
        // Started by name so that the string-based StopCoroutine calls can stop it; each InitUI
        // call starts another instance, and stopping by name stops all of them.
        base.StartCoroutine("UpdateDefenseTime");
    }
}
