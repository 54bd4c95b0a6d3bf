/*
 * A clickable GUI button that raises ButtonClick when its window permits it and plays optional
 * click and hover sounds. It also stores extra per-button data: grid sort settings, a string and
 * two long parameters. Init must run before clicks are handled, because it subscribes the sound
 * handlers and captures the starting image. DoDraw rescales the font, paints an optional shadow or
 * border text pass, draws the real button on top and then restores the style. JustBeforeClicked
 * links the click path to the hover handler.
 */
using UnityEngine;
using Bitverse.Unity.Gui;

public class BitButton : BitControl
{
    public event ClickEventHandler ButtonClick;

    public AudioClip ClickAudioClip;
    public AudioClip HoverAudioClip;

    public BitButton()
        : base()
    {
       
    }
    	

	public override string GetTypeName()
	{
		return "Button";
	}


    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public Texture2D Image
    {
        get { return Content.image as Texture2D; }
        set { Content.image = value; }
    }

    [SerializeField]private bool _isGridTitle;
    [SerializeField]private int _gridIndex;
    [SerializeField]private LanvoTra.SortType _gridsorttype = LanvoTra.SortType.Ascending;
    public LanvoTra.SortType GridSortType
    {
        get { return _gridsorttype; }
        set { _gridsorttype = value; }
    }
    public bool IsGridTitle
    {
        get { return _isGridTitle; }
        set { _isGridTitle = value; }
    }
    public int GridIndex
    {
        get { return _gridIndex; }
        set { _gridIndex = value; }
    }
    [SerializeField]
    private float _autoDisableTime = 0;
    public float AutoDisableTime
    {
        get { return _autoDisableTime; }
        set { _autoDisableTime = value; }
    }
	
	#region Font Effect

    /// <summary>
    /// This text pass is drawn under the button in EffectColor, which is half-transparent black by
    /// default. Shadow adds copies offset right and down; Border adds copies offset left, right, up
    /// and down.
    /// </summary>
    [SerializeField]private BitLabel.TextEffect textEffect = BitLabel.TextEffect.Shadow;
    [SerializeField]private Color EffectColor = new Color(0f, 0f, 0f, 0.5f);

	#endregion
	
    public override void Init()
    {
        
        // A second call returns at once, so the sound handlers are not subscribed again; each
        // extra subscription would play the sound once more per click.
        if (IsInit)
            return;
        ButtonClick += new ClickEventHandler(PlayClickAudio);
        MouseOver += new MouseEventHandler(PlayHoverAudio);
        InitialImage = Image;
        base.Init();
    }

    /// <summary>
    /// Set after each handled click, so PlayHoverAudio skips one hover sound and clears the flag.
    /// </summary>
    protected bool JustBeforeClicked = false;

    private string _strPar1;
    private long _intPar1;
    private long _intPar2;
    public string StrPar1
    {
        get { return _strPar1; }
        set { _strPar1 = value; }
    }
    public long IntPar1
    {
        get { return _intPar1; }
        set { _intPar1 = value; }
    }
    public long IntPar2
    {
        get { return _intPar2; }
        set { _intPar2 = value; }
    }

    public bool AutoEnableOption
    {
        get { return _enabled; }
        set
        {

            // Disabling records LastDisableOption as 1. Enabling takes effect only when
            // LastDisableOption is 1; for any other value, setting true changes nothing.
            if (value == false)
            {
                this.SetEnableChild(value);
                _enabled = value;

                LastDisableOption = 1;
            }
            else if(LastDisableOption == 1)
            {
                this.SetEnableChild(value);
                _enabled = value;
            }
        }
    }

