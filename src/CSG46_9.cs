/*
 * Shows the jewel dungeon revive popup. It offers to revive with the revive item or to leave the
 * dungeon. The labels and the confirm action all branch on how many revive items the player owns.
 * With none, the text changes and confirming opens the gold store instead of sending a revive.
 */
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// 보석던전 부활 팝업
/// </summary>
public class CSG46_9 : UIManager2
{
    protected override void OnDestroy() { Release(); }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g46_9_1_0_1_Label", new ProcessSpecialControlFn(Onxxx_g46_9_1_0_1_Label));
        SpecialControlHandler.Add("g46_9_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g46_9_1_1_0_Label));
        
        SpecialControlHandler.Add("g46_9_1_2_0_Label", new ProcessSpecialControlFn(Onxxx_g45_3_1_3_0_Label));
        SpecialControlHandler.Add("g46_9_1_3_0_Label", new ProcessSpecialControlFn(Onxxx_g45_3_1_4_0_Label));
    
        InitButtonHandler();
        // Runs after the handlers are registered, switching off input prevention for this popup.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    /// <summary>
    /// Left empty so the back button cannot dismiss the popup. Only Cancel or Confirm can close it.
    /// </summary>
    public override void OnBackButton()
    {
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g46_9_1_2_Btn", "OnClickCancel");
        EventButtonAdder("g46_9_1_3_Btn", "OnClickConfirm");
    }

    /// <summary>
    /// If the g45_1 purchase popup is open, its purchase is confirmed first. After that the revive
    /// item count decides the outcome: with at least one item, a revive is requested and the popup
    /// deletes itself; with zero, the gold store opens and this popup stays up.
    /// </summary>
    void OnClickConfirm()
    {
        //구매 팝업이 켜져 있는데 재화 부족이 발생했을 때 처리
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g45_1"))
        {
            UIManager2 parentUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g45_1");
            if (parentUI != null)
            {
                ((CSG45_1)parentUI).OnPurchaseConfirm();
            }
        }

        long reviveItemTID = CSReadOnly.DEF_ITEM_TID_REVIVE;
        long reviveItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(reviveItemTID);

        if ( reviveItemCount > 0 )
        {
            TSingleton<CSGamePacket>.Instance.RequestRevive();
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
        else
        {
            TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT, false);
        }
    }

    void OnClickCancel()
    {
        TSingleton<CSGamePacket>.Instance.RequestLeaveJewelDungeon(1); //	1:이탈
    }

    #region SpecialControlHandler
    //재화 부족
    private string Onxxx_g46_9_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string _s = string.Empty;

        _s = CSUtils.GetLocalString("CSG46_9__1");

        return _s;
    }

    //현재 보유 수량
    private string Onxxx_g46_9_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> Parm)
    {
        resultType = ScriptNameType.StringName;
        string _s = string.Empty;

        long bossCallItemTID = CSReadOnly.DEF_ITEM_TID_REVIVE;
        long bossCallItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(bossCallItemTID);

        // The count is formatted into the text only when the player holds at least one item;
        // otherwise a separate message with no number is shown.
        if ( bossCallItemCount > 0 )
        {
            _s = CSUtils.GetLocalString("CSG46_9__2");
            _s = string.Format(_s, bossCallItemCount);
        }
        else
        {
            _s = CSUtils.GetLocalString("CSG46_9__6");
        }

        return _s;
    }

    //이용 안함
    private string Onxxx_g45_3_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string _s = string.Empty;

        _s = CSUtils.GetLocalString("CSG46_9__3");

        return _s;
    }

    //구매 및 보상
    private string Onxxx_g45_3_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;
        string _s = string.Empty;

        long bossCallItemTID = CSReadOnly.DEF_ITEM_TID_REVIVE;
        long bossCallItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(bossCallItemTID);

        // Uses the same item-count test as OnClickConfirm, so the button text matches the action
        // the confirm button will take.
        if ( bossCallItemCount > 0 )
        {
            _s = CSUtils.GetLocalString("CSG46_9__4");
        }
        else
        {
            _s = CSUtils.GetLocalString("CSG46_9__5");
        }

        return _s;
    }
    #endregion
}
