/*
 * Fills the dungeon result screen. Content callbacks read the dungeon type from each control's key
 * value and use it to hide the win or lose marker. They also set dash placeholders for the titles
 * and a localized name. The single confirm button receives the clicked GameObject, reads the key
 * value from its UIContents, and chooses which scene to load.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;


/// <summary>
/// 던전 승리 UI
/// </summary>
public class CSG1_14 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();  //--UIManager 해제
    }
    //-----------------------------------
	protected override void InitUIManager()
	{
        SpecialControlHandler.Add("g1_14_1_1_Win", Onxxx_g1_14_1_1_Win);
        SpecialControlHandler.Add("g1_14_1_2_Lose", Onxxx_g1_14_1_2_Lose);
        SpecialControlHandler.Add("g1_14_2_1_Title", Onxxx_g1_14_2_1_Title);
        SpecialControlHandler.Add("g1_14_3_1_Title", Onxxx_g1_14_3_1_Title);
        SpecialControlHandler.Add("g1_14_4_1_2_Name", Onxxx_g1_14_4_1_2_Name);

        InitButtonHandler();

    }

    #region ### Image And Text Resource ###
    string Onxxx_g1_14_1_1_Win(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        // In DEFENCE the win marker is deactivated, while every other type leaves it untouched.
        // Returning null with resultType None supplies no image or text.
        if (keyValue == (long)DUNGEON_TYPE.DEFENCE) // 디펜스에서는 WIN 항목을 비활성
        {
            cgo.SetActive(false);
        }
        return null;
    }

    string Onxxx_g1_14_1_2_Lose(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue == (long)DUNGEON_TYPE.BATTLE0) // 수련장에서는 패배 항목을 비활성
        {
            cgo.SetActive(false);
        }
        return null;
    }

    string Onxxx_g1_14_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // Both title callbacks return a literal dash as their text.
        return "-";
    }

    string Onxxx_g1_14_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return "-";
    }

    string Onxxx_g1_14_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG1_14__1");
    }
    #endregion

    #region ### Button Event Handler ###
    void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g1_14_4_1_Confirm", "OnClick_g1_14_4_1_Confirm");
    }

    void OnClick_g1_14_4_1_Confirm(GameObject go)
    {
        UIContents uc = go.GetComponent<UIContents>();
        Debug.LogWarning("<color=aqua> Clicked 입장. " + uc.GetKeyname() + " " + uc.GetKeyValue() + " </color>");

        // BATTLE0, or being in the agit whose ID equals the player's own guild ID, leads to the
        // guild area. Any other case goes to the lobby; for example, a non-BATTLE0 key while
        // CurAgitID differs from the player's guild ID goes to LOBBY.
        if (uc.GetKeyValue() == (long)DUNGEON_TYPE.BATTLE0 || LanvoTra.PlayerData.GuildManager.Instance.CurAgitID == CSPlayer.Instance.Get_GuildID_Me())
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
        }
        else
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY);
        } 
        
    }
    #endregion
}
