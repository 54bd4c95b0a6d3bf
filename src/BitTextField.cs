/*
 * Draws a single-line text box and filters what it accepts. In int mode the text is parsed and
 * capped at MaxValue, in alphabet mode an invalid last character is trimmed, and Return clears the
 * text. Init runs once, requests focus and hooks a manager handler to TextChanged.
 */
using UnityEngine;
using System;
using Bitverse.Unity.Gui;

public class BitTextField : BitControl {
	[SerializeField]
	private bool _isIntField = false;
	[SerializeField]
	private bool _isOnlyAlpabet = false;
	[SerializeField]
	private int _maxLenght = 25;
	private int _maxValue = 1000000;

	public BitTextField() {
		
	}

	public event ValueChangedEventHandler TextChanged;

	public override string GetTypeName() {
		return "TextField";
	}

	public bool IsIntField {
		get{ return _isIntField; } 
		set{ _isIntField = value; }
	}
	
	public int MaxValue {
		get{ return _maxValue; } 
		set{ _maxValue = value; }
	}

	public bool IsOnlyAlpabet {
		get{ return _isOnlyAlpabet; } 
		set{ _isOnlyAlpabet = value; }
	}
	
	public string Text {
		get{ return Content.text; }
		set {
			// Assigning the current text does nothing and raises no event.
			if(Content.text != value) {
				if(_isIntField) {
					try {
						int data = Convert.ToInt32(value);
						// With the default MaxValue, "2000000" is stored as "1000000".
						data = Mathf.Min(MaxValue, data);
						Content.text = data.ToString();
					} catch(Exception) {
						if(CSUtils.IsDebug()) Debug.Log("xxxint exception " );
						// A non-numeric value keeps the old text and raises no event; an empty
						// value clears the text, also without an event.
						if(string.IsNullOrEmpty(value)) {
							Content.text = value;
						}
						return;
					}
				}
				else Content.text = value;

				if(TextChanged != null) TextChanged(this, new ValueChangedEventArgs(Content.text));
			}
		}
	}
	
	public int MaxLenght {
		get{ return _maxLenght; }
		set{ _maxLenght = value; }
	}

	public override void DoDraw() {
		if(IsFocus) {
			GUI.SetNextControlName(this.name);
		}

		if(MaxLenght == -1) {
			MaxLenght = 80;
		}

		if(Style != null) {
			int m_fontSize = 12;

			m_fontSize = GlobalConfig.GetFontSize(Style);
			GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(m_fontSize));

			// Only one trailing character is cut per draw, so longer invalid input shrinks over
			// several frames.
			if(_isOnlyAlpabet == true && CSBanString.Instance.IsVaildCharNameStrAlphabet(Text) == false && Text.Length > 0) {
				Text = Text.Substring(0, Text.Length-1);
			}

			Text = GUI.TextField(Position, Text, MaxLenght, Style);

			// keyCode is checked without the event type, so any event carrying Return clears the
			// text.
			if(Event.current.keyCode == KeyCode.Return) Text = string.Empty;
			GlobalConfig.SetFontSize(Style, m_fontSize);
		} else {
			if(CSUtils.IsDebug()) Debug.Log("Style is Null criticalError ");
		}

		if(IsFocus) {
			GUI.FocusControl(this.name);
			IsFocus = false;
		}
	}

	protected void Update () {
	}
	
	public override void Init() {
		if(IsInit == true) {
			return;
		}

		base.Init();
		IsFocus = true;
		// The manager handler is added only when nothing is subscribed yet.
		if (TextChanged == null) TextChanged += new ValueChangedEventHandler(SMGUIManager.GUIManager.Instance.TextFieldValueChanged);
	}
}
