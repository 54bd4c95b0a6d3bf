/*
 * Scales GUI coordinates from a 960x540 design layout to the current screen. SetScaleFactor
 * refreshes the static per-axis scale factors and the camera view size. The point and size helpers
 * then multiply design values by those factors when IsCalResolution is on, and pass them through
 * unchanged when it is off. State lives in static fields, so every caller sees the values from the
 * last SetScaleFactor call.
 */
using System.Linq;
using UnityEngine;
using Gui = Bitverse.Unity.Gui;

public class MainScreenController
{
    #region Singleton
    static MainScreenController _instance;
    public static MainScreenController Instance
    {
        get
        {
            if (_instance == null)
                _instance = new MainScreenController();

            return _instance;
        }
    }
    #endregion

    public static int DefaultXResolution = 960;
    public static int DefaultYResolution = 540;

    public static int CurScreen_Width = 960;
    public static int CurScreen_Height = 540;

    public static float CurScaleFactorX = 1f;
    public static float CurScaleFactorY = 1f;

    public static float Aspect = 1f;

 	public static float CurView_Width = 320f;
    public static float CurView_Height = 180f;
	
	public static float Width_View_3D = 320f;
		
	public Rect ViewRect;
	
	bool _isCalResolution = true;
	
	public bool IsCalResolution
	{
		get
		{
			return _isCalResolution;
		}
		set
		{
			_isCalResolution = value;
		}
	}
	
    /// <summary>
    /// Only recomputes an axis when the screen size differs from the cached one; e.g. 1920x1080
    /// gives factors 2 and 2, while an unchanged 960x540 keeps the initial 1. Needs Camera.main to
    /// exist.
    /// </summary>
    public void SetScaleFactor()
    {
        if (CurScreen_Width != Screen.width)
        {
            CurScreen_Width = Screen.width;
            CurScaleFactorX = (float)CurScreen_Width / DefaultXResolution;
        }

        if (CurScreen_Height != Screen.height)
        {
            CurScreen_Height = Screen.height;
            CurScaleFactorY = (float)CurScreen_Height / DefaultYResolution;
        }

        // View height is twice the orthographic size. Aspect compares the view width with the
        // 320-unit 3D width, e.g. size 90 at 16:9 gives a 320 by 180 view and Aspect 1.
        CurView_Height = Camera.main.orthographicSize * 2;
        CurView_Width = Camera.main.aspect * CurView_Height;

        Aspect = CurView_Width / Width_View_3D;

    }

    public Vector3 ResoultionPos(Vector3 pos)
    {
        return pos;
    }

    public Vector3 Resoultion3DScale(Vector3 scale)
    {
        return scale;
    }

    public Vector3 ResoultionScale(Vector3 scale)
    {
        return scale;
    }

    public float GetAspect()
    {
        return Aspect;
    }

    public float ResoultionPosX(float xPos)
    {
        return xPos;
    }

    public void GetSize(float x, float y, out float width, out float height)
    {
		if(IsCalResolution)
		{
        	width = GetXLength(x);
       		height = GetYLength(y);
		}
		else
		{	
			width = x;
			height = y;		
		}
    }


    public Gui.Point GetPoint( Gui.Point point)
    {
        return GetPoint(point.X, point.Y);
    }
	
	public Gui.Point GetRelativePoint( Gui.Point point)
    {
        return GetRelativePoint(point.X, point.Y);
    }
	
	public Gui.Point GetRelativePoint(float x, float y)
	{
		if(IsCalResolution)
		{	
        	return new Gui.Point(x * CurScaleFactorX, y * CurScaleFactorY);
		}
		return new Gui.Point(x, y);
	}

    /// <summary>
    /// Adds the view rectangle's x offset to the horizontal coordinate only; GetRelativePoint does
    /// the same scaling without the offset.
    /// </summary>
    public Gui.Point GetPoint(float x, float y)
    {
		if(IsCalResolution)
		{	
        	return new Gui.Point(ViewRect.x + (x * CurScaleFactorX), y * CurScaleFactorY);
		}
		return new Gui.Point(ViewRect.x + x, y);
    }

    public float GetXScaleFactorOfSprite()
    {
        return CurScaleFactorX;
    }

    public float GetYScaleFactorOfSprite()
    {
        return CurScaleFactorY;
    }

    public float GetXScaleFactor()
    {
        return CurScaleFactorX;
    }

    public static float GetXLength(float length)
    {
        float scaleLength = length * CurScaleFactorX;
        return scaleLength;
    }

    /// <summary>
    /// Scales by whichever factor is smaller, using Y on a tie. Above 1 it multiplies by the larger
    /// of factor×0.8 and 1, below 1 by 0.98, and exactly 1 leaves length unchanged. E.g. factors 2
    /// and 2.5 use 1.6, so 10 becomes 16; a factor of 1.1 gives 0.88, which is raised to 1.
    /// </summary>
    public float GetMinLengthBetweenXAndY(float length)
    {
        if (CurScaleFactorX < CurScaleFactorY)
        {
            float ratioLength = length;

            if (CurScaleFactorX > 1)
            {
                float ratio = Mathf.Max(CurScaleFactorX * 0.8f, 1.0f);
                ratioLength = length * ratio;
            }
            else if (CurScaleFactorX < 1)
            {
                ratioLength = length * 0.98f;
            } return ratioLength;
        }
        else
        {

            float ratioLength = length;

            if (CurScaleFactorY > 1)
            {
                float ratio = Mathf.Max(CurScaleFactorY * 0.8f, 1.0f);
                ratioLength = length * ratio;
            }
            else if (CurScaleFactorY < 1)
            {
                ratioLength = length * 0.98f;
            }
            return ratioLength;
        }

    }


    public static float GetYLength(float length)
    {
        float scaleLength = length * CurScaleFactorY;
        return scaleLength;
    }

}
