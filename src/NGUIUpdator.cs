using System;
using ScriptNameType = UIManager2.ScriptNameType;
using UnityEngine;

public class NGUIUpdator : MonoBehaviour
{
	/// <summary>
	/// Each call overwrites these with the component it just fetched, so they carry nothing between
	/// calls.
	/// </summary>
	private UILabel				uiLabel							= null;
	private UISprite			uiSprite						= null;
	private UITexture			uiTexture						= null;

	/// <summary>
	/// Writes one string value into an NGUI widget on the given GameObject, and the content type
	/// picks the widget. The value becomes a label's text, a sprite's atlas and sprite name, or a
	/// texture loaded through ResourceMgr. A null GameObject or a missing component makes the call
	/// do nothing, and the None type is ignored.
	/// </summary>
	public void UpdateNGUIControl(GameObject uigo, ScriptNameType contentsType, string a_Value)
	{
		if (uigo == null)
		{	
			return;
		}

		if (contentsType == ScriptNameType.StringName)
		{
			uiLabel	= uigo.GetComponent< UILabel >();
			if (uiLabel != null)
			{
				string	str	= a_Value;

				if (string.IsNullOrEmpty(str))
				{
					str = string.Empty;
				}

				uiLabel.text = str;

				uiLabel.SetDirty();
			}
		}
		else if (contentsType == ScriptNameType.ImageName)
		{
			uiSprite	= uigo.GetComponent< UISprite >();
			if (uiSprite != null)
			{
				if (!string.IsNullOrEmpty(a_Value) && a_Value.Contains("LOCALIZE_"))
				{
					string	NowAtlasName = string.Empty;
					if (uiSprite.atlas)
					{
						NowAtlasName = uiSprite.atlas.name;
					}

					// The sprite's current atlas name is kept only when it contains internal;
					// otherwise the name comes from CSVDataParser for this value.
					if (string.IsNullOrEmpty( NowAtlasName ) == true || NowAtlasName.Contains("internal") == false)
					{
						NowAtlasName	= CSVDataParser.Instance.GetAtlasName(a_Value);
					}

					// Replaces everything from the last underscore with the lowercased language
					// area, so Atlas_Main_en with area KR becomes Atlas_Main_kr.
					int		lastindex							= NowAtlasName.LastIndexOf("_");
							NowAtlasName						= NowAtlasName.Remove(lastindex);
							NowAtlasName						= NowAtlasName + "_" + GlobalConfig.Instance.MyLanguageArea.ToString().ToLower();

					string	AtlasPath							= string.Empty;
					// Names containing internal get the Internal/UI/Atlas/ prefix, while others
					// are passed to GetAtlasByName as bare names.
					if (NowAtlasName.Contains("internal"))
					{
						AtlasPath = "Internal/UI/Atlas/" + NowAtlasName;
					}
					else
					{
						AtlasPath = NowAtlasName;
					}

					uiSprite.atlas								= ResourceMgr.Instance.GetAtlasByName(AtlasPath);
				}
				else
				{
					uiSprite.atlas								= ResourceMgr.Instance.GetAtlas(a_Value);
				}

				uiSprite.spriteName								= a_Value;
				uiSprite.SetDirty();
			}
		}
		else if (contentsType == ScriptNameType.TextureName)
		{
			uiTexture												= uigo.GetComponent< UITexture >();

			if (uiTexture != null)
			{
				uiTexture.mainTexture = ResourceMgr.Instance.OnLoad<Texture>(a_Value);
			}
		}
		else if (contentsType == ScriptNameType.None)
		{

		}
	}
}
