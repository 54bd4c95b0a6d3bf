/*
 * Builds a grid of NGUI child objects by cloning one template, one clone per cell of a
 * row-and-column sort table, and keeps them in step with that table. Data goes into m_SortData
 * through AddData, UpdateData and SortData. A rebuild (ReMakeTable, ReMakeTable2, AddMakeTable or
 * OnCreateGridItem) then walks the table's rows, clones or reuses a child for each cell, names it
 * after its row and column, places it, and hands its three parameters to UIManager2. Children are
 * kept in templateChildList, keyed by position, with the same keys in insertion order in
 * templateChildKeyList. Lookups find a child by rebuilding its expected name. ClearAndDestroy
 * empties the table and destroys the children, so it or DestoryAllChild comes before a fresh full
 * build. A separate StringHelper class holds encoding, DES and Hangul syllable helpers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

    /// <summary>
    /// UnityScrollView에ContainerGameObject动态TextureTable Build功能
    /// </summary>
    public class NGUIGridBuilder : MonoBehaviour
    {
        /// <summary>
        /// Scratch array reused by MakeChildObjectName; it holds the clone's whole transform
        /// hierarchy, including the clone's own root.
        /// </summary>
        private Transform[] ts;
        private UIToggle m_toggle;
        private UIButton m_button;
        private GameObject templeChild;
        private Transform tschild;
        /// <summary>
        /// Scratch cell data that the rebuild loops fill through GetSortData; each loop overwrites
        /// it for every cell.
        /// </summary>
        private LanvoTra.SortingData2 sdata = null;
        /// <summary>
        /// Scratch target for Dictionary.TryGetValue in the lookup and hide loops, so no local is
        /// needed.
        /// </summary>
        private GameObject GO;
        private UIManager2 m_curUIManager = null;
        
        /// <summary>
        /// Every grid child is an Instantiate copy of this object, and its name is the prefix
        /// GetChild searches for, so renaming it at runtime breaks lookups of existing children.
        /// </summary>
        [SerializeField]
        public GameObject m_template = null;		// the template that builder should copy and paste

        /// <summary>
        /// Picks how ClearData empties the table (ResetWithOutDelete when true, Reset when false)
        /// and is passed on to InitRowColumn.
        /// </summary>
        [SerializeField]
        protected bool IsFixedHeight = false;
        //------------------------------------------------------
        private StringBuilder m_sb = new StringBuilder();
        /// <summary>
        /// Shared list of exactly the three cell parameters passed to UpdateContentsOnOneObject;
        /// the build loops clear it after each call so the next cell starts empty.
        /// </summary>
        List<long> parlist = new List<long>();
        long _keyVarName = 0;

        //------------------------------------------------------
        Dictionary<long, GameObject> templateChildList = new Dictionary<long, GameObject>();
        /// <summary>
        /// Together with templateChildList this records the built children: the dictionary maps a
        /// position key to its clone, and this list holds the same keys in the order they were
        /// added, which DestoryAllChild and GetChild iterate.
        /// </summary>
        List<long> templateChildKeyList = new List<long>();


      

        //------------------------------------------------------
        [SerializeField]
        protected int _rowCount = 1;

        [SerializeField]
        protected int _columnLimit = 1;

        /// <summary>
        /// Row-and-column store of SortingData2 cells; its m_RowList row lengths drive how many
        /// children each rebuild touches.
        /// </summary>
        private LanvoTra.SortTable2 m_SortData = new LanvoTra.SortTable2();

        /// <summary>
        /// When false every clone sits at the parent's local origin instead of its computed grid
        /// cell.
        /// </summary>
        [SerializeField]
        private bool isAutoPositioning = true;


	/// <summary>
	/// The four layout values feed GetOriginWidth and GetOriginHeight: gap plus index times cell
	/// size along each axis.
	/// </summary>
	[SerializeField]
	private float WidthGap = 1;

	[SerializeField]
	private float HeightGap = 1f;

	[SerializeField]
	private float OneWidth = 120;

	[SerializeField]
	private float OneHeight = 80;
	

		public float _OneWidth
		{
			get { return OneWidth; }
		}
		
		public float _OneHeight
		{
			get { return OneHeight; }			
		}

        protected int RowCount
        {
            get
            {
                return _rowCount;
            }
            set
            {
                _rowCount = value;
            }
        }

        public int ColumnLimit
        {
            get
            {
                return _columnLimit;
            }
            protected set
            {
                _columnLimit = value;
            }
        }

    
        /// <summary>
        /// Sizes the sort table to RowCount by ColumnLimit and hides the template so that only the
        /// clones show.
        /// </summary>
        private void Init()
        {
            m_SortData.InitRowColumn(RowCount , ColumnLimit, IsFixedHeight);

            if (CSUtils.IsDebug())
                Debug.LogError("NGUIGridBuilder Init row: " + RowCount + "   col: " + ColumnLimit);

            if (m_template == null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("m_template is not set!!!!!!!!!!! ");
                return;
            }
            m_template.SetActive(false);
			
		}

		/// <summary>
		/// Empties table contents; which reset runs depends on IsFixedHeight.
		/// </summary>
		protected void ClearData()
		{
			if ( IsFixedHeight == true ) m_SortData.ResetWithOutDelete();	
			else m_SortData.Reset();					
		}
     
        /// <summary>
        /// Reorders the table's rows by the given column; children built earlier keep their
        /// row-and-column names, so a rebuild is needed for the grid to show the new order.
        /// </summary>
        public void SortData(int Column, LanvoTra.SortType sortType)
        {
            m_SortData.Sort(Column, sortType);
        }
     
        public bool GetSortData(int row, int column, out LanvoTra.SortingData2 data)
        {
            return m_SortData.GetData(row, column, out data);
        }
     
        /// <summary>
        /// Converts a flat index to row and column with IndexToPoint before reading the table.
        /// </summary>
        public bool GetSortData(int a_index, out LanvoTra.SortingData2 data)
        {
            int row;
            int col;
            IndexToPoint(a_index, out row, out col);
            
            return m_SortData.GetData(row, col, out data);
        }
             
        public void UpdateData(int row, int column, string strdata)
        {
            m_SortData.UpdateData(row, column, strdata);
        }

		/// <summary>
		/// Reports the table's row count, not the number of cells.
		/// </summary>
		public int GetSortDataSize()
		{
			return m_SortData.GetRowSize();
		}
        //--------------------------------------------------------------------
        public static string MakeName(string templeName, int row, int column)
        {
            // Example: template "Item", row 2, column 3 gives "Item_2x3", the format that
            // GetRowFromName and GetColumnFromName parse back.
            string name = templeName  + "_" + row.ToString() + "x" + column.ToString();

            return name;
        }

        public string MakeNameStringBuilder(string templeName, int row, int column)
        {
            // Resets the shared builder; Length goes to zero first because Capacity can't be set
            // below the current Length. The returned string is built before the buffer is reused,
            // so callers may keep it.
            m_sb.Length = 0;
            m_sb.Capacity = 0;

            return m_sb.AppendFormat("{0}_{1}x{2}", templeName, row.ToString(), column.ToString()).ToString();
        }

        /// <summary>
        /// Splits a name made by MakeName back into its two numbers, e.g. "Item_2x3" gives row 2
        /// and column 3.
        /// </summary>
        public static void GetRowColumnFromName(string name, out int prow, out int pcolumn)
        {
            prow    = GetRowFromName(name);
            pcolumn = GetColumnFromName(name);
        }

        public static int GetRowFromName(string name)
        {
            // Only the text after the last underscore is kept, so a template name that itself
            // holds underscores still parses.
            if (name.Contains("_"))
            {
                int nIndex = name.LastIndexOf('_');
                name = name.Substring(nIndex + 1);
            }

            // Example: "2x3" splits into "2" and "3"; the loop returns on its first pass, reading
            // the first part, and returns -1 only when the split yields no parts.
            string[] strs = name.Split('x');
            long result = 0;

            for (int i = 0; i < strs.Length; i++)
            {
                result = 0;
                // GetInt's success flag is ignored, so a part that fails to parse becomes 0.
                GetInt(strs[i], out result);

                return (int)result;
            }

            return -1;
        }

        public static int GetColumnFromName(string name)
        {
            if (name.Contains("_"))
            {
                int nIndex = name.LastIndexOf('_');
                name = name.Substring(nIndex + 1);
            }

            // Same split as GetRowFromName; cnt skips the first part so the second part, the
            // column, is parsed, and -1 comes back when there is no second part.
            string[] strs = name.Split('x');
            int cnt = 0;
            long result = 0;

            for (int i = 0; i < strs.Length; i++)
            {
                if (cnt == 1)
                {
                    result = 0;
                    GetInt(strs[i], out result);

                    return (int)result;
                }

                cnt++;
            }

            return -1;
        }

        /// <summary>
        /// 文字列を整数に変更するメソッド
        /// </summary>
        /// <param name="str">string 整数に変更する文字列</param>
        /// <param name="xxint">int 整数に変更する後の値が代入される変数</param>
        /// <returns>bool 変更することができたかの有無</returns>
        protected static bool GetInt(string str, out long xxint)
        {
            // The out value is zeroed first, so every false return leaves 0.
            xxint = 0;

            // Strings such as "05" are refused and yield 0, while "0" alone passes on to the
            // conversion.
            if (str.Length > 1 && str.StartsWith("0"))
            {
                //0で始まっていればfalse
                return false;
            }

            // Convert.ToInt64 throws on text that isn't an integer and on values outside the long
            // range; the catch turns both into false.
            try
            {
                //文字列が数値に変換できるかどうか調べる
                xxint = Convert.ToInt64(str);
                return true;
            }
            catch
            {
                //数値に変換できなかったら、falseを返す
                return false;
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Get index value from Data Arrary
        /// Return value starts row_size * col_size
        /// default value is [0,0] return 0 
        /// </summary>
        /// <returns></returns>
        public int PointToIndex(int row, int column)
        {
            // Row-major flattening, e.g. ColumnLimit 4, row 2, column 1 gives 2*4+1 = 9.
            return row * ColumnLimit + column;
        }

        
        /// <summary>
        /// Get Row ,COlumn index［ｘ，ｙ］from index ls way
        /// </summary>
        /// <returns></returns>
        public void IndexToPoint(int index, out int row, out int column)
        {
            // Inverse of PointToIndex: with ColumnLimit 4, index 9 gives row 2 and column 1. A
            // ColumnLimit of 0 throws DivideByZeroException.
            row = index / ColumnLimit;
            column = index % ColumnLimit;
        }


        /// <summary>
        /// IDキーを公開
        /// </summary>
        public long IntKeyVarName
        {
            get { return _keyVarName; }
            set { _keyVarName = value; }
        }
      
        /// <summary>
        /// Add data at the row and column of the given index
        /// Adds a row when the index is beyond the current row count
        /// </summary>
        /// <returns></returns>
        public int AddData(int index , LanvoTra.SortingData2 sdata)
        {
            // Same row-major split as IndexToPoint; e.g. ColumnLimit 3 and index 6 give row 2,
            // column 0.
            int row = index / ColumnLimit;
            int col = index % ColumnLimit;

			// Grows the table by exactly one row per call, e.g. RowCount 2 and row 2 raise
			// RowCount to 3 before the cell is stored, so indices are expected to arrive in order.
			if ( row >= RowCount )
			{
				RowCount ++;
				m_SortData.UpdateRowCount(RowCount);
			}

            return m_SortData.AddData(row, col, sdata);
        }

        /// <summary>
        /// Returns the table's first empty cell, reported through the out values.
        /// </summary>
        protected bool GetFirstEmptyChild(out int row, out int column)
        {
            if (m_SortData.GetFirstEmptyData(out row, out column))
                return true;

            return false;
        }

        /// <summary>
        /// Bounds check against the current RowCount and ColumnLimit; negative values fail too.
        /// </summary>
        protected bool IsValidIndex(int row, int column)
        {
            if (row >= RowCount || column >= ColumnLimit || row < 0 || column < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Reset SortData at row, column
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public virtual bool ResetData(int row, int column)
        {
            // Out-of-range cells return false without touching the table.
            if (!IsValidIndex(row, column))
                return false;

            if (m_SortData.ResetData(row, column))
                return true;

            return false;
        }

        /// <summary>
        /// Delete Data On TData Table
        /// Also delete Child GameObjeect Template
        /// </summary>
        public virtual void ClearAndDestroy(UIManager2 uimanager)
        {
			// Data is reset before children are destroyed; DestoryAllChild then clears both child
			// collections.
			OnActiveScrollView(false);	

            InitDataWithoutDelete(uimanager);

            DestoryAllChild(uimanager);
        }

		public void OnActiveScrollView(bool a_IsActive)
		{
		}

        /// <summary>
        /// TextureTable
        /// Delete Data
        /// Datalist data back default
        /// </summary>
        public virtual void  InitDataWithoutDelete(UIManager2 uimanager)
        {
            // Keeps the manager for PlusDataAndMakeChild, which has no manager parameter, so this
            // method has to run before that one.
            m_curUIManager = uimanager;
            ClearData();

            OnActiveScrollView(false);
            // Re-creates the table at the current RowCount by ColumnLimit after the clear, then
            // resets every cell inside those bounds.
            m_SortData.InitRowColumn(RowCount, ColumnLimit, IsFixedHeight);		
			
            for (int row = 0; row < RowCount; row++)
            {
                for (int column = 0; column < ColumnLimit; column++)
                {
                    ResetData(row, column);
                }
            }
        }
        
        /// <summary>
        /// Walks the clone's whole hierarchy; each object with a UIToggle gets the suffix "_ixxxi_"
        /// plus the cell index, e.g. "Btn" at index 5 becomes "Btn_ixxxi_5", and is registered with
        /// the manager under that new name.
        /// </summary>
        private void MakeChildObjectName(GameObject go, long index, UIManager2 uimanager, bool isFirstSelected)
        {
            ts = go.transform.GetComponentsInChildren<Transform>();

            
            for (int i = 0; i < ts.Length; i++)
            {
                m_toggle = ts[i].gameObject.GetComponent<UIToggle>();

                if (m_toggle != null)
                {
					// Clearing the shared builder here means any string it produced earlier is
					// already copied out.
					m_sb.Length = 0;
					m_sb.Capacity = 0;
					m_sb.Append(ts[i].gameObject.name);
					m_sb.Append("_ixxxi_");
					m_sb.Append(index.ToString());
	                ts[i].gameObject.name = m_sb.ToString();
                   
                    uimanager.AddUIGameObject(ts[i]);

                    uimanager.AutoRegisterToggleOnGridTxt(ts[i].gameObject.name, m_toggle.group, ts[i].gameObject);

                    // Only the child at index 0 takes isFirstSelected as its toggle value; the
                    // others keep the template's toggle state.
                    if (index == 0)
                        m_toggle.value = isFirstSelected;
                }
                else
                {
                    uimanager.AddUIGameObject(go.transform);
                }
            }

            m_toggle = null;

        }

        /// <summary>
        /// Resolves the child by flat index through IndexToPoint and GetChild, then applies the
        /// toggle change; false when no child or no toggle is found.
        /// </summary>
        public bool SelectToggleByIndex(UIManager2 uimanager ,int index , bool flag)
        {
            GameObject targetGO = GetChild(index);
            return SelectToggleSub(uimanager, targetGO, flag);
        }

        /// <summary>
        /// Same as SelectToggleByIndex but finds the cell by its KeyValue in the sort table.
        /// </summary>
        public bool SelectToggleByKeyValue(UIManager2 uimanager , long keyValue, bool flag = true)
        {
            GameObject targetGO = GetChildByKeyValue(keyValue);
            return SelectToggleSub(uimanager, targetGO, flag);
        }

        private bool SelectToggleSub(UIManager2 uimanager,GameObject go , bool flag)
        {
            if (go == null)
                return false;

            // Only the first UIToggle and the first UITweener under the child are used.
            UIToggle cToggle = go.GetComponentInChildren<UIToggle>();
            if (cToggle != null)
            {
                // Plays forward the tween that MakeChild played in reverse when it created the
                // child.
                UITweener cTween = go.GetComponentInChildren<UITweener>();
                if (cTween != null)
                    cTween.PlayForward();

                cToggle.value = flag;

                // Notifies the manager with the toggle's object after the value is set, so its
                // handler sees the new state.
                uimanager.CallToggleEventHandlerOnlyGrid(0, cToggle.gameObject);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clones the template for one cell: activates it, names it template_rowxcolumn, parents it
        /// to this object, registers its toggles, positions it and copies the template's scale and
        /// rotation. Returns null when no template is set.
        /// </summary>
        protected GameObject MakeChild(int row , int column , LanvoTra.SortingData2 sdata, UIManager2 uimanager, bool isFirstSelected)
        {
            LanvoTra.SortingDataType dataType = sdata.stype;

            if (m_template == null)
                return null;

            // The template itself stays inactive (see Init), so each clone is switched on
            // explicitly.
            templeChild = GameObject.Instantiate(m_template) as GameObject;
            if (templeChild != null)
            {
                templeChild.SetActive(true);
                // This name is the only link GetChild uses to find the clone again by row and
                // column.
                string name = MakeNameStringBuilder(m_template.name, row, column);

                templeChild.name = name;

                // Setting transform.parent keeps the clone's world transform, so local scale and
                // rotation are set again from the template afterwards.
                templeChild.transform.parent = this.gameObject.transform;

                int index = PointToIndex(row, column);
                MakeChildObjectName(templeChild, index, uimanager, isFirstSelected);

				// Example with the defaults: row 2, column 3 gives x = 1 + 3*120 = 361 and y = -(1
				// + 2*80) = -161.
				float width = GetOriginWidth(row,column);
				float height = GetOriginHeight(row, column);
                if (isAutoPositioning == true)
                {
                    templeChild.transform.localPosition = new Vector3(width, height, 0.0f);
                }
                else
                {
                    templeChild.transform.localPosition = Vector3.zero;
                }
                
                templeChild.transform.localScale = m_template.transform.localScale;
                templeChild.transform.localRotation = m_template.transform.localRotation;

                // Runs the first tween under the clone in reverse on creation; SelectToggleSub
                // plays it forward later.
                UITweener cTween = templeChild.GetComponentInChildren<UITweener>();
                if (cTween != null)
                {
                    cTween.PlayReverse();
                }
            }

            return templeChild;
        }
        /// <summary>
        /// </summary>
        /// <param name="uimanager"></param>
        /// <returns>GridTable 가장 큰 행을 리턴</returns>
        protected int AddDataToControl(UIManager2 uimanager, bool isFirstSelected)
        {
            // Full build that creates a new clone for every cell; it returns the number of rows
            // walked. The child dictionary is filled with Add, which throws on a key already
            // present, so both child collections are expected empty first.
            int row = 0;
            parlist.Clear();

            int nchildCount = 0;    
            // Rows come from m_RowList, and each row's length, not ColumnLimit, sets how many
            // cells are visited in it.
            for (int i = 0, imax = m_SortData.m_RowList.Count; i < imax; i++)
            {
                int col = 0;
                List<LanvoTra.SortingData2> dataList = m_SortData.m_RowList[i];
                for (int j = 0, jmax = dataList.Count; j < jmax; j++)
                {
                    GetSortData(row, col, out sdata);

                    GameObject go = MakeChild(row, col, sdata, uimanager, isFirstSelected);

                    if (go == null)
                    {
                        if (CSUtils.IsDebug())
                            Debug.LogError("TextureTable MakeChild Error  " + row + "   " + col);
                        continue;
                    }

                    // Only cells whose KeyValue is zero or more are recorded as children; the
                    // others are still built and filled but can't be found through the child
                    // collections.
                    if (sdata.KeyValue >= 0)
                    {
                        templateChildList.Add( nchildCount, go);
                        templateChildKeyList.Add(nchildCount);
                    }

                    // The three parameters are passed in a fixed order: par1, par2, par3.
                    parlist.Add(sdata.par1);
                    parlist.Add(sdata.par2);
                    parlist.Add(sdata.par3);

                    uimanager.UpdateContentsOnOneObject(go, sdata.VarName, sdata.KeyValue, parlist);

                    parlist.Clear();

                    nchildCount++;
                    col++;
                }
                row++;
            }
            
            return row;
        }

        /// <summary>
        /// Coroutine form of the full build that spreads rows across frames; nothing waits for it,
        /// so the grid is incomplete when this returns.
        /// </summary>
        public void ReMakeTable2(UIManager2 uimanager, bool isFirstSelected)
        {
            StartCoroutine(AddDataToControl2(uimanager, isFirstSelected));
        }

        /// <summary>
        /// Same cell handling as AddDataToControl, including the Add that needs empty child
        /// collections.
        /// </summary>
        private IEnumerator AddDataToControl2(UIManager2 uimanager, bool isFirstSelected)
        {
            int row = 0;
            parlist.Clear();

            int index_RowAndColumn = 0;     
            for (int i = 0, imax = m_SortData.m_RowList.Count; i < imax; i++)
            {
                int col = 0;
                List<LanvoTra.SortingData2> dataList = m_SortData.m_RowList[i];
                for (int j = 0, jmax = dataList.Count; j < jmax; j++)
                {
                    GetSortData(row, col, out sdata);

                    GameObject go = MakeChild(row, col, sdata, uimanager, isFirstSelected);

                    if (go == null)
                    {
                        if (CSUtils.IsDebug())
                            Debug.LogError("TextureTable MakeChild Error  " + row + "   " + col);
                        continue;
                    }

                    if (sdata.KeyValue >= 0)
                    {
                        templateChildList.Add(index_RowAndColumn, go);
                        templateChildKeyList.Add(index_RowAndColumn);
                    }

                    parlist.Add(sdata.par1);
                    parlist.Add(sdata.par2);
                    parlist.Add(sdata.par3);

                    uimanager.UpdateContentsOnOneObject(go, sdata.VarName, sdata.KeyValue, parlist);

                    parlist.Clear();

                    index_RowAndColumn++;
                    col++;
                }
                row++;

                // Yields after each row, so a table of 10 rows takes 10 frames to finish.
                yield return null;
            }
        }

        /// <summary>
        /// 스코르바비초기화 하다.
        /// </summary>
        /// <param name="a_yPos">UnityScrollView의 세로 위치</param>
        public void InitScrollPosition(float a_yPos) 
        {
            // Searches this object and its parents for the scroll view; nothing happens if there
            // is none or it has no UIPanel.
            UIScrollView cScollView = this.gameObject.GetComponentInParent<UIScrollView>();
            if (cScollView != null)
            {
                UIPanel cPanel = cScollView.gameObject.GetComponent<UIPanel>();
                if (cPanel != null)
                {
                    // Moves the scroll view to the given height and zeroes the panel's clip offset
                    // so the two stay aligned.
                    cScollView.transform.localPosition = new Vector3(0f, a_yPos, 0f);
                    cPanel.clipOffset = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// TextureTable
        /// Data Table进数据刷新
        /// </summary>
        public void ReMakeTable(UIManager2 uimanager , bool isFirstSelected = false)
        {
            // Full rebuild in a single frame; see AddDataToControl for the empty-collections
            // requirement.
            int maxRowCount = AddDataToControl(uimanager, isFirstSelected);
			OnActiveScrollView(true);  
        }



        /// <summary>
        /// Rebuild that reuses children: cells are counted in table order, positions already
        /// present in templateChildList are reactivated and refilled, only positions past the last
        /// one get new clones, and positions left over are hidden. Example: 5 existing children and
        /// 3 cells refill 0 to 2 and hide 3 and 4; with 7 cells it refills 0 to 4 and creates 5 and
        /// 6.
        /// </summary>
        protected void AddDataRecycleToControl(UIManager2 uimanager, bool isFirstSelected)
        {
            // Positions run 0 to n-1 in creation order, so any counter above this value has no
            // child yet.
            int lastIndex = templateChildKeyList.Count - 1;

            int childOn = 0;
            for (int i = 0, imax = m_SortData.m_RowList.Count; i < imax; i++)
            {
                List<LanvoTra.SortingData2> dataList = m_SortData.m_RowList[i];
                for (int j = 0, jmax = dataList.Count; j < jmax; j++)
                {
                    GetSortData(i, j, out sdata);

                    // A fresh three-entry list per cell, padded with zeros and then overwritten
                    // with par1 to par3.
                    List<long> templist = new List<long>();
					int output_max = 3;
					int _count = templist.Count;
					for (int k = 0; k < output_max - _count; k++)
					{
						templist.Add(0);
					}

                    templist[0] = sdata.par1;
                    templist[1] = sdata.par2;
                    templist[2] = sdata.par3;

                    // Reused children keep the name of the cell they were built for, while a newly
                    // made one is named after this table position.
                    if (childOn > lastIndex)	// Check : List 크기를 보고 SorntTable의 Count가 배열의 Count
                    {
                        GameObject go = MakeChild(i, j, sdata, uimanager, isFirstSelected);

                        if (go == null)
                        {
                            if (CSUtils.IsDebug())
                                Debug.LogError("TextureTable MakeChild Error  " + i + "   " + j);
                            continue;
                        }

                        // Every child created here is recorded, whatever its KeyValue, so the
                        // positions stay contiguous for the next recycle pass.
                        templateChildList.Add(childOn, go);
                        templateChildKeyList.Add(childOn);

                        uimanager.UpdateContentsOnOneObject(go, sdata.VarName, sdata.KeyValue, templist);
                    }
                    else
                    {
                        //Off후 다시 On하면 Grid가 다르게 그려지는 현상을 해결
                        if (!templateChildList[childOn].activeSelf)
                            templateChildList[childOn].SetActive(true);

                        uimanager.UpdateContentsOnOneObject(templateChildList[childOn], sdata.VarName, sdata.KeyValue, templist);
                    }

                    childOn++;
                    
                }
               
            }

            // Hides children whose positions got no data this pass, without destroying them, so a
            // later larger table can reuse them.
            for (int i = childOn; i < templateChildList.Count; i++)
            {
                if (templateChildList.TryGetValue(i, out GO) && GO != null)
                {
                    if (GO.activeSelf)
                        GO.SetActive(false);
                }
            }
        }

       
        /// <summary>
        /// Recycling rebuild in one frame; see AddDataRecycleToControl.
        /// </summary>
        public void AddMakeTable(UIManager2 uimanager, bool isFirstSelected = false)
        {
            AddDataRecycleToControl(uimanager, isFirstSelected);
			OnActiveScrollView(true);	
        }

        /// <summary>
        /// Shows the loading view before the coroutine starts; the coroutine's finally block ends
        /// it.
        /// </summary>
        public void OnCreateGridItem(UIManager2 a_UIManager ,bool a_IsFirstSelect)
        {
            TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

            StartCoroutine(OnCreateGridItemControl(a_UIManager, a_IsFirstSelect));
        }

        private IEnumerator OnCreateGridItemControl(UIManager2 a_UIManager, bool a_IsFirstSelect)
        {
            // Input stays blocked until the finally block runs, which happens when the loop ends
            // or throws.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            try
            {

            // Same reuse rule as AddDataRecycleToControl: positions up to this value already have
            // a child.
            int index_End_Early = templateChildKeyList.Count - 1;

            int index_RowAndColumn = 0;
            int index_Row = 0;

            int index_Row_End = m_SortData.m_RowList.Count;
            while (index_Row < index_Row_End)
            {
                List<LanvoTra.SortingData2> dataList = m_SortData.m_RowList[index_Row];

                GameObject childGO = null;
                for (int j = 0, jmax = dataList.Count; j < jmax; j++)
                {
                    GetSortData(index_Row, j, out sdata);

                    // Pads the shared parlist to three entries the first time, after which the
                    // three slots are only overwritten for each cell.
                    int output_max = 3;
                    int _count = parlist.Count;
                    for (int k = 0; k < output_max - _count; k++)
                    {
                        parlist.Add(0);
                    }

                    parlist[0] = sdata.par1;
                    parlist[1] = sdata.par2;
                    parlist[2] = sdata.par3;
                    
                    // Past the existing children a new clone is made and recorded; otherwise the
                    // existing child is reactivated and refilled.
                    if (index_RowAndColumn > index_End_Early)	// Check : List 크기를 보고 SorntTable의 Count가 배열의 Count
                    {
                        childGO = MakeChild(index_Row, j, sdata, a_UIManager, a_IsFirstSelect);

                        if (childGO == null)
                        {
                            if (CSUtils.IsDebug())
                                Debug.LogError("TextureTable MakeChild Error  " + index_Row + "   " + j);
                            continue;
                        }

                        templateChildList.Add(index_RowAndColumn, childGO);
                        templateChildKeyList.Add(index_RowAndColumn);

                        a_UIManager.UpdateContentsOnOneObject(childGO, sdata.VarName, sdata.KeyValue, parlist);
                    }
                    else
                    {
                        //Off후 다시 On하면 Grid가 다르게 그려지는 현상을 해결
                        if (!templateChildList[index_RowAndColumn].activeSelf)
                            templateChildList[index_RowAndColumn].SetActive(true);

                        a_UIManager.UpdateContentsOnOneObject(templateChildList[index_RowAndColumn], sdata.VarName, sdata.KeyValue, parlist);
                    }

                    index_RowAndColumn++;
                }

                // Yields a frame only when a row ends on a running cell count that is a multiple
                // of 10, e.g. rows of 5 cells yield after the second, fourth and sixth rows.
                if ((index_Row > 0) && (index_RowAndColumn % 10 == 0))
                {
                    yield return null;
                }

                index_Row++;
            }

            // Children at positions past the cells just filled are hidden, as in the single-frame
            // recycle.
            int index_On = index_RowAndColumn;
            int listCount = templateChildList.Count;
            for (int i = index_On; i < listCount; i++)
            {
                if (templateChildList.TryGetValue(i, out GO) && GO != null)
                {
                    if (GO.activeSelf)
                    {
                        GO.SetActive(false);
                    }
                }
            }

            OnActiveScrollView(true);
            }
            finally
            {
                // Runs whether the build finishes or throws, ending the loading view and giving
                // input back.
                TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            }
        }
        /// <summary>
        /// 키값으로만 찾는다. 
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public GameObject GetChildByKeyName(long keyName)
        {
            int row = 0, col = 0;

            // The table gives the cell's row and column, and GetChild finds the clone by name; on
            // a miss the table is printed and null is returned.
            if (m_SortData.GetDataByKeyName(out row, out col, keyName))
            {
                return GetChild(row, col);
            }
            else
            {
                m_SortData.PrintData();
            }
         
            return null;
        }

        /// <summary>
        /// Same as GetChildByKeyName but matches on KeyValue.
        /// </summary>
        public GameObject GetChildByKeyValue(long keyValue)
        {
            int row = 0, col = 0;

            if (m_SortData.GetDataByKeyValue(out row, out col, keyValue))
            {
                return GetChild(row, col);
            }
            else
            {
                m_SortData.PrintData();
            }

            return null;
        }

        /// <summary>
        /// Flat index to row and column via IndexToPoint, then a lookup by name.
        /// </summary>
        public GameObject GetChild(int a_index)
        {
            int row = 0;
            int col = 0;
            IndexToPoint(a_index, out row, out col);

            return GetChild(row, col);
        }
        /// <summary>
        /// GetCurrentObj From Grid 
        /// </summary>
        /// <returns></returns>
        public GameObject GetChild(int row, int column)
        {   
            // With no template there is no name to match, so the result is null.
            if (m_template != null)
            {
                // Rebuilds the expected name, e.g. "Item_2x3", and returns the first recorded
                // child with that name; the search is linear in the number of children.
                string tname = MakeNameStringBuilder(m_template.name, row, column);
                for(int i =0, imax = templateChildKeyList.Count ; i < imax ;++i)
                {
                    if(templateChildList.TryGetValue(templateChildKeyList[i], out GO) && GO != null && GO.name.Equals(tname))
                        return GO;
                }
            }
            
            return null;
        }
        /// <summary>
        /// 모든 Child 오브젝트를 삭제하다.
        /// </summary>
        public void DestoryAllChild(UIManager2 uimanager)
        {
            // Goes from the newest key to the oldest and destroys each recorded child.
            for(int i =templateChildKeyList.Count -1 ; i >= 0;--i)
            {
                if(templateChildList.TryGetValue(templateChildKeyList[i],out GO))
                    DestoryChild(GO, uimanager);
            }

            // Both collections are cleared even when DestoryChild destroyed nothing because the
            // manager was null.
            templateChildKeyList.Clear();
            templateChildList.Clear();
        }

        private void DestoryChild(GameObject go, UIManager2 uimanager)
        {
            // Without a manager nothing is unregistered or destroyed.
            if (uimanager == null)
                return;

            if (go != null)
            {
                // Unregisters toggles under their current names, the ones MakeChildObjectName gave
                // them.
                UIToggle[] toggleAry = go.GetComponentsInChildren<UIToggle>();
                if (toggleAry != null)
                {
                    for (int i = 0; i < toggleAry.Length; i++)
                    {
                        uimanager.DeleteRegisterToggleOnGridTxt(toggleAry[i].gameObject.name, toggleAry[i].gameObject);
                    }
                }

                // Includes the root, since GetComponentsInChildren returns the object itself as
                // well.
                Transform[] tsAry = go.transform.GetComponentsInChildren<Transform>();
                if (tsAry != null)
                {
                    for (int i = 0; i < tsAry.Length; i++)
                    {
                        uimanager.DeleteUIGameObject(tsAry[i]);
                    }
                }

                m_toggle = null;

                // DestroyImmediate removes the object at once rather than at the end of the frame,
                // so name lookups made right after no longer see it.
                GameObject.DestroyImmediate(go);
            }
        }

        /// <summary>
        /// Get Position Y From Grid Row Index
        /// </summary>
        protected float GetOriginHeight(int row, int column)
        {
            // Negated because Unity's local y grows upward while rows go down, e.g. HeightGap 1,
            // OneHeight 80, row 2 gives -161.
            float h = HeightGap + row * OneHeight;
            return -h;
        }

        /// <summary>
        ///  Get Position X From Grid Column Index
        /// </summary>
        protected float GetOriginWidth(int row, int column)
        {
			// Example: WidthGap 1, OneWidth 120, column 3 gives 361.
			float w = WidthGap + column * OneWidth;
			return w;	
        }

		//Child Object Position
		public void GetOriginPosition(long index ,out float width, out float height)
		{
			int row = 0;
			int col = 0;
			// The long index is cast to int before the row-major split.
			IndexToPoint((int)index,out row, out col);
			
			width = GetOriginWidth(row,col);
			height = GetOriginHeight(row, col);
		}

        /// <summary>
        /// Dyanmicly Add New Data And Create
        /// </summary>
        /// <returns></returns>
        public GameObject PlusDataAndMakeChild(long keyValue)
        {
            // The table picks the next free cell; the flat index taken from it is also used as the
            // child's key.
            int row = 0;
            int col = 0;
            m_SortData.GetAddableRowAndColumn(out row, out col);

            int index = PointToIndex(row, col);
            
            // A new cell that carries only the key; its parameters keep their default values.
            LanvoTra.SortingData2 sdata = new LanvoTra.SortingData2();
            sdata.KeyValue = keyValue;
            m_SortData.AddData(row, col, sdata);
            // Uses the manager stored by InitDataWithoutDelete.
            GameObject go = MakeChild(row, col, sdata, m_curUIManager, false);
            if (go == null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("TextureTable MakeChild Error  " + row + "   " + col);
                return null;
            }

            // The child is recorded only for a KeyValue above zero and a position not already
            // present, which keeps Dictionary.Add from throwing.
            if (sdata.KeyValue > 0 && !templateChildList.ContainsKey(index))
            {
                templateChildList.Add(index, go);
                templateChildKeyList.Add(index);
            }

            // Cleared before filling, so anything left in the shared list doesn't shift the three
            // parameters.
            parlist.Clear();
            parlist.Add(sdata.par1);
            parlist.Add(sdata.par2);
            parlist.Add(sdata.par3);

            m_curUIManager.UpdateContentsOnOneObject(go, sdata.VarName, sdata.KeyValue, parlist);

            return go;

        }

        public void DestroyGridItem(long keyValue, GameObject a_GO, UIManager2 a_UIManager)
        {
            int row = 0, col = 0;
            long index = -1;

            // When the key is in the table its cell is reset and its flat index becomes the key to
            // remove.
            if (m_SortData.GetDataByKeyValue(out row, out col, keyValue))
            {
                m_SortData.ResetData(row, col);
                index = PointToIndex(row, col);
            }

            // The object passed in is destroyed whether or not the key was found in the table.
            templateChildKeyList.Remove(index);
            templateChildList.Remove(index);
            DestoryChild(a_GO, a_UIManager);
        }

        /// <summary>
        /// UIGrid All Toggle  Init
        /// </summary>
        public void SetAll_Toggle(bool flag)
        {
            // Applies one toggle value to the first UIToggle under every recorded child; child
            // toggle events are not raised here.
            for (int i = 0, imax = templateChildKeyList.Count; i < imax; i++)
            {
                UIToggle cToggle = null;
                GameObject go;
                if(templateChildList.TryGetValue(templateChildKeyList[i], out go) && go != null)
                {
                    cToggle = go.GetComponentInChildren<UIToggle>();
                    if (cToggle != null)
                        cToggle.value = flag;
                }
            }
		}

		/// <summary>
		/// UIGrid Key Value Only List
		/// </summary>
        public List<long> GetKeyList()
		{
            // Returns the builder's own list, so changes made by the caller change its
            // bookkeeping.
            return templateChildKeyList;
		}

        /// <summary>
        /// Get Item Data Par1
        /// </summary>
        /// <param name="a_index"></param>
        /// <returns></returns>
        public long GetSortData_Par1(int a_index)
		{
			// Reads the cell at a flat index; the parameter getters below work the same way.
			LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
			GetSortData(a_index, out data);
			
			return data.par1;
		}

        /// <summary>
        /// Get Item Data Par2
        /// </summary>
        /// <param name="a_index"></param>
        /// <returns></returns>
        public long GetSortData_Par2(int a_index)
		{
			LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
			GetSortData(a_index, out data);
			
			return data.par2;
		}

		/// <summary>
		/// Get Item Data Par3
		/// </summary>
		/// <param name="a_index"></param>
		/// <returns></returns>
		public long GetSortData_Par3(int a_index)
		{
			LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
			GetSortData(a_index, out data);

			return data.par3;
		}

        /// <summary>
        /// Get Item Data KeyValue
        /// </summary>
        /// <param name="a_index"></param>
        /// <returns></returns>
        public long GetSortData_KeyValue(int a_index)
        {
            LanvoTra.SortingData2 data;
            GetSortData(a_index, out data);

            return data.KeyValue;
        }

        /// <summary>
        /// Find Child GameObject From UIGridList Par1
        /// </summary>
        /// <param name="a_Par1"></param>
        /// <returns></returns>
        public GameObject GetChild_Par1(long a_Par1)
        {
            GameObject go;
            LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
            // Walks flat indices 0 to the child count minus one, checks each cell's par1, and
            // returns the child recorded at the same position in the key list.
            for (int i = 0; i < templateChildKeyList.Count; ++i)
            {
                GetSortData(i, out data);

                if (data.par1 == a_Par1)
                {
                    if(templateChildList.TryGetValue(templateChildKeyList[i], out go) && go != null)
                        return go;
                }
            }

            return null;
        }



        /// <summary>
        /// Returns the flat index of the first cell whose par1 matches, or
        /// CSReadOnly.DEF_BASE_VALUE when none matches.
        /// </summary>
        public long GetChild_Key(long a_Par1)
		{
            long nkey = CSReadOnly.DEF_BASE_VALUE;
            LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
			for(int i = 0; i < templateChildKeyList.Count; ++i)
			{
			    GetSortData(i, out data);
                
                if (data.par1 == a_Par1)
                {
                    nkey = i;				
                    break;
                }
			}

            return nkey;
		}

		public int GetChildCount()
		{
            int count = 0;
            // Counts only active children, so those hidden by a recycling rebuild are left out.
            foreach (GameObject child in templateChildList.Values)
            {
                if(child.activeSelf)
                    count++;
            }
            return count;
		}
    } // NGUIGridBuilder


	/// <summary>
	/// Static helpers for text encoding, string reversal, DES encryption to and from Base64, and
	/// joining or splitting precomposed Hangul syllables.
	/// </summary>
	public static class StringHelper
	{
        /// <summary>
        /// 문자열을 UTF8 바이트로 변환하다.
        /// </summary>
        public static byte[] StringToUtf8(string str)
        {
            // Unlike StringToBytes, this always uses UTF-8, so the bytes don't depend on the
            // platform.
            return System.Text.Encoding.UTF8.GetBytes(str);
        }

        public static string Utf8ToString(byte[] utf8)
        {
            return System.Text.Encoding.UTF8.GetString(utf8);
        }

        /// <summary>
        /// 문자열을 바이트 배열로 변환하다.
        /// </summary>

        public static byte[] StringToBytes(string str)
        {
            // Encoding.Default depends on the runtime and system, so these bytes can differ from
            // the UTF-8 helpers' bytes for the same text.
            return System.Text.Encoding.Default.GetBytes(str);
        }

        /// <summary>
        /// 바이트 배열을 문자열로 변환하다.
        /// </summary>
        public static string BytesToString(byte[] bytes)
        {
            return System.Text.Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// 주어진 문자열을 거꾸로 반전시킨다.
        /// </summary>
        public static string Reverse(string input)
        {
            // Reverses UTF-16 code units, e.g. "abc" gives "cba".
            char[] chars = input.ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }

        /// <summary>
        /// DES 는 대칭키 방식이며 규격상 무조건 64bit(8byte) 이어야 한다.
        /// DES 암호화
        /// </summary>
        public static string DesEncode(string password, string text)
        {
            // Returns Base64 text, or an empty string on any failure.
            return Encode(password, text);
        }

        public static string Encode(string password, string text)
        {
            try
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                // DES needs a key of exactly 8 bytes, so the password must be 8 ASCII characters;
                // any other length makes the Key setter throw, which the catch turns into an empty
                // result. The same bytes are used as both the key and the IV.
                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(password);
                des.IV = des.Key = byteArray;

                // The encryptor writes into ms; FlushFinalBlock pads and writes the last block
                // before the bytes are read.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
                byte[] inputByteArray = System.Text.Encoding.UTF8.GetBytes(text);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                // Base64 keeps the ciphertext printable; Decode expects this exact format.
                return System.Convert.ToBase64String(ms.ToArray());
            }
            catch { }
            // Reached only after an exception, so an empty string means encryption failed.
            return string.Empty;
        }

        /// <summary>
        /// DES 복호화
        /// </summary>
        public static string DesDecode(string password, string text)
        {
            return Decode(password, text);
        }

        /// <summary>
        /// Reverses Encode with the same 8-character password; bad Base64, a wrong key or bad
        /// padding all end in the catch.
        /// </summary>
        public static string Decode(string password, string text)
        {
            try
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(password);
                des.IV = des.Key = byteArray;

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

                // Convert.FromBase64String throws FormatException on malformed input, which gives
                // an empty result.
                byte[] inputByteArray = System.Convert.FromBase64String(text);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                // GetBuffer can be longer than the data written, so ms.Length bounds the decoded
                // bytes.
                return System.Text.Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length);
            }
            catch { }
            return string.Empty;
        }
		
		
		// ※ 모아쓰기는 [초성 + 중성], [초성 + 중성 + 종성] 만 가능하며, [초성 + 종성] 으로는 모아쓰기가 불가능 한다.
		private static string m_FirstAB = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";		//588씩 증가
		private static string m_VowelAB = "ㅏㅐㅑㅒㅓㅔㅕㅖㅗㅘㅙㅚㅛㅜㅝㅞㅟㅠㅡㅢㅣ";			//28씩 증가
		private static string m_FinalAB = " ㄱㄲㄳㄴㄵㄶㄷㄹㄺㄻㄼㄽㄾㄿㅀㅁㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎ";		//1씩 증가
		
		/// <summary>
		/// The precomposed syllable block runs from this base to m_UniCodeKorLast: 0xD7A3 - 0xAC00
		/// + 1 = 11172 = 19 initials times 21 vowels times 28 finals.
		/// </summary>
		private static ushort m_UniCodeKorBase = 0xAC00;//44032
		private static ushort m_UniCodeKorLast = 0xD7A3;//55199
		
		/// <summary>
		/// Joins three jamo into one syllable by their positions in the three lists, using the
		/// Unicode formula base + (initial*21 + vowel)*28 + final.
		/// </summary>
		public static string GetKorean(string a_FirstAB, string a_VowelAB, string a_FinalAB)
		{
			// IndexOf returns -1 for a string that is not in its list, which shifts the computed
			// code point.
			int first = m_FirstAB.IndexOf(a_FirstAB);
			int vowel = m_VowelAB.IndexOf(a_VowelAB);		
			int final = m_FinalAB.IndexOf(a_FinalAB);		

			// Example: initial 1, vowel 0, final 4 gives 44032 + (1*21 + 0)*28 + 4 = 44624.
			// Position 0 in the final list stands for no final consonant, as in the Unicode
			// layout.
			int unicode = m_UniCodeKorBase + ((first * 21) + vowel) * 28 + final;
			return Convert.ToChar(unicode).ToString();
		}
		
		/// <summary>
		/// Splits a syllable into initial, vowel and final positions by reversing GetKorean's
		/// formula.
		/// </summary>
		public static void KoreanDivision(char a_Char)
		{
			int first;
			int middle;
			int end;
			
			ushort ucs2 = 0;
			
			ucs2 = Convert.ToUInt16(a_Char);
			string l_FirstAB;
			string l_VowelAB;
			string l_FinalAB;
			// Characters outside the syllable block give three empty strings.
			if(ucs2 < m_UniCodeKorBase || m_UniCodeKorLast < ucs2)
			{
				l_FirstAB = l_VowelAB = l_FinalAB = string.Empty;
			}
			else
			{
				ushort NoneCode = ucs2;
				
				// Offset from the block start, e.g. 44624 - 44032 = 592.
				NoneCode -= m_UniCodeKorBase;
				
				//1. INITIAL consonant = NoneCode / ( number of middle_and_final vowel sounds)
				first = NoneCode / (588);	//21 * 28 : 중성갯수 * 종성갯수

				//2. MIDDLE VOVEL : AFTER STEP ONE, /(LEST SOUNDS LESS THEM ONE BY ONE)
				NoneCode %= 588;
				// Continuing the example: 592 / 588 = 1 for the initial, 592 % 588 = 4, then 4 /
				// 28 = 0 for the vowel.
				middle = NoneCode / 28;

				//3. END
				NoneCode %= 28;
				// Last step of the example: 4 % 28 = 4 for the final, which gets back the
				// positions used by GetKorean.
				end = NoneCode;

				// Each position indexes its list to give a one-character string.
				l_FirstAB = new string(m_FirstAB[first], 1);
				l_VowelAB = new string(m_VowelAB[middle], 1);
				l_FinalAB = new string(m_FinalAB[end], 1);
			}
		}
	}
