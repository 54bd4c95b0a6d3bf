/*
 * Keeps the chat fonts in static fields and pushes chat text into a label and its emoticon
 * sibling. Awake publishes the inspector fonts and remembers the starting font. It then calls
 * RefrestFont, which replaces the dynamic font with the current language area's font of the same
 * name. After that, the static MatchSymbol and GetCharacterInfo answer from whatever fonts are
 * stored at that moment.
 */
using UnityEngine;
using LanvoTra;

public class CSChatController : MonoBehaviour
{
    public static UnityEngine.Font SGFont = null;

    [SerializeField] Font m_sgfont;
    [SerializeField] UIFont m_sguifont;

    public static UIFont SGUIFont;

    UILabel m_textLabel;
    UILabel m_emoticonLabel;
    static Font m_startFont;

    /// <summary>
    /// Returns null while no bitmap font has been assigned, so callers must handle a null symbol.
    /// </summary>
    public static BMSymbol MatchSymbol(string text, int offset, int textLength)
    {
        return CSChatController.SGUIFont != null ? CSChatController.SGUIFont.MatchSymbol(text, offset, textLength) : null;
    }

    /// <summary>
    /// When a glyph is missing, the font is asked to render it at this size and style, and then
    /// queried once more. The result is false only if it is still absent. With no font assigned, it
    /// returns false with an empty info.
    /// </summary>
    public static bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
    {
        if (CSChatController.SGFont != null)
        {
            bool result = CSChatController.SGFont.GetCharacterInfo(ch, out info, size, style);
            if (!result)
            {
                CSChatController.SGFont.RequestCharactersInTexture(ch.ToString(), size, style);
                result = CSChatController.SGFont.GetCharacterInfo(ch, out info, size, style);
            }
            return result;
        }
        info = new CharacterInfo();
        return false;
    }

    private void Awake()
    {
        SGUIFont = m_sguifont;
        CSChatController.SGFont = this.m_sgfont;
        // The inspector font is kept apart from SGFont because RefrestFont overwrites SGFont but
        // looks up replacements by this font's name.
        m_startFont = this.m_sgfont;
        CSChatController.RefrestFont();

        Set_Label();
    }

    private void OnClick()
    {
        GameObject go = UICamera.currentTouch.current;
        UILabel ul = go.GetComponent<UILabel>();
        if (ul != null)
        {
            // The link is looked up on m_textLabel at the last hit point. A non-empty result goes
            // to the chat manager.
            string urlStr = m_textLabel.GetUrlAtPosition(UICamera.lastHit.point);
            if (!string.IsNullOrEmpty(urlStr))
            {
                CSChatManager.Instance.OnClicked_ChatLInk(urlStr);
            }
        }
    }

    private void Set_Label()
    {
        m_textLabel = gameObject.GetComponent<UILabel>();
        // A sibling with this exact name must exist under the parent; otherwise Find returns null
        // and GetComponent throws.
        m_emoticonLabel = transform.parent.Find("s1_1_1_1_0_1_Emoticon").GetComponent<UILabel>();
    }

    /// <summary>
    /// Both labels get the same string. A label that is missing is skipped.
    /// </summary>
    public void Update_Text(string text)
    {
        if (m_textLabel)
        {
            m_textLabel.text = text;
        }
        if (m_emoticonLabel)
        {
            m_emoticonLabel.text = text;
        }
    }

    /// <summary>
    /// Does nothing in edit mode or before Awake has stored a starting font.
    /// </summary>
    public static void RefrestFont()
    {
        if (Application.isPlaying)
        {
            if (m_startFont)
            {
                LanguageArea area = GlobalConfig.Instance.MyLanguageArea;
                CSChatController.SGFont = MultiLangManager.Instance.GetFont(area, m_startFont.name);
            }
        }
    }
}
