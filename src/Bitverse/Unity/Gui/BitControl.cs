// Stand-in for Bitverse Unity GUI: the control base class, its enums and event delegates (here beside BitContainerControl, which BitWindow derives from).
using UnityEngine;

namespace Bitverse.Unity.Gui {
	public enum GUIDepth { None, Bottom, Middle, Top, MostTop }
	public enum GUIMode { None, Modal }
	public enum MouseButton { Left, Right, Middle }
	public enum ClickType { Click, Drag }

	public delegate void ClickEventHandler(BitControl sender, ClickEventArgs e);
	public delegate void MouseEventHandler(BitControl sender, ClickEventArgs e);
	public delegate void ValueChangedEventHandler(BitControl sender, ValueChangedEventArgs e);

	/// <summary>
	/// Position is relative to the parent container; CurViewPosition is the same rect on screen.
	/// Drawing goes through GUI, which draws nothing here.
	/// </summary>
	public class BitControl : MonoBehaviour {
		private static int _nextId;

		[SerializeField] private GUIContent _content = new GUIContent();
		[SerializeField] private GUIStyle _style;
		[SerializeField] private GUISkin _skin;
		[SerializeField] private Rect _position;
		[SerializeField] private bool _visible = true;
		[SerializeField] private GUIDepth _drawOrderInWindow = GUIDepth.Middle;
		[SerializeField] private bool _isClickDetecting = true;
		[SerializeField] protected bool _enabled = true;
		private int _id;
		private bool _mouseIsOver;
		private BitWindow _parentWindow;
		private BitContainerControl _parent;

		public event MouseEventHandler MouseOver;

		protected virtual void Awake() {
			// Ids are handed out per instance, so a copied prefab does not share its source's id.
			_id = ++_nextId;
		}

		public int ID { get { return _id; } }
		public GUIContent Content { get { return _content; } set { _content = value; } }
		public GUIStyle Style { get { return _style; } set { _style = value; } }
		public GUISkin Skin { get { return _skin; } set { _skin = value; } }
		// Controls that came with a loaded layout find their window and container above them.
		public BitWindow ParentWindow {
			get { if (_parentWindow == null) _parentWindow = GetComponentInParent<BitWindow>(); return _parentWindow; }
			set { _parentWindow = value; }
		}
		public BitContainerControl Parent {
			get { if (_parent == null && transform.parent != null) _parent = transform.parent.GetComponent<BitContainerControl>(); return _parent; }
			set { _parent = value; }
		}
		public bool IsInit { get; protected set; }
		public bool IsFocus { get; set; }
		public Texture2D InitialImage { get; set; }
		public int LastDisableOption { get; set; }
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }
		public bool Visible { get { return _visible; } set { _visible = value; } }
		public GUIDepth DrawOrderInWindow { get { return _drawOrderInWindow; } set { _drawOrderInWindow = value; } }
		public bool IsClickDetecting { get { return _isClickDetecting; } set { _isClickDetecting = value; } }

		public Rect Position { get { return _position; } set { _position = value; } }
		public Point Location { get { return (Point)_position; } }
		public Size Size { get { return (Size)_position; } }
		// One pixel offsets of Position, for shadow and border text passes.
		public Rect LeftPosition { get { return new Rect(_position.x - 1, _position.y, _position.width, _position.height); } }
		public Rect RightPosition { get { return new Rect(_position.x + 1, _position.y, _position.width, _position.height); } }
		public Rect UpPosition { get { return new Rect(_position.x, _position.y - 1, _position.width, _position.height); } }
		public Rect DownPosition { get { return new Rect(_position.x, _position.y + 1, _position.width, _position.height); } }

		public Rect CurViewPosition {
			get {
				if (Parent == null) return _position;
				Rect p = Parent.CurViewPosition;
				Vector2 scroll = Parent.IsScrollView ? Parent.ScrollPosition : Vector2.zero;
				return new Rect(p.x + _position.x - scroll.x, p.y + _position.y - scroll.y, _position.width, _position.height);
			}
		}

		public virtual string GetTypeName() {
			return "Control";
		}

		public virtual void SetImage(Texture2D image) {
			Content.image = image;
		}

		public virtual Texture2D GetImage() {
			return Content.image as Texture2D;
		}

		public virtual void Init() {
			IsInit = true;
		}

		/// <summary>
		/// Raises MouseOver when the pointer enters the control, then draws it if visible.
		/// </summary>
		public void Draw() {
			if (!Visible) return;
			Event e = Event.current;
			if (e != null) {
				bool over = CurViewPosition.Contains(e.mousePosition);
				if (over && !_mouseIsOver && MouseOver != null) MouseOver(this, new ClickEventArgs((MouseButton)e.button));
				_mouseIsOver = over;
			}
			DoDraw();
		}

		public virtual void DoDraw() {
			if (Style != null) GUI.Label(Position, Content, Style);
			else GUI.Label(Position, Content);
		}

		public virtual void OnResizeResolution() {
		}

		public virtual void SetEnableChild(bool flag) {
		}

		public virtual void OnClose() {
			IsFocus = false;
		}

		public virtual bool OnClicked(Vector3 pos, ClickEventArgs e, ClickType clickType) {
			return CurViewPosition.Contains(pos);
		}

		public virtual bool OnReleased(Vector3 pos, ClickEventArgs e, ClickType clickType) {
			return CurViewPosition.Contains(pos);
		}

		// A plain control takes no drag; only scrolling containers do.
		public virtual bool OnCheckTouchDrag(Vector3 pos) {
			BitContainerControl c = this as BitContainerControl;
			return c != null && c.IsScrollView && CurViewPosition.Contains(pos);
		}
	}
}
