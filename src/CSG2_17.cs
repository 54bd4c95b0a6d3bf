/*
 * Event banner carousel with a banner grid and a row of index buttons, both built from the keys of
 * the EventBanner table. mSelectIndex is a zero-based position shared by the two grids. Tapping an
 * index button centers the matching banner. The grid's centering callback sets the index from
 * whichever banner ends up centered. Both paths rebuild the index grid, so only the selected
 * marker is drawn opaque. Tapping a banner opens an article whose ID is read from a column picked
 * by server type. InitUI resets the selection to 0 and builds both grids.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG2_17 : UIManager2
{
    /// <summary>
    /// Zero-based position of the selected banner; index buttons carry this value plus one.
    /// </summary>
    private long mSelectIndex;
    /// <summary>
    /// Banner grid, cached on the first build and used to map between child positions and banners.
    /// </summary>
    private UIGrid mBannerGrid = null;

    #region Base UI Manager
    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
        
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_17_1_1_1_0_Image", Onxxx_BannerImage);
        SpecialControlHandler.Add("g2_17_1_2_0_0_Select", Onxxx_BannerSelectIcon);

        InitButtonHandler();
        InitCenterHandler();
    }
    #endregion

    private void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g2_17_1_1_1_0_Image", "OnClickBannerImage");
        EventButtonAdder_ParamGameObject("g2_17_1_2_0_IndexBtn", "OnClickIndexBtn");
    }

    private void InitCenterHandler()
    {
        GameObject grid = GetGameObject("g2_17_1_1_0_Grid");
        if (grid)
        {
            UICenterOnChild centerOn = grid.GetComponent<UICenterOnChild>();
            // UICenterOnChild reports each newly centered banner to OnCenter.
            if (centerOn)
                centerOn.onCenter = OnCenter;
        }
    }

    #region callback
    private void OnClickBannerImage(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            // The key value is truncated to int before use.
            long keyValue = (int)contents.GetKeyValue();

            long linkID = 0;
            
            // The article ID column depends on the server type; any other server type leaves the
            // ID at 0, which is still passed to executeArticle.
            if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLTEST)
            {
                linkID = CSVDataParser.Instance.GetCSVIntData("EventBanner", "EVENT_BANNER_URL_TEST", keyValue);
            }
            else if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLLIVE)
            {
                linkID = CSVDataParser.Instance.GetCSVIntData("EventBanner", "EVENT_BANNER_URL", keyValue);
            }
             
            GLink.sharedInstance().executeArticle((int)linkID);
        }
    }
	
    private void OnClickIndexBtn(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = (int)contents.GetKeyValue();

            if (keyValue > 0)
            {
                // Index buttons are numbered from 1, so key value 3 selects array index 2.
                int arrayIndex = (int)keyValue - 1;

                // Tapping the button that is already selected does nothing.
                if (arrayIndex != mSelectIndex)
                {
                    mSelectIndex = arrayIndex;
                    
                    if (mBannerGrid != null)
                    {
                        // The grid child at the same position as the button is centered, which
                        // also makes the centering callback fire.
                        Transform child = mBannerGrid.GetChild(arrayIndex);

                        if (child)
                        {
                            UICenterOnChild centerOn = NGUITools.FindInParents<UICenterOnChild>(child);
                            if (centerOn != null && centerOn.enabled)
                                centerOn.CenterOn(child);
                        }
                    }
                    
                    UpdateIndexBtnList();
                }
            }
        }
    }

    private void OnCenter(GameObject centeredObject)
    {
        // The implicit bool check on the grid also rejects a destroyed Unity object.
        if (centeredObject != null && mBannerGrid != null && mBannerGrid)
        {
            // The centered banner's position among the grid's children becomes the selection.
            int index = mBannerGrid.GetIndex(centeredObject.transform);
            mSelectIndex = index;

            UpdateIndexBtnList();
        }
    }
    #endregion

    #region override
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if(a_GridBuilder != null)
        {
            if (a_GO.name == "g2_17_1_1_0_Grid")
            {
                a_GridBuilder.InitDataWithoutDelete(this);

                List<long> columnList = GetEventBannerList();

                for (int i = 0; i < columnList.Count; ++i)
                {
                    SortingData2 sort = new SortingData2();
                    sort.KeyValue = columnList[i];
                    a_GridBuilder.AddData(i, sort);
                }

                a_GridBuilder.AddMakeTable(this, false);

                UIGrid grid = a_GridBuilder.GetComponent<UIGrid>();
                if (grid)
                {
                    grid.Reposition();

                    // Only the first built grid is cached; later rebuilds reuse it.
                    if (mBannerGrid == null)
                    {
                        mBannerGrid = grid;
                    }
                }
            }
            else if (a_GO.name == "g2_17_1_2_IndexGrid")
            {
                a_GridBuilder.InitDataWithoutDelete(this);

                List<long> columnList = GetEventBannerList();

                for (int i = 0; i < columnList.Count; ++i)
                {
                    SortingData2 sort = new SortingData2();
                    // Buttons get keys 1 to N; for example, three banners give 1, 2 and 3.
                    // Onxxx_BannerSelectIcon subtracts 1 to compare with mSelectIndex.
                    sort.KeyValue = i+1;
                    a_GridBuilder.AddData(i, sort);
                }

                a_GridBuilder.AddMakeTable(this, false);

                UIGrid grid = a_GridBuilder.GetComponent<UIGrid>();
                if (grid)
                {
                    grid.Reposition();
                }
            }
        }
    }
    #endregion

    #region 스크립트 처리
    private string Onxxx_BannerImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string spriteName = string.Empty;

        if (keyValue > 0)
        {
            spriteName = CSVDataParser.Instance.GetCSVData("EventBanner", "EVENT_BANNER_IMG", keyValue);
            // Sprite names in the atlas carry this prefix in front of the table value.
            spriteName = "LOCALIZE_" + spriteName;

            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, spriteName, true);
        }

        return spriteName;
    }

    private string Onxxx_BannerSelectIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string spriteName = string.Empty;

        if (keyValue > 0)
        {
            int arrayIndex = (int)keyValue - 1;

            // Only the marker for the selected index is fully visible; the others are set to zero
            // alpha.
            if (mSelectIndex == arrayIndex)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
            }
        }

        return spriteName;
    }
    #endregion

    private void UpdateBannerList()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g2_17", "g2_17_1_1_0_Grid", 0);
    }

    private void UpdateIndexBtnList()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g2_17", "g2_17_1_2_IndexGrid", 0);
    }
        
    #region public
    public List<long> GetEventBannerList()
    {
        List<long> keyList = new List<long>();

        keyList = CSVDataParser.Instance.GetColumnKeyList("EventBanner");

        return keyList;
    }

    public void InitUI()
    {
        // Removed from the UI stack, so the carousel does not take part in the UI stack as other
        // screens do.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
        mSelectIndex = 0;

        UpdateBannerList();
        UpdateIndexBtnList();
    }
    #endregion
}
