/*
 * Shared UI helper singleton that survives scene loads and holds the logic several windows reuse.
 * It refreshes parts of open windows by sending update messages through UIPrefabManager, keyed by
 * window name and child control name. It answers currency questions (amount, icon sprite,
 * localized name and description), sorts a quest into a repeat cycle from quest data and CSV
 * tables, and checks squad formation and advice-skill rules from CSV tables. It styles level-gated
 * lobby buttons. Shared state includes the shop and daily-check flags, a duplicate-free list of
 * jewel UIDs, and two LeanTween handles. Those handles pair each Reset...Delayed call with its
 * Cancel... counterpart.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;

/// <summary>
/// Reached as TSingleton&lt;CSUIManagerUtils&gt;.Instance or as CSUIManagerUtils.Instance; the
/// delayed callbacks below use the second form.
/// </summary>
public class CSUIManagerUtils : TSingleton<CSUIManagerUtils>
{
    /// <summary>
    /// Init resets this public flag to true; nothing else in this class reads or writes it.
    /// </summary>
    public bool m_IsOpenShopPackage = true;
    /// <summary>
    /// Backing field for IsOpenDailyCheck; Init clears it to false.
    /// </summary>
    private bool m_IsOpenDailyCheck;
    /// <summary>
    /// UIs of jewels picked for decomposition. AddDecompJewel keeps it free of repeats, and
    /// GetDecompJewelList hands out this same list object, so a caller's changes show here. It is
    /// emptied only by ResetDecompList; Init leaves it alone.
    /// </summary>
    private List<long> m_DecompJewelList = new List<long>();
    /// <summary>
    /// Backing field for IsNetworkReceived; it starts as true before any caller sets it.
    /// </summary>
    private bool _IsNetworkReceived = true;

    /// <summary>
    /// Timer handle from ResetUserRequestDelayed, kept so CancelResetUserRequest can cancel it by
    /// uniqueId. Nothing sets it back to null once the timer has fired.
    /// </summary>
    private LTDescr resetUserRequest;
    /// <summary>
    /// Timer handle for the guild-info timeout, the counterpart of resetUserRequest, used by
    /// CancelResetGuildRequest.
    /// </summary>
    private LTDescr resetGuildRequest;

    /// <summary>
    /// Backing field for IsGuildHubInit; this class only stores it for other code.
    /// </summary>
    private bool _isGuildHubInit = false;

    /// <summary>
    /// Keeps a single persistent instance. If more than one CSOpenUIManager component is found in
    /// the loaded scenes, this game object destroys itself. Otherwise it is marked to survive scene
    /// changes. The count is of CSOpenUIManager, not of this class.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType<CSOpenUIManager>().Length > 1)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            // Without this the flags, the jewel list and the pending timer handles would be lost
            // on each scene load.
            GameObject.DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Read and written by other code; Init is the only place in this class that sets it, and it
    /// sets it to false.
    /// </summary>
    public bool IsOpenDailyCheck
    {
        get { return m_IsOpenDailyCheck; }
        set { m_IsOpenDailyCheck = value; }
    }

    /// <summary>
    /// Puts the two shop and daily-check flags back to their start values. The jewel list, the
    /// request timers and the other flags keep their state.
    /// </summary>
    public void Init()
    {
        m_IsOpenShopPackage = true;
        m_IsOpenDailyCheck = false;
    }

    /// <summary>
    /// Broadcast refresh for currency, resource and button widgets. For each known window key that
    /// IsUIActivate reports active, it sends UI_UPDATE_IN_CHILDRENS aimed at one named child
    /// control, or refreshes a named grid. Inactive windows are skipped. The blocks do not depend
    /// on each other, so their order does not matter. A new window that shows money has to get its
    /// own block here, or it will not refresh.
    /// </summary>
    public void UpdateHUD()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_16"))
        {
            // The root is always "uimainroot", the two zero arguments are the message's numeric
            // parameters, and the last string picks the child control inside the window that
            // should redraw.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_0_1_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_0_5_ResourceList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_17"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_2_0_6_Resource");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_25"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_25", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_25_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_30"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_30", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_30_2_1_ResourceList");
            // This window refreshes its grid with UpdateGrid, while the later grid windows use
            // UpdateGridByKeyValue.
            TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_30", "g1_30_2_2_1_0_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_34"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_34", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_34_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_1_Info");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_2_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_9_Buff");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_17"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_17_1_4_1_EnchantBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_18"))
        {
            // Grid refresh goes before the two button messages for this window.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_18", "g3_18_1_2_2_Grid");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_18_1_4_3_ShopBtn");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_18_1_4_1_EnchantBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_19"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_19_1_6_Item");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_19", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_19_1_4_1_EnchantBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_24"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_24", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_24_1_4_1_EnchantBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g4_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_3"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_3", "g4_3_1_2_6_2_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_4", "g4_4_1_2_6_2_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_5", "g4_5_1_2_6_2_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_11"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_11", "g4_11_1_2_6_2_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_1_2_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_5_1_0_0_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_5_4_9_2_Resource");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_17"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_17_1_3_1_2_Label");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g12_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g12_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_1_1_2_MoneyList");
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g12_1", "g12_1_2_1_1_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g13_3"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g13_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g13_3_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g14_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g14_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g14_1_1_1_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g21_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g21_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g21_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g22_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g23_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g23_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g23_1_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g27_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g27_1_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g28_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g28_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g28_1_1_2_0_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g28_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g28_1_2_2_1_0_MyPoint");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g29_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g29_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g29_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g30_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g30_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g30_1_0_1_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g31_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g31_1_1_2_0_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g31_1_2_5_Owned");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g31_2"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g31_2_2_5_Owned");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g32_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g32_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g32_1_1_1_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g33_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g33_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g33_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g38_2"))
        {
            // This block is the only one in the method that passes non-zero parameters. The money
            // list here is told the castle and resource type currently selected in
            // CSGuildBattleCastleManager.
            long castleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
            long resourceType = TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType;

            // The parameter order is resource type first, then castle TID.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_2", UIMessage.UI_UPDATE_IN_CHILDRENS, resourceType, castleTID, "g38_2_2_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g39_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g39_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g39_1_1_2_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g20_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g20_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g20_1_0_1_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_20"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_4_0_Items");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_20", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_20_4_5_0_ChangeBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g40_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g40_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g40_1_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g43_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g43_1_1_2_0_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g43_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g43_1_2_1_0_1_1_4_RefreshBtn");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_4"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g46_4", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g46_4_0_0_MoneyList");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g46_4", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g46_4_1_0_1_Slider");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g46_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g46_1_1_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g42_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g42_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g42_1_1_2_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_16"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_16_0_3_MoneyList");
        }
    }

    /// <summary>
    /// Refreshes commander grids first and item grids second; each helper checks on its own whether
    /// its windows are open.
    /// </summary>
    public void UpdateGridUI()
    {
        OnUpdateGridCMD();
        OnUpdateGridItem();
    }

    /// <summary>
    /// Refreshes commander lists in the open formation windows: g3_1 through its own controller
    /// method and g10_5 through a keyed grid update.
    /// </summary>
    public void OnUpdateGridCMD()
    {
        //커맨더 부대편성
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            // A plain cast, so if the manager registered for g3_1 is not a CSG3_1 this throws
            // InvalidCastException. A null manager would fail on the next call.
            CSG3_1 controller = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            controller.UpdateCmdList();
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g10_5", "g10_5_5_1_1_Grid");
        }
    }

    /// <summary>
    /// Refreshes item grids in three windows if they are active. g12_1's grid is also refreshed by
    /// UpdateHUD, so calling both refreshes it twice.
    /// </summary>
    public void OnUpdateGridItem()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_1", "g4_1_3_1_1_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_9"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_9", "g4_9_2_1_1_Grid");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g12_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g12_1", "g12_1_2_1_1_Grid");
        }
    }

    /// <summary>
    /// Shows or hides the private-buff icon in two windows by setting the widget alpha to 1 or 0.
    /// The buff is looked up only when the current server's type is GameServerType. On any other
    /// server type isExistBuff stays false, so both icons are hidden.
    /// </summary>
    public void UpdatePriBuffIcon()
    {
        bool isExistBuff = false;

        //Pri
        long curWorldID = GlobalConfig.Instance.CurGameServerID;
        // Server data for the current game server ID from GlobalConfig; its ServerType decides
        // whether buffs apply at all.
        CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(curWorldID);
        if (serverData.ServerType == ServerRoleType.GameServerType)
        {
            isExistBuff = CSPlayer.Instance.GetPlayerNation().IsExistPrivateBuff();
        }

        //로비
        GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_1", "g2_1_1_9_Buff");

        // GetUIControlObject gives null when the window or control is not loaded, so each of the
        // two windows is handled, or skipped, on its own.
        if (go != null)
        {
            if (isExistBuff == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(go, 1);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(go, 0);
            }
        }

        //쓰레드 스톰
        go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g46_4", "g46_4_0_7_Buff");

        if (go != null)
        {
            if (isExistBuff == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(go, 1);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(go, 0);
            }
        }
    }

    /// <summary>
    /// Shows the hot-time icon when any GM buff reports a positive value for variable 12103. It
    /// also moves the icon depending on whether a private buff is present. Lookup and repositioning
    /// happen only on a GameServerType server. Elsewhere isExistBuff stays false, so both icons end
    /// up at alpha 0 and their positions are left unchanged.
    /// </summary>
    public void UpdateHotTimeIcon()
    {
        //Gm
        bool isExistBuff = false;

        long curWorldID = GlobalConfig.Instance.CurGameServerID;
        CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(curWorldID);
        if (serverData.ServerType == ServerRoleType.GameServerType)
        {
            List<long> gmBuffList = CSGMBuffReserve.Instance.GetGMBuffIDList();
            // Stops at the first buff with a positive value; one such buff is enough to show the
            // icon.
            for (int i = 0; i < gmBuffList.Count; i++)
            {
                GMBuff gmBuff = CSGMBuffReserve.Instance.GetGMBuff(gmBuffList[i]);

                // Zero or negative counts as off for this buff.
                long hotTimeOn = gmBuff.GetVarValue(12103);
                if (hotTimeOn > 0)
                {
                    isExistBuff = true;
                    break;
                }
            }

            // With a private buff present, both hot-time icons sit further right: -43 instead of
            // -98 in the lobby window (55 units) and -371 instead of -435 in the other window (64
            // units). The y values stay the same.
            if (CSPlayer.Instance.GetPlayerNation().IsExistPrivateBuff() == true)
            {
                // Here the lookup uses the one-argument overload with the full control name,
                // unlike the two-argument window and control form used below for the alpha.
                GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_1_1_8_HotTime");
                if (go != null)
                {
                    go.transform.localPosition = new Vector3(-43, -57, 0);
                }
                go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g46_4_0_8_HotTime");
                if (go != null)
                {
                    go.transform.localPosition = new Vector3(-371, -78, 0);
                }
            }
            else
            {
                GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_1_1_8_HotTime");
                if (go != null)
                {
                    go.transform.localPosition = new Vector3(-98, -57, 0);
                }
                go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g46_4_0_8_HotTime");
                if (go != null)
                {
                    go.transform.localPosition = new Vector3(-435, -78, 0);
                }
            }
        }

        //로비
        GameObject baseGO = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_1", "g2_1_1_8_HotTime");

        // Visibility is set after the position, and by alpha rather than by deactivating the
        // object.
        if (baseGO != null)
        {
            if (isExistBuff == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(baseGO, 1);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(baseGO, 0);
            }
        }

        //쓰레드 스톰
        baseGO = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g46_4", "g46_4_0_8_HotTime");

        if (baseGO != null)
        {
            if (isExistBuff == true)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(baseGO, 1);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(baseGO, 0);
            }
        }
    }

    /// <summary>
    /// Order "plus" button: opens the GOLD shop tab, the same tab as the silver button below.
    /// </summary>
    public void OnTouchedOrderPlus()
    {
        OpenStore(BillingShopType.GOLD);
    }

    /// <summary>
    /// Man-to-man order "plus" button: instead of opening a shop, it sends SYS_MTM_BUY_ORDER with
    /// item TID 30 as the only entry of the long-list argument.
    /// </summary>
    public void OnTouchedManToManOrderPlus()
    {
        long itemTID = 30L;
        List<long> inputData = new List<long>();
        inputData.Add(itemTID);
        MsgSystem2.Instance.OnMessage("SYS_MTM_BUY_ORDER", 0, 0, null, inputData, null);
    }

    /// <summary>
    /// Silver "plus" button: also opens the GOLD shop tab.
    /// </summary>
    public void OnTouchedSilverPlus()
    {
        OpenStore(BillingShopType.GOLD);
    }

    /// <summary>
    /// Gold "plus" button: opens the CASH shop tab, so the tab is not chosen by the button's name.
    /// </summary>
    public void OnTouchedGoldPlus()
    {
        OpenStore(BillingShopType.CASH);
    }

    // 출석부
    public void OpenDailyCheck(bool checkReward = true)
    {
        // Opens at most one attendance window, and g41_2 wins over g41_1. With checkReward true
        // the choice follows IsRewardExistGainTID(900/100); with false it follows IsRewardActive
        // for the two reward groups. Example: if both checks come out true, only g41_2 opens. A
        // window already active is not opened again, and its InitUI is not called.
        bool isOpenUpdateCheck = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(900);
        bool isOpenNewCheck = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(100);
        bool isEnableUpdateCheck = CSPlayer.Instance.GetPlayerNation().IsRewardActive(CSReadOnly.DEF_RWD_GID_NEW_USER_EVENT);
        bool isEnableNewCheck = CSPlayer.Instance.GetPlayerNation().IsRewardActive(100);

        // 보상 완료할때까지는 check버젼을 쓴다.
        if (!checkReward)
        {
            // With checkReward false the active-state checks replace the existing-gain checks
            // before any window is chosen.
            isOpenUpdateCheck = isEnableUpdateCheck;
            isOpenNewCheck = isEnableNewCheck;
        }

        if (isOpenUpdateCheck)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g41_2") == false)
            {
                // The same checkReward flag is passed on, so the window knows which mode opened
                // it.
                CSG41_2 controller = (CSG41_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g41_2");
                controller.InitUI(checkReward);

            }
        }
        else if (isOpenNewCheck)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g41_1") == false)
            {
                CSG41_1 controller = (CSG41_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g41_1");
                controller.InitUI(checkReward);
            }
        }
    }

    /// <summary>
    /// Opens the shop window g28_1 on the requested tab. Before that it connects the Android in-app
    /// purchase client with the key held by SGGoogleManager, if the client is not yet connected.
    /// The shop type, list type and selectUpdate are passed unchanged to CSG28_1.InitUI.
    /// </summary>
    public void OpenStore(BillingShopType a_ShopType, ShopListType listType = ShopListType.DEFAULT, bool selectUpdate = false)
    {
        // Connects only when not connected, so opening the shop repeatedly does not reconnect each
        // time.
        if (!AndroidInAppPurchaseManager.Client.IsConnected)
        {
            AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
        }

        CSG28_1 controller = (CSG28_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g28_1");
        controller.InitUI(a_ShopType, listType, selectUpdate);
    }

    //미션 반복 타입
    public MissionRepeatType GetMissionRepeatType(long a_questTID)
    {
        // Sorts a quest into a repeat cycle. It returns Type_NONE when the player's nation or the
        // in-progress quest is missing, when the value read under key 806 is below 3, or when no
        // rule below matches. The first rule that matches decides the result.
        long repeatCheckValue = 0;
        long repeatCheckDate = 0;

        CSPlayer csPlayer = CSPlayer.Instance;
        LanvoTra.PlayerData.PlayerInfoManager csUsersInfo = csPlayer.GetPlayerInfo(0);
        LanvoTra.PlayerData.Nation nation = csUsersInfo.GetMyNation();

        if (nation == null)
        {
            return MissionRepeatType.Type_NONE;
        }

        LanvoTra.PlayerData.QuestIng questIng = nation.GetQuestIng(a_questTID);
        if (questIng == null)
        {
            return MissionRepeatType.Type_NONE;
        }
        // repeatCheckValue, read from data key 806 of the in-progress quest, picks the branch
        // below.
        questIng.GetData(806, out repeatCheckValue);
        questIng.GetData(806, out repeatCheckDate);

        long repeatType = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, LanvoTra.PlayerData.Nation.Const_MissionType, a_questTID);
        // Start type and goal fields come from the Mission table, and goal type and troops ID come
        // from QuestGoal via goalID; these drive the branches below.
        long missionStartType = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, LanvoTra.PlayerData.Nation.Const_MissionInitType, a_questTID);
        long goalID = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_GOAL", a_questTID);
        long goalType = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_TYPE", goalID);
        long goalTroopsID = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_TROOPS_ID", goalID);

        if (repeatCheckValue >= 3)
        {
            // Value 4 with start type 8, or with a TID in 30001..39999, gives Day. Example: TID
            // 35000 with start type 2 returns Day here, before the Week rule is checked.
            if (repeatCheckValue == 4 && (missionStartType == 8 || (a_questTID >= 30001 && a_questTID < 40000)))
            {
                return MissionRepeatType.Type_Day;
            }
            // Value 4 with start type 1 to 7 and a TID from 40001 up gives Week. Example: TID
            // 40005 with start type 3 is Week. TID 40000 with start type 3 matches neither Day nor
            // Week, so it falls through to Type_NONE.
            if (repeatCheckValue == 4 && ((missionStartType >= 1 && missionStartType <= 7) && a_questTID >= 40001))
            {
                return MissionRepeatType.Type_Week;
            }
            // Value 4 with start type 9 gives Month whatever the TID.
            if (repeatCheckValue == 4 && missionStartType == 9)
            {
                return MissionRepeatType.Type_Month;
            }
            // Value 3 gives Free, except when the goal ID is above 20000, the goal type is 1225
            // and a troops ID is set; that case falls through to Type_NONE.
            if (repeatCheckValue == 3)
            {
                bool checkFlag = true;
                if (goalID > 20000 && goalType == 1225 && goalTroopsID > 0)
                {
                    checkFlag = false;
                }

                if (checkFlag == true)
                {
                    return MissionRepeatType.Type_Free;
                }
            }
            // Value 5 gives Event.
            if (repeatCheckValue == 5)
            {
                return MissionRepeatType.Type_Event;
            }

            // Reached for values of 3 or more that match no rule, for example 6, or a value of 4
            // whose start type fits none of the rules; debug builds log the quest TID.
            if (CSUtils.IsDebug())
            {
                Debug.Log("Repeat Mission is not ID:" + a_questTID);
            }
        }

        return MissionRepeatType.Type_NONE;
    }

    // 로비에서 가이드 UI 갱신
    public void UpdateQuestGuideUI()
    {
        // The quest guide g2_4 is shown only in the LOBBY scene and only while the HUD quest list
        // has at least one entry. In every other case it is deleted through CloseQuestGuideUI. An
        // existing manager is reused; otherwise the window is opened with needAuth set. The list
        // is then passed to CSG2_4.OpenQuestUI.
        if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
        {
            List<long> missionList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIngListOnHUD();
            if (missionList != null && missionList.Count > 0)
            {
                UIManager2 ui = null;
                if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_4"))
                {
                    ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g2_4", needAuth: true);
                }
                else
                {
                    ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_4");
                }

                if (ui != null)
                {
                    // The CSG2_4 component is fetched from the manager's game object rather than
                    // by casting the manager itself.
                    CSG2_4 go = ui.gameObject.GetComponent<CSG2_4>();
                    go.OpenQuestUI(missionList);
                }
            }
            else
            {
                CloseQuestGuideUI();
            }
        }
        else
        {
            CloseQuestGuideUI();
        }
    }

    /// <summary>
    /// Deletes the quest guide window. The guard is IsUIManger, not IsUIActivate, which the other
    /// methods here use before showing a window.
    /// </summary>
    public void CloseQuestGuideUI()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g2_4");
        }
    }

    /// <summary>
    /// Refreshes the mission window only for quest TIDs of 20000 or more. Example: 19999 does
    /// nothing, while 20001 updates alarms and the g14_1 grid if that window's manager exists.
    /// </summary>
    public void UpdateMissionUI(long a_questTID)
    {
        //Mission
        if (a_questTID >= 20000)
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g14_1");
            if (ui != null)
            {
                // Alarms are updated before the grid is refreshed, and the grid redraw comes
                // after.
                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                CSG14_1 controller = (CSG14_1)ui;
                controller.RefreshGrid();
            }
        }
    }

    /// <summary>
    /// Opens the lobby banner window g2_17 once, and only in the LOBBY scene; if it is already
    /// active, InitUI is not called again.
    /// </summary>
    public void OpenLobbyBannerUI()
    {
        if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
        {
            //배너
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_17") == false)
            {
                CSG2_17 controller = (CSG2_17)TSingleton<UIPrefabManager>.Instance.UIOpen("g2_17");

                // A null result from UIOpen is skipped. A wrong type would already have thrown at
                // the cast above.
                if (controller != null)
                {
                    controller.InitUI();
                }
            }
        }
    }

    public void TurnOnEffectOnBuilding(long a_buildingUID, bool a_onlyThisBuilding)
    {
    }

    /// <summary>
    /// Returns the system-message mode of the c7_1 window, or 0 when that window's manager is not
    /// loaded.
    /// </summary>
    public long GetTutorialMode()
    {
        long result = 0;
        UIManager2 controller = TSingleton<UIPrefabManager>.Instance.GetUIManager("c7_1");
        if (controller != null)
        {
            result = ((CSC7_1)controller).GetSystemMessageMode();
        }

        return result;
    }

    /// <summary>
    /// Opens the world map window for a scenario nation and scrolls to a troop. A nation whose
    /// NAT_TYPE is not 1 is replaced with 101, and debug builds log it. Half a second later, if the
    /// nation is 101, it checks quest 20001. If that quest's step variable 807 is not 5, quest
    /// event 1508 is fired with step 5.
    /// </summary>
    public void GotoWorldMap(long a_nationTID, long a_TroopsTID = 0)
    {
        long natType = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", a_nationTID);
        if (natType != 1)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError(string.Format("시나리오 세력 아닌데 시나리오 오픈 하라고 함. {0}", a_nationTID));
            }

            // Everything below uses the replaced ID, including the delayed check. Example: a
            // nation whose NAT_TYPE is 2 ends up as 101, and the quest check still runs.
            a_nationTID = 101;
        }

        CSG10_1 controller = (CSG10_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1");
        if (controller != null)
        {
            controller.InitUI(a_nationTID);
            // With the default a_TroopsTID of 0 the scroll is still asked to update.
            controller.OnUpdateScroll(a_TroopsTID);
        }

        float delayTime = 0.5f;
        // Runs 0.5 s later, after the window has been opened and initialised. The lambda holds the
        // final a_nationTID.
        LeanTween.delayedCall(delayTime, () =>
        {
            if (a_nationTID == 101)
            {
                LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(20001);
                // If the player has no in-progress quest 20001, no event is fired.
                if (questIng != null)
                {
                    long questStep = questIng.GetVarValue(807);
                    if (questStep != 5)
                    {
                        TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1508, 5, string.Empty);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Returns the player's amount of the given currency. POWDER, ARENA_MEDAL, both jewel-coin
    /// types and HOLY_WATER have empty cases and return 0, as do types with no case at all, such as
    /// PIECE. GOLD_ONLY and GOLD read different getters, and so do SILVER_ONLY and SILVER.
    /// </summary>
    public long GetMoneyAmount(LanvoTra.MoneyType a_moneyType)
    {
        long amount = 0;

        switch (a_moneyType)
        {
            case MoneyType.GOLD_ONLY:
                amount = CSPlayer.Instance.GetMyGoldOnly();
                break;
            case MoneyType.SILVER_ONLY:
                amount = CSPlayer.Instance.GetMySilverCheck();
                break;
            case MoneyType.GOLD:
                amount = CSPlayer.Instance.GetMyGold();
                break;
            case MoneyType.SILVER:
                amount = CSPlayer.Instance.GetMySilver();
                break;
            case MoneyType.POWDER:
                break;
            case MoneyType.ARENA_MEDAL:
                break;
            case MoneyType.ITEM_JEWERY_COIN:
                break;
            case MoneyType.ORDER:
                amount = CSPlayer.Instance.GetMyOrder();
                break;
            case MoneyType.ITEM_JEWERY_COIN_OLD:
                break;
            case MoneyType.HOLY_WATER:
                break;
            case MoneyType.CASH_POINT:
                amount = CSPlayer.Instance.GetMyCashPoint();
                break;
            case MoneyType.MTM_ORDER:
                amount = CSPlayer.Instance.GetMyManToManOrder();
                break;
        }

        return amount;
    }

    /// <summary>
    /// Returns the small icon sprite name for a currency. Jewel coins, holy water and unlisted
    /// types such as CASH_POINT give string.Empty.
    /// </summary>
    public string GetMoneyIconString(LanvoTra.MoneyType a_moneyType)
    {
        string iconSprite = string.Empty;

        switch (a_moneyType)
        {
            case MoneyType.GOLD_ONLY:
                iconSprite = "Common_1010";
                break;
            case MoneyType.SILVER_ONLY:
                iconSprite = "Common_1051";
                break;
            case MoneyType.GOLD:
                iconSprite = "Common_1052";
                break;
            case MoneyType.SILVER:
                iconSprite = "Common_1009";
                break;
            case MoneyType.POWDER:
                iconSprite = CSReadOnly.DEF_NAME_UI_1884;
                break;
            case MoneyType.ARENA_MEDAL:
                iconSprite = CSReadOnly.DEF_NAME_UI_1411;
                break;
            case MoneyType.ITEM_JEWERY_COIN:
                iconSprite = string.Empty;
                break;
            case MoneyType.ORDER:
                iconSprite = "Common_1008";
                break;
            case MoneyType.ITEM_JEWERY_COIN_OLD:
                iconSprite = string.Empty;
                break;
            case MoneyType.HOLY_WATER:
                iconSprite = string.Empty;
                break;
            case MoneyType.PIECE:
                iconSprite = CSReadOnly.DEF_NAME_UI_1437;
                break;
            case MoneyType.MTM_ORDER:
                iconSprite = "Common_1060";
                break;
        }

        return iconSprite;
    }

    /// <summary>
    /// Returns the large icon sprite name. It differs from GetMoneyIconString only for GOLD_ONLY
    /// and SILVER; every other case maps to the same sprite or constant.
    /// </summary>
    public string GetMoneyBigIconString(LanvoTra.MoneyType a_moneyType)
    {
        string iconSprite = string.Empty;

        switch (a_moneyType)
        {
            case MoneyType.GOLD_ONLY:
                iconSprite = "Common_1049";
                break;
            case MoneyType.SILVER_ONLY:
                iconSprite = "Common_1051";
                break;
            case MoneyType.GOLD:
                iconSprite = "Common_1052";
                break;
            case MoneyType.SILVER:
                iconSprite = "Common_1050";
                break;
            case MoneyType.POWDER:
                iconSprite = CSReadOnly.DEF_NAME_UI_1884;
                break;
            case MoneyType.ARENA_MEDAL:
                iconSprite = CSReadOnly.DEF_NAME_UI_1411;
                break;
            case MoneyType.ITEM_JEWERY_COIN:
                iconSprite = string.Empty;
                break;
            case MoneyType.ORDER:
                iconSprite = "Common_1008";
                break;
            case MoneyType.ITEM_JEWERY_COIN_OLD:
                iconSprite = string.Empty;
                break;
            case MoneyType.HOLY_WATER:
                iconSprite = string.Empty;
                break;
            case MoneyType.PIECE:
                iconSprite = CSReadOnly.DEF_NAME_UI_1437;
                break;
            case MoneyType.MTM_ORDER:
                iconSprite = "Common_1060";
                break;
        }

        return iconSprite;
    }

    /// <summary>
    /// Returns the localized currency name. GOLD and PIECE have no case and give string.Empty.
    /// </summary>
    public string GetMoneyName(LanvoTra.MoneyType a_MoneyType)
    {
        string result = string.Empty;

        switch (a_MoneyType)
        {
            case LanvoTra.MoneyType.GOLD_ONLY: result = CSUtils.GetLocalString("CSUIManagerUtils__1"); break;
            case LanvoTra.MoneyType.SILVER_ONLY: result = CSUtils.GetLocalString("CSUIManagerUtils__18"); break;
            case LanvoTra.MoneyType.SILVER: result = CSUtils.GetLocalString("CSUIManagerUtils__2"); break;
            case LanvoTra.MoneyType.POWDER: result = CSUtils.GetLocalString("CSUIManagerUtils__3"); break;

            case LanvoTra.MoneyType.ARENA_MEDAL: result = CSUtils.GetLocalString("CSUIManagerUtils__4"); break;
            case LanvoTra.MoneyType.ITEM_JEWERY_COIN: result = CSUtils.GetLocalString("CSUIManagerUtils__5"); break;
            case LanvoTra.MoneyType.ORDER: result = CSUtils.GetLocalString("CSUIManagerUtils__6"); break;
            case LanvoTra.MoneyType.ITEM_JEWERY_COIN_OLD: result = CSUtils.GetLocalString("CSUIManagerUtils__7"); break;

            case LanvoTra.MoneyType.HOLY_WATER: result = CSUtils.GetLocalString("CSUIManagerUtils__8"); break;

            case LanvoTra.MoneyType.CASH_POINT: result = CSUtils.GetLocalString("CSUIManagerUtils__12"); break;

            case LanvoTra.MoneyType.MTM_ORDER: result = CSUtils.GetLocalString("CSUIManagerUtils__19"); break;
        }

        return result;
    }

    /// <summary>
    /// Returns the localized description for six currencies through fixed Money_Par_ keys; any
    /// other type gives string.Empty.
    /// </summary>
    public string GetMoneyDesc(LanvoTra.MoneyType a_MoneyType)
    {
        string result = string.Empty;

        switch (a_MoneyType)
        {
            case LanvoTra.MoneyType.GOLD_ONLY: result = CSUtils.GetLocalString("Money_Par_100"); break;
            case LanvoTra.MoneyType.SILVER_ONLY: result = CSUtils.GetLocalString("Money_Par_10"); break;
            case LanvoTra.MoneyType.SILVER: result = CSUtils.GetLocalString("Money_Par_20"); break;
            case LanvoTra.MoneyType.POWDER: result = CSUtils.GetLocalString("Money_Par_30"); break;

            case LanvoTra.MoneyType.ORDER: result = CSUtils.GetLocalString("Money_Par_40"); break;

            case LanvoTra.MoneyType.MTM_ORDER: result = CSUtils.GetLocalString("Money_Par_130"); break;
        }

        return result;
    }

    /// <summary>
    /// Builds the key from the enum's numeric value. Example: a value of 30 gives "Money_Par_30".
    /// The uint cast turns a negative value into a large positive number.
    /// </summary>
    public string GetResourceDesc(LanvoTra.MoneyType a_MoneyType)
    {
        string resourceStr = "Money_Par_" + ((uint)a_MoneyType);
        return CSUtils.GetLocalString(resourceStr);
    }

    /// <summary>
    /// Squad group IDs 10, 20 and 30 map to localized names; any other ID gives string.Empty.
    /// </summary>
    public string GetSquadGroupName(long a_SquadGID)
    {
        string result = string.Empty;

        switch (a_SquadGID)
        {
            case 10: result = CSUtils.GetLocalString("CSUIManagerUtils__9"); break;
            case 20: result = CSUtils.GetLocalString("CSUIManagerUtils__10"); break;
            case 30: result = CSUtils.GetLocalString("CSUIManagerUtils__11"); break;
        }

        return result;
    }

    /// <summary>
    /// Counts an active skill as beneficial when its ASK_TARGET is 1, 6, 7, 8 or 9; an unknown
    /// skill gets whatever the CSV lookup returns and is judged on that.
    /// </summary>
    public bool IsBeneficialActiveSkill(long a_SkillTID)
    {
        long aim = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillTID);
        if (aim == 1 || aim == 6 || aim == 7 || aim == 8 || aim == 9)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ASK_TARGET 1, 7 or 9 means no target. These are all among the beneficial values above, so
    /// every no-target skill also passes IsBeneficialActiveSkill.
    /// </summary>
    public bool IsNoTargetActiveSkill(long a_SkillTID)
    {
        long aim = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillTID);
        if (aim == 1 || aim == 7 || aim == 9)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Refreshes alarm badges in three windows. The guard is IsUIManger rather than IsUIActivate.
    /// </summary>
    public void OnUpdateAlarm()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_3"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_3_7_3_Alarm");
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_4_1_3_Alarm");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_16"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_2_4_2_Alarm");
        }
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g14_1"))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g14_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g14_1_2_2_Tabs");
        }
    }

    /// <summary>
    /// Auto property that this class neither reads nor sets.
    /// </summary>
    public bool IsAllHire
    {
        get;
        set;
    }

    /// <summary>
    /// Commander IDs from the nation's store list, fetched with argument 1.
    /// </summary>
    public List<long> GetCMDUIDList()
    {
        return CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStoreCommanderIDList(1);
    }

    /// <summary>
    /// Count of the list from GetCMDUIDList; a null list would throw here.
    /// </summary>
    public long GetRestCount()
    {
        List<long> cmdList = GetCMDUIDList();
        return cmdList.Count;
    }

    /// <summary>
    /// True only when user command 81 exists and reports rest time; a missing command gives false.
    /// </summary>
    public bool IsForceRefresh()
    {
        LanvoTra.PlayerData.UserCommand instance = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(81);
        if (instance != null && instance.IsRestTime())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Auto property stored for other code; not used inside this class.
    /// </summary>
    public bool IsRequestForced
    {
        get;
        set;
    }

    // 채팅 타입 이름 가져오기
    public string GetChattingInputTypeName(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // Builds a colour-tagged chat channel label: a colour constant, the localized name, then
        // LBL_COLOR_HEX_QUIT. DEFAULT and NORMAL give the same text. GUILD uses an inline hex tag
        // instead of a constant. A type with no case yields only the closing constant.
        StringBuilder strInputType = new StringBuilder();
        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.DEFAULT:
                {
                    strInputType.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_WHITE);
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__13"));
                    break;
                }
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                {
                    strInputType.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_WHITE);
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__13"));
                    break;
                }
            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                {
                    strInputType.Append("[58A7FFFF]");
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__14"));
                    break;
                }
            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                {
                    strInputType.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_PURPLE);
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__15"));
                    break;
                }
            case CSEnum.CHAT.INPUT_TYPE.SYSTEM:
                {
                    strInputType.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_YELLOW);
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__16"));
                    break;
                }
            case CSEnum.CHAT.INPUT_TYPE.ALL:
                {
                    strInputType.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_WHITE);
                    strInputType.Append(CSUtils.GetLocalString("CSUIManagerUtils__17"));
                    break;
                }
        }

        // Appended after every case, including unknown types, so each label ends with this
        // constant.
        strInputType.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        return strInputType.ToString();
    }

    /// <summary>
    /// Closes all six s4 tooltip windows without checking which one is open.
    /// </summary>
    public void OnCloseTooltipWindow()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_2");
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_3");
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
    }

    /// <summary>
    /// Passes the same flag to UIPrefabManager.PreventRewind and to the active state of the
    /// "viewcollider" object, so one call with false undoes both.
    /// </summary>
    public void PreventInput(bool prevent = true)
    {
        TSingleton<UIPrefabManager>.Instance.PreventRewind(prevent);
        TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", prevent);
    }

    /// <summary>
    /// Marks a user-info request as pending and starts a 2 s timeout. If the flag is still set when
    /// the timeout fires, it clears the flag and re-enables input. CancelResetUserRequest is the
    /// way to stop the timeout. Calling this twice replaces the stored handle with the new timer.
    /// </summary>
    public void ResetUserRequestDelayed()
    {
        CSPlayer.Instance.IsRequestUserInfo = true;
        resetUserRequest = LeanTween.delayedCall(2, () =>
        {
            // If the flag was already cleared, for example by CancelResetUserRequest, the callback
            // does nothing and leaves input as it is.
            if (CSPlayer.Instance.IsRequestUserInfo)
            {
                CSPlayer.Instance.IsRequestUserInfo = false;

                CSUIManagerUtils.Instance.PreventInput(false);
            }
        });
    }

    /// <summary>
    /// Clears the pending flag and cancels the timer by id. If no timer was ever scheduled, the
    /// flag stays unchanged. It does not call PreventInput(false), so the caller handles input.
    /// </summary>
    public void CancelResetUserRequest()
    {
        if (resetUserRequest != null)
        {
            CSPlayer.Instance.IsRequestUserInfo = false;
            LeanTween.cancel(resetUserRequest.uniqueId);
        }
    }

    /// <summary>
    /// Guild counterpart of ResetUserRequestDelayed, working the same way on IsRequestGuildInfo and
    /// resetGuildRequest.
    /// </summary>
    public void ResetGuildRequestDelayed()
    {
        CSPlayer.Instance.IsRequestGuildInfo = true;
        resetGuildRequest = LeanTween.delayedCall(2, () =>
        {
            if (CSPlayer.Instance.IsRequestGuildInfo)
            {
                CSPlayer.Instance.IsRequestGuildInfo = false;

                CSUIManagerUtils.Instance.PreventInput(false);
            }
        });
    }

    /// <summary>
    /// Guild counterpart of CancelResetUserRequest; it also leaves input blocking to the caller.
    /// </summary>
    public void CancelResetGuildRequest()
    {
        if (resetGuildRequest != null)
        {
            CSPlayer.Instance.IsRequestGuildInfo = false;
            LeanTween.cancel(resetGuildRequest.uniqueId);
        }
    }

    //부대편성 도움 오픈정보
    public bool IsOpenHelperSlot(long a_Index)
    {
        // Helper slot a_Index (1 to 3) is open when player value 10030 reaches the slot's level
        // and at least a_Index - 1 slots have been bought. Example: index 2 with one bought and
        // enough level is open, while index 3 with one bought is not. Outside 1..3 the level
        // requirement is 0.
        bool result = false;

        long userLv = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
        if (userLv >= GetOpenHelperSlotLevel(a_Index))
        {
            long bougthCount = GetOpenHelperSlotCount();
            if (bougthCount >= a_Index - 1)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Maps slot 1, 2, 3 to its DEF_CMD_HELPER_n_OPEN_LEVEL constant; any other index gives 0.
    /// </summary>
    public long GetOpenHelperSlotLevel(long a_Index)
    {
        long result = 0;

        if (a_Index >= 1 && a_Index <= 3)
        {
            switch (a_Index - 1)
            {
                case 0: result = CSReadOnly.DEF_CMD_HELPER_1_OPEN_LEVEL; break;
                case 1: result = CSReadOnly.DEF_CMD_HELPER_2_OPEN_LEVEL; break;
                case 2: result = CSReadOnly.DEF_CMD_HELPER_3_OPEN_LEVEL; break;
            }
        }

        return result;
    }

    /// <summary>
    /// A slot counts as bought when the bought count is at least its index. Example: a count of 2
    /// makes slots 1 and 2 bought and slot 3 not.
    /// </summary>
    public bool IsOpenHelperSlotBuy(long a_Index)
    {
        bool result = false;

        long bougthCount = GetOpenHelperSlotCount();
        if (bougthCount >= a_Index)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// The bought helper slot count is player data value 10044; GetMaxFormationCount also reads it.
    /// </summary>
    public long GetOpenHelperSlotCount()
    {
        long openCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10044);

        return openCount;
    }

    /// <summary>
    /// Compares the formation limit with the squad's current fill. When the limit is higher, it
    /// posts the lack-of-commander warning and returns false; otherwise it returns true, including
    /// when the current count is above the limit. Example: a limit of 5 with 4 filled warns and
    /// returns false.
    /// </summary>
    public bool OnCheckSquadFormationState(long a_SquadGID, long a_TroopTID = 0)
    {
        bool result = false;

        long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(a_SquadGID);
        long troopTID = a_TroopTID;

        long MaxFormationCount = GetMaxFormationCount(troopTID);
        long CurFormationCount = GetCurFormationCount(squadTID, troopTID);

        if (MaxFormationCount > CurFormationCount)
        {
            MsgSystem2.Instance.OnMessage("SYS_FORMATION_WARN_LACK_CMD", 0, 0, null, null, null);
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Formation limit = min(max squad count + bought helper slots + valid commanders,
    /// DEF_SQUAD_FORMATION_COUNT_MAX + bought helper slots - valid lock slots). Example: 3, 1, 10,
    /// 5 and 1 give min(14, 5) = 5. The helper slot count is read twice and yields the same value.
    /// </summary>
    public long GetMaxFormationCount(long a_TroopTID = 0)
    {
        long troopTID = a_TroopTID;
        long maxSquadCount = CSPlayer.Instance.GetMaxSquadCount();
        long helperSlotCount = GetOpenHelperSlotCount();

        long cmdCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetValidCommanderCount_All(troopTID);
        long protectOpenCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + GetOpenHelperSlotCount();

        long validLockSlot = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetValidLockSlotCount(troopTID);

        return Math.Min(maxSquadCount + helperSlotCount + cmdCount, protectOpenCount - validLockSlot);
    }

    /// <summary>
    /// Current fill = squad commanders + non-overlapping slot commanders + valid protect count -
    /// overlapping protect commanders - overlapping lock-slot commanders. Example: 3 + 1 + 2 - 1 -
    /// 0 = 5.
    /// </summary>
    public long GetCurFormationCount(long a_SquadTID, long a_TroopTID = 0)
    {
        long squadTID = a_SquadTID;
        long troopTID = a_TroopTID;

        long cmdCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetSquadCommanderCount_All(squadTID);
        long notOverlapCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetSlotNotOverlapCMDCount(squadTID, troopTID);
        long protectCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetValidProtectCount(troopTID);
        long overlapProtectCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetSlotOverlapProtectCMDCount(squadTID, troopTID);
        long validLockOverlapCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetLockSlotOverlapCMDCount(squadTID, troopTID);

        return cmdCount + notOverlapCount + protectCount - overlapProtectCount - validLockOverlapCount;
    }

    /// <summary>
    /// Sends the formation confirm to every one of nine formation windows that is active. Several
    /// can receive it in one call, and each gets it through its own typed controller.
    /// </summary>
    public void OnCheckSquadFormationStateConfirm()
    {
        UIManager2 ui = null;
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");

            if (ui != null)
            {
                CSG10_5 controller = (CSG10_5)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g21_2"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g21_2");

            if (ui != null)
            {
                CSG21_2 controller = (CSG21_2)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g22_1"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_1");

            if (ui != null)
            {
                CSG22_1 controller = (CSG22_1)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g23_1"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g23_1");

            if (ui != null)
            {
                CSG23_1 controller = (CSG23_1)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g27_1"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");

            if (ui != null)
            {
                CSG27_1 controller = (CSG27_1)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g30_4"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g30_4");

            if (ui != null)
            {
                CSG30_4 controller = (CSG30_4)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g1_39"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_39");

            if (ui != null)
            {
                CSG1_39 controller = (CSG1_39)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g31_2"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g31_2");

            if (ui != null)
            {
                CSG31_2 controller = (CSG31_2)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }

        if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_7"))
        {
            ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_7");

            if( ui != null)
            {
                CSG46_7 controller = (CSG46_7)ui;
                controller.OnCheckSquadFormationStateConfirm();
            }
        }
    }

    /// <summary>
    /// Advice UI is enabled when the troop has either a passive advice commander or an active
    /// command skill; it is disabled only when both are missing.
    /// </summary>
    public bool IsEnableAdviceUI(long a_TroopsTID)
    {
        bool result = true;

        //고문 패시브스킬 or 지휘스킬
        if (IsAdvicePassiveSkill(a_TroopsTID) == false && IsAdviceActiveSkill(a_TroopsTID) == false)
        {
            result = false;
        }

        return result;
    }

    //지휘 스킬 체크
    public bool IsAdviceActiveSkill(long a_TroopsTID)
    {
        // A troop TID of 0 or less gives false without a lookup; otherwise a positive
        // TPOS_USE_SKILL means an active command skill.
        bool result = false;

        if (a_TroopsTID > 0)
        {
            long skillTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_USE_SKILL", a_TroopsTID);
            if (skillTID > 0)
            {
                result = true;
            }
        }

        return result;
    }

    //고문 스킬 체크
    public bool IsAdvicePassiveSkill(long a_TroopsTID)
    {
        // True when at least one commander on the troop's positions carries an advice skill.
        bool result = false;

        if (GetAdviceCommanderTIDList(a_TroopsTID).Count > 0)
        {
            result = true;
        }

        return result;
    }

    //고문 스킬 가진 장수 리스트
    public List<long> GetAdviceCommanderTIDList(long a_TroopsTID)
    {
        // Scans position columns TPOS_CORD_1 to TPOS_CORD_N, where N is the formation maximum plus
        // the reinforce maximum. Example: maxima of 5 and 3 would scan columns 1 to 8. Each
        // positive commander TID with advice is added in column order, so one commander placed
        // twice appears twice.
        List<long> result = new List<long>();

        if (a_TroopsTID > 0)
        {
            long maxCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
            for (int i = 1; i <= maxCount; i++)
            {
                long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_CORD_" + i, a_TroopsTID);
                if (cmdTID > 0)
                {
                    if (IsAddAdviceCommander(cmdTID))
                    {
                        result.Add(cmdTID);
                    }
                }
            }
        }

        return result;
    }

    //추가 판단
    // -커맨더가 고문 패시브 갖고 있으면 추가
    private bool IsAddAdviceCommander(long a_CommanderTID)
    {
        // A commander counts when GetAdviceTIDList finds at least one advice TID for it.
        bool result = false;

        if (a_CommanderTID > 0)
        {
            List<long> adviceTIDList = GetAdviceTIDList(a_CommanderTID);

            if (adviceTIDList.Count > 0)
            {
                result = true;
            }
        }

        return result;
    }

    //장수에게 부여된 고문TID
    public List<long> GetAdviceTIDList(long a_CommanderTID)
    {
        // Maps each of the commander's skills to an advice TID under EnumTroopsAdvice.SkillAdvice
        // and keeps only positive results, in skill order.
        List<long> result = new List<long>();

        if (a_CommanderTID > 0)
        {
            List<long> skillList = GetCommanderSkillList(a_CommanderTID);

            for (int i = 0; i < skillList.Count; i++)
            {
                long adviceTID = TSingleton<CSDicDataManager>.Instance.GetTroopsAdviceTID((long)EnumTroopsAdvice.SkillAdvice, skillList[i]);
                if (adviceTID > 0)
                {
                    result.Add(adviceTID);
                }
            }
        }

        return result;
    }

    //가진 스킬
    private List<long> GetCommanderSkillList(long a_CommanderTID)
    {
        // Collects up to three skills from CMD_TPSK_SP, _SP_2 and _SP_3 in that order, skipping
        // values of 0 or less.
        List<long> result = new List<long>();

        if (a_CommanderTID > 0)
        {
            long skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP", a_CommanderTID);
            if (skillTID > 0)
            {
                result.Add(skillTID);
            }

            skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP_2", a_CommanderTID);
            if (skillTID > 0)
            {
                result.Add(skillTID);
            }

            skillTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP_3", a_CommanderTID);
            if (skillTID > 0)
            {
                result.Add(skillTID);
            }
        }

        return result;
    }

    /// <summary>
    /// Gold price to open helper slot 1, 2 or 3: 500, 2500 or 5000; any other index gives 0.
    /// </summary>
    public long GetHelperSlotOpenPriceGold(long a_Index)
    {
        long result = 0;

        if (a_Index >= 1 && a_Index <= 3)
        {
            switch (a_Index - 1)
            {
                case 0: result = 500; break;
                case 1: result = 2500; break;
                case 2: result = 5000; break;
            }
        }

        return result;
    }

    /// <summary>
    /// Justice price is ten times the gold price: 5000, 25000 or 50000; any other index gives 0.
    /// </summary>
    public long GetHelperSlotOpenPriceJustice(long a_Index)
    {
        long result = 0;

        if (a_Index >= 1 && a_Index <= 3)
        {
            switch (a_Index - 1)
            {
                case 0: result = 5000; break;
                case 1: result = 25000; break;
                case 2: result = 50000; break;
            }
        }

        return result;
    }

    /// <summary>
    /// Ignores a UID that is already in the list, so each jewel is listed once.
    /// </summary>
    public void AddDecompJewel(long UID)
    {
        if (!m_DecompJewelList.Contains(UID))
        {
            m_DecompJewelList.Add(UID);
        }
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy.
    /// </summary>
    public List<long> GetDecompJewelList()
    {
        return m_DecompJewelList;
    }

    public void ResetDecompList()
    {
        m_DecompJewelList.Clear();
    }

    /// <summary>
    /// Asks g4_1 to update its window, and g3_33 and g3_13 to refresh, for whichever of them is
    /// active.
    /// </summary>
    public void RefreshList()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1"))
        {
            CSG4_1 controller = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (controller != null)
            {
                controller.OnUpdateWindow();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_33"))
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_33");

            if (ui != null)
            {
                CSG3_33 controller = (CSG3_33)ui;
                controller.OnRefreshUI();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_13"))
        {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_13");

            if (ui != null)
            {
                CSG3_13 controller = (CSG3_13)ui;
                controller.OnRefreshUI();
            }
        }
    }

    public bool IsGuildHubInit
    {
        get { return _isGuildHubInit; }
        set { _isGuildHubInit = value; }
    }

    /// <summary>
    /// Below DEF_CHANCE_OPEN_LEVEL it queues and plays a text pop-up with the required level filled
    /// into the message. Otherwise it requests the chance list and fires quest event 1512 for the
    /// lobby chance button.
    /// </summary>
    public void OpenChanceUI()
    {
        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        {
            string message = string.Format(CSUtils.GetLocalString("CSG2_3__22"), CSReadOnly.DEF_CHANCE_OPEN_LEVEL);
            TSingleton<CSTextQueue>.Instance.AddQueue(message, Vector3.zero, Color.white, 4, 0, 170, 24, 0);
            TSingleton<CSTextQueue>.Instance.PlayQueue();
        }
        else
        {
            TSingleton<CSGamePacket>.Instance.RequestChanceList();

            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g2_3_3_13_ChanceBtn");
        }
    }

    /// <summary>
    /// Picks the on and off background sprites from the first window key found in the object's
    /// name, checked in the order g2_3, g1_16, g46_4, g10_1. Any other name gets the lobby pair.
    /// The player level then decides which sprite of the pair is used.
    /// </summary>
    public void SetChanceBtnBG(GameObject a_GO)
    {
        string onSprite = string.Empty;
        string offSprite = string.Empty;

        if (a_GO.name.Contains("g2_3"))
        {
            onSprite = "Lobby_1004";
            offSprite = "Lobby_1024";
        }
        else if (a_GO.name.Contains("g1_16"))
        {
            onSprite = "GuildMain_1007";
            offSprite = "GuildMain_1125";
        }
        else if (a_GO.name.Contains("g46_4"))
        {
            onSprite = "DungeonJewelry_1003";
            offSprite = "DungeonJewelry_1050";
        }
        else if (a_GO.name.Contains("g10_1"))
        {
            onSprite = "Scenario_1007";
            offSprite = "Scenario_1041";
        }
        else
        {
            onSprite = "Lobby_1004";
            offSprite = "Lobby_1024";
        }

        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, offSprite, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, onSprite, true);
        }
    }

    /// <summary>
    /// Same name matching as SetChanceBtnBG, for the icon. For g46_4 the on and off sprites are the
    /// same, so only the other windows change the icon with level.
    /// </summary>
    public void SetChanceIcon(GameObject a_GO)
    {
        string onSprite = string.Empty;
        string offSprite = string.Empty;

        if (a_GO.name.Contains("g2_3"))
        {
            onSprite = "Lobby_1011";
            offSprite = "Lobby_1025";
        }
        else if (a_GO.name.Contains("g1_16"))
        {
            onSprite = "GuildMain_1010";
            offSprite = "GuildMain_1126";
        }
        else if (a_GO.name.Contains("g46_4"))
        {
            onSprite = "DungeonJewelry_1014";
            offSprite = "DungeonJewelry_1014";
        }
        else if (a_GO.name.Contains("g10_1"))
        {
            onSprite = "Scenario_1006";
            offSprite = "Scenario_1040";
        }
        else
        {
            onSprite = "Lobby_1011";
            offSprite = "Lobby_1025";
        }

        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, offSprite);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, onSprite);
        }
    }

    /// <summary>
    /// Below the open level the window's lock sprite is set; at or above it string.Empty is passed
    /// to SetUISprite instead.
    /// </summary>
    public void SetChanceBtnLockIcon(GameObject a_GO)
    {
        string onSprite = string.Empty;

        if (a_GO.name.Contains("g2_3"))
        {
            onSprite = "Lobby_1030";
        }
        else if (a_GO.name.Contains("g1_16"))
        {
            onSprite = "GuildMain_1024";
        }
        else if (a_GO.name.Contains("g46_4"))
        {
            onSprite = "DungeonJewelry_1052";
        }
        else if (a_GO.name.Contains("g10_1"))
        {
            onSprite = "Scenario_1028";
        }
        else
        {
            onSprite = "Lobby_1030";
        }

        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, onSprite);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, string.Empty);
        }
    }

    /// <summary>
    /// Does nothing if the object has no UILabel. Below the open level it shows the level-formatted
    /// message with a black and white gradient; otherwise it shows the open text with a gradient
    /// from two fixed RGBA hex colours. The TryParseHtmlString results are not checked.
    /// </summary>
    public void SetChanceBtnLabel(GameObject a_GO)
    {
        UILabel label = a_GO.GetComponent<UILabel>();
        if (label)
        {
            long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
            if (userLvl < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
            {
                string message = CSUtils.GetLocalString("CSG2_3__23");
                label.text = string.Format(message, CSReadOnly.DEF_CHANCE_OPEN_LEVEL);
                label.gradientBottom = Color.black;
                label.gradientTop = Color.white;
            }
            else
            {
                label.text = CSUtils.GetLocalString("CSG2_3__17");
                Color bottom, top;
                ColorUtility.TryParseHtmlString("#FFC74FFF", out bottom);
                ColorUtility.TryParseHtmlString("#FFEFBFFF", out top);
                label.gradientBottom = bottom;
                label.gradientTop = top;
            }
        }
    }

    /// <summary>
    /// Jewel dungeon button background: same level gate as the chance button, but against
    /// DEF_JEWELDUNGEON_OPEN_LEVEL and with fixed lobby sprites and no name matching.
    /// </summary>
    public void SetJewelDunBtnBG(GameObject a_GO)
    {
        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Lobby_1024", true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Lobby_1004", true);
        }
    }

    /// <summary>
    /// Jewel dungeon icon: the locked sprite below the open level, the normal one at or above it.
    /// </summary>
    public void SetJewelDunBtnIcon(GameObject a_GO)
    {
        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, "Lobby_1026");
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, "Lobby_1012");
        }
    }

    /// <summary>
    /// Jewel dungeon lock: the lock sprite below the open level, string.Empty at or above it.
    /// </summary>
    public void SetJewelDunBtnLockIcon(GameObject a_GO)
    {
        long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (userLvl < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, "Lobby_1030");
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, string.Empty);
        }
    }

    /// <summary>
    /// Same as SetChanceBtnLabel with the jewel dungeon level and open text; it reuses the
    /// CSG2_3__23 format key for the locked message.
    /// </summary>
    public void SetJewelDunBtnLabel(GameObject a_GO)
    {
        UILabel label = a_GO.GetComponent<UILabel>();
        if (label)
        {
            long userLvl = CSUsersInfo.Instance.GetPlayerLevel(0);
            if (userLvl < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
            {
                string message = CSUtils.GetLocalString("CSG2_3__23");
                label.text = string.Format(message, CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL);
                label.gradientBottom = Color.black;
                label.gradientTop = Color.white;
            }
            else
            {
                label.text = CSUtils.GetLocalString("CSG2_3__21");
                Color bottom, top;
                ColorUtility.TryParseHtmlString("#FFC74FFF", out bottom);
                ColorUtility.TryParseHtmlString("#FFEFBFFF", out top);
                label.gradientBottom = bottom;
                label.gradientTop = top;
            }
        }
    }

    /// <summary>
    /// Reads the item's current grade and awakening and hands them to UpdateStarGrid with the
    /// default star sprites.
    /// </summary>
    public void UpdateItemGradeGrid(GameObject gridObj, long itemUID)
    {
        long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(itemUID);
        long specialGrade = CSItemBasicInfo.Instance.GetItemAwakening(itemUID);

        UpdateStarGrid(gridObj, curGrade, specialGrade);
    }

    /// <summary>
    /// Draws commander grade stars. It first hides every UISprite under gridObj, inactive ones
    /// included, plus one on gridObj itself if present. A cmdUID of 0 or less leaves them all
    /// hidden. Then the first min(grade, sprite count) are shown, and the first specialGrade of
    /// those get the special sprite. Example: grade 5, awakening 2 and 6 sprites give sprites 0-1
    /// special, 2-4 normal and 5 hidden.
    /// </summary>
    public void UpdateCMDGradeGrid(GameObject gridObj, long cmdUID)
    {
        UISprite[] sprites = gridObj.GetComponentsInChildren<UISprite>(true);

        if (sprites != null)
        {
            for (int i = 0; i < sprites.Length; ++i)
            {
                sprites[i].gameObject.SetActive(false);
            }

            if (cmdUID > 0)
            {

                UIGrid grid = gridObj.GetComponent<UIGrid>();
                if (grid != null)
                {
                    long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmdUID);
                    long specialGrade = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdUID);

                    string sprite = "Common_1033";
                    string sprite_special = "Common_1034";
                    // Cells are reset to square first, so a grid last drawn at max grade does not
                    // keep its narrower width.
                    grid.cellWidth = grid.cellHeight;

                    if (curGrade >= CSCMDBasicInfo.Instance.GetCMDMaxGrade())
                    {
                        sprite = "Common_1033";
                        sprite_special = "Common_1034";
                        // At or above the maximum grade the cells shrink to 80% of the height; the
                        // sprite names stay the defaults.
                        grid.cellWidth = grid.cellHeight * 0.8f;
                    }

                    // The (int) cast and the Min against the sprite count keep the loop inside the
                    // array; a grade of 0 or less shows nothing.
                    int max = Mathf.Min((int)curGrade, sprites.Length);

                    for (int index = 0; index < max; ++index)
                    {
                        sprites[index].gameObject.SetActive(true);

                        if (specialGrade > (index))
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[index].gameObject, sprite_special);
                        }
                        else
                        {
                            TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[index].gameObject, sprite);
                        }
                    }

                    // Tells the UIGrid to lay its children out again, since children were just
                    // switched on and off.
                    grid.repositionNow = true;
                }
            }
        }
    }

    /// <summary>
    /// Star drawing shared by item grades and other callers. It works like UpdateCMDGradeGrid
    /// without the UID check or max-grade narrowing, and cells are always square. Non-empty
    /// normalSprite and specialSprite replace the default star sprites. Example: normal 3 and
    /// special 1 show one special star followed by two normal ones.
    /// </summary>
    public void UpdateStarGrid(GameObject gridObj, long normal, long special, string normalSprite = "", string specialSprite = "")
    {
        UISprite[] sprites = gridObj.GetComponentsInChildren<UISprite>(true);

        if (sprites != null)
        {
            for (int index = 0; index < sprites.Length; ++index)
            {
                sprites[index].gameObject.SetActive(false);
            }

            UIGrid grid = gridObj.GetComponent<UIGrid>();
            if (grid != null)
            {
                string sprite = "Common_1033";
                string sprite_special = "Common_1034";

                if (string.IsNullOrEmpty(normalSprite) == false)
                {
                    sprite = normalSprite;
                }

                if (string.IsNullOrEmpty(specialSprite) == false)
                {
                    sprite_special = specialSprite;
                }

                grid.cellWidth = grid.cellHeight;

                // A negative normal count makes max negative, so every star stays hidden after the
                // reset above.
                int max = Mathf.Min((int)normal, sprites.Length);

                for (int index = 0; index < max; ++index)
                {
                    sprites[index].gameObject.SetActive(true);

                    if (special > (index))
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[index].gameObject, sprite_special);
                    }
                    else
                    {
                        TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[index].gameObject, sprite);
                    }
                }

                grid.repositionNow = true;

            }
        }
    }

    /// <summary>
    /// Flag stored for other code; it starts as true and nothing in this class reads it.
    /// </summary>
    public bool IsNetworkReceived
    {
        get { return _IsNetworkReceived; }
        set { _IsNetworkReceived = value; }
    }
}
