/*
 * Supplies per-widget handlers for the battle UI: each takes a target GameObject and a key value,
 * sets the out resultType, and either returns a string for that widget or changes the widget
 * directly and returns empty. The name handler colours a commander's name, taken straight from
 * CSCMDBasicInfo in PVP and otherwise from a cache that SetConvertCMDName fills. That cache
 * numbers commanders that share a template ID. GetConvertCMDName builds it on first use, so
 * m_DicConvertCMDName and m_DicSaveCMDNameUID are state shared by those two methods. The other
 * handlers drive grade stars, enchant and tactics-slot icons, reinforcement slots and the
 * tactics-card button from battle-object data, player data and the player's AID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra.PlayerData;

public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Builds the coloured name text for a commander label whose UID is keyValue, and sets the
    /// label's outline effect on cgo to match. The result is the colour code, the name and
    /// LBL_COLOR_HEX_QUIT joined in that order.
    /// </summary>
    private string Onxxx_8201_2_3_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // StringName pairs the returned text with this label, unlike the icon handlers, which
        // report ImageName.
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        string cmdName = string.Empty;
        // In PVP the plain name from CSCMDBasicInfo is used. Otherwise GetConvertCMDName supplies
        // the name with a number when several commanders share a template, and an empty string
        // when the UID is not in the cache.
        if (CSBattleObjectMgr.Instance.IsPVP() == true)
            cmdName = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
        else
            cmdName = GetConvertCMDName(keyValue);

        string cmdGrade = string.Empty;
        cmdGrade = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
        // The normal grade colour is cleared here so that normal-grade names fall into the black,
        // no-outline branch below instead of keeping their own colour.
        if (cmdGrade == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)
            cmdGrade = string.Empty;

        // GetComponent is used without a null check, so cgo must carry a UILabel or the
        // effectStyle assignments below fail.
        UILabel cgomainLabel = cgo.GetComponent<UILabel>();
        // Graded commanders get their grade colour plus an outline. For example, a colour that is
        // neither empty nor the normal code gives colour + name + quit code with Effect.Outline.
        if (string.IsNullOrEmpty(cmdGrade) == false)
        {
            sb.Append(cmdGrade);
            sb.Append(cmdName);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            cgomainLabel.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            // Normal-grade or uncoloured names are wrapped in the base black code instead, and any
            // outline left from an earlier grade is removed by setting Effect.None.
            sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);
            sb.Append(cmdName);
            sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            cgomainLabel.effectStyle = UILabel.Effect.None;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns the cached display name for a commander UID, or an empty string for UIDs of zero or
    /// below and for UIDs that are missing from the cache.
    /// </summary>
    public string GetConvertCMDName(long a_CMDUID)
    {
        string sReturn = string.Empty;
        if (a_CMDUID > 0)
        {
            // The cache is rebuilt only while it is null or empty. Once it is filled it is reused
            // until SetConvertCMDName runs again, so commanders added to the battle later are
            // found only after a rebuild.
            if (m_DicConvertCMDName == null || m_DicConvertCMDName.Count == 0)
                SetConvertCMDName();
            // The null check stays because this line is also reached when a_CMDUID is valid but
            // the cache was filled earlier, without the rebuild above.
            if (m_DicConvertCMDName != null && m_DicConvertCMDName.ContainsKey(a_CMDUID) == true)
                sReturn = m_DicConvertCMDName[a_CMDUID];
        }
        return sReturn;
    }

    /// <summary>
    /// Rebuilds both caches from the current battle object list. Commander UIDs are first grouped
    /// by template ID. Each UID is then mapped to its template name, with a 1-based suffix added
    /// when its template has more than one UID.
    /// </summary>
    public void SetConvertCMDName()
    {
        // Both dictionaries are cleared or created before filling, so a rebuild drops names of
        // UIDs that are no longer in the battle list.
        if (m_DicSaveCMDNameUID != null)
            m_DicSaveCMDNameUID.Clear();
        else
            m_DicSaveCMDNameUID = new Dictionary<long, List<long>>();

        if (m_DicConvertCMDName != null)
            m_DicConvertCMDName.Clear();
        else
            m_DicConvertCMDName = new Dictionary<long, string>();

        // The order of this list sets the numbering. The first UID found for a template gets
        // suffix 1, the second gets 2, and so on.
        List<long> allcmdList = CSBattleObjectMgr.Instance.m_Battledata.GetBattleObjectList(false);
        for (int i = 0; i < allcmdList.Count; i++)
        {
            // Grouping is by template ID, so two commanders of the same kind land in one list even
            // though their UIDs differ.
            long tid = CSCMDBasicInfo.Instance.GetCMDTID(allcmdList[i]);
            if (m_DicSaveCMDNameUID != null)
            {
                // A UID that repeats in the battle list is added once only, which keeps the
                // suffixes free of gaps.
                if (m_DicSaveCMDNameUID.ContainsKey(tid) == true)
                {
                    if (m_DicSaveCMDNameUID[tid].Contains(allcmdList[i]) == false)
                        m_DicSaveCMDNameUID[tid].Add(allcmdList[i]);
                }
                else
                {
                    // Every list is created holding one UID, so no list in m_DicSaveCMDNameUID is
                    // ever empty. The uidList[0] read further down relies on this.
                    List<long> newUidList = new List<long>();
                    newUidList.Add(allcmdList[i]);
                    m_DicSaveCMDNameUID.Add(tid, newUidList);
                }
            }
        }

        if (m_DicSaveCMDNameUID != null)
        {
            // Enumeration order of the dictionary decides only which template is handled first.
            // Numbers are counted within each template's own list, so that order does not change
            // them.
            Dictionary<long, List<long>>.Enumerator Coll_Dic = m_DicSaveCMDNameUID.GetEnumerator();
            while (Coll_Dic.MoveNext())
            {
                List<long> uidList = Coll_Dic.Current.Value;
                if (uidList != null)
                {
                    long tid = Coll_Dic.Current.Key;
                    // The name is looked up once per template and shared by every UID in the
                    // group.
                    string cmdName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(tid);

                    // Example: UIDs 101 and 102 share template 7 named "Guard", and UID 103 alone
                    // has template 8 named "Scout". The result maps 101 to "Guard1", 102 to
                    // "Guard2" and 103 to "Scout".
                    if (uidList.Count > 1)
                    {
                        StringBuilder str = new StringBuilder();
                        for (int i = 0; i < uidList.Count; i++)
                        {
                            // The ContainsKey check keeps a UID that is already mapped from
                            // throwing on Add. The counter i still advances, so the numbers stay
                            // tied to list position.
                            if (m_DicConvertCMDName.ContainsKey(uidList[i]) == false)
                            {
                                // Length is reset before Capacity. Setting Capacity below the
                                // current Length would throw.
                                str.Length = 0;
                                str.Capacity = 0;
                                str.Append(cmdName);
                                // The suffix is i + 1, so numbering starts at 1 rather than 0.
                                str.Append((i + 1).ToString());
                                m_DicConvertCMDName.Add(uidList[i], str.ToString());
                            }
                        }
                    }
                    else
                    {
                        // A single-member group keeps the bare template name with no suffix.
                        if (m_DicConvertCMDName.ContainsKey(uidList[0]) == false)
                        {
                            m_DicConvertCMDName.Add(uidList[0], cmdName);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the grade background sprite on each grid child whose key is in a_CMDID. Entries are
    /// skipped silently when no child is found, when the toggle's object has no UISprite, when no
    /// commander is found, or when the commander's grade is 0.
    /// </summary>
    private void OnUpdateCMDGradeBG(List<long> a_CMDID, NGUIGridBuilder a_GridBuilder)
    {
        for (int i = 0; i < a_CMDID.Count; i++)
        {
            GameObject obj = a_GridBuilder.GetChildByKeyValue(a_CMDID[i]);
            if (obj != null)
            {
                // The UISprite is read from the same GameObject as the first UIToggle under the
                // child, so the background swapped here is the toggle's own sprite.
                UIToggle cToggle = obj.GetComponentInChildren<UIToggle>();
                UISprite csprite = cToggle.gameObject.GetComponent<UISprite>();
                if (csprite != null)
                {
                    LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_CMDID[i]);
                    if (cmd != null)
                    {
                        long cmdGrade = 0;
                        // The grade comes from the player's commander data through
                        // ObjectInfo.Item_Grade, not from battle data, and 0 is read as "no grade"
                        // just below.
                        cmd.GetData((int)ObjectInfo.Item_Grade, out cmdGrade);
                        if (cmdGrade != 0)
                        {
                            string spriteName = UIHelper.GetCMDGradeSpriteName((int)cmdGrade);
                            // An empty sprite name from UIHelper leaves the sprite's current look
                            // unchanged.
                            if (spriteName != string.Empty)
                            {
                                // The atlas is assigned before spriteName, because NGUI resolves a
                                // sprite name against the sprite's current atlas.
                                csprite.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas(spriteName);
                                csprite.spriteName = spriteName;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the UIGrid on cgo with grade sprites for the commander keyValue, using its current
    /// grade and awakening. When keyValue is zero or below, the grid's sprites are removed. When
    /// cgo has no UIGrid and keyValue is positive, nothing happens.
    /// </summary>
    private string Onxxx_8201_2_2_2_11_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            UIGrid grid = cgo.GetComponent<UIGrid>();
            if (grid != null)
            {
                long postGrade, awakening;
                postGrade = 0; awakening = 0;
                // The current grade is passed twice to SetGradeSprite, in the second and third
                // arguments. The awakening value goes in as the fourth.
                postGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
                // cellWidth is set before the sprites are made and repositionNow after, so the
                // grid lays out the new sprites with this spacing.
                grid.cellWidth = 8.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, postGrade, postGrade, awakening, new Vector2(10.0f, 10.0f), 16, 8);
                grid.repositionNow = true;
            }
        }
        else
        {
            // Clearing the sprites here keeps a reused grid from showing stars of the commander it
            // displayed before.
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }
        return string.Empty;
    }

    /// <summary>
    /// Performs the same steps as Onxxx_8201_2_2_2_11_Grade, with the same sizes and spacing, for
    /// the widget bound to this handler.
    /// </summary>
    private string Onxxx_8201_2_3_2_11_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            UIGrid grid = cgo.GetComponent<UIGrid>();
            if (grid != null)
            {
                long postGrade, awakening;
                postGrade = 0; awakening = 0;
                postGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(keyValue);
                awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
                grid.cellWidth = 8.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, postGrade, postGrade, awakening, new Vector2(10.0f, 10.0f), 16, 8);
                grid.repositionNow = true;
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the enchant icon name for the player's commander keyValue. An empty name comes back
    /// when keyValue is zero or below, when no commander is found, or when no enchant is set.
    /// </summary>
    private string Onxxx_8201_2_2_2_12_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconName = string.Empty;
        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
            if (cmd != null)
            {
                long enchantTID = 0;
                cmd.GetData((int)ObjectInfo.Item_Enchant, out enchantTID);
                // Enchant TIDs of zero or below mean no enchant. In that case the icon name stays
                // empty and the sprite on cgo is made transparent.
                if (enchantTID > 0)
                {
                    iconName = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(enchantTID);
                }
                else
                {
                    // This is the only branch here that changes alpha, so a widget hidden for one
                    // commander is not made visible again by this method when a later commander
                    // has an enchant.
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
                }
            }
        }
        return iconName;
    }

    /// <summary>
    /// Shows cgo when tactics slot 0 of the battle object keyValue is flagged visible, and hides it
    /// otherwise. It returns an empty string with ScriptNameType.None, because the work is done on
    /// the widget itself.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_0_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        // Alpha is cleared first, so every failed check below ends with cgo hidden. These checks
        // are a key of zero or below, no battle object, no slot object, or a flag other than 1.
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(0);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    // Only a flag of exactly 1 shows the widget. A 0, or any other value, leaves
                    // it hidden.
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Works like the slot 0 handler above, but checks tactics slot 1.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_1_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(1);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Works like the slot 0 handler above, but checks tactics slot 2.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_2_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(2);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the item icon name for the skill in tactics slot 0 of the battle object keyValue. It
    /// returns empty when the key is zero or below, or when the object or the slot is missing.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(0);
                if (tacticsObj != null)
                {
                    // The skill's template ID is read from the slot object's battle variables, and
                    // the icon is then taken from the item table by that TID. Tactics skills
                    // therefore share icon lookup with items.
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the icon for tactics slot 1 in the same way as the slot 0 handler.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(1);
                if (tacticsObj != null)
                {
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the icon for tactics slot 2 in the same way as the slot 0 handler.
    /// </summary>
    private string Onxxx_8201_2_2_2_16_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(2);
                if (tacticsObj != null)
                {
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Does the same slot 0 visibility check as Onxxx_8201_2_2_2_16_0_Tactics, for the widget bound
    /// to this handler.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_0_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(0);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Does the same slot 1 visibility check as Onxxx_8201_2_2_2_16_1_Tactics.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_1_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(1);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Does the same slot 2 visibility check as Onxxx_8201_2_2_2_16_2_Tactics.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_2_Tactics(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string tacticsIcon = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(2);
                if (tacticsObj != null)
                {
                    long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                    if (SKILL_VISIBLE == 1)
                    {
                        TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                    }
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the slot 0 skill icon in the same way as Onxxx_8201_2_2_2_16_0_1_Icon.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(0);
                if (tacticsObj != null)
                {
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the slot 1 skill icon in the same way as Onxxx_8201_2_2_2_16_1_1_Icon.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(1);
                if (tacticsObj != null)
                {
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Returns the slot 2 skill icon in the same way as Onxxx_8201_2_2_2_16_2_1_Icon.
    /// </summary>
    private string Onxxx_8201_2_3_2_16_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string tacticsIcon = string.Empty;
        if (keyValue > 0)
        {
            CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
            if (battleObj != null)
            {
                CSTactObject tacticsObj = battleObj.GetTactics(2);
                if (tacticsObj != null)
                {
                    long SKILL_TID = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_TID);
                    tacticsIcon = CSItemBasicInfo.Instance.GetItemIconName_TID(SKILL_TID);
                }
            }
        }
        return tacticsIcon;
    }

    /// <summary>
    /// Ignores keyValue and returns the image path from GetReinforcementPath for slot value 10 with
    /// the flag true. The 3_1_1 icon handlers pass true, and the 3_2_1 handlers further down pass
    /// false.
    /// </summary>
    private string Onxxx_8201_3_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(10, true);
    }

    /// <summary>
    /// Returns the path for slot value 11 with the flag true.
    /// </summary>
    private string Onxxx_8201_3_1_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(11, true);
    }

    /// <summary>
    /// Returns the path for slot value 12 with the flag true.
    /// </summary>
    private string Onxxx_8201_3_1_1_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(12, true);
    }

    /// <summary>
    /// Turns off the slot 10 background when the local player is the left AID and
    /// GetReinforcement(10, true) finds no object. In every other case cgo is left untouched.
    /// </summary>
    private string Onxxx_8201_3_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            // The check only acts when the local player's AID equals the left AID, so for a
            // right-side player this handler changes nothing.
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(10, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the same left-side check as the slot 10 background handler, for slot value 11.
    /// </summary>
    private string Onxxx_8201_3_1_1_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(11, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the same left-side check as the slot 10 background handler, for slot value 12.
    /// </summary>
    private string Onxxx_8201_3_1_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(12, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Sets the mask on cgo for slot 10. Alpha is 0 when the left-side local player has a
    /// reinforcement there and 1 otherwise.
    /// </summary>
    private string Onxxx_8201_3_1_1_1_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            // hasReinforce starts false, so a local player who is not the left AID skips the
            // lookup and gets alpha 1, showing the mask.
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(10, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        // Unlike the background handlers, both outcomes set alpha here, so the mask is correct on
        // every refresh.
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the same mask rule as the slot 10 handler, for slot value 11.
    /// </summary>
    private string Onxxx_8201_3_1_1_2_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(11, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the same mask rule as the slot 10 handler, for slot value 12.
    /// </summary>
    private string Onxxx_8201_3_1_1_3_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
            {
                CSBattleObject obj = GetReinforcement(12, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the path from GetReinforcementPath for slot value 10 with the flag false.
    /// </summary>
    private string Onxxx_8201_3_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(10, false);
    }

    /// <summary>
    /// Returns the path for slot value 11 with the flag false.
    /// </summary>
    private string Onxxx_8201_3_2_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(11, false);
    }

    /// <summary>
    /// Returns the path for slot value 12 with the flag false.
    /// </summary>
    private string Onxxx_8201_3_2_1_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return GetReinforcementPath(12, false);
    }

    /// <summary>
    /// Mirrors the left-side background handler, but acts only when the local player is the right
    /// AID. It still calls GetReinforcement with the flag true.
    /// </summary>
    private string Onxxx_8201_3_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            // A left-side local player makes this handler a no-op.
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(10, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the right-side background check for slot value 11.
    /// </summary>
    private string Onxxx_8201_3_2_1_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(11, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Does the right-side background check for slot value 12.
    /// </summary>
    private string Onxxx_8201_3_2_1_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(12, true);
                if (obj == null)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies the mask rule to the right side. Alpha is 0 when the right-side local player has a
    /// slot 10 reinforcement, and 1 in all other cases, including when the local player is on the
    /// left.
    /// </summary>
    private string Onxxx_8201_3_2_1_1_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(10, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies the right-side mask rule for slot value 11.
    /// </summary>
    private string Onxxx_8201_3_2_1_2_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(11, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies the right-side mask rule for slot value 12.
    /// </summary>
    private string Onxxx_8201_3_2_1_3_2_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        bool hasReinforce = false;
        {
            if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
            {
                CSBattleObject obj = GetReinforcement(12, true);
                if (obj != null)
                {
                    hasReinforce = true;
                }
            }
        }
        if (hasReinforce)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the CAE_ICON column of the AE_Commander CSV row keyValue as the icon name. It also
    /// binds the OnPressHelpBuff press handler on cgo to this manager. When keyValue is zero or
    /// below it returns empty and leaves the events alone.
    /// </summary>
    private string Onxxx_8201_1_2_5_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconName = string.Empty;
        if (keyValue > 0)
        {
            iconName = CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", keyValue);

            // Existing tooltip events on cgo are deleted before the add, so each refresh registers
            // the press handler on a cleared object.
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressHelpBuff", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
        }
        return iconName;
    }

    /// <summary>
    /// Does the same icon lookup and tooltip binding as Onxxx_8201_1_2_5_0_1_Icon.
    /// </summary>
    private string Onxxx_8201_1_3_5_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string iconName = string.Empty;
        if (keyValue > 0)
        {
            iconName = CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", keyValue);
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressHelpBuff", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
        }
        return iconName;
    }

    #region 전술카드 출격가능여부만 마스크 처리합니다
    /// <summary>
    /// Shows the tactics-card group only when the left AID is positive and the player's TACTICSCARD
    /// data has a DECK_TID above zero. Otherwise cgo gets alpha 0.
    /// </summary>
    private string Onxxx_8201_3_1_2_TacticsGroup(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string iconName = string.Empty;
        long myAID = CSBattleObjectMgr.Instance.GetLeftAID();
        if (myAID <= 0)
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        else
        {
            // The deck comes from the local player's own data, not from the battle objects.
            long DECK_TID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData((int)sgGamePlayer.TACTICSCARD, (int)ObjectInfo.DECK_TID);
            if (DECK_TID > 0)
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
            else
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
        }
        return iconName;
    }
    
    /// <summary>
    /// Chooses the texture key for the tactics-card button and sets its collider and toggle to
    /// match. The key starts as "UI_1905" and becomes "UI_1906" only in one case. When the left AID
    /// is zero or below, "UI_1905" is returned and cgo is not touched.
    /// </summary>
    private string Onxxx_8201_3_1_2_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string texKey = string.Empty;
        texKey = "UI_1905";
        long myAID = CSBattleObjectMgr.Instance.GetLeftAID();
        if (myAID > 0)
        {
            // The button follows tactics slot 0 of the left AID. Without a slot object, the
            // collider is disabled and cgo is toggled off.
            CSTactObject tacticsObj = CSBattleObjectMgr.Instance.GetTactObject(myAID, 0);
            if (tacticsObj != null)
            {
                long SKILL_VISIBLE = tacticsObj.GetVarValue((long)ObjectInfo.BATTLE_SKILL_VISIBLE);
                long curturn = CSBattleObjectMgr.Instance.CurbattleTurn;
                // Before turn 5 the button stays inactive whatever the flag says. For example, at
                // turn 4 the result is "UI_1905" with the collider off.
                if (curturn >= 5)
                {
                    // From turn 5 on, a visibility flag of 0 switches the key and enables the
                    // collider, so turn 6 with flag 0 gives "UI_1906" with the collider on.
                    if (SKILL_VISIBLE == 0)
                    {
                        texKey = "UI_1906";
                        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
                    }
                    else
                    {
                        // A nonzero flag from turn 5 on gives the same inactive state as an early
                        // turn: collider off, toggled off, key "UI_1905".
                        TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
                        TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                    }
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
                    TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
                }
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
                TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0.0f, 0.0f);
            }
        }
        return texKey;
    }
    #endregion
}
