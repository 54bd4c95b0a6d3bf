/*
 * Runs a dialog offering to raise the player's guild to the next level. The label handlers show
 * the next level number and the silver the guild needs, taken from the GuildExp table for its
 * current level. The Upgrade button's own handler enables the button only when the guild's
 * accumulated silver reaches that amount. Clicking Upgrade sends the level-up request through
 * GuildManager and closes the dialog, while Close and Cancel only close it.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG1_21 : UIManager2
{
    private long mGuildID;
    private long mResultValue = 0;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g1_21_1_0_Label", new ProcessSpecialControlFn(Onxxx_TitleLabel));
        SpecialControlHandler.Add("g1_21_5_Label", new ProcessSpecialControlFn(Onxxx_NextLevelLabel));
        SpecialControlHandler.Add("g1_21_7_0_Label", new ProcessSpecialControlFn(Onxxx_RequireResourceLabel));
        SpecialControlHandler.Add("g1_21_7_1_1_Label", new ProcessSpecialControlFn(Onxxx_RequireResourceValue));
        // The Upgrade button is itself registered as a special control, so its handler sets the
        // button's enabled state each time the button is refreshed.
        SpecialControlHandler.Add("g1_21_3_UpgradeBtn", new ProcessSpecialControlFn(Onxxx_UpgradeBtn));
        SpecialControlHandler.Add("g1_21_3_0_Label", new ProcessSpecialControlFn(Onxxx_UpgradeBtnLabel));
        SpecialControlHandler.Add("g1_21_4_0_Label", new ProcessSpecialControlFn(Onxxx_CancelBtnLabel));

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g1_21_1_1_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g1_21_4_CancelBtn", "OnClickCloseBtn");
        EventButtonAdder("g1_21_3_UpgradeBtn", "OnclickUpgradeBtn");
    }

    private void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
    }

    /// <summary>
    /// Disables the Upgrade button before sending the level-up request and removing the dialog by
    /// its GameObject name.
    /// </summary>
    private void OnclickUpgradeBtn()
    {
        UIButton ui_btn = ((Component)GetUIGameObject("g1_21_3_UpgradeBtn")).GetComponent<UIButton>();
        ui_btn.isEnabled = false;

        GuildManager.Instance.ReqGuildLevelUp();

        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;

        labelString = CSUtils.GetLocalString("CSG1_21__1");
        return labelString;
    }

    /// <summary>
    /// Reads the player's guild level and appends level + 1 to the localized prefix. For example,
    /// level 3 shows the prefix followed by 4.
    /// </summary>
    private string Onxxx_NextLevelLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;

        long guildID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(guildID);

        long value = 0;
        guild.GetData((long)GUILD_ATTR.GUILD_LEVEL, out value);

        labelString = CSUtils.GetLocalString("CSG1_21__2") + (value + 1);
        return labelString;
    }

    private string Onxxx_RequireResourceLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;
        labelString = CSUtils.GetLocalString("CSG1_21__3");

        return labelString;
    }

    /// <summary>
    /// Required silver for the next level comes from the GLDEXP_EXP column of the GuildExp table,
    /// looked up with the guild's current level as the key, and is formatted as currency.
    /// </summary>
    private string Onxxx_RequireResourceValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;

        long guildID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(guildID);

        long level = 0;
        guild.GetData((long)GUILD_ATTR.GUILD_LEVEL, out level);

        long donation = 0;
        guild.GetData((long)GUILD_ATTR.GUILD_SILVER_ACCUMULATION, out donation);

        long max_exp = CSVDataParser.Instance.GetCSVIntData("GuildExp", "GLDEXP_EXP", level);
        labelString = CSUtils.Instance.GetString_Currency(max_exp);

        return labelString;
    }

    /// <summary>
    /// Produces no text (ScriptNameType.None) and only sets the button's state. Returns null if the
    /// control has no UIButton.
    /// </summary>
    private string Onxxx_UpgradeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string labelString = string.Empty;

        UIButton ui_btn = cgo.GetComponent<UIButton>();
        if (ui_btn == null)
            return null;

        long guildID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(guildID);

        long level = 0;
        guild.GetData((long)GUILD_ATTR.GUILD_LEVEL, out level);
        long donation = 0;
        guild.GetData((long)GUILD_ATTR.GUILD_SILVER_ACCUMULATION, out donation);

        long max_exp = CSVDataParser.Instance.GetCSVIntData("GuildExp", "GLDEXP_EXP", level);
        // Enables Upgrade when the accumulated silver is at least the requirement. For example,
        // with a requirement of 4000, 4000 enables the button and 3999 disables it.
        if (donation >= max_exp)
        {
            ui_btn.isEnabled = true;
        }
        else
        {
            ui_btn.isEnabled = false;
        }
        return labelString;
    }

    private string Onxxx_UpgradeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;

        labelString = CSUtils.GetLocalString("CSG1_21__4");
        return labelString;
    }

    private string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string labelString = string.Empty;

        labelString = CSUtils.GetLocalString("CSG1_21__5");
        return labelString;
    }

}
