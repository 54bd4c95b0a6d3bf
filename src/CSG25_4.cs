/*
 * Shows up to seven jewel slots for one commander and opens a detail window for the jewel in the
 * slot the player selects. Each row has three render callbacks: rarity background, icon and
 * enchant text. These receive the commander key as a_KeyValue and read the item from a fixed slot
 * id through CSPlayer. Selecting a slot toggle does two things. It records the toggle in
 * mCurrToggle, then closes "g25_3" and opens "g25_5" with the item UID. CSG25_5 calls ResetToggle
 * back on this panel when it is destroyed, which turns that recorded toggle off again.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG25_4 : UIManager2
{
    /// <summary>
    /// Set only in OnSelectSlot, when a toggle of group 2541 turns on; it stays null until the
    /// first selection. ResetToggle reads it, and CSG25_5 triggers that on destroy.
    /// </summary>
    UIToggle    mCurrToggle;    // 현재 토글

    public CSG25_4()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Registers three render callbacks per row, keyed by control name, and then the slot toggles.
    /// Registration happens after the base initialisation.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // The row number in a control name is not the slot id. Rows 1 to 7 map to slots 101, 103,
        // 102, 104, 105, 106, 107. InitToggleHandler uses the same order, so changing one table
        // without the other would show one jewel and open another.
        SpecialControlHandler.Add("g25_4_0_0_1_1_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_1_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_2_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_2_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_3_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_3_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_4_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_4_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_5_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_5_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_6_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_6_0_0_Rarity));
        SpecialControlHandler.Add("g25_4_0_0_1_7_0_0_Rarity", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_7_0_0_Rarity));

        SpecialControlHandler.Add("g25_4_0_0_1_1_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_1_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_2_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_2_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_3_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_3_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_4_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_4_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_5_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_5_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_6_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_6_0_1_Icon));
        SpecialControlHandler.Add("g25_4_0_0_1_7_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_7_0_1_Icon));

        SpecialControlHandler.Add("g25_4_0_0_1_1_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_1_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_2_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_2_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_3_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_3_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_4_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_4_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_5_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_5_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_6_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_6_0_4_Enchant));
        SpecialControlHandler.Add("g25_4_0_0_1_7_0_4_Enchant", new ProcessSpecialControlFn(Onxxx_g25_4_0_0_1_7_0_4_Enchant));

        InitToggleHandler();
    }

    protected void InitToggleHandler()
    {
        // The int argument becomes the slot id passed to OnSelectSlot. For example, tapping row 3
        // passes 102, not 103.
        EventToggleAdder("g25_4_0_0_1_1_0_BG", "OnChange_JewelSlot", 101);
        EventToggleAdder("g25_4_0_0_1_2_0_BG", "OnChange_JewelSlot", 103);
        EventToggleAdder("g25_4_0_0_1_3_0_BG", "OnChange_JewelSlot", 102);
        EventToggleAdder("g25_4_0_0_1_4_0_BG", "OnChange_JewelSlot", 104);
        EventToggleAdder("g25_4_0_0_1_5_0_BG", "OnChange_JewelSlot", 105);
        EventToggleAdder("g25_4_0_0_1_6_0_BG", "OnChange_JewelSlot", 106);
        EventToggleAdder("g25_4_0_0_1_7_0_BG", "OnChange_JewelSlot", 107);
    }

    void OnChange_JewelSlot(int a_Param, GameObject a_GO)
    {
        OnSelectSlot(a_Param, a_GO);
    }

    /// <summary>
    /// Acts only when the toggle is now on and in group 2541. The off event from the previously
    /// selected slot in that group therefore does nothing. If the commander or the slot item is
    /// missing, mCurrToggle is still updated but no window is closed or opened.
    /// </summary>
    void OnSelectSlot(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle tg = go.GetComponent<UIToggle>();

            if (tg != null)
            {
                if (tg.value == true && tg.group == 2541)
                {
                    mCurrToggle = tg;

                    // 이벤트가 온 무장의 키밸류 값을 추출
                    UIContents go_d = go.GetComponent<UIContents>();
                    // The commander key is read from the UIContents on the same object as the
                    // UIToggle, so every slot background needs both components.
                    long keyValue = go_d.GetKeyValue();

                    Commander myCMD = CSPlayer.Instance.GetCommander(keyValue);
                    if (myCMD != null)
                    {
                        ItemComponent myItem = myCMD.GetItemBySlot(param);
                        if (myItem != null)
                        {
                            // The UID, not the template id, is handed on. It arrives in every
                            // CSG25_5 render callback as keyValue and is resolved there with
                            // GetItemByUID.
                            long ItemUID = myItem.GetItemUID();

                            // 이전 창 닫기
                            TSingleton<UIPrefabManager>.Instance.UIDelete("g25_3");

                            // 새로운 창 열기
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("g25_5", 0, ItemUID);
                        }
                    }
                }
            }
        }
    }

    // 보석 창 아이콘의 등급 배경
    string Onxxx_g25_4_0_0_1_1_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Each wrapper only fixes the slot id and passes every other argument through unchanged.
        // The Icon and Enchant wrappers below follow the same row-to-slot order.
        return Onxxx_Jewel_Group_Rarity(a_GO, 101, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_2_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 103, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_3_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 102, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_4_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 104, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_5_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 105, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_6_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 106, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_7_0_0_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Rarity(a_GO, 107, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns a background image name, or an empty string when the key is not positive, the
    /// commander is unknown or the slot is empty. The name comes from the item's template id, so
    /// all items of one template share a background.
    /// </summary>
    string Onxxx_Jewel_Group_Rarity(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string Temp = string.Empty;

        if (0 < a_KeyValue)
        {
            Commander myCMD = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (myCMD != null)
            {
                ItemComponent myItem = myCMD.GetItemBySlot(a_Slot);
                if (myItem != null)
                {
                    Temp = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(myItem.GetItemTID());
                }
            }
        }

        return Temp;
    }

    // 보석 창 아이콘 이미지
    string Onxxx_g25_4_0_0_1_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 101, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_2_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 103, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_3_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 102, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_4_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 104, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_5_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 105, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_6_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 106, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_7_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Icon(a_GO, 107, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }


    /// <summary>
    /// Uses the same guards as the rarity lookup. Here, however, the icon name is resolved from the
    /// item's UID rather than its template id.
    /// </summary>
    string Onxxx_Jewel_Group_Icon(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string res = string.Empty;

        if (0 < a_KeyValue)
        {
            Commander myCMD = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (myCMD != null)
            {
                ItemComponent myItem = myCMD.GetItemBySlot(a_Slot);
                if (myItem != null)
                {
                    res = CSItemBasicInfo.Instance.GetItemIconName(myItem.GetItemUID());
                }
            }
        }

        return res;
    }

    // 보석 창 강화수치
    string Onxxx_g25_4_0_0_1_1_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 101, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_2_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 103, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_3_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 102, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_4_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 104, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_5_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 105, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_6_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 106, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    string Onxxx_g25_4_0_0_1_7_0_4_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_Jewel_Group_Enchant(a_GO, 107, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }


    /// <summary>
    /// Marks the result as text, not an image. Levels 0 and below give an empty string, so
    /// unenchanted jewels show no label. Level 12 becomes "+12". With N0 a large level gets the
    /// current culture's group separator, so 1200 becomes "+1,200" under an English culture.
    /// </summary>
    string Onxxx_Jewel_Group_Enchant(GameObject a_GO, long a_Slot, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        if (a_KeyValue > 0)
        {
            Commander myCMD = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (myCMD != null)
            {
                ItemComponent myItem = myCMD.GetItemBySlot(a_Slot);
                if (myItem != null)
                {
                    long iEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(myItem.GetItemUID());

                    if (iEnchant > 0)
                    {
                        sRes = string.Format("+{0:N0}", iEnchant);
                    }
                }
            }
        }

        return sRes;
    }

    // 닫기 버튼 눌렀을 때 토글 초기화
    public void ResetToggle()
    {
        TSingleton<CSUtilManager>.Instance.ToggleOff(mCurrToggle);
    }

    // 위치 재조정 ------------------------
    public void SetWindowPos(long type)
    {
        Transform iconBg = GetUIGameObject("g25_4_0_Window");

        if (type == 3)
        {
            // 하단(전투 준비)에서 들어옴 - 위치 재조정...
            LeanTween.moveLocal(iconBg.gameObject, new Vector3(316.0f, -141.0f, 0), 0.2f);
        }
    }
}
