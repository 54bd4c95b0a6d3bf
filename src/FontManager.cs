/*
 * Supplies the Font the UI draws with, picked from two lists filled in the inspector. GetFont
 * takes the Unicode path when GlobalConfig says so; that path looks for a font whose name ends in
 * a size taken from the screen width. Otherwise it takes the first dynamic font. The instance is
 * found by scene object name and survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
public class FontManager : MonoBehaviour
{
	private static FontManager instance;
	[SerializeField]
	private List<Font> dynamicfontList;
	[SerializeField]
	private List<Font> unicodefontList;
	private static Font defaultFont;
	/// <summary>
	/// Looks up the scene object named FontManager on each call until one is found, and caches its
	/// component only then; returns null while no such object exists.
	/// </summary>
	public static FontManager Instance
	{
		get
		{
			if ((UnityEngine.Object)FontManager.instance == (UnityEngine.Object)null)
			{
				GameObject x = GameObject.Find("FontManager");
				if ((UnityEngine.Object)x == (UnityEngine.Object)null)
				{
					if (CSUtils.IsDebug())
					{
						UnityEngine.Debug.Log("1 FontManager ");
					}
				}
				else if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("2 FontManager ");
				}
				if ((UnityEngine.Object)x != (UnityEngine.Object)null)
				{
					FontManager.instance = (FontManager)x.GetComponent(typeof(FontManager));
				}
			}
			return FontManager.instance;
		}
	}
	public void Init()
	{
	}
	private void Start()
	{
		// Keeps the object alive across scene loads, so the cached instance stays valid.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
	public Font GetDynamicFont(string name)
	{
		// Only a null name with a non-empty list yields the first dynamic font; any non-null name,
		// or an empty list, gets the shared default Font, created once and kept in a static field.
		if (name == null && this.dynamicfontList.Count > 0)
		{
			return this.dynamicfontList[0];
		}
		if ((UnityEngine.Object)FontManager.defaultFont == (UnityEngine.Object)null)
		{
			FontManager.defaultFont = new Font();
		}
		return FontManager.defaultFont;
	}
	public Font GetFont()
	{
		if (GlobalConfig.IsUsingUnicodeFont())
		{
			return this.GetUnicodeFont();
		}
		return this.GetDynamicFont(null);
	}
	public Font GetUnicodeFont()
	{
		// Width 900 gives size 12 and the name AuctionGothic_Bold_12; an empty list returns null,
		// and a list without that name returns its first entry.
		string text = "AuctionGothic_Bold_" + FontManager.GetDefaultFontSize().ToString();
		int i = 0;
		int count = this.unicodefontList.Count;
		while (i < count)
		{
			if (this.unicodefontList[i].name == text)
			{
				return this.unicodefontList[i];
			}
			i++;
		}
		if (this.unicodefontList.Count == 0)
		{
			return null;
		}
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("CriticalError UnicodeFont does not exist " + text);
		}
		return this.unicodefontList[0];
	}
	public static int GetDefaultFontSize()
	{
		// Below 820 gives 10, 820 through 1000 gives 12, and anything wider gives 14.
		int width = Screen.currentResolution.width;
		int result = 10;
		if (width < 820)
		{
			result = 10;
		}
		else if (width <= 1000)
		{
			result = 12;
		}
		else
		{
			result = 14;
		}
		return result;
	}
}
