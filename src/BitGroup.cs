// Stand-in for Bitverse Unity GUI's BitGroup: a container that groups controls inside a window.
public class BitGroup : BitContainerControl {
	public override string GetTypeName() {
		return "Group";
	}

	public override void DoDraw() {
		DrawChildren();
	}
}
