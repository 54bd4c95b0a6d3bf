/*
 * A base for controls that own child controls as child Transforms and route drawing and input to
 * them. AddControl and AddContainderControl parent the GameObject, pass on ParentWindow and
 * register the child in the window's ID-keyed dictionary. Lookups and deletions walk the Transform
 * tree recursively and check or update that dictionary. DrawChildren paints children in four
 * passes from Bottom to MostTop, optionally inside a scroll view that skips children outside the
 * visible band. Clicked, Released and CheckTouchDrag first recurse into nested containers, then
 * test direct children from MostTop down to Bottom, stopping at the first control that accepts.
 */
using System;
using UnityEngine;
using Bitverse.Unity.Gui;
using SMGUIManager;
using System.Collections.Generic;


public abstract class BitContainerControl : BitControl
{

    /// <summary>
    /// Keys are each control's ID as a string. Registration goes through ParentWindow, so the
    /// window's instance holds every control added beneath it, and GetControlByType and the deletes
    /// consult that instance.
    /// </summary>
    protected Dictionary<string, BitControl> _controDictionary; // 딕셔너리 방식을 사용합니다

    /// <summary>
    /// These scales are local to this container; the getters multiply them by the window's scale.
    /// With _xcurrentScale 0.5 and XWindowScale 2, XCurrentScale reads 1; with no window, the raw
    /// value is returned.
    /// </summary>
    private float _xcurrentScale = 1f;
    private float _ycurrentScale = 1f;

    /// <summary>
    /// Content size in unscaled units. RealTotalView converts it to screen size through
    /// MainScreenController.GetSize and always places it at 0,0, dropping any stored x and y.
    /// </summary>
    private Rect _realTotalView;
    private Vector2 _scrollPosition = Vector2.zero;
    private bool _isScrollView = false;

    public BitContainerControl() :
        base()
    {
        _controDictionary = new Dictionary<string, BitControl>();
    }


    public float XCurrentScale
    {
        get
        {
            if (ParentWindow == null)
            {
                return _xcurrentScale;
            }
            return _xcurrentScale * ParentWindow.XWindowScale;
        }

        set
        {
            _xcurrentScale = value;
        }

    }

    public float YCurrentScale
    {
        get
        {
            if (ParentWindow == null)
            {
                return _ycurrentScale;
            }
            return _ycurrentScale * ParentWindow.YWindowScale;
        }
        set
        {
            _ycurrentScale = value;
        }

    }

    public virtual Vector2 ScrollPosition
    {
        get
        {
            return _scrollPosition;
        }
        set
        {
            _scrollPosition = value;
        }
    }

    public bool IsScrollView
    {
        get
        {
            return _isScrollView;
        }
        set
        {
            _isScrollView = value;
        }
    }

    public Rect RealTotalView
    {
        get
        {
            float width;
            float height;

            MainScreenController.Instance.GetSize(_realTotalView.width, _realTotalView.height, out width, out height);

            return new Rect(0, 0, width, height);
        }
        set
        {
            _realTotalView = value;
        }
    }

    /// <summary>
    /// Attaches an existing container. It reparents the GameObject under this one, hands over this
    /// container's window and renames it. It then registers the container in the window dictionary
    /// and with GUIManager's event hookup that leaves out button handlers.
    /// </summary>
    public void AddContainderControl(GameObject o, BitContainerControl c, string controlName)
    {
        o.transform.parent = this.transform;
        c.Parent = this;
        c.ParentWindow = this.ParentWindow;

        if (ParentWindow == null && CSUtils.IsDebug())
        {
            Debug.Log("ParentWindow is null, controllName : " + controlName);
        }
        o.name = controlName;
        ParentWindow.AddDictionaryControl(c);
        GUIManager.Instance.AddEventHandlerExceptButton(ParentWindow, c);
    }
    


    /// <summary>
    /// Creates a new GameObject with a component of controlType, which must be a BitControl
    /// subclass for the cast to succeed. It is wired like AddContainderControl, except that
    /// GUIManager.AddEventHanderOnControl does the event hookup.
    /// </summary>
    public BitControl AddControl(Type controlType, string controlName)
    {
        GameObject go = new GameObject();

        BitControl c = (BitControl)go.AddComponent(controlType);

        go.transform.parent = this.transform;
        c.Parent = this;
        c.ParentWindow = this.ParentWindow;

        if (ParentWindow == null && CSUtils.IsDebug())
        {
            Debug.Log("ParentWindow is null, controllName : " + controlName);
        }
        go.name = controlName;
        ParentWindow.AddDictionaryControl(c);
        GUIManager.Instance.AddEventHanderOnControl(c);
        
        
        return c;
    }

