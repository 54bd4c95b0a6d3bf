/*
 * Draws a scroll area at Position over the content rectangle _viewRect. Each frame it stores back
 * the scroll offset Unity returns, and it draws child controls between the Begin/End pair so they
 * are clipped and shifted by that offset.
 */
using UnityEngine;

public class BitScrollView : BitContainerControl {
	[SerializeField]
	private Vector2 _scrollPosition = new Vector2(0, 0);
	[SerializeField]
	private Rect _viewRect;
	
	public BitScrollView() {
		
	}

	public override string GetTypeName() {
		return "ScrollView";
	}

	public override Vector2 ScrollPosition {
		get{ return _scrollPosition; }
		set{ _scrollPosition = value; }
	}

	public Rect ViewRect {
		get{ return _viewRect; }
		set{ _viewRect = value; }
	}
	
	public override void DoDraw() {
		if(Style != null) {
			// The same Style is passed for both the horizontal and the vertical scrollbar.
			ScrollPosition = GUI.BeginScrollView(Position, ScrollPosition, _viewRect, Style, Style);
		}
		else {
			ScrollPosition = GUI.BeginScrollView(Position, ScrollPosition, _viewRect);
		}
		
		DrawChildren();
		
		GUI.EndScrollView();
	}
	
	public override void Init() {
		if(IsInit == false) {
		}
		
		base.Init();
	}
}
