// Stand-in for NGUI's UICamera: the event state the game reads, Notify, and Click for the host's taps.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public class MouseOrTouch
	{
		public Vector2 pos, delta, totalDelta;
		public GameObject current, pressed;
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

	// A tap on go as a touch delivers it: press, select, release, click; the touch is cleared afterwards.
	// A disabled collider is not hit, so its object gets nothing.
	public static void Click(GameObject go)
	{
		if (!mInputOn || go == null || !go.activeInHierarchy || go.GetComponent<Collider>()?.enabled == false) return;
		currentCamera = NGUITools.FindCameraForLayer(go.layer);
		if (currentCamera != null) lastEventPosition = currentCamera.WorldToScreenPoint(go.transform.position);
		currentTouchID = -1;
		currentTouch = new MouseOrTouch { pos = lastEventPosition, current = go, pressed = go };
		hoveredObject = go;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		currentTouch = null;
		currentTouchID = -100;
		hoveredObject = null;
	}
}
