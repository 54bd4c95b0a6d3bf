/*
 * Drives a tactics screen with three parts: a scrollable list of tactic items, three bags of three
 * positions each, and a bottom panel for buying the selected tactic with silver or with pieces.
 * InitUIManager registers one handler per named control, and the UI framework calls these back
 * with a key name, a key value and a parameter list whenever a SendMsg update message reaches the
 * control. Clicks, toggles, slider moves and drag-drops either change the fields here or send
 * packet requests. The bottom panel is then redrawn from the shared fields mSelectTID, mMaxAmount,
 * mUseAmount, mIsItemConsumeMode and mIsTouchBtn. Amounts must be recomputed before each
 * bottom-panel refresh, and InitUIManager must run before InitUI, because InitUI relies on the
 * handlers and cached controls it sets up.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// Overrides the CSHUDController hooks for setup, grid filling, grid toggles and destruction. The
/// rest of the behaviour is reached by method name through the button, toggle, slider and drag-drop
/// registrations.
/// </summary>
public class CSG45_1 : CSHUDController
{
    /// <summary>
    /// List filter. 0 shows every usable tactic item; 1 keeps only those the player's nation
    /// returns from GetItemByID. Set by OnChangeListFilter.
    /// </summary>
    private System.Int64 mListFilter;
    /// <summary>
    /// Item TID of the tactic chosen for purchase. 0 (or less) means nothing is selected, and every
    /// bottom-panel handler then shows blank text or a disabled state.
    /// </summary>
    private System.Int64 mSelectTID;

    /// <summary>
    /// List grid cached by UpdateTacticsList. UpdateSelectTactics uses it to move the selection
    /// highlight without rebuilding the list.
    /// </summary>
    private UIReuseGrid mTacticsGrid;
    private UIButton mBuyButton;
    private UISlider mBuyAmountSlider;

    /// <summary>
    /// How many units can be afforded: owned amount divided by unit cost with integer division, so
    /// 1000 silver at 300 each gives 3.
    /// </summary>
    private System.Int64 mMaxAmount;
    /// <summary>
    /// Units chosen for purchase. Kept between 0 and mMaxAmount by the up/down buttons and by the
    /// slider floor calculation.
    /// </summary>
    private System.Int64 mUseAmount;

    /// <summary>
    /// When true, OnChangeUseAmount keeps mUseAmount and moves the slider to match it, instead of
    /// deriving mUseAmount from the slider position. Set around refreshes that change the count in
    /// code.
    /// </summary>
    private bool mIsTouchBtn;
    /// <summary>
    /// Payment mode. false pays with silver and ITEM_TACTICS_SILVER; true pays with the piece item
    /// named by ITEM_TACTICS_PIECE_TYPE and the count ITEM_TACTICS_PIECE_COUNT. Flipped by
    /// OnClickChangeBtn.
    /// </summary>
    private bool mIsItemConsumeMode;
    
    /// <summary>
    /// One running long-press repeat coroutine per up/down button object. OnPressEvent overwrites
    /// the entry on each new press.
    /// </summary>
    private Dictionary<GameObject, Coroutine> mLongPressCoroutine = new Dictionary<GameObject, Coroutine>();
    
    /// <summary>
    /// Stops every stored long-press coroutine before Release, so no repeat loop keeps invoking
    /// button clicks on a destroyed screen.
    /// </summary>
    protected override void OnDestroy()
    {
        foreach (Coroutine coroutine in mLongPressCoroutine.Values)
        {
            StopCoroutine(coroutine);
        }
        mLongPressCoroutine.Clear();
        
        Release();
    }

    /// <summary>
    /// Registers the content handlers by control name, then the button, toggle and event wiring,
    /// then caches the buy button and slider. The slider and buy-button handlers later use those
    /// cached references directly.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager ();

        // Static labels resolve localized strings. The list-cell handlers below receive the item
        // TID as keyValue.
        SpecialControlHandler.Add("g45_1_1_1_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_TitleLabel));

        SpecialControlHandler.Add("g45_1_1_2_1_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_0_1_Label));

        SpecialControlHandler.Add("g45_1_1_2_1_1_0_0_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_1_0_0_0_1_Icon));
        SpecialControlHandler.Add("g45_1_1_2_1_1_0_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_1_0_0_0_2_Name));
        SpecialControlHandler.Add("g45_1_1_2_1_1_0_0_0_3_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_1_0_0_0_3_Amount));
        SpecialControlHandler.Add("g45_1_1_2_1_1_0_0_0_4_FG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_1_0_0_0_4_FG));
        SpecialControlHandler.Add("g45_1_1_2_1_1_0_0_0_5_Col", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_1_1_0_0_0_5_Col));


        // The same label handler serves all three bag headers, because it only formats the bag
        // number it receives as keyValue.
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_1_1_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_1_1_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_1_1_Label));

        // Nine background, icon and amount controls per kind: the middle digit picks bag 0–2 and
        // the next-but-one picks position 0–2. Each wrapper forwards to a group method with
        // position 1, 2 or 3.
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_0_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_1_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_2_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_2_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_0_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_1_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_2_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_2_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_0_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_1_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_2_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_2_0_BG));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_0_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_1_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_2_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_0_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_1_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_2_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_0_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_1_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_2_2_Icon));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_0_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_0_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_1_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_1_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_0_2_2_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_0_2_2_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_0_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_0_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_1_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_1_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_1_2_2_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_1_2_2_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_0_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_0_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_1_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_1_4_Amount));
        SpecialControlHandler.Add("g45_1_1_2_0_0_2_2_2_4_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_0_2_2_2_4_Amount));

        // Bottom-panel controls. All of these read the selection and amount fields rather than
        // their key value.
        SpecialControlHandler.Add("g45_1_1_2_0_2_2_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_2_0_2_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_2_2_1_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_2_1_Desc));
        SpecialControlHandler.Add("g45_1_1_2_0_2_3_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_3_1_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_2_3_2_Sprite", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_3_2_Sprite));
        SpecialControlHandler.Add("g45_1_1_2_0_2_3_3_Price", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_3_3_Price));
        SpecialControlHandler.Add("g45_1_1_2_0_2_3_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_3_4_0_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_2_4_0_Slider", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_4_0_Slider));
        SpecialControlHandler.Add("g45_1_1_2_0_2_4_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_4_0_2_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_2_5_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_5_Label));
        SpecialControlHandler.Add("g45_1_1_2_0_2_6_BuyBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_6_BuyBtn));
        SpecialControlHandler.Add("g45_1_1_2_0_2_6_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g45_1_1_2_0_2_6_0_Label));

        InitButtonHandler ();
        InitToggleHandler ();
        InitEventHandler ();

        // Cached so OnChangeUseAmount and the buy-button handler can change its enabled state and
        // alpha.
        GameObject buyBtnObj = GetGameObject("g45_1_1_2_0_2_6_BuyBtn");
        if (buyBtnObj != null)
        {
            mBuyButton = buyBtnObj.GetComponent<UIButton>();
        }

        // Cached so the slider handler can set its value and toggle the colliders on its
        // background and thumb.
        GameObject buySliderObj = GetGameObject("g45_1_1_2_0_2_4_0_Slider");
        if (buySliderObj != null)
        {
            mBuyAmountSlider = buySliderObj.GetComponent<UISlider>();
        }
    }

    /// <summary>
    /// Wires buttons by method name. The list cell and the nine bag cells use the
    /// GameObject-parameter form, so their handlers can read UIContents from the clicked object.
    /// </summary>
    void InitButtonHandler()
    {
        EventButtonAdder("g45_1_1_3_1_ExitBtn", "OnBackButton");
        
        EventButtonAdder_ParamGameObject("g45_1_1_2_1_1_0_0_0_5_Col", "OnClickTacticsList");

        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_0_2_0_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_0_2_1_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_0_2_2_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_1_2_0_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_1_2_1_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_1_2_2_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_2_2_0_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_2_2_1_0_BG", "OnClickTactics");
        EventButtonAdder_ParamGameObject("g45_1_1_2_0_0_2_2_2_0_BG", "OnClickTactics");

        // The change button swaps between silver and piece payment. UpBtn and DownBtn step
        // mUseAmount and are also driven by the long-press repeat.
        EventButtonAdder("g45_1_1_2_0_2_3_4_ChangeBtn", "OnClickChangeBtn");
        EventButtonAdder("g45_1_1_2_0_2_6_BuyBtn", "OnClickBuyBtn");

        EventButtonAdder("g45_1_1_2_0_2_4_2_UpBtn", "OnClick_UpBtn");
        EventButtonAdder("g45_1_1_2_0_2_4_1_DownBtn", "OnClick_DownBtn");
    }

    /// <summary>
    /// Connects the slider change event, press and release on the up/down buttons for long-press
    /// repeat, and the drag-drop callbacks. The list cell is only a drop target, while every bag
    /// cell can start a drag and accept a drop.
    /// </summary>
    protected void InitEventHandler()
    {
        AddSliderEvent("g45_1_1_2_0_2_4_0_Slider", "OnChangeUseAmount");

        AddPressEvent("g45_1_1_2_0_2_4_2_UpBtn", "OnPressEvent");
        AddReleaseEvent("g45_1_1_2_0_2_4_2_UpBtn", "OnReleaseEvent");
        AddPressEvent("g45_1_1_2_0_2_4_1_DownBtn", "OnPressEvent");
        AddReleaseEvent("g45_1_1_2_0_2_4_1_DownBtn", "OnReleaseEvent");

        GameObject go = GetGameObject("g45_1_1_2_1_1_0_0_0_5_Col");
        // The list cell is registered as a drop target too, so dropping a bag tactic onto the list
        // reaches OnDropItem's removal branch.
        if (go)
        {
            UIReuseDragDropItem uICtr = go.GetComponent<UIReuseDragDropItem>();
            if (uICtr)
            {
                uICtr.SetTarget(this);
                uICtr.SetDropFn("OnDropItem");
            }
        }

        go = GetGameObject("g45_1_1_2_0_0_BagList");
        if (go)
        {
            UIReuseDragDropItem[] uIArr = go.GetComponentsInChildren<UIReuseDragDropItem>();
            for (int i = 0; i < uIArr.Length; ++i)
            {
                uIArr[i].SetTarget(this);
                uIArr[i].SetDragStartFn("OnDragStartItem");
                uIArr[i].SetDropFn("OnDropItem");
            }
        }
    }

    /// <summary>
    /// The list filter toggle passes 0. The three bag toggles pass 0, 1 and 2, but OnChangeBagUse
    /// takes the bag number from the toggle's UIContents instead.
    /// </summary>
    void InitToggleHandler()
    {
        EventToggleAdder("g45_1_1_2_1_0_0_Toggle", "OnChangeListFilter", 0);

        EventToggleAdder("g45_1_1_2_0_0_0_3_Toggle", "OnChangeBagUse", 0);
        EventToggleAdder("g45_1_1_2_0_0_1_3_Toggle", "OnChangeBagUse", 1);
        EventToggleAdder("g45_1_1_2_0_0_2_3_Toggle", "OnChangeBagUse", 2);
    }

    /// <summary>
    /// Runs only for interactable cells, which Onxxx_TacticsSlot_BGGroup enables when the position
    /// holds an item with a positive amount. It reads the 1-based bag number from the key value and
    /// the 1-based position from parameter 0, then resolves the stored item UID to its TID.
    /// </summary>
    public void OnDragStartItem(GameObject dragObj)
    {
        if (dragObj)
        {
            UIReuseDragDropItem uICtr = dragObj.GetComponent<UIReuseDragDropItem>();
            if (uICtr)
            {
                if (uICtr.interactable == true)
                {                
                    UIContents uIContents = dragObj.GetComponent<UIContents>();
                    
                    long slotIndex = uIContents.GetKeyValue();
                    long tacticsIndex = uIContents.GetParam(0);

                    long itemUID = 0;

                    CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(slotIndex - 1);
                    if (csTactSlot != null)
                    {
                        // The enum member is found by name; position 2 gives
                        // "_FIN_PC_TACTICS_SLOT_2".
                        string varName = "FIN_PC_TACTICS_SLOT_" + tacticsIndex.ToString();
                        ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

                        long tactics = csTactSlot.GetVarValue((int)varEnum);
                        if (tactics > 0)
                        {
                            itemUID = CSItemBasicInfo.Instance.GetItemTID(tactics);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles every drop. The dragged object is either a list cell (key name 1, key value = item
    /// TID) or a bag cell (key name 2, key value = 1-based bag, parameter 0 = 1-based position).
    /// Both indexes are made 0-based and the item UIDs on each side are resolved. Fields left at -1
    /// mark "no bag position" or "no item".
    /// </summary>
    public void OnDropItem(GameObject dropItem, GameObject surface)
    {
        UIContents dragUIContents = dropItem.GetComponent<UIContents>();
        UIContents surfaceUIContents = surface.GetComponent<UIContents>();

        long dragSlotIndex = -1;
        long dragTacticsIndex = -1;
        long dragUID = -1;
        long surfaceSlotIndex = -1;
        long surfaceTacticsIndex = -1;
        long surfaceUID = -1;

        long keyVar = dragUIContents.GetKeyname();
        // A list item has no bag position, so dragSlotIndex stays -1 and only the owned item's UID
        // is looked up.
        if (keyVar == 1)
        {
            long tid = dragUIContents.GetKeyValue();
            ItemComponent itemComp = CSPlayer.Instance.GetPlayerNation().GetItemByID(tid);
            if (itemComp != null)
            {
                dragUID = itemComp.GetItemUID();
            }
        }
        else if (keyVar == 2)
        {
            dragSlotIndex = dragUIContents.GetKeyValue();
            dragTacticsIndex = dragUIContents.GetParam(0);

            CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(dragSlotIndex - 1);
            if (csTactSlot != null)
            {
                string varName = "FIN_PC_TACTICS_SLOT_" + dragTacticsIndex.ToString();
                ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

                dragUID = csTactSlot.GetVarValue((int)varEnum);
            }

            // Converted to 0-based only after the enum lookup, which needs the 1-based position in
            // its name.
            dragSlotIndex -= 1;
            dragTacticsIndex -= 1;
        }

        // The surface is read as a bag cell whether or not it is one. The name check below decides
        // whether those values are used for a placement.
        surfaceSlotIndex = surfaceUIContents.GetKeyValue();
        surfaceTacticsIndex = surfaceUIContents.GetParam(0);

        CSTactSlot surfaceTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(surfaceSlotIndex - 1);
        if (surfaceTactSlot != null)
        {
            string varName = "FIN_PC_TACTICS_SLOT_" + surfaceTacticsIndex.ToString();
            ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

            surfaceUID = surfaceTactSlot.GetVarValue((int)varEnum);
        }

        surfaceSlotIndex -= 1;
        surfaceTacticsIndex -= 1;

        UIReuseDragDropItem surfaceReuseItem = surface.GetComponent<UIReuseDragDropItem>();
        // Placement branch: only objects under the bag area with a drag-drop component qualify, so
        // list cells and backgrounds fall through to the removal branch. Dropping an item onto the
        // position that already holds the same UID does nothing.
        if (surface.name.Contains("g45_1_1_2_0_0") && surfaceReuseItem != null)
        {
            if (dragUID == surfaceUID)
            {
                return;
            }

            // When the item comes from the list or another bag, the target bag is scanned across
            // its three positions. A position already holding the same UID is emptied first, so a
            // bag never ends up with one item in two positions.
            if (dragSlotIndex != surfaceSlotIndex)
            {
                CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(surfaceSlotIndex);
                if (csTactSlot != null)
                {
                    for (int tacIndex = 0; tacIndex < 3; ++tacIndex)
                    {
                        string varName = "_FIN_PC_TACTICS_SLOT_" + (tacIndex + 1);
                        ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>(varName);

                        long tactics = csTactSlot.GetVarValue((int)varEnum);
                        if (dragUID == tactics)
                        {
                            TSingleton<CSGamePacket>.Instance.RequestExtractTacticsOnSlot(surfaceSlotIndex, tacIndex, tactics);
                            break;
                        }
                    }
                }
            }

            // Swap sequence, for example bag 1 position 2 holding UID 500 dropped on bag 1
            // position 3 holding UID 700: extract (0,1,500), extract (0,2,700), place (0,2,500),
            // then place (0,1,700). The second placement only happens when both sides were
            // occupied bag positions.
            if (dragSlotIndex >= 0 && dragUID > 0)
            {
                TSingleton<CSGamePacket>.Instance.RequestExtractTacticsOnSlot(dragSlotIndex, dragTacticsIndex, dragUID);
            }

            if (surfaceSlotIndex >= 0 && surfaceUID > 0)
            {
                TSingleton<CSGamePacket>.Instance.RequestExtractTacticsOnSlot(surfaceSlotIndex, surfaceTacticsIndex, surfaceUID);
            }

            TSingleton<CSGamePacket>.Instance.RequestPositionTacticsOnSlot(surfaceSlotIndex, surfaceTacticsIndex, dragUID);
            if ((dragSlotIndex >= 0 && dragUID > 0) && (surfaceSlotIndex >= 0 && surfaceUID > 0))
            {
                TSingleton<CSGamePacket>.Instance.RequestPositionTacticsOnSlot(dragSlotIndex, dragTacticsIndex, surfaceUID);
            }

            // Requested after the extract and position requests so the UI update is asked for once
            // all changes have been sent.
            TSingleton<CSGamePacket>.Instance.RequestUpdateTacticsUI();
        }

        // Removal branch: a bag tactic dropped on the list background, a list cell or the screen
        // background is extracted from its position and leaves that position empty.
        if (keyVar == 2 )
        {
            if (surface.name == "g45_1_1_2_1_1_1_ListBG" ||
                surface.name == "g45_1_1_2_1_1_0_0_0_5_Col" ||
                surface.name == "g45_1_0_BG")
            {
                if (dragSlotIndex >= 0 && dragUID > 0)
                {
                    TSingleton<CSGamePacket>.Instance.RequestExtractTacticsOnSlot(dragSlotIndex, dragTacticsIndex, dragUID);
                }

                TSingleton<CSGamePacket>.Instance.RequestUpdateTacticsUI();
            }
        }
    }

    /// <summary>
    /// Builds an EventDelegate to the named method with one GameObject parameter bound to the
    /// slider's own object, and adds it to UISlider.onChange. The target method must take exactly
    /// one GameObject.
    /// </summary>
    void AddSliderEvent(string obj, string func)
    {
        UnityEngine.Transform trans;
        if (GetUIGameObject(obj, out trans))
        {
            EventDelegate sliderChangeEventDelegate = new EventDelegate(this, func);
            
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = trans.gameObject;
            param.expectedType = typeof(GameObject);
            
            sliderChangeEventDelegate.parameters[0] = param;
            
            EventDelegate.Add(trans.GetComponent<UISlider>().onChange, sliderChangeEventDelegate);
        }
    }

    /// <summary>
    /// Turns a slider move into a unit count and snaps the slider to it. For example, with
    /// mMaxAmount 7 and the slider at 0.5, floor(3.5) = 3 and the slider is reset to 3/7. While
    /// mIsTouchBtn is true the count is kept and only the slider position follows it.
    /// </summary>
    void OnChangeUseAmount(GameObject go)
    {
        if (go != null)
        {
            UISlider slider = go.GetComponent<UISlider>();
            if (slider)
            {
                if (mMaxAmount > 0)
                {
                    if (!mIsTouchBtn)
                    {
                        mUseAmount = Mathf.FloorToInt(mMaxAmount * slider.value);
                    }

                    slider.value = (float)mUseAmount / mMaxAmount;

                    // Refreshes only the price and the "used/max" label. The buy button is then
                    // enabled at full alpha for a positive count, or set to half alpha and
                    // disabled for zero.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g45_1_1_2_0_2_3_3_Price");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g45_1_1_2_0_2_4_0_2_Label");
                    if (mBuyButton != null)
                    {
                        if (mUseAmount > 0)
                        {
                            TSingleton<CSUtilManager>.Instance.SetButtonState(mBuyButton.gameObject, 1.0f, true);
                        }
                        else
                        {
                            TSingleton<CSUtilManager>.Instance.SetButtonState(mBuyButton.gameObject, 0.5f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a UIEventTrigger when one is missing, then binds the named method to its onRelease with
    /// the button's own GameObject as the argument. The component is fetched again after the add,
    /// so the newly added one is used.
    /// </summary>
    void AddReleaseEvent(string obj, string func)
    {
        UnityEngine.Transform trans;
        if (GetUIGameObject(obj, out trans))
        {
            GameObject go = trans.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }

            EventDelegate onReleaseEventDelegate = new EventDelegate(this, func);
            
            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = trans.gameObject;
            param.expectedType = typeof(GameObject);
            
            onReleaseEventDelegate.parameters[0] = param;
            
            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onRelease, onReleaseEventDelegate);
        }
    }

    /// <summary>
    /// Ends the long-press repeat for this button. Objects without a UIButton are ignored, matching
    /// OnPressEvent, which never started a coroutine for them.
    /// </summary>
    void OnReleaseEvent(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
        {
            return;
        }
        
        if (mLongPressCoroutine.ContainsKey(go) == true)
        {
            Coroutine coroutine = mLongPressCoroutine[go];
            StopCoroutine(coroutine);
        }
    }

    /// <summary>
    /// Same setup as AddReleaseEvent but bound to onPress. Together the two start and stop
    /// ButtonLongPress for the up and down buttons.
    /// </summary>
    void AddPressEvent(string obj, string func)
    {
        UnityEngine.Transform trans;
        if (GetUIGameObject(obj, out trans))
        {
            GameObject go = trans.gameObject;
            UIEventTrigger eventTrigger = go.GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
            {
                go.AddComponent<UIEventTrigger>();
            }
            
            EventDelegate onPressEventDelegate = new EventDelegate(this, func);

            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.obj = trans.gameObject;
            param.expectedType = typeof(GameObject);

            onPressEventDelegate.parameters[0] = param;

            EventDelegate.Add(trans.GetComponent<UIEventTrigger>().onPress, onPressEventDelegate);
        }
    }
    
    void OnPressEvent(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button == null)
        {
            return;
        }
        
        // Started by name so the GameObject can be passed in. The returned handle is stored so
        // OnReleaseEvent and OnDestroy can stop it.
        Coroutine coroutine = StartCoroutine("ButtonLongPress", go);
        mLongPressCoroutine[go] = coroutine;
    }

    /// <summary>
    /// After a 0.5-second hold, fires the button's onClick handlers over and over with a tiny wait
    /// between calls. In practice that is about once per frame, since WaitForSeconds resumes no
    /// sooner than the next frame. The loop only ends when the coroutine is stopped from outside.
    /// </summary>
    private IEnumerator ButtonLongPress(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        
        yield return new WaitForSeconds(0.5f);

        if (button != null)
        {
            WaitForSeconds wait = new WaitForSeconds(0.001f);
            while (true)
            {
                EventDelegate.Execute(button.onClick);
                yield return wait;
            }
        }
        
        yield return null;
    }
    
    /// <summary>
    /// For the bag list grid, adds one row per tact slot. Each row's key value is its 1-based
    /// number (i + 1), which the slot handlers later turn back into an index with "- 1". VarName 2
    /// matches the key name OnDropItem treats as a bag cell.
    /// </summary>
    public override void UpdateGridControls (GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls (a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g45_1_1_2_0_0_SlotList" && a_GridBuilder != null)
        {
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> slotList = CSPlayer.Instance.GetPlayerNation().GetTactSlotList();
            
            for (int i=0; i<slotList.Count; ++i)
            {
                LanvoTra.SortingData2 val = new LanvoTra.SortingData2();
                val.KeyValue = i + 1;
                val.VarName = 2;
                    
                a_GridBuilder.AddData(i, val);
            }
            
            a_GridBuilder.AddMakeTable(this, false);
        }
    }
    
    /// <summary>
    /// A bag row in the bag list grid that is switched on requests that bag as the active one. Its
    /// 1-based key value is converted to a 0-based index. Toggles switched off send nothing.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid (int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid (a_Param, a_GO);
        
        if (a_GO == null)
        {
            return;
        }

        NGUIGridBuilder gridBuilder = a_GO.GetComponentInParent<NGUIGridBuilder>();
        if (gridBuilder == null)
        {
            return;
        }
        
        UIToggle uitoggle = a_GO.GetComponent<UIToggle>();
        if (uitoggle == null)
        {
            return;
        }

        if (gridBuilder.name == "g45_1_1_2_0_0_SlotList"
            && uitoggle.value == true)
        {
            UIContents uIContents = a_GO.GetComponent<UIContents>();
            long index = uIContents.GetKeyValue() - 1;

            TSingleton<CSGamePacket>.Instance.RequestUseTacticsBag(index);
        }
    }
    
    /// <summary>
    /// Selects a tactic from the list. Clicking the already selected item, or a cell with no TID,
    /// changes nothing, so the chosen count is not reset.
    /// </summary>
    void OnClickTacticsList(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long tid = uiContents.GetKeyValue();

        if (mSelectTID == tid)
        {
            return;
        }

        if (tid <= 0)
        {
            return;
        }

        UpdateSelectTactics(tid);
    }
    
    /// <summary>
    /// Selects the tactic held in a bag position. The position's stored item UID is turned into a
    /// TID, and an empty position (UID 0) leaves tid at 0 and is ignored.
    /// </summary>
    void OnClickTactics(GameObject go)
    {
        UIContents uIContents = go.GetComponent<UIContents>();
        long slotIndex = uIContents.GetKeyValue();
        long tacticsIndex = uIContents.GetParam(0);

        long tid = 0;

        CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(slotIndex - 1);
        if (csTactSlot != null)
        {
            string varName = "FIN_PC_TACTICS_SLOT_" + tacticsIndex.ToString();
            ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

            long tactics = csTactSlot.GetVarValue((int)varEnum);
            if (tactics > 0)
            {
                tid = CSItemBasicInfo.Instance.GetItemTID(tactics);
            }
        }

        if (mSelectTID == tid)
        {
            return;
        }

        if (tid <= 0)
        {
            return;
        }

        UpdateSelectTactics(tid);
    }

    /// <summary>
    /// Selects a TID for purchase and computes the affordable maximum for the current payment mode.
    /// For example, 12 pieces owned at 5 per unit gives mMaxAmount 2, and mUseAmount starts at 1.
    /// With nothing affordable, mUseAmount is 0.
    /// </summary>
    void UpdateSelectTactics(long itemTID)
    {
        mSelectTID = itemTID;

        bool oldIsTouchBtn = mIsTouchBtn;
        long ownAmount = 0;
        long consumeAmount = 0;
        // Piece mode counts how many of the piece item the player owns. Silver mode uses the
        // player's silver balance.
        if (mIsItemConsumeMode)
        {
            long pieceTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
            ownAmount = CSItemBasicInfo.Instance.GetItemAmountTID(pieceTID);
            consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_COUNT", mSelectTID);
        }
        else
        {
            ownAmount = CSPlayer.Instance.GetMySilver();
            consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_SILVER", mSelectTID);
        }

        mMaxAmount = ownAmount / consumeAmount;
        if (mMaxAmount > 0)
        {
            // mIsTouchBtn stays true while the bottom panel is redrawn, so any slider change event
            // during that refresh keeps mUseAmount at 1 instead of recomputing it from the old
            // slider position. The previous value is restored at the end.
            mIsTouchBtn = true;
            mUseAmount = 1;
        }
        else
        {
            mUseAmount = 0;
        }

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g45_1_1_2_0_2_Bottom");

        // Moves the highlight in place: the selected row gets parameter 1 and every other row gets
        // -1. The FG handler shows its sprite only when that first parameter is 1.
        if (mTacticsGrid != null)
        {
            List<IReuseCellData> listTacticsCell = mTacticsGrid.DataList;
            if (listTacticsCell != null)
            {
                for (int i=0; i<listTacticsCell.Count; ++i)
                {
                    UIReuseContentsData contentsData = (UIReuseContentsData)listTacticsCell[i];
                    long keyValue = contentsData.GetKeyValue();
                    if (keyValue == itemTID)
                    {
                        contentsData.SetParam(1, 0);
                    }
                    else
                    {
                        contentsData.SetParam(-1, 0);
                    }
                }
            }

            mTacticsGrid.UpdateAllCellData();
        }

        mIsTouchBtn = oldIsTouchBtn;
    }

    /// <summary>
    /// Flips the payment mode. With no selection, the bottom panel is simply reset through
    /// RefreshBottomUI. Otherwise the maximum is recomputed with the new costs and the count
    /// restarts at 1, or at 0 when nothing is affordable.
    /// </summary>
    void OnClickChangeBtn()
    {
        mIsItemConsumeMode = !mIsItemConsumeMode;

        if (mSelectTID <= 0)
        {
            RefreshBottomUI();
        }
        else
        {
            bool oldIsTouchBtn = mIsTouchBtn;
            long ownAmount = 0;
            long consumeAmount = 0;
            if (mIsItemConsumeMode)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
                ownAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_COUNT", mSelectTID);
            }
            else
            {
                ownAmount = CSPlayer.Instance.GetMySilver();
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_SILVER", mSelectTID);
            }
            
            mMaxAmount = ownAmount / consumeAmount;
            if (mMaxAmount > 0)
            {
                mIsTouchBtn = true;
                mUseAmount = 1;
            }
            else
            {
                mUseAmount = 0;
            }
            
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g45_1_1_2_0_2_Bottom");
            
            mIsTouchBtn = oldIsTouchBtn;
        }
    }

    /// <summary>
    /// Checks the purchase, then either opens the confirmation view or buys directly. With nothing
    /// affordable it shows the lack message for the current mode and stops; the piece message gets
    /// the piece TID twice as its parameters.
    /// </summary>
    void OnClickBuyBtn()
    {
        if (mSelectTID <= 0)
        {
            return;
        }

        if (mMaxAmount <= 0)
        {
            if (mIsItemConsumeMode)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
                List<long> par = new List<long>();
                par.Add(itemTID);
                par.Add(itemTID);
				MsgSystem2.Instance.OnMessage("SYS_TACTICS_PIECE_LACK", 0, 0, null, par, null);
            }
            else
            {
				MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
            }

            return;
        }

        if (mUseAmount > 0)
        {
            long consumeAmount = 0;
            long amount = 0;
            long itemTID = 0;
            string callStr = string.Empty;
            
            if (mIsItemConsumeMode)
            {
                itemTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_COUNT", mSelectTID);
                callStr = "TacticsBuyButtonItem";
            }
            else
            {
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_SILVER", mSelectTID);
                callStr = "TacticsBuyButtonSilver";
            }

            // Total cost shown in the confirmation, for example 300 silver each × 3 units = 900.
            // In silver mode itemTID stays 0.
            amount = consumeAmount * mUseAmount;

            // When a notice is set for this screen and mode key, the g45_3 view is opened with the
            // cost. Otherwise the purchase goes straight through OnPurchaseConfirm.
            if (TSingleton<CSNoticeWrapper>.Instance.IsNotice(this.name, callStr) == true)
            {
                TSingleton<UIPrefabManager>.Instance.UIValOpen("g45_3", itemTID, amount, false);
            }
            else
            {
                OnPurchaseConfirm();
            }
        }
    }
    
    /// <summary>
    /// Public entry that sends the buy request. It repeats the selection and affordability checks
    /// so a call from outside this class gets the same guards. callType is 1 for piece payment and
    /// 0 for silver.
    /// </summary>
    public void OnPurchaseConfirm()
    {         
        if (mSelectTID <= 0)
        {
            return;
        }
        
        if (mMaxAmount <= 0)
        {
            if (mIsItemConsumeMode)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
                List<long> par = new List<long>();
                par.Add(itemTID);
                par.Add(itemTID);
                MsgSystem2.Instance.OnMessage("SYS_TACTICS_PIECE_LACK", 0, 0, null, par, null);
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
            }
            
            return;
        }
        
        if (mUseAmount > 0)
        {
			long callType = 0;
            string callStr = string.Empty;
            
            if (mIsItemConsumeMode == true)
            {
				callType = 1;
                callStr = "TacticsBuyButtonItem";
            }
            else
            {
                callStr = "TacticsBuyButtonSilver";
            }
            
            // Set before the request and not reset here.
            mIsTouchBtn = true;
            TSingleton<CSGamePacket>.Instance.RequestBuyTacticsItem(mSelectTID, mUseAmount, callType);

            // When the notice for this mode is set, OnAdd is called for the same screen name and
            // key with false.
            if (TSingleton<CSNoticeWrapper>.Instance.IsNotice(this.name, callStr) == true)
            {
                TSingleton<CSNoticeWrapper>.Instance.OnAdd(this.name, callStr, false);
            }
        }
    }
    
    /// <summary>
    /// Raises the count by one without passing mMaxAmount. The slider refresh runs with mIsTouchBtn
    /// true, so the slider is moved to the new count rather than overwriting it.
    /// </summary>
    void OnClick_UpBtn()
    {
        if (mMaxAmount > 0
            && mMaxAmount > mUseAmount)
        {
            mUseAmount += 1;
            mIsTouchBtn = true;
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g45_1_1_2_0_2_4_0_Slider");
            mIsTouchBtn = false;
        }
    }
    
    /// <summary>
    /// Lowers the count by one, stopping at 0. A count of 0 disables the buy button through
    /// OnChangeUseAmount.
    /// </summary>
    void OnClick_DownBtn()
    {
        if (mMaxAmount > 0
            && mUseAmount > 0)
        {  
            mUseAmount -= 1;
            mIsTouchBtn = true;
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g45_1_1_2_0_2_4_0_Slider");
            mIsTouchBtn = false;
        }
    }

    /// <summary>
    /// Switches between all tactics (off) and only those the nation holds (on). It clears the
    /// selection, then rebuilds the list with its scroll reset and blanks the bottom panel.
    /// </summary>
    void OnChangeListFilter(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value == true)
                {
                    mListFilter = 1;
                }
                else
                {
                    mListFilter = 0;
                }

                mSelectTID = 0;

                RefreshTacticsList();
                RefreshBottomUI();
            }
        }
    }

    /// <summary>
    /// Switching on a bag toggle requests that bag (1-based number minus 1) as the active one. It
    /// then shows a text box with the 1-based bag number.
    /// </summary>
    void OnChangeBagUse(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value == true)
                {
                    UIContents uIContents = a_GO.GetComponent<UIContents>();
                    long bagIndex = uIContents.GetKeyValue();
                    long slotIndex = bagIndex - 1;

                    TSingleton<CSGamePacket>.Instance.RequestUseTacticsBag(slotIndex);

                    List<long> par = new List<long>();
                    par.Add(bagIndex);
                    MsgSystem2.Instance.OnMessage("TEXTBOX_TACTICS_SLOTCHANGE", 0, 0, null, par, null);
                }
            }
        }
    }
    
    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        templateString = CSUtils.GetLocalString("CSG45_1__7");
        return templateString;
    }

    string Onxxx_g45_1_1_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        templateString = CSUtils.GetLocalString("CSG45_1__2");
        return templateString;
    }

    /// <summary>
    /// Allows dragging a list entry only when the player owns at least one of that TID. Cells
    /// without a TID keep their current setting.
    /// </summary>
    string Onxxx_g45_1_1_2_1_1_0_0_0_5_Col(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultString = string.Empty;

        if (keyValue > 0)
        {
            UIReuseDragDropItem uICtr = cgo.GetComponent<UIReuseDragDropItem>();
            if (uICtr)
            {
                long amount = CSItemBasicInfo.Instance.GetItemAmountTID(keyValue);
                if (amount > 0)
                {
                    uICtr.interactable = true;
                }
                else
                {
                    uICtr.interactable = false;
                }
            }
        }

        return resultString;
    }
    
    /// <summary>
    /// A tactic the player holds none of gets the "_D" variant of its icon name.
    /// </summary>
    string Onxxx_g45_1_1_2_1_1_0_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultString = string.Empty;
        if (keyValue > 0)
        {
            resultString = CSItemBasicInfo.Instance.GetItemIconName_TID(keyValue);
            
            long amount = CSItemBasicInfo.Instance.GetItemAmountTID(keyValue);
            if (amount <= 0)
            {
                resultString += "_D";
            }
        }
        
        return resultString;
    }
    
    string Onxxx_g45_1_1_2_1_1_0_0_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultString = string.Empty;
        
        if (keyValue > 0)
        {
            resultString = CSItemBasicInfo.Instance.GetItemName_TID(keyValue);
        }
        
        return resultString;
    }
    
    /// <summary>
    /// Empty when the player owns none, so unowned entries show no count.
    /// </summary>
    string Onxxx_g45_1_1_2_1_1_0_0_0_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultString = string.Empty;
        
        if (keyValue > 0)
        {
            long amount = CSItemBasicInfo.Instance.GetItemAmountTID(keyValue);
            if (amount > 0)
            {
                resultString = CSUtils.Instance.GetString_Currency(amount);
            }
        }
        
        return resultString;
    }

    /// <summary>
    /// Hides the highlight sprite by default and shows it only when the row's first parameter is 1,
    /// as set by UpdateSelectTactics and UpdateTacticsList.
    /// </summary>
    string Onxxx_g45_1_1_2_1_1_0_0_0_4_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultString = string.Empty;

        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
        if (keyValue > 0 && xxxPar != null && xxxPar.Count > 0)
        {
            long selected = xxxPar[0];
            if (selected == 1)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
        }

        return resultString;
    }

    /// <summary>
    /// Formats the localized template with the 1-based bag number, for example 2 for the second
    /// bag.
    /// </summary>
    string Onxxx_g45_1_1_2_0_0_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        
        if (keyValue > 0)
        {
            templateString = string.Format(CSUtils.GetLocalString("CSG45_1__3"), keyValue);
        }
        
        return templateString;
    }

    /// <summary>
    /// Fills the first three children of a bag with the TIDs of its three positions. Each child's
    /// parameters are [0-based bag, 0-based position, item UID].
    /// </summary>
    string Onxxx_g45_1_1_2_0_0_0_2_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultString = string.Empty;

        if (keyValue > 0)
        {
            int index = (int)(keyValue - 1);
            CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(index);
            if (csTactSlot != null)
            {
                long tactics1 = csTactSlot.GetVarValue((int)ENUMLIST._FIN_PC_TACTICS_SLOT_1);
                long tactics2 = csTactSlot.GetVarValue((int)ENUMLIST._FIN_PC_TACTICS_SLOT_2);
                long tactics3 = csTactSlot.GetVarValue((int)ENUMLIST._FIN_PC_TACTICS_SLOT_3);

                long tactics1TID = CSItemBasicInfo.Instance.GetItemTID(tactics1);
                long tactics2TID = CSItemBasicInfo.Instance.GetItemTID(tactics2);
                long tactics3TID = CSItemBasicInfo.Instance.GetItemTID(tactics3);
                
                Transform tr1 = cgo.transform.GetChild(0);
                Transform tr2 = cgo.transform.GetChild(1);
                Transform tr3 = cgo.transform.GetChild(2);

                List<long> params1 = new List<long>();
                params1.Add(index);
                params1.Add(0);
                params1.Add(tactics1);

                List<long> params2 = new List<long>();
                params2.Add(index);
                params2.Add(1);
                params2.Add(tactics2);

                List<long> params3 = new List<long>();
                params3.Add(index);
                params3.Add(2);
                params3.Add(tactics3);

                UpdateContentsOnOneObject(tr1.gameObject, KeyVar, tactics1TID, params1);
                UpdateContentsOnOneObject(tr2.gameObject, KeyVar, tactics2TID, params2);
                UpdateContentsOnOneObject(tr3.gameObject, KeyVar, tactics3TID, params3);
            }
        }

        return resultString;
    }

    string Onxxx_g45_1_1_2_0_0_0_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g45_1_1_2_0_0_1_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g45_1_1_2_0_0_2_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_BGGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shared background handler for a bag position: index 1–3 is the position, keyValue the
    /// 1-based bag. Dragging is off by default and turned on only if the position holds a UID with
    /// a positive amount. Parameter 0 is set to the 1-based position that the click, drag and drop
    /// handlers read back.
    /// </summary>
    string Onxxx_TacticsSlot_BGGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultString = string.Empty;

        UIReuseDragDropItem uICtr = cgo.GetComponent<UIReuseDragDropItem>();
        if (uICtr)
        {
            uICtr.interactable = false;

            CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(keyValue - 1);
            if (csTactSlot != null)
            {
                string varName = "FIN_PC_TACTICS_SLOT_" + index.ToString();
                ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

                long tactics = csTactSlot.GetVarValue((int)varEnum);
                if (tactics > 0)
                {
                    long amount = CSItemBasicInfo.Instance.GetItemAmount(tactics);
                    if (amount > 0)
                    {
                        uICtr.interactable = true;
                    }
                }

                UIContents uIContents = cgo.GetComponent<UIContents>();
                if (uIContents)
                {
                    List<long> par = new List<long>();
                    par.Add(index);
                    uIContents.SetParams(par);
                }
            }
        }

        return resultString;
    }

    string Onxxx_g45_1_1_2_0_0_0_2_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g45_1_1_2_0_0_2_2_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_IconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    /// <summary>
    /// Returns the icon of the item UID stored at the position. An empty position or a missing slot
    /// gives an empty image name.
    /// </summary>
    string Onxxx_TacticsSlot_IconGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultString = string.Empty;

        CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(keyValue - 1);
        if (csTactSlot != null)
        {
            string varName = "FIN_PC_TACTICS_SLOT_" + index.ToString();
            ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);

            long tactics = csTactSlot.GetVarValue((int)varEnum);
            if (tactics > 0)
            {
                resultString = CSItemBasicInfo.Instance.GetItemIconName(tactics);
            }
        }

        return resultString;
    }

    string Onxxx_g45_1_1_2_0_0_0_2_0_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_1_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_2_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_0_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_1_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_2_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_0_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_1_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_2_3_PlusIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_PlusIconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    /// <summary>
    /// Hides the plus sprite for opened positions and shows it for positions at or beyond
    /// _FIN_PC_TACTICS_SLOT_MAX. For example, with max 2, positions 1 and 2 (open indexes 0 and 1)
    /// are hidden and position 3 is shown.
    /// </summary>
    string Onxxx_TacticsSlot_PlusIconGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultString = string.Empty;

        CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(keyValue - 1);
        if (csTactSlot != null)
        {
            long openIndex = index - 1;
            long maxIndex = csTactSlot.GetVarValue((int)ENUMLIST._FIN_PC_TACTICS_SLOT_MAX);

            if (maxIndex > openIndex)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
        }

        return resultString;
    }

    string Onxxx_g45_1_1_2_0_0_0_2_0_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_0_2_2_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_0_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_1_2_2_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_0_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_1_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    string Onxxx_g45_1_1_2_0_0_2_2_2_4_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TacticsSlot_AmountGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Shows the count of the item UID at the position, left blank when the position is empty or
    /// the amount is zero.
    /// </summary>
    string Onxxx_TacticsSlot_AmountGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resultString = string.Empty;
        
        CSTactSlot csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(keyValue - 1);
        if (csTactSlot != null)
        {
            string varName = "FIN_PC_TACTICS_SLOT_" + index.ToString();
            ENUMLIST varEnum = EnumHelper.GetStringToEnum<ENUMLIST>("_" + varName);
            
            long tactics = csTactSlot.GetVarValue((int)varEnum);
            if (tactics > 0)
            {
                long amount = CSItemBasicInfo.Instance.GetItemAmount(tactics);
                if (amount > 0)
                {
                    resultString = CSUtils.Instance.GetString_Currency(amount);
                }
            }
        }
        
        return resultString;
    }

    string Onxxx_g45_1_1_2_0_2_2_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        
        if (mSelectTID > 0)
        {
            templateString = CSItemBasicInfo.Instance.GetItemName_TID(mSelectTID);
        }
        
        return templateString;
    }
    
    string Onxxx_g45_1_1_2_0_2_2_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        
        if (mSelectTID > 0)
        {
            templateString = CSItemBasicInfo.Instance.GetItemDesc_TID(mSelectTID);
        }
        
        return templateString;
    }
    
    /// <summary>
    /// Caption text depends only on the payment mode.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;

        if (mIsItemConsumeMode)
        {
            templateString = CSUtils.GetLocalString("CSG45_1__9");
        }
        else
        {
            templateString = CSUtils.GetLocalString("CSG45_1__4");
        }
        
        return templateString;
    }
    
    /// <summary>
    /// Piece mode shows the icon of the selected tactic's piece item; silver mode shows the silver
    /// currency icon.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_3_2_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string templateString = string.Empty;

        if (mIsItemConsumeMode)
        {
            long tid = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
            templateString = CSItemBasicInfo.Instance.GetItemIconName_TID(tid);
        }
        else
        {
            templateString = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.Silver);
        }
        
        return templateString;
    }
    
    /// <summary>
    /// Shows the unit cost times the chosen count, for example 5 pieces × 4 = 20. With a count of 0
    /// the single-unit cost is shown instead of 0.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_3_3_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        
        if (mSelectTID > 0)
        {
            long amount = 0;

            if (mIsItemConsumeMode)
            {
                amount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_COUNT", mSelectTID);
            }
            else
            {
                amount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_SILVER", mSelectTID);
            }
            
            if (mUseAmount > 0)
            {
                amount *= mUseAmount;
            }
            
            templateString = CSUtils.Instance.GetString_Currency(amount);
        }
        
        return templateString;
    }

    string Onxxx_g45_1_1_2_0_2_3_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Result = string.Empty;
        Result = CSUtils.GetLocalString("CSG45_1__8");
        return Result;
    }

    /// <summary>
    /// Sets the cached slider from the fields and enables its background and thumb colliders only
    /// when something is selected and at least one unit is affordable. Otherwise the slider is
    /// placed at 0 and cannot be dragged.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_4_0_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Result = string.Empty;

        bool isEnable = false;
        if (mSelectTID > 0)
        {
            if (mMaxAmount > 0)
            {
                mBuyAmountSlider.value = (float)mUseAmount / mMaxAmount;
                isEnable = true;
            }
            else
            {
                mBuyAmountSlider.value = 0;
            }
        }
        else
        {
            mBuyAmountSlider.value = 0;
        }
        
        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(mBuyAmountSlider.backgroundWidget.gameObject, isEnable);
        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(mBuyAmountSlider.thumb.gameObject, isEnable);

        return Result;
    }
    
    /// <summary>
    /// Shows the chosen and maximum counts as "used/max", for example "3/7", and only while a
    /// tactic is selected.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_4_0_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Result = string.Empty;

        if (mSelectTID > 0)
        {
            Result = mUseAmount + "/" + mMaxAmount;
        }

        return Result;
    }

    string Onxxx_g45_1_1_2_0_2_5_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Result = string.Empty;
        Result = CSUtils.GetLocalString("CSG45_1__6");
        return Result;
    }

    /// <summary>
    /// Enables the buy button whenever a tactic is selected and returns a fixed sprite name.
    /// OnChangeUseAmount may later disable it again for a count of 0.
    /// </summary>
    string Onxxx_g45_1_1_2_0_2_6_BuyBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string resultString = string.Empty;
        
        if (mSelectTID > 0)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(mBuyButton.gameObject, 1.0f, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(mBuyButton.gameObject, 0.5f, false);
        }
        resultString = "Ploy_1009";
        
        return resultString;
    }

    string Onxxx_g45_1_1_2_0_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string templateString = string.Empty;
        
        templateString = CSUtils.GetLocalString("CSG45_1__5");

        return templateString;
    }

    string Onxxx_g44_2_2_2_2_4_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_RewardCheck(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_2_2_2_2_5_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_RewardCheck(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_2_2_2_2_6_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_RewardCheck(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g44_2_2_2_2_7_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Group_RewardCheck(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns an empty string with ScriptNameType.None for every index and key, so the four
    /// wrappers above change nothing they are applied to.
    /// </summary>
    string Onxxx_Group_RewardCheck(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string Result = string.Empty;
        return Result;
    }

    /// <summary>
    /// Looks up the slot ID stored at the given list position and returns that slot. It returns
    /// null when index is not below the list count.
    /// </summary>
    CSTactSlot GetTactSlotByIndex(int index)
    {
        CSTactSlot csTactSlot = null;

        List<long> slotList = CSPlayer.Instance.GetPlayerNation().GetTactSlotList();
        if (slotList.Count > index)
        {
            long slotID = slotList[index];
            csTactSlot = CSPlayer.Instance.GetPlayerNation().GetTactSlot(slotID);
        }

        return csTactSlot;
    }

    /// <summary>
    /// Three positions per bag, the same count the drop scan loop and the 1–3 group handlers use.
    /// </summary>
    int GetMaxSlotCount()
    {
        return 3;
    }

    /// <summary>
    /// Rebuilds the tactic list. It initialises the grid once, clears it, and adds every item ID
    /// whose ITEM_TYPE column equals "90", narrowed by mListFilter. Only items with
    /// ITEM_TACTICS_USE equal to 1 get a row. Rows use key name 1, which OnDropItem reads as a list
    /// item, and the current selection keeps its highlight.
    /// </summary>
    void UpdateTacticsList()
    {
        GameObject gridObj = GetGameObject("g45_1_1_2_1_1_0_0_Grid");
        if (gridObj == null)
        {
            return;
        }

        UIReuseGrid grid = gridObj.GetComponent<UIReuseGrid>();
        if (grid == null)
        {
            return;
        }

        if (!grid.IsInit())
        {
            grid.InitData(null);
        }
        grid.ClearItem(false);
        mTacticsGrid = grid;

        List<long> tacticsList = new List<long>();
        // The type is matched as the text "90" because the CSV column lookup compares string
        // values.
        List<long> allTacticsList = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_TYPE", 90.ToString());
        if (mListFilter == 0)
        {
            tacticsList = allTacticsList;
        }
        else if (mListFilter == 1)
        {
            LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerNation();
            if (nation != null)
            {
                for (int i = 0; i < allTacticsList.Count; ++i)
                {
                    ItemComponent itemComp = nation.GetItemByID(allTacticsList[i]);
                    if (itemComp != null)
                    {
                        tacticsList.Add(allTacticsList[i]);
                    }
                }
            }
        }

        for (int i = 0; i < tacticsList.Count; ++i)
        {
            long tacticsUse = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_USE", tacticsList[i]);
            if (tacticsUse == 1)
            {
                UIReuseContentsData contentsData = new UIReuseContentsData();
                contentsData.SetKeyValue(tacticsList[i]);
                contentsData.SetKeyName(1);
                if (tacticsList[i] == mSelectTID)
                {
                    contentsData.SetParam(1, 0);
                }
                grid.AddItem(contentsData, false);
            }
        }

        grid.UpdateAllCellData();
    }

    /// <summary>
    /// Same as UpdateTacticsList but also scrolls the enclosing view back to its start. UpdateUI
    /// skips this so the scroll position survives a data update.
    /// </summary>
    void RefreshTacticsList()
    {
        UpdateTacticsList();

        GameObject gridObj = GetGameObject("g45_1_1_2_1_1_0_0_Grid");
        if (gridObj == null)
        {
            return;
        }

        UIReuseScrollView scrollView = gridObj.GetComponentInParent<UIReuseScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Redraws each bag container with two numbers, 2 and the bag number 1 to 3. Those numbers
    /// match the key name and 1-based key values the bag handlers expect.
    /// </summary>
    void RefreshTacticsSlot()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 2, 1, "g45_1_1_2_0_0_0_Bag");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 2, 2, "g45_1_1_2_0_0_1_Bag");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 2, 3, "g45_1_1_2_0_0_2_Bag");
    }

    /// <summary>
    /// Recomputes the maximum and count for the current selection and mode, in the same way as
    /// UpdateSelectTactics, or zeroes both when nothing is selected. It then redraws the bottom
    /// panel and leaves mIsTouchBtn false afterwards.
    /// </summary>
    void RefreshBottomUI()
    {
        bool isTouchBtn = false;
        if (mSelectTID > 0)
        {
            long ownAmount = 0;
            long consumeAmount = 0;
            if (mIsItemConsumeMode)
            {
                long itemTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_TYPE", mSelectTID);
                ownAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_PIECE_COUNT", mSelectTID);
            }
            else
            {
                ownAmount = CSPlayer.Instance.GetMySilver();
                consumeAmount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_SILVER", mSelectTID);
            }

            mMaxAmount = ownAmount / consumeAmount;
            if (mMaxAmount > 0)
            {
                mIsTouchBtn = true;
                mUseAmount = 1;
            }
            else
            {
                mUseAmount = 0;
            }
        }
        else
        {
            mMaxAmount = 0;
            mUseAmount = 0;
        }

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g45_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g45_1_1_2_0_2_Bottom");

        mIsTouchBtn = isTouchBtn;
    }

    /// <summary>
    /// Full refresh with the list scroll reset. UpdateUI is the same without the reset.
    /// </summary>
    public void RefreshUI()
    {
        RefreshTacticsList();
        RefreshTacticsSlot();
        RefreshBottomUI();
    }

    public void UpdateUI()
    {
        UpdateTacticsList();
        RefreshTacticsSlot();
        RefreshBottomUI();
    }

    /// <summary>
    /// Refreshes everything, then switches on the bag toggle at the index of the nation's active
    /// tact slot. It does so only when the bag list has more toggles than that index.
    /// </summary>
    public void InitUI()
    {
        RefreshUI();

        GameObject bagListObj = GetGameObject("g45_1_1_2_0_0_BagList");
        UIToggle[] toggles = bagListObj.GetComponentsInChildren<UIToggle>();
        long usedSlotIndex = CSPlayer.Instance.GetPlayerNation().GetIndexUsedTactSlot();
        if (toggles != null && toggles.Length > usedSlotIndex)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOn(toggles[usedSlotIndex]);
        }
    }
}
