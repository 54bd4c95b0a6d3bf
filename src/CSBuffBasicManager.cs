/*
 * Maps commander buff stat fields to display buff categories and turns buff data into icon paths
 * and display text. The Instance getter builds the category table once on first use, so every
 * lookup relies on it and on CSVDataParser having its tables loaded. Category lookup takes a field
 * plus the row's CAE_BUFF_DIVD kind. The text builders walk every field from CAE_PATK up to
 * CAE_END, reading the AE_Commander column of that name or comparing type IDs from commander or
 * battle buff variables. Each value is then formatted by GetStringOfSupprotBuffValue as a plain
 * number, a per-mille percent or a percent.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;
using BTLBuff;

public class CSBuffBasicManager
{
    static CSBuffBasicManager _instance = null;
    static public CSBuffBasicManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSBuffBasicManager();
                // Filling runs inside the getter, so the table is filled before any lookup can
                // reach it.
                _instance.Init_CSBuffBasicManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Each field appears in at most one list, so a field maps to a single category. The first
    /// entry of each non-empty list is the field GetFieldByBuffType returns.
    /// </summary>
    Dictionary<BBuffinfoType, List<AE_Field>> _aeBuffTypeToFiledDic = new Dictionary<BBuffinfoType, List<AE_Field>>();
	/// <summary>
	/// Defaults to shown; Init_CSBuffBasicManager turns it off on mobile.
	/// </summary>
	bool _isBattleBuffView = true;
	#region 배틀 버프 Type

	void AddBBuffType_PER_PATK()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_PER_PATK);
		fieldList.Add(AE_Field.CAE_PATK);
		fieldList.Add(AE_Field.CAE_PPASS);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._PER_PATK, fieldList);
	}

	void AddBBuffType_PER_TATK()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_PER_TATK);
		fieldList.Add(AE_Field.CAE_TATK);
		fieldList.Add(AE_Field.CAE_TPASS);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._PER_TATK, fieldList);
	}

	void AddBBuffType_PER_PDEF()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_PER_PDEF);
		fieldList.Add(AE_Field.CAE_PDEF);
		fieldList.Add(AE_Field.CAE_PDOD);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._PER_PDEF, fieldList);
	}

	void AddBBuffType_PER_TDEF()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_PER_TDEF);
		fieldList.Add(AE_Field.CAE_TDEF);
		fieldList.Add(AE_Field.CAE_TDOD);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._PER_TDEF, fieldList);
	}

	void AddBBuffType_SPD()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_SPD);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._SPD, fieldList);
	}

	void AddBBuffType_HIT()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_HIT);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._HIT, fieldList);
	}

	void AddBBuffType_CRI()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_CRI);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._CRI, fieldList);
	}

	void AddBBuffType_DMG_COR()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_PDMG_COR);
		fieldList.Add(AE_Field.CAE_TDMG_COR);
		fieldList.Add(AE_Field.CAE_CATK);
		fieldList.Add(AE_Field.CAE_CCATK);
		fieldList.Add(AE_Field.CAE_CCRI);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._DMG_COR, fieldList);
	}

	void AddBBuffType_TACTICS()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		fieldList.Add(AE_Field.CAE_DROP_ITEM_PRO);
		fieldList.Add(AE_Field.CAE_DROP_EXP_PRO);
		fieldList.Add(AE_Field.CAE_TBTL_LEN);
		fieldList.Add(AE_Field.CAE_REF_ASPE);
		fieldList.Add(AE_Field.CAE_TBTL_ASPE);
		fieldList.Add(AE_Field.CAE_ACT);
		fieldList.Add(AE_Field.CAE_CURE);
		fieldList.Add(AE_Field.CAE_GRD);
		fieldList.Add(AE_Field.CAE_MAX_FORCE);
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._TACTICS, fieldList);
	}

	void AddBBuffType_SPECIAL()
	{
		List<AE_Field> fieldList = new List<AE_Field>();
		// _SPECIAL gets an empty list, because its category comes only from the buff kind, never
		// from a field.
		_aeBuffTypeToFiledDic.Add(BBuffinfoType._SPECIAL, fieldList);
	}

	void Init_CSBuffBasicManager()
	{
		// Clearing first matters because Dictionary.Add throws on a duplicate key.
		_aeBuffTypeToFiledDic.Clear();
		AddBBuffType_PER_PATK();
		AddBBuffType_PER_TATK();
		AddBBuffType_PER_PDEF();
		AddBBuffType_PER_TDEF();
		AddBBuffType_SPD();
		AddBBuffType_HIT();
		AddBBuffType_CRI();
		AddBBuffType_DMG_COR();
		AddBBuffType_TACTICS();
		AddBBuffType_SPECIAL();

		if (GlobalConfig.Instance.IsMobile())
			IsBattleBuffView = false;

	}
	#endregion

	#region Type 얻기

	public List<BBuffinfoType> GetBattleBuffTypeList(long buffID)
	{
		List<BBuffinfoType> typeList = new List<BBuffinfoType>();

		// The kind read from CAE_BUFF_DIVD is passed to GetBattleBuffType, so for a TACICS or
		// SPECIAL row every non-zero field yields that one type.
		long divd = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_BUFF_DIVD", buffID);
		long csvBuffType = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_BUFF_TYPE", buffID);
		long csvType = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", buffID);
		// Reads the column named after each enum member, so column names must match the enum. The
		// list keeps enum order and holds each type once.
		for (AE_Field field = AE_Field.CAE_PATK; field < AE_Field.CAE_END; ++field)
		{
			long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), buffID);
			if (value != 0)
			{
				BBuffinfoType type = GetBattleBuffType(field, divd);
				if (!typeList.Contains(type))
				{
					typeList.Add(type);
				}

			}
		}
		return typeList;
	}

	public BBuffinfoType GetBattleBuffType(AE_Field field, long cae_buff_divd)
	{
		switch ((BTLBuff.KindOfBuff)cae_buff_divd)
		{
			// Returns the category whose list holds the field, e.g. CAE_GRD gives _TACTICS and
			// CAE_CCRI gives _DMG_COR; a field in no list gives DEFAULT.
			case KindOfBuff.NORMAL:
				{
					var dicIter = _aeBuffTypeToFiledDic.GetEnumerator();
					while (dicIter.MoveNext())
					{
						BBuffinfoType key = dicIter.Current.Key;
						if (_aeBuffTypeToFiledDic[key].Contains(field))
						{
							return key;
						}
					}
				}
				return BBuffinfoType.DEFAULT;
			case KindOfBuff.TACICS:
				return BBuffinfoType._TACTICS;
			case KindOfBuff.SPECIAL:
				return BBuffinfoType._SPECIAL;
		}

		// Any kind other than the three handled also gives DEFAULT.
		return BBuffinfoType.DEFAULT;
	}

	public BTLBuff.AE_Field GetFieldByBuffType(BBuffinfoType type)
	{
		// _SPECIAL is excluded because its list is empty and indexing it would throw. CAE_END is
		// the not-found value, while e.g. _PER_PATK gives CAE_PER_PATK.
		if (type != BBuffinfoType._SPECIAL && _aeBuffTypeToFiledDic.ContainsKey(type))
		{
			return _aeBuffTypeToFiledDic[type][0];
		}

		return BTLBuff.AE_Field.CAE_END;
	}

	public List<AE_Field> GetBattleAeField(BBuffinfoType type)
	{
		if (_aeBuffTypeToFiledDic.ContainsKey(type))
		{
			// Returns the table's own list, so a caller that changes it changes the mapping for
			// every later lookup.
			return _aeBuffTypeToFiledDic[type];
		}

		return null;
	}
	#endregion

	#region BattleBuffType Icon

	public string GetIconOfBBuffinfoType(BBuffinfoType type)
	{
		switch (type)
		{
			case BBuffinfoType._PER_PATK: return "CompulsoryImg/AE/BUFF_PATK";
			case BBuffinfoType._PER_TATK: return "CompulsoryImg/AE/BUFF_TATK";
			case BBuffinfoType._PER_PDEF: return "CompulsoryImg/AE/BUFF_PDEF";
			case BBuffinfoType._PER_TDEF: return "CompulsoryImg/AE/BUFF_TDER";
			case BBuffinfoType._SPD: return "CompulsoryImg/AE/BUFF_SPD";
			case BBuffinfoType._HIT: return "CompulsoryImg/AE/BUFF_HIT";
			case BBuffinfoType._CRI: return "CompulsoryImg/AE/BUFF_CRI";
			case BBuffinfoType._DMG_COR: return "CompulsoryImg/AE/BUFF_DMG_COR";
			case BBuffinfoType._TACTICS: return "CompulsoryImg/AE/BUFF_TACTICS";
		}
		// _SPECIAL, DEFAULT and any other type have no icon and return null.
		return null;
	}
	#endregion

	#region Buff Value 얻기

	bool IsBufPermillageValue(AE_Field field) //배수 값
	{
		if (field == AE_Field.CAE_CRI) return true;
		if (field == AE_Field.CAE_CATK) return true;
		if (field == AE_Field.CAE_PDOD) return true;
		if (field == AE_Field.CAE_TDOD) return true;
		if (field == AE_Field.CAE_HIT) return true;
		if (field == AE_Field.CAE_CURE) return true;
		if (field == AE_Field.CAE_PPASS) return true;
		if (field == AE_Field.CAE_TPASS) return true;
		if (field == AE_Field.CAE_CCRI) return true;
		if (field == AE_Field.CAE_CCATK) return true;
		return false;
	}

	bool IsBufAbsoluteValue(AE_Field field) //절대값
	{
		if (field == AE_Field.CAE_PATK) return true;
		if (field == AE_Field.CAE_PDEF) return true;
		if (field == AE_Field.CAE_TATK) return true;
		if (field == AE_Field.CAE_TDEF) return true;
		if (field == AE_Field.CAE_SPD) return true;
		if (field == AE_Field.CAE_GRD) return true;
		if (field == AE_Field.CAE_PDMG_COR) return true;
		if (field == AE_Field.CAE_TDMG_COR) return true;
		if (field == AE_Field.CAE_TBTL_ASPE) return true;
		if (field == AE_Field.CAE_TBTL_LEN) return true;
		if (field == AE_Field.CAE_ACT) return true;
		return false;
	}

	public string GetStringOfSupprotBuffValue(BTLBuff.AE_Field field, long value)
	{
		// Absolute is checked before per-mille, and fields in neither list, such as the CAE_PER_
		// ones, are shown as percents already. Examples: CAE_PATK 120 gives "120", CAE_CRI 125
		// gives 0.125 × 100 = "12.5%", CAE_PER_PATK 15 gives "15%".
		if (IsBufAbsoluteValue(field))
		{
			return value.ToString();
		}
		else if (IsBufPermillageValue(field))
		{
			return ((float)value / 1000f) * 100 + "%";
		}
		return value.ToString() + "%";
	}

	string GetStringOfConvetingAePpID(BTLBuff.AE_Field field)
	{
		// Each percent field is named after its base stat, so it is swapped for that stat before
		// the lookup.
		if (field == BTLBuff.AE_Field.CAE_PER_PATK)
			field = BTLBuff.AE_Field.CAE_PATK;
		else if (field == BTLBuff.AE_Field.CAE_PER_PDEF)
			field = BTLBuff.AE_Field.CAE_PDEF;
		else if (field == BTLBuff.AE_Field.CAE_PER_TATK)
			field = BTLBuff.AE_Field.CAE_TATK;
		else if (field == BTLBuff.AE_Field.CAE_PER_TDEF)
			field = BTLBuff.AE_Field.CAE_TDEF;
		// The AEProperty row is keyed by the enum's numeric value.
		return CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
	}
	
	public string GetString_NameOfAEPowerList(long AEID, int index, out bool isSignal)
	{
		// Stays true when no entry is found.
		isSignal = true;

		int countOfList = 0;
		for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
		{
			long value = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), AEID);
			// Zero and GlobalVar.ErrorValue columns are skipped and not counted, so index is
			// 1-based over the remaining fields in enum order. An index of 0 or past the count
			// returns null.
			if (value != 0 && value != GlobalVar.ErrorValue)
			{
				++countOfList;
				if (countOfList == index)
				{
					string strValue = string.Empty;
					// A negative value gets no "+" because its own text already starts with "-".
					// E.g. CAE_PATK -20 gives "<name> -20" with isSignal false, and 30 gives
					// "<name> +30".
					if (value < 0)
					{
						isSignal = false;
					}
					else
					{
						strValue = "+";
					}

					strValue += GetStringOfSupprotBuffValue(field, value);
					return GetStringOfConvetingAePpID(field) + " " + strValue;
				}

			}
		}
		return null;
	}

	public long GetSupportorBuf(int Position, LanvoTra.PlayerData.Commander commander, out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
	{
		// All outputs start at zero, so a null commander or a position other than 10, 11 or 12
		// returns text ID 0 with zero types and values.
		long textID = 0;
		PlusType1 = 0;
		PlusValue1 = 0;
		PlusType2 = 0;
		PlusValue2 = 0;

		if (commander != null)
		{
			float heroAddP = commander.GetVarValue(106); //영웅 추가전투력
			float kindHeroAddP = commander.GetVarValue(108);
			float boardHeroP = commander.GetVarValue(107);
			float boardHeroCount = commander.GetVarValue(109);
			float myP = commander.GetVarValue(114); //지휘관 전투력

			#region 계산식
			float _1 = 5; //1
			float _2 = 3.45f; //2
			float _3 = 0.25f; //3
			float _4 = 5.5f; //4

			float _B = heroAddP + boardHeroP + kindHeroAddP; //B
			float _c = 1f + boardHeroCount * _3; //C
			float _E = myP; // E

			// Temp = (5 × B × C + E^3.45) / 5.5, where B sums three commander variables and C = 1
			// + 0.25 per unit of variable 109. Example: B = 100, variable 109 = 2 and E = 2 give C
			// = 1.5 and (750 + 10.93) / 5.5 ≈ 138.35.
			float _Temp = (_1 * _B * _c + Mathf.Pow(_E, _2)) / _4;

			#endregion

			switch (Position)
			{
				case 10:
					#region 연합체 생활
					textID = 4001;
					PlusType2 = 100018;
					PlusType1 = 100011;
					// The long casts truncate, so 138.35 becomes 138.
					PlusValue1 = (long)_Temp;
					PlusValue2 = (long)_Temp;
					#endregion
					break;
				case 11:
					#region 연합체 아레나 공격
					textID = 4011;
					PlusType1 = 100023;
					PlusType2 = 100024;
					// Halves the value and leaves the second value 0, so the support buff text
					// shows only one line for this position.
					_Temp = _Temp / 2f; //연합체 아레나 치명 확률 반토막
					PlusValue1 = (long)_Temp;
					PlusValue2 = 0;
					#endregion
					break;
				case 12:
					#region 연합체 공성 공격
					textID = 4021;
					PlusType1 = 100008;
					PlusType2 = 100016;
					PlusValue1 = (long)_Temp;
					PlusValue2 = (long)_Temp;
					#endregion
					break;
			}
		}

		return textID;

	}

	public string GetStringNameOfSupprotBuff(int position, LanvoTra.PlayerData.Commander commander)
	{
		long PlusType1;
		long PlusValue1;
		long PlusType2;
		long PlusValue2;
		// Only the type and value pairs are used here; the returned text ID is discarded.
		GetSupportorBuf(position, commander, out PlusType1, out PlusValue1, out PlusType2, out PlusValue2);


		string str = LanvoTra.StringManager.Instance.GetString_KR(3900720);
		string Filed1 = null;
		string Filed2 = null;

		for (AE_Field field = AE_Field.CAE_PATK; field < AE_Field.CAE_END; ++field)
		{
			// Types are matched against the parser's ID for each field, not against the enum value
			// itself.
			long csvField = CSVDataParser.Instance.GetEnumAEFiled(field);
			// A field only matches when its value is positive. Because of the else-if, a field
			// that matches type 1 is never tested against type 2, and a later matching field
			// overwrites an earlier line.
			if (PlusValue1 > 0 && PlusType1 == csvField)
			{
				Filed1 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
				Filed1 += " +" + GetStringOfSupprotBuffValue(field, PlusValue1);
			}
			else if (PlusValue2 > 0 && PlusType2 == csvField)
			{
				Filed2 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
				Filed2 += " +" + GetStringOfSupprotBuffValue(field, PlusValue2);
			}
		}

		if (Filed1 != null)
		{
			// Lines follow the header string, each after a "{N}" marker; a line with no match is
			// left out.
			str += "{N}" + Filed1;
		}
		if (Filed2 != null)
		{
			str += "{N}" + Filed2;
		}
		return str;
	}

	public string GetStringNameOfRaidBuff(long buffID, long isLeft)
	{
		CSBattleObject battleObject = null;
		// Only 1 selects the left commander; any other value selects the right one.
		if (isLeft == 1)
		{
			battleObject = CSBattleObjectMgr.Instance.GetBattleObject(CSBattleObjectMgr.Instance.LeftCommanderID);
		}
		else
		{
			battleObject = CSBattleObjectMgr.Instance.GetBattleObject(CSBattleObjectMgr.Instance.RightCommanderID);
		}

		// Returns null when the battle object or the buff is missing.
		if (battleObject == null)
			return null;

		LanvoTra.PlayerData.CSBuff buff = battleObject.Find_Buff(buffID);
		if (buff != null)
		{
			// The buff holds two type and value pairs in variables 14405 to 14408. They are
			// formatted with the same loop as GetStringNameOfSupprotBuff, under a different
			// header.
			long PlusType1 = buff.GetVarValue(14405);
			long PlusValue1 = buff.GetVarValue(14406);
			long PlusType2 = buff.GetVarValue(14407);
			long PlusValue2 = buff.GetVarValue(14408);

			string str = StringManager.Instance.GetString_KR(3900911);
			string Filed1 = null;
			string Filed2 = null;

			for (AE_Field field = AE_Field.CAE_PATK; field < AE_Field.CAE_END; ++field)
			{
				long csvField = CSVDataParser.Instance.GetEnumAEFiled(field);
				if (PlusValue1 > 0 && PlusType1 == csvField)
				{
					Filed1 = StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
					Filed1 += " +" + GetStringOfSupprotBuffValue(field, PlusValue1);
				}
				else if (PlusValue2 > 0 && PlusType2 == csvField)
				{
					Filed2 = StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
					Filed2 += " +" + GetStringOfSupprotBuffValue(field, PlusValue2);
				}
			}

			if (Filed1 != null)
			{
				str += "{N}" + Filed1;
			}
			if (Filed2 != null)
			{
				str += "{N}" + Filed2;
			}
			return str;
		}
		return null;
	}
	#endregion

	public bool IsBattleBuffView { get { return _isBattleBuffView; } set { _isBattleBuffView = value; } }

}
