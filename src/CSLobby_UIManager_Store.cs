/*
 * Lobby store panel with one wired button, which hides the g2_3_Store child instead of deleting
 * the panel.
 */
using UnityEngine;

public class CSLobby_UIManager_Store : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Logs at error level only in debug builds, as an initialisation trace.
        if (CSUtils.IsDebug())
            Debug.LogError("CSLobby_UIManager_Store InitUIManager");

        InitButtonHandler();
    }
    /// <summary>
    /// Build Button Handler
    /// </summary>
    protected void InitButtonHandler()
    {
		EventButtonAdder("g2_3_1_1_Btn", "OnTouch_g2_3_1_1_Btn");

    }
    protected void InitToggleHandler()
    {
    }
    void OnTouch_g2_3_1_1_Btn()
    {
        Transform tObj = GetUIGameObject("g2_3_Store");
        if (tObj != null)
            tObj.gameObject.SetActive(false);
		

    }
}
