/*
 * Runs a help screen with three category toggles (Commander, Money, Webtoon), a tab list and a
 * right-hand panel, plus a header showing gold, silver and order counts. Picking a category stores
 * it in mCurrCategory, rebuilds the tab grid from GetHelpList and selects the first tab. Turning a
 * tab on sends an update message carrying that tab's key to the right-hand UI. The label, sprite
 * and frame handlers build their text and image names from that key and the stored category.
 * InitUI selects a category before a tab because tab selection works on the rebuilt list.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG42_1 : CSHUDController
{
    //1. 제어변수

    HelpCategory mCurrCategory = HelpCategory.Commander;
    long mCurrTab = 0;

    //4. 참조함수
    protected override void OnDestroy()
    {
        Release();
    }


    //5. 로직함수

    public override void OnBackButton()
    {
        base.OnBackButton();
    }


    #region [이벤트 핸들러 초기화]

    protected override void InitUIManager()
    {
        // [텍스트 핸들러]
        SpecialControlHandler.Add("g42_1_1_1_Title", Onxxx_g42_1_1_1_Title);
        // Gold and silver use the same formatting handler pattern; order text comes ready-made
        // from the player object.
        SpecialControlHandler.Add("g42_1_1_2_0_0_2_Label", Onxxx_GoldLabel);
        SpecialControlHandler.Add("g42_1_1_2_0_1_2_Label", Onxxx_SilverLabel);
        SpecialControlHandler.Add("g42_1_1_2_0_2_2_Label", Onxxx_OrderLabel);
        SpecialControlHandler.Add("g42_1_2_0_0_0_1_Label", Onxxx_g42_1_2_0_0_0_1_Label);
        SpecialControlHandler.Add("g42_1_2_0_1_0_1_Label", Onxxx_g42_1_2_0_1_0_1_Label);
        SpecialControlHandler.Add("g42_1_2_0_2_0_1_Label", Onxxx_g42_1_2_0_2_0_1_Label);
        SpecialControlHandler.Add("g42_1_2_1_0_0_0_1_Label", Onxxx_g42_1_2_1_0_0_0_1_Label);

        // [이미지 핸들러]
        SpecialControlHandler.Add("g42_1_2_2_0_Sprite", Onxxx_g42_1_2_2_0_Sprite);
        SpecialControlHandler.Add("g42_1_2_2_1_Frame", Onxxx_g42_1_2_2_1_Frame);
        SpecialControlHandler.Add("g42_1_2_2_2_Frame", Onxxx_g42_1_2_2_2_Frame);

        // 버튼 핸들러를 초기화한다.
        InitButtonHandler();

        // 토글 핸들러를 초기화한다.
        InitToggleHandler();
    }

    private void InitButtonHandler()
    {
        EventButtonAdder("g42_1_1_0_BackBtn", "OnBackButton");
        EventButtonAdder("g42_1_1_2_1_MessageBtn", "OnClickMail");
        EventButtonAdder("g42_1_1_2_2_OptionBtn", "OnClickOption");
        EventButtonAdder("g42_1_1_2_3_ChatBtn", "OnClickChatting");
        // All three currency buttons share one handler and differ only by the int passed with the
        // event.
        EventButtonAdder("g42_1_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g42_1_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g42_1_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40); // 오더 구매 팝업
    }

    private void InitToggleHandler()
    {
        // Each toggle passes its enum value as an int, which OnChangeCategory casts back to
        // HelpCategory.
        EventToggleAdder("g42_1_2_0_0_0_BG", "OnChangeCategory", (int)HelpCategory.Commander);
        EventToggleAdder("g42_1_2_0_1_0_BG", "OnChangeCategory", (int)HelpCategory.Money);
        EventToggleAdder("g42_1_2_0_2_0_BG", "OnChangeCategory", (int)HelpCategory.Webtoon);
    }
        
    /// <summary>
    /// Only acts when the sender's toggle is on, so the toggle switching off in the same group does
    /// not overwrite the category.
    /// </summary>
    private void OnChangeCategory(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null && toggle.value ==  true)
            {
                mCurrCategory = (HelpCategory)param;
                // The grid is refreshed before SelectTab(0) because SelectTab clamps against the
                // builder's current child count.
                RefreshTabGrid();
                SelectTab(0);
            }
        }        
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g42_1_2_1_0_Group")
        {
            // 리스트를 갱신한다.
            a_GridBuilder.ClearAndDestroy(this);

            List<long> helpList = GetHelpList(mCurrCategory);
            for(int i=0; i<helpList.Count; ++i)
            {
                SortingData2 a_Data = new SortingData2();
                a_Data.KeyValue = helpList[i];
                a_GridBuilder.AddData(i, a_Data);
            }
            a_GridBuilder.ReMakeTable(this, false);

            // 그리드를 맨 처음으로 옮긴다.
            UIScrollView scroll = a_GridBuilder.GetComponentInParent<UIScrollView>();
            if (scroll)
            {
                scroll.ResetPosition();
            }
        }
    }    

    /// <summary>
    /// For the tab toggle that is now on, reads its UIContents key (the help ID from GetHelpList)
    /// and sends it in a UI_UPDATE_IN_CHILDRENS message aimed at g42_1_2_2_RightUI under g42_1.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        // UI를 갱신하는 메시지를 보낸다.
        if (a_GO != null)
        {
            UIToggle a_Toggle = a_GO.GetComponentInChildren<UIToggle>();
            if (a_Toggle != null && a_Toggle.value == true)
            {
                UIContents a_Contents = a_Toggle.GetComponent<UIContents>();
                if (a_Contents != null)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g42_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, a_Contents.GetKeyValue(), "g42_1_2_2_RightUI");
                }
            }
        }
    }

    #endregion // [이벤트 핸들러 초기화]


    #region [텍스트 핸들러]

    private string Onxxx_g42_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG42_1__1");
    }

    private string Onxxx_GoldLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultVar = string.Empty;

        long goldValue = CSPlayer.Instance.GetMyGold();
        // Negative amounts leave the label empty; otherwise "N0" groups digits with the current
        // culture's separator and drops decimals, e.g. 1234567 becomes "1,234,567" under an
        // English culture.
        if (goldValue >= 0)
        {
            resultVar = string.Format("{0:N0}", goldValue);
        }

        return resultVar;
    }

    private string Onxxx_SilverLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultVar = string.Empty;

        long silverValue = CSPlayer.Instance.GetMySilver();
        if (silverValue >= 0)
        {
            resultVar = string.Format("{0:N0}", silverValue);
        }

        return resultVar;
    }

    private string Onxxx_OrderLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }

    private string Onxxx_g42_1_2_0_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG42_1__2");
        return result;
    }

    private string Onxxx_g42_1_2_0_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG42_1__3");
        return result;
    }

    private string Onxxx_g42_1_2_0_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG42_1__4");
        return result;
    }

    private string Onxxx_g42_1_2_1_0_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        // The localization key depends on the category: key 3 gives "CSG42_1__Tab_3" for Commander
        // or Money and "CSG42_1__WTab_3" for Webtoon.
        if(keyValue > 0L)
        {
            string helpId = string.Empty;
            if(mCurrCategory == HelpCategory.Commander || mCurrCategory == HelpCategory.Money)
            {
                helpId = "CSG42_1__Tab_" + keyValue;
            }
            else if(mCurrCategory == HelpCategory.Webtoon)
            {
                helpId = "CSG42_1__WTab_" + keyValue;
            }

            result = CSUtils.GetLocalString(helpId);
        }

        return result;
    }

    #endregion // [텍스트 핸들러]


    #region [이미지 핸들러]

    private string Onxxx_g42_1_2_2_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Returns None as the type because the sprite is assigned directly below rather than by
        // the caller.
        resultType = ScriptNameType.None;
        string imageName = string.Empty;

        if (keyValue > 0L)
        {
            if (mCurrCategory == HelpCategory.Commander || mCurrCategory == HelpCategory.Money)
            {
                // "D2" pads to two digits, so key 7 gives "HELP_07" and key 11 gives "HELP_11";
                // Webtoon uses the "Webtoon_" prefix with the same padding.
                imageName = "HELP_" + string.Format("{0:D2}", keyValue);
            }
            else if (mCurrCategory == HelpCategory.Webtoon)
            {
                imageName = "Webtoon_" + string.Format("{0:D2}", keyValue);
            }

            // 이미지를 변경한다.
            UISprite frameSprite = cgo.GetComponent<UISprite>();
            if (frameSprite)
            {
                CSUtilManager.Instance.SetUISprite(cgo, imageName);
                // Resizes the sprite to its native pixel size, since help images can differ in
                // size.
                frameSprite.MakePixelPerfect();
            }
        }

        return imageName;
    }

    /// <summary>
    /// This frame and the next are mutually exclusive: this one gets a sprite only for Commander
    /// and Money, the next only for Webtoon, and both stay empty for keys of 0 or below.
    /// </summary>
    private string Onxxx_g42_1_2_2_1_Frame(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (keyValue > 0L)
        {
            if (mCurrCategory == HelpCategory.Commander || mCurrCategory == HelpCategory.Money)
            {
                imageName = "UI_1572";
            }
        }

        return imageName;
    }

    private string Onxxx_g42_1_2_2_2_Frame(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string imageName = string.Empty;

        if (keyValue > 0L)
        {
            if (mCurrCategory == HelpCategory.Webtoon)
            {
                imageName = "UI_1572";
            }
        }

        return imageName;
    }

    #endregion // [이미지 핸들러]    


    #region [데이터 갱신]

    /// <summary>
    /// Builds the tab keys: Commander gives 11 followed by 1–7 (eight tabs, 11 first), Money gives
    /// 8–10, and Webtoon gives 1–7. For a value outside the three categories, both bounds stay -1,
    /// so the list holds just -1.
    /// </summary>
    private List<long> GetHelpList(HelpCategory category)
    {
        List<long> list = new List<long>();

        int minHelpId = -1;
        int maxHelpId = -1;
        if(category == HelpCategory.Commander)
        {
            list.Add(11L);
            minHelpId = 1;
            maxHelpId = 7;
        }
        else if(category == HelpCategory.Money)
        {
            minHelpId = 8;
            maxHelpId = 10;
        }
        else if(category == HelpCategory.Webtoon)
        {
            minHelpId = 1;
            maxHelpId = 7;
        }

        for (int i = minHelpId; i <= maxHelpId; ++i)
        {
            list.Add(i);
        }
       
        return list;
    }

    private void RefreshTabGrid()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g42_1", "g42_1_2_1_0_Group", 0);
    }

    /// <summary>
    /// Uses the enum value as the child index under the category group, so the children's order
    /// must match Commander, Money, Webtoon.
    /// </summary>
    private void SelectCategory(HelpCategory category)
    {
        Transform parentTrans = GetUIGameObject("g42_1_2_0_CategoryGroup");
        if(parentTrans == null)
        {
            return;
        }

        Transform childTrans = parentTrans.GetChild((int)category);
        if (childTrans == null)
        {
            return;
        }

        UIToggle toggle = childTrans.GetComponentInChildren<UIToggle>();
        if (toggle == null)
        {
            return;
        }

        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
        // Calls the change handler directly after turning the toggle on; it still applies the
        // category only if the toggle reports on.
        OnChangeCategory((int)category, toggle.gameObject);
    }

    private void SelectTab(int tab)
    {
        GameObject go = GetGameObject("g42_1_2_1_0_Group");
        if (go == null)
        {
            return;
        }

        NGUIGridBuilder builder = go.GetComponent<NGUIGridBuilder>();
        if (builder == null)
        {
            return;
        }

        int count = builder.GetChildCount();
        // Keeps the index inside the current rows, e.g. with 3 rows tab 5 becomes 2 and -1 becomes
        // 0. With no rows the upper bound is -1, and Mathf.Clamp returns -1 for tab 0.
        int select = Mathf.Clamp(tab, 0, count - 1);
        builder.SelectToggleByIndex(this, select, true);
    }

    /// <summary>
    /// Defaults open Commander at its first tab; category must be 0–2 to match a toggle child.
    /// </summary>
    public void InitUI(int category = 0, int tab = 0)
    {
        SelectCategory((HelpCategory)category);
        SelectTab(tab);
    }

    #endregion // [데이터 갱신]


    /// <summary>
    /// These values double as toggle parameters and as child indices in the category group.
    /// </summary>
    enum HelpCategory { Commander = 0, Money = 1, Webtoon = 2 };
}