    /// <summary>
    /// Only gives focus to the owning window, so ParentWindow must be set when this runs.
    /// </summary>
    public virtual void Scrolled()
    {
        ParentWindow.SetFocus();
    }

    protected virtual void DrawChildren()
    {
        // The viewport is this control's size at the local origin; the content area starts as
        // RealTotalView moved to that origin.
        Rect scrollPosition = new Rect(0, 0, this.Position.width, this.Position.height);

        Rect viewAreaPaosition = this.RealTotalView;
        viewAreaPaosition.x = scrollPosition.x;
        viewAreaPaosition.y = scrollPosition.y;

        // A zero content width means no content size was set, so the viewport itself is used as
        // the content area.
        if(this.RealTotalView.width == 0)
            viewAreaPaosition = scrollPosition;

        // Content at least as tall as the viewport loses 20 pixels of width. For example, 300 by
        // 500 content in a 300 by 200 viewport becomes 280 wide.
        if(this.RealTotalView.height >= scrollPosition.height)
            viewAreaPaosition.width -= 20;

        // BeginScrollView returns the updated offset, which is stored back every frame. The
        // EndScrollView at the end checks the same flag, so the two calls stay paired.
        if (IsScrollView)
            this.ScrollPosition = GUI.BeginScrollView(scrollPosition, this.ScrollPosition, viewAreaPaosition, false, false);

        // Four passes run Bottom, Middle, Top, then MostTop, so later depths paint over earlier
        // ones. Within a depth, children draw in Transform order.
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
            if (c.DrawOrderInWindow == Bitverse.Unity.Gui.GUIDepth.Bottom)
            {
                DrawChildInRect(c, this.ScrollPosition);
            }
        }

        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
                if (c.DrawOrderInWindow == Bitverse.Unity.Gui.GUIDepth.Middle)
                {
                    DrawChildInRect(c, this.ScrollPosition);
                }
        }

        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
                if (c.DrawOrderInWindow == Bitverse.Unity.Gui.GUIDepth.Top)
                {
                    DrawChildInRect(c, this.ScrollPosition);
                }
        }

        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
                if (c.DrawOrderInWindow == Bitverse.Unity.Gui.GUIDepth.MostTop)
                {
                    DrawChildInRect(c, this.ScrollPosition);
                }
        }

        if (this.IsScrollView)
            GUI.EndScrollView();
    }

    private float beforedir = 1;
    /// <summary>
    /// Without scrolling, every child is drawn. With scrolling, only children whose vertical span
    /// overlaps the visible band are drawn. With scroll y 100 and height 200 the band is 100 to
    /// 300: a child at Y 40 with height 50 ends at 90 and is skipped, while one at Y 290 is drawn.
    /// </summary>
    private void DrawChildInRect(BitControl c, Vector2 scrollPosition)
    {
        if (!this.IsScrollView)
        {
            c.Draw();
            return;
        }

        if (c.Location.Y + c.Size.Height >= scrollPosition.y) //후면
        {
            if (c.Location.Y <= scrollPosition.y + this.Position.height) // 전면
            {
                c.Draw();
            }
        }
    }

    public int HScrollBarStartPosition = 10;

    /// <summary>
    /// Searches direct children only and returns the first whose type and GameObject name both
    /// match, or null. Unlike GetControlByType, it neither recurses nor checks the window
    /// dictionary.
    /// </summary>
    public BitControl GetControlByTypeOfContainer(Type typeName, string name)
    { 
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {

            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                if (c.name == name)
                {
                    return c;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Depth-first search: each child is tested before its own descendants. A null name matches any
    /// control of the type. A match counts only if its ID is registered in the window dictionary,
    /// so unregistered or deleted controls are passed over and the search continues into their
    /// children.
    /// </summary>
    public virtual BitControl GetControlByType(Type typeName, string name)
    {   
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                if (c.name == name || name == null)
                {
                    if(ParentWindow._controDictionary.ContainsKey(c.ID.ToString()))
                        return c;
                }
            }
            else
            { 
            }

            BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
            if (cc != null)
            {
                BitControl c2 = cc.GetControlByType(typeName, name);
                if (c2 != null)
                {
                    return c2;
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Returns the first component of the type found depth-first, with no name or dictionary check.
    /// A child that matches is returned before anything inside it is examined.
    /// </summary>
    public virtual BitControl GetControlByType(Type typeName)
    {
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                return c;
            }

            BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
            if (cc != null)
            {
                BitControl c2 = cc.GetControlByType(typeName);
                if (c2 != null)
                {
                    return c2;
                }
            }

        }
        return null;
    }
    /// <summary>
    /// Forwards to direct children only. Nested containers receive the call through this same
    /// override and pass it on, so the whole subtree is reached.
    /// </summary>
    public override void OnResizeResolution()
    {
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
            {
                c.OnResizeResolution();
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Collects every match in the subtree, each child ahead of its descendants. A container that
    /// matches the type is added itself and is then searched as well.
    /// </summary>
    public virtual List<BitControl> GetControlByTypes(Type typeName)
    {
        List<BitControl> list = new List<BitControl>();

        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                list.Add(c);
            }
            else
            {
            }
                BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
                if (cc != null)
                {
                    List<BitControl> c2 = cc.GetControlByTypes(typeName);
                    for(int j = 0, m=c2.Count;j<m;j++)
                    {
                        list.Add(c2[j]);
                    }
                    
                }
                else
                {
                }
        }
 
        return list;
    }

    /// <summary>
    /// Deletes at most one control, the first depth-first match; a null name matches any control of
    /// the type. The control is unregistered, then its GameObject is destroyed. Unity defers
    /// Destroy to the end of the frame, so the child stays in the hierarchy until then. Returns
    /// false if nothing matched.
    /// </summary>
    public virtual bool DeleteChild(Type typeName, string name)
    {
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                if (c.name == name || name == null)
                {
                    ParentWindow.DeleteDictionaryControl(c);
                    GameObject.Destroy(child.gameObject);

                    return true;
                }
            }

            BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
            if (cc != null)
            {
                if (cc.DeleteChild(typeName, name))
                { 
                    return true;
                }
            }

        }
        return false;

    }


    /// <summary>
    /// Same search without a name filter. Here Destroy is called before unregistering, which still
    /// works because Destroy is deferred and c still refers to the same component.
    /// </summary>
    public virtual bool DeleteChild(Type typeName)
    {
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeName);
            if (c != null)
            {
                GameObject.Destroy(child.gameObject);
                ParentWindow.DeleteDictionaryControl(c);
                return true;
            }

            BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
            if (cc != null)
            {
                if (cc.DeleteChild(typeName))
                {
                    return true;
                }
            }

        }
        return false;

    }


    /// <summary>
    /// Walks children from last to first, the reverse of drawing order. Within one depth, the
    /// control painted last (on top) is offered the release first, and the first OnReleased that
    /// returns true ends the walk.
    /// </summary>
    private bool ReleasedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        bool find = false;

        for (int i = this.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null
                && c.DrawOrderInWindow == depth
                && c.Enabled
                && c.Visible)
            {
                if (c.OnReleased(pos, e, clicktype))
                {
                    find = true;
                    return find;
                }
            }
        }
        return find;
    }

    /// <summary>
    /// Positions outside CurViewPosition are ignored. Enabled, visible nested containers are tried
    /// first whatever their depth, then direct children from MostTop down to Bottom. A MostTop
    /// button over a Bottom panel therefore takes the release before the panel sees it.
    /// </summary>
    public bool Released(Vector3 pos, ClickEventArgs e, ClickType clicktype)
    {
        bool find = false;

        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, n = this.transform.childCount; i < n; i++)
            {
                Transform child = this.transform.GetChild(i);

                BitContainerControl c = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
                if (c != null
                    && !c.Equals(this)
                    && c.Enabled
                    && c.Visible)
                {
                    if (c.Released(pos, e, clicktype))
                    {
                        find = true;
                        return find;
                    }
                }
            }
            find = ReleasedByDepth(pos, e, GUIDepth.MostTop, clicktype);

            if (find) return true;

            find = ReleasedByDepth(pos, e, GUIDepth.Top, clicktype);

            if (find) return true;

            find = ReleasedByDepth(pos, e, GUIDepth.Middle, clicktype);

            if (find) return true;

            find = ReleasedByDepth(pos, e, GUIDepth.Bottom, clicktype);

        }
        return find;
    }

    /// <summary>
    /// Same as ReleasedByDepth, except that a child must also have IsClickDetecting set to receive
    /// the click.
    /// </summary>
    private bool ClickedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        bool find = false;

        for (int i = this.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null
                && c.DrawOrderInWindow == depth
                && c.Enabled
                && c.Visible
                && c.IsClickDetecting)
            {
                if (c.OnClicked(pos, e, clicktype))
                {
                    find = true;
                    return find;
                }
            }
        }
        return find;
    }

    /// <summary>
    /// Routes the same way as Released: bounds check, nested containers first, then depths from
    /// MostTop to Bottom, stopping at the first control that takes the click.
    /// </summary>
    public bool Clicked(Vector3 pos, ClickEventArgs e, ClickType clicktype)
    {
        bool find = false;

        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, n = this.transform.childCount; i < n; i++)
            {
                Transform child = this.transform.GetChild(i);

                BitContainerControl c = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
                if (c != null
                    && !c.Equals(this)
                    && c.Enabled
                    && c.Visible)
                {
                    if (c.Clicked(pos, e, clicktype))
                    {
                        find = true;
                        return find;
                    }
                }
            }
            find = ClickedByDepth(pos, e, GUIDepth.MostTop, clicktype);

            if (find) return true;

            // find is false whenever these lines run, so the || always reaches the call.
            find = find || ClickedByDepth(pos, e, GUIDepth.Top, clicktype);

            if (find) return true;

            find = find || ClickedByDepth(pos, e, GUIDepth.Middle, clicktype);

            if (find) return true;

            find = find || ClickedByDepth(pos, e, GUIDepth.Bottom, clicktype);

        }
        return find;
    }

    // 드래그한 경우만 가능
    // 클릭으로 처리된 경우는 MOUSE UP 이기 때문에 지나가지 않는다.
    public BitControl CheckTouchDrag(Vector3 pos, ClickType clicktype)
    {
        // Search order matches Clicked, except that nested containers are searched whether or not
        // they are enabled or visible. Returns the accepting control, or null when the position is
        // outside the view or nothing accepts.
        BitControl c = null;

        if (CurViewPosition.Contains(pos))
        {
            for (int i = 0, n = this.transform.childCount; i < n; i++)
            {
                Transform child = this.transform.GetChild(i);

                BitContainerControl ccc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
                if (ccc != null
                    && !ccc.Equals(this))
                {
                    c = ccc.CheckTouchDrag(pos, clicktype);
                    if (c != null)
                    {
                        return c;
                    }


                }
            }
            c = CheckTouchDragByDepth(pos, GUIDepth.MostTop);
            if (c != null)
            {
                return c;    
            }
            c = CheckTouchDragByDepth(pos, GUIDepth.Top);
            if (c != null)
            {
                return c;
            }
            c = CheckTouchDragByDepth(pos, GUIDepth.Middle);
            if (c != null)
            {
                return c;
            }
            c = CheckTouchDragByDepth(pos, GUIDepth.Bottom); 

        }
        return c;
    }

    /// <summary>
    /// Walks children first to last, so within a depth the earliest child wins, the opposite of the
    /// click and release order. A child must be enabled and visible.
    /// </summary>
    private BitControl CheckTouchDragByDepth(Vector3 pos, GUIDepth depth)
    {  

        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null
                && c.DrawOrderInWindow == depth
                 && c.Enabled
                && c.Visible)
            {
                if (c.OnCheckTouchDrag(pos))
                { 
                    return c;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Only direct children are set. A child container matches both lookups, since it is also a
    /// BitControl, so its Enabled is assigned the same value twice.
    /// </summary>
    public override void SetEnableChild(bool flag)
    {   
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
            {
                c.Enabled = flag;
            }

            BitContainerControl cc = (BitContainerControl)child.GetComponent(typeof(BitContainerControl));
            if (cc != null && !cc.Equals(this))
            {
                cc.Enabled = flag;
            }
        }
    }


    /// <summary>
    /// Children are closed before this control's own base close; nested containers recurse through
    /// this override.
    /// </summary>
    public override void OnClose()
    {
        for (int i = 0, n = this.transform.childCount; i < n; i++)
        {
            Transform child = this.transform.GetChild(i);

            BitControl c = (BitControl)child.GetComponent(typeof(BitControl));
            if (c != null)
            {
                c.OnClose();               
            }
        }
        base.OnClose();
    }
    /// <summary>
    /// Duplicate IDs are ignored, so the first control registered under an ID stays. Any exception
    /// while registering, such as from a null source, is swallowed.
    /// </summary>
    internal void AddDictionaryControl(BitControl source)
    {
        try
        {
            if (!_controDictionary.ContainsKey(source.ID.ToString()))
            {
                _controDictionary.Add(source.ID.ToString(), source);
            }
        }
        catch
        { }
    }
    /// <summary>
    /// Removes the entry for the control's ID; an ID that is not registered is ignored.
    /// </summary>
    internal void DeleteDictionaryControl(BitControl source)
    {
        if (_controDictionary.ContainsKey(source.ID.ToString()))
            if (_controDictionary.Remove(source.ID.ToString()))//키로 삭제
            { }
    }
}
