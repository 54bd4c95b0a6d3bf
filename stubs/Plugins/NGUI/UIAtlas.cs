// Stand-in for NGUI's UIAtlas, UISpriteData, UIFont and BMSymbol: sprite and symbol tables, no textures.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps sprites and font symbols in serialized lists; an atlas finds a sprite by exact name, a
/// font the longest symbol matching at an offset.
/// </summary>
[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get => mSprites; set => mSprites = value ?? new List<UISpriteData>(); }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in mSprites) if (sd != null && sd.name == name) return sd;
		return null;
	}
}

[Serializable]
public class BMSymbol
{
	public string sequence;
	public string spriteName;
	public int length => sequence?.Length ?? 0;
}

public class UIFont : MonoBehaviour
{
	[SerializeField] List<BMSymbol> mSymbols = new List<BMSymbol>();

	public List<BMSymbol> symbols => mSymbols;

	// The longest symbol whose sequence is found in text at offset, not running past textLength.
	public BMSymbol MatchSymbol(string text, int offset, int textLength)
	{
		BMSymbol best = null;
		foreach (BMSymbol s in mSymbols)
		{
			int len = s.length;
			if (len == 0 || offset + len > textLength || offset + len > text.Length) continue;
			if (string.CompareOrdinal(text, offset, s.sequence, 0, len) == 0 && (best == null || len > best.length)) best = s;
		}
		return best;
	}
}
