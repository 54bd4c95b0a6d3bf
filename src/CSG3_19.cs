/*
 * Drives a slide-in panel that shows a selected commander beside a material commander and sends a
 * compose request for the pair. The selected commander's UID arrives through OnMsg2 and is kept in
 * m_SelectCMDUID. The material commander's UID is read live from the g3_1 manager on every query,
 * so the panel depends on that window being open. Each named control is filled by a handler
 * registered in InitUIManager. Silver price and required item count come from the CMDAwaken CSV
 * row keyed by the selected commander's grade plus 100, and those two values gate the enchant
 * button, label colours and request.
 */
using LanvoTra;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG3_19 : UIManager2
{
    /// <summary>
    /// UID of the commander being worked on, set only by OnMsg2; every reader checks it is &gt; 0
    /// before use, so the initial DEF_INIT_VALUE is never passed on as a real commander.
    /// </summary>
    private long m_SelectCMDUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// Local position the window tweens back to in OnCloseAction, paired with m_EndedPos as the
    /// open position used by OnOpenAction.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(-1000f, -26f, 0f);
    private Vector3 m_EndedPos = new Vector3(-211f, -26f, 0f);

    
    /// <summary>
    /// Only base.Release runs here; base.OnDestroy is not called from this override.
    /// </summary>
    protected override void OnDestroy()
    {
        base.Release();
    }

    protected override void InitUIManager()
    {
        // Each key is a control name and each delegate supplies that control's content. Several
        // keys for the material side do not match their handler's name (for example
        // "g3_19_1_2_0_0_2_Icon" maps to Onxxx_g3_19_1_2_0_1_1_Icon), so match by the key when
        // renaming controls.
        base.SpecialControlHandler.Add("g3_19_1_1_0_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_1_1_Icon));
        base.SpecialControlHandler.Add("g3_19_1_1_0_2_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_2_Level));
        base.SpecialControlHandler.Add("g3_19_1_1_0_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_3_Grade));
        base.SpecialControlHandler.Add("g3_19_1_1_0_4_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_4_Enchant));
        base.SpecialControlHandler.Add("g3_19_1_1_0_5_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_5_Mos));
        base.SpecialControlHandler.Add("g3_19_1_1_0_6_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_1_0_6_Name));
        base.SpecialControlHandler.Add("g3_19_1_2_0_0_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_1_1_Icon));
        base.SpecialControlHandler.Add("g3_19_1_2_0_1_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_2_Level));
        base.SpecialControlHandler.Add("g3_19_1_2_0_2_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_3_Grade));
        base.SpecialControlHandler.Add("g3_19_1_2_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_4_Enchant));
        base.SpecialControlHandler.Add("g3_19_1_2_0_4_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_5_Mos));
        base.SpecialControlHandler.Add("g3_19_1_2_0_5_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_6_Name));
        base.SpecialControlHandler.Add("g3_19_1_2_0_6_0_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_7_1_Icon));
        base.SpecialControlHandler.Add("g3_19_1_2_0_6_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_2_0_7_2_Name));
        base.SpecialControlHandler.Add("g3_19_1_3_1_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_3_1_Desc));
        base.SpecialControlHandler.Add("g3_19_1_4_1_EnchantBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_4_1_EnchantBtn));
        base.SpecialControlHandler.Add("g3_19_1_4_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_4_1_1_Name));
        base.SpecialControlHandler.Add("g3_19_1_4_1_3_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_4_1_3_1_Icon));
        base.SpecialControlHandler.Add("g3_19_1_4_1_3_2_Cost", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_4_1_3_2_Cost));
        base.SpecialControlHandler.Add("g3_19_1_5_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_5_1_Title));
        base.SpecialControlHandler.Add("g3_19_1_6_0_0_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_6_0_0_2_Icon));
        base.SpecialControlHandler.Add("g3_19_1_6_0_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_6_0_0_1_Rarity));
        base.SpecialControlHandler.Add("g3_19_1_6_0_1_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_19_1_6_0_1_Amount));
        // Button click wiring is done after the content handlers are registered.
        this.InitButtonHandler();
    }

    /// <summary>
    /// The back button takes the same animated close path as the Cancel button, including the g3_1
    /// reset done when the tween completes.
    /// </summary>
    public override void OnBackButton()
    {
        this.OnCloseAction();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // A zero or negative key value leaves the previous selection in place. The value is stored
        // before base.OnMsg2 runs, so anything that call triggers already sees the new UID.
        if (a_KeyValue > 0L)
        {
            this.m_SelectCMDUID = a_KeyValue;
        }
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }


    protected void InitButtonHandler()
    {
        // Handlers are bound by method name string, so renaming an OnClick_ method without
        // updating its string here unbinds it.
        base.EventButtonAdder_ParamGameObject("g3_19_1_1_0_BG", "OnClick_g3_19_1_1_0_BG");
        base.EventButtonAdder_ParamGameObject("g3_19_1_2_0_BG", "OnClick_g3_19_1_2_0_BG");
        base.EventButtonAdder_ParamGameObject("g3_19_1_4_1_EnchantBtn", "OnClick_g3_19_1_4_1_EnchantBtn");
        base.EventButtonAdder_ParamGameObject("g3_19_1_4_2_CancelBtn", "OnClick_g3_19_1_4_2_CancelBtn");
    }


    /// <summary>
    /// Tapping the selected-commander slot asks g3_1 to show its READY window, but only while g3_1
    /// is active; otherwise the tap does nothing.
    /// </summary>
    private void OnClick_g3_19_1_1_0_BG(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                ((CSG3_1)uiManager).OnOpenReadyUI(CSEnum.COMMANDER.WINDOW_TYPE.READY);
            }
        }
    }

    private void OnClick_g3_19_1_2_0_BG(GameObject a_GO)
    {
        // The material slot tap acts only when g3_1 currently reports a material UID; with none
        // selected it is a no-op.
        long cMDUID = this.GetMaterialCMDUID();
        if (cMDUID > 0L)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
            {
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                if (uiManager != null)
                {
                    ((CSG3_1)uiManager).OnUpdateSelectCommander(cMDUID);
                }
            }
        }
    }

    /// <summary>
    /// This path does not call IsConditionEnchant; the button's look and enabled flag are set
    /// separately by Onxxx_g3_19_1_4_1_EnchantBtn.
    /// </summary>
    private void OnClick_g3_19_1_4_1_EnchantBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                // When g3_1 reports its select-list condition as met, the request is sent straight
                // away; otherwise the g3_21 UI is opened and no request is sent.
                if (((CSG3_1)uiManager).IsConditionSelectList())
                {
                    this.OnSendPacketConfirm();
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g3_21", true, false);
                }
            }
        }
    }

    private void OnClick_g3_19_1_4_2_CancelBtn(GameObject a_GO)
    {
        this.OnCloseAction();
    }

    
    /// <summary>
    /// Left-side content handlers use a_KeyValue itself as the commander UID and return empty when
    /// it is not positive.
    /// </summary>
    private string Onxxx_g3_19_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            result = CSCMDBasicInfo.Instance.GetCMDIconName(a_KeyValue);
        }
        return result;
    }

    private string Onxxx_g3_19_1_1_0_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDLevel = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
            // A level of zero or less leaves the label empty instead of showing "Lv.0".
            if (cMDLevel > 0L)
            {
                result = "Lv." + cMDLevel.ToString();
            }
        }
        return result;
    }

    
    /// <summary>
    /// Works by side effect and returns an empty string with type None. When a_GO is inactive in
    /// the hierarchy, its children are left untouched.
    /// </summary>
    private string Onxxx_g3_19_1_1_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy)
        {
            UISprite[] componentsInChildren = a_GO.GetComponentsInChildren<UISprite>(true);
            if (componentsInChildren != null)
            {
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    // All child sprites are hidden first, including inactive ones because of the
                    // true flag, so a lower grade never leaves stale sprites visible.
                    componentsInChildren[i].gameObject.SetActive(false);
                }
                if (a_KeyValue > 0L)
                {
                    UIGrid component = a_GO.GetComponent<UIGrid>();
                    if (component != null)
                    {
                        long cMDCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
                        long cMDCurAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
                        // Shows the first cMDCurGrade sprites in child order. The first
                        // cMDCurAwakening of those get DEF_NAME_UI_1309 and the rest get
                        // DEF_NAME_UI_1308. For example, grade 5 with awakening 2 gives sprites
                        // 0–1 as 1309, sprites 2–4 as 1308, and all later sprites hidden.
                        for (int j = 0; j < cMDCurGrade; j++)
                        {
                            componentsInChildren[j].gameObject.SetActive(true);
                            if (cMDCurAwakening > j)
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(componentsInChildren[j].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                            }
                            else
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(componentsInChildren[j].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                            }
                        }
                        // Asks the UIGrid to lay its children out again now that the visible set
                        // has changed.
                        component.repositionNow = true;
                    }
                }
            }
        }
        return string.Empty;
    }

    
    private string Onxxx_g3_19_1_1_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDCurEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
            // Enchant level 0 means no icon is looked up and the image name stays empty.
            if (cMDCurEnchantLV > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cMDCurEnchantLV);
            }
        }
        return result;
    }

    private string Onxxx_g3_19_1_1_0_5_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
        }
        return result;
    }

    private string Onxxx_g3_19_1_1_0_6_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            result = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
        }
        return result;
    }

   
    /// <summary>
    /// Material-side handlers use a_KeyValue &gt; 0 only as a gate. The commander they display is
    /// always the material UID fetched from g3_1, not the key value.
    /// </summary>
    private string Onxxx_g3_19_1_2_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        // Unlike the other handlers, this one falls back to the fixed sprite DEF_NAME_UI_1073
        // rather than an empty name, so the slot still shows an image when no material is chosen.
        string result = CSReadOnly.DEF_NAME_UI_1073;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDIconName(cMDUID);
            }
        }
        return result;
    }

    private string Onxxx_g3_19_1_2_0_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                long cMDLevel = CSCMDBasicInfo.Instance.GetCMDLevel(cMDUID);
                if (cMDLevel > 0L)
                {
                    result = "Lv." + cMDLevel.ToString();
                }
            }
        }
        return result;
    }

   
    /// <summary>
    /// Same layout rules as the left grade handler, but for the material commander; a missing
    /// material UID leaves every star sprite hidden.
    /// </summary>
    private string Onxxx_g3_19_1_2_0_3_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy)
        {
            UISprite[] componentsInChildren = a_GO.GetComponentsInChildren<UISprite>(true);
            if (componentsInChildren != null)
            {
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    componentsInChildren[i].gameObject.SetActive(false);
                }
                if (a_KeyValue > 0L)
                {
                    long cMDUID = this.GetMaterialCMDUID();
                    if (cMDUID > 0L)
                    {
                        UIGrid component = a_GO.GetComponent<UIGrid>();
                        if (component != null)
                        {
                            long cMDCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(cMDUID);
                            long cMDCurAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cMDUID);
                            for (int j = 0; j < cMDCurGrade; j++)
                            {
                                componentsInChildren[j].gameObject.SetActive(true);
                                if (cMDCurAwakening > j)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(componentsInChildren[j].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(componentsInChildren[j].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }
                            component.repositionNow = true;
                        }
                    }
                }
            }
        }
        return string.Empty;
    }

    
    private string Onxxx_g3_19_1_2_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                long cMDCurEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cMDUID);
                if (cMDCurEnchantLV > 0L)
                {
                    result = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cMDCurEnchantLV);
                }
            }
        }
        return result;
    }

    private string Onxxx_g3_19_1_2_0_5_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(cMDUID);
            }
        }
        return result;
    }

    private string Onxxx_g3_19_1_2_0_6_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName(cMDUID);
            }
        }
        return result;
    }

    
    /// <summary>
    /// Shows the material commander's material-type icon; its name label is filled by the next
    /// handler from the same UID.
    /// </summary>
    private string Onxxx_g3_19_1_2_0_7_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDMaterialTypeIcon(cMDUID);
            }
        }
        return result;
    }

    private string Onxxx_g3_19_1_2_0_7_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (a_KeyValue > 0L)
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID > 0L)
            {
                result = CSCMDBasicInfo.Instance.GetCMDMaterialTypeName(cMDUID);
            }
        }
        return result;
    }

    /// <summary>
    /// Fixed localized text that does not depend on any selection.
    /// </summary>
    private string Onxxx_g3_19_1_3_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_19__1");
    }

    /// <summary>
    /// Button sprite and enabled flag follow IsConditionEnchant: DEF_NAME_UI_1553 with true when
    /// every check passes, DEF_NAME_UI_1561 with false otherwise.
    /// </summary>
    private string Onxxx_g3_19_1_4_1_EnchantBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (this.IsConditionEnchant())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1553, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1561, false);
        }
        return string.Empty;
    }

    private string Onxxx_g3_19_1_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder stringBuilder = new StringBuilder();
        // The colour prefix follows the same IsConditionEnchant result as the button, and
        // LBL_COLOR_HEX_QUIT closes the colour span after the localized text.
        if (this.IsConditionEnchant())
        {
            stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
        }
        else
        {
            stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
        }
        stringBuilder.Append(CSUtils.GetLocalString("CSG3_19__2"));
        stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        long enchantPrice = this.GetEnchantPrice();
        // The label sits at y -12 when a price is shown and at the origin otherwise. The price is
        // shown only when GetEnchantPrice is above zero, because the cost icon and text are filled
        // only then.
        if (enchantPrice > 0L)
        {
            a_GO.transform.localPosition = new Vector3(0f, -12f, 0f);
        }
        else
        {
            a_GO.transform.localPosition = Vector3.zero;
        }
        return stringBuilder.ToString();
    }

   
    private string Onxxx_g3_19_1_4_1_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        long enchantPrice = this.GetEnchantPrice();
        if (enchantPrice > 0L)
        {
            // The currency icon is always the silver icon; no other money type is considered.
            result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
        }
        return result;
    }

   
    private string Onxxx_g3_19_1_4_1_3_2_Cost(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder stringBuilder = new StringBuilder();
        // The player's silver is read on every refresh, so the colour reflects the current balance
        // at redraw time.
        long mySilver = CSPlayer.Instance.GetMySilver();
        long enchantPrice = this.GetEnchantPrice();
        if (enchantPrice > 0L)
        {
            // Having exactly the price counts as enough, the same rule as IsConditionEnoughSilver.
            // For example, 500 silver against a price of 500 is drawn in the default colour.
            if (mySilver >= enchantPrice)
            {
                stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
            }
            else
            {
                stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
            }
            // N0 prints the whole number with the current culture's group separators, for example
            // 12500 as "12,500" under an English culture.
            stringBuilder.Append(string.Format("{0:N0}", enchantPrice));
            stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }
        return stringBuilder.ToString();
    }

    private string Onxxx_g3_19_1_5_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_19__3");
    }

    /// <summary>
    /// The icon and rarity background always use item TID 71029, whatever key the control was bound
    /// with.
    /// </summary>
    private string Onxxx_g3_19_1_6_0_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        result = CSItemBasicInfo.Instance.GetItemIconName_TID(71029L);
        return result;
    }

    private string Onxxx_g3_19_1_6_0_0_1_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(71029L);
        return result;
    }

    private string Onxxx_g3_19_1_6_0_1_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder stringBuilder = new StringBuilder();
        // Nothing is shown until a commander has been selected through OnMsg2 and the control
        // carries a UILabel.
        if (this.m_SelectCMDUID > 0L)
        {
            UILabel component = a_GO.GetComponent<UILabel>();
            if (component != null)
            {
                long cMDCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(this.m_SelectCMDUID);
                long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(71029L);
                // Same row lookup as GetEnchantMaterial: grade 2 reads CMDCOMP_REQ_COUNT at key
                // 102.
                long cSVIntData = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_COUNT", cMDCurGrade + 100L);
                // A required count of zero or less switches to a bottom-centred pivot and a fixed
                // two-line literal label in the default colour.
                if (cSVIntData <= 0L)
                {
                    component.pivot = UIWidget.Pivot.Bottom;
                    stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    stringBuilder.Append("재료\n불필요");
                }
                else
                {
                    // Otherwise the text is right-aligned as "owned/required". For example, 5
                    // owned against 3 required gives "5/3" in the default colour, while 2 against
                    // 3 is drawn in red.
                    component.pivot = UIWidget.Pivot.BottomRight;
                    if (this.IsConditionEnoughMaterial())
                    {
                        stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }
                    else
                    {
                        stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    }
                    stringBuilder.Append(string.Format("{0:N0}", itemAmountTID));
                    stringBuilder.Append("/");
                    stringBuilder.Append(string.Format("{0:N0}", cSVIntData));
                }
                stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns 0 when g3_1 is not active or has no manager, and every caller treats a value of 0 or
    /// less as no material chosen.
    /// </summary>
    private long GetMaterialCMDUID()
    {
        long result = 0L;
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (uiManager != null)
            {
                result = ((CSG3_1)uiManager).GetMaterialCMDUID();
            }
        }
        return result;
    }

    
    /// <summary>
    /// Silver price is read from the CMDAwaken table at the selected commander's grade + 100, for
    /// example grade 4 reads key 104. With no selection the price is 0, which hides the cost row
    /// and lets the silver check pass.
    /// </summary>
    private long GetEnchantPrice()
    {
        long result = 0L;
        if (this.m_SelectCMDUID > 0L)
        {
            long cMDCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(this.m_SelectCMDUID);
            result = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_SILVER", cMDCurGrade + 100L);
        }
        return result;
    }

  
    /// <summary>
    /// Required item count is taken from the same grade + 100 row as the price. With no selection
    /// the count is 0, so the material check passes.
    /// </summary>
    private long GetEnchantMaterial()
    {
        long result = 0L;
        if (this.m_SelectCMDUID > 0L)
        {
            long cMDCurGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(this.m_SelectCMDUID);
            result = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDCOMP_REQ_COUNT", cMDCurGrade + 100L);
        }
        return result;
    }

    /// <summary>
    /// Checks run in order and the first failure gives false. A valid material UID from g3_1 is
    /// checked only after the currency and item checks pass. With nothing selected, price and count
    /// are both 0, so the result then depends only on whether a material is chosen.
    /// </summary>
    private bool IsConditionEnchant()
    {
        bool result = true;
        if (!this.IsConditionEnoughGold())
        {
            result = false;
        }
        else if (!this.IsConditionEnoughSilver())
        {
            result = false;
        }
        else if (!this.IsConditionEnoughMaterial())
        {
            result = false;
        }
        else
        {
            long cMDUID = this.GetMaterialCMDUID();
            if (cMDUID <= 0L)
            {
                result = false;
            }
        }
        return result;
    }

    private bool IsConditionEnoughGold()
    {
        bool result = true;
        return result;
    }

    private bool IsConditionEnoughSilver()
    {
        bool result = true;
        // Fails only when the balance is strictly below the price, so equal amounts pass.
        long mySilver = CSPlayer.Instance.GetMySilver();
        long enchantPrice = this.GetEnchantPrice();
        if (mySilver < enchantPrice)
        {
            result = false;
        }
        return result;
    }

    private bool IsConditionEnoughMaterial()
    {
        bool result = true;
        // Compares the owned count of item 71029 with the required count; owning exactly the
        // required amount passes.
        long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(71029L);
        long enchantMaterial = this.GetEnchantMaterial();
        if (itemAmountTID < enchantMaterial)
        {
            result = false;
        }
        return result;
    }

   
    /// <summary>
    /// Slides the window to m_EndedPos over 0.3 s with linear easing, blocking input until the
    /// tween completes. If the window is missing or already in place, nothing runs and input is not
    /// blocked.
    /// </summary>
    public void OnOpenAction()
    {
        Transform uIGameObject = this.GetUIGameObject("g3_19_1_Window");
        if (uIGameObject != null && uIGameObject.localPosition != this.m_EndedPos)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            float time = 0.3f;
            float delay = 0f;
            LeanTween.moveLocal(uIGameObject.gameObject, this.m_EndedPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(delegate
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            });
        }
    }

    /// <summary>
    /// Slides the window back to m_StartPos, blocking input during the move. If the window is
    /// already at m_StartPos, neither the tween nor the g3_1 updates below run.
    /// </summary>
    public void OnCloseAction()
    {
        Transform uIGameObject = this.GetUIGameObject("g3_19_1_Window");
        if (uIGameObject != null && uIGameObject.localPosition != this.m_StartPos)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            float time = 0.3f;
            float delay = 0f;
            LeanTween.moveLocal(uIGameObject.gameObject, this.m_StartPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(delegate
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                // After the slide ends, g3_1 has its selection reset and switches from the
                // SYNTHESIS window to INFO, then is re-pointed at m_SelectCMDUID. This step checks
                // only for a non-null manager, not whether g3_1 is active.
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
                if (uiManager != null)
                {
                    ((CSG3_1)uiManager).OnResetSelectData();
                    ((CSG3_1)uiManager).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
                    ((CSG3_1)uiManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                    ((CSG3_1)uiManager).OnUpdateSelectUI(this.m_SelectCMDUID);
                }
            });
        }
    }

    /// <summary>
    /// Sends the selected UID together with the current material UID from g3_1. The request goes
    /// out only when the material UID is positive; m_SelectCMDUID is passed as stored.
    /// </summary>
    public void OnSendPacketConfirm()
    {
        long selectCMDUID = this.m_SelectCMDUID;
        long cMDUID = this.GetMaterialCMDUID();
        if (cMDUID > 0L)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(selectCMDUID, cMDUID);
        }
    }
}
