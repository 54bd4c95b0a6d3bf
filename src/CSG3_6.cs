/*
 * Fills a skill tooltip window with text, icon and layout taken from the Skill_Active or
 * Skill_Passive CSV tables, choosing the table by skill type, where any type below 6 counts as
 * active. InitUI stores the commander UID, skill TID and skill type, then requests a UI update and
 * a grid refresh of the description table. The handlers registered in InitUIManager read those
 * three fields to fill the name, icon, use type, cost and range controls and to show, hide or
 * shift the detail blocks. UpdateGridControls splits the description into lines kept in m_DescList
 * and m_DicNewLine, and the per-row sprite and label handlers read them back by row key. OnOpenUI
 * places the window according to the caller's window type.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public class CSG3_6 : UIManager2
{
    // Skill type for InitUI when only a skill TID is shown; it counts as an active skill.
    public enum INITTYPE { ShowTID = 0 }

    /// <summary>
    /// Maps control names to handler methods. The key string, not the handler's own name, decides
    /// which control is filled; for example, the icon control g3_6_1_1_0_1_Icon is served by
    /// Onxxx_g3_6_1_2_1_5_Icon.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_6_1_1_1_Name", Onxxx_g3_6_1_1_1_Name);
        SpecialControlHandler.Add("g3_6_1_1_0_1_Icon", Onxxx_g3_6_1_2_1_5_Icon);
        SpecialControlHandler.Add("g3_6_1_1_3_UseType", Onxxx_g3_6_1_2_1_6_UseType);
        SpecialControlHandler.Add("g3_6_1_2_0_0_0_Label", Onxxx_g3_6_1_2_1_1_1_Title);
        SpecialControlHandler.Add("g3_6_1_2_0_0_1_Value", Onxxx_g3_6_1_2_1_8_0_Value);
        SpecialControlHandler.Add("g3_6_1_2_0_0_2_Label", Onxxx_g3_6_1_2_1_2_1_Title);
        SpecialControlHandler.Add("g3_6_1_2_0_0_3_Value", Onxxx_g3_6_1_2_1_8_1_Value);
        SpecialControlHandler.Add("g3_6_1_2_0_0_4_Label", Onxxx_g3_6_1_2_1_3_1_Title);
        SpecialControlHandler.Add("g3_6_1_2_0_0_5_Value", Onxxx_g3_6_1_2_1_8_2_Value);
        SpecialControlHandler.Add("g3_6_1_2_0_1_0_Label", Onxxx_g3_6_1_2_1_4_1_Title);
        SpecialControlHandler.Add("g3_6_1_2_0_1_1_Value", Onxxx_g3_6_1_2_1_8_3_Value);
        // The active detail group is shown only for active skills, and the passive detail and
        // bottom block move by 60 units to match.
        SpecialControlHandler.Add("g3_6_1_2_0_0_Detail", Onxxx_ActiveDetail);
        SpecialControlHandler.Add("g3_6_1_2_0_1_Detail", Onxxx_PassiveDetail);
        SpecialControlHandler.Add("g3_6_1_3_BottomUI", Onxxx_BottomUI);
        // Per-row controls of the description table; they look up m_DicNewLine and m_DescList by
        // the row key assigned in UpdateGridControls.
        SpecialControlHandler.Add("g3_6_1_3_0_0_0_Sprite", Onxxx_g3_6_1_3_0_0_0_Sprite);
        SpecialControlHandler.Add("g3_6_1_3_0_0_1_Label", Onxxx_g3_6_1_3_0_0_1_Label);

        InitButtonHandler();
    }

    protected override void OnDestroy()
    {
        Release();
    }

    public long Skilltype { get { return m_SkillType; } }

    protected void InitButtonHandler()
    {
        // Binds a background click to OnClick_g3_6_0_BG, named by string.
        EventButtonAdder("g3_6_0_BG", "OnClick_g3_6_0_BG");
    }

    void OnClick_g3_6_0_BG()
    {
        // Closes this window by its game object name.
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        // Only the description table is rebuilt here. Both collections are cleared first, so row
        // indices restart at 0 and the Dictionary.Add calls below cannot meet a key left over from
        // an earlier build.
        if (gridBuilder != null && uigo.name == "g3_6_1_3_0_Table")
        {
            gridBuilder.ClearAndDestroy(this);
            m_DescList.Clear();
            m_DicNewLine.Clear();

            string _desc = string.Empty;
            string _ct = string.Empty;
            // The description column follows the same active/passive split as every other handler,
            // using m_SkillTID as the row.
            if (IsActiveSkill(m_SkillType))
            {
                _ct = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_DESC", m_SkillTID);
            }
            else
            {
                _ct = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", m_SkillTID);
            }

            // When no description is found, _desc stays empty; Split then yields a single empty
            // string, which the loop skips, so the table gets no rows.
            if (!string.IsNullOrEmpty(_ct))
            {
                ScriptNameType _tmpNameType = ScriptNameType.StringName;
                // With a commander found for m_ChampionUID, the text is built by MakeString for
                // that UID. Otherwise, the raw text is passed to CSUtilManager.RemoveInternalSTR
                // with "(" and ")" as delimiters.
                if (CSPlayer.Instance.GetCommander(m_ChampionUID) != null)
                {
                    //사령관.
                    _desc = StringManager.Instance.MakeString(_ct, null, 0, m_ChampionUID, out _tmpNameType);
                }
                else
                {
                    //내원.
                    _desc = CSUtilManager.RemoveInternalSTR(_ct, "(", ")");
                }

                // "{N}" markers become real line breaks, so the split below treats both the same
                // way.
                _desc = _desc.Replace ( "{N}", "\n" );
            }

            char[] _sepator = new char[] { '\n' };
            string[] _array = _desc.Split(_sepator);

            for (int i = 0; i < _array.Length; ++i)
            {
                if (string.IsNullOrEmpty(_array[i]))
                    continue;

                // "· " is removed before a lone "·" so that a bullet's trailing space goes with
                // it.
                if (_array[i].Contains("· "))
                {
                    _array[i] = _array[i].Replace("· ", string.Empty);
                }

                if (_array[i].Contains("·"))
                {
                    _array[i] = _array[i].Replace("·", string.Empty);
                }

                // A line containing a double space has every double space removed and is flagged
                // false, which the row sprite handler turns into alpha 0. Any other line is
                // flagged true (alpha 1). The key is m_DescList.Count before the Add, so it equals
                // this line's row index.
                if (_array[i].Contains("  "))
                {
                    _array[i] = _array[i].Replace("  ", string.Empty);
                    m_DicNewLine.Add(m_DescList.Count, false);
                }
                else
                {
                    m_DicNewLine.Add(m_DescList.Count, true);
                }

                m_DescList.Add(_array[i]);
            }

            // Carries the first line's leading colour tag onto later lines. Example: the first
            // line "[FFCC00]Heal" gives IndexOf 7 and the prefix "[FFCC00]". The first line
            // becomes "[FFCC00]Heal[-]", and a later line "x" becomes "[FFCC00]x". If the first
            // line has no ']', IndexOf returns -1 and the prefix is empty. A single line is left
            // untouched.
            if (m_DescList.Count > 1)
            {
                string _color = m_DescList[0];
                int _count = _color.IndexOf(']');
                string _center = _color.Substring(0, _count + 1);

                m_DescList[0] += "[-]";

                for (int i = 1; i < m_DescList.Count; ++i)
                {
                    m_DescList[i] = _center + m_DescList[i];
                }
            }

            // One row per line, keyed by index, so grid keys, list indices and dictionary keys all
            // agree.
            for (int i = 0; i < m_DescList.Count; ++i)
            {
                SortingData2 _data = new SortingData2();
                _data.KeyValue = i;
                gridBuilder.AddData(i, _data);
            }

            // 리포메이션.
            gridBuilder.ReMakeTable(this);
            UITable _table = uigo.GetComponent<UITable>();

            if (_table != null)
            {
                // Repositions before the bounds are measured, so the background height below
                // reflects the laid-out rows.
                _table.Reposition();
            }

            Transform _bg = GetUIGameObject("g3_6_1_0_BG");

            if (_bg != null)
            {
                UISprite _spr = _bg.GetComponent<UISprite>();

                if (_spr != null)
                {
                    // The background grows with the table. For example, a table 150 units tall
                    // gives a height of 200 + 150 = 350.
                    Bounds _size = NGUIMath.CalculateRelativeWidgetBounds(uigo.transform);
                    _spr.height = m_SpriteH + (int)_size.size.y;
                }
            }

            Transform _window = GetUIGameObject("g3_6_1_Window");
            // The window is positioned only after the background has been resized.
            TSingleton<CSUtilManager>.Instance.SetTooltipPosition(_window);
        }
    }

    string Onxxx_g3_6_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _name = string.Empty;

        // With a TID of 0 or below, every text handler here returns an empty string.
        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                _name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", m_SkillTID);
            }
            else
            {
                _name = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", m_SkillTID);
            }
        }

        return _name;
    }

    /// <summary>
    /// Builds "Lv. " followed by the integer level column of the matching table.
    /// </summary>
    string Onxxx_g3_6_1_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _lv = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                _lv = "Lv. " + CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_LV", m_SkillTID);
            }
            else
            {
                _lv = "Lv. " + CSVDataParser.Instance.GetCSVIntData("Skill_Passive", "PSK_LV", m_SkillTID);
            }
        }

        return _lv;
    }

    string Onxxx_g3_6_1_2_1_5_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // ImageName marks the returned string as a sprite name rather than display text.
        resultType = ScriptNameType.ImageName;
        string _name = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                _name = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", m_SkillTID);
            }
            else
            {
                _name = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", m_SkillTID);
            }
        }

        return _name;
    }

    string Onxxx_g3_6_1_2_1_6_UseType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _name = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                // Active types below 4 (including 0 and negatives) get CSG3_6__1, and types 4 and
                // 5 get CSG3_6__2. Passive types (6 and up) get CSG3_6__3.
                if (m_SkillType < 4)
                {
                    _name = CSUtils.GetLocalString("CSG3_6__1");
                }
                else if (m_SkillType < 6)
                {
                    _name = CSUtils.GetLocalString("CSG3_6__2");
                }
            }
            else
            {
                _name = CSUtils.GetLocalString("CSG3_6__3");
            }
        }

        return _name;
    }

    string Onxxx_g3_6_1_2_1_7_SkillType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _name = string.Empty;

        if (m_SkillTID > 0)
        {
            // Uses the same bands as the use-type label, but types 6 and above return an empty
            // string.
            if (m_SkillType < 4)
            {
                _name = CSUtils.GetLocalString("CSG3_6__4");
            }
            else if (m_SkillType < 6)
            {
                _name = CSUtils.GetLocalString("CSG3_6__5");
            }
        }

        return _name;
    }

    string Onxxx_g3_6_1_2_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_6__6");
    }

    string Onxxx_g3_6_1_2_1_8_0_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _value = string.Empty;

        // Cost, use count and distance apply only to active skills; for passive skills these value
        // labels stay empty.
        if (m_SkillTID <= 0)
            return _value;

        if (!IsActiveSkill(m_SkillType))
            return _value;

        _value = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", m_SkillTID).ToString();

        return _value;
    }

    string Onxxx_g3_6_1_2_1_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_6__7");
    }

    string Onxxx_g3_6_1_2_1_8_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _value = string.Empty;

        if (m_SkillTID <= 0)
            return _value;

        if (!IsActiveSkill(m_SkillType))
            return _value;

        long _useBact = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_USE_BACT", m_SkillTID);

        // A negative ASK_USE_BACT shows the localized text CSG3_6__27 instead of a number. For
        // example, -1 gives CSG3_6__27, while 3 gives "3" and 0 gives "0".
        if (_useBact < 0)
        {
            _value = CSUtils.GetLocalString("CSG3_6__27");
        }
        else
        {
            _value = _useBact.ToString();
        }

        return _value;
    }

    string Onxxx_g3_6_1_2_1_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_6__8");
    }

    string Onxxx_g3_6_1_2_1_8_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _value = string.Empty;

        if (m_SkillTID <= 0)
            return _value;

        if (!IsActiveSkill(m_SkillType))
            return _value;

        // Appends the localized unit suffix CSG3_6__9 to the integer distance.
        _value = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_MAX_DIST", m_SkillTID).ToString() + CSUtils.GetLocalString("CSG3_6__9");

        return _value;
    }

    string Onxxx_g3_6_1_2_1_4_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _value = string.Empty;

        // There is no TID check here: the row title depends only on whether the type is active.
        if (IsActiveSkill(m_SkillType))
        {
            _value = CSUtils.GetLocalString("CSG3_6__10");
        }
        else
        {
            _value = CSUtils.GetLocalString("CSG3_6__11");
        }

        return _value;
    }

    /// <summary>
    /// <para>적용 범위. </para>
    /// </summary>
    private string Onxxx_g3_6_1_2_1_8_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _value = string.Empty;

        if (m_SkillTID > 0)
        {
            if (IsActiveSkill(m_SkillType))
            {
                long _range = CSVDataParser.Instance.GetIntData("Skill_Active", "ASK_RANGETYPE", m_SkillTID);

                // The colour comes from integer division. A range of 1 or 10–19 opens "[4BACC6]",
                // and 20–39 opens "[C0504D]" (for example, 33 / 20 = 1). Any other value opens no
                // colour tag.
                if (_range == 1 || (_range / 10) == 1)
                {
                    _value = "[4BACC6]";
                }
                else if ((_range / 20) == 1)
                {
                    _value = "[C0504D]";
                }

                // Text by range: 20–22 map to CSG3_6__15..17, 23 appends "??", 30–33 map to
                // CSG3_6__18..21, and 10, 11 and 1 map to CSG3_6__13, __14 and __12. Any other
                // value adds no text. Example: 21 gives "[C0504D]" + CSG3_6__16 + "[-]", while 12
                // gives "[4BACC6][-]".
                if (_range >= 20 && _range <= 23)
                {
                    switch (_range - 20)
                    {
                        case 0:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__15");
                                break;
                            }
                        case 1:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__16");
                                break;
                            }
                        case 2:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__17");
                                break;
                            }
                        case 3:
                            {
                                _value += "??";
                                break;
                            }
                    }
                }
                else if (_range >= 30 && _range <= 33)
                {
                    switch (_range - 30)
                    {
                        case 0:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__18");
                                break;
                            }
                        case 1:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__19");
                                break;
                            }
                        case 2:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__20");
                                break;
                            }
                        case 3:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__21");
                                break;
                            }
                    }
                }
                else
                {
                    if (_range == 10)
                    {
                        _value += CSUtils.GetLocalString("CSG3_6__13");
                    }
                    else if (_range == 11)
                    {
                        _value += CSUtils.GetLocalString("CSG3_6__14");
                    }
                    else if (_range == 1)
                    {
                        _value += CSUtils.GetLocalString("CSG3_6__12");
                    }
                }

                // The closing tag is appended for every active skill, whichever branch ran above.
                _value += "[-]";
            }
            else
            {
                // Passive skills get no colour tags. PSK_TARGET values 0–4 map to CSG3_6__22..26,
                // and any other value leaves the text empty.
                long _apply = CSVDataParser.Instance.GetIntData("Skill_Passive", "PSK_TARGET", m_SkillTID);

                if (_apply >= 0 && _apply <= 4)
                {
                    switch (_apply)
                    {
                        case 0:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__22");
                                break;
                            }
                        case 1:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__23");
                                break;
                            }
                        case 2:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__24");
                                break;
                            }
                        case 3:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__25");
                                break;
                            }
                        case 4:
                            {
                                _value += CSUtils.GetLocalString("CSG3_6__26");
                                break;
                            }
                    }
                }
            }
        }

        return _value;
    }

    string Onxxx_ActiveDetail(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns no text; the handler only toggles the control's visibility.
        resultType = ScriptNameType.None;
        if (IsActiveSkill(m_SkillType))
        {
            cgo.SetActive(true);
        }
        else
        {
            cgo.SetActive(false);
        }
        return null;
    }

    string Onxxx_PassiveDetail(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (IsActiveSkill(m_SkillType))
        {
            // Active skills drop this block 60 units, and passive skills keep it at the origin.
            cgo.transform.localPosition = new Vector3(0, -60, 0);
        }
        else
        {
            cgo.transform.localPosition = new Vector3(0, 0, 0);
        }
        return null;
    }

    string Onxxx_BottomUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // Uses the same offsets as the passive detail block, so both stay aligned.
        if (IsActiveSkill(m_SkillType))
        {
            cgo.transform.localPosition = new Vector3(0, -60, 0);
        }
        else
        {
            cgo.transform.localPosition = new Vector3(0, 0, 0);
        }
        return null;
    }

    string Onxxx_g3_6_1_3_0_0_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // Both checks must pass; a key outside the built lines leaves the sprite's alpha as it
        // was.
        if (m_DescList.Count > keyValue && m_DicNewLine.ContainsKey(keyValue))
        {
            if (m_DicNewLine[keyValue])
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
            }
        }

        return string.Empty;
    }

    string Onxxx_g3_6_1_3_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string _desc = string.Empty;

        // A key past the built lines yields an empty label; otherwise the key is used directly as
        // the list index.
        if (m_DescList.Count > keyValue)
        {
            _desc = m_DescList[(int)keyValue];
        }

        return _desc;
    }

    public void OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE a_Type)
    {
        Transform _window = GetUIGameObject("g3_6_1_Window");

        // Window types not listed below leave the current position unchanged.
        if (_window != null)
        {
            if (a_Type == CSEnum.COMMANDER.WINDOW_INFO_TYPE.NONE)
            {
                _window.localPosition = Vector3.zero;
            }
            else if (a_Type == CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_LEFT)
            {
                _window.localPosition = new Vector3(-66, -53, 0);
            }
            else if (a_Type == CSEnum.COMMANDER.WINDOW_INFO_TYPE.SQUAD_RIGHT)
            {
                _window.localPosition = new Vector3(66, -53, 0);
            }
            else if (a_Type == CSEnum.COMMANDER.WINDOW_INFO_TYPE.USER_INFO)
            {
                _window.localPosition = new Vector3(-10, 70, 0);
            }
            else if (a_Type == CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER)
            {
                _window.localPosition = new Vector3(-104, -135, 0);
            }
        }
    }

    bool IsActiveSkill(long a_SkillIndex)
    {
        bool _Active = false;

        // Types below 6 count as active, including 0 (INITTYPE.ShowTID) and negative values; 6 and
        // above are passive.
        if (a_SkillIndex < 6)
        {
            _Active = true;
        }

        return _Active;
    }

    public void InitUI(long cmdUID, long skillTID, long skillType)
    {
        // The fields must be set before the two calls below, because the refreshed handlers and
        // UpdateGridControls read them.
        m_ChampionUID = cmdUID;
        m_SkillTID = skillTID;
        m_SkillType = skillType;

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_6", UIMessage.UI_UPDATE, 0, 0, "g3_6");
        // The refresh targets the table name that UpdateGridControls checks for, which rebuilds
        // the description rows.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_6", "g3_6_1_3_0_Table", 0);
    }

    long m_ChampionUID = 0;
    long m_SkillTID = 0;
    long m_SkillType = 0;
    /// <summary>
    /// Base background height; UpdateGridControls adds the measured table height to it.
    /// </summary>
    int m_SpriteH = 200;
    /// <summary>
    /// Description lines in row order; the row label handler reads them by index.
    /// </summary>
    List<string> m_DescList = new List<string>();
    /// <summary>
    /// Flag per row index; true shows the row sprite (alpha 1) and false hides it (alpha 0).
    /// </summary>
    Dictionary<long, bool> m_DicNewLine = new Dictionary<long, bool>();
}
