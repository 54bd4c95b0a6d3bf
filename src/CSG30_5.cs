/*
 * Shows a message naming a player over a background that flashes between two images. InitUI stores
 * the player id, refreshes the whole "g30_5" panel, and starts a coroutine that refreshes only the
 * background every 0.5 s, alternately passing 0 and 1. Onxxx_BG maps those two keyValue cases to
 * two image names. The coroutine runs until OnDisable stops it by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG30_5 : UIManager2
{
    /// <summary>
    /// Player named in the description; while it is 0 or below, the description is empty.
    /// </summary>
    long mUserID;

    public CSG30_5()
    {
    }

    public void OnDisable()
    {
        // Stopped by the same name used in InitUI, since the string form of StopCoroutine only
        // stops coroutines started by name.
        base.StopCoroutine("UpdateBG");
    }

    protected override void OnDestroy()
    {
        Release();
    }
    
    protected override void InitUIManager()
    {
        base.InitUIManager();
        SpecialControlHandler.Add("g30_5_0_0_0_Label", new ProcessSpecialControlFn(Onxxx_DescLabel));
        SpecialControlHandler.Add("g30_5_0_0_BG", new ProcessSpecialControlFn(Onxxx_BG));
    }

    
    //  Handlers
    //======================================================================
    string Onxxx_DescLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder value = new System.Text.StringBuilder();
        if (mUserID > 0)
        {
            // The player name and the second local string are each wrapped in the same colour tag,
            // and the first local string between them is left untinted.
            value.Append("[");
            value.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
            value.Append("]");
            value.Append(CSUsersInfo.Instance.GetPlayerName(mUserID));
            value.Append("[-]");
            value.Append(CSUtils.GetLocalString("CSG30_5__1"));
            value.Append("[");
            value.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
            value.Append("]");
            value.Append(CSUtils.GetLocalString("CSG30_5__2"));
            value.Append("[-]");
        }

        return value.ToString();
    }

    string Onxxx_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string value = string.Empty;
        // 0 and 1 select the two flashing images; any other value gives an empty image name.
        if (keyValue == 0)
        {
            value = "UI_1404";
        }
        else if (keyValue == 1)
        {
            value = "UI_1405";
        }

        return value;
    }

    IEnumerator UpdateBG()
    {
        bool isActive = false;
        while (true)
        {
            // Waits before the first send, so the first switch comes 0.5 s after start and passes
            // 0; a full cycle through both images takes 1 s.
            yield return new WaitForSeconds(0.5f);

            if (isActive)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_5", UIMessage.UI_UPDATE_IN_CHILDRENS
                    , 0, 1, "g30_5_0_0_BG");
            }
            else
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_5", UIMessage.UI_UPDATE_IN_CHILDRENS
                    , 0, 0, "g30_5_0_0_BG");
            }

            isActive = !isActive;
        }
    }

    public void InitUI(long id)
    {
        // The id must be stored before the refresh so that Onxxx_DescLabel reads the new player.
        mUserID = id;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_5", UIMessage.UI_UPDATE_IN_CHILDRENS
                , 0, 0, "g30_5");
        base.StartCoroutine("UpdateBG");
    }
}
