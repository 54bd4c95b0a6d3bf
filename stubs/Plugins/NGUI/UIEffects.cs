// Stand-in for NGUI's TypewriterEffect, UISpriteAnimation and UITooltip.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub reveals every character at the same rate, while NGUI's TypewriterEffect also waits
/// longer after periods and line breaks and can fade characters in.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset;
	float mNextChar;
	bool mReset = true;
	bool mActive;

	public bool isActive => mActive;

	// Starts revealing the label's current text from its first character.
	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	// Shows the whole text at once.
	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (mReset) return;
		if (mLabel != null && mFullText.StartsWith(mLabel.text)) { mCurrentOffset = mFullText.Length; mLabel.text = mFullText; }
		Done();
	}

	void OnEnable() { mReset = true; mActive = true; }

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel != null ? mLabel.text : "";
		}
		if (mLabel == null) { mActive = false; return; }
		float now = Time.unscaledTime;
		while (mCurrentOffset < mFullText.Length && mNextChar <= now)
		{
			int len = mFullText[mCurrentOffset] == '[' && mLabel.supportEncoding ? NGUIText.SymbolLength(mFullText, mCurrentOffset) : 0;
			if (len > 0) { mCurrentOffset += len; continue; }
			mCurrentOffset++;
			mNextChar = (mNextChar == 0f ? now : mNextChar) + 1f / Mathf.Max(1, charsPerSecond);
		}
		mLabel.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset < mFullText.Length) return;
		mActive = false;
		Done();
	}

	void Done()
	{
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = null; }
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	UISprite mSprite;
	readonly List<string> mSpriteNames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public int framesPerSecond { get => mFPS; set => mFPS = value; }
	public string namePrefix { get => mPrefix; set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

	void Start() { RebuildSpriteList(); }

	// The frames are the atlas sprites whose names start with the prefix, in name order.
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd != null && (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix))) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort(string.CompareOrdinal);
	}

	public void Play() { mActive = true; if (mSpriteNames.Count == 0) RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (rate < mDelta)
		{
			mDelta = rate > 0f ? mDelta - rate : 0f;
			if (++mIndex >= mSpriteNames.Count) { mIndex = 0; mActive = mLoop; }
			if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}
}

public class UITooltip : MonoBehaviour
{
	static UITooltip mInstance;

	public UILabel text;

	void Awake() { mInstance = this; }
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	// Clears the tooltip's text and fades its widgets out.
	public static void Hide()
	{
		if (mInstance == null) return;
		if (mInstance.text != null) mInstance.text.text = "";
		foreach (UIWidget w in mInstance.GetComponentsInChildren<UIWidget>()) w.alpha = 0f;
	}
}
