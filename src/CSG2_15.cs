/*
 * Popup that lists the private buffs of the player's nation in a grid and closes when its
 * background is tapped. InitUI asks UIPrefabManager to update the grid, which leads to
 * UpdateGridControls. That method fills one row per buff ID, using the ID as the row's key value.
 * The registered label handlers then turn each row's key value into an icon name, a title and a
 * start-to-end time string. A key value of zero or less yields an empty string in each of these
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG2_15 : UIManager2
{
    #region Base UI Manager
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_15_1_0_Label", Onxxx_g2_15_1_0_Label);
        SpecialControlHandler.Add("g2_15_1_2_0_0_0_1_Icon", Onxxx_g2_15_1_2_0_0_0_1_Icon);
        SpecialControlHandler.Add("g2_15_1_2_0_0_0_3_Value", Onxxx_g2_15_1_2_0_0_0_3_Value);
        SpecialControlHandler.Add("g2_15_1_2_0_0_0_4_Time", Onxxx_g2_15_1_2_0_0_0_4_Time);
		InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g2_15_0_BG", "OnClick_BG");
    }
    #endregion

    #region callback
    private void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
    }
    #endregion

    #region override
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO != null && a_GO.name == "g2_15_1_2_0_Grid")
        {
            // Keeps the existing rows so their sort data can be reused below instead of being
            // rebuilt.
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> totalPrivateBuffID = CSPlayer.Instance.GetPlayerNation().GetPrivateBuffIDList();
            for (int i = 0; i < totalPrivateBuffID.Count; ++i)
            {
                SortingData2 sort;
                // Reuses the sort entry at this index when one exists; otherwise a new one is
                // created.
                a_GridBuilder.GetSortData(i, out sort);
                if (sort == null)
                {
                    sort = new SortingData2();
                }
                sort.KeyValue = totalPrivateBuffID[i];
                a_GridBuilder.AddData(i, sort);
            }

            // Builds the rows from the data just added; Reposition then lays out the children
            // again, because the row count may have changed.
            a_GridBuilder.AddMakeTable(this, false);

            UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                uiGrid.Reposition();
            }
        }
    }
    #endregion

    #region 스크립트 처리
    private string Onxxx_g2_15_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_15__1");
    }

    private string Onxxx_g2_15_1_2_0_0_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string icon = string.Empty;

        // A key value of zero or less gives an empty icon name.
        if (a_KeyValue > 0)
        {
            icon = CSVDataParser.Instance.GetCSVData("PriBuff", "PRIBUFF_ICON", a_KeyValue);
        }

        return icon;
    }

    private string Onxxx_g2_15_1_2_0_0_0_3_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string txt = string.Empty;

        if (a_KeyValue > 0)
        {
            CSPrivateBuff privateBuff = CSPlayer.Instance.GetPlayerNation().GetPrivateBuff(a_KeyValue);
            // The title is shown only if the nation still holds this buff; a missing buff leaves
            // the row text empty.
            if (privateBuff != null)
            {
                txt = CSVDataParser.Instance.GetKoreanName("PriBuff", "PRIBUFF_TITLE", a_KeyValue);
            }
        }

        return txt;
    }

    private string Onxxx_g2_15_1_2_0_0_0_4_Time(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        if (a_KeyValue > 0)
        {
            CSPrivateBuff privateBuff = CSPlayer.Instance.GetPlayerNation().GetPrivateBuff(a_KeyValue);
            if (privateBuff != null)
            {
                // The values stored as startTime and endTime are each formatted by the time
                // manager. They are joined as "start", a line break, then " ~ end", so the label
                // spans two lines. A missing buff returns an empty string.
                long startTime = privateBuff.GetVarValue(1854);
                long endTime = privateBuff.GetVarValue(1855);

                sb.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HottimeStyle(startTime));
                sb.Append("\n ~ ");
                sb.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HottimeStyle(endTime));
            }
        }

        return sb.ToString();
    }
    #endregion

    #region public
    public void InitUI()
    {
        // Key value 0 is passed for the grid refresh, which ends in UpdateGridControls for
        // g2_15_1_2_0_Grid.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g2_15", "g2_15_1_2_0_Grid", 0);
    }
    #endregion
}
