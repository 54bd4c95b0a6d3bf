/*
 * Draws a multi-line text box with a temporarily scaled font and writes edits back through the
 * Text setter, which raises TextChanged. A Return press is discarded when IsNextLine is set.
 */
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitTextArea : BitControl {
	[SerializeField]
	private int _maxLenght = -1;
	[SerializeField]
	private bool _isNextLine = true;
	public event ValueChangedEventHandler TextChanged;
	public BitTextArea() {
		
	}

	public override string GetTypeName() {
		return "TextArea";
	}

	public bool IsNextLine {
		get{ return _isNextLine; } 
		set{ _isNextLine = value; }
	}
	
	public string Text {
		get{ return Content.text; }
		set {
			Content.text = value;
			if(TextChanged != null) TextChanged(this, new ValueChangedEventArgs(Content.text));
		}
	}
	
	public int MaxLenght {
		get{ return _maxLenght; }
		set{ _maxLenght = value; }
	}

	public override void DoDraw() {
		// A limit of -1 is replaced by 80 on the first draw, and that value stays stored.
		if(MaxLenght == -1) {
			MaxLenght = 80;
		}

		if(IsFocus) {
			GUI.SetNextControlName("thisTextField");
		}
		if(Style != null) {
			string returnText;
			int m_fontSize = 12;

			m_fontSize = GlobalConfig.GetFontSize(Style);
			// The font is scaled only for this call and restored right after, so the shared Style
			// keeps its size for other controls.
			GlobalConfig.SetFontSize(Style, (int)MainScreenController.GetXLength(m_fontSize));
			returnText = GUI.TextArea(Position, Text, MaxLenght, Style);
			GlobalConfig.SetFontSize(Style, m_fontSize);
			
			// With IsNextLine on, the result of a Return key-down is dropped, so the text stays as
			// it was for that event.
			if(IsNextLine == true && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return) {
			}
			else if(Text != returnText) {
				Text = returnText;
			}
		} else {
			if(CSUtils.IsDebug()) Debug.Log("Style is Null criticalError ");
		}

		if(IsFocus) {
			GUI.FocusControl("thisTextField");
			IsFocus = false;
		}
	}

	protected void Update () {
	}
	
	public override void Init() {
	}
}
