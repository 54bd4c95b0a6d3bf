/*
 * Shows the boss summon popup for the jewel dungeon and lets the player summon the raid boss when
 * their power is high enough. The nation index is always looked up from the Nation table's
 * NAT_INDEX column, keyed by the dungeon manager's JewelNationTID. The player's power is the FEVER
 * value of their reputation with that nation. The same 10000 threshold is checked twice: once when
 * the summon button is drawn, to disable it, and again on click, before the summon request is
 * sent.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

/// <summary>
/// Boss 소환 (보석 던전)
/// </summary>
public class CSG46_8 : UIManager2
{
    protected override void OnDestroy() { Release(); }


	/// <summary>
	/// Deselects the currently selected character object before the base class runs its back
	/// handling.
	/// </summary>
	public override void OnBackButton()
	{
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();

		base.OnBackButton();
	}


    /// <summary>
    /// Each registered control name is paired with a function that supplies its text or state.
    /// Button wiring follows, once these are in place.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g46_8_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_TitleLabel));
        SpecialControlHandler.Add("g46_8_1_2_0_Label", new ProcessSpecialControlFn(Onxxx_DescLabel));

        SpecialControlHandler.Add("g46_8_1_2_2_SummonBtn", new ProcessSpecialControlFn(Onxxx_SummonBtn));
        SpecialControlHandler.Add("g46_8_1_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_SummonBtnLabel));

        InitButtonHandler();
    }

    /// <summary>
    /// Handlers are named by string here, so renaming any of these methods means changing the
    /// matching string too.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g46_8_1_1_1_CloseBtn", "OnBackButton");
        EventButtonAdder("g46_8_1_2_2_SummonBtn", "OnClickSummonBtn");
        EventButtonAdder("g46_8_1_2_3_RewardBtn", "OnClicRewardInfoBtn");
    }

    /// <summary>
    /// If the player has no reputation for the nation, curPower stays 0 and the click does nothing.
    /// For example, 9999 silently fails. At 10000 the summon request goes out and the popup deletes
    /// itself by its own name, without waiting for a reply.
    /// </summary>
    void OnClickSummonBtn()
    {
        long zJewelNationUID = DungeonManager.Instance.JewelNationTID;
        long zlocalNationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
    
        // This threshold must stay equal to the one in Onxxx_SummonBtn, or the button's enabled
        // state will disagree with what a click actually does.
        int necessaryPower = 10000;
        int curPower = 0;
    
        var reputation = CSPlayer.Instance.GetPlayerNation().GetReputation(zlocalNationIndex);
        if(reputation != null)
        {
            curPower = (int)reputation.GetVarValue((int) Nation.Att.FEVER);
        }
    
        if(curPower >= necessaryPower)
        {
            TSingleton<CSGamePacket>.Instance.RequestSummonRaid(zlocalNationIndex);
            TSingleton<UIPrefabManager>.Instance.UIDelete(name);
        }
    }

    void OnClicRewardInfoBtn()
    {
        long zlocalNationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
        long bossTposID = DungeonManager.Instance.GetJewelRaidBossTposID(zlocalNationIndex);

        // A tpos id of 0 or less means there is no boss to show, so the click does nothing.
        if ( bossTposID > 0 )
        {
            CSG46_10 bossUi = (CSG46_10)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_10", true, false);
            bossUi.InitUI(bossTposID, 1);
        }
    }


    #region SpecialControlHandler
    //보스 이름
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string _s = string.Empty;
    
        long zlocalNationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
    
        // When the index is 0 or less the title stays empty. Otherwise the nation group name is
        // looked up with the same index and formatted into the localized pattern.
        if ( zlocalNationIndex > 0 )
        {
            string nationName = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", zlocalNationIndex);
            _s = CSUtils.GetLocalString("CSG46_8__1");

            _s = string.Format(_s, nationName);
        }

        return _s;
    }

    //보스 설명
    private string Onxxx_DescLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_8__2");
    }

    //파워 부족시 비활성화
    private string Onxxx_SummonBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        // Returns an empty string with no result type; the useful effect is disabling the button.
        // This method only ever turns the button off and never turns it back on.
        resultType = ScriptNameType.None;
        string _s = string.Empty;

        long zlocalNationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
        int necessaryPower = 10000;
        int curPower = 0;
    
        var reputation = CSPlayer.Instance.GetPlayerNation().GetReputation(zlocalNationIndex);
        if(reputation != null)
        {
            curPower = (int)reputation.GetVarValue((int) Nation.Att.FEVER);
        }
    
        if(curPower < necessaryPower)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
        }

        return _s;
    }

    //소환(소모 파워 포함)
    private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_8__3");
    }

    #endregion
}
