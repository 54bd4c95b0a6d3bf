// Stand-in for Bitverse Unity GUI's BitLabel: a text control.
using Bitverse.Unity.Gui;

public class BitLabel : BitControl {
	public enum TextEffect { None, Shadow, Border }

	public string Text {
		get { return Content.text; }
		set { Content.text = value; }
	}

	public override string GetTypeName() {
		return "Label";
	}
}
