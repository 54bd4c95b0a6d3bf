/*
 * Shows an upgrade window for one GuildSkill key passed as keyValue: the next level's cost from
 * row key + 1, the skill name, and the current and next level descriptions side by side.
 * Confirming sends a level-up request for the key and closes the window at once, and cancelling
 * only closes it.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvoTra.PlayerData;

public class CSG1_31 : UIManager2
{
    public CSG1_31()
    {

    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g1_31_1_0_0_Label", this.Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_31_1_2_PriceLabel", this.Onxxx_g1_31_1_2_PriceLabel);
        SpecialControlHandler.Add("g1_31_1_3_Label", this.Onxxx_g1_31_1_3_Label);
        SpecialControlHandler.Add("g1_31_1_4_DescLabel", this.Onxxx_g1_31_1_4_DescLabel);
        SpecialControlHandler.Add("g1_31_1_5_0_Label", this.Onxxx_UpgradeBtnLabel);
        SpecialControlHandler.Add("g1_31_1_6_0_Label", this.Onxxx_CancelBtnLabel);

        InitButtonHandler();
    }

    void InitButtonHandler()
    {
        EventButtonAdder("g1_31_1_6_Btn", "OnClick_CloseBtn");
        EventButtonAdder_ParamGameObject("g1_31_1_5_Btn", "OnClick_UpgradeBtn");
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //업그레이드
        val_All = CSUtils.GetLocalString("CSG1_31__1");

        return val_All;
    }

    string Onxxx_UpgradeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //길드 스킬 업그레이드
        val_All = CSUtils.GetLocalString("CSG1_31__2");

        return val_All;
    }

    string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        //취 소
        val_All = CSUtils.GetLocalString("CSG1_31__3");

        return val_All;
    }

    /// <summary>
    /// The cost is appended as a raw number without currency formatting; the gold color tag is
    /// inserted after the number, so it colors only the suffix that follows.
    /// </summary>
    string Onxxx_g1_31_1_2_PriceLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        if ( keyValue > 0 )
        {
            long gp = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_COST_VALUE", keyValue + 1);

            val_All += gp;
            val_All += "[" + CSReadOnly.COLOR_HEX_GOLD_BRIGHT + "]";

            //당
            val_All += CSUtils.GetLocalString("CSG1_31__4");
        }
		
        return val_All;
    }

    string Onxxx_g1_31_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        if (keyValue > 0)
        {
            val_All = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", keyValue);

            val_All += CSUtils.GetLocalString("CSG1_31__5");
        }

        return val_All;
    }

    /// <summary>
    /// Levels and descriptions come from rows key and key + 1. For key 3001 the text reads "Lv."
    /// plus row 3001's level, a dash line with its description, a blank line, then the same for row
    /// 3002.
    /// </summary>
    string Onxxx_g1_31_1_4_DescLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string val_All = string.Empty;

        if ( keyValue > 0 )
        {
            long lv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", keyValue);
            long nlv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", keyValue + 1);
            string desc = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue);
            string ndesc = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue + 1);

            val_All = "Lv." + lv;
            val_All += ("\n-" + desc);
            val_All += "\n\n";
            val_All += "Lv." + nlv;
            val_All += ("\n-" + ndesc);
        }


        return val_All;
    }

    void OnClick_CloseBtn()
    {
        OnBackButton();
    }

    /// <summary>
    /// The key is read from the button's UIContents, and the window closes right after sending the
    /// request, without waiting for a reply.
    /// </summary>
    void OnClick_UpgradeBtn(GameObject go)
    {
        UIContents content = go.GetComponent<UIContents>();
        long keyValue = content.GetKeyValue();

        GuildManager.Instance.ReqGuildBuilingLevelUp(keyValue);

        OnBackButton();
    }
}
