/*
 * Shows the time elapsed since the private dungeon start, refreshed every frame by a coroutine
 * that sends the elapsed milliseconds through the UI message system for the label's handler to
 * format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG22_6 : UIManager2
{
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
    }

    protected override void OnDestroy()
    {
        Release();

        StopCoroutine("UpdateElapsed");
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g22_6_0_0_Elapsed", Onxxx_g22_6_0_0_Elapsed);

        StartCoroutine("UpdateElapsed");
    }

    string Onxxx_g22_6_0_0_Elapsed
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        if (keyValue > 0)
        {
            // Example: 83250 ms is 83.25 s, added to DateTime's minimum value and formatted as
            // "01:23.25"; hours are not shown, and zero or negative values give an empty string.
            double sec = keyValue / 1000.0f;

            DateTime dt = new DateTime();

            DateTime dtTime = dt.AddSeconds(sec);

            str = string.Format("{0:mm:ss.ff}", dtTime);
        }

        return str;
    }

    IEnumerator UpdateElapsed()
    {
        while (true)
        {
            DateTime currentTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
            TimeSpan elapsedTime = currentTime.Subtract(LanvoTra.PlayerData.GuildManager.Instance.PDunStartTime);
            long totalMilli = (long)elapsedTime.TotalMilliseconds;

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_6", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
                        0, totalMilli, "g22_6_0_0_Elapsed");

            // Yielding null resumes on the next frame, and the loop only ends when OnDestroy stops
            // the coroutine.
            yield return null;
        }
    }
}
