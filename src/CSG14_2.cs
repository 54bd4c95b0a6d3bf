/*
 * Shows a reward popup. OnOpenUI stores a reward list, refreshes the UI, rebuilds the reward grid
 * and plays a popup effect. Handlers registered by control name supply the title, and each grid
 * row's icon, name, rarity and grade stars, looking up that row's 1-based reward key. The window
 * slides in to x=0 and m_IsOpenUI becomes true only when that slide finishes. Closing through the
 * confirm button, the back button or OnCloseUI works only after that point: it slides the window
 * out, deletes this UI, ends the reward dialog and refreshes the g15_1 item list.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG14_2 : UIManager2
{
    /// <summary>
    /// Set true only in the slide-in completion callback and cleared as soon as a close starts, so
    /// close requests during the slide-in or a second close during the slide-out do nothing.
    /// </summary>
    private bool m_IsOpenUI;
    /// <summary>
    /// Popup effect instance; the previous one is destroyed before a new one is played, and again
    /// on close.
    /// </summary>
    private GameObject m_EffectGO;
    /// <summary>
    /// Set by OnOpenUI. GetRewardInfo dereferences it with no check, so the grid and row handlers
    /// need OnOpenUI to have run first; only the title handler guards against null.
    /// </summary>
    private QuestDialogManager.RewardListInfo m_rewardInfo;

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Maps control names to handlers; each handler returns a string and sets resultType to say
    /// whether that string is an image name, a text string, or neither.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g14_2_1_Window", new ProcessSpecialControlFn(Onxxx_g14_2_1_Window));
        SpecialControlHandler.Add("g14_2_1_1_3_Title", new ProcessSpecialControlFn(Onxxx_g14_2_1_1_3_Title));

        SpecialControlHandler.Add("g14_2_1_2_1_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g14_2_1_2_1_1_1_1_Icon));
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_2_Name", new ProcessSpecialControlFn(Onxxx_g14_2_1_2_1_1_1_2_Name));
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_3_Rarity", new ProcessSpecialControlFn(Onxxx_g14_2_1_2_1_1_1_3_Rarity));
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_4_Grade", new ProcessSpecialControlFn(Onxxx_g14_2_1_2_1_1_1_4_Grade));
        SpecialControlHandler.Add("g14_2_1_2_1_1_1_5_Amount", new ProcessSpecialControlFn(Onxxx_g14_2_1_2_1_1_1_5_Amount));

        SpecialControlHandler.Add("g14_2_1_3_1_1_Name", new ProcessSpecialControlFn(Onxxx_g14_2_1_3_1_1_Name));

        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Invokes the confirm button's onClick delegates, so back behaves exactly like pressing
    /// confirm.
    /// </summary>
    public override void OnBackButton()
    {
        UIButton btn = GetGameObject("g14_2_1_3_1_EnterBtn").GetComponent<UIButton>();
        EventDelegate.Execute(btn.onClick);
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
    }

    /// <summary>
    /// Rebuilds the reward grid with one row per reward key, then centers the row horizontally.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Fetched before the name check, so this dereferences m_rewardInfo even for other grids.
        Dictionary<long, RewardInfo> rewardInfo = GetRewardInfo();
        if (a_GO.name == "g14_2_1_2_1_1_Grid" && a_GridBuilder != null)
        {
            // Cleared first so repeated updates do not stack duplicate rows.
            a_GridBuilder.ClearAndDestroy(this);
            for (int i = 0; i < rewardInfo.Count; i++)
            {
                // Checks keys 1..Count only; with Count 3 and keys {1,2,5}, rows 1 and 2 are added
                // and key 5 is skipped.
                if (rewardInfo.ContainsKey(i + 1))
                {
                    SortingData2 kinder = new SortingData2();
                    kinder.KeyValue = i + 1;
                    a_GridBuilder.AddData(i, kinder);
                }
            }
                
            a_GridBuilder.ReMakeTable(this);

            // Shifts the grid left by half the span between the first and last cell centers; with
            // 3 rewards and _OneWidth 100 that is (2*100)/2 = 100, so x becomes -100. With 0 or 1
            // reward the offset stays 0.
            float dragScopeWith = 0f;
            if (rewardInfo.Count - 1 > 0)
            {
                dragScopeWith = (rewardInfo.Count - 1) * a_GridBuilder._OneWidth / 2f;
            }

            a_GO.transform.localPosition = new Vector3(-dragScopeWith, a_GO.transform.localPosition.y, a_GO.transform.localPosition.z);
        }
    }

    // 이벤트 핸들러 등록.
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g14_2_1_3_1_EnterBtn", "OnClick_g14_2_1_3_1_EnterBtn");
    }

    /// <summary>
    /// Confirm button: closes the popup with a slide-out, then ends the reward dialog.
    /// </summary>
    private void OnClick_g14_2_1_3_1_EnterBtn(GameObject a_GO)
    {
        if (m_IsOpenUI == true)
        {
            OnCloseEffect();
#region 애니메이션 코드
            GameObject WindowBackground = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g14_2", "g14_2_1_Window");
            if(WindowBackground != null)
            {
                // Cleared before the tween starts so further presses during the slide-out are
                // ignored.
                m_IsOpenUI = false;
                // Input stays blocked for the 0.3 second slide and is released in the completion
                // callback.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                LeanTween.cancel(WindowBackground);
                // Slides the window to x=1000; only after it arrives is this UI deleted and the
                // dialog end reported.
                LeanTween.moveLocalX(WindowBackground, 1000, 0.3f).setOnComplete( () => {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

                // When OnEndedDialogBox returns false, the battle object manager is notified of
                // the dialog ending instead.
                if (TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(QuestDialogManager.Const_RewardWindow_MSGID) == false)
                {
                    CSBattleObjectMgr.Instance.OnMsg_DialogEnded();
                }

                // g15_1 업데이트
                if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g15_1") == true)
                {
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g15_1", "g15_1_2_1_ItemList", 0);
                }
                });
            }
#endregion
        }
    }

    #region UIControl 핸들러
    /// <summary>
    /// Starts the slide-in whenever this runs while the popup is not open; calling it again
    /// mid-slide cancels and restarts the tween. Returns an empty string with resultType None.
    /// </summary>
    private string Onxxx_g14_2_1_Window(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (m_IsOpenUI == false)
        {
            #region 애니메이션 코드
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            LeanTween.cancel(cgo);
            LeanTween.moveLocalX(cgo, 0, 0.3f).setOnComplete( () => {
                m_IsOpenUI = true;
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            });
            #endregion
        }

        return string.Empty;
    }

    /// <summary>
    /// Picks the title from the reward source type. SpecialMission and Shop look up table text by
    /// the title parameter, LevelUp formats that parameter into a localized string, and unlisted
    /// types fall back to a default string.
    /// </summary>
    private string Onxxx_g14_2_1_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        if (m_rewardInfo == null)
            return string.Empty;

        RewardGetRoot type = m_rewardInfo.GetTitleType();
        long value = m_rewardInfo.GetTitlePar1();
        switch (type)
        {
            case RewardGetRoot.GetQuest:
                return MsgSystem2.Instance.GetConstStr("STR_GET_QUEST");

            case RewardGetRoot.NikeShopBingo:
                return MsgSystem2.Instance.GetConstStr("STR_GET_NIKESHOP");

            case RewardGetRoot.TempleOfLuck:
                return MsgSystem2.Instance.GetConstStr("STR_GET_LUCKYTEMPLE");

            case RewardGetRoot.DMT:
                return MsgSystem2.Instance.GetConstStr("STR_GET_DMT");

            case RewardGetRoot.ClassCompete:
                return MsgSystem2.Instance.GetConstStr("STR_GET_COMPETE");

            case RewardGetRoot.Mail:
                return MsgSystem2.Instance.GetConstStr("STR_GET_MAIL");

            case RewardGetRoot.SpecialMission:
                return CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_RETURN_STR", value);

            case RewardGetRoot.Shop:
                return CSVDataParser.Instance.GetKoreanName("Billing", "BILL_RETURN_STR", value);

            case RewardGetRoot.Login:
                return CSUtils.GetLocalString("CSG14_2__3");

            case RewardGetRoot.LevelUp:
                return string.Format(CSUtils.GetLocalString("CSG14_2__4"), value);

            case RewardGetRoot.ChangeClass:
                return CSUtils.GetLocalString("CSG14_2__5");

            default:
                return CSUtils.GetLocalString("CSG14_2__1");
        }
    }

    /// <summary>
    /// Returns the icon for the row's reward; a key of zero or below, or one not in the list, gives
    /// an empty name.
    /// </summary>
    private string Onxxx_g14_2_1_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        Dictionary<long, RewardInfo> rewardInfo = GetRewardInfo();

        string iconName = string.Empty;
        if (keyValue > 0 && rewardInfo.ContainsKey(keyValue))
        {
            RewardInfo ri = rewardInfo[keyValue];
            if(ri != null)
            {
                iconName = GetRewardInfoIcon(ri.m_ID, ri.m_type);
            }
        }

        return iconName;
    }

    /// <summary>
    /// Returns the row's display name, which already includes the amount where one applies.
    /// </summary>
    private string Onxxx_g14_2_1_2_1_1_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        Dictionary<long, RewardInfo> rewardInfo = GetRewardInfo();

        string name = string.Empty;
        if (keyValue > 0 && rewardInfo.ContainsKey(keyValue))
        {
            RewardInfo ri = rewardInfo[keyValue];
            if(ri != null)
            {
                name = GetRewardInfoName(ri.m_ID, ri.m_type, ri.m_amount);
            }
        }

        return name;
    }

    /// <summary>
    /// Only item rewards get a rarity background; other types return an empty name.
    /// </summary>
    private string Onxxx_g14_2_1_2_1_1_1_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        Dictionary<long, RewardInfo> rewardInfo = GetRewardInfo();

        string rarityIconName = string.Empty;
        if (keyValue > 0 && rewardInfo.ContainsKey(keyValue))
        {
            RewardInfo ri = rewardInfo[keyValue];
            if (ri != null)
            {
                rarityIconName = GetRewardInfoRarityIcon(ri.m_ID, ri.m_type);
            }
        }

        return rarityIconName;
    }

    /// <summary>
    /// Draws grade stars, and does nothing when cgo is inactive in the hierarchy.
    /// </summary>
    private string Onxxx_g14_2_1_2_1_1_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string retString = string.Empty;

        Dictionary<long, RewardInfo> rewardInfo = GetRewardInfo();

        if (cgo.activeInHierarchy)
        {
            UISprite[] sprites = cgo.GetComponentsInChildren<UISprite>(true);
            if (sprites != null)
            {
                for (int i = 0; i < sprites.Length; i++)
                {
                    // Hides every child sprite first so stars left from a previous row do not
                    // remain.
                    sprites[i].gameObject.SetActive(false);
                }

                if (rewardInfo.ContainsKey(keyValue))
                {
                    RewardInfo ri = rewardInfo[keyValue];
                    if(ri != null)
                    {
                        UIGrid grid = cgo.GetComponent<UIGrid>();
                        if(grid != null)
                        {
                            long grade = GetRewardInfoGrade(ri.m_ID, ri.m_type);
                            // Shows the first `grade` sprites; with grade 3 and five child
                            // sprites, sprites 0 to 2 are shown and the rest stay hidden. Money
                            // rewards have grade 0, so they show no stars.
                            for (int i = 0; i < grade; i++)
                            {
                                sprites[i].gameObject.SetActive(true);
                                TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[i].gameObject, "Common_1033");
                            }

                            // Makes the UIGrid lay out again so only the visible stars are packed
                            // together.
                            grid.repositionNow = true;
                        }
                    }
                }
            }
        }
        
        return retString;
    }

    /// <summary>
    /// The amount control always gets empty text; counts are appended to the name by
    /// GetRewardInfoName instead.
    /// </summary>
    private string Onxxx_g14_2_1_2_1_1_1_5_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retString = string.Empty;

        return retString;
    }

    private string Onxxx_g14_2_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG14_2__2"); // 확인
    }
    #endregion

    #region RewardInfo Helper
    /// <summary>
    /// Chooses the icon source by reward type; for Money the UID is read as a MoneyType. Unlisted
    /// types give an empty name.
    /// </summary>
    private string GetRewardInfoIcon(long a_UID, long a_Type)
    {
        string iconName = string.Empty;
        switch ((RewardType)a_Type)
        {
            case RewardType.Cmd:
                iconName = CSCMDBasicInfo.Instance.GetCMDIconName(a_UID);
                break;
            case RewardType.Item:
                iconName = CSItemBasicInfo.Instance.GetItemIconName(a_UID);
                break;
            case RewardType.Money:
                iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)a_UID);
                break;
        }

        return iconName;
    }

    /// <summary>
    /// Builds "name amount": Money always gets the amount, e.g. 500 gives "&lt;money name&gt; 500".
    /// Items get it only when their template type is overlapable, and Cmd rewards never do.
    /// </summary>
    private string GetRewardInfoName(long a_UID, long a_Type, long a_Amount)
    {
        System.Text.StringBuilder retString = new System.Text.StringBuilder();
        switch ((RewardType)a_Type)
        {
            case RewardType.Cmd:
                retString.Append(CSCMDBasicInfo.Instance.GetCMDName(a_UID));
                break;
            case RewardType.Item:
                retString.Append(CSItemBasicInfo.Instance.GetItemName(a_UID));
                break;
            case RewardType.Money:
                retString.Append(TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)a_UID));
                break;
        }

        // 갯수 제어 
        if (a_Type == (long)RewardType.Item)
        {
            // Overlap is checked on the item's template ID, which is looked up from the UID first.
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(a_UID);
            if (CSItemBasicInfo.Instance.IsOverlapableType_BYTID(itemTID))
            {
                retString.Append(" ");
                retString.Append(a_Amount.ToString());
            }
        }
        else if (a_Type == (long)RewardType.Money)
        {
            retString.Append(" ");
            retString.Append(a_Amount.ToString());
        }

        return retString.ToString();
    }

    private string GetRewardInfoRarityIcon(long a_UID, long a_Type)
    {
        string iconName = string.Empty;
        switch ((RewardType)a_Type)
        {
            case RewardType.Item:
                iconName = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_UID);
                break;
        }

        return iconName;
    }

    /// <summary>
    /// Returns 0 for any type other than Cmd and Item.
    /// </summary>
    private long GetRewardInfoGrade(long a_UID, long a_Type)
    {
        long retValue = 0;
        switch ((RewardType)a_Type)
        {
            case RewardType.Cmd:
                retValue = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_UID);
                break;
            case RewardType.Item:
                retValue = CSItemBasicInfo.Instance.GetItemCurrGrade(a_UID);
                break;
        }

        return retValue;
    }
    #endregion

    /// <summary>
    /// Destroys any existing effect before playing a new one-shot effect under the item list view,
    /// so only one effect exists at a time.
    /// </summary>
    private void OnOpenEffect()
    {
        if (m_EffectGO != null)
        {
            GameObject.DestroyImmediate(m_EffectGO);
        }

        Transform viewGO = GetUIGameObject("g14_2_1_2_1_ItemList");
        if(viewGO != null)
        {
            m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_ui_popup", Vector3.zero, viewGO);
        }
    }

    private void OnCloseEffect()
    {
        if (m_EffectGO != null)
        {
            GameObject.DestroyImmediate(m_EffectGO);
        }
    }

    /// <summary>
    /// Stores the reward info before Refresh and the grid update, because the handlers and
    /// UpdateGridControls read it during those calls.
    /// </summary>
    public void OnOpenUI(QuestDialogManager.RewardListInfo a_rewardInfo)
    {
        m_rewardInfo = a_rewardInfo;
        Refresh();
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_2", "g14_2_1_2_1_1_Grid");
        OnOpenEffect();
    }

    private Dictionary<long, RewardInfo> GetRewardInfo()
    {
        return m_rewardInfo.GetRewardInfo();
    }

    /// <summary>
    /// Same slide-out as the confirm button, except that OnEndedDialogBox's result is ignored and
    /// the g15_1 grid is updated without checking whether g15_1 is open.
    /// </summary>
    public void OnCloseUI()
    {
        if (m_IsOpenUI == true)
        {
            OnCloseEffect();
#region 애니메이션 코드
            GameObject WindowBackground = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g14_2", "g14_2_1_Window");
            if(WindowBackground != null)
            {
                m_IsOpenUI = false;
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                LeanTween.cancel(WindowBackground);
                LeanTween.moveLocalX(WindowBackground, 1000, 0.3f).setOnComplete( () => {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

                TSingleton<QuestDialogManager>.Instance.OnEndedDialogBox(QuestDialogManager.Const_RewardWindow_MSGID); // 보상창 종료

                // g15_1 업데이트
                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g15_1", "g15_1_2_1_ItemList", 0);
                });
            }
            #endregion
        }
    }
}
