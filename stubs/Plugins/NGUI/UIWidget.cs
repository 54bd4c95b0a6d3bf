// Stand-in for NGUI's widgets (UIWidget, UIBasicSprite, UISprite, UITexture, UILabel): they keep their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get => mColor; set => mColor = value; }
	public float alpha { get => mColor.a; set => mColor.a = value; }
	public Pivot pivot { get => mPivot; set => mPivot = value; }
	public int depth { get => mDepth; set => mDepth = value; }
	public int width { get => mWidth; set => mWidth = Mathf.Max(value, 2); }
	public int height { get => mHeight; set => mHeight = Mathf.Max(value, 2); }
	public Vector2 localSize => new Vector2(width, height);

	// Where the pivot sits in the widget's rectangle: (0,0) bottom-left, (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			int i = (int)mPivot;
			return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
		}
	}

	// The four corners in world space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
			Transform t = transform;
			return new[] { t.TransformPoint(new Vector3(x0, y0)), t.TransformPoint(new Vector3(x0, y1)), t.TransformPoint(new Vector3(x1, y1)), t.TransformPoint(new Vector3(x1, y0)) };
		}
	}

	// Nothing is drawn or anchored here, so there is no geometry to rebuild: the widget keeps its values.
	public void SetDirty() { }
	public void ResetAndUpdateAnchors() { }
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public Type type { get => mType; set => mType = value; }
	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
	public bool invert { get => mInvert; set => mInvert = value; }
	public Flip flip { get => mFlip; set => mFlip = value; }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] bool mGrayscale;

	public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
	public string spriteName { get => mSpriteName; set => mSpriteName = value; }

	// No atlas means its art is missing here: a blank sprite stands in for the one asked for.
	public UISpriteData GetAtlasSprite() => mAtlas != null ? mAtlas.GetSprite(mSpriteName) : new UISpriteData { name = mSpriteName };
	public void SetGrayscale(bool gray) { mGrayscale = gray; }

	public override void MakePixelPerfect()
	{
		UISpriteData sd = GetAtlasSprite();
		if (sd == null || mType == Type.Sliced || mType == Type.Tiled) return;
		width = sd.width + sd.paddingLeft + sd.paddingRight;
		height = sd.height + sd.paddingTop + sd.paddingBottom;
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get => mTexture; set => mTexture = value; }

	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		width = mTexture.width;
		height = mTexture.height;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mOverflowWidth;
	[SerializeField] bool mApplyGradient;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingY;
	[SerializeField] bool mEncoding = true;

	public string text
	{
		get => mText;
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			ProcessText();
		}
	}

	public int fontSize { get => mFontSize; set { mFontSize = Mathf.Clamp(value, 0, 256); ProcessText(); } }
	public Effect effectStyle { get => mEffectStyle; set => mEffectStyle = value; }
	public Overflow overflowMethod { get => mOverflow; set { mOverflow = value; ProcessText(); } }
	public int overflowWidth { get => mOverflowWidth; set { mOverflowWidth = value; ProcessText(); } }
	public bool applyGradient { get => mApplyGradient; set => mApplyGradient = value; }
	public Color gradientTop { get => mGradientTop; set => mGradientTop = value; }
	public Color gradientBottom { get => mGradientBottom; set => mGradientBottom = value; }
	public int spacingY { get => mSpacingY; set { mSpacingY = value; ProcessText(); } }
	public bool supportEncoding { get => mEncoding; set => mEncoding = value; }

	// The size the text takes, measured with NGUIText's fixed glyph advance.
	public Vector2 printedSize
	{
		get
		{
			float max = mOverflow == Overflow.ResizeFreely ? (mOverflowWidth > 0 ? mOverflowWidth : 1000000f) : width;
			return NGUIText.CalculatePrintedSize(mEncoding ? NGUIText.StripSymbols(mText) : mText, mFontSize, mSpacingY, max);
		}
	}

	// Resizing labels follow their text, as NGUI lays them out.
	void ProcessText()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		Vector2 s = printedSize;
		if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.CeilToInt(s.x));
		mHeight = Mathf.Max(2, Mathf.CeilToInt(s.y));
	}

	public override void MakePixelPerfect() { ProcessText(); }
	// Glyphs are not rendered, so there is no font texture to refresh.
	public void RefreshFont() { }

	// Link positions need laid-out glyphs, which are not built here: no link is under any point.
	public string GetUrlAtPosition(Vector3 worldPos) => null;
}
