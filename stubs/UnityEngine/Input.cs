// Stand-in for the Unity engine: Input. Nobody touches this machine's screen or keys, so input stays idle except the mouse the host sets and its taps.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3];
		public static Vector3 mousePosition { get; set; }
		// for the host: press or release a mouse button
		public static void SetMouseButton(int button, bool pressed) { held[button] = pressed; }
		public static bool GetMouseButton(int button) => held[button];
		// for the host: a tap on go as Unity's mouse events deliver it to the collider under the pointer (a touch acts as the
		// mouse): OnMouseDown with the button held, then OnMouseUp and OnMouseUpAsButton; a disabled collider is not hit.
		public static void Tap(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			if (c == null || !c.enabled || !go.activeInHierarchy) return;
			SetMouseButton(0, true);
			go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			SetMouseButton(0, false);
			go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
		}
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static bool GetKey(KeyCode key) => key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && held[key - KeyCode.Mouse0];
		public static bool GetKeyDown(KeyCode key) => false;
	}
}
