/*
 * A boxed GUI control that shows Content with GUI.Box. On a smartphone or in the test smart UI,
 * its image is stored as the style's normal background instead of going through the base image.
 * GetImage and Init use that background unless its texture is named "box". During drawing, the
 * style's font size is rescaled for the screen and then put back.
 */
using UnityEngine;
using Bitverse.Unity.Gui;


public class BitBox : BitControl
{
    public BitBox()
        : base()
    {
        
    }

    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public override string GetTypeName()
    {

        return "Box";
    }

    public override void SetImage(Texture2D image)
    {
        if (GlobalConfig.IsSmartPhone() || GlobalConfig.Instance.IsTestSmartUI)
        {
            if (Style != null)
                Style.normal.background = image;
        }
        else
            base.SetImage(image);
    }

    /// <summary>
    /// A background named "box" counts as the default look, so the base image is returned instead.
    /// </summary>
    public override Texture2D GetImage()
    {
        if (Style != null && Style.normal.background != null && Style.normal.background.name != "box")
        {
            return Style.normal.background;
        }
        return base.GetImage();
    }

	public override void DoDraw()
    {
        
        if (Style != null)
        {
            int before = 12;
            before = GlobalConfig.GetFontSize(this.Style);
            // The scaled size is truncated to int and applies to this draw only; the original size
            // is restored right after, so the style keeps its configured size between frames.
            GlobalConfig.SetFontSize(this.Style, (int)(MainScreenController.Instance.GetMinLengthBetweenXAndY(before)));
            GUI.Box(Position, Content, Style);
            GlobalConfig.SetFontSize(this.Style, before);
        }
        else
        {
            // 주의 : 스타일 없이 그릴 수 있다.
            GUI.Box(Position, Content);
        }
    }

    public override void Init()
    {
        bool bIsBox = false;
        if (Style != null && Style.normal.background != null && Style.normal.background.name != "box")
        {
            bIsBox = true;
        }
		if(bIsBox)
			InitialImage = Style.normal.background;
		else
        	InitialImage = GetImage();
        base.Init();
    }
}
