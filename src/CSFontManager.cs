/*
 * Loads every font under Resources "Internal/Font" and reads a JSON table that defines a
 * "standard" list of font slot names. For each top-level key in the JSON, it maps each standard
 * slot, by list position, to a font. GetFont and GetDefaultFont then look up a language key and a
 * slot name and return null when either is unknown. Init has to run before any lookup, because
 * Awake fills nothing.
 */
using UnityEngine;
using System.Collections.Generic;


public class CSFontManager : TSingleton<CSFontManager>
{
    //--------------------------------------------------------------------------------------------------
    #region maemver.
    //--------------------------------------------------------------------------------------------------
    private Dictionary<string, Font> StandardFontDic = new Dictionary<string, Font>();

    /// <summary>
    /// Language key to a map of standard slot name to Font. The "standard" key is itself one of the
    /// top-level keys and gets an entry too.
    /// </summary>
    private Dictionary<string, Dictionary<string, Font>> LanguageFontDic = new Dictionary<string, Dictionary<string, Font>>();

    private readonly string DefaultFontName = "Daum_Regular";
    #endregion
    //--------------------------------------------------------------------------------------------------
    

    protected override void Awake()
    {
        if (FindObjectsOfType(typeof(CSFontManager)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Works only from the loaded fonts and the JSON; neither is kept after this returns. Existing
    /// entries are never overwritten, so a second call adds only missing keys.
    /// </summary>
    public void Init()
    {
        Dictionary<string, Font> _TempGetFontDic = new Dictionary<string, Font>();

        List<string> _TempMakeKey = new List<string>();

        //InternalFonts 에 있는 모든 폰트정보들을 로딩해와서 Dictionary 에 저장한다.
        Font[] _Tempfonts = Resources.LoadAll<Font>("Internal/Font");      

        // Keys the fonts by asset name; when two fonts share a name, the first one loaded wins.
        foreach (Font RetFont in _Tempfonts)
        {
            string FontName = RetFont.name;

            if (!_TempGetFontDic.ContainsKey(FontName))
                _TempGetFontDic.Add(FontName, RetFont);
        }

        //JasonData 로 FontInfo 정보들을 로딩해와서 Dictionary 에 저장한다.
        TextAsset txt = ResourceMgr.Instance.OnLoad<TextAsset>("Internal/JsonData/FontData");

        string fontInfo_data = txt.text;

        // MiniJson yields lists as List<object>. The code assumes the root is an object holding
        // string lists.
        Dictionary<string, object> dict = MiniJson.Deserialize(fontInfo_data) as Dictionary<string, object>;

        #region 탐색에 필요한 데이터 셋팅
        // Gives the order of slot names. A slot enters StandardFontDic only if a font with that
        // name was loaded.
        List<object> _TempSetD = dict["standard"] as List<object>;

        foreach (string _SetKey in _TempSetD)
        {
            _TempMakeKey.Add(_SetKey);

            if (_TempGetFontDic.ContainsKey(_SetKey) && !StandardFontDic.ContainsKey(_SetKey))
                StandardFontDic.Add(_SetKey, _TempGetFontDic[_SetKey]);
        }

        //언어에 맞추어 셋팅
        List<string> _TempSetKeys = new List<string>(dict.Keys);

        // Language lists are matched to slots by index. With standard ["A","B"] and a language
        // list ["B","A"], slot A uses font B and slot B uses font A.
        foreach (string _key in _TempSetKeys)
        {
            if (!LanguageFontDic.ContainsKey(_key))
                LanguageFontDic[_key] = new Dictionary<string, Font>();

            List<object> _TempGetDic = dict[_key] as List<object>;

            for (int i = 0; i < _TempGetDic.Count; i++)
            {
                string _TempGetStandard = string.Empty;

                if (i < _TempMakeKey.Count)
                    _TempGetStandard = _TempMakeKey[i];

                // Entries past the length of the standard list are ignored.
                if (string.IsNullOrEmpty(_TempGetStandard))
                    break;

                var _TempFontSwitch = _TempGetDic[i] as string;

                // Each font named in a language list must be among the loaded standard fonts.
                // Otherwise the StandardFontDic lookup throws KeyNotFoundException.
                if (!LanguageFontDic[_key].ContainsKey(_TempGetStandard))
                    LanguageFontDic[_key].Add(_TempGetStandard, StandardFontDic[_TempFontSwitch]);
            }                
        }
        #endregion

        _TempMakeKey.Clear();

        _TempMakeKey = null;

        _TempGetFontDic.Clear();
    }

    /// <summary>
    /// Returns null unless both the language and the slot were mapped by Init.
    /// </summary>
    public Font GetFont(string language, string standardFontName)
    {
        Font RetFont = null;

        if (LanguageFontDic.ContainsKey(language) &&
            LanguageFontDic[language].ContainsKey(standardFontName))
        {
            RetFont = LanguageFontDic[language][standardFontName];
        }

        return RetFont;
    }

    /// <summary>
    /// Uses the slot named by DefaultFontName; returns null if that slot is not in the language's
    /// map.
    /// </summary>
    public Font GetDefaultFont(string language)
    {
        Font RetFont = null;

        if (LanguageFontDic.ContainsKey(language) &&
            LanguageFontDic[language].ContainsKey(DefaultFontName))
        {
            RetFont = LanguageFontDic[language][DefaultFontName];
        }

        return RetFont;
    }
}
