/*
 * Supplies the values for the battle screen's tactic slots, reinforcement portraits, speed and
 * auto buttons, and commander tooltips. Each Onxxx_ handler receives the target GameObject and a
 * key value. It sets resultType to say whether the returned string is an image name, a text string
 * or nothing, and returns that string. Some handlers also change the object's collider, button,
 * toggle, alpha or child effects. Left-side slot handlers read tactic objects 0 to 2 of
 * GetLeftAID, and right-side ones read those of GetRightAID; both use USE_STATE, where 0 means not
 * yet used, and TACTICMAP. The left-side BG and Icon handlers also require CurbattleTurn to be at
 * least 5. OnPressSelectAction and OnReleaseSelectAction are bound by name from a BG handler, and
 * they open and close the g5_4 popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using GameDataInfo;

public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Picks the background image for left tactic slot 1. It returns "UI_1906" and enables the
    /// collider only when there is a left actor, slot 1 has an object, CurbattleTurn is at least 5
    /// and USE_STATE is 0. On every other path that has a left actor, it disables the collider,
    /// calls ToggleOff and keeps "UI_1905". Example: turn 4 with an unused slot gives "UI_1905" and
    /// a disabled collider; turn 5 with the same slot gives "UI_1906" and an enabled collider.
    /// </summary>
    private string Onxxx_8201_3_1_2_1_0_BG(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;
    
        // This default survives every path except the one where the slot is unused and the turn is
        // 5 or later, so callers always receive an image name.
        strResult = "UI_1905";

        // When the left actor id is 0 or less, cgo's collider and toggle are not touched at all,
        // so they keep whatever state an earlier refresh left.
        if(CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            // The slot index 1 is hard-coded here. The sibling handlers differ mainly in this
            // index, so a change to the rules should be applied to all of them.
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 1);
            if(p!= null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                var l_curTurn = CSBattleObjectMgr.Instance.CurbattleTurn;
                // This is the turn gate: on turns 1 to 4 the slot stays locked even if it is
                // unused. Example: CurbattleTurn 4 goes to the else branch, and CurbattleTurn 5
                // with USE_STATE 0 reaches the UI_1906 branch.
                if(l_curTurn >= 5)
                {
                    if(useState == 0)
                    {
                        // 0 എന്നാലുപയോഗിചിടുല്ല 
                        strResult = "UI_1906";  // 켜진 상태 
                        // This is the only line in the handler that leaves the slot's collider
                        // enabled; every other branch passes false.
                        CSUtilManager.Instance.SetBoxColliderState(cgo, true);
                    }
                    else
                    {
                        // !0 എന്നാലവരുപയോഗിച്ചിടുണ്ട് 
                        CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                        // A used slot gets the same pair of calls, collider off and then
                        // ToggleOff, as a locked slot or a missing tactic object, so all three
                        // look alike apart from the default image.
                        CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
                    }
                }
                else    // 5턱 내에서 그냥 사용못하는 icon_코스트 사용앱  
                {
                    CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                    CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
                }
            }
            else
            {
                // A missing tactic object for slot 1 is treated exactly like a locked slot.
                CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
            }

        }

        return strResult;
    }
    /// <summary>
    /// Applies the same background rules as the slot 1 handler, but reads left tactic slot 2:
    /// "UI_1906" with an enabled collider only when the slot is unused at turn 5 or later.
    /// </summary>
    private string Onxxx_8201_3_1_2_2_0_BG(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;
    
        strResult = "UI_1905";

        if(CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            // Slot index 2 is the only difference from the slot 1 handler above.
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 2);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                var l_curTurn = CSBattleObjectMgr.Instance.CurbattleTurn;
                // The threshold of 5 must match the one in the slot 1 handler and in the Icon
                // handlers, or the background and the icon will disagree about whether the slot is
                // open.
                if (l_curTurn >= 5)
                {
                    if (useState == 0)
                    {
                        // 0 എന്നാലുപയോഗിചിടുല്ല 
                        strResult = "UI_1906";   // 켜진 상태  
                        CSUtilManager.Instance.SetBoxColliderState(cgo, true);
                    }
                    else
                    {
                        // !0 എന്നാലവരുപയോഗിച്ചിടുണ്ട് 
                        CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                        CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
                    }
                }
                else    // 5턱 내에서 그냥 사용못하는 icon_코스트 사용앱  
                {
                    CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                    CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
                }
            }
            else
            {
                CSUtilManager.Instance.SetBoxColliderState(cgo, false);
                CSUtilManager.Instance.ToggleOff(cgo, 0, 0);
            }
        }

        return strResult;
    }

    /// <summary>
    /// 전술 시스템 1번 좌측 
    /// </summary>
    private string Onxxx_8201_3_1_2_0_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Builds the icon for left slot 0. The result is the item icon name for the slot's
        // TACTICMAP, with "_D" appended when the slot is used or the turn is below 5. It is an
        // empty string when there is no left actor, the skill-cost money is 0 or less, or the slot
        // has no object. An unused slot from turn 5 onward keeps the plain name and gets a looping
        // UI effect.
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            // Reads the COMMANDERSKILLCOST balance through MONEY_1. At 0 or below, no icon name is
            // set at all, not even a "_D" one, so the image comes back empty.
            var l_money = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(ClientCommon.PlayerInfoType.MONEY_1, (int)GameDataInfo.Money_Type.COMMANDERSKILLCOST);
            if (l_money > 0)
            {
                var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 0);
                if (p != null)
                {
                    var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                    // The base name is taken before any state checks, so the "_D" suffix is always
                    // appended to the icon of this slot's TACTICMAP.
                    strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                    var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    var l_curTurn = CSBattleObjectMgr.Instance.CurbattleTurn;
                    if (l_curTurn >= 5)
                    {
                        if (useState == 0)
                        {
                            // 0 എന്നാലുപയോഗിചിടുല്ല 
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if(l_EffectRenderQ == null)
                            {
                                var effect = TSingleton<CSEffectManager>.Instance.PlayUIEffect("eff_ui_iconcontinuously", cgo.transform);
                                // The spawned effect is parented under cgo.transform and then
                                // scaled to 120 on every axis.
                                effect.transform.localScale = new Vector3(120, 120, 120);
                            }
                        }
                        else
                        {
                            // !0 എന്നാലവരുപയോഗിച്ചിടുണ്ട് 
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if (l_EffectRenderQ != null)
                            {
                                // When the slot has been used, the effect's whole GameObject is
                                // destroyed. The next refresh then finds no CSEffectRenderQ and
                                // spawns nothing, because the used branch never spawns one.
                                UnityEngine.Object.Destroy(l_EffectRenderQ.gameObject);
                            }

                            // The disabled variant is the base icon name plus "_D"; for example, a
                            // base name N becomes "N_D".
                            strResult += "_D";// disabled
                        }
                    }
                    else    // 5턱 내에서 그냥 사용못하는 icon_코스트 사용앱  
                    {
                        strResult += "_D";// disabled
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Builds the same icon as the slot 0 handler, for left tactic slot 1: the TACTICMAP icon, "_D"
    /// when used or before turn 5, and a looping effect only for an unused slot from turn 5.
    /// </summary>
    private string Onxxx_8201_3_1_2_1_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var l_money = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(ClientCommon.PlayerInfoType.MONEY_1, (int)GameDataInfo.Money_Type.COMMANDERSKILLCOST);
            if (l_money > 0)
            {
                // Slot index 1 is the only difference from the slot 0 icon handler.
                var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 1);
                if (p != null)
                {
                    var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                    strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                    var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    var l_curTurn = CSBattleObjectMgr.Instance.CurbattleTurn;
                    if (l_curTurn >= 5)
                    {
                        if (useState == 0)
                        {
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if (l_EffectRenderQ == null)
                            {
                                // The effect is spawned only when no CSEffectRenderQ exists under
                                // cgo, so repeated calls keep at most the one that this code
                                // creates.
                                var effect = TSingleton<CSEffectManager>.Instance.PlayUIEffect("eff_ui_iconcontinuously", cgo.transform);
                                effect.transform.localScale = new Vector3(120, 120, 120);
                            }
                        }
                        else
                        {
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if (l_EffectRenderQ != null)
                            {
                                UnityEngine.Object.Destroy(l_EffectRenderQ.gameObject);
                            }

                            strResult += "_D";// disabled
                        }
                    }
                    else    // 5턱 내에서 그냥 사용못하는 icon_코스트 사용앱  
                    {
                        strResult += "_D";// disabled
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Builds the same icon for left tactic slot 2. It needs a positive skill-cost balance and an
    /// existing slot object before any name is returned.
    /// </summary>
    private string Onxxx_8201_3_1_2_2_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var l_money = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(ClientCommon.PlayerInfoType.MONEY_1, (int)GameDataInfo.Money_Type.COMMANDERSKILLCOST);
            if (l_money > 0)
            {
                // Slot index 2 is hard-coded, which matches the slot 2 BG and Amount handlers.
                var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 2);
                if (p != null)
                {
                    var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                    strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                    var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    var l_curTurn = CSBattleObjectMgr.Instance.CurbattleTurn;
                    if (l_curTurn >= 5)
                    {
                        if (useState == 0)
                        {
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if (l_EffectRenderQ == null)
                            {
                                var effect = TSingleton<CSEffectManager>.Instance.PlayUIEffect("eff_ui_iconcontinuously", cgo.transform);
                                effect.transform.localScale = new Vector3(120, 120, 120);
                            }
                        }
                        else
                        {
                            CSEffectRenderQ l_EffectRenderQ = cgo.GetComponentInChildren<CSEffectRenderQ>();
                            if (l_EffectRenderQ != null)
                            {
                                UnityEngine.Object.Destroy(l_EffectRenderQ.gameObject);
                            }
                            strResult += "_D";// disabled
                        }
                    }
                    else    // 5턱 내에서 그냥 사용못하는 icon_코스트 사용앱  
                    {
                        strResult += "_D";// disabled
                    }
                }
            }
        }

        return strResult;
    }


    /// <summary>
    /// Gives the price text for left slot 0. GetItemAmountTID is called on the slot's TACTICMAP
    /// value and the result is formatted with GetString_Currency. Unlike the Icon handlers, it
    /// checks neither the money balance nor the turn, so the price shows even while the slot is
    /// locked.
    /// </summary>
    private string Onxxx_8201_3_1_2_0_2_Amount(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 0);
            if (p != null)
            {
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                // A TACTICMAP of 0 or less means there is no item to price, and the label stays
                // empty.
                if (tacticMaporTid > 0)
                {
                    var price = CSItemBasicInfo.Instance.GetItemAmountTID(tacticMaporTid);
                    // A price of 0 or less also leaves the label empty instead of showing a zero
                    // amount.
                    if (price > 0)
                    {
                        strResult = CSUtils.Instance.GetString_Currency(price);
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Gives the price text for left slot 1, using the same rules as slot 0: empty unless both the
    /// TACTICMAP id and its amount are positive.
    /// </summary>
    private string Onxxx_8201_3_1_2_1_2_Amount(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 1);
            if (p != null)
            {
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                if (tacticMaporTid > 0)
                {
                    var price = CSItemBasicInfo.Instance.GetItemAmountTID(tacticMaporTid);
                    if (price > 0)
                    {
                        strResult = CSUtils.Instance.GetString_Currency(price);
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Gives the price text for left slot 2, using the same lookup and the same two positive-value
    /// guards.
    /// </summary>
    private string Onxxx_8201_3_1_2_2_2_Amount(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 2);
            if (p != null)
            {
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);
                if (tacticMaporTid > 0)
                {
                    var price = CSItemBasicInfo.Instance.GetItemAmountTID(tacticMaporTid);
                    if (price > 0)
                    {
                        strResult = CSUtils.Instance.GetString_Currency(price);
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Controls the cancel button for left slot 0. The button is first turned off, and it is turned
    /// back on only when the slot is unused, a UIToggle is found on cgo or an ancestor, and that
    /// toggle is off. Example: unused slot with toggle value false gives an enabled button; toggle
    /// value true keeps it disabled. The method always returns an empty string with resultType
    /// None.
    /// </summary>
    private string Onxxx_8201_3_1_2_0_0_3_ToggleCancelBtn(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;
        // Turning the button off first makes disabled the outcome of every early exit: no left
        // actor, no slot object, a used slot or no toggle.
        CSUtilManager.Instance.SetButtonState(cgo, false);

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 0);
            if(p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                if(useState == 0)
                {
                    // GetComponentInParent also checks cgo itself before walking up its ancestors.
                    var toggle = cgo.GetComponentInParent<UIToggle>();
                    if(toggle != null)
                    {
                        if(toggle.value)
                        {
                            // 켜진 상태 

                        }
                        else
                        {
                            CSUtilManager.Instance.SetButtonState(cgo, true);
                        }
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Applies the same cancel-button rules to left slot 1: disabled by default, enabled only for
    /// an unused slot whose parent toggle is off.
    /// </summary>
    private string Onxxx_8201_3_1_2_1_0_3_ToggleCancelBtn(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;
        CSUtilManager.Instance.SetButtonState(cgo, false);

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 1);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                if (useState == 0)
                {
                    // The toggle's current value decides whether the button is enabled, so this
                    // handler has to run again after the toggle changes.
                    var toggle = cgo.GetComponentInParent<UIToggle>();
                    if (toggle != null)
                    {
                        if (toggle.value)
                        {
                            // 켜진 상태 

                        }
                        else
                        {
                            CSUtilManager.Instance.SetButtonState(cgo, true);
                        }
                    }
                }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Applies the same cancel-button rules to left slot 2, with the slot index hard-coded as 2.
    /// </summary>
    private string Onxxx_8201_3_1_2_2_0_3_ToggleCancelBtn(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;
        CSUtilManager.Instance.SetButtonState(cgo, false);

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), 2);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                if (useState == 0)
                {
                    var toggle = cgo.GetComponentInParent<UIToggle>();
                    if (toggle != null)
                    {
                        if (toggle.value)
                        {
                            // 켜진 상태 

                        }
                        else
                        {
                            CSUtilManager.Instance.SetButtonState(cgo, true);
                        }
                    }
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// Builds the description label for the left tactic slot whose index is keyValue, rather than a
    /// fixed index. It reads TACTIC_AE_TID, looks up CAE_NAME and CAE_DESC in the AE_Commander
    /// table, and formats each into its localized template. The two lines are joined with "\n".
    /// With no left actor or no slot object, the label is empty.
    /// </summary>
    private string Onxxx_8201_3_1_2_3_1_Label(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetLeftAID() > 0)
        {
            // keyValue is passed straight in as the slot index, so whoever calls this handler
            // decides which slot it describes.
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetLeftAID(), keyValue);
            if (p != null)
            {
                var tacitcsItemTid = p.GetVarValue(tactobject_basic.vComponent.TACTIC_AE_TID);

                var csv_name = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", tacitcsItemTid);
                var csv_desc = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", tacitcsItemTid);

                // The localized strings "CSBattle_UIManager__6" and "__7" must each contain a {0}
                // placeholder for the name and the description respectively.
                strResult = string.Format(CSUtils.GetLocalString("CSBattle_UIManager__6"), csv_name);
                strResult += "\n";
                strResult += string.Format(CSUtils.GetLocalString("CSBattle_UIManager__7"), csv_desc);

            }
        }

        return strResult;
    }
    /// <summary>
    /// Hides the right-side tactics group by setting its alpha to 0 when there is no right actor or
    /// IsFreeWarAI is true. On every other path the alpha is left as it was; this handler never
    /// sets it back to visible.
    /// </summary>
    private string Onxxx_8201_3_2_2_TacticsGroup(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;

        // 처음 진입시 있는 id를 가지고 있음 
        if(CSBattleObjectMgr.Instance.GetRightAID() <= 0)
        {
            CSUtilManager.Instance.SetWidgetAlpha(cgo, 0);
        }
        else if(CSBattleObjectMgr.Instance.IsFreeWarAI())
        {
            CSUtilManager.Instance.SetWidgetAlpha(cgo, 0);
        }

        return strResult;
    }
    /// <summary>
    /// Picks the background for right slot 0: "UI_1906" when the slot is unused, otherwise
    /// "UI_1905". Unlike the left side, there is no turn gate and no collider or toggle change.
    /// </summary>
    private string Onxxx_8201_3_2_2_0_0_BG(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        strResult = "UI_1905";

        if (CSBattleObjectMgr.Instance.GetRightAID()  > 0 )
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 0);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    if (useState == 0)
                    {
                        // 0 എന്നാലുപയോഗിചിടുല്ല 
                        strResult = "UI_1906";
                    }
            }
        }

        return strResult;
    }
    /// <summary>
    /// Picks the background for right slot 1 with the same two outcomes, keyed only on USE_STATE.
    /// </summary>
    private string Onxxx_8201_3_2_2_1_0_BG(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        strResult = "UI_1905";

        if (CSBattleObjectMgr.Instance.GetRightAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 1);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    if (useState == 0)
                    {
                        // 0 എന്നാലുപയോഗിചിടുല്ല 
                        strResult = "UI_1906";
                    }
            }
        }


        return strResult;
    }
    /// <summary>
    /// Picks the background for right slot 2 with the same two outcomes. A missing right actor or
    /// slot object keeps "UI_1905".
    /// </summary>
    private string Onxxx_8201_3_2_2_2_0_BG(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        strResult = "UI_1905";

        if (CSBattleObjectMgr.Instance.GetRightAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 2);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);

                    if (useState == 0)
                    {

                        strResult = "UI_1906";
                    }
            }

        }


        return strResult;
    }
    /// <summary>
    /// Builds the icon for right slot 0. Only a used slot gets an icon, namely its TACTICMAP icon
    /// name plus "_D"; an unused slot returns an empty string.
    /// </summary>
    private string Onxxx_8201_3_2_2_0_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetRightAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 0);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                // TACTICMAP is read before the check, but it is only used when the slot has been
                // used.
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);

                    if (useState != 0)
                    {
                        // !0 എന്നാലുപയോഗിച്ചിടുണ്ട് 
                        strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                        strResult += "_D";// disabled
                    }
            }
        }


        return strResult;
    }
    /// <summary>
    /// Builds the icon for right slot 1 with the same rule: disabled icon when used, empty string
    /// when unused.
    /// </summary>
    private string Onxxx_8201_3_2_2_1_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetRightAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 1);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);

                    if (useState != 0)
                    {
                        // !0 എന്നാലവരുപയോഗിച്ചിടുണ്ട് 
                        strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                        strResult += "_D";// disabled
                    }
            }
        }


        return strResult;
    }
    /// <summary>
    /// Builds the icon for right slot 2 with the same rule. It has no money or turn checks, unlike
    /// the left-side icons.
    /// </summary>
    private string Onxxx_8201_3_2_2_2_1_Icon(GameObject  cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (CSBattleObjectMgr.Instance.GetRightAID() > 0)
        {
            var p = CSBattleObjectMgr.Instance.GetTactObject(CSBattleObjectMgr.Instance.GetRightAID(), 2);
            if (p != null)
            {
                var useState = p.GetVarValue(tactobject_basic.vComponent.USE_STATE);
                var tacticMaporTid = p.GetVarValue(tactobject_basic.vComponent.TACTICMAP);

                    if (useState != 0)
                    {
                        // !0 എന്നാലവരുപയോഗിച്ചിടുണ്ട് 
                        strResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tacticMaporTid);
                        strResult += "_D";// disabled
                    }
            }
        }


        return strResult;
    }

    /// <summary>
    /// Finds the portrait path of the reinforcement whose REINFORCEMENT_INDEX equals a_Index, in
    /// the left or right list chosen by isLeft. It scans in list order and returns CMD_PORTRAIT_MR
    /// for the first match with a positive aid and a positive commander tid. A match that fails
    /// those checks does not end the scan. If nothing matches, it returns an empty string.
    /// </summary>
    string GetReinforcementPath(long a_Index, bool isLeft)
    {
        var l_commanderBOArray = CSBattleObjectMgr.Instance.m_Battledata.GetCommanderBOReinforcementsList(isLeft);
        for (int i = 0, iMax = l_commanderBOArray.Count; i < iMax; ++i)
        {
            var l_bo_aid = l_commanderBOArray[i];
            // Ids whose battle object cannot be found are skipped, so stale entries in the list do
            // no harm.
            var l_bo = CSBattleObjectMgr.Instance.GetBattleObject(l_bo_aid);
            if (l_bo != null)
            {
                long l_rein_index;
                // The reinforcement index is read through an out parameter from the object's
                // signal data.
                l_bo.GetVarValue(secure_battle_object_signaldata.vComponent.REINFORCEMENT_INDEX, out l_rein_index);
                if (l_rein_index == a_Index)
                {
                    if (l_bo_aid > 0)
                    {
                        long tid = CSPlayer.Instance.GetCMD_TID(l_bo_aid);
                        if (tid > 0)
                        {
                            return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", tid);
                        }
                    }
                }
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Runs the same scan as GetReinforcementPath but returns the battle object itself. That is the
    /// first object whose REINFORCEMENT_INDEX equals index, or null when none does.
    /// </summary>
    CSBattleObject GetReinforcement(long index, bool isLeft)
    {
        CSBattleObject o = null;
        List<long> l_list = CSBattleObjectMgr.Instance.m_Battledata.GetCommanderBOReinforcementsList(isLeft);
        for (int i = 0, iMax = l_list.Count; i < iMax; ++i)
        {
            var l_bo_aid = l_list[i];
            CSBattleObject l_bo = CSBattleObjectMgr.Instance.GetBattleObject(l_bo_aid);

            if (l_bo != null)
            {
                long l_rein_index;
                l_bo.GetVarValue(secure_battle_object_signaldata.vComponent.REINFORCEMENT_INDEX, out l_rein_index);

                if (l_rein_index == index)
                {
                    o = l_bo;
                    // Breaking at the first match means that if two objects share an index, the
                    // one later in the list is never returned.
                    break;
                }
            }
        }
        return o;
    }
    /// <summary>
    /// Returns the ASK_NAME text of the Skill_Active row keyed by keyValue.
    /// </summary>
    private string Onxxx_8201_3_3_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        strResult = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
        return strResult;
    }
    /// <summary>
    /// Returns the ASK_USE_BACT value of the Skill_Active row as text, with any negative value
    /// shown as "ALL". Examples: -1 gives "ALL", 0 gives "0", 3 gives "3".
    /// </summary>
    private string Onxxx_8201_3_3_1_1_3_Bact(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long value = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", keyValue);

        if (value < 0)
        {
            return "ALL";
        }
        return value.ToString();
    }
    /// <summary>
    /// Returns the commander portrait for the actor id in keyValue: GetCMD_TID first, then
    /// CMD_PORTRAIT_MR. The result is empty when either the id or the tid is 0 or less.
    /// </summary>
    private string Onxxx_8201_2_2_2_5_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long tid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (tid > 0)
            {
                strResult = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", tid);
            }
        }
        return strResult;
    }
    /// <summary>
    /// Uses the same portrait lookup as 8201_2_2_2_5_Icon, keyed by keyValue.
    /// </summary>
    private string Onxxx_8201_2_3_2_5_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long tid = CSPlayer.Instance.GetCMD_TID(keyValue);
            if (tid > 0)
            {
                strResult = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", tid);
            }
        }
        return strResult;
    }

    private string Onxxx_8201_2_3_2_3_TextHP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Forwards to the 2_2_2_3 handler, so both widgets read their value from the left actor's
        // player info.
        return Onxxx_8201_2_2_2_3_TextHP(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }
    private string Onxxx_8201_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Always returns the same localized string, whatever arguments it gets.
        return CSUtils.GetLocalString("CSBattle_UIManager__2");
    }
    /// <summary>
    /// Returns the saved battle speed as a digit: X1 gives "1", X2 gives "2", X3 gives "3", and any
    /// other stored value gives an empty string. resultType is None even though text is returned.
    /// </summary>
    private string Onxxx_8201_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;

        if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == (int)CSBattleObjectMgr.BATTLE_SPEED.X1)
        {
            strResult = "1";
        }
        else if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == (int)CSBattleObjectMgr.BATTLE_SPEED.X2)
        {
            strResult = "2";
        }
        else if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == (int)CSBattleObjectMgr.BATTLE_SPEED.X3)
        {
            strResult = "3";
        }

        return strResult;
    }
    /// <summary>
    /// Returns a count from the left actor's player info, using the GACHA_psoket0 column of the
    /// entry for keyValue. A negative value is clamped to 0 and logged as an error, so the label
    /// never shows a negative number. If keyValue is 0 or less, the result is empty.
    /// </summary>
    private string Onxxx_8201_2_2_2_3_TextHP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long PID = CSBattleObjectMgr.Instance.GetLeftAID();
            long param = (int)CSPlayer.Instance.GetPlayerInfo(PID).GetPlayerData(keyValue, (long)Player_Play_Info.GACHA_psoket0);
            if (param < 0)
            {
                param = 0;
                Debug.LogError("HP Is Not Found [ ID : " + keyValue + " ] , [ Amount : " + param + " ]");
            }
            strResult = param.ToString();
        }
        return strResult;
    }

    /// <summary>
    /// Registers the tooltip touch events for the commander in keyValue on cgo. During the troop
    /// tutorial it clears cgo's events first and registers only a click that opens the popup.
    /// Otherwise a press opens the popup and a release closes it. The handlers are passed by their
    /// method names as strings, so renaming OnPressSelectAction or OnReleaseSelectAction also
    /// requires changing these strings.
    /// </summary>
    private string Onxxx_8201_2_1_3_3_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            if (TutorialInfo.Instance.IsCurTutorialTroop() == true)
            {
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectAction", CSEnum.INPUT.EVENT_TYPE.CLICK, this);
            }
            else
            {
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectAction", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectAction", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
            }

        }
        return strResult;
    }
    /// <summary>
    /// Sets the auto-battle button. Tutorial troop 10001 forces CONTROL_DISABLE and troop 10002
    /// forces CONTROL. Otherwise the saved auto preference decides: true gives AUTO_ACTIVE and
    /// false gives CONTROL. The tutorial checks come first, so they override the saved preference.
    /// </summary>
    private string Onxxx_8201_2_1_1_AutoToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (TSingleton<TutorialInfo>.Instance.IsCur10001Troop())
        {
            OnUpdateAutoButton(AUTO_BATTLE_STATE.CONTROL_DISABLE);
        }
        else if (TSingleton<TutorialInfo>.Instance.IsCur10002Troop())
        {
            OnUpdateAutoButton(AUTO_BATTLE_STATE.CONTROL);
        }
        else
        {
            if (PlayerPrefsInfo.Instance.GetBattleAutoState())
            {
                OnUpdateAutoButton(AUTO_BATTLE_STATE.AUTO_ACTIVE);
            }
            else
            {
                OnUpdateAutoButton(AUTO_BATTLE_STATE.CONTROL);
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Sets the speed button from the saved speed. X2 or X3 gives sprite "Battle_1026", the
    /// matching digit and the speed effect; anything else gives "Battle_1052" and "1". In PVP, the
    /// speed is then forced to X2 with sprite "Battle_1054". If cgo has no UILabel child, nothing
    /// is changed.
    /// </summary>
    private string Onxxx_8201_2_1_2_SpeedButton(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        UILabel l_label = cgo.GetComponentInChildren<UILabel>();
        if (l_label != null)
        {
            if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == (int)CSBattleObjectMgr.BATTLE_SPEED.X2)
            {
                CSUtilManager.Instance.SetButtonState(cgo, "Battle_1026");
                l_label.text = "2";
                int effectIndex = GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Speed);
                TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectIndex, cgo.transform.position, cgo.transform, true);
                OnUpdateEffectAttribute("8201_2_1_2_SpeedButton");
            }
            else if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == (int)CSBattleObjectMgr.BATTLE_SPEED.X3)
            {
                CSUtilManager.Instance.SetButtonState(cgo, "Battle_1026");
                l_label.text = "3";
                int effectIndex = GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Speed);
                TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectIndex, cgo.transform.position, cgo.transform, true);
                OnUpdateEffectAttribute("8201_2_1_2_SpeedButton");
            }
            else
            {
                CSUtilManager.Instance.SetButtonState(cgo, "Battle_1052");
                l_label.text = "1";
            }

            // PVP 일 경우 X2 배속 고정.
            if (CSBattleObjectMgr.Instance.IsPVP())
            {
                CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X2);
                CSUtilManager.Instance.SetButtonState(cgo, "Battle_1054");
                l_label.text = "2";
                int effectIndex = GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Speed);
                TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectIndex, cgo.transform.position, cgo.transform, true);
                OnUpdateEffectAttribute("8201_2_1_2_SpeedButton");
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Deactivates the emotion widget outside PVP. In PVP it is left in whatever active state it
    /// already had, not switched on.
    /// </summary>
    private string Onxxx_8201_2_1_6_Emotion(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (CSBattleObjectMgr.Instance.IsPVP() == false)
        {
            cgo.SetActive(false);
        }
        else
        {
            // PVP 일경우 활성화 된다.
        }

        return string.Empty;
    }
    // 터치이벤트
    public void OnPressSelectAction(GameObject a_GO, long keyValue)
    {
        // Opens the g5_4 popup with three parts: the commander name, a localized label followed by
        // the battle object's COST, and another localized label followed by the commander's
        // SALE_COST. Each cost stays 0 when its battle object or commander is missing. The text is
        // set only if the opened popup can be cast to CSG5_4; otherwise the popup opens without
        // it.
        if (keyValue > 0)
        {
            long acost = 0;
            long bcost = 0;
            string commandername = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            CSBattleObject BO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (BO != null)
            {
                BO.GetVarValue(secure_battle_object_signaldata.vComponent.COST, out acost);
            }
            LanvoTra.PlayerData.Commander sender = CSPlayer.Instance.GetCommander(keyValue);
            if (sender != null)
            {
                sender.GetData(Commander_Basic.vComponent.SALE_COST, out bcost);
            }
            StringBuilder SB = new StringBuilder();
            SB.Append(commandername);
            SB.Append("\n");
            SB.Append(CSUtils.GetLocalString("CSBattle_UIManager__3"));
            SB.Append(acost);
            SB.Append("\n");
            SB.Append(CSUtils.GetLocalString("CSBattle_UIManager__4"));
            SB.Append(bcost);

            CSG5_4 l_popup = TSingleton<UIPrefabManager>.Instance.UIOpen("g5_4", true, false) as CSG5_4;
            if (l_popup != null)
            {
                l_popup.SetText(SB.ToString());
            }
        }
    }
    // 터치이벤트
    void OnReleaseSelectAction(GameObject a_GO, long keyValue)
    {
        // Closes g5_4 only if it is open, so a release without a matching press does nothing. In
        // the tutorial path no release event is registered, so this is not called there.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("g5_4");
        }
    }
    private string Onxxx_8201_2_2_1_1_ProgressBar(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        long PID = CSBattleObjectMgr.Instance.GetLeftAID();

        // The result and resultType come entirely from InitMiddleCommanderUIProgressBar, which
        // receives all the original arguments.
        return InitMiddleCommanderUIProgressBar(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

}