	public override void DoDraw()
	{
        GUIStyle ss = this.Style;
        
		if(ss != null)
		{
            int before = 12;
            before = GlobalConfig.GetFontSize(this.Style);
            // The screen-scaled size is truncated to int and used for this frame only; the
            // original size is restored at the end of the branch.
            GlobalConfig.SetFontSize(this.Style, (int)(MainScreenController.Instance.GetMinLengthBetweenXAndY(before)));

			// Both values are saved because the effect pass overwrites the text color and clears
			// the background.
			Color normaltextColor = this.Style.normal.textColor;
            Texture2D normalcontentImage = this.Style.normal.background;

			if(textEffect != BitLabel.TextEffect.None)
			{
				this.Style.normal.textColor = EffectColor;

				if(textEffect == BitLabel.TextEffect.Border)
				{
					// The image is drawn once at the real position, then the background is cleared
					// so the offset text copies do not repeat it.
					GUI.Label(Position, Content.image, this.Style);
                    this.Style.normal.background = null;
					GUI.Label(LeftPosition, Content.text, this.Style);
				}

				if(textEffect == BitLabel.TextEffect.Border)
				{
					GUI.Label(RightPosition, Content, this.Style);
				}
				else
				{					
					GUI.Label(Position, Content.image, this.Style);
                    this.Style.normal.background = null; 
					GUI.Label(RightPosition, Content.text, this.Style);
				}

				if(textEffect == BitLabel.TextEffect.Border)
				{
					GUI.Label(UpPosition, Content, this.Style);
				}

				GUI.Label(DownPosition, Content, this.Style);
				this.Style.normal.textColor = normaltextColor;
			}

            // The real button is drawn after the effect copies, so it covers them. In this branch
            // only a left click dispatches.
            if (GUI.Button(Position, Content, ss) && Event.current.button == 0)
            {
                this.Style.normal.background = normalcontentImage; // 다시 백그라운드 복원 
				
                if (Event.current != null)
                {
                    

                    // ButtonClick fires only if the window has no form mode or is the topmost
                    // window. Either way, the flag is set and BitForm.UseEvent is called.
                    if (ParentWindow.FormMode == Bitverse.Unity.Gui.GUIMode.None
                        || ParentWindow.WindowDepth == GUIDepth.MostTop)
                        ButtonClick.Invoke(this, new ClickEventArgs((MouseButton)Event.current.button));
                    else
                    {
                        //서브 윈도우가 뜨는 중이면 버튼을 누를 수 없다.
                    }
                    JustBeforeClicked = true;
                    BitForm.UseEvent();
                }
            }
            else
            {
              
            }

            // Restores the background on every frame, clicked or not, because the effect pass may
            // have cleared it.
            this.Style.normal.background = normalcontentImage;

            GlobalConfig.SetFontSize(this.Style, before);

		}
		else
		{
            // Without a style there is no font scaling or effect pass, and a click with any mouse
            // button is dispatched.
            if (GUI.Button(Position, Content))
            {
                if (Event.current != null)
                {

                    if (ParentWindow.FormMode == Bitverse.Unity.Gui.GUIMode.None
                        || ParentWindow.WindowDepth == GUIDepth.MostTop)
                        ButtonClick.Invoke(this, new ClickEventArgs((MouseButton)Event.current.button));
                    else
                    {
                        //서브 윈도우가 뜨는 중이면 버튼을 누를 수 없다.
                    }
                    JustBeforeClicked = true;
                    BitForm.UseEvent();
                }
            }
            else
            {
                
            }
		}
	}
	

    /// <summary>
    /// Each click creates a new GameObject at the origin with its own AudioSource, so overlapping
    /// clicks play side by side. The object is destroyed after the clip's length in seconds.
    /// </summary>
    protected void PlayClickAudio(BitControl source, ClickEventArgs e)
    {
        if (ClickAudioClip != null)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = Vector3.zero;
            AudioSource audioSource = (AudioSource)go.AddComponent(typeof(AudioSource));
            audioSource.clip = ClickAudioClip;
            audioSource.Play();
            Destroy(go, ClickAudioClip.length);
        }
    }

    /// <summary>
    /// The audio source comes from CSSoundController. If it returns null nothing plays, but the
    /// temporary object is still destroyed after the clip length.
    /// </summary>
    protected void PlayHoverAudio(BitControl source, ClickEventArgs e)
    {
        if (!JustBeforeClicked)
        {
            if (HoverAudioClip != null)
            {
                GameObject go = new GameObject("One shot audio");
                go.transform.position = Vector3.zero;
                AudioSource audioSource = CSSoundController.Instance.AddAudioSource(go);
                if (audioSource != null)
                {
                    audioSource.clip = HoverAudioClip;
                    audioSource.Play();
                }
                Destroy(go, HoverAudioClip.length);
            }
        }
        else
        {
            // Consumes the flag, so exactly one hover after a click is silent and later hovers
            // play again.
            JustBeforeClicked = false;
        }
    }
}
