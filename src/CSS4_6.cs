/*
 * Fills a tooltip popup with the details of one item, identified by the key value passed to each
 * handler: name, icon, rarity image, grade sprites, type, rarity text, up to two base abilities
 * and a description. InitUIManager registers each handler in SpecialControlHandler under a control
 * name. Each handler gets that control's GameObject and the key value, and sets a_ResultType to
 * say whether its returned string is display text, an image name, or nothing. A handler reports
 * nothing when it has already written to the control itself. After every OnMsg2, the background is
 * stretched to fit the description label and the tooltip is repositioned; clicking the background
 * closes the popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CSS4_6 : UIManager2
{
    /// <summary>
    /// Base height of the background sprite before the description label's height is added in
    /// OnUpdateWindowPosition.
    /// </summary>
    int m_SpriteH = 230;

    public CSS4_6()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    //Component 초기화
    protected override void InitUIManager()
    {


        // Each key is a control name paired with the handler that supplies its content; the two
        // Rarity entries differ, one returning an image name and the other a text string.
        SpecialControlHandler.Add("s4_6_1_1_1_Name", Onxxx_s4_6_1_1_1_Name);  //고양이 이름
        SpecialControlHandler.Add("s4_6_1_2_1_1_Icon", Onxxx_s4_6_1_2_1_1_Icon);  //고양이 Icon
        SpecialControlHandler.Add("s4_6_1_2_1_1_1_Rarity", Onxxx_s4_6_1_2_1_1_1_Rarity);  //고양이 Rarity  
        SpecialControlHandler.Add("s4_6_1_2_1_2_Grid", Onxxx_s4_6_1_2_1_2_Grid);  //고양이 Grid  
        SpecialControlHandler.Add("s4_6_1_2_2_1_Type", Onxxx_s4_6_1_2_2_1_Type);  //고양이 Type
        SpecialControlHandler.Add("s4_6_1_2_2_2_Rarity", Onxxx_s4_6_1_2_2_2_Rarity);  //고양이 Rarity
        SpecialControlHandler.Add("s4_6_1_2_3_1_Ability", Onxxx_s4_6_1_2_3_1_Ability);  //고양이 Ability
        SpecialControlHandler.Add("s4_6_1_2_3_2_Ability", Onxxx_s4_6_1_2_3_2_Ability);  //고양이 Ability
        SpecialControlHandler.Add("s4_6_1_4_Desc", Onxxx_s4_6_1_4_Desc);


        InitButtonHandler();
    }


    //버튼 이벤트 설정(공통)
    protected void InitButtonHandler()
    {

        // The click handler is referenced by a method-name string, so renaming OnClick_s4_6_0_BG
        // requires changing this string too.
        EventButtonAdder("s4_6_0_BG", "OnClick_s4_6_0_BG");

    }


    //NGUI SendMessage 이벤트 함수
    void OnClick_s4_6_0_BG()
    {
        // The popup is identified to UIPrefabManager by this GameObject's name.
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }


    //UI Manager2SpecialControll 이벤트 함수


    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        // Runs after the base handling on every message, so background size and position are
        // recomputed from whatever the description label holds at that moment.
        OnUpdateWindowPosition();
    }


    private string Onxxx_s4_6_1_1_1_Name(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string l_name = string.Empty;

        // A key value of zero or below is treated as no item, leaving the control's string empty;
        // every handler below follows the same rule.
        if (a_KeyValue > 0)
        {
            l_name = CSItemBasicInfo.Instance.GetItemName_TID(a_KeyValue);
        }

        return l_name;
    }

    private string Onxxx_s4_6_1_2_1_1_Icon(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        // ImageName marks the returned string as a sprite name rather than display text.
        a_ResultType = ScriptNameType.ImageName;
        string l_icon = string.Empty;

        if (a_KeyValue > 0)
        {
            l_icon = CSItemBasicInfo.Instance.GetItemIconName_TID(a_KeyValue);
        }

        return l_icon;
    }

    private string Onxxx_s4_6_1_2_1_1_1_Rarity(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string l_Rarity = string.Empty;

        if (a_KeyValue > 0)
        {
            l_Rarity = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(a_KeyValue);
        }

        return l_Rarity;
    }

    private string Onxxx_s4_6_1_2_1_2_Grid(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        // None because this handler edits the grid's children directly and returns an empty
        // string.
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            UIGrid l_Grid = a_GO.GetComponent<UIGrid>();
            if (l_Grid != null)
            {
                // Existing grade sprites are removed first so repeated messages don't stack a
                // second set onto the grid.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

                Int64 l_Grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(a_KeyValue);
                Int64 l_Awakening = CSItemBasicInfo.Instance.GetItemAwakening_TID(a_KeyValue);

                l_Grid.cellWidth = 12.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, l_Grade, l_Grade, l_Awakening, new Vector2(16.0f, 16.0f), 12, -1);

                // Asks the UIGrid to lay out the newly added sprites.
                l_Grid.repositionNow = true;
            }
        }

        return string.Empty;
    }

    private string Onxxx_s4_6_1_2_2_1_Type(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string l_Type = string.Empty;

        if (a_KeyValue > 0)
        {
            l_Type = CSItemBasicInfo.Instance.GetItemStrTypeNameTID(a_KeyValue);
        }

        return l_Type;
    }

    private string Onxxx_s4_6_1_2_2_2_Rarity(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string l_Rarity = string.Empty;

        if (a_KeyValue > 0)
        {
            l_Rarity = CSItemBasicInfo.Instance.GetItemStrRarityStringTID(a_KeyValue);
        }

        return l_Rarity;
    }

    private string Onxxx_s4_6_1_2_3_1_Ability(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string l_Ability = string.Empty;

        if (a_KeyValue > 0)
        {
            string l_AbilityName1;
            string l_AbilityName2;
            // Both calls fill two slots; this handler uses only the first name and value, while
            // the s4_6_1_2_3_2 handler uses the second.
            CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(a_KeyValue, out l_AbilityName1, out l_AbilityName2);

            string l_AbilityValue1;
            string l_AbilityValue2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(a_KeyValue, 0, out l_AbilityValue1, out l_AbilityValue2);

            // Output depends on the name alone: name "X" with value "5" gives "X : 5", and an
            // empty name gives an empty string even when a value exists.
            if (!string.IsNullOrEmpty(l_AbilityName1))
            {
                l_Ability = l_AbilityName1 + " : " + l_AbilityValue1;
            }
        }

        return l_Ability;
    }

    private string Onxxx_s4_6_1_2_3_2_Ability(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string l_Ability = string.Empty;

        if (a_KeyValue > 0)
        {
            string l_AbilityName1;
            string l_AbilityName2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(a_KeyValue, out l_AbilityName1, out l_AbilityName2);

            string l_AbilityValue1;
            string l_AbilityValue2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(a_KeyValue, 0, out l_AbilityValue1, out l_AbilityValue2);

            // Same rule as the first ability, applied to the second slot, so an item with one
            // ability leaves this control empty.
            if (!string.IsNullOrEmpty(l_AbilityName2))
            {
                l_Ability = l_AbilityName2 + " : " + l_AbilityValue2;
            }
        }

        return l_Ability;
    }

    private string Onxxx_s4_6_1_4_Desc(GameObject a_GO, Int64 a_KeyName, Int64 a_KeyValue, out ScriptNameType a_ResultType, List<Int64> a_Par)
    {
        // None because the description is written straight into the UILabel instead of being
        // returned.
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            UILabel l_Label = a_GO.GetComponent<UILabel>();
            if (l_Label != null)
            {
                l_Label.text = CSItemBasicInfo.Instance.GetItemDesc_TID(a_KeyValue);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Sets background height to m_SpriteH plus the description label's bounds height, e.g. a label
    /// 60 tall gives 230 + 60 = 290; the int cast drops any fraction. If the background, its sprite
    /// or the label is missing, resizing is skipped.
    /// </summary>
    private void OnUpdateWindowPosition()
    {
        Transform l_CatBG = GetUIGameObject("s4_6_1_0_BG");
        if ( l_CatBG != null )
        {
            UISprite l_spriteTexture = l_CatBG.GetComponent<UISprite>();
            if ( l_spriteTexture != null )
            {
                Transform l_Label = GetUIGameObject("s4_6_1_4_Desc");
                if ( l_Label != null )
                {
                    Bounds l_CatBGBounds = NGUIMath.CalculateRelativeWidgetBounds(l_Label, false);
                    l_spriteTexture.height = m_SpriteH + (int)l_CatBGBounds.size.y;
                }
            }
        }


        // Positioning runs after the resize step, and still runs when that step was skipped.
        Transform l_TooltipGameObject = GetUIGameObject("s4_6_1_UI");
        if (l_TooltipGameObject != null)
        {
            TSingleton<CSUtilManager>.Instance.SetTooltipPosition(l_TooltipGameObject);
        }
    }

}
