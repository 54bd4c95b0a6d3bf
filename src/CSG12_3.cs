/*
 * Builds the text for a summon probability popup. InitUI stores the tab group type and summon id,
 * then refreshes the children, which makes the registered label handlers run. The detail label
 * handler picks one of three builders. The commander builder reads rates from the ChampSummon,
 * ChampSummonList and Commander tables. The other two use a Billing value to pick an ItemSummon
 * row and list items by grade or by rarity. Table rates are parts per 10000, so each builder
 * divides by 10000 and prints with the format 0.####%, a percentage with up to four decimals.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG12_3 : UIManager2
{
    /// <summary>
    /// Row key for the ChampSummon and Billing lookups; it stays 0 until InitUI sets it.
    /// </summary>
    private long mSummonID;
    
    #region[Unity Lifecycle]
    /// <summary>
    /// Chooses between the commander rate text and the item rate text in the label handlers; it is
    /// COMMANDER until InitUI overrides it.
    /// </summary>
    private CSEnum.SUMMON.TAB_GROUP_TYPE mGroupType = CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER;

    protected override void OnDestroy()
    {
        Release();
    }
    #endregion

    public override void OnBackButton()
    {
        // Removes the popup through the prefab manager by this object's name; both exit buttons
        // are routed here.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    #region[Initialize]
    /// <summary>
    /// Maps label object names to the handlers that return their text; the refresh started by
    /// InitUI is what calls them.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g12_3_1_1_0_Label", Onxxx_g12_3_1_1_0_Label);
        SpecialControlHandler.Add("g12_3_1_2_1_0_Label", Onxxx_g12_3_1_2_1_0_Label);
        SpecialControlHandler.Add("g12_3_1_2_0_1_0_Label", Onxxx_g12_3_1_2_0_1_0_Label);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Handlers are passed as method name strings, so each string has to match the method name
        // exactly.
        EventButtonAdder("g12_3_1_1_1_ExitBtn", "OnBackButton");
        EventButtonAdder("g12_3_1_2_1_Btn", "OnBackButton");
    }

    #endregion

    string Onxxx_g12_3_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        // The title differs by tab: one local string for the commander tab, another for every
        // other group type.
        if (mGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER)
        {
            result = CSUtils.GetLocalString("CSG12_3__7");
        }
        else
        {
            result = CSUtils.GetLocalString("CSG12_3__6");
        }

        return result;
    }

    string Onxxx_g12_3_1_2_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        result = CSUtils.GetLocalString("CSG12_3__8");

        return result;
    }

    /// <summary>
    /// Fills the main rate text. Commander tabs get MakeChampRateStr. Otherwise the Billing value
    /// for the summon id chooses: 1001 or more gives the rarity-based jewel list, and anything
    /// lower gives the grade-based item list.
    /// </summary>
    string Onxxx_g12_3_1_2_0_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (mGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER)
        {
            result = MakeChampRateStr();
        }
        else
        {
            long jewelRateType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

            if (jewelRateType >= 1001)
            {
                result = MakeJewelRateStr();
            }
            else
            {
                result = MakeItemRateStr();
            }
        }

        return result;
    }

    /// <summary>
    /// Builds up to three sections: grade rates, special pick rates, then per-commander rates for
    /// each grade. The special rate is carved out first, and the remaining share, rateOrigin,
    /// scales every grade rate. Example: a special rate of 2000 gives rateOrigin (10000 - 2000) /
    /// 10000 = 0.8, and a grade rate of 5000 prints as 0.5 * 0.8 = 40%.
    /// </summary>
    string MakeChampRateStr()
    {
        StringBuilder sb = new StringBuilder();

        long champSpecialrate = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SPECIAL_RATE", mSummonID);
        // Negative special rates count as none, so rateOrigin never exceeds 1.
        if (champSpecialrate <= 0)
        {
            champSpecialrate = 0;
        }

        // Remembers each grade that has a rate, with its raw value, for the per-commander section
        // at the end.
        Dictionary<int, long> dicChampRate = new Dictionary<int, long>();
        float rateOrigin = (10000 - champSpecialrate) / 10000f;

        // With a special rate of 10000 or more nothing is left for grades, so neither the grade
        // list nor the per-commander section is written.
        if (rateOrigin > 0)
        {
            sb.AppendLine(CSUtils.GetLocalString("CSG12_3__3"));

            // Grades run from 7 down to 1 so the highest grade is listed first; grades whose rate
            // is zero or less are left out.
            for (int i = 7; i >= 1; i--)
            {
                long champRate = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_RATE_" + i, mSummonID);

                if (champRate > 0)
                {
                    dicChampRate.Add(i, champRate);

                    float rate = (champRate / 10000f) * rateOrigin;

                    // Local string CSG12_3__4 takes the grade number and the formatted rate as its
                    // two arguments.
                    string strGrade = CSUtils.GetLocalString("CSG12_3__4");
                    strGrade = string.Format(strGrade, i, rate.ToString("0.####%"));
                    sb.AppendLine(strGrade);
                }
            }

            sb.AppendLine();
            sb.AppendLine();
        }

        if (champSpecialrate > 0)
        {
            // The special total shows as its own share, and each entry of the special list is a
            // fraction of it. For example, a total of 2000 (20%) and an entry of 5000 give 0.2 *
            // 0.5 = 10%.
            float totalrate = champSpecialrate / 10000f;
            string specialRateTitle = CSUtils.GetLocalString("CSG12_3__1");
            specialRateTitle = string.Format(specialRateTitle, totalrate.ToString("0.####%"));
            sb.AppendLine(specialRateTitle);

            long specialIdTid = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SPECIAL_ID", mSummonID);
            // The special list has 30 numbered slots; a slot is shown only when both its commander
            // id and its rate are positive.
            for (int i = 1; i <= 30; i++)
            {
                long champList = CSVDataParser.Instance.GetCSVIntData("ChampSummonList", "CHAMP_SL_LIST_" + i, specialIdTid);
                long champListRate = CSVDataParser.Instance.GetCSVIntData("ChampSummonList", "CHAMP_SL_RATE_" + i, specialIdTid);

                if (champList > 0 && champListRate > 0)
                {
                    float rate = totalrate * (champListRate / 10000f);

                    string strChamp = CSUtils.GetLocalString("CSG12_3__2");
                    string strName = string.Empty;

                    CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType_TID(champList);
                    // Commanders of the REINFORCE material type are shown by their grade name, the
                    // rest by their own name; the per-grade section below does the same.
                    if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                    {
                        strName = CSCMDBasicInfo.Instance.GetCMDGradeName_BYTID(champList);
                    }
                    else
                    {
                        strName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(champList);
                    }

                    strChamp = string.Format(strChamp, strName, rate.ToString("0.####%"));
                    sb.AppendLine(strChamp);
                }
            }

            sb.AppendLine();
            sb.AppendLine();
        }

        if (dicChampRate.Count > 0)
        {
            foreach (int grade in dicChampRate.Keys)
            {
                sb.AppendLine(string.Format(CSUtils.GetLocalString("CSG12_3__5"), grade));

                // Candidates come from the Commander table by CMD_MIN_GRADE. Each one is kept only
                // if its form id is not the reinforce form, its CMD_GRADE equals the grade, and
                // its CMD_REQ_TAVE is 0.
                List<long> lstTid = CSVDataParser.Instance.GetColumnSameList("Commander", "CMD_MIN_GRADE", grade.ToString());

                List<long> lstNoTave = new List<long>();
                foreach (long tid in lstTid)
                {
                    long formid = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", tid);

                    if (formid == CSReadOnly.DEF_CMD_REINFORCE_FORM_TID)
                        continue;

                    long cmdgrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", tid);
                    if (cmdgrade != grade)
                        continue;

                    long reqtave = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_TAVE", tid);

                    if (reqtave == 0)
                    {
                        lstNoTave.Add(tid);
                    }
                }

                int cmdCount = lstNoTave.Count;
                // The grade rate is scaled by rateOrigin as in the grade list, so each
                // commander's share is of the shown grade rate: with no special rate, 3000 split
                // over 4 commanders is 0.75% each.
                long gradetotalrate = dicChampRate[grade];
                float gradesinglerate = ((gradetotalrate / 10000f) * rateOrigin) / cmdCount;
                foreach (long cmdtid in lstNoTave)
                {
                    long cmdgrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", cmdtid);
                    if (cmdgrade == grade)
                    {
                        string strChamp = CSUtils.GetLocalString("CSG12_3__2");
                        string strName = string.Empty;

                        CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType_TID(cmdtid);
                        if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
                        {
                            strName = CSCMDBasicInfo.Instance.GetCMDGradeName_BYTID(cmdtid);
                        }
                        else
                        {
                            strName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(cmdtid);
                        }

                        strChamp = string.Format(strChamp, strName, gradesinglerate.ToString("0.####%"));
                        sb.AppendLine(strChamp);
                    }
                }
                // A blank line separates one grade's commanders from the next grade header.
                sb.AppendLine();
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Lists item rates by grade for the ItemSummon row that the summon id's Billing value points
    /// to. Grades 5 down to 1 with a positive rate are printed first. Then, for each of those
    /// grades, the matching items share the grade rate equally: 2500 over 5 items gives 0.5% each.
    /// </summary>
    string MakeItemRateStr()
    {
        StringBuilder sb = new StringBuilder();

        long jewelRateType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

        Dictionary<int, long> dicRate = new Dictionary<int, long>();
        for (int i = 5; i >= 1; i--)
        {
            long itemRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_GRADE_RATE_" + i, jewelRateType);
            if (itemRate > 0)
            {
                dicRate.Add(i, itemRate);

                float rate = itemRate / 10000f;
                string strGrade = CSUtils.GetLocalString("CSG12_3__4");
                strGrade = string.Format(strGrade, i, rate.ToString("0.####%"));
                sb.AppendLine(strGrade);
            }
        }
        // The two blank lines are written even when no grade has a rate, in which case they are
        // all the method returns.
        sb.AppendLine();
        sb.AppendLine();

        if (dicRate.Count > 0)
        {
            List<long> lstValidItemType = new List<long>();
            // Item detail types 11 to 62 count as valid when their type rate column in the same
            // ItemSummon row is positive; only the sign is checked, not the value.
            for (int i = 11; i <= 62; i++)
            {
                long isvalid = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_TYPE_RATE_" + i, jewelRateType);
                if(isvalid > 0)
                {
                    lstValidItemType.Add(i);
                }
            }

            foreach (int grade in dicRate.Keys)
            {
                sb.AppendLine(string.Format(CSUtils.GetLocalString("CSG12_3__5"), grade));

                List<long> lstItemTid = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_GRADE", grade.ToString());

                List<long> lstNormalTid = new List<long>();
                foreach (long itemTid in lstItemTid)
                {
                    long rarity = CSItemBasicInfo.Instance.GetItemRarity_TID(itemTid);
                    // Only items with rarity 10 and one of the valid detail types are listed under
                    // a grade.
                    if (rarity == 10)
                    {
                        long itemtype = CSItemBasicInfo.Instance.GetItemDetailType_TID(itemTid);
                        foreach (long type in lstValidItemType)
                        {
                            if (type == itemtype)
                            {
                                lstNormalTid.Add(itemTid);
                            }                                
                        }
                    }
                }

                int itemCount = lstNormalTid.Count;
                long gradetotalrate = dicRate[grade];
                float gradesinglerate = (gradetotalrate / 10000f) / itemCount;
                foreach (long itemTid in lstNormalTid)
                {
                    string strChamp = CSUtils.GetLocalString("CSG12_3__2");
                    string strName = CSItemBasicInfo.Instance.GetItemName_TID(itemTid);

                    strChamp = string.Format(strChamp, strName, gradesinglerate.ToString("0.####%"));
                    sb.AppendLine(strChamp);
                }
                sb.AppendLine();
            }
        }


        return sb.ToString();
    }

    /// <summary>
    /// Works like MakeItemRateStr but groups by rarity instead of grade. Rarities are the multiples
    /// of ten from 50 down to 10, and each rate line and section header uses the rarity name in
    /// place of a grade number.
    /// </summary>
    private string MakeJewelRateStr()
    {
        StringBuilder sb = new StringBuilder();

        long jewelRateType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE_VAL", mSummonID);

        Dictionary<long, long> dicRate = new Dictionary<long, long>();
        for (int i = 5; i >= 1; i--)
        {
            long rarity = i * 10;
            long itemRate = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_RARITY_RATE_" + rarity, jewelRateType);
            if (itemRate > 0)
            {
                // Keys are the rarity values themselves (50, 40, ...), which are also passed as
                // the ITEM_RARITY value in the Item table lookup below.
                dicRate.Add(rarity, itemRate);

                float rate = itemRate / 10000f;
                string strGrade = CSUtils.GetLocalString("CSG12_3__2");
                string strRarity = CSItemBasicInfo.Instance.GetItemRarityString(rarity);

                strGrade = string.Format(strGrade, strRarity, rate.ToString("0.####%"));
                sb.AppendLine(strGrade);
            }
        }
        sb.AppendLine();
        sb.AppendLine();

        if (dicRate.Count > 0)
        {
            List<long> lstValidJewelType = new List<long>();
            for (int i = 11; i <= 71; i++)
            {
                long isvalid = CSVDataParser.Instance.GetCSVIntData("ItemSummon", "ITEM_SUMMON_JEWELTYPE_RATE_" + i, jewelRateType);
                if (isvalid > 0)
                {
                    // Jewel type columns are numbered 11 to 71, while the item detail types they
                    // match are 100 higher, so column 11 matches detail type 111.
                    lstValidJewelType.Add(i + 100);
                }
            }

            foreach (int rarity in dicRate.Keys)
            {
                sb.AppendLine(CSItemBasicInfo.Instance.GetItemRarityString(rarity));

                List<long> lstItemTid = CSVDataParser.Instance.GetColumnSameList("Item", "ITEM_RARITY", rarity.ToString());

                List<long> lstNormalTid = new List<long>();
                foreach (long itemTid in lstItemTid)
                {
                    long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTid);
                    // Only items whose current grade is 1 are listed under a rarity.
                    if (grade == 1)
                    {
                        long itemtype = CSItemBasicInfo.Instance.GetItemDetailType_TID(itemTid);
                        foreach (long type in lstValidJewelType)
                        {
                            if (type == itemtype)
                            {
                                lstNormalTid.Add(itemTid);
                            }
                        }
                    }
                }

                int itemCount = lstNormalTid.Count;
                long gradetotalrate = dicRate[rarity];
                // Each rarity's rate is split evenly over its listed items, as in MakeItemRateStr.
                float gradesinglerate = (gradetotalrate / 10000f) / itemCount;
                foreach (long itemTid in lstNormalTid)
                {
                    string strChamp = CSUtils.GetLocalString("CSG12_3__2");
                    string strName = CSItemBasicInfo.Instance.GetItemName_TID(itemTid);

                    strChamp = string.Format(strChamp, strName, gradesinglerate.ToString("0.####%"));
                    sb.AppendLine(strChamp);
                }
                sb.AppendLine();
            }
        }


        return sb.ToString();
    }

    /// <summary>
    /// Both fields are set before RefreshChildren because the label handlers read them when the
    /// children are refreshed.
    /// </summary>
    public void InitUI(CSEnum.SUMMON.TAB_GROUP_TYPE groupType, long summonID)
    {
        mGroupType = groupType;
        mSummonID = summonID;

        RefreshChildren(gameObject);
    }
}
