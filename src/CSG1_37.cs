/*
 * Runs an animated pop-out menu of guild agit buildings and acts on the entry chosen. When the
 * menu group grid is built, UpdateGridControls fills it with one row per GaBldgList key plus one
 * extra entry, keeps the builder and slides the rows in with LeanTween. Clicks act only in the
 * player's own guild's agit and dispatch by row kind and key. The back button and the background
 * both play the close animation, whose last tween deletes this UI. Alarm badges pulse on a row
 * while a usable guild skill is not yet in use.
 */
using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;

using System.Collections.Generic;

public class CSG1_37 : UIManager2
{
    /// <summary>
    /// Set when the menu grid is built. Until then ActOpenMenu and ActCloseMenu return at once, so
    /// the back button does nothing.
    /// </summary>
    NGUIGridBuilder menuBuilder;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_37", Onxxx_g1_37);
        SpecialControlHandler.Add("g1_37_1_0_0_Label", Onxxx_FlagLabel);
        SpecialControlHandler.Add("g1_37_0_0_2_Alarm", Onxxx_FlagAlarm);

        InitButtonHandler();
    }

    public override void OnBackButton()
    {
        ActCloseMenu();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g1_37_1_0_1_Btn", "OnClickFlagBtn");
        EventButtonAdder("g1_37_0_BG", "OnClickBG");
    }

    /// <summary>
    /// Only the menu group grid is rebuilt here. It is cleared, filled with one row per GaBldgList
    /// key in table order, then given one extra row; with 5 keys, the rows take indices 0 to 4 and
    /// the extra row takes 5.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g1_37_1_MenuGroup")
        {
            a_GridBuilder.ClearAndDestroy(this);
            List<long> agitBldNums = CSVDataParser.Instance.GetColumnKeyList("GaBldgList");

            for (int i = 0; i < agitBldNums.Count; i++)
            {
                SortingData2 data = new SortingData2();
                data.KeyValue = agitBldNums[i];
                a_GridBuilder.AddData(i, data);
            }

            // The extra row is added after the table rows, so it is always last. VarName 1 and
            // KeyValue 1 are the pair tested by the second branches of Onxxx_FlagLabel and
            // OnClickFlagBtn.
            SortingData2 _data = new SortingData2();
            _data.VarName = 1;
            _data.KeyValue = 1;
            a_GridBuilder.AddData(agitBldNums.Count, _data);

            a_GridBuilder.ReMakeTable(this, false);
            menuBuilder = a_GridBuilder;

            ActOpenMenu();
        }
    }

    /// <summary>
    /// In any agit other than the player's own guild's, the handler returns before OnBackButton, so
    /// the menu stays open.
    /// </summary>
    private void OnClickFlagBtn(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();

        long keyname = content.GetKeyname();
        long keyValue = content.GetKeyValue();

        long MyGuildID = CSPlayer.Instance.Get_GuildID_Me();
        long agitGuildID = GuildManager.Instance.CurAgitID;

        if (agitGuildID != MyGuildID)
            return;

        // building
        if (keyname == 0)
        {
            // keyValue is the GaBldgList key. Key 1 opens g1_17 for the guild, 2 opens the guild
            // store, 3 resets the guild board and requests its data, 4 opens g1_30, and 5 sets the
            // agit flag on GuildManager before requesting the guild list.
            switch (keyValue)
            {
                case 1:
                    if (MyGuildID == agitGuildID)
                    {
                        CSG1_17 _act = (CSG1_17)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_17");
                        if (_act != null)
                            _act.InitUI(MyGuildID);
                    }
                    break;

                case 2:
                    TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GUILD, ShopListType.GUILD);
                    break;

                case 3:
                    Guild MyGuild = GuildManager.Instance.GetMyGuild();
                    if (MyGuild != null)
                    {
                        MyGuild.InitBoard();
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMANDID_CG_GET_GUILDBOARD_BIN_VAR0();
                    }
                    break;

                case 4:
                    CSG1_30 _board = (CSG1_30)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_30");
                    if (_board != null)
                        _board.InitUI();
                    break;
                case 5:
                    GuildManager.Instance.IsRequest_GuildAgit = true;
                    GuildManager.Instance.Request_GuildList();
                    break;
            }
        }
        else if (keyname == 1)
        {
            // For the extra row, marks the raid UI to open and requests the rank list.
            if (keyValue == 1)
            {
                CSRaidInfo.Instance.IsOpenRaidUI = true;
                CSRaidInfo.Instance.RequestRankList();
            }
        }

        // Every click that passes the guild check, including unknown keys, ends by playing the
        // close animation.
        OnBackButton();
    }

    private void OnClickBG()
    {
        OnBackButton();
    }

    /// <summary>
    /// Registers this UI's root with the alarm manager under the UI and control names. Nothing is
    /// drawn for it.
    /// </summary>
    protected string Onxxx_g1_37(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name);

        return string.Empty;
    }

    /// <summary>
    /// KeyVar 0 with a positive key names a building from the GA_BLD_BASE_NAME column of
    /// GaBldgList. KeyVar 1 with key 1 gives the extra row's local string. Any other pair gives an
    /// empty label.
    /// </summary>
    private string Onxxx_FlagLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string title = string.Empty;

        if (KeyVar == 0)
        {
            if (keyValue > 0)
                title = CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", keyValue);
        }
        else if (KeyVar == 1)
        {
            if (keyValue == 1)
                title = CSUtils.GetLocalString("CSG1_37__1");
        }

        return title;
    }

    /// <summary>
    /// Always returns the same image name. The alarm's visibility is set by OnUpdateAlarm, which
    /// runs only for a positive key.
    /// </summary>
    private string Onxxx_FlagAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string fileName = string.Empty;

        if (keyValue > 0)
            OnUpdateAlarm(cgo, keyValue);

        return CSReadOnly.DEF_NAME_UI_1435;
    }

    /// <summary>
    /// Only the GUILD_GACHA key can turn the alarm on, and it does so when at least one usable
    /// guild skill is not in use. Any other key, or an empty skill list, hides the sprite, stops
    /// the scale tween and resets the scale to the tween's from value.
    /// </summary>
    private void OnUpdateAlarm(GameObject _GO, long keyValue)
    {
        TweenScale ts = _GO.GetComponent<TweenScale>();
        UISprite us = _GO.GetComponent<UISprite>();

        bool isNew = false;

        switch (keyValue)
        {
            case (long)SkillIndex.GUILD_GACHA:
                {
                    List<long> _list = GuildManager.Instance.GetListUsableGuildSkill();

                    for (int i = 0; i < _list.Count; i++)
                    {
                        if (false == GuildManager.Instance.IsUsingGuildSkill(_list[i]))
                        {
                            isNew = true;
                            break;
                        }
                    }
                }
                break;
        }

        if (isNew)
        {
            us.enabled = true;
            ts.enabled = true;
        }
        else
        {
            us.enabled = false;
            ts.enabled = false;
            ts.transform.localScale = ts.from;
        }
    }

    /// <summary>
    /// Refreshes every built row, finding each row's alarm child by name and passing it the row's
    /// key value. Returns without change if the group or its builder is missing.
    /// </summary>
    public void OnUpdateAlarms()
    {
        GameObject _GO = GetGameObject("g1_37_1_MenuGroup");
        if (_GO == null) return;

        NGUIGridBuilder _builder = _GO.GetComponent<NGUIGridBuilder>();
        if (_builder == null) return;

        long count = _builder.GetChildCount();

        for (int i = 0; i < count; i++)
        {
            GameObject child = _builder.GetChild(i);

            UIContents _content = child.GetComponent<UIContents>();

            Transform _tf = child.transform.Find("g1_37_0_0_2_Alarm");

            OnUpdateAlarm(_tf.gameObject, _content.GetKeyValue());
        }
    }

    /// <summary>
    /// Rows start 0.05 s apart after a 0.05 s lead, so row 0 starts at 0.05 s and row 2 at 0.15 s.
    /// Each row slides to x -150 over 0.3 s, jumps to y -60 times i (row 2 lands at -120) and fades
    /// its UIPanel from 0 to 1 over the same time.
    /// </summary>
    private void ActOpenMenu()
    {
        if (menuBuilder == null)
            return;

        float fOpenDuration = 0.05f;
        float fStartPosX = -150f;
        float fStartPosY = -60f;
        float fTweenDuration = 0.3f;

        // The key count is used as the number of children to animate.
        List<long> keys = menuBuilder.GetKeyList();

        for (int i = 0; i < keys.Count; i++)
        {
            GameObject child = menuBuilder.GetChild(i);

            TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(child);

            float delayTime = fOpenDuration + (fOpenDuration * i);

            float fChildPosX = fStartPosX;
            LeanTween.moveLocalX(child, fChildPosX, fTweenDuration)
                .setDelay(delayTime)
                .setEase(LeanTweenType.easeOutCirc);

            float fChildPosY = fStartPosY * i;
            LeanTween.moveLocalY(child, fChildPosY, 0f)
                .setDelay(delayTime)
                .setEase(LeanTweenType.easeOutCirc);

            LeanTween.value(child, (float value) =>
            {
                // The tween callback can run after the row is gone, so it checks the object before
                // touching its panel.
                if (child.gameObject != null)
                {
                    UIPanel panel = child.GetComponent<UIPanel>();
                    panel.alpha = value;
                }
            }, 0f, 1f, fTweenDuration)
                .setDelay(delayTime);
        }
    }

    /// <summary>
    /// Reverses the opening: rows start 0.01 s apart, slide back to x 0 and fade out over 0.3 s.
    /// </summary>
    private void ActCloseMenu()
    {
        if (menuBuilder == null)
            return;

        float fOpenDutation = 0.01f;
        float fTweenDuration = 0.3f;

        List<long> keys = menuBuilder.GetKeyList();

        for (int i = 0; i < keys.Count; i++)
        {
            GameObject child = menuBuilder.GetChild(i);

            float delayTime = fOpenDutation * i;

            LTDescr ltScale = LeanTween.moveLocalX(child, 0f, fTweenDuration)
                .setDelay(delayTime);

            LeanTween.value(child, (float value) =>
            {
                if (child.gameObject != null)
                {
                    UIPanel panel = child.GetComponent<UIPanel>();
                    panel.alpha = value;
                }
            }, 1f, 0f, fTweenDuration)
                .setDelay(delayTime);

            // Only the last row's move carries the completion callback. It deletes this UI only if
            // UIPrefabManager still lists it under this name, so a UI already removed elsewhere is
            // not deleted a second time.
            if (i == (keys.Count - 1))
            {
                ltScale.setOnComplete(() =>
                {
                    if (TSingleton<UIPrefabManager>.Instance.IsUIManger(gameObject.name))
                        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
                });
            }
        }
    }
}
