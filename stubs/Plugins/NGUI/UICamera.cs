// Stand-in for NGUI's UICamera: the event state the game reads, Notify, and Click and Drag for the host's taps and drags.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public class MouseOrTouch
	{
		public Vector2 pos, delta, totalDelta;
		public GameObject current, pressed, dragged;
	}

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static Camera currentCamera;
	public static Vector2 lastEventPosition;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;
	static GameObject mSelected;
	static bool mInputOn = true;

	public static bool isOverUI => currentTouch != null && currentTouch.current != null || hoveredObject != null;

	// Changing the selection tells the old object OnSelect(false) and the new one OnSelect(true).
	public static GameObject selectedObject
	{
		get => mSelected;
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	// Turns the UI's reaction to touches on or off.
	public static void SetUIInputOnOff(bool on) { mInputOn = on; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// A tap on go as a touch delivers it: Unity's own mouse events reach a collider's scripts (Input.Tap); then NGUI's press,
	// select, release, click; the touch is cleared afterwards. A disabled collider is not hit, so its object gets nothing.
	public static void Click(GameObject go)
	{
		if (go != null) Input.Tap(go);
		if (!mInputOn || go == null || !go.activeInHierarchy || go.GetComponent<Collider>()?.enabled == false) return;
		currentTouchID = -1;
		currentTouch = new MouseOrTouch { pos = Point(go), current = go, pressed = go };
		hoveredObject = go;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		currentTouch = null;
		currentTouchID = -100;
		hoveredObject = null;
	}

	// A drag of go dropped onto target as a touch delivers it: press on go; past the drag threshold the drag starts and moves
	// over target (OnDragStart, OnDragOver, OnDrag); released there: OnDragOut, OnDragEnd, release, and OnDrop on target,
	// which is the hovered object a drag-drop item reads as its surface.
	public static void Drag(GameObject go, GameObject target)
	{
		if (!mInputOn || go == null || target == null || !go.activeInHierarchy || go.GetComponent<Collider>()?.enabled == false) return;
		Vector2 from = Point(go);
		currentTouchID = -1;
		currentTouch = new MouseOrTouch { pos = from, current = go, pressed = go, dragged = go };
		hoveredObject = go;
		Notify(go, "OnPress", true);
		selectedObject = go;
		currentTouch.pos = Point(target);
		currentTouch.delta = currentTouch.totalDelta = currentTouch.pos - from;
		currentTouch.current = hoveredObject = target;
		Notify(go, "OnDragStart", null);
		Notify(target, "OnDragOver", go);
		Notify(go, "OnDrag", currentTouch.delta);
		Notify(target, "OnDragOut", go);
		Notify(go, "OnDragEnd", null);
		Notify(go, "OnPress", false);
		Notify(target, "OnDrop", go);
		currentTouch = null;
		currentTouchID = -100;
		hoveredObject = null;
	}

	// Where go is on the screen of the camera that draws its layer; the last event's position.
	static Vector2 Point(GameObject go)
	{
		currentCamera = NGUITools.FindCameraForLayer(go.layer);
		if (currentCamera != null) lastEventPosition = currentCamera.WorldToScreenPoint(go.transform.position);
		return lastEventPosition;
	}
}
