/*
 * Shows the detail window for a single jewel, identified by the item UID passed in as keyValue. It
 * is opened with that UID by the slot panel in CSG25_4. Each render callback resolves the item
 * through CSPlayer.GetItemByUID and returns an empty string when the UID is not positive or no
 * item is found. Each callback also sets the result type to either image name or text. Text values
 * are wrapped in the grade colour from GetItemGradeColorHEX and closed with "[-]". When the window
 * is destroyed, it finds the "g25_4" manager and clears its selected slot toggle.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG25_5 : UIManager2
{
    public CSG25_5()
    {
    }

    protected override void OnDestroy()
    {
        // The direct cast yields null when no "g25_4" manager exists, which the check below
        // handles. It throws if that name is registered to a different manager type.
        CSG25_4 jewelSlots = (CSG25_4)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_4");

        if (jewelSlots != null)
        {
            jewelSlots.ResetToggle();
        }

        Release();
    }

    // 안드로이드 뒤로가기 버튼입력 처리
    public override void OnBackButton()
    {
        // The close button in InitButtonHandler is bound to this method by name. The Android back
        // key and the close button therefore take the same path.
        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        // The control-name strings are what the handler table matches on. The method names on the
        // right only identify which callback renders each control.
        SpecialControlHandler.Add("g25_5_0_0_2_1_Name", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_1_Name));
        SpecialControlHandler.Add("g25_5_0_0_2_2_Type", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_2_Type));
        SpecialControlHandler.Add("g25_5_0_0_2_3_Equip", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_3_Equip));
        SpecialControlHandler.Add("g25_5_0_0_2_0_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_0_1_Rarity));
        SpecialControlHandler.Add("g25_5_0_0_2_0_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_0_3_Icon));
        SpecialControlHandler.Add("g25_5_0_0_2_0_1_Enchant", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_2_0_2_Enchant));
        SpecialControlHandler.Add("g25_5_0_0_3_0_Label", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_0_Label));
        SpecialControlHandler.Add("g25_5_0_0_3_1_Value", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_3_1_Value));
        SpecialControlHandler.Add("g25_5_0_0_4_0_Desc", new ProcessSpecialControlFn(Onxxx_g25_3_0_0_4_0_Desc));
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g25_5_0_0_0_CloseBtn", "OnBackButton");                   // 창닫기
    }

    /// <summary>
    /// Returns the item's display name, coloured by its current grade. For a grade whose colour
    /// prefix is P and name N, the result is P + N + "[-]"; "[-]" is the NGUI markup that ends the
    /// colour.
    /// </summary>
    string Onxxx_g25_3_0_0_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder sbString = new System.Text.StringBuilder();

        if (0 < keyValue)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);

            if (myItem != null)
            {
                long   dItemTid = myItem.GetItemTID();
                long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", dItemTid);
                long currgrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(dItemTid);
                string sName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", myItem.GetItemTID());

                sbString.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(currgrade));         // 등급별 텍스트 색변경
                sbString.Append(sName);
                sbString.Append("[-]");
            }
        }

        return sbString.ToString();
    }

    // 보석 타입별 텍스트
    string Onxxx_g25_3_0_0_2_2_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder sbString = new System.Text.StringBuilder();

        if (0 < keyValue)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);

            if (myItem != null)
            {
                long dItemTid = myItem.GetItemTID();
                long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", myItem.GetItemTID());
                long currgrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(dItemTid);
                long dJewelType = CSItemBasicInfo.Instance.GetItemType(keyValue);
                sbString.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(currgrade));      // 등급별 텍스트 색변경
                sbString.Append(CSItemBasicInfo.Instance.GetItemTypeString(dJewelType));
                sbString.Append("[-]");
            }
        }

        return sbString.ToString();
    }

    // 보석 장착 텍스트
    string Onxxx_g25_3_0_0_2_3_Equip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string equipEquip = string.Empty;

        if (0 < keyValue)
        {
            // 장착한 무장 확인
            long cmdid = CSPlayer.Instance.GetCmdIDbyItemEID_All(keyValue);
            equipEquip = CSUtils.GetLocalString("CSG25_3__1") + CSCMDBasicInfo.Instance.GetCMDName(cmdid);
        }

        return equipEquip;
    }

    // 아이콘
    string Onxxx_g25_3_0_0_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string sRes = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                sRes = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(myItem.GetItemTID());
            }
        }

        return sRes;
    }

    // 보석 이미지 로드
    string Onxxx_g25_3_0_0_2_0_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string sRes = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                sRes = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", myItem.GetItemTID());
            }
        }

        return sRes;
    }

    // 강화수치
    string Onxxx_g25_3_0_0_2_0_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder sbString = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                long enchant = 0;
                myItem.GetData(6, out enchant);

                if (enchant > 0)
                {
                    long dItemTid = myItem.GetItemTID();
                    long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", dItemTid);
                    long currgrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(dItemTid);
                    string sName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", myItem.GetItemTID());

                    sbString.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(currgrade));         // 등급별 텍스트 색변경
                    sbString.Append("+" + enchant.ToString());
                    sbString.Append("[-]");
                }
            }
        }

        return sbString.ToString();
    }


    // 보석 기본 능력치 타이틀
    string Onxxx_g25_3_0_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                long Tid = myItem.GetItemTID();
                string sRES1;
                string sRES2;
                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(Tid, out sRES1, out sRES2);

                sRes = sRES1;

                if (!string.IsNullOrEmpty(sRES2))
                {
                    sRes += "\n" + sRES2;
                }
            }
        }

        return sRes;
    }
    // 보석 기본 능력치 수치
    string Onxxx_g25_3_0_0_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        // UID값이 0보다 큰지 검사
        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                long Tid = myItem.GetItemTID();

                long enchant = 0;
                myItem.GetData(6, out enchant);

                string sRES1;
                string sRES2;
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(Tid, enchant, out sRES1, out sRES2);
                sRes = sRES1;

                if (!string.IsNullOrEmpty(sRES2))
                {
                    sRes += "\n" + sRES2;
                }
            }
        }

        return sRes;
    }
    // 보석 두 번째 능력치 타이틀
    string Onxxx_g25_3_0_0_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        // UID값이 0보다 큰지 검사
        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                long Tid = myItem.GetItemTID();
                string sRES1;
                string sRES2;
                CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(Tid, out sRES1, out sRES2);
                sRes = sRES2;
            }
        }

        return sRes;
    }
    // 보석 두 번째 능력치 수치
    string Onxxx_g25_3_0_0_3_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        // UID값이 0보다 큰지 검사
        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                long Tid = myItem.GetItemTID();

                long enchant = 0;
                myItem.GetData(6, out enchant);

                string sRES1;
                string sRES2;
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(Tid, enchant, out sRES1, out sRES2);
                sRes = sRES2;
            }
        }

        return sRes;
    }

    // 보석 설명
    string Onxxx_g25_3_0_0_4_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string sRes = string.Empty;

        // UID값이 0보다 큰지 검사
        if (keyValue > 0)
        {
            ItemComponent myItem = CSPlayer.Instance.GetItemByUID(keyValue);
            if (myItem != null)
            {
                sRes = CSItemBasicInfo.Instance.GetItemDesc(myItem.GetItemUID());
            }
        }

        return sRes;
    }

    //-------------------------- view control -------------------------------------
    public void OnOpenUI(CSEnum.ITEMINFO_WINDOW_TYPE a_Type)
    {
        Transform iconBg = GetUIGameObject("g25_3_0_Window");
        if (iconBg != null)
        {
            switch(a_Type)
            {
                case CSEnum.ITEMINFO_WINDOW_TYPE.NONE:
                    iconBg.localPosition = Vector3.zero;
                    break;
                case CSEnum.ITEMINFO_WINDOW_TYPE.USER_INFO:
                    iconBg.localPosition = new Vector3(55.0f, 35.0f, 0.0f);
                    break;
            }
        }
    }
}
