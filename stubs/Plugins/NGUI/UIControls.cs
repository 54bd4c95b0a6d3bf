// Stand-in for NGUI's input controls (UIButton, UIToggle, UIToggledObjects, UIPopupList, UIInput, UIEventTrigger): state and events, nothing drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public GameObject tweenTarget;
	/// <summary>
	/// This stub never reads hover, pressed, disabledColor or defaultColor, so the tweenTarget is
	/// never tinted, while NGUI's UIButton tweens its color to these on hover, press and disable.
	/// </summary>
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] string mNormalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	float mBlockedUntil = -1f;

	public Color defaultColor { get => mDefaultColor; set => mDefaultColor = value; }

	// Changing the normal sprite shows it on the button's sprite.
	public string normalSprite
	{
		get => mNormalSprite;
		set
		{
			mNormalSprite = value;
			UISprite sp = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sp != null && isEnabled) sp.spriteName = value;
		}
	}

	// A button reacts while it and its collider are enabled and no ActiveTimer block runs.
	public bool isEnabled
	{
		get
		{
			if (!enabled || Time.unscaledTime < mBlockedUntil) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value; else enabled = value;
			if (value) mBlockedUntil = -1f;
		}
	}

	// The button ignores clicks for the given seconds.
	public void ActiveTimer(float seconds) { mBlockedUntil = Time.unscaledTime + seconds; }

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;
	bool mDuplicationTouch;

	public static UIToggle GetActiveToggle(int group)
	{
		foreach (UIToggle t in list) if (t != null && t.group == group && t.value) return t;
		return null;
	}

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	// With duplication touch on, touching a toggle that is already on reports it again.
	public void SetDuplicationTouch(bool on) { mDuplicationTouch = on; }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// The start-up state is applied as a change, so onChange reports it.
	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (!enabled) return;
		if (mStarted && mIsActive && group != 0 && !optionCanBeNone)
		{
			if (mDuplicationTouch) Notify();
			return;
		}
		value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted) { mIsActive = state; startsActive = state; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		// The stub sets the active sprite's alpha at once, while NGUI's UIToggle fades it in or
		// out with a short TweenAlpha unless the change is instant.
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		Notify();
	}

	// Changes made from inside another toggle's onChange are not reported again.
	void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}
}

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
	}

	// Shows the activate objects and hides the deactivate ones while UIToggle.current is on, and the reverse.
	public void Toggle()
	{
		if (!enabled || UIToggle.current == null) return;
		bool val = UIToggle.current.value;
		foreach (GameObject go in activate) if (go != null) go.SetActive(val);
		foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
	}
}

/// <summary>
/// This stub has no click or press handler and never opens a list, so value changes only from code,
/// while NGUI's UIPopupList shows its items when clicked and sets value from the choice.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	[System.NonSerialized] public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value { get => mSelectedItem; set => Set(value, true); }
	public object data { get { int i = items.IndexOf(mSelectedItem); return i >= 0 && i < itemData.Count ? itemData[i] : null; } }

	public void Set(string value, bool notify)
	{
		if (mSelectedItem == value) return;
		mSelectedItem = value;
		if (!notify) return;
		UIPopupList prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}

	public void Clear() { items.Clear(); itemData.Clear(); }
	public void AddItem(string text) { AddItem(text, null); }

	public void AddItem(string text, object data)
	{
		items.Add(text);
		while (itemData.Count < items.Count - 1) itemData.Add(null);
		itemData.Add(data);
	}
}

/// <summary>
/// No keyboard input reaches this stub, so its text changes only by setting value, while NGUI's
/// UIInput takes typed characters while it is selected.
/// </summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public int characterLimit;
	public bool selectAllTextOnFocus = true;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";
	int mSelStart, mSelEnd;
	bool mStarted;

	public string defaultText { get => mDefaultText; set { mDefaultText = value; UpdateLabel(); } }

	// Setting the text clips it to the character limit, shows it on the label and reports the change.
	public string value
	{
		get => mValue;
		set
		{
			value = value ?? "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			mSelStart = mSelEnd = value.Length;
			UpdateLabel();
			Notify(onChange);
		}
	}

	public bool isSelected
	{
		get => UICamera.selectedObject == gameObject;
		set { if (value) UICamera.selectedObject = gameObject; else if (isSelected) UICamera.selectedObject = null; }
	}

	public int cursorPosition { get => mSelEnd; set => mSelEnd = Mathf.Clamp(value, 0, mValue.Length); }
	public int selectionStart { get => mSelStart; set => mSelStart = Mathf.Clamp(value, 0, mValue.Length); }
	public int selectionEnd { get => mSelEnd; set => mSelEnd = Mathf.Clamp(value, 0, mValue.Length); }

	void Start()
	{
		mStarted = true;
		if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if (label != null && mStarted) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	// Enter on a selected input: onSubmit runs with UIInput.current set to it.
	public void Submit() { Notify(onSubmit); }

	void Notify(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	void Fire(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}

	void OnHover(bool isOver) { Fire(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Fire(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Fire(selected ? onSelect : onDeselect); }
	void OnClick() { Fire(onClick); }
	void OnDoubleClick() { Fire(onDoubleClick); }
	void OnDragStart() { Fire(onDragStart); }
	void OnDragEnd() { Fire(onDragEnd); }
	void OnDragOver(GameObject go) { Fire(onDragOver); }
	void OnDragOut(GameObject go) { Fire(onDragOut); }
	void OnDrag(Vector2 delta) { Fire(onDrag); }
}
