// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a clamped value with steps and onChange; the foreground and thumb follow it.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public Transform thumb;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;

	public UIWidget backgroundWidget { get => mBG; set => mBG = value; }
	public UIWidget foregroundWidget { get => mFG; set => mFG = value; }

	public float value
	{
		get => numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue;
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (Mathf.Abs(before - this.value) < 0.0001f) return;
			ForceUpdate();
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public float alpha
	{
		get => mFG != null ? mFG.alpha : mBG != null ? mBG.alpha : 1f;
		set { if (mFG != null) mFG.alpha = value; if (mBG != null) mBG.alpha = value; if (thumb != null && thumb.GetComponent<UIWidget>() is UIWidget w) w.alpha = value; }
	}

	// A filled foreground shows the value as its fill amount; the thumb sits at that point along the background, left to right.
	public void ForceUpdate()
	{
		float v = value;
		if (mFG is UIBasicSprite fs && fs.type == UIBasicSprite.Type.Filled) fs.fillAmount = v;
		if (thumb == null || mBG == null) return;
		Vector3[] c = mBG.worldCorners;
		thumb.position = Vector3.Lerp(Vector3.Lerp(c[0], c[1], 0.5f), Vector3.Lerp(c[3], c[2], 0.5f), v);
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
