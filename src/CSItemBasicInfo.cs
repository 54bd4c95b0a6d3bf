/*
 * Answers item questions for the UI by reading rows of the CSV tables through CSVDataParser and
 * reading live item components through CSPlayer, then turning the results into categories, colors,
 * labels, stat text, costs and drop previews. Most lookups come in pairs: a UID method resolves
 * the owned item to its TID with GetItemTID and forwards to a TID method that reads the Item
 * table, so a non-positive or unknown id falls through to 0 or an empty string rather than an
 * error. Stat text is built by walking the ItemPlusProperty keys and reading the Item column each
 * one names. When an enchant level applies, the value is scaled by GetStrengthenRateValue, and
 * percent stats are then converted through IsItemAbilityVariablePercent and GetItemAbilityValue.
 * The cost_ region holds the strengthening and improvement cost formulas. GetDropItemList turns
 * one ItemDrop row into DropItem entries, which the icon helpers at the end map to sprite names.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

/// <summary>
/// Keeps no per-item state: every method reads the tables or the player's items again on each call,
/// so results follow table and inventory changes without any refresh step.
/// </summary>
public class CSItemBasicInfo
{
    private bool IsInit = false;

    private static CSItemBasicInfo instance;
    /// <summary>
    /// Creates the shared instance on the first read and returns that same object on every later
    /// read. Methods inside the class also reach it through Instance, for example
    /// GetItemPlusTypeTID and GetItemPlusMaxValue.
    /// </summary>
    public static CSItemBasicInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSItemBasicInfo();
            }
            return instance;
        }
    }


    //생성된 아이템의 기본 능력치를 담을 곳
    static Dictionary<string, int> sv;

    //생성된 아이템의 곱연산 능력치를 담을 곳
    static Dictionary<string, int> sw;

    //생성된 아이템의 합연산 능력치를 담을 곳
    static Dictionary<string, int> sx;

    //아이템 등급 청록
    public Color m_ItemColorOfGeneral = new Color(0.7529412f, 0.69411767f, 0.5647059f);          // 일반(근성), (회색)
    //아이템 등급 녹색(명료) Color(0.36862746f, 0.65882355f, 0.30980393f, 1.0f), 
    public Color m_ItemColorOfQuality = new Color(0.36862746f, 0.65882355f, 0.30980393f);           // 품질(명료), (녹색)
    //아이템 등급 파랑(경건) Color(0.21568628f, 0.49411765f, 0.91764706f, 1.0f), 콘솔340, 100%, 36%
    public Color m_ItemColorOfNamed = new Color(0.21568628f, 0.49411765f, 0.91764706f);             // 전설(경건)
    //아이템 등급 노랑(숙련) Color(0.972549f, 0.7019608f, 0.22745098f, 1.0f),
    public Color m_ItemColorOfRare = new Color(0.972549f, 0.7019608f, 0.22745098f);             // 희귀(숙련)
    //아이템 등급 빨강(복종) Color(0.8784314f, 0.1882353f, 0.23921569f, 1.0f),
    public Color m_ItemColorOfLegend = new Color(0.8784314f, 0.1882353f, 0.23921569f);            // 영웅(부지)
    //아이템 등급 보라(혼돈) Color(0.6901961f, 0.35686275f, 0.91764706f, 1.0f),
    public Color m_ItemColorOfSet = new Color(0.6901961f, 0.35686275f, 0.91764706f);              // 세트(혼돈)
    //아이템 등급 핑크(가호) Color(1f, 0.15686275f, 0.74509805f, 1.0f),
    public Color m_ItemColorOfMix = new Color(1f, 0.15686275f, 0.74509805f);               // 전승(가호)

    //아이템 등급 청록
    public string m_ItemHexColorOfGeneral = "{C C0B190FF}";          // 일반(근성), (회색)
    //아이템 등급 녹색(명료) Color(0.36862746f, 0.65882355f, 0.30980393f, 1.0f), 
    public string m_ItemHexColorOfQuality = "{C 5EA84FFF}";          // 품질(명료), (녹색)
    //아이템 등급 파랑(경건) Color(0.21568628f, 0.49411765f, 0.91764706f, 1.0f), 콘솔340, 100%, 36%
    public string m_ItemHexColorOfNamed = "{C 377EEAFF}";            // 전설(경건)
    //아이템 등급 노랑(숙련) Color(0.972549f, 0.7019608f, 0.22745098f, 1.0f),
    public string m_ItemHexColorOfRare = "{C F8B33AFF}";             // 희귀(숙련)
    //아이템 등급 빨강(복종) Color(0.8784314f, 0.1882353f, 0.23921569f, 1.0f),
    public string m_ItemHexColorOfLegend = "{C E0303DFF}";           // 영웅(부지)
    //아이템 등급 보라(혼돈) Color(0.6901961f, 0.35686275f, 0.91764706f, 1.0f),
    public string m_ItemHexColorOfSet = "{C B05BEAFF}";              // 세트(혼돈)
    //아이템 등급 핑크(가호) Color(1f, 0.15686275f, 0.74509805f, 1.0f),
    public string m_ItemHexColorOfMix = "{C FF28BEFF}";              // 전승(가호)


    //아이템 등급 청록
    public string m_ItemHexColorOfGeneralByhtml = "<color=#c0b190ff>";          // 일반(근성), (회색)
    //아이템 등급 녹색(명료) Color(0.36862746f, 0.65882355f, 0.30980393f, 1.0f), 
    public string m_ItemHexColorOfQualityByhtml = "<color=#5ea84fff>";          // 품질(명료), (녹색)
    //아이템 등급 파랑(경건) Color(0.21568628f, 0.49411765f, 0.91764706f, 1.0f), 콘솔340, 100%, 36%
    public string m_ItemHexColorOfNamedByhtml = "<color=#377eeaff>";            // 전설(경건)
    //아이템 등급 노랑(숙련) Color(0.972549f, 0.7019608f, 0.22745098f, 1.0f),
    public string m_ItemHexColorOfRareByhtml = "<color=#f8b33aff>";             // 희귀(숙련)
    //아이템 등급 빨강(복종) Color(0.8784314f, 0.1882353f, 0.23921569f, 1.0f),
    public string m_ItemHexColorOfLegendByhtml = "<color=#e0303dff>";           // 영웅(부지)
    //아이템 등급 보라(혼돈) Color(0.6901961f, 0.35686275f, 0.91764706f, 1.0f),
    public string m_ItemHexColorOfSetByhtml = "<color=#b05beaff>";              // 세트(혼돈)
    //아이템 등급 핑크(가호) Color(1f, 0.15686275f, 0.74509805f, 1.0f),
    public string m_ItemHexColorOfMixByhtml = "<color=#ff28beff>";              // 전승(가호)


    /// <summary>
    /// Buckets the grade by tens: up to 10 is general, 11–20 quality, 21–30 named, 31–40 rare,
    /// 41–50 legend, 51–60 set and 61–70 mix. Zero and negative grades fall into the first bucket
    /// because only upper bounds are tested. For example, 35 fails the ≤ 10, ≤ 20 and ≤ 30 tests
    /// and stops at ≤ 40, returning m_ItemColorOfRare.
    /// </summary>
    public Color GetItemGradeColorOld(long gradeNum)
    {

        if (gradeNum <= 10)                   // 일반(근성)
        {
            return m_ItemColorOfGeneral;
        }
        else if (gradeNum <= 20)              // 품질(명료)
        {
            return m_ItemColorOfQuality;
        }
        else if (gradeNum <= 30)              // 전설(경건)
        {
            return m_ItemColorOfNamed;
        }
        else if (gradeNum <= 40)              // 희귀(숙련)
        {
            return m_ItemColorOfRare;
        }
        else if (gradeNum <= 50)              // 전설(복종)
        {
            return m_ItemColorOfLegend;
        }
        else if (gradeNum <= 60)              // 세트(혼돈)
        {
            return m_ItemColorOfSet;
        }
        else if (gradeNum <= 70)              // 전승(가호)
        {
            return m_ItemColorOfMix;
        }

        // Reached only for grades above 70; they get the general color instead of an error.
        return m_ItemColorOfGeneral;
    }

    //장착 타입인가?
    public bool IsEquipable(long a_ItemType)
    {
        // Accepts the six gear codes 10–60 plus the seven jewel codes that IsJewelItem lists
        // (110–170), so jewels count as equipable here but not in IsEquipType. Any other code,
        // including 0 from a missing row, returns false.
        if (a_ItemType == 10 ||         //무기
            a_ItemType == 20 ||         //방어구
            a_ItemType == 30 ||         //탈것
            a_ItemType == 40 ||         //망토
            a_ItemType == 50 ||         //투구
            a_ItemType == 60 ||         //악세사리
            a_ItemType == 110 ||
            a_ItemType == 130 ||
            a_ItemType == 120 ||
            a_ItemType == 140 ||
            a_ItemType == 150 ||
            a_ItemType == 160 ||
            a_ItemType == 170)
        {
            return true;
        }

        return false;
    }

    //장착 아이템의 종류 정리
    public bool IsEquipType(long a_ItemType)
    {
        // Gear only: the same six codes as IsEquipable, without the jewel codes 110–170.
        if (a_ItemType == 10 ||         //무기
            a_ItemType == 20 ||         //방어구
            a_ItemType == 30 ||         //탈것
            a_ItemType == 40 ||         //망토
            a_ItemType == 50 ||         //투구
            a_ItemType == 60)            //악세사리
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Types 1, 2 and 70 count as material. IsOverlapableType accepts these three plus 80, so a
    /// type-80 item stacks but is not a material. The overload taking LanvoTra.ItemType casts to
    /// long and lands here.
    /// </summary>
    public bool IsMaterialType(long a_ItemType)
    {
        if (a_ItemType == 1 ||           //재료
            a_ItemType == 2 ||           //내정재료 (판매나 합성 재료)
            a_ItemType == 70)            //소모품
        {
            return true;
        }
        return false;
    }

    //현재 아이템의 사용 방식을 얻자!
    public CSEnum.ITEM.USE_TYPE GetItemUseType(long a_ItemTID)
    {
        CSEnum.ITEM.USE_TYPE use_type = CSEnum.ITEM.USE_TYPE.NONE;

        // A TID of zero or below skips every lookup and stays NONE.
        if (0 < a_ItemTID)
        {
            // These two TIDs are matched before the detail-type check, so they get the USER_NAME
            // and GUILD_NAME use types whatever their detail type is.
            if (a_ItemTID == 73024)
            {
                use_type = CSEnum.ITEM.USE_TYPE.USER_NAME;
            }
            else if (a_ItemTID == 73026)
            {
                use_type = CSEnum.ITEM.USE_TYPE.GUILD_NAME;
            }
            else
            {
                // Other items are classified by ITEM_DETAIL_TYPE. Detail 76 becomes RANDOM_BOX
                // only when the ITEM_RANDOMBOX column also holds a positive id; otherwise it stays
                // NONE. Detail 77 becomes GIFT_BOX with no further check, and every other detail
                // type stays NONE.
                long lItemDetailType = GetItemDetailType_TID(a_ItemTID);
                if (lItemDetailType == 76)
                {
                    long lRBDataTID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RANDOMBOX", a_ItemTID);
                    if (0 < lRBDataTID)
                    {
                        use_type = CSEnum.ITEM.USE_TYPE.RANDOM_BOX;
                    }
                }
                else if (lItemDetailType == 77)
                {
                    use_type = CSEnum.ITEM.USE_TYPE.GIFT_BOX;
                }
            }
        }

        return use_type;
    }

    //Consume 아이템인가?
    public bool IsConsumeItem(long a_ItemTID)
    {
        bool result = false;

        // Any use type other than NONE counts, so this result tracks GetItemUseType exactly: the
        // two fixed TIDs, random boxes with a positive ITEM_RANDOMBOX id, and gift boxes.
        CSEnum.ITEM.USE_TYPE type = this.GetItemUseType(a_ItemTID);
        if (CSEnum.ITEM.USE_TYPE.NONE != type)
        {
            result = true;
        }

        return result;
    }

    public bool IsOverlapableType_BYTID(long a_ItemTID)
    {
        // Resolves the type from the Item table's ITEM_TYPE column and defers to
        // IsOverlapableType, so the TID path and the type path share one list of stackable codes.
        long itemType = CSVDataParser.Instance.GetCSVIntData(
            "Item", "ITEM_TYPE", a_ItemTID);

        if (IsOverlapableType(itemType))
        {
            return true;
        }

        return false;
    }


    public bool IsOverlapableType(long a_ItemType)
    {
        if (a_ItemType == 1 ||           //재료
            a_ItemType == 2 ||           //내정재료 (판매나 합성 재료)
            a_ItemType == 70 ||
            a_ItemType == 80)            //소모품
        {
            return true;
        }
        return false;
    }

    public bool IsMaterialType(LanvoTra.ItemType a_itemType)
    {
        return this.IsMaterialType((long)a_itemType);
    }

    public Color GetItemColor(long OriginID) //  아이템이 오리진있을 경우 newItemTID는 오리진 아이템 TID를 기입한다
    {
        // The grade read here belongs to the TID passed in. Per the existing note, callers pass
        // the origin item's TID for items that have one. The grade then goes through the tens
        // buckets of GetItemGradeColorOld, not the 1–6 scale used by GetItemGradeColor.
        long item_grade = CSVDataParser.Instance.GetCSVIntData(
            "Item", "ITEM_GRADE", OriginID);
        return this.GetItemGradeColorOld(item_grade);
    }

    public bool isLockGemSlot(LanvoTra.ItemType itemType)
    {
        // Returns false for every item type, so no type locks a gem slot.
        return false;
    }

    //장착 가능한 타입
    public bool IsExistEquipItemType(long a_ItemType)
    {
        // Covers the same six gear categories as IsEquipType, but through LanvoTra.ItemType
        // members rather than raw numbers. The two methods agree only while those members hold the
        // codes 10–60.
        if (this.IsItemType_Weapon(a_ItemType) ||
            this.IsItemType_Armor(a_ItemType) ||
            this.IsItemType_Vehicle(a_ItemType) ||
            this.IsItemType_Cape(a_ItemType) ||
            this.IsItemType_Helmet(a_ItemType) ||
            this.IsItemType_Accessory(a_ItemType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each of the six IsItemType_ helpers compares the raw code with one LanvoTra.ItemType member
    /// cast to long.
    /// </summary>
    public bool IsItemType_Weapon(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_WEAPONS))
        {
            return true;
        }
        return false;
    }

    public bool IsItemType_Armor(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_ARMOR))
        {
            return true;
        }
        return false;
    }

    public bool IsItemType_Vehicle(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_VEHICLE))
        {
            return true;
        }
        return false;
    }

    public bool IsItemType_Cape(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_CAPE))
        {
            return true;
        }
        return false;
    }

    public bool IsItemType_Helmet(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_HELMET))
        {
            return true;
        }
        return false;
    }

    public bool IsItemType_Accessory(long a_ItemType)
    {
        if (a_ItemType == (long)(LanvoTra.ItemType.ITEM_TYPE_ACCESSORIES))
        {
            return true;
        }
        return false;
    }

    //강화비용 계산을 위한 기본값
    public int GetBasicValOfStrength(LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade)
    {
        // The base factor per grade runs 1, 4, 9, 16, 25 and 36 (the squares of 1–6), with Set
        // sharing Rare's 16. An unlisted grade keeps the starting 5, so a cost still comes out for
        // it.
        int basic = 5;
        switch (itemGrade)
        {
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_General:
                basic = 1;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Quality:
                basic = 4;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Named:
                basic = 9;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Rare:
                basic = 16;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Set:
                basic = 16;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend:
                basic = 25;
                break;
            case LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix:
                basic = 36;
                break;

            default:
                // The unknown grade is only logged when CSUtils.IsDebug() is true; outside that
                // mode it passes silently with the factor 5.
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("CriticalError 아이템 grade이 잘못 들어 갔음 " + itemGrade);
                }
                break;
        }

        return basic;
    }

    //지정된 강화단계까지의 강화 비용
    public long GetACCReqSilverOnStrengthenItem(long EnchangeLv, LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade)
    {
        // Sums the per-step cost for steps 0 through EnchangeLv − 1, which is the total silver to
        // go from level 0 to EnchangeLv. A level of 0 or below returns 0. For a General item at
        // level 2, step 0 costs 60 and step 1 also costs 60, giving 120.
        long totalNeedSilver = 0;
        for (int i = 0; i < EnchangeLv; i++)
        {
            totalNeedSilver = totalNeedSilver + this.GetStrengthItemSilverValue(itemGrade, i);
        }

        return totalNeedSilver;
    }

    // 현재 강화단계에서 강화하는데 필요한 비용
    public long GetStrengthItemSilverValue(LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade, long CurLevel)
    {
        // Computes the cost of moving from CurLevel to CurLevel + 1. The multiplier is NewLevel² /
        // 200 but never below 0.48. The floor holds for target levels 1–9 (9² / 200 = 0.405), and
        // the square takes over from level 10 (100 / 200 = 0.5).
        float NewlLevel = CurLevel + 1;
        int BasicVal = this.GetBasicValOfStrength(itemGrade);
        float mulValue = (NewlLevel * NewlLevel) / 200.0f;
        if (mulValue < 0.48f)
        {
            mulValue = 0.48f;
        }
        // The int cast truncates before the × 3, so the fraction is dropped first. General (base
        // 1) at CurLevel 0: (20 + 1 × 0.48) × 1 = 20.48 → 20 → 60. At CurLevel 19: NewLevel 20,
        // multiplier 2, (20 + 40) × 1 = 60 → 180. Rare (base 16) at CurLevel 0: 20.48 × 16 =
        // 327.68 → 327 → 981.
        int gradeLevel = (int)((20.0 + (NewlLevel * mulValue)) * BasicVal) * 3;
        return gradeLevel;
    }

    public bool GetStringNameOfTableItemPower(long a_ItemTID, long a_EnchantLV, out string FirstValue, out string SecondValue)
    {
        long ItemTID = a_ItemTID;
        long EnhanceLV = a_EnchantLV;
        FirstValue = string.Empty;
        SecondValue = string.Empty;

        // Every key of the ItemPlusProperty table is tried in GetKeyList order, so that order
        // decides which stat becomes FirstValue and the order of entries in SecondValue.
        LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");

        bool IsFinEnhanced = false;
        bool bFirst = false;

        System.Text.StringBuilder sb_abilityname = new System.Text.StringBuilder();
        System.Text.StringBuilder sb_ability = new System.Text.StringBuilder();
        string TempPropertyName = string.Empty;

        List<string> list = csv.GetKeyList();
        for (int i = 0, cnt = list.Count; i < cnt; ++i)
        {
            string key = list[i];
            sb_abilityname.Length = 0;
            // IPP_ENGNAME holds the name of the Item column to read for this property. A value of
            // zero or below means the item lacks the stat, and the key is skipped.
            sb_abilityname.Append(csv.GetStringData(key, "IPP_ENGNAME"));
            long itemabilityValue = CSVDataParser.Instance.GetCSVIntData(
                "Item", sb_abilityname.ToString(), ItemTID);
            if (itemabilityValue > 0)
            {
                sb_ability.Length = 0;

                // The key is parsed into the property id used to fetch its display name from
                // IPP_KORNAME. With the space appended here and the ": " appended below, each
                // entry reads "name : value".
                long itemtid = LanvoTra.CSVStream.GetInt(key);
                sb_ability.Append(CSVDataParser.Instance.GetKoreanName(
                    "ItemPlusProperty", "IPP_KORNAME", itemtid));
                sb_ability.Append(" ");

                // Only stats accepted by IsAddableEnhancedValue are scaled by the enchant rate;
                // the others keep their table value. The product is truncated to a whole number;
                // for example, with a rate of 1.1 at level 3 (1.331), a stored 200 becomes 266.
                if (EnhanceLV > 0 && IsAddableEnhancedValue(sb_abilityname.ToString()))
                {
                    double rate = GetStrengthenRateValue(ItemTID, EnhanceLV);     // 강화된 결과 수치
                    itemabilityValue = (long)(itemabilityValue * rate);
                }

                // Percent stats are rescaled by GetItemAbilityValue and get a % sign. For example,
                // a stored 125 for ITEM_EQP_HIT prints as 12.5%.
                if (IsItemAbilityVariablePercent(sb_abilityname.ToString()) == true)
                {
                    float newItemabilityValue = GetItemAbilityValue(sb_abilityname.ToString(), itemabilityValue);                   // 아이템 능력치 수치화
                    sb_ability.Append(": ");
                    sb_ability.Append(newItemabilityValue);
                    sb_ability.Append("%");
                }
                else
                {
                    sb_ability.Append(": ");
                    sb_ability.Append(itemabilityValue);
                }

                //첫번 빼고 무조건 두번째
                if (false == bFirst && IsAddableEnhancedValue(sb_abilityname.ToString()))
                {
                    FirstValue = sb_ability.ToString();
                    bFirst = true;
                }
                else
                {
                    if (SecondValue == string.Empty)
                    {
                        // The return value becomes true only when the entry that opens SecondValue
                        // is itself enhanceable; entries appended after it never change the flag.
                        if (IsAddableEnhancedValue(sb_abilityname.ToString()))
                        {
                            IsFinEnhanced = true;                // 이놈이 강화수치
                        }

                        TempPropertyName = sb_abilityname.ToString();
                        SecondValue = sb_ability.ToString();
                    }
                    else
                    {
                        TempPropertyName = sb_abilityname.ToString();
                        SecondValue = SecondValue + ", " + sb_ability.ToString();
                    }
                }
            }
        }

        list = null;
        csv = null;

        return IsFinEnhanced;
    }

    public bool GetStringNameOfItemPower(LanvoTra.PlayerData.ItemComponent a_Item, out string FirstValue, out string SecondValue)
    {
        LanvoTra.PlayerData.ItemComponent item = a_Item;

        // Data index 3 holds the item's TID and index 6 its enchant level. Index 6 is the same one
        // GetItemCurEnchantLV and GetItemPlusEffect read.
        long TID;
        item.GetData(3, out TID);

        long EnhanceLV;
        item.GetData(6, out EnhanceLV);

        FirstValue = string.Empty;
        SecondValue = string.Empty;

        LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");

        bool bFirst = false;
        bool IsFinEnhanced = false;

        System.Text.StringBuilder sb_abilityname = new System.Text.StringBuilder();
        System.Text.StringBuilder sb_ability = new System.Text.StringBuilder();
        string TempPropertyName = string.Empty;                                                                 // ItemPropertyNameUI프리팹의 시리얼라이즈에서 나타내는 변수명

        List<string> list = csv.GetKeyList();
        for (int i = 0, cnt = list.Count; i < cnt; ++i)
        {
            string key = list[i];
            sb_abilityname.Length = 0;
            sb_abilityname.Append(csv.GetStringData(key, "IPP_ENGNAME"));
            long itemabilityValue = CSVDataParser.Instance.GetCSVIntData(
                "Item", sb_abilityname.ToString(), TID);
            long cpAbilityValue = 0;

            if (itemabilityValue > 0)
            {
                sb_ability.Length = 0;

                long itemtid = LanvoTra.CSVStream.GetInt(key);
                sb_ability.Append(CSVDataParser.Instance.GetKoreanName(
                    "ItemPlusProperty", "IPP_KORNAME", itemtid));            // 아이템 능력 이름
                sb_ability.Append(" ");

                // Unlike GetStringNameOfTableItemPower, every stat is scaled when the item is
                // enchanted, not only the enhanceable ones. The truncated product is what gets
                // printed.
                if (EnhanceLV > 0)
                {
                    double rate = GetStrengthenRateValue(TID, EnhanceLV);     // 강화된 결과 수치
                    cpAbilityValue = (long)(itemabilityValue * rate);

                    if (IsItemAbilityVariablePercent(sb_abilityname.ToString()) == true)
                    {
                        float newItemabilityValue = GetItemAbilityValue(sb_abilityname.ToString(), cpAbilityValue);                   // 아이템 능력치 수치화
                        sb_ability.Append(": ");
                        sb_ability.Append(newItemabilityValue);
                        sb_ability.Append("%");
                    }
                    else
                    {
                        sb_ability.Append(": ");
                        sb_ability.Append(cpAbilityValue);
                    }
                }
                else
                {
                    if (IsItemAbilityVariablePercent(sb_abilityname.ToString()) == true)
                    {
                        float newItemabilityValue = GetItemAbilityValue(sb_abilityname.ToString(), itemabilityValue);                   // 아이템 능력치 수치화
                        sb_ability.Append(": ");
                        sb_ability.Append(newItemabilityValue);
                        sb_ability.Append("%");
                    }
                    else
                    {
                        sb_ability.Append(": ");
                        sb_ability.Append(itemabilityValue);
                    }

                }

                // Stops at the second stat found: the first fills FirstValue, and the second fills
                // SecondValue and returns true at once. An item with fewer than two positive stats
                // returns false, leaving SecondValue empty and FirstValue empty when no stat was
                // found.
                if (false == bFirst)
                {
                    FirstValue = sb_ability.ToString();
                    bFirst = true;
                }
                else
                {
                    TempPropertyName = sb_abilityname.ToString();
                    SecondValue = sb_ability.ToString();
                    IsFinEnhanced = true;
                    return IsFinEnhanced;
                }
            }
        }

        list = null;
        csv = null;

        return IsFinEnhanced;
    }

    /// <summary>
    /// Exactly five Item column names are treated as enhanceable: PATK, TDEF, PDEF, TATK and
    /// MAX_FORCE. The match is case-sensitive, and any other name, empty included, returns false.
    /// GetStringNameOfTableItemPower uses this list to decide which stats get scaled and which one
    /// fills FirstValue.
    /// </summary>
    public bool IsAddableEnhancedValue(string FieldName)
    {
        // 물리공격력
        if (FieldName == "ITEM_EQP_PATK")
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_TDEF")             //영웅 방어력
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_PDEF")             //병사 방어력
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_TATK")             //영웅 공격력
        {
            return true;
        }
        else if (FieldName == "ITEM_EQP_MAX_FORCE")            //기본 병력
        {
            return true;
        }
        return false;
    }

    public string GetItemStrTypeNameUID(long a_ItemUID)
    {
        // Shows the UID-to-TID forwarding pattern used across this class. A non-positive UID
        // returns empty without touching the player. An unknown UID resolves to TID 0, which the
        // TID method also turns into an empty string.
        string sResult = string.Empty;

        if (0 < a_ItemUID)
        {
            sResult = this.GetItemStrTypeNameTID(this.GetItemTID(a_ItemUID));
        }

        return sResult;
    }

    public string GetItemStrTypeNameTID(long a_ItemTID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemTID)
        {
            // Returns the localized type label stored in the ITEM_STRTYPE column of the Item row.
            sResult = CSVDataParser.Instance.GetKoreanName(
                "Item", "ITEM_STRTYPE", a_ItemTID);
        }

        return sResult;
    }

    //아이템 등급 BG
    public string GetItemRarityBGNameUID(long a_ItemUID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemUID)
        {
            sResult = this.GetItemRarityBGNameTID(this.GetItemTID(a_ItemUID));
        }

        return sResult;
    }

    public string GetItemRarityBGNameTID(long a_ItemTID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemTID)
        {
            // Reads the rarity straight from the ITEM_RARITY column and casts it to RARITY_TYPE,
            // unlike GetItemGradeBGNameTID, which derives a rarity from the grade.
            long lRarity = GetItemRarity_TID(a_ItemTID);
            sResult = GetRarityBGString(lRarity);
        }

        return sResult;
    }

    public string GetRarityBGString(long a_Rarity)
    {
        string sResult = string.Empty;

        // Maps each rarity to one of six background-name constants. NONE and any number outside
        // the listed members return an empty string.
        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NONE:              sResult = string.Empty;                         break;
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            sResult = CSReadOnly.DEF_NAME_UI_1391;          break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              sResult = CSReadOnly.DEF_NAME_UI_1392;          break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              sResult = CSReadOnly.DEF_NAME_UI_1393;          break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              sResult = CSReadOnly.DEF_NAME_UI_1394;          break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            sResult = CSReadOnly.DEF_NAME_UI_1395;          break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              sResult = CSReadOnly.DEF_NAME_UI_1396;          break;
        }

        return sResult;
    }

    public Color GetItemRarityColor(long a_Rarity)
    {
        // NONE and any unlisted rarity keep white.
        Color tResult = Color.white;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            tResult = new Color(0.7f, 0.7f, 0.7f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              tResult = new Color(0.5f, 0.7f, 1.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              tResult = new Color(0.0f, 0.0f, 1.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              tResult = new Color(1.0f, 1.0f, 0.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            tResult = new Color(1.0f, 0.0f, 0.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              tResult = new Color(1.0f, 0.0f, 1.0f, 1.0f);        break;
        }

        return tResult;
    }

    public string GetItemRarityColorHEX(long a_Rarity)
    {
        // Returns only an opening [RRGGBBAA] markup tag; callers close it with "[-]", as
        // GetRandomDropToolTip does. An unlisted rarity returns an empty string, so no color tag
        // is emitted and the closing tag stands alone.
        string sResult = string.Empty;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            sResult = "[B2B2B2FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              sResult = "[80B2FFFF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              sResult = "[FFFF00FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              sResult = "[B058EAFF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            sResult = "[FF0000FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              sResult = "[FF00FFFF]";       break;
        }

        return sResult;
    }

    public string GetItemRarityString(long rarity)
    {
        // Localized rarity names come from the keys CSItemBasicInfo__1 to __6 in rarity order;
        // anything else returns empty.
        string sResult = string.Empty;

        switch ((CSEnum.ITEM.RARITY_TYPE)rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__1");
                break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__2");
                break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__3");
                break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__4");
                break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__5");
                break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:
                sResult = CSUtils.GetLocalString("CSItemBasicInfo__6");
                break;
        }

        return sResult;
    }

    public string GetItemStrRarityStringUID(long a_ItemUID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemUID)
        {
            sResult = this.GetItemStrRarityStringTID(this.GetItemTID(a_ItemUID));
        }

        return sResult;
    }

    public string GetItemStrRarityStringTID(long a_ItemTID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemTID)
        {
            // Returns the localized rarity label stored per item in the ITEM_STR_RARITY column.
            // This is separate from the numeric ITEM_RARITY used by GetItemRarityString.
            sResult = CSVDataParser.Instance.GetKoreanName(
                "Item", "ITEM_STR_RARITY", a_ItemTID);
        }

        return sResult;
    }

    //아이템 등급 BG
    public string GetItemGradeBGNameUID(long a_ItemUID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemUID)
        {
            sResult = this.GetItemGradeBGNameTID(this.GetItemTID(a_ItemUID));
        }

        return sResult;
    }

    public string GetItemGradeBGNameTID(long a_ItemTID)
    {
        string sResult = string.Empty;

        if (0 < a_ItemTID)
        {
            // Grade comes from ITEM_GRADE and goes through GetItemRarityByGrade before the
            // background is picked. Grades 1 and 2 therefore share the NORMAL background, and
            // grades outside 1–6 get none.
            long lGrade = this.GetItemCurrGrade_TID(a_ItemTID);
            sResult = GetGradeBGString(lGrade);
        }

        return sResult;
    }

    public string GetGradeBGString(long a_Grade)
    {
        string sResult = string.Empty;

        CSEnum.ITEM.RARITY_TYPE tRarity = CSEnum.ITEM.RARITY_TYPE.NONE;
        // GetGradeBGString, GetItemGradeColor and GetItemGradeColorHEX all convert a 1–6 grade to
        // a rarity first, then reuse the same tables as their rarity-based twins above.
        tRarity = GetItemRarityByGrade(a_Grade);

        switch (tRarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NONE:              sResult = string.Empty;                         break;
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            sResult = CSReadOnly.DEF_NAME_UI_1391;          break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              sResult = CSReadOnly.DEF_NAME_UI_1392;          break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              sResult = CSReadOnly.DEF_NAME_UI_1393;          break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              sResult = CSReadOnly.DEF_NAME_UI_1394;          break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            sResult = CSReadOnly.DEF_NAME_UI_1395;          break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              sResult = CSReadOnly.DEF_NAME_UI_1396;          break;
        }

        return sResult;
    }

    public Color GetItemGradeColor(long a_Grade)
    {
        Color tResult = Color.white;

        CSEnum.ITEM.RARITY_TYPE tRarity = CSEnum.ITEM.RARITY_TYPE.NONE;
        tRarity = GetItemRarityByGrade(a_Grade);

        switch (tRarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            tResult = new Color(0.7f, 0.7f, 0.7f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              tResult = new Color(0.5f, 0.7f, 1.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              tResult = new Color(0.0f, 0.0f, 1.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              tResult = new Color(1.0f, 1.0f, 0.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            tResult = new Color(1.0f, 0.0f, 0.0f, 1.0f);        break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              tResult = new Color(1.0f, 0.0f, 1.0f, 1.0f);        break;
        }

        return tResult;
    }

    public string GetItemGradeColorHEX(long a_Grade)
    {
        string sResult = string.Empty;

        CSEnum.ITEM.RARITY_TYPE tRarity = CSEnum.ITEM.RARITY_TYPE.NONE;
        tRarity = GetItemRarityByGrade(a_Grade);

        switch (tRarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            sResult = "[B2B2B2FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              sResult = "[80B2FFFF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              sResult = "[FFFF00FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              sResult = "[B058EAFF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            sResult = "[FF0000FF]";       break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              sResult = "[FF00FFFF]";       break;
        }

        return sResult;
    }

    // 아이템 등급으로 아이템 레어리티를 합시다.
    public CSEnum.ITEM.RARITY_TYPE GetItemRarityByGrade(long a_Grade)
    {
        CSEnum.ITEM.RARITY_TYPE tResult = CSEnum.ITEM.RARITY_TYPE.NONE;

        // Grades 1 and 2 both give NORMAL, and grades 3–6 step one to one through HIGH, RARE, HERO
        // and LEGEND. Every other grade, including 0 and 7 or more, gives NONE, and no grade
        // yields MYTH.
        if (a_Grade == 1 || a_Grade == 2) { tResult = CSEnum.ITEM.RARITY_TYPE.NORMAL; }
        else if (a_Grade == 3) { tResult = CSEnum.ITEM.RARITY_TYPE.HIGH; }
        else if (a_Grade == 4) { tResult = CSEnum.ITEM.RARITY_TYPE.RARE; }
        else if (a_Grade == 5) { tResult = CSEnum.ITEM.RARITY_TYPE.HERO; }
        else if (a_Grade == 6) { tResult = CSEnum.ITEM.RARITY_TYPE.LEGEND; }

        return tResult;
    }



    //얻는 경로 툴팁: 레벨을 색상으로 표시하기 위함
    public string GetRandomDropToolTip(long grade, long type)
    {
        // Builds the text in this order: the color tag for the grade, the grade number, the "[-]"
        // closing tag, then localized fragments around the item type name. For example, grade 4
        // starts with "[FFFF00FF]4[-]". An empty type name from GetItemTypeString is inserted as
        // it is.
        System.Text.StringBuilder tempSB = new System.Text.StringBuilder();
        string resultString = this.GetItemTypeString(type);
        string strEquip = string.Empty;

        tempSB.Append(GetItemGradeColorHEX(grade));
        tempSB.Append(grade);
        tempSB.Append("[-]");
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__7"));
        tempSB.Append(resultString);
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__8"));
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__9"));

        // The assembled text is passed through Korean.ReplaceJosa before it is returned, so the
        // localized fragments can be written without fixed particles.
        return Myevan.Korean.ReplaceJosa(tempSB.ToString());
    }

    //얻는 경로 툴팁_보석 확률 획득
    public string GetChanceRandomDropToolTip(long rarity, long type)
    {
        System.Text.StringBuilder tempSB = new System.Text.StringBuilder();
        string resultString = this.GetItemTypeString(type);
        string strEquip = string.Empty;

        // Has the same shape as GetRandomDropToolTip, but opens with a different localized
        // fragment and carries no colored grade number.
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__34"));
        tempSB.Append(resultString);
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__8"));
        tempSB.Append(CSUtils.GetLocalString("CSItemBasicInfo__9"));

        return Myevan.Korean.ReplaceJosa(tempSB.ToString());
    }

    public string GetItemTypeString(long type)
    {
        string resultString = string.Empty;
        // Only the six equipment base types have a label. NONE, CONSUME, MATERIAL, CONSUMPTION,
        // ALL and unknown values return an empty string.
        switch ((CSEnum.ITEM.BASE_TYPE)type)
        {
            case CSEnum.ITEM.BASE_TYPE.NONE:
                break;
            case CSEnum.ITEM.BASE_TYPE.CONSUME:
                break;
            case CSEnum.ITEM.BASE_TYPE.MATERIAL:
                break;
            case CSEnum.ITEM.BASE_TYPE.WEAPON:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__10");
                break;
            case CSEnum.ITEM.BASE_TYPE.ARMOR:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__11");
                break;
            case CSEnum.ITEM.BASE_TYPE.VEHICLE:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__12");
                break;
            case CSEnum.ITEM.BASE_TYPE.CAPE:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__13");
                break;
            case CSEnum.ITEM.BASE_TYPE.HELMET:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__14");
                break;
            case CSEnum.ITEM.BASE_TYPE.ACCESSORY:
                resultString = CSUtils.GetLocalString("CSItemBasicInfo__15");
                break;
            case CSEnum.ITEM.BASE_TYPE.CONSUMPTION:
                break;
            case CSEnum.ITEM.BASE_TYPE.ALL:
                break;
            default:
                break;
        }

        return resultString;
    }

    /// <summary>
    /// 아이템 속성의 차이를 알려준다 (diffItem - srcItem)
    /// </summary>
    /// <param name="srcItemUID"></param>
    /// <param name="diffItemUID"></param>
    public float GetItemBaseAbilityDiffValue(long srcItemUID, long diffItemUID)
    {
        float diffVal = 0;
        float srcValue = 0;
        float diffValue = 0;


        // Both items are totalled the same way: the first base stat at the item's current enchant
        // level, plus any of plus-effect slots 1–4 whose property name equals that stat's name.
        // Example: a source with base 50 and one matching +10 slot totals 60, a target with base
        // 80 and no match totals 80, and the result is 20.
        LanvoTra.PlayerData.ItemComponent srcItem = CSPlayer.Instance.GetItemByUID(srcItemUID);
        if (srcItem != null)
        {
            //변수명과 수치
            string fistVar;
            string secondVar;
            this.GetItemBaseAbilityVariableNameUID(srcItemUID, out fistVar, out secondVar);

            float firstVarVal;
            float secondVarVal;
            long enchantLv = this.GetItemCurEnchantLV(srcItemUID);
            this.GetItemBaseAbilityValue(srcItemUID, enchantLv, out firstVarVal, out secondVarVal);


            //기본 옵션 수치
            if (firstVarVal != 0)
            {
                srcValue = firstVarVal;
            }

            //추가 옵션 수치
            for (int index = 1; index <= 4; ++index)
            {
                string tempVar = this.GetItemPlusEffectVariableName(srcItem, index);
                float tempVarAmount = this.GetItemPlusEffectAmount(srcItem, enchantLv, index);

                // Slots are matched to the base stat by IPP_ENGNAME string. An unset slot gives an
                // empty name and an amount of 0, so it adds nothing even when it matches.
                if (fistVar == tempVar)
                {
                    srcValue = srcValue + tempVarAmount;
                }
            }
        }


        // A missing source item counts as 0. A missing target item makes the method return 0
        // outright, because the subtraction happens only inside this block.
        LanvoTra.PlayerData.ItemComponent diffItem = CSPlayer.Instance.GetItemByUID(diffItemUID);
        if (diffItem != null)
        {
            //변수명과 수치
            string fistVar;
            string secondVar;
            this.GetItemBaseAbilityVariableNameUID(diffItemUID, out fistVar, out secondVar);

            float firstVarVal;
            float secondVarVal;
            long enchantLv = this.GetItemCurEnchantLV(diffItemUID);
            this.GetItemBaseAbilityValue(diffItemUID, enchantLv, out firstVarVal, out secondVarVal);


            //기본 옵션 수치
            if (firstVarVal != 0)
            {
                diffValue = firstVarVal;
            }

            //추가 옵션 수치
            for (int index = 1; index <= 4; ++index)
            {
                string tempVar = this.GetItemPlusEffectVariableName(diffItem, index);
                float tempVarAmount = this.GetItemPlusEffectAmount(diffItem, enchantLv, index);

                if (fistVar == tempVar)
                {
                    diffValue = diffValue + tempVarAmount;
                }
            }


            // A positive result means the compared item's first-stat total is higher than the
            // source's.
            diffVal = diffValue - srcValue;
            diffValue = 0.0f;
        }

        return diffVal;
    }

    public void GetItemBaseAbilityTID(long a_ItemTID, out long a_FirstTID, out long a_SecondTID)
    {
        a_FirstTID = 0L;
        a_SecondTID = 0L;

        // Walks the ItemPlusProperty keys in GetKeyList order and keeps the ids of the first two
        // properties for which the item's Item row holds a positive value. The loop stops as soon
        // as the second is found, and either output stays 0 when fewer stats exist. Every
        // base-ability helper below depends on this order.
        bool bFirst = true;
        if (0L < a_ItemTID)
        {
            LanvoTra.CSVStream csv = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");
            if (csv != null)
            {
                List<string> list = csv.GetKeyList();
                for (int i = 0, cnt = list.Count; i < cnt; ++i)
                {
                    string key = list[i];
                    long itemabilityValue = CSVDataParser.Instance.GetCSVIntData(
                        "Item", csv.GetStringData(key, "IPP_ENGNAME"), a_ItemTID);
                    if (0 < itemabilityValue)
                    {
                        // A key whose parsed id is not positive is skipped, even when the stat
                        // value is positive.
                        long nTID = LanvoTra.CSVStream.GetInt(key);
                        if (0 < nTID)
                        {
                            if (bFirst == true)
                            {
                                a_FirstTID = nTID;
                                bFirst = false;
                            }
                            else
                            {
                                a_SecondTID = nTID;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    //기본 능력 영문명 변경
    //호출 : 아이템리스팅에서 첫 번째 두 번째 속성의 변수명 얻는다.
    public void GetItemBaseAbilityVariableNameUID(long a_ItemUID, out string a_FirstValue, out string a_SecondValue)
    {
        // An unknown UID gives TID 0, which GetItemBaseAbilityTID ignores, so both names come back
        // empty.
        long ItemTID = this.GetItemTID(a_ItemUID);
        this.GetItemBaseAbilityVariableNameTID(ItemTID, out a_FirstValue, out a_SecondValue);
    }

    public void GetItemBaseAbilityVariableNameTID(long a_ItemTID, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long lFirstTID = 0L;
        long lSecondTID = 0L;

        this.GetItemBaseAbilityTID(a_ItemTID, out lFirstTID, out lSecondTID);

        if (0L < lFirstTID)
        {
            // Turns the property ids back into their IPP_ENGNAME column names, the same names used
            // to read the Item row and tested by IsItemAbilityVariablePercent.
            a_FirstValue = CSVDataParser.Instance.GetCSVData(
                "ItemPlusProperty", "IPP_ENGNAME", lFirstTID);
        }

        if (0L < lSecondTID)
        {
            a_SecondValue = CSVDataParser.Instance.GetCSVData(
                "ItemPlusProperty", "IPP_ENGNAME", lSecondTID);
        }
    }

    //기본 능력이름 호출
    //호출: ability 프리팹
    //      슬롯정보 : 해체 경고 메시지
    public void GetItemBaseAbilityName(long a_ItemUID, out string a_FirstValue, out string a_SecondValue)
    {
        long ItemTID = this.GetItemTID(a_ItemUID);
        this.GetItemBaseAbilityNameByTID(ItemTID, out a_FirstValue, out a_SecondValue);
    }

    public void GetItemBaseAbilityNameByTID(long a_ItemTID, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long lFirstTID = 0L;
        long lSecondTID = 0L;

        this.GetItemBaseAbilityTID(a_ItemTID, out lFirstTID, out lSecondTID);

        if (0 < lFirstTID)
        {
            // Returns the localized IPP_KORNAME labels for the same two properties that
            // GetItemBaseAbilityVariableNameTID names.
            a_FirstValue = CSVDataParser.Instance.GetKoreanName(
                "ItemPlusProperty", "IPP_KORNAME", lFirstTID);
        }

        if (0 < lSecondTID)
        {
            a_SecondValue = CSVDataParser.Instance.GetKoreanName(
                "ItemPlusProperty", "IPP_KORNAME", lSecondTID);
        }
    }

    //기본 능력치 수치 호출
    //호출: ability 프리팹
    //      슬롯정보 : 해체 경고 메시지
    public void GetItemBaseAbilityValue(long a_ItemUID, long a_EnchantLV, out string a_FirstValue, out string a_SecondValue)
    {
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long lFirstTID = 0L;
        long lSecondTID = 0L;

        long ItemTID = this.GetItemTID(a_ItemUID);
        this.GetItemBaseAbilityTID(ItemTID, out lFirstTID, out lSecondTID);

        //결과
        if (0L < ItemTID)
        {
            if (0 < lFirstTID)
            {
                // The enchant level comes from the caller, not from the item, so any level can be
                // formatted. A stat the item lacks gives an empty string.
                a_FirstValue = this.GetItemAbilityResultValue(ItemTID, a_EnchantLV, lFirstTID);
            }

            if (0L < lSecondTID)
            {
                a_SecondValue = this.GetItemAbilityResultValue(ItemTID, a_EnchantLV, lSecondTID);
            }
        }
    }

    //기본 능력치 수치 호출
    public void GetItemBaseAbilityValueByTID(long a_ItemTID, long a_EnchantLV, out string a_FirstValue, out string a_SecondValue)
    {
        // Mirrors the UID version but takes the template id directly, so it also works for items
        // the player does not own.
        a_FirstValue = string.Empty;
        a_SecondValue = string.Empty;

        long lFirstTID = 0L;
        long lSecondTID = 0L;

        this.GetItemBaseAbilityTID(a_ItemTID, out lFirstTID, out lSecondTID);

        if (0L < a_ItemTID)
        {
            //결과
            if (0 < lFirstTID)
            {
                a_FirstValue = this.GetItemAbilityResultValue(a_ItemTID, a_EnchantLV, lFirstTID);
            }

            if (0L < lSecondTID)
            {
                a_SecondValue = this.GetItemAbilityResultValue(a_ItemTID, a_EnchantLV, lSecondTID);
            }
        }
    }

    public void GetItemBaseAbilityValue(long a_ItemUID, long a_EnchantLV, out float a_FirstValue, out float a_SecondValue)
    {
        a_FirstValue = 0.0f;
        a_SecondValue = 0.0f;

        long ItemTID = this.GetItemTID(a_ItemUID);
        // The float overloads return 0 for each missing stat, whereas the string overloads return
        // an empty string.
        this.GetItemBaseAbilityByTID(ItemTID, a_EnchantLV, out a_FirstValue, out a_SecondValue);
    }

    public void GetItemBaseAbilityByTID(long a_ItemTID, long a_EnchantLV, out float a_FirstValue, out float a_SecondValue)
    {
        a_FirstValue = 0.0f;
        a_SecondValue = 0.0f;

        long lFirstTID = 0L;
        long lSecondTID = 0L;

        this.GetItemBaseAbilityTID(a_ItemTID, out lFirstTID, out lSecondTID);

        if (0 < a_ItemTID)
        {
            //결과
            if (0 < lFirstTID)
            {
                // Numbers come from GetItemAbilityResultValueFloat, so percent stats are already
                // divided down (125 → 12.5).
                a_FirstValue = this.GetItemAbilityResultValueFloat(a_ItemTID, a_EnchantLV, lFirstTID);
            }

            if (0L < lSecondTID)
            {
                a_SecondValue = this.GetItemAbilityResultValueFloat(a_ItemTID, a_EnchantLV, lSecondTID);
            }
        }
    }

    //아이템 능력 결과 수치
    //호출: 팝업 ,아이템 검색창
    private string GetItemAbilityResultValue(long a_ItemTID, long a_EnchantLV, long a_IPPTID)
    {
        // Reads the column named by the property's IPP_ENGNAME from the Item row. For enchant
        // levels above 0 it multiplies by ITEM_ADD_IMPROVE ^ level and truncates, then formats
        // percent stats as value / 10 followed by %. A stat the item lacks yields an empty string.
        long ipp = a_IPPTID;
        System.Text.StringBuilder sb_strValue = new System.Text.StringBuilder();
        if (0 < a_ItemTID)
        {
            if (0 < ipp)
            {
                string tempPropertyName = CSVDataParser.Instance.GetCSVData(
                    "ItemPlusProperty", "IPP_ENGNAME", ipp);

                long nValue = CSVDataParser.Instance.GetCSVIntData(
                    "Item", tempPropertyName, a_ItemTID);

                if (0L < nValue)
                {
                    long enchantLv = a_EnchantLV;
                    if (0L < enchantLv)
                    {
                        // With ITEM_ADD_IMPROVE 1.1 and level 3 the rate is 1.331, so a stored 200
                        // becomes 266 after truncation.
                        double rate =
                            this.GetStrengthenRateValue(a_ItemTID, enchantLv);     // 강화된 결과 수치

                        nValue = (long)(nValue * rate);
                    }

                    if (IsItemAbilityVariablePercent(tempPropertyName) == true)
                    {
                        float newItemabilityValue = GetItemAbilityValue(tempPropertyName, nValue);
                        sb_strValue.Append(newItemabilityValue);
                        sb_strValue.Append("%");
                    }
                    else
                    {
                        sb_strValue.Append(nValue);
                    }
                }
            }
        }

        return sb_strValue.ToString();
    }

    //아이템 수치 float
    private float GetItemAbilityResultValueFloat(long a_ItemTID, long a_EnchantLV, long a_IPPTID)
    {
        // Does the same lookup as the string form but returns a number. Percent stats are divided
        // down by GetItemAbilityValue, and the result is 0 when the item lacks the stat or either
        // id is not positive.
        long ipp = a_IPPTID;
        float fValue = 0.0f;
        if (0 < a_ItemTID)
        {
            if (0 < ipp)
            {
                string tempPropertyName = CSVDataParser.Instance.GetCSVData(
                    "ItemPlusProperty", "IPP_ENGNAME", ipp);

                float nValue = CSVDataParser.Instance.GetCSVIntData(
                    "Item", tempPropertyName, a_ItemTID);

                if (0L < nValue)
                {
                    long enchantLv = a_EnchantLV;
                    if (0L < enchantLv)
                    {
                        double rate = this.GetStrengthenRateValue(a_ItemTID, enchantLv);     // 강화된 결과 수치
                        // The long cast drops the fraction before any percent conversion, so 200
                        // at rate 1.331 becomes 266, not 266.2.
                        nValue = (long)(nValue * rate);
                        fValue = nValue;
                    }

                    if (IsItemAbilityVariablePercent(tempPropertyName) == true)
                    {
                        float newItemabilityValue = GetItemAbilityValue(tempPropertyName, nValue);
                        fValue = newItemabilityValue;
                    }
                    else
                    {
                        fValue = nValue;
                    }
                }
            }
        }

        return fValue;
    }
    //아이템 능력 결과 수치
    //호출: 팝업 ,아이템 검색창
    public float GetItemAbilityResultValue(long a_ItemTID, long a_EnchantLV, string a_PropertyName)
    {
        // A public variant that takes the Item column name directly instead of an ItemPlusProperty
        // id. It follows the same truncation and percent rules and returns 0 when the stat is
        // absent or the TID is not positive.
        float val = 0.0f;

        if (0L < a_ItemTID)
        {
            float nValue = CSVDataParser.Instance.GetCSVIntData(
                "Item", a_PropertyName, a_ItemTID);

            if (0L < nValue)
            {
                long enchantLv = a_EnchantLV;
                if (0L < enchantLv)
                {
                    double rate = this.GetStrengthenRateValue(a_ItemTID, enchantLv);     // 강화된 결과 수치

                    nValue = (long)(nValue * rate);
                    val = nValue;
                }

                if (IsItemAbilityVariablePercent(a_PropertyName) == true)
                {
                    float newItemabilityValue = GetItemAbilityValue(a_PropertyName, nValue);
                    val = newItemabilityValue;
                }
                else
                {
                    val = nValue;
                }
            }
        }

        return val;
    }

    //아이템 능력 결과 수치
    //호출: 팝업 ,아이템 검색창
    public string GetItemAbilityResultValueStr(long a_ItemTID, long a_EnchantLV, string a_PropertyName)
    {
        // Unlike the other result helpers, this one keeps the enchant-scaled value as a float
        // without truncating it. Its text can therefore differ from GetItemAbilityResultValue for
        // the same inputs.
        System.Text.StringBuilder valueStr = new System.Text.StringBuilder();

        if (0L < a_ItemTID)
        {
            float nValue = CSVDataParser.Instance.GetCSVIntData(
                    "Item", a_PropertyName, a_ItemTID);

            if (0L < nValue)
            {
                long enchantLv = a_EnchantLV;
                if (0L < enchantLv)
                {
                    double rate = this.GetStrengthenRateValue(a_ItemTID, enchantLv);     // 강화된 결과 수치
                    // Multiplying in float keeps the fraction, so 200 at rate 1.331 stays about
                    // 266.2 rather than 266.
                    nValue = (float)(nValue * rate);
                }

                if (IsItemAbilityVariablePercent(a_PropertyName) == true)
                {
                    float newItemabilityValue = GetItemAbilityValue(a_PropertyName, nValue);
                    valueStr.Append(newItemabilityValue);
                    valueStr.Append("%");
                }
                else
                {
                    valueStr.Append(nValue);
                }
            }
        }

        return valueStr.ToString();
    }


    //아이템 추가 속성
    //호출 : 아이템 추가속성 프리팹
    public string GetItemPlusEffectVariableName(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        // Returns the IPP_ENGNAME of the property stored in the given plus-effect slot. The result
        // is empty when the slot is unset or the index is not positive.
        string sResult = string.Empty;

        long lPlusPropertyTID = GetItemPlusPropertyTID(a_Item, a_Index);
        if (0L < lPlusPropertyTID)
        {
            sResult = CSVDataParser.Instance.GetCSVData(
                "ItemPlusProperty", "IPP_ENGNAME", lPlusPropertyTID);
        }

        return sResult;
    }

    public string GetItemPlusEffectName(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        string sResult = string.Empty;

        long lPlusPropertyTID = GetItemPlusPropertyTID(a_Item, a_Index);
        if (0L < lPlusPropertyTID)
        {
            // Returns the localized label for the same slot. GetItemPlusEffectBase treats an empty
            // result here as an unset slot and stops.
            sResult = CSVDataParser.Instance.GetKoreanName(
                "ItemPlusProperty", "IPP_KORNAME", lPlusPropertyTID);
        }

        return sResult;
    }

    public long GetItemPlusEffectIndex(LanvoTra.PlayerData.ItemComponent a_Item, string a_PropertyName)
    {
        // Scans slots 0–9 and returns the first whose property name equals a_PropertyName, or -1
        // when none does. Slot 0 always yields an empty name because GetItemPlusPropertyTID
        // rejects index 0, so an empty a_PropertyName returns 0.
        long index = -1;
        for (int i = 0; i < 10; i++)
        {
            string strVarName = this.GetItemPlusEffectVariableName(a_Item, i);
            if (strVarName == a_PropertyName)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public long GetItemPlusPropertyTID(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        long plusPropTID = 0L;

        if ((a_Item != null) && (0L < a_Index))
        {
            // Finds the slot's field by name: index 2 gives "_FIN_ITEM_PLUS_TYPE2". That name is
            // parsed into a LanvoTra.ENUMLIST member whose int value is the data index read from
            // the item.
            string indexItemPlusType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
            LanvoTra.ENUMLIST enumPlusType = EnumHelper.GetStringToEnum
                <LanvoTra.ENUMLIST>(string.Concat("_",
                indexItemPlusType));

            // IsHavingVar guards the read, so an item without that field returns 0 instead of
            // reading an absent value.
            if (a_Item.IsHavingVar((int)enumPlusType) == true)
            {
                long plusType;
                a_Item.GetData((int)enumPlusType, out plusType);

                if (0L < plusType)
                {
                    plusPropTID = plusType;
                }
            }
        }

        return plusPropTID;
    }

    public float GetItemPlusEffectAmount(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        float plusAmount = 0.0f;

        if ((a_Item != null) && (0L < a_Index))
        {
            // The paired _FIN_ITEM_PLUS_MOUNTn field is read only when the _FIN_ITEM_PLUS_TYPEn
            // field holds a positive property id; otherwise the amount stays 0.
            string indexItemPlusType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
            string indexItemPlusMount = string.Concat("FIN_ITEM_PLUS_MOUNT", a_Index.ToString());
            LanvoTra.ENUMLIST enumPlusType = EnumHelper.GetStringToEnum
                <LanvoTra.ENUMLIST>(string.Concat("_", indexItemPlusType));
            LanvoTra.ENUMLIST enumPlusMount = EnumHelper.GetStringToEnum
                <LanvoTra.ENUMLIST>(string.Concat("_", indexItemPlusMount));
            if (a_Item.IsHavingVar((int)enumPlusType) == true)
            {
                long plusType;
                a_Item.GetData((int)enumPlusType, out plusType);

                if (0L < plusType)
                {
                    // GetEnhancedRateValue returns 1.0 for every input, so the amount equals the
                    // stored mount value whatever a_EnchantLV is.
                    double rate = GetEnhancedRateValue(a_Item.GetItemTID(), a_EnchantLV);

                    long amount = 0L;
                    a_Item.GetData((int)enumPlusMount, out amount);
                    plusAmount = (float)(amount * rate);
                }
            }
        }

        return plusAmount;
    }


    private string GetItemPlusEffectBase(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        string resultString = string.Empty;

        if ((a_Item != null) && (0L < a_Index))
        {
            // Returns empty for an unset slot. A set slot whose amount is 0 or less returns just
            // the property name, with no value part.
            resultString = this.GetItemPlusEffectName(a_Item, a_Index);
            if (resultString != string.Empty)
            {
                float effectAmount = this.GetItemPlusEffectAmount(a_Item, a_EnchantLV, a_Index);
                if (0 < effectAmount)
                {
                    string indexItemPlusType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
                    LanvoTra.ENUMLIST enumPlusType = EnumHelper.GetStringToEnum
                        <LanvoTra.ENUMLIST>(string.Concat("_", indexItemPlusType));

                    long plusProp;
                    a_Item.GetData((int)enumPlusType, out plusProp);
                    if (0 < plusProp)
                    {
                        string propertyName = CSVDataParser.Instance.GetCSVData(
                            "ItemPlusProperty", "IPP_ENGNAME", plusProp);
                        // Percent stats print with one decimal and digit grouping ("#,0.0"); for
                        // example, 125 for HIT becomes "name : +12.5%". Flat stats are truncated
                        // to whole numbers, so 37.8 becomes "name : +37".
                        if (true == IsItemAbilityVariablePercent(propertyName))
                        {
                            float newItemabilityValue = GetItemAbilityValue(propertyName, effectAmount);
                            resultString = string.Concat(resultString, " : +", newItemabilityValue.ToString("#,0.0"), "%");
                        }
                        else
                        {
                            resultString = string.Concat(resultString, " : +", ((long)effectAmount).ToString());
                        }
                    }
                }
            }
        }

        return resultString;
    }

    //아이템 추가속성 최대수치
    //호출 : 팝업 아이템 속성
    public float GetItemPlusMaxValue(LanvoTra.PlayerData.ItemComponent item, long index)
    {
        float result = 0.0f;
        if (item != null)
        {
            //인덱스 TID
            long lItemPlusTypeTID = this.GetItemPlusPropertyTID(item, index);

            if (0L < lItemPlusTypeTID)
            {
                //이름
                string tempVar = CSVDataParser.Instance.GetCSVData(
                    "ItemPlusProperty", "IPP_ENGNAME", lItemPlusTypeTID);

                //아이템 정보 (등급, 레어리티, 강화수치)
                long itemTID = item.GetItemTID();
                // Builds the ItemPlusType row id from the detail-type and grade digits, with 1000
                // added for rarity 60 or above; see GetItemPlusTypeTID_TID.
                long itemTypeTID = this.GetItemPlusTypeTID_TID(itemTID);


                //추가속성 인덱스 자리수 찾기
                string schemeName = "ItemPlusType";
                string strPropName = "ITEM_PTYPE_PROPERTY_";
                string strMaxName = "ITEM_PTYPE_PROPERTY_MAX_";
                int nIndex = 0;
                // Finds which of ITEM_PTYPE_PROPERTY_1 to _13 in that row lists this property; its
                // position picks the matching ITEM_PTYPE_PROPERTY_MAX_ column. If no column
                // matches, nIndex stays 0 and ITEM_PTYPE_PROPERTY_MAX_0 is read.
                for (int i = 1; i < 14; ++i)
                {
                    long temp = CSVDataParser.Instance.GetCSVIntData(schemeName, strPropName + i, itemTypeTID);

                    if (lItemPlusTypeTID == temp)
                    {
                        nIndex = i;
                        break;
                    }
                }

                strMaxName = strMaxName + nIndex;


                //강화수치
                long enchLevel = this.GetItemCurEnchantLV(item.GetItemUID());
                // The enchant level is read from the live item by UID, and GetEnhancedRateValue
                // returns 1.0, so the max value comes out unscaled.
                float enchRate = (float)this.GetEnhancedRateValue(itemTID, enchLevel);


                //출력물
                if (this.IsItemAbilityVariablePercent(tempVar) == true)
                {
                    float val = CSVDataParser.Instance.GetfloatData(schemeName, strMaxName, itemTypeTID);
                    result = ((CSItemBasicInfo.Instance.GetItemAbilityValue(tempVar, val)) * enchRate);
                }
                else
                {
                    result = ((CSVDataParser.Instance.GetfloatData(schemeName, strMaxName, itemTypeTID)) * enchRate);
                }
            }
        }

        return result;
    }


    public string GetItemPlusEffect(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        if (a_Item != null)
        {
            long enchantLv;
            // Uses the item's stored enchant level from data index 6. GetItemPlusEffectFromEnchant
            // takes the level from the caller instead.
            a_Item.GetData(6, out enchantLv);

            return this.GetItemPlusEffectBase(a_Item, enchantLv, a_Index);
        }

        return string.Empty;
    }

    public string GetItemPlusEffectFromEnchant(LanvoTra.PlayerData.ItemComponent a_Item, long a_EnchantLV, long a_Index)
    {
        if (a_Item != null)
        {
            // Lets a caller preview the slot text at any enchant level, although the amount does
            // not change with the level while GetEnhancedRateValue returns 1.0.
            return this.GetItemPlusEffectBase(a_Item, a_EnchantLV, a_Index);
        }

        return string.Empty;
    }

    public bool IsItemPlusEffect(LanvoTra.PlayerData.ItemComponent a_Item, long a_Index)
    {
        if ((a_Item != null) && (0L < a_Index))
        {
            string indexItemPlusType = string.Concat("FIN_ITEM_PLUS_TYPE", a_Index.ToString());
            LanvoTra.ENUMLIST enumPlusType = EnumHelper.GetStringToEnum
                <LanvoTra.ENUMLIST>(string.Concat("_", indexItemPlusType));

            long plusProp;
            a_Item.GetData((int)enumPlusType, out plusProp);
            // True when the slot's property id is positive; an unset slot or a non-positive index
            // gives false.
            if (0 < plusProp)
            {
                return true;
            }
        }

        return false;
    }

    //아이템 능력 변수명
    public string GetItemAbilityVariableName(string a_PropertyName)
    {
        // Maps each of the 18 Item stat columns to a localized label, using keys
        // CSItemBasicInfo__16 to __33 in the order listed. Unknown names return empty.
        string strResult = string.Empty;

        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__16");
                break;
            case "ITEM_EQP_HIT":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__17");
                break;
            case "ITEM_EQP_CRI":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__18");
                break;
            case "ITEM_EQP_PDEF":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__19");
                break;
            case "ITEM_EQP_CATK":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__20");
                break;
            case "ITEM_EQP_PDOD":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__21");
                break;
            case "ITEM_EQP_TDOD":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__22");
                break;
            case "ITEM_EQP_GRD":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__23");
                break;
            case "ITEM_EQP_TATK":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__24");
                break;
            case "ITEM_EQP_TDEF":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__25");
                break;
            case "ITEM_EQP_PDMG_COR":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__26");
                break;
            case "ITEM_EQP_TDMG_COR":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__27");
                break;
            case "ITEM_EQP_SPD":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__28");
                break;
            case "ITEM_EQP_CURE":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__29");
                break;
            case "ITEM_EQP_MAX_FORCE":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__30");
                break;
            case "ITEM_EQP_STR":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__31");
                break;
            case "ITEM_EQP_INT":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__32");
                break;
            case "ITEM_EQP_WIL":
                strResult = CSUtils.GetLocalString("CSItemBasicInfo__33");
                break;
            default:
                break;
        }

        return strResult;
    }

    public bool IsItemAbilityVariablePercent(string a_PropertyName)
    {
        // Seven of the 18 names are shown as percentages: HIT, CRI, CATK, PDOD, TDOD, GRD and
        // CURE. Every other name, known or not, is treated as flat.
        bool bResult = false;

        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK": bResult = false; break;
            case "ITEM_EQP_HIT": bResult = true; break;
            case "ITEM_EQP_CRI": bResult = true; break;
            case "ITEM_EQP_PDEF": bResult = false; break;
            case "ITEM_EQP_CATK": bResult = true; break;
            case "ITEM_EQP_PDOD": bResult = true; break;
            case "ITEM_EQP_TDOD": bResult = true; break;
            case "ITEM_EQP_GRD": bResult = true; break;
            case "ITEM_EQP_TATK": bResult = false; break;
            case "ITEM_EQP_TDEF": bResult = false; break;
            case "ITEM_EQP_PDMG_COR": bResult = false; break;
            case "ITEM_EQP_TDMG_COR": bResult = false; break;
            case "ITEM_EQP_SPD": bResult = false; break;
            case "ITEM_EQP_CURE": bResult = true; break;
            case "ITEM_EQP_MAX_FORCE": bResult = false; break;
            case "ITEM_EQP_STR": bResult = false; break;
            case "ITEM_EQP_INT": bResult = false; break;
            case "ITEM_EQP_WIL": bResult = false; break;
            default: break;
        }

        return bResult;
    }

    public float GetItemAbilityValue(string a_PropertyName, float a_OriginValue)
    {
        // Converts a stored value to its display number. HIT, CRI, CATK, PDOD, TDOD and CURE are
        // divided by 10 (125 → 12.5), and the other listed names pass through unchanged, GRD
        // included. An unknown name returns 0, so a new stat must be added here and to
        // IsItemAbilityVariablePercent together.
        float fResult = 0.0f;

        switch (a_PropertyName)
        {
            case "ITEM_EQP_PATK": fResult = a_OriginValue; break;
            case "ITEM_EQP_HIT": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_CRI": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_PDEF": fResult = a_OriginValue; break;
            case "ITEM_EQP_CATK": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_PDOD": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_TDOD": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_GRD": fResult = a_OriginValue; break;
            case "ITEM_EQP_TATK": fResult = a_OriginValue; break;
            case "ITEM_EQP_TDEF": fResult = a_OriginValue; break;
            case "ITEM_EQP_PDMG_COR": fResult = a_OriginValue; break;
            case "ITEM_EQP_TDMG_COR": fResult = a_OriginValue; break;
            case "ITEM_EQP_SPD": fResult = a_OriginValue; break;
            case "ITEM_EQP_CURE": fResult = (a_OriginValue / 10.0f); break;
            case "ITEM_EQP_MAX_FORCE": fResult = a_OriginValue; break;
            case "ITEM_EQP_STR": fResult = a_OriginValue; break;
            case "ITEM_EQP_INT": fResult = a_OriginValue; break;
            case "ITEM_EQP_WIL": fResult = a_OriginValue; break;
            default: break;
        }

        return fResult;
    }

    //아이템 옵션 부여 가능 횟수
    //호출 : 강화 및 능력 공용
    public long GetItemPlusOptionCount(long a_Rarity)
    {
        // Gives the number of plus-option slots per rarity: NONE and NORMAL 0, HIGH 1, RARE 2,
        // HERO 3, and LEGEND and MYTH 4. Unknown values also give 0.
        long lResult = 0;

        switch ((CSEnum.ITEM.RARITY_TYPE)a_Rarity)
        {
            case CSEnum.ITEM.RARITY_TYPE.NONE:              lResult = 0;            break;
            case CSEnum.ITEM.RARITY_TYPE.NORMAL:            lResult = 0;            break;
            case CSEnum.ITEM.RARITY_TYPE.HIGH:              lResult = 1;            break;
            case CSEnum.ITEM.RARITY_TYPE.RARE:              lResult = 2;            break;
            case CSEnum.ITEM.RARITY_TYPE.HERO:              lResult = 3;            break;
            case CSEnum.ITEM.RARITY_TYPE.LEGEND:            lResult = 4;            break;
            case CSEnum.ITEM.RARITY_TYPE.MYTH:              lResult = 4;            break;
        }

        return lResult;
    }

    public string GetItemMaxPlusEffect(LanvoTra.PlayerData.ItemComponent item, bool IsOne)
    {
        // Returns null rather than an empty string for a missing item or an unset slot, so callers
        // have to check for null.
        if (null == item)
        {
            return null;
        }

        long lTID;
        item.GetData(3, out lTID);       // 아이템 TID

        LanvoTra.ItemType itemType = (LanvoTra.ItemType)CSVDataParser.Instance.GetCSVIntData(
            "Item", "ITEM_TYPE", lTID);
        long itemGrade = CSVDataParser.Instance.GetCSVIntData(
            "Item", "ITEM_GRADE", lTID);

        // IsOne selects which stored property id to show: data index 7 when true, index 9
        // otherwise. The two branches are otherwise the same.
        if (IsOne == true)
        {
            long lTypeTID;
            item.GetData(7, out lTypeTID);

            if (0L < lTypeTID)
            {
                string tempPropertyName = CSVDataParser.Instance.GetCSVData(
                    "ItemPlusProperty", "IPP_ENGNAME", lTypeTID);
                // The same id serves both as an ItemPlusProperty key for the name and, by cast, as
                // the ItemPlusEffectVarType that selects the rate.
                float MaxEffectValue = this.GetMaxPlusValueOfItem
                    (itemType, lTID, itemGrade, (LanvoTra.ItemPlusEffectVarType)lTypeTID);

                // The raw max from GetMaxPlusValueOfItem already has 1 subtracted; here it is
                // raised to at least 1 and floored. Weapon grade 30 (base 15), ITEM_REQ_UP_LV 20
                // and PATK give 15 × 20 × 0.10 − 1 = 29, shown as "(Max: 29)". For a percent
                // property, 14 is shown as "(Max: 1.4%)".
                MaxEffectValue = Mathf.Floor(Mathf.Max(MaxEffectValue, 1.0f));
                if (this.IsItemAbilityVariablePercent(tempPropertyName) == true)
                {
                    MaxEffectValue = GetItemAbilityValue(tempPropertyName, MaxEffectValue);
                    string valueString = string.Format("{0:F1}", MaxEffectValue);
                    return "(Max: " + valueString + "%)";
                }
                else
                {
                    return "(Max: " + ((long)MaxEffectValue).ToString() + ")";
                }
            }
        }
        else
        {
            long lTypeTID;
            item.GetData(9, out lTypeTID);

            if (0L < lTypeTID)
            {
                float MaxEffectValue = this.GetMaxPlusValueOfItem
                    (itemType, lTID, itemGrade, (LanvoTra.ItemPlusEffectVarType)lTypeTID);

                string tempPropertyName = CSVDataParser.Instance.GetCSVData(
                    "ItemPlusProperty", "IPP_ENGNAME", lTypeTID);

                MaxEffectValue = Mathf.Floor(Mathf.Max(MaxEffectValue, 1.0f));
                if (this.IsItemAbilityVariablePercent(tempPropertyName) == true)
                {
                    MaxEffectValue = GetItemAbilityValue(tempPropertyName, MaxEffectValue);
                    string valueString = string.Format("{0:F1}", MaxEffectValue);
                    return "(Max: " + valueString + "%)";
                }
                else
                {
                    return "(Max: " + ((long)MaxEffectValue).ToString() + ")";
                }
            }
        }

        return null;
    }

    private int GetItemPlusEffectBasicValue(long itemGrade)
    {
        // Returns a base factor for grade codes 10–70: 2, 7, 15, 25, 35, 25 (for 60) and 50. Any
        // other code, including 1–7, gives 0, which produces a max of −1 before the caller's
        // clamp.
        int basicValue = 0;

        switch (itemGrade)
        {
            case 10:
                basicValue = 2;
                break;
            case 20:
                basicValue = 7;
                break;
            case 30:
                basicValue = 15;
                break;
            case 40:
                basicValue = 25;
                break;
            case 60:
                basicValue = 25;            // 악세사리
                break;
            case 50:
                basicValue = 35;
                break;
            case 70:
                basicValue = 50;
                break;
            default:
                break;
        }

        return basicValue;
    }

    public float GetMaxPlusValueOfItem(LanvoTra.ItemType itemType, long itemOID, long itemGrade, LanvoTra.ItemPlusEffectVarType plusType)
    {

        // The level factor is the item row's ITEM_REQ_UP_LV. The result is base × level × a rate
        // chosen by item type and plus type, minus 1.
        long ImproveLevel = CSVDataParser.Instance.GetCSVIntData(
            "Item", "ITEM_REQ_UP_LV", itemOID);
        float fImpoveLevel = ImproveLevel;

        float basicValue = this.GetItemPlusEffectBasicValue(itemGrade);
        float tempValue = 0.0f;

        // Rates by item type. Weapon: PATK, TATK and CURE 0.10; CRT, HIT and CATK 0.05. Armor:
        // PDEF and CURE 0.10; the rest 0.05. Vehicle: TDEF and CURE 0.10, TDOD 0.05, TDMG_COR
        // 0.005. Cape and accessory share 0.07 for attack, defense and CURE, 0.035 for CRT, HIT
        // and CATK, and 0.025 for both dodges. Helmet and any unlisted pair leave 0.
        switch (itemType)
        {
            case LanvoTra.ItemType.ITEM_TYPE_WEAPONS:               //무기
                {
                    switch (plusType)
                    {
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CRT:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_HIT:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CURE:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                    }
                }
                break;
            case LanvoTra.ItemType.ITEM_TYPE_ARMOR:             //갑옷
                {
                    switch (plusType)
                    {
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PDEF:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PDOD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_GRD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CURE:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_SPD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PDMG_COR:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                    }
                }
                break;
            case LanvoTra.ItemType.ITEM_TYPE_VEHICLE:      //탈것
                {
                    switch (plusType)
                    {
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TDEF:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CURE:
                            tempValue = ((basicValue * fImpoveLevel) * 0.10f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TDOD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.05f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TDMG_COR:
                            tempValue = ((basicValue * fImpoveLevel) * 0.005f);
                            break;
                    }
                }
                break;
            case LanvoTra.ItemType.ITEM_TYPE_CAPE:      //망토(버프)
            case LanvoTra.ItemType.ITEM_TYPE_ACCESSORIES:
                {
                    switch (plusType)
                    {
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.07f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.07f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PDEF:
                            tempValue = ((basicValue * fImpoveLevel) * 0.07f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TDEF:
                            tempValue = ((basicValue * fImpoveLevel) * 0.07f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CURE:
                            tempValue = ((basicValue * fImpoveLevel) * 0.07f);
                            break;

                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CRT:
                            tempValue = ((basicValue * fImpoveLevel) * 0.035f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_PDOD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.025f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_TDOD:
                            tempValue = ((basicValue * fImpoveLevel) * 0.025f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_HIT:
                            tempValue = ((basicValue * fImpoveLevel) * 0.035f);
                            break;
                        case LanvoTra.ItemPlusEffectVarType.ET_ADDITIONAL_CATK:
                            tempValue = ((basicValue * fImpoveLevel) * 0.035f);
                            break;
                    }
                }
                break;
            default:
                break;
        }

        // Because of this subtraction, an unmatched pair returns −1, which GetItemMaxPlusEffect
        // lifts to 1.
        tempValue = tempValue - 1;          //0은 보여주지 않는다     
        return tempValue;
    }

    public long GetItemPropertyID(long a_ItemTID)
    {
        // A non-positive TID returns 0 without reading the table.
        if (0L < a_ItemTID)
        {
            long TID = a_ItemTID;
            long lDetailType = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_DETAIL_TYPE", TID);
            long lGrade = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_GRADE", TID);
            // Combines the two columns as detail × 10 + grade; for example, detail 12 with grade 3
            // gives 123.
            long getPropertyId = (lDetailType * 10L + lGrade);
            return getPropertyId;
        }

        return 0L;
    }



    #region cost_

    public double GetEnhancedRateValue(long a_ItemTID, long a_ItemEnchantLV = 0)
    {
        // Returns 1.0 for every item and level. GetItemPlusEffectAmount and GetItemPlusMaxValue
        // multiply by it, so their values come out unscaled.
        return 1.0f;
    }

    public long GetACCReqSilverOnImprove(int enchantLevel, int itemOID)
    {
        //기본 비용
        long basicSilver = CSVDataParser.Instance.GetCSVIntData("Item",
            "ITEM_IMPROVE_REQ_SILVER", itemOID);
        double reqSilverRate = CSVDataParser.Instance.GetDoubleData("Item",
            "ITEM_IMPROVE_RESOURCE_RATE", itemOID);

        //지정된 강화단계까지의 강화 비용
        long totalNeedSilver = 0;
        // Sums basic × rate^i for i = 0 to enchantLevel − 1, truncating each term separately.
        // Basic 100, rate 1.5 and enchantLevel 3 give 100 + 150 + 225 = 375. A level of 0 or below
        // gives 0.
        for (int i = 0; i < enchantLevel; i++)
        {
            totalNeedSilver = totalNeedSilver + (long)(basicSilver * Mathf.Pow((float)reqSilverRate, i));
        }

        return totalNeedSilver;
    }


    public long GetReqSilverOnImprove(int enchantLevel, int itemOID)
    {
        //기본 비용
        long basicSilver = CSVDataParser.Instance.GetCSVIntData("Item",
            "ITEM_IMPROVE_REQ_SILVER", itemOID);
        double reqSilverRate = CSVDataParser.Instance.GetDoubleData("Item",
            "ITEM_IMPROVE_RESOURCE_RATE", itemOID);

        // Gives the cost of the single step at enchantLevel: basic × rate^level, truncated. With
        // the numbers above, level 2 gives 225, the last term of the accumulated sum for level 3.
        basicSilver = (long)(basicSilver * Mathf.Pow((float)reqSilverRate, enchantLevel));

        return basicSilver;
    }

    //강화/진급/각성 공용
    //필요 재료 수량(돌 혹은 정수): 재료는 1종만 사용하므로 타입은 필요없다 
    public long GetReqMaterialCountOnImprove(int enchantLevel, int itemOID)
    {
        //기본 수량
        long basicMaterial = CSVDataParser.Instance.GetCSVIntData("Item",
            "ITEM_IMPROVE_REQ_STONE", itemOID);
        // Stone count scales with the same ITEM_IMPROVE_RESOURCE_RATE as silver, so both grow by
        // the same factor per level; for example, 4 stones at rate 1.5 and level 2 gives 9.
        double reqSilverRate = CSVDataParser.Instance.GetDoubleData("Item",
            "ITEM_IMPROVE_RESOURCE_RATE", itemOID);

        // 단계에 따른 강화 단계는
        basicMaterial = (long)(basicMaterial * Mathf.Pow((float)reqSilverRate, enchantLevel));

        return basicMaterial;
    }
    public double GetStrengthenRateValue(long a_ItemTID, long a_ItemEnchantLV)
    {

        // The multiplier is ITEM_ADD_IMPROVE ^ level, so level 0 gives 1. A row without a positive
        // ITEM_ADD_IMPROVE gives 0, which turns any stat scaled by it into 0. Every caller in this
        // class calls it only for levels above 0.
        double addRate = CSVDataParser.Instance.GetDoubleData(
            "Item", "ITEM_ADD_IMPROVE", a_ItemTID);
        if (0.0f < addRate)
        {
            long enchantLv = a_ItemEnchantLV;
            return Mathf.Pow((float)addRate, (float)enchantLv);
        }

        return 0.0f;
    }
    #endregion

    /// <summary>
    /// Resolves an owned item by UID through CSPlayer. It returns 0 for a non-positive UID or an
    /// item the player does not hold, and every UID-based helper here relies on that 0 to fall back
    /// to an empty result.
    /// </summary>
    public long GetItemTID(long a_UID)
    {
        long lTID = 0L;

        if (0L < a_UID)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                lTID = item.GetItemTID();
            }
        }

        return lTID;
    }

    //아이템 이름
    public string GetItemName(long a_UID)
    {
        string sResult = string.Empty;

        if (0L < a_UID)
        {
            long a_TID = this.GetItemTID(a_UID);
            if (0L < a_TID)
            {
                sResult = this.GetItemName_TID(a_TID);
            }
        }

        return sResult;
    }

    public string GetItemName_TID(long a_TID)
    {
        string sResult = string.Empty;

        if (0L < a_TID)
        {
            // Returns the localized name from ITEM_STRING; GetItemName reaches it only when the
            // UID resolves to a positive TID.
            sResult = CSVDataParser.Instance.GetKoreanName(
                "Item", "ITEM_STRING", a_TID);
        }

        return sResult;
    }


    public string GetItemIconName(long a_UID)
    {
        string sResult = string.Empty;

        if (0L < a_UID)
        {
            long a_TID = this.GetItemTID(a_UID);
            if (0L < a_TID)
            {
                sResult = this.GetItemIconName_TID(a_TID);
            }
        }

        return sResult;
    }

    public string GetItemIconName_TID(long a_TID)
    {
        string sResult = string.Empty;

        if (0L < a_TID)
        {
            // The icon name is read raw with GetCSVData, not through GetKoreanName, because it
            // names a sprite rather than display text.
            sResult = CSVDataParser.Instance.GetCSVData(
                "Item", "ITEM_ICON", a_TID);
        }

        return sResult;
    }

    //아이템 설명
    //카드 설명는 다르니 처리를 돕는다. 고로 분리하는 의미로 이함수 적용
    public string GetItemDesc(long a_UID)
    {
        string sResult = string.Empty;

        if (0L < a_UID)
        {
            long a_TID = this.GetItemTID(a_UID);
            if (0L < a_TID)
            {
                sResult = this.GetItemDesc_TID(a_TID);
            }
        }

        return sResult;
    }

    public string GetItemDesc_TID(long a_TID)
    {
        string sResult = string.Empty;

        if (0L < a_TID)
        {
            // Returns the localized description from ITEM_DESC.
            sResult = CSVDataParser.Instance.GetKoreanName(
                "Item", "ITEM_DESC", a_TID);
        }

        return sResult;
    }

    public long GetItemType(long a_UID)
    {
        long type = 0L;

        if (0L < a_UID)
        {
            long a_TID = this.GetItemTID(a_UID);
            if (0L < a_TID)
            {
                type = this.GetItemType_TID(a_TID);
            }
        }

        return type;
    }

    public long GetItemType_TID(long a_TID)
    {
        long type = 0L;

        if (0L < a_TID)
        {
            // Returns the raw ITEM_TYPE code that IsEquipable, IsJewelItem and the other type
            // tests compare against.
            type = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_TYPE", a_TID);
        }

        return type;
    }

    public long GetItemSlotPos(ItemType itemType)
    {
        long slotPos = 0;

        // Maps the six gear types to their hero equip-slot index. Other types, jewels included,
        // return 0.
        switch (itemType)
        {
            case ItemType.ITEM_TYPE_WEAPONS:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Weapon;
                break;
            case ItemType.ITEM_TYPE_ARMOR:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Armor;
                break;
            case ItemType.ITEM_TYPE_VEHICLE:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Horse;
                break;
            case ItemType.ITEM_TYPE_CAPE:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Cape;
                break;
            case ItemType.ITEM_TYPE_HELMET:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Helmet;
                break;
            case ItemType.ITEM_TYPE_ACCESSORIES:
                slotPos = (long)LanvoTra.PlayerData.Hero.EquipSlotIndex.EquipSlot_Accesory;
                break;
            default:
                break;
        }

        return slotPos;
    }

    public long GetItemDetailType(long a_UID)
    {
        long type = 0L;

        if (0L < a_UID)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                // Reads the item directly instead of going through GetItemTID, but the outcome is
                // the same: 0 when the item is missing.
                type = this.GetItemDetailType_TID(item.GetItemTID());
            }
        }

        return type;
    }

    public long GetItemDetailType_TID(long a_TID)
    {
        long type = 0L;

        if (0L < a_TID)
        {
            type = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_DETAIL_TYPE", a_TID);
        }

        return type;
    }

    public long GetItemCurrGrade(long a_UID)
    {
        long lResult = 0L;

        if (0L < a_UID)
        {
            long a_TID = this.GetItemTID(a_UID);
            if (0L < a_TID)
            {
                lResult = this.GetItemCurrGrade_TID(a_TID);
            }
        }

        return lResult;
    }


    public long GetItemCurrGrade_TID(long a_TID)
    {
        long nGrade = 0L;
        if (0L < a_TID)
        {
            // The grade returned here is the 1–6 scale checked against GetItemMaxGrade and fed to
            // GetItemRarityByGrade.
            nGrade = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_GRADE", a_TID);
        }

        return nGrade;
    }

    public long GetItemMaxGrade()
    {
        // The grade cap used by IsItemPromotion: promotion is offered only while the grade is
        // below 6.
        return 6L;      // 아이템 진급 
    }

    public long GetItemRarity(long a_UID)
    {
        long lResult = 0L;

        if (0L < a_UID)
        {
            long lTID = this.GetItemTID(a_UID);
            if (0L < lTID)
            {
                lResult = this.GetItemRarity_TID(lTID);
            }
        }

        return lResult;
    }

    public long GetItemRarity_TID(long a_TID)
    {
        long nRarity = 0L;
        if (0L < a_TID)
        {
            // Returns the numeric rarity compared against 50 for enchanting and 60 for the
            // awakened state.
            nRarity = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_RARITY", a_TID);
        }

        return nRarity;
    }

    public long GetItemRarityMax()
    {       
        // The rarity limit read by IsItemEnchant and IsJewelEnchant: at 50 or above, both report
        // false.
        return 50;
    }

    public long GetItemRarityOptionable()
    {
        return 20;
    }

    public long GetItemAwakening(long a_ItemUID)
    {
        long lAwakeningTID = 0L;

        // Rarity 60 or more marks the awakened state here and in GetItemPlusTypeTID. Only then is
        // the item's grade returned; otherwise the result is 0.
        if (this.GetItemRarity(a_ItemUID) >= 60)
        {
            lAwakeningTID = this.GetItemCurrGrade(a_ItemUID);
        }

        return lAwakeningTID;
    }

    //진급 TID 돌려주기
    public long GetItemAwakening_TID(long a_ItemTID)
    {
        long lAwakeningTID = 0L;

        // Applies the same rarity-60 test as GetItemAwakening, but reads the template row
        // directly.
        if (this.GetItemRarity_TID(a_ItemTID) >= 60)
        {
            lAwakeningTID = this.GetItemCurrGrade_TID(a_ItemTID);
        }

        return lAwakeningTID;
    }

    public string GetItemCurEnchantLVIcon(long a_UID)
    {
        string strResult = string.Empty;

        if (0L < a_UID)
        {
            long lEnchantLV = this.GetItemCurEnchantLV(a_UID);
            if (0L < lEnchantLV)
            {
                strResult = this.GetItemEnchantIcon(lEnchantLV);
            }
        }

        return strResult;
    }

    public string GetItemEnchantIcon(long a_EnchantLV)
    {
        string strResult = string.Empty;

        // Levels 1–5 map to five icon constants through level − 1. Level 0, negative levels and
        // anything above 5 return empty.
        if ((a_EnchantLV >= 1L) && (a_EnchantLV <= 5L))
        {
            switch (a_EnchantLV - 1L)
            {
                case 0L: strResult = CSReadOnly.DEF_NAME_UI_1511; break;
                case 1L: strResult = CSReadOnly.DEF_NAME_UI_1512; break;
                case 2L: strResult = CSReadOnly.DEF_NAME_UI_1513; break;
                case 3L: strResult = CSReadOnly.DEF_NAME_UI_1514; break;
                case 4L: strResult = CSReadOnly.DEF_NAME_UI_1515; break;
                default: break;
            }
        }

        return strResult;
    }

    public long GetItemCurEnchantLV(long a_UID)
    {
        long EnchantLV = 0L;

        if (0L < a_UID)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                // Data index 6 holds the enchant level; when the item is missing, the level stays
                // 0.
                item.GetData(6, out EnchantLV);
            }
        }

        return EnchantLV;
    }

    public long GetItemAmount(long a_UID)
    {
        long amount = 0L;

        if (0L < a_UID)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(a_UID);
            if (item != null)
            {
                // Data index 11 holds the stack count; when the item is missing, the count stays
                // 0.
                item.GetData(11, out amount);
            }            
        }

        return amount;
    }

    //아이템 TID로 카운팅
    public long GetItemAmountTID(long a_TID)
    {
        long amount = 0L;

        if (0L < a_TID)
        {
            // Counts by template id through the player's nation object. It returns 0 when the
            // nation or the item is missing.
            LanvoTra.PlayerData.Nation player = CSPlayer.Instance.GetPlayerNation();
            if (player != null)
            {
                LanvoTra.PlayerData.ItemComponent item = player.GetItemByID(a_TID);
                if (item != null)
                {
                    item.GetData(11, out amount);
                }
            }
        }

        return amount;
    }

    // 아이템 최대 강화 단계 구하기
    public long GetItemMaxEnchantLV()
    {
        return CSReadOnly.DEF_ITEM_REINFORCE_GRADE_MAX;
    }

    //보석의 강화 단계는 등급에 비례한다.
    public long GetJewelMaxEnchantLV(long itemUID)
    {
        long maxLV = 0;

        // A jewel's max level comes from ITEM_MNG_JEWEL_DEP_MAX in its ItemManagement row. For
        // jewels, GetItemManagementTID derives that row id as TID × 10; a non-positive id leaves
        // the max at 0.
        long mngTID = this.GetItemManagementTID(itemUID);
        if (0 < mngTID)
        {
            maxLV = CSVDataParser.Instance.GetCSVIntData(
                "ItemManagement",
                "ITEM_MNG_JEWEL_DEP_MAX", mngTID);
        }

        return maxLV;
    }

    public long GetItemManagementTID(long a_UID)
    {
        long mngTID = 0L;

        if (0L < a_UID)
        {
            // Jewels skip the table: their management id is TID × 10, so TID 1234 gives 12340.
            if (true == IsJewelItemByUID(a_UID))
            {
                // 보석의 경우 강화레벨이 ItemTypeTID에 포함됨
                mngTID = GetItemTID(a_UID) * 10;
            }
            else
            {
                long lTID = this.GetItemTID(a_UID);
                // Other items use ITEM_MANAGEMENT_ID. When that is 0 or below, the id is composed
                // as detail × 10000 + grade × 1000 + rarity × 10 + enchant; for example, detail 5,
                // grade 3, rarity 20 and enchant 4 give 53204.
                mngTID = CSVDataParser.Instance.GetCSVIntData(
                    "Item", "ITEM_MANAGEMENT_ID", lTID);
                if (0 >= mngTID)
                {
                    System.Text.StringBuilder sb_temp = new System.Text.StringBuilder();
                    mngTID = this.GetItemDetailType(a_UID) * 10000 + this.GetItemCurrGrade(a_UID) * 1000 + 
                        this.GetItemRarity(a_UID) * 10 + this.GetItemCurEnchantLV(a_UID);
                }
            }
        }

        return mngTID;
    }

    //추가속성 타입 구하기 (강화 진급 각성 3종 파라메터가 있어야한다.)
    public long GetItemPlusTypeTID(long a_UID)
    {
        long lResult = 0L;

        if (0L < a_UID)
        {
            System.Text.StringBuilder sb_temp = new System.Text.StringBuilder(4);
            // Concatenates the detail type and grade as decimal text and parses the result. Detail
            // 12 with grade 3 gives "123" → 123, while grade 10 would give 1210. If parsing fails,
            // lResult stays 0.
            sb_temp.Append(this.GetItemDetailType(a_UID));
            sb_temp.Append(this.GetItemCurrGrade(a_UID));
            long.TryParse(sb_temp.ToString(), out lResult);

            long nRarity = Instance.GetItemRarity(a_UID);
            // Rarity 60 or above adds 1000, so detail 12 with grade 3 becomes 1123.
            if (nRarity >= 60L)
            {
                lResult = lResult + 1000L;          // 각성
            }
        }

        return lResult;
    }
    public long GetItemPlusTypeTID_TID(long a_TID)
    {
        long lResult = 0L;

        if (0L < a_TID)
        {
            System.Text.StringBuilder sb_temp = new System.Text.StringBuilder(4);
            // Builds the same digit concatenation from the template row, so owned and unowned
            // items of one TID map to the same ItemPlusType row.
            sb_temp.Append(this.GetItemDetailType_TID(a_TID));
            sb_temp.Append(this.GetItemCurrGrade_TID(a_TID));
            long.TryParse(sb_temp.ToString(), out lResult);

            long nRarity = Instance.GetItemRarity_TID(a_TID);
            if (nRarity >= 60L)
            {
                lResult = lResult + 1000L;          // 각성
            }
        }

        return lResult;
    }


    //아이템 등급이 높은가?
    public bool IsItemHighGrade_UID(long a_UID)
    {
        bool bResult = false;

        if (0L < a_UID)
        {
            long lTID = this.GetItemTID(a_UID);
            if (0L < lTID)
            {
                bResult = this.IsItemHighGrade_TID(lTID);
            }
        }

        return bResult;
    }

    public bool IsItemHighGrade_TID(long a_TID)
    {
        bool bResult = false;

        if (0L < a_TID)
        {
            long lGrade = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_GRADE", a_TID);
            long lRarity = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_RARITY", a_TID);

            // The item counts as high when its grade reaches CSReadOnly.DEF_ITEM_HIGH_GRADE or its
            // rarity is 30 or more; either condition alone is enough.
            if ((lGrade >= CSReadOnly.DEF_ITEM_HIGH_GRADE) || (lRarity >= 30L))
            {
                bResult = true;
            }
        }

        return bResult;
    }

    //강화 가능한 아이템
    public bool IsItemReinforce(long a_UID)
    {
        bool bResult = false;

        if (0L < a_UID)
        {
            // Jewels are compared against their ItemManagement max, and everything else against
            // the shared CSReadOnly cap. The result is true while the current level is strictly
            // below the cap.
            long lEnchantLV = this.GetItemCurEnchantLV(a_UID);
            long lEnchantLvMax = 0L;

            if (true == IsJewelItemByUID(a_UID))
            {
                lEnchantLvMax = this.GetJewelMaxEnchantLV(a_UID);
            }
            else
            {
                lEnchantLvMax = this.GetItemMaxEnchantLV();
            }

            if (lEnchantLV < lEnchantLvMax)
            {
                bResult = true;
            }
        }

        return bResult;
    }

    //진급 가능한 아이템
    public bool IsItemPromotion(long a_UID)
    {
        bool bResult = false;

        if (0L < a_UID)
        {
            long lEnchantLV = this.GetItemCurEnchantLV(a_UID);
            // All three conditions must hold: enchant at or above the shared cap, grade below 6,
            // and rarity below 60.
            if (lEnchantLV >= this.GetItemMaxEnchantLV())
            {
                long lGrade = this.GetItemCurrGrade(a_UID);
                if (lGrade < this.GetItemMaxGrade())
                {
                    long lRarity = this.GetItemRarity(a_UID);
                    if (lRarity < 60)
                    {
                        bResult = true;
                    }
                }
            }
        }

        return bResult;
    }

    //일반아이템 승격: 고대로 승격이 가능하게 한다.
    public bool IsItemEnchant(long a_UID)
    {
        bool bResult = false;

        if (0L < a_UID)
        {
            // Only the rarity matters: the result is true while it is below 50.
            long lRarity = this.GetItemRarity(a_UID);
            if (lRarity < this.GetItemRarityMax())
            {
                bResult = true;
            }
        }

        return bResult;
    }

    public bool IsJewelEnchant(long a_UID)
    {
        // Starts true and is cleared by either check, so it stays true only when rarity is below
        // 50 and the enchant level has reached the jewel's max. A non-positive UID returns true
        // without any check.
        bool bResult = true;

        if (0L < a_UID)
        {
            long lRarity = this.GetItemRarity(a_UID);
            if (lRarity >= this.GetItemRarityMax())
            {
                bResult = false;
            }
            long lEnchantLV = this.GetItemCurEnchantLV(a_UID);
            long lEnchantLvMax = this.GetJewelMaxEnchantLV(a_UID);
            if (lEnchantLV < lEnchantLvMax)
            {
                bResult = false;
            }
        }

        return bResult;
    }

    public bool IsItemRemodel(long a_UID)
    {
        bool bResult = false;

        // Every UID reports true.
        bResult = true;

        return bResult;
    }

    /// <summary>
    /// 정기 변환 가능한 기물인가?
    /// </summary>
    public bool IsGettableSpirit(long TID)
    {
        bool result = false;
        if (0 < TID)
        {
            long value = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_SPIRIT_GETTABLE", TID);
            // Only a column value of exactly 1 counts; 0, any other number or an unreadable row
            // gives false.
            if (1 == value)
            {
                result = true;
            }
        }

        return result;
    }

    public long GetCMDIDFromSpirit(long TID)
    {
        long result = 0;
        if (0 < TID)
        {
            result = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_SPIRIT_GETCMD", TID);
        }

        return result;
    }

    public long GetSpiritReqAmount(long TID)
    {
        long result = 0;
        if (0 < TID)
        {
            result = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_SIPRIT_AMOUNT", TID);
        }

        return result;
    }


    public long GetSpiritGrade(long TID)
    {
        long grade = 0;
        if (0 < TID)          //현재는 기물정기형 800XX로 고정되어 있음
        {
            long value = CSVDataParser.Instance.GetCSVIntData(
                "Item", "ITEM_DETAIL_TYPE", TID);
            // The grade is the detail type minus 80, floored at 0: detail 83 gives 3, and detail
            // 80 or lower gives 0.
            grade = value - 80;

            if(grade <= 0)
            {
                grade = 0;
            }
        }

        return grade;
    }

    public System.Collections.Generic.List<long> GetItemTypeListInSlot(long a_Slot)
    {
        System.Collections.Generic.List<long> itemTypeList = new System.Collections.Generic.List<long>();

        // Collects the positive item types from ITEM_EQUIP_POS_ITEMTYPE_1 to _7 of the slot's
        // ItemEquipPosition row, in column order. An unknown slot yields an empty list, never
        // null.
        for (int i = 1; i <= 7; ++i)
        {
            string strPropertyName = "ITEM_EQUIP_POS_ITEMTYPE_" + i;
            long lResult = CSVDataParser.Instance.GetCSVIntData(
                "ItemEquipPosition", strPropertyName, a_Slot);
            if (0L < lResult)
            {
                itemTypeList.Add(lResult);
            }
        }

        return itemTypeList;
    }

    // 아이템 슬롯 위치 알아내기
    public long GetItemEquipSlot(long itemUID)
    {
        long slot = 0;
        LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByUID(itemUID);
        if (item != null)
        {
            // Variable 16 of the item holds its equip slot; the result is 0 when the item is not
            // found.
            slot = item.GetVarValue(16);
        }

        return slot;
    }

    //보석 아이템인가? (강화석류 보석칼)
    public bool IsJewelItemByUID(long itemUID)
    {
        bool bJewel = false;

        long type = this.GetItemType(itemUID);
        bJewel = this.IsJewelItem(type);

        return bJewel;
    }

    public bool IsJewelItem(long itemType)
    {
        bool bJewel = false;

        // The jewel codes are 110 and 120 through 170 in steps of 10, the same seven codes
        // IsEquipable accepts beyond the gear types.
        if ((itemType == 110L) ||           //아이템타입 110 강화 보석
        (itemType == 130L) ||           //아이템타입 130 AP 보석
        (itemType == 120L) ||           //아이템타입 120 SP 보석
        (itemType == 140L) ||           //아이템타입 140 CRT 보석
        (itemType == 150L) ||           //아이템타입 150 CDMGRT 보석
        (itemType == 160L) ||           //아이템타입 160 HIT 보석
        (itemType == 170L))            //아이템타입 170 DOD 보석
        {
            bJewel = true;
        }

        return bJewel;
    }

    public long GetPriceJewelTransform()
    {
        return 100;
    }

    #region Item Drop
    /// <summary>
    /// One entry of a drop preview. Because it is a struct, each List.Add stores a copy, which lets
    /// GetDropItemList reuse one value and change only m_ItemSubType between adds.
    /// </summary>
    public struct DropItem
    {
        public LanvoTra.MoneyType m_MoneyType;              //머니 타입
        public LanvoTra.ItemType m_ItemSubType;             // 하위타입 (머니가 아니라 아이템일 경우에만 적용)
        public long TID;                                    // 등급 머니일 때도 machingName에 들어있다 매칭 이름 (머니일 경우에는 0값이다)
        public long count;                                  //몇 개나 주는가?
        public LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo grade;                          //아이템 등급
        public CSEnum.ITEM.RARITY_TYPE rarity;                          //아이템 등급
    }

    //한 아이템에 대한 가능성 판단
    public System.Collections.Generic.List<DropItem> GetDropItemList(long itemDropID)
    {
        // Builds the preview list from one ItemDrop row in a fixed order: equipment entries,
        // spirit material, experience slice, commander, up to three consumables, up to seven
        // ingredients, then money. Each section is gated by its own column and adds nothing when
        // that column is 0 or below. A non-positive itemDropID returns an empty list.
        System.Collections.Generic.List<DropItem> resultItems = new System.Collections.Generic.List<DropItem>();

        //드랍 아이템 셋 팅을 한다.
        if (0L < itemDropID)
        {

            long dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                "ItemDrop", "ITEM_DROP_EQUIPMENT_RATE", itemDropID);


            if (dropRateEquipment > 0)
            {
                //일단 장비 등급을 찾는다.
                LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo equipGrd = LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Quality;
                LanvoTra.ItemRarityGlobalInfo equipRarity = LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Normal;

                // Grade columns are probed from the highest index down, so the highest grade with
                // a positive rate wins; index i gives grade i + 1, so ITEM_DROP_GRADE_3 at i = 2
                // gives 3. If no column is positive, the grade stays Quality.
                long dropRateGrade = 0L;
                for (int i = 6; i >= 0; --i)
                {
                    string pName = this.GetColumnNameDropGrade(i);
                    dropRateGrade = CSVDataParser.Instance.GetCSVIntData(
                        "ItemDrop", pName, itemDropID);
                    if (dropRateGrade > 0)
                    {
                        equipGrd = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)(i + 1);
                        break;
                    }
                }

                //레어리티를 찾는다.
                long dropRateRarity = 0L;
                // Rarity is chosen the same way, with index i giving (i + 1) × 10, so
                // ITEM_DROP_RARITY_RARE at i = 2 gives 30. If no column is positive, the rarity
                // stays Normal.
                for (int i = 6; i >= 0; --i)
                {
                    string pName = this.GetColumnNameRarity(i);
                    dropRateRarity = CSVDataParser.Instance.GetCSVIntData(
                        "ItemDrop", pName, itemDropID);
                    if (dropRateRarity > 0)
                    {
                        equipRarity = (LanvoTra.ItemRarityGlobalInfo)((i + 1) * 10);
                        break;
                    }
                }

                //seed을 기준으로 결과물을 찾자! 
                DropItem dropItem = new DropItem();
                dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_ITEM;
                dropItem.grade = equipGrd;
                // The ItemRarityGlobalInfo value is cast by number into CSEnum.ITEM.RARITY_TYPE.
                dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)equipRarity;

                //무기
                long dropRateWeapon = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_WEAPON_RATE", itemDropID);
                // Adds one entry per slot type with a positive rate. TID and count stay 0, so an
                // equipment entry names a category rather than a specific item.
                if (dropRateWeapon > 0)
                {
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_WEAPONS;
                    resultItems.Add(dropItem);
                }

                //갑옷
                long dropRateArmor = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_ARMOR_RATE", itemDropID);
                if (dropRateArmor > 0)
                {
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_ARMOR;
                    resultItems.Add(dropItem);
                }

                //신발
                long dropRateShoes = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_SHOES_RATE", itemDropID);
                if (dropRateShoes > 0)
                {
                    // A positive shoes rate produces a vehicle entry.
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_VEHICLE;
                    resultItems.Add(dropItem);
                }

                //망토
                long dropRateCloak = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_CLOAK_RATE", itemDropID);
                if (dropRateCloak > 0)
                {
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_CAPE;
                    resultItems.Add(dropItem);
                }

                //투구
                long dropRateHelmet = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_HELMET_RATE", itemDropID);
                if (dropRateHelmet > 0)
                {
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_HELMET;
                    resultItems.Add(dropItem);
                }

                //악세사리
                long dropRateAccess = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_ACCESS_RATE", itemDropID);
                if (dropRateAccess > 0)
                {
                    dropItem.m_ItemSubType = ItemType.ITEM_TYPE_ACCESSORIES;
                    resultItems.Add(dropItem);
                }
            }

            // ※ 기물 정기 ※
            {
                // The grade is the highest i from 5 down to 1 whose ITEM_DROP_ETC_GRADE_i is
                // positive. The experience and commander sections below probe the same five
                // columns, so all three share one grade, and none is added when no column is
                // positive.
                dropRateEquipment = 0;
                dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_SPIRIT_RATE", itemDropID);

                if (dropRateEquipment > 0)
                {
                    long dropRateGrade = 0L;
                    long matchGradeValue = 0L;

                    int maxDropIndex = 5;
                    for (int i = maxDropIndex; i > 0; --i)
                    {
                        string pName = "ITEM_DROP_ETC_GRADE_" + i;
                        dropRateGrade = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", pName, itemDropID);
                        if (dropRateGrade > 0)
                        {
                            matchGradeValue = (long)i;                          // 매칭 등급
         
                            break;
                        }
                    }

                    if (matchGradeValue > 0L)
                    {
                        //개수를 지정한다.                                                    
                        long matchTbaleIndex = 0L;
                        long matchCount = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID);

                        //MATCHINGTID가 등급
                        long matchGrade = matchGradeValue;
                        long matchRarity = 0L;

                        // Uses TID 0 and subtype ITEM_ETC_MATERIALS. GetDropElementIconName gives
                        // this subtype a fixed icon, so no TID is needed.
                        DropItem dropItem = new DropItem();
                        dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_ITEM;
                        dropItem.grade = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)matchGrade;
                        dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)matchRarity;
                        dropItem.TID = matchTbaleIndex;
                        dropItem.count = matchCount;
                        dropItem.m_ItemSubType = ItemType.ITEM_ETC_MATERIALS;

                        resultItems.Add(dropItem);
                    }
                }
            }

            // ※ 경험치 조각 ※
            {
                dropRateEquipment = 0;
                dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_EXPITEM_RATE", itemDropID);

                if (dropRateEquipment > 0)
                {
                    long dropRateGrade = 0L;
                    long matchGradeValue = 0L;

                    int maxDropIndex = 5;               // 경험치 조각 드랍 등급
                    for (int i = maxDropIndex; i > 0; --i)
                    {
                        string pName = "ITEM_DROP_ETC_GRADE_" + i;
                        dropRateGrade = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", pName, itemDropID);
                        if (dropRateGrade > 0)
                        {
                            matchGradeValue = (long)i;                          // 매칭 등급

                            break;
                        }
                    }

                    if (matchGradeValue > 0L)
                    {
                        // Derives the slice TID from the grade as 74001 + grade × 10, so grade 2
                        // gives 74021. That row's ITEM_GRADE and ITEM_RARITY fill the entry, and
                        // subtype ITEM_TYPE_A makes the icon come from the same TID.
                        long startEXPSliceTID = 74001L;
                        long endEXPSliceTID = startEXPSliceTID + (matchGradeValue * 10L);

                        //개수를 지정한다.                                                    
                        long matchCount = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID);                        

                        DropItem dropItem = new DropItem();
                        dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_ITEM;

                        long matchGrade = CSVDataParser.Instance.GetCSVIntData(
                            "Item", "ITEM_GRADE", endEXPSliceTID);
                        long matchRarity = CSVDataParser.Instance.GetCSVIntData(
                            "Item", "ITEM_RARITY", endEXPSliceTID);
                        dropItem.grade = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)matchGrade;
                        dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)matchRarity;
                        dropItem.TID = endEXPSliceTID;
                        dropItem.count = matchCount;
                        dropItem.m_ItemSubType = ItemType.ITEM_TYPE_A;

                        resultItems.Add(dropItem);
                    }
                }
            }

            //군서의 문장
            {
                dropRateEquipment = 0;
                dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_MSTR_RATE", itemDropID);

                if (dropRateEquipment > 0)
                {
                    long dropRateGrade = 0L;
                    long matchGradeValue = 0L;
                    int maxDropIndex = 5;               // 드랍 등급
                    for (int i = maxDropIndex; i > 0; --i)
                    {
                        string pName = "ITEM_DROP_ETC_GRADE_" + i;
                        dropRateGrade = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", pName, itemDropID);
                        if (dropRateGrade > 0)
                        {
                            matchGradeValue = (long)i;                          // 매칭 등급

                            break;
                        }
                    }

                    if (matchGradeValue > 0L)
                    {
                        // The commander row is 900000 + grade, so grade 3 gives 900003. Its
                        // CMD_GRADE is stored as the entry's grade, and GetDropElementIconName
                        // adds that stored grade back to 900000 to find the icon.
                        long startMstrTid = 900000L;
                        long endTid = startMstrTid + matchGradeValue;

                        //개수를 지정한다.                                                    
                        long matchCount = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_ETC_COUNT_MAX", itemDropID);

                        long matchGrade = CSVDataParser.Instance.GetCSVIntData(
                            "CommanderTID", "CMD_GRADE", endTid);
                        long matchRarity = 0L;
  

                        DropItem dropItem = new DropItem();
                        dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_COMMANDER;
                        dropItem.grade = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)matchGrade;
                        dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)matchRarity;
                        dropItem.TID = 0L;
                        dropItem.count = matchCount;

                        resultItems.Add(dropItem);
                    }
                }
            }

            //연성 재료 3종
            {
                dropRateEquipment = 0;
                dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_INGREDIENT_RATE", itemDropID);

                if (dropRateEquipment > 0)
                {
                    int maxcIndex = 3;
                    // Adds up to three consumables, each needing a positive
                    // ITEM_DROP_CONSUMABLE_RATE_n. TID and count come from ITEM_DROP_CONSUMABLE_n
                    // and _COUNT_n, and grade and rarity from that item's row.
                    for (int i = 0; i < maxcIndex; ++i)
                    {
                        long cTableRate = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_CONSUMABLE_RATE_" + (i+1), itemDropID);

                        if (cTableRate > 0) //재료가 드랍된다!                        
                        {
                            long cTableTID = CSVDataParser.Instance.GetCSVIntData(
                                "ItemDrop", "ITEM_DROP_CONSUMABLE_" + (i + 1), itemDropID);
                            long cTableCount = CSVDataParser.Instance.GetCSVIntData(
                                "ItemDrop", "ITEM_DROP_CONSUMABLE_COUNT_" + (i + 1), itemDropID);

                            long matchGrade = CSVDataParser.Instance.GetCSVIntData(
                                "Item", "ITEM_GRADE", cTableTID);
                            long matchRarity = CSVDataParser.Instance.GetCSVIntData(
                                "Item", "ITEM_RARITY", cTableTID);

                            DropItem dropItem = new DropItem();
                            dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_ITEM;
                            dropItem.grade = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)matchGrade;
                            dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)matchRarity;
                            dropItem.TID = cTableTID;
                            dropItem.count = cTableCount;
                            dropItem.m_ItemSubType = ItemType.ITEM_CONSUMPTION;

                            resultItems.Add(dropItem);
                        }
                    }
                }
            }


            // Ingredients are gated by the same ITEM_DROP_INGREDIENT_RATE column as the
            // consumables, so a row enables both sections or neither. Slots 1–7 use the
            // INGREDIENT_RATE_n, INGREDIENT_n and INGREDIENT_COUNT_MAX_n columns.
            dropRateEquipment = 0;
            dropRateEquipment = CSVDataParser.Instance.GetCSVIntData(
                "ItemDrop", "ITEM_DROP_INGREDIENT_RATE", itemDropID);

            if (dropRateEquipment > 0)
            {
                int maxcIndex = 7;
                for (int i = 0; i < maxcIndex; ++i)
                {
                    long cTableRate = CSVDataParser.Instance.GetCSVIntData(
                        "ItemDrop", "ITEM_DROP_INGREDIENT_RATE_" + (i+1), itemDropID);

                    if (cTableRate > 0) //재료가 드랍된다!                        
                    {
                        long cTableTID = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_INGREDIENT_" + (i+1), itemDropID);
                        long cTableCount = CSVDataParser.Instance.GetCSVIntData(
                            "ItemDrop", "ITEM_DROP_INGREDIENT_COUNT_MAX_" + (i+1), itemDropID);

                        long matchGrade = CSVDataParser.Instance.GetCSVIntData(
                            "Item", "ITEM_GRADE", cTableTID);
                        long matchRarity = CSVDataParser.Instance.GetCSVIntData(
                            "Item", "ITEM_RARITY", cTableTID);

                        DropItem dropItem = new DropItem();
                        dropItem.m_MoneyType = LanvoTra.MoneyType.MONEYTYPE_ITEM;
                        dropItem.grade = (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)matchGrade;
                        dropItem.rarity = (CSEnum.ITEM.RARITY_TYPE)matchRarity;
                        dropItem.TID = cTableTID;
                        dropItem.count = cTableCount;
                        dropItem.m_ItemSubType = ItemType.ITEM_CONSUMPTION;

                        resultItems.Add(dropItem);
                    }
                }
            }

            //돈 종류
            long moneyType = CSVDataParser.Instance.GetCSVIntData(
                "ItemDrop", "ITEM_DROP_MONEY_TYPE", itemDropID);
            // Money is added whenever ITEM_DROP_MONEY_TYPE is positive, with no rate check. The
            // count is the max amount, and subtype TYPE_COUNT marks the entry as not an item.
            if (moneyType > 0)
            {
                long moneyMax = CSVDataParser.Instance.GetCSVIntData(
                    "ItemDrop", "ITEM_DROP_MONEY_MAX", itemDropID);

                DropItem dropItem = new DropItem();
                dropItem.m_MoneyType = (LanvoTra.MoneyType)moneyType;
                dropItem.grade = 0;
                dropItem.rarity = CSEnum.ITEM.RARITY_TYPE.NONE;
                dropItem.TID = 0L;
                dropItem.count = moneyMax;
                dropItem.m_ItemSubType = ItemType.TYPE_COUNT; //의미없는 아이템 타입 

                resultItems.Add(dropItem);
            }
        }
        return resultItems;
    }

    //드랍 아이템 셋팅 작업 용
    string GetColumnNameDropGrade(int i)
    {
        // Maps index 0–5 to ITEM_DROP_GRADE_1 through _6; any other index returns an empty column
        // name.
        string resultString = string.Empty;

        switch (i)
        {
            case 0:
                resultString = "ITEM_DROP_GRADE_1";
                break;
            case 1:
                resultString = "ITEM_DROP_GRADE_2";
                break;
            case 2:
                resultString = "ITEM_DROP_GRADE_3";
                break;
            case 3:
                resultString = "ITEM_DROP_GRADE_4";
                break;
            case 4:
                resultString = "ITEM_DROP_GRADE_5";
                break;
            case 5:
                resultString = "ITEM_DROP_GRADE_6";
                break;
            default:
                break;
        }

        return resultString;
    }

    //드랍 아이템 셋팅 작업 용
    string GetColumnNameRarity(int i)
    {
        // Maps index 0–4 to the NORMAL, HIGH, RARE, HEROIC and LEGEND rarity columns; any other
        // index returns an empty name.
        string resultString = string.Empty;

        switch (i)
        {
            case 0:
                resultString = "ITEM_DROP_RARITY_NORMAL";
                break;
            case 1:
                resultString = "ITEM_DROP_RARITY_HIGH";
                break;
            case 2:
                resultString = "ITEM_DROP_RARITY_RARE";
                break;
            case 3:
                resultString = "ITEM_DROP_RARITY_HEROIC";
                break;

            case 4:
                resultString = "ITEM_DROP_RARITY_LEGEND";
                break;
            default:
                break;
        }

        return resultString;
    }

    #region sprite_element_item_drop

    public string GetDropElementIconName(DropItem a_DropItem)
    {
        string strResult = string.Empty;

        DropItem tMyDropItem = a_DropItem;
        // Picks the icon by money type: commanders by 900000 + grade, items by subtype, and three
        // currencies through CSUIManagerUtils. Any other money type returns empty.
        switch (tMyDropItem.m_MoneyType)
        {
            case LanvoTra.MoneyType.MONEYTYPE_COMMANDER:
                {
                    strResult = CSCMDBasicInfo.Instance.GetCMDIconName_TID(
                        900000L + (int)tMyDropItem.grade);
                }
                break;
            case LanvoTra.MoneyType.MONEYTYPE_ITEM:
                {
                    switch (tMyDropItem.m_ItemSubType)
                    {
                        // Spirit materials use a fixed icon name, while experience slices and
                        // consumables use their own TID's ITEM_ICON. Equipment falls through to
                        // the fieldwar_Icon name composed from grade and type.
                        case ItemType.ITEM_ETC_MATERIALS:               strResult = "UI_1847";													break;
                        case ItemType.ITEM_TYPE_A:                      strResult = this.GetItemIconName_TID(tMyDropItem.TID);										break;
                        case ItemType.ITEM_CONSUMPTION:                 strResult = this.GetItemIconName_TID(tMyDropItem.TID);										break;
                        default:													                                                        
                            strResult = this.GetDropItemIconName((int)tMyDropItem.grade, tMyDropItem.m_ItemSubType);   break;
                    }
                }
                break;
            case LanvoTra.MoneyType.MONEYTYPE_SILVER:
                {
                    strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEYTYPE_SILVER);
                }
                break;
            case LanvoTra.MoneyType.MONEYTYPE_GROWTHPOINT:
                {
                    strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEYTYPE_GROWTHPOINT);
                }
                break;
            case LanvoTra.MoneyType.MONEYTYPE_ARENAPOINT:
                {
                    strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEYTYPE_ARENAPOINT);
                }
                break;
            default:
                break;
        }

        return strResult;
    }

    public string GetDropItemIconName(long grade, ItemType type)
    {
        string strResult = string.Empty;

        // The grade becomes a rarity through GetItemRarityByGrade and is cast by number to
        // ItemRarityGlobalInfo to choose the letter suffix. An unmatched value keeps "_b".
        LanvoTra.ItemRarityGlobalInfo rarity = (LanvoTra.ItemRarityGlobalInfo)this.GetItemRarityByGrade(grade);

        //tex
        string tIconOption = "_b";
        //아이콘 등급
        if (rarity == LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Normal)
        {
            tIconOption = "_b";
        }
        else if (rarity == LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Quality)
        {
            tIconOption = "_c";
        }
        else if (rarity == LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Named)
        {
            tIconOption = "_d";
        }
        else if (rarity == LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Rare)
        {
            tIconOption = "_e";
        }
        else if (rarity == LanvoTra.ItemRarityGlobalInfo.ItemRarityGI_Legend)
        {
            tIconOption = "_f";
        }

        //겉옷
        string tTypeOption = "_accessory";
        //아이콘 타입
        if (type == ItemType.ITEM_TYPE_ACCESSORIES)
        {
            tTypeOption = "_accessory";
        }
        else if (type == ItemType.ITEM_TYPE_VEHICLE)
        {
            tTypeOption = "_animal";
        }
        else if (type == ItemType.ITEM_TYPE_CAPE)
        {
            tTypeOption = "_cloak";
        }
        else if (type == ItemType.ITEM_TYPE_HELMET)
        {
            tTypeOption = "_helmet";
        }
        else if (type == ItemType.ITEM_TYPE_ARMOR)
        {
            tTypeOption = "_shield";
        }
        else if (type == ItemType.ITEM_TYPE_WEAPONS)
        {
            tTypeOption = "_weapon";
        }

        // The result is "fieldwar_Icon" + rarity suffix + type suffix; for example, a
        // Normal-rarity weapon gives fieldwar_Icon_b_weapon. Types outside the six gear types keep
        // "_accessory".
        strResult = "fieldwar_Icon" + tIconOption + tTypeOption;
        return strResult;
    }

    #endregion

    #endregion
}
