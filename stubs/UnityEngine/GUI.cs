// Stand-in for the Unity engine: immediate-mode GUI. OnGUI is never drawn here: nothing is shown or clicked, styles keep their values.
using System;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, Used = 12 }

	public class Event
	{
		// there is no GUI event outside OnGUI, and OnGUI does not run
		public static Event current => null;
		public EventType type;
		public KeyCode keyCode;
		public int button;
		public Vector2 mousePosition;
		public void Use() { type = EventType.Used; }
	}

	[Serializable]
	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(), onNormal = new GUIStyleState();
		public RectOffset margin = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static bool Button(Rect position, object content, GUIStyle style = null) => false;
		public static void Label(Rect position, object content, GUIStyle style = null) { }
		public static void Box(Rect position, object content, GUIStyle style = null) { }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => text;
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => text;
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal = false, bool alwaysShowVertical = false) => scrollPosition;
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) => scrollPosition;
		public static void EndScrollView() { }
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }
	}
}
