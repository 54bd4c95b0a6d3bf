/*
 * Shows a popup listing what a guild-battle castle drops, with a description, an icon and amount
 * grid, and a reward-info text. OnMsg2 stores the castle TID from the key value, and a later
 * refresh of the drop grid rebuilds the list from the Castle and ItemDrop CSV tables. The list has
 * a money entry first, then the drop table's items. The icon and count handlers look up an entry
 * by the row's key value, which is its index in that list. The panel's position follows the center
 * control of whichever of g38_4 or g38_6 is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// GuildBattle drop정보 UI
/// </summary>
public class CSG38_10 : UIManager2
{
    /// <summary>
    /// Castle whose drops are listed; 0 until OnMsg2 runs, and 0 makes the drop list empty.
    /// </summary>
    private long m_CastleTID = 0L;
    /// <summary>
    /// Grid builder kept from the first drop-grid refresh; while it is null the icon and count
    /// handlers return empty text.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder = null;
    /// <summary>
    /// Drop entries in display order; a grid row's key value is its index in this list.
    /// </summary>
    private List<CSItemBasicInfo.DropItem> m_DropItemList = new List<CSItemBasicInfo.DropItem>();



    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {

        this.SpecialControlHandler.Add("g38_10_2_Center", new ProcessSpecialControlFn(this.Onxxx_g38_10_2_Center));
        this.SpecialControlHandler.Add("g38_10_2_1_Desc", new ProcessSpecialControlFn(this.Onxxx_g38_10_2_1_Desc));
        this.SpecialControlHandler.Add("g38_10_2_2_1_1_1_1_Icon", new ProcessSpecialControlFn(this.Onxxx_g38_10_2_2_1_1_1_1_Icon));
        this.SpecialControlHandler.Add("g38_10_2_2_1_1_1_2_Count", new ProcessSpecialControlFn(this.Onxxx_g38_10_2_2_1_1_1_2_Count));
        this.SpecialControlHandler.Add("g38_10_2_3_Desc", new ProcessSpecialControlFn(this.Onxxx_g38_10_2_3_Desc));

        this.InitButtonHandler();

    }


    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Kept for the next drop-grid rebuild, which reads the castle TID in UpdateGridControls.
        m_CastleTID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }


    //그리드 데이터
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the drop grid is rebuilt here; other grids get just the base handling above.
        if (a_GO.name.Equals("g38_10_2_2_1_1_Grid"))
        {
            if (a_GridBuilder != null)
            {
                if (m_GridBuilder == null)
                    m_GridBuilder = a_GridBuilder;

                // Each refresh refetches the whole list for the current castle and re-adds one row
                // per entry before the table is rebuilt.
                m_GridBuilder.InitDataWithoutDelete(this);
                m_DropItemList.Clear();
                m_DropItemList = GetCastleDropItemList(m_CastleTID);

                for (int idx = 0; idx < m_DropItemList.Count; ++idx)
                {
                    LanvoTra.SortingData2 dataTemp = new LanvoTra.SortingData2();

                    // Key value and par1 are both the list index, e.g. the money entry is row 0
                    // and the first item entry is row 1.
                    dataTemp.KeyValue = idx;
                    dataTemp.par1 = idx;

                    m_GridBuilder.AddData(idx, dataTemp);
                }

                m_GridBuilder.AddMakeTable(this, false);
            }
        }
    }


    /// <summary>
    /// 버튼 이벤트 등록
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g38_10_1_1_ExitBtn", "OnClick_g38_10_1_1_ExitBtn");
    }


    #region -- Event Buttons --

    /// <summary>
    /// 나가기
    /// </summary>
    void OnClick_g38_10_1_1_ExitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }


    #endregion

    #region 컨트롤 설정
    /// <summary>
    /// 배경 이미지 설정
    /// </summary>
    private string Onxxx_g38_10_2_Center(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // g38_4 is checked first, so when both are open the panel follows g38_4; with neither open
        // the position is left unchanged.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g38_4"))
        {

            UIManager2 g38_4Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_4");

            if (g38_4Manager != null)
            {

                GameObject controlObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g38_4", "g38_4_2_Center");

                if (controlObj != null)
                {
                    Vector3 pos = controlObj.transform.localPosition;

                    // E.g. a g38_4 center at (100, 50) puts this panel at (-170, 20, 0).
                    a_GO.transform.localPosition = new Vector3(pos.x - 270, pos.y - 30, 0.0f);
                }
            }
        }
        else if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g38_6"))
        {

            UIManager2 g38_6Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_6");

            if (g38_6Manager != null)
            {

                GameObject controlObj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g38_6", "g38_6_2_Center");

                if (controlObj != null)
                {
                    Vector3 pos = controlObj.transform.localPosition;

                    // Same x shift but 90 lower, e.g. a g38_6 center at (100, 50) gives (-170,
                    // -40, 0).
                    a_GO.transform.localPosition = new Vector3(pos.x - 270, pos.y - 90, 0.0f);
                }
            }
        }

        return string.Empty;

    }


    /// <summary>
    /// 설명
    /// </summary>
    private string Onxxx_g38_10_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_10__1");
    }


    /// <summary>
    /// 보상 아이콘
    /// </summary>
    private string Onxxx_g38_10_2_2_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string iconName = string.Empty;

        if (m_GridBuilder != null)
        {
            // A key value at or beyond the list length yields an empty icon name and no list
            // access.
            if (m_DropItemList.Count > a_KeyValue)
            {
                CSItemBasicInfo.DropItem dropItem = m_DropItemList[(int)a_KeyValue];
                iconName = CSItemBasicInfo.Instance.GetDropElementIconName(dropItem);
            }
        }

        return iconName;
    }


    /// <summary>
    /// 보상 개수
    /// </summary>
    private string Onxxx_g38_10_2_2_1_1_1_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string countString = string.Empty;

        if (m_GridBuilder != null)
        {
            if (m_DropItemList.Count > a_KeyValue)
            {
                CSItemBasicInfo.DropItem dropItem = m_DropItemList[(int)a_KeyValue];

                long a_count = dropItem.count;

                // Zero or negative amounts show as empty text rather than a number.
                if (a_count > 0)
                {
                    countString = CSUtils.Instance.GetString_Currency(a_count);                    
                }
            }
        }

        return countString;
    }


    /// <summary>
    /// 보상정보
    /// </summary>
    private string Onxxx_g38_10_2_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_10__2");
    }

    #endregion

    #region 보상 정보

    //보상 아이템 TID
    private long GetCastleDropItemTID(long a_CastleTID)
    {
        long dropItemTID = 0;

        // Non-positive castle TIDs skip the table lookup and return 0, which the caller treats as
        // no drops.
        if (a_CastleTID > 0)
        {
            dropItemTID = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_ITEM_DROP_ID", a_CastleTID);
        }

        return dropItemTID;
    }


    //보상 아이템 리스트
    private List<CSItemBasicInfo.DropItem> GetCastleDropItemList(long a_CastleTID)
    {
        List<CSItemBasicInfo.DropItem> dropItemList = new List<CSItemBasicInfo.DropItem>();
        long dropItemTID = GetCastleDropItemTID(a_CastleTID);

        // A drop ID of 0 or below yields an empty list, so the grid gets no rows.
        if (dropItemTID > 0) //아이템 드랍
        {
            CSItemBasicInfo.DropItem tempDrop;

            //[MONEY][최대값]
            tempDrop = new CSItemBasicInfo.DropItem();
            // Only the gold and cash types are copied; any other value leaves the entry's money
            // type at its default.
            switch (CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_MONEY_TYPE", dropItemTID)) { 
                case (int)LanvoTra.MoneyType.MONEY_TYPE_GOLD: tempDrop.m_MoneyType = (LanvoTra.MoneyType)LanvoTra.MoneyType.MONEY_TYPE_GOLD; break; 
                case (int)LanvoTra.MoneyType.MONEY_TYPE_CASH: tempDrop.m_MoneyType = (LanvoTra.MoneyType)LanvoTra.MoneyType.MONEY_TYPE_CASH; break; 
            }

            // The money entry shows the table's maximum amount, not a rolled value.
            tempDrop.count = CSVDataParser.Instance.GetCSVIntData("ItemDrop", "ITEM_DROP_MONEY_MAX", dropItemTID);
            dropItemList.Add(tempDrop);
            
            // Item entries follow the money entry, so whenever the list is non-empty the money
            // entry is row 0.
            dropItemList.AddRange(CSItemBasicInfo.Instance.GetDropItemList(dropItemTID));
        }
        

        return dropItemList;
    }

    #endregion
}
