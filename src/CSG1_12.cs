/*
 * Drives the battle HUD by registering callbacks, each keyed by a child control's name. Icon
 * callbacks supply fixed image names and label callbacks supply localized strings. The four
 * buttons are wired to target selection, attack, and two different exit routes. Each time a
 * message arrives, the exit button that does not apply to the current dungeon type is hidden.
 * InitUIManager sets up the callbacks and button bindings, and OnDestroy hands cleanup to Release.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;


/// <summary>
/// 1.1 전투UI
/// </summary>
public class CSG1_12 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();  //--UIManager 해제
    }
    //-----------------------------------
	protected override void InitUIManager()
	{
		// Each entry maps a control name to a callback that returns that control's content, with
		// resultType telling the caller whether the string is an image name or display text.
		SpecialControlHandler.Add("g1_12_1_1_1_Icon", Onxxx_g1_12_1_1_1_Icon);
		SpecialControlHandler.Add("g1_12_1_1_2_Label", Onxxx_g1_12_1_1_2_Label);
        SpecialControlHandler.Add("g1_12_3_1_1_Icon", Onxxx_g1_12_3_1_1_Icon);
        SpecialControlHandler.Add("g1_12_3_1_2_Label", Onxxx_g1_12_3_1_2_Label);
        SpecialControlHandler.Add("g1_12_3_2_1_Icon", Onxxx_g1_12_3_2_1_Icon);
        SpecialControlHandler.Add("g1_12_3_2_2_Label", Onxxx_g1_12_3_2_2_Label);

        InitButtonHandler();
	}

    private void InitButtonHandler()
    {
        // Each handler is given as a method-name string, so the string must exactly match a method
        // declared below.
        EventButtonAdder("g1_12_1_1_Exit", "OnClick_g1_12_1_1_Exit"); 
        EventButtonAdder("g1_12_1_2_Exit", "OnClick_g1_12_1_2_Exit"); 
        EventButtonAdder("g1_12_3_1_Select", "OnClick_g1_12_3_1_Select");
        EventButtonAdder("g1_12_3_2_Attack", "OnClick_g1_12_3_2_Attack");
    }


    #region ### Cover Function###

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// The base message handling runs first. The exit buttons are adjusted afterwards, so the
		// hidden state is reapplied on every message.
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
        // 수련장 던전에서 나가기 버튼 비활성화
        DUNGEON_TYPE dt = DungeonManager.Instance.GetCurDungeonType();
        // For BATTLE0 only the dungeon-exit button is hidden, and for GUILD only the agit-leave
        // button. DEFENCE and every other type leave both buttons as they are.
        switch (dt)
        {
            case DUNGEON_TYPE.BATTLE0: // 수련장
                this.transform.Find("g1_12_1_TopUI/g1_12_1_1_Exit").gameObject.SetActive(false);
                break;
            case DUNGEON_TYPE.DEFENCE: // 디펜트 
                break;
            case DUNGEON_TYPE.GUILD: // 길드 전투
                this.transform.Find("g1_12_1_TopUI/g1_12_1_2_Exit").gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
    #endregion

    #region ### Button Handler ###
    void OnClick_g1_12_3_1_Select()
    {
        CSCharacterObjectInfoManager.Instance.SelectNearestObject();
    }

    void OnClick_g1_12_3_2_Attack()
    {
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }

    void OnClick_g1_12_1_1_Exit()
    {
        // The two exit buttons take different routes: this one asks DungeonManager to leave the
        // dungeon, while the other leaves the guild agit with the ToLobby option.
        DungeonManager.Instance.RequestExitDungeon(); 
    }

    void OnClick_g1_12_1_2_Exit()
    {
        LanvoTra.PlayerData.GuildManager.Instance.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
    }
    #endregion

    #region ### Special Control ###
    string Onxxx_g1_12_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        // Icon and label callbacks ignore all of their arguments, so their content is the same
        // whatever key or parameters are passed.
        return "UI_1052";
    }

    string Onxxx_g1_12_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_12__1");
    }

    string Onxxx_g1_12_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return "UI_172";
    }

    string Onxxx_g1_12_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_12__2");
    }

    string Onxxx_g1_12_3_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return "UI_1150";
    }

    string Onxxx_g1_12_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_12__3");
    }

    #endregion
}
