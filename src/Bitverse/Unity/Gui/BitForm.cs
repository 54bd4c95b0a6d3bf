// Stand-in for Bitverse Unity GUI's BitForm: the root of a loaded layout, with its one window as direct child.
using UnityEngine;

namespace Bitverse.Unity.Gui {
	public class BitForm : MonoBehaviour {
		[SerializeField] private GUIDepth _formDepth = GUIDepth.None;

		public GUIDepth FormDepth { get { return _formDepth; } set { _formDepth = value; } }
		public bool IsOutGUIManager { get; set; }

		public BitWindow SingleWindow {
			get {
				for (int i = 0; i < transform.childCount; i++) {
					BitWindow w = transform.GetChild(i).GetComponent<BitWindow>();
					if (w != null) return w;
				}
				return null;
			}
		}

		public static void UseEvent() {
			if (Event.current != null) Event.current.Use();
		}

		public void OnDrawFormGUI() {
			BitWindow w = SingleWindow;
			if (w != null) w.Draw();
		}

		public void OnClose() {
			BitWindow w = SingleWindow;
			if (w != null) w.OnClose();
		}
	}
}
