/*
 * Drives a small popup with three mode entries, each with a localized label and a mask. Label and
 * mask callbacks are registered by control name at init. Each mask asks the g27_1 screen for its
 * current dungeon mode and stays visible when the entry's index is above that mode. Clicking an
 * entry passes its index to g27_1 and closes the popup; clicking the background only closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG27_2 : UIManager2
{
    #region Other Logic

    protected override void OnDestroy()
    {
        // Release from the base class is the only cleanup, since the popup keeps no state of its
        // own.
        Release();
    }
    #endregion

    #region init
    protected override void InitUIManager()
    {
        // Base initialization runs first, because the handler table filled below belongs to the
        // base class.
        base.InitUIManager();

        SpecialControlHandler.Add("g27_2_1_1_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_0_0_Label));
        SpecialControlHandler.Add("g27_2_1_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_1_0_Label));
        SpecialControlHandler.Add("g27_2_1_1_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_2_0_Label));

        SpecialControlHandler.Add("g27_2_1_1_0_1_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_0_1_Mask));
        SpecialControlHandler.Add("g27_2_1_1_1_1_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_1_1_Mask));
        SpecialControlHandler.Add("g27_2_1_1_2_1_Mask", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_2_1_1_2_1_Mask));

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g27_2_0_BG", "OnClick_BG");

        // The trailing number is the mode index passed to OnClick_DropDownList, so each button's
        // index must match the index its mask callback checks.
        EventButtonAdder("g27_2_1_1_0_TypeBtn", "OnClick_DropDownList", 0);
        EventButtonAdder("g27_2_1_1_1_TypeBtn", "OnClick_DropDownList", 1);
        EventButtonAdder("g27_2_1_1_2_TypeBtn", "OnClick_DropDownList", 2);
    }
    private void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    private void OnClick_DropDownList( long a_Index)
    {
        // The popup closes only when g27_1 is found; otherwise the click does nothing and the
        // popup stays open. This handler does not call IsOpenMode, so it passes the index on
        // whether or not the entry is masked.
        CSG27_1 ui = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");
        if(ui != null)
        {
            ui.ChangeMode(a_Index);

            TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
        }
    }

    private string Onxxx_g27_2_1_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string szText = CSUtils.GetLocalString("CSG27_2__1");

        return szText;
    }

    private string Onxxx_g27_2_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string szText = CSUtils.GetLocalString("CSG27_2__2");
        return szText;
    }

    private string Onxxx_g27_2_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string szText = CSUtils.GetLocalString("CSG27_2__3");
        return szText;
    }

    private string Onxxx_g27_2_1_1_0_1_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
       
        // The mask is hidden for open modes and shown for locked ones.
        cgo.SetActive(!IsOpenMode(0));

        return string.Empty;
    }

    private string Onxxx_g27_2_1_1_1_1_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
       
        cgo.SetActive(!IsOpenMode(1));

        return string.Empty;
    }

    private string Onxxx_g27_2_1_1_2_1_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
       
        cgo.SetActive(!IsOpenMode(2));

        return string.Empty;
    }

    /// <summary>
    /// Returns true when the mode index does not exceed g27_1's current dungeon mode. For example,
    /// with current mode 1, indexes 0 and 1 are open and index 2 is masked. When g27_1 is missing
    /// the result is false, so every mask shows.
    /// </summary>
    bool IsOpenMode(long mode)
    {
        bool isOpen = false;

        CSG27_1 ui = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");
        if (ui != null)
        {
            var dungeonMode = ui.GetCurrentDungeonMode();
            if( mode <= dungeonMode )
            {
                isOpen = true;
            }
        }

        return isOpen;
    }
    #endregion
}
