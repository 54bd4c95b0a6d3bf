/*
 * Runs a small pop-up list of strings placed beside a caller control, with one clickable entry per
 * string plus a clickable background. InitUI positions the window, stores the strings and the
 * caller's click delegate, and wires the background to that delegate with index -1. UpdateItemList
 * then builds the grid rows. As each row is drawn, its button and label callbacks map the row's
 * one-based key back to a zero-based list index. Clicking an entry or the background fires the
 * same delegate, with that index as its first parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG48_6 : UIManager2
{
        /// <summary>
        /// This is the click delegate supplied by the caller. SetButtonHandler overwrites its first
        /// parameter with an index before adding it to a button.
        /// </summary>
        private EventDelegate mOnClickDelegate;
        /// <summary>
        /// When mIsVertical is true, the grid runs vertically and the window goes above or below
        /// the caller, as mIsAbove chooses. Otherwise the grid runs horizontally and mIsLeft picks
        /// the side.
        /// </summary>
        private bool mIsVertical = false;
        private bool mIsAbove = false;
        private bool mIsLeft = false;
        List<string> mStringList = new List<string>{};

        public CSG48_6()
        {
        }

        // ------------------------------------------------------------
        protected override void
            OnDestroy()
        {
                Release();
        }

        // ------------------------------------------------------------
        public override void
            OnBackButton()
        {
                // Back is handled as a tap on the background: it runs the background's onClick
                // list, which InitUI set up to send index -1.
                GameObject bgBtn = GetGameObject("g48_6_0_BG");
                UIButton button = bgBtn.GetComponent<UIButton>();
                EventDelegate.Execute(button.onClick);
        }

        // ------------------------------------------------------------
        protected override void
            InitUIManager()
        {
                base.InitUIManager ();

                // set SpecialControlHandler
                SpecialControlHandler.Add("g48_6_1_0_0_0_Btn", Onxxx_ListButton);
                SpecialControlHandler.Add("g48_6_1_0_0_0_0_Label", Onxxx_ListLabel);

                InitButtonHandler();
        }

        // ------------------------------------------------------------
        protected void
            InitButtonHandler()
        {

        }

        // ------------------------------------------------------------
        private string
            Onxxx_ListButton(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                // Button cells return no text or image; this callback exists only to attach the
                // click handler.
                resultType = ScriptNameType.None;

                string rStr = "";
                if(keyValue > 0)
                {
                        // Row keys start at 1, so key 3 gives index 2, the third string. A key of
                        // 0 means the row has no data, and nothing is wired.
                        SetButtonHandler(cgo, (int)keyValue - 1);
                }

                return rStr;
        }

        // ------------------------------------------------------------
        private string
            Onxxx_ListLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
        {
                resultType = ScriptNameType.StringName;

                string rStr = "";
                if(keyValue > 0)
                {
                        // Uses the same one-based key as the button, so a row's label and its
                        // click index always refer to the same string.
                        rStr = mStringList[(int)keyValue - 1];
                }

                return rStr;
        }
        // ------------------------------------------------------------
        // ------------------------------------------------------------
        private void
            SetButtonHandler(GameObject btnObj, int index)
        {
                if(btnObj)
                {
                        UIButton btn = btnObj.GetComponent<UIButton>();
                        if(btn)
                        {
                                // A new Parameter holding the index is put into slot 0 of the
                                // shared delegate before the delegate is added to this button's
                                // onClick list.
                                mOnClickDelegate.parameters[0] = new EventDelegate.Parameter();
                                mOnClickDelegate.parameters[0].value = index;
                                EventDelegate.Add(btn.onClick, mOnClickDelegate);
                        }
                }
        }

        private void
            SetPosition(Transform caller)
        {
                if(caller == null)
                {
                        return;
                }

                Transform window = GetUIGameObject("g48_6_1_Window");
                if(window)
                {
                        // The window is first moved onto the caller's world position and then
                        // offset in local space.
                        Vector3 vTo = caller.position;
                        window.position = vTo;
                        Vector3 pos = window.localPosition;
                        UIWidget widget = caller.GetComponent<UIWidget>();

                        if(widget)
                        {
                                float width = 0;
                                float height = 0;
                                GameObject listObj = GetGameObject("g48_6_1_0_ItemList");
                                if(listObj)
                                {
                                        UIGrid grid = listObj.GetComponent<UIGrid>();
                                        if(grid)
                                        {
                                                // Offsets use half a grid cell. If no grid is found,
                                                // they stay 0 and only half the caller's size is
                                                // used.
                                                width = grid.cellWidth / 2;
                                                height = grid.cellHeight / 2;
                                        }
                                }

                                if(mIsVertical)
                                {
                                        // Example: caller height 40 and cell height 30 put the
                                        // window 20 + 15 = 35 above, or 20 + 15 = 35 below the
                                        // caller's centre.
                                        int h = widget.height / 2;
                                        if(mIsAbove)
                                        {
                                                pos.y += h + height;
                                        }
                                        else
                                        {
                                                pos.y -= (h + height);
                                        }
                                }
                                else
                                {
                                        // Example: a caller width of 100 and a cell width of 80
                                        // shift the window 50 + 40 = 90 to the left or right. Half
                                        // of the widget size uses integer division, so a width of
                                        // 101 still gives 50.
                                        int w = widget.width / 2;
                                        if(mIsLeft)
                                        {
                                                pos.x -= (w + width);
                                        }
                                        else
                                        {
                                                pos.x += (w + width);
                                        }
                                }
                                
                                window.localPosition = pos;
                        }
                }
        }

        private void
            SetStringList(List<string> strList)
        {
                // The list is kept by reference, so changes the caller makes later show up when
                // the rows are built.
                mStringList = strList;
        }

        private void
            SetEventDelegate(EventDelegate onClick)
        {
                mOnClickDelegate = onClick;
        }
        
        public void
            UpdateItemList()
        {
                GameObject go = GetGameObject("g48_6_1_0_ItemList");
                if(go)
                {
                        NGUIGridBuilder mGrid = go.GetComponent<NGUIGridBuilder>();
                        if(mGrid != null)
                        {
                                mGrid.InitDataWithoutDelete(this);
                                for(int i = 0; i < mStringList.Count; i++)
                                {
                                        SortingData2 sortingData2 = new SortingData2();
                                        // Keys start at 1 so that 0 can mean an empty row in the
                                        // label and button callbacks.
                                        sortingData2.KeyValue = i + 1;
                                        mGrid.AddData(i, sortingData2);
                                }
                                // The table is made once, after every row has been added.
                                mGrid.AddMakeTable(this, false);
                        }

                        UIGrid grid = go.GetComponent<UIGrid>();
                        if(grid)
                        {
                                // The arrangement follows the same mIsVertical flag used for
                                // placement, and Reposition lays the cells out again after the
                                // change.
                                if(mIsVertical)
                                {
                                        grid.arrangement = UIGrid.Arrangement.Vertical;
                                }
                                else
                                {
                                        grid.arrangement = UIGrid.Arrangement.Horizontal;
                                }
                                grid.Reposition();
                        }
                        
                }
        }

        public void
            InitUI(Transform caller, List<string> strList, EventDelegate onClick)
        {
                // Placement comes first and does not depend on the strings. Rows are built only
                // when UpdateItemList is called separately.
                SetPosition(caller);
                SetStringList(strList);
                SetEventDelegate(onClick);
                GameObject bgBtn = GetGameObject("g48_6_0_BG");
                // SetEventDelegate has to run before this line, because SetButtonHandler writes
                // into mOnClickDelegate.
                SetButtonHandler(bgBtn, -1);
        }
}
