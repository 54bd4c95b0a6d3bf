using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSVDataParser
{
	private static CSVDataParser instance;

	private bool IsInit;

	private Dictionary<string, CSVStream> _dicCSVDataTable = new Dictionary<string, CSVStream>();

	private Dictionary<long, string> _msgSystemByInt = new Dictionary<long, string>();

	private Dictionary<long, string> _EnumListByInt = new Dictionary<long, string>();

	public List<TextAsset> SpecialDataList = new List<TextAsset>();

	public List<TextAsset> NormalDataList = new List<TextAsset>();

	private Dictionary<string, TextAsset> m_DicTextAsset = new Dictionary<string, TextAsset>();

	private readonly string m_TextAssetPath = "External/Etc/TxtData/";

	private long[] _enum_Compe_TaIDArray = new long[5];

	private long[] _enum_Compe_STTaIDArray = new long[5];

	private long[] _enum_Fin_Pos_CmdArray = new long[12];

	private Dictionary<string, string> _uIInformation = new Dictionary<string, string>();

	private Dictionary<string, string> m_DicAtlasName = new Dictionary<string, string>();

	private Dictionary<BTLBuff.AE_Field, long> _dicEnumAEBuffField = new Dictionary<BTLBuff.AE_Field, long>();

	public static CSVDataParser Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSVDataParser();
			}
			return instance;
		}
	}

	public void OnInitialize()
	{
		List<string> textAssetNames = GetTextAssetNames(m_TextAssetPath);
		for (int i = 0; i < textAssetNames.Count; i++)
		{
			TextAsset textAsset = GetTextAsset(textAssetNames[i]);
			if (textAsset != null)
			{
				SetTextAsset(textAssetNames[i], textAsset);
			}
		}
		Init();
	}

	private List<string> GetTextAssetNames(string a_Path)
	{
		List<string> list = new List<string>();
		if (!string.IsNullOrEmpty(a_Path))
		{
			// Directory.GetFiles throws DirectoryNotFoundException when the folder does not exist.
			string[] files = Directory.GetFiles(Application.dataPath + "/Resources/" + a_Path, "*.txt");
			if (files.Length != 0)
			{
				for (int i = 0; i < files.Length; i++)
				{
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(files[i]);
					list.Add(fileNameWithoutExtension);
				}
			}
		}
		return list;
	}

	private string GetTextAssetPath(string a_Name)
	{
		string text = m_TextAssetPath + a_Name;
		return text;
	}

	public void SetTextAssetBundle(AssetBundle a_Asset)
	{
		if (a_Asset != null)
		{
			TextAsset[] array = a_Asset.LoadAllAssets<TextAsset>();
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					SetTextAsset(array[i].name, array[i]);
				}
			}
		}
	}

	/// <summary>
	/// A cached asset, for example one from a bundle, is used before loading by path.
	/// </summary>
	private TextAsset GetTextAsset(string a_Name)
	{
		TextAsset textAsset = null;
		if (m_DicTextAsset.ContainsKey(a_Name))
		{
			textAsset = m_DicTextAsset[a_Name];
		}
		else
		{
			string textAssetPath = GetTextAssetPath(a_Name);
			if (!string.IsNullOrEmpty(textAssetPath))
			{
				textAsset = TSingleton<CSResourceManager>.Instance.OnLoad<TextAsset>(textAssetPath);
			}
		}
		return textAsset;
	}

	private void SetTextAsset(string a_Name, TextAsset a_Asset)
	{
		// Null assets are ignored. A name that is already stored is overwritten, so the last asset
		// set wins.
		if (a_Asset != null)
		{
			if (m_DicTextAsset.ContainsKey(a_Name))
			{
				m_DicTextAsset[a_Name] = a_Asset;
			}
			else
			{
				m_DicTextAsset.Add(a_Name, a_Asset);
			}
		}
	}

	/// <summary>
	/// Runs once per instance. IsInit is set only after every step finishes. The tables are parsed
	/// first because every later step reads them through GetCSVTable.
	/// </summary>
	public void Init()
	{
		if (!IsInit)
		{
			OnLoadDataParser();
			MultiLangManager.Instance.Init();
			MakeMsgSystemByInt();
			MakeEnumListByInt();
			Init_SubCSVData();
			Init_EasyNationList();
			Init_MessageSystemNameSettings();
			Init_FabricationItemSettings();
			Init_ConstellationSettings();
			InitSoundSettings();
			InitSpecialMissionSettings();
			InitTooltipSettings();
			InitQuestMessageSettings();
			InitReplaySettings();
			TSingleton<CSDicDataManager>.Instance.Init_NationGroupSettings();
			TSingleton<CSDicDataManager>.Instance.Init_CMDSkillList();
			TSingleton<CSDicDataManager>.Instance.Init_TroopsAdviceSettings();
			TSingleton<CSDicDataManager>.Instance.Init_ScenarioMissionDic();
			TSingleton<CSDicDataManager>.Instance.Init_DailyDungeonDic();
			TSingleton<QuestDialogManager>.Instance.OnReset();
			Init_AtlasName();
			Init_UIInfomation();
			IsInit = true;
		}
	}

	public string GetMSGS_ID(long msgs_id)
	{
		if (_msgSystemByInt.ContainsKey(msgs_id))
		{
			return _msgSystemByInt[msgs_id];
		}
		return null;
	}

	public bool IsHavingEnumByInt(long enumid)
	{
		if (_EnumListByInt.ContainsKey(enumid))
		{
			return true;
		}
		return false;
	}

	public void CelarTxtData()
	{
		SpecialDataList.Clear();
		NormalDataList.Clear();
	}

	/// <summary>
	/// Rebuilds the id maps, enum arrays and search data from tables that are already parsed,
	/// without re-reading the text assets. The text lists are cleared last.
	/// </summary>
	public void ResetCSVData()
	{
		MakeMsgSystemByInt();
		MakeEnumListByInt();
		Init_SubCSVData();
		CSStipendInfo.Instance.Init();
		CelarTxtData();
	}

	private void Init_SubCSVData()
	{
		Init_EnumArray();
		Init_DicEnumAEBuffField();
		CSVDataSearch.Instance.Init();
	}

	/// <summary>
	/// The indexes are fixed positions that the getters below read. Any index outside an array's
	/// length returns GlobalVar.ErrorValue.
	/// </summary>
	private void Init_EnumArray()
	{
		_enum_Compe_TaIDArray[0] = 10057L;
		_enum_Compe_TaIDArray[1] = 10058L;
		_enum_Compe_TaIDArray[2] = 10059L;
		_enum_Compe_TaIDArray[3] = 10060L;
		_enum_Compe_TaIDArray[4] = 10061L;
		_enum_Compe_STTaIDArray[0] = 10062L;
		_enum_Compe_STTaIDArray[1] = 10063L;
		_enum_Compe_STTaIDArray[2] = 10064L;
		_enum_Compe_STTaIDArray[3] = 10065L;
		_enum_Compe_STTaIDArray[4] = 10066L;
		_enum_Fin_Pos_CmdArray[0] = 505L;
		_enum_Fin_Pos_CmdArray[1] = 506L;
		_enum_Fin_Pos_CmdArray[2] = 507L;
		_enum_Fin_Pos_CmdArray[3] = 508L;
		_enum_Fin_Pos_CmdArray[4] = 509L;
		_enum_Fin_Pos_CmdArray[5] = 510L;
		_enum_Fin_Pos_CmdArray[6] = 511L;
		_enum_Fin_Pos_CmdArray[7] = 512L;
		_enum_Fin_Pos_CmdArray[8] = 513L;
		_enum_Fin_Pos_CmdArray[9] = 514L;
		_enum_Fin_Pos_CmdArray[10] = 515L;
		_enum_Fin_Pos_CmdArray[11] = 516L;
	}

	public long GetEnum_Compe_TaID(int index)
	{
		if (index >= 0 && index < _enum_Compe_TaIDArray.Length)
		{
			return _enum_Compe_TaIDArray[index];
		}
		return GlobalVar.ErrorValue;
	}

	public long GetEnum_Compe_STTaID(int index)
	{
		if (index >= 0 && index < _enum_Compe_STTaIDArray.Length)
		{
			return _enum_Compe_STTaIDArray[index];
		}
		return GlobalVar.ErrorValue;
	}

	public long GetEnum_Fin_Pos_Cmd(int index)
	{
		if (index >= 0 && index < _enum_Fin_Pos_CmdArray.Length)
		{
			return _enum_Fin_Pos_CmdArray[index];
		}
		return GlobalVar.ErrorValue;
	}

	private void Init_AtlasName()
	{
		CSVStream cSVTable = Instance.GetCSVTable("AtlasInfo");
		if (cSVTable != null)
		{
			string empty = string.Empty;
			string empty2 = string.Empty;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				empty = keyList[i];
				// The map is never cleared, so on a repeated run the first atlas name stored for a
				// key is kept.
				if (!m_DicAtlasName.ContainsKey(empty))
				{
					empty2 = cSVTable.GetStringData(empty, "ATLAS_NAME");
					m_DicAtlasName.Add(empty, empty2);
				}
			}
		}
	}

	public string GetAtlasName(string a_Name)
	{
		string result = string.Empty;
		if (!string.IsNullOrEmpty(a_Name) && m_DicAtlasName.ContainsKey(a_Name))
		{
			result = m_DicAtlasName[a_Name];
		}
		return result;
	}

	private void Init_UIInfomation()
	{
		CSVStream cSVTable = Instance.GetCSVTable("UI");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				// Keys and paths are stored in lower case, so lookups ignore case and returned
				// paths are always lower case.
				if (!_uIInformation.ContainsKey(text.ToLower()))
				{
					string stringData = cSVTable.GetStringData(text, "PATH");
					_uIInformation.Add(text.ToLower(), stringData.ToLower());
				}
			}
		}
	}

	public string GetUINamePath(string a_UIName)
	{
		if (string.IsNullOrEmpty(a_UIName))
		{
			return string.Empty;
		}
		// The requested name is lowered to match the stored keys. An unknown or empty name gives
		// string.Empty.
		string key = a_UIName.ToLower();
		if (_uIInformation.ContainsKey(key))
		{
			return _uIInformation[key];
		}
		return string.Empty;
	}

	private void MakeEnumListByInt()
	{
		_EnumListByInt.Clear();
		CSVStream cSVTable = GetCSVTable("EnumList");
		if (cSVTable != null)
		{
			long num = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				num = cSVTable.GetIntData(text, "ENUM_CID");
				// Dictionary.Add throws if two rows share an ENUM_CID.
				_EnumListByInt.Add(num, text);
				// For a name with the _OLD suffix, the id should equal the base name's id plus
				// InventoryBase._OLD_VAR_DIFF. A mismatch is only logged in debug builds and does
				// not stop loading.
				if (text.Contains("_OLD"))
				{
					string text2 = text.Substring(0, text.Length - "_OLD".Length);
					long intData = cSVTable.GetIntData(text2, "ENUM_CID");
					if (intData + InventoryBase._OLD_VAR_DIFF != num && CSUtils.IsDebug())
					{
						Debug.Log("CriticalError _OLD 변수와 10000 차이가 안남. " + text);
					}
				}
			}
		}
	}

	private void MakeMsgSystemByInt()
	{
		_msgSystemByInt.Clear();
		CSVStream cSVTable = GetCSVTable("MsgSystem");
		if (cSVTable != null)
		{
			long num = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				num = cSVTable.GetIntData(text, "MSGS_NUM");
				// Dictionary.Add throws if two rows share an MSGS_NUM.
				_msgSystemByInt.Add(num, text);
			}
		}
	}

	/// <summary>
	/// Parses every stored text asset into a CSVStream keyed by asset name, replacing any table
	/// already loaded under that name. The first non-blank line is the header, and each later line
	/// becomes a row keyed by its first cell. With no stored assets this returns early, and
	/// StringManager is not initialised here.
	/// </summary>
	public void OnLoadDataParser()
	{
		if (m_DicTextAsset.Count <= 0)
		{
			return;
		}
		TextAsset value = null;
		CSVStream cSVStream = null;
		string keyData = null;
		string text = null;
		string[] array = null;
		string[] array2 = null;
		string text2 = null;
		Dictionary<string, TextAsset>.Enumerator enumerator = m_DicTextAsset.GetEnumerator();
		while (enumerator.MoveNext())
		{
			value = enumerator.Current.Value;
			if (value == null)
			{
				continue;
			}
			keyData = enumerator.Current.Key;
			cSVStream = new CSVStream();
			cSVStream.Init(keyData);
			// Strips the UTF-8 byte order mark so it does not end up glued to the first header
			// name.
			string @string = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
			text = System.Text.Encoding.UTF8.GetString(value.bytes);
			if (text.Contains(@string))
			{
				text = text.Remove(0, @string.Length);
			}
			array = text.Split('\n');
			int num = 0;
			bool flag = true;
			cSVStream.ColumnCount = 0;
			cSVStream.RowCount = 0;
			for (int i = 0; i < array.Length; i++)
			{
				// Escape sequences written in the file become real characters before the tab
				// split, so an escaped tab inside a cell acts as a column separator.
				string text3 = Regex.Unescape(array[i]);
				// Blank lines are skipped and never count as the header line.
				if (string.IsNullOrEmpty(text3))
				{
					continue;
				}
				num++;
				List<string> list = new List<string>();
				array2 = text3.Split('\t');
				int num2 = 0;
				for (int j = 0; j < array2.Length; j++)
				{
					// Empty cells are dropped and not counted, so any value after an empty cell
					// shifts one position left relative to the header.
					if (!array2[j].Equals(string.Empty))
					{
						text2 = array2[j];
						if (array2[j].Contains("\r"))
						{
							// Trims the carriage return left by CRLF line ends. It is expected
							// only as the last character of the row's final cell.
							text2 = array2[j].Substring(0, array2[j].Length - "\r".Length);
						}
						if (flag)
						{
							// On the header line, each column name is mapped to its position. A
							// repeated name is only reported, and only in debug builds.
							if (!cSVStream.AddColumnVar(text2, num2) && CSUtils.IsDebug())
							{
								Debug.Log("이미 있는 키값을 넣으려고 했음. CSVStream에다가. " + text2 + "파일 이름 :  " + keyData);
							}
						}
						else
						{
							list.Add(text2);
						}
						num2++;
					}
				}
				if (flag)
				{
					flag = false;
					continue;
				}
				try
				{
					// The row key is the raw first cell, while the stored values also start with
					// that cell, so value positions match header positions. Any exception from
					// adding the row is discarded, and loading moves on to the next line.
					cSVStream.Add_DicStreamTable(array2[0], list);
				}
				catch
				{
				}
				// Ends up holding the value count of the last data row.
				cSVStream.ColumnCount = list.Count;
			}
			// Counts the rows actually stored, so rows that failed to add are not included.
			cSVStream.RowCount = cSVStream.Get_DicStreamTableCount();
			if (_dicCSVDataTable.ContainsKey(keyData))
			{
				_dicCSVDataTable[keyData] = cSVStream;
			}
			else
			{
				_dicCSVDataTable.Add(keyData, cSVStream);
			}
		}
		StringManager.Instance.Init();
	}

	public CSVStream GetCSVTable(string a_TableName)
	{
		if (!string.IsNullOrEmpty(a_TableName) && _dicCSVDataTable.ContainsKey(a_TableName))
		{
			return _dicCSVDataTable[a_TableName];
		}
		return null;
	}

	public string GetCSVData(string a_TableName, string FieldName, long Key)
	{
		return GetCSVData(a_TableName, FieldName, Key.ToString());
	}

	public string GetCSVData(string a_TableName, string FieldName, string Key)
	{
		if (a_TableName == null)
		{
			return null;
		}
		// "User" and "GuildName" are not tables. These lookups go to the player and guild managers
		// with the key parsed as a number.
		if (a_TableName == "User")
		{
			return CSUsersInfo.Instance.GetPlayerName(FieldName, CSVStream.GetInt(Key));
		}
		if (a_TableName == "GuildName")
		{
			return GuildManager.Instance.GetGuildName(FieldName, CSVStream.GetInt(Key));
		}
		// For "Commander" the key is converted to the commander's TID through the player.
		// "CommanderTID" means the caller already holds a TID and only the table name is swapped.
		if (a_TableName.Equals("Commander"))
		{
			long xxint = 0L;
			GetInt(Key, out xxint);
			Key = CSPlayer.Instance.GetCMD_TID(xxint).ToString();
		}
		else if (a_TableName.Equals("CommanderTID"))
		{
			a_TableName = "Commander";
		}
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			return cSVTable.GetStringData(Key, FieldName);
		}
		if (CSUtils.IsDebug())
		{
			Debug.Log("GetCSVData Failed " + a_TableName + " fieldname : " + FieldName + " key : " + Key);
		}
		return null;
	}

	public long GetCSVIntData(string tableName, string FieldName, long Key)
	{
		return GetCSVIntData(tableName, FieldName, Key.ToString());
	}

	public long GetCSVIntData(string tableName, string FieldName, string Key)
	{
		if (tableName.Equals("Commander"))
		{
			long xxint = 0L;
			GetInt(Key, out xxint);
			Key = CSPlayer.Instance.GetCMD_TID(xxint).ToString();
		}
		else if (tableName.Equals("CommanderTID"))
		{
			tableName = "Commander";
		}
		CSVStream cSVTable = GetCSVTable(tableName);
		if (cSVTable != null)
		{
			return cSVTable.GetIntData(Key, FieldName);
		}
		return GlobalVar.ErrorValue;
	}

	/// <summary>
	/// A multi-digit string with a leading zero is rejected, so "007" yields 0 while "0" parses. On
	/// any failure, xxint stays 0.
	/// </summary>
	private bool GetInt(string str, out long xxint)
	{
		xxint = 0L;
		if (str.Length > 1 && str.StartsWith("0"))
		{
			return false;
		}
		try
		{
			xxint = Convert.ToInt64(str);
			return true;
		}
		catch
		{
			return false;
		}
	}

	public long GetEnum(string str)
	{
		CSVStream cSVTable = GetCSVTable("EnumList");
		if (cSVTable == null && CSUtils.IsDebug())
		{
			Debug.Log("Cannot open EnumList file");
		}
		long intData = cSVTable.GetIntData(str, "ENUM_CID");
		// A value of 0 or -1 is treated as a name missing from EnumList, but it is still returned
		// to the caller.
		if (0 == intData || -1 == intData)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("CriticalError That is not in EnumList " + str);
			}
		}
		return intData;
	}

	public string GetKoreanName(string tableName, string FieldName, long key)
	{
		long cSVIntData = Instance.GetCSVIntData(tableName, FieldName, key);
		return StringManager.Instance.GetStringByID(cSVIntData.ToString());
	}

	public string GetKoreanName(string tableName, string FieldName, string key)
	{
		long cSVIntData = Instance.GetCSVIntData(tableName, FieldName, key);
		return StringManager.Instance.GetStringByID(cSVIntData.ToString());
	}

	public string GetStringData(string a_TableName, string a_sFieldName, long a_lKey)
	{
		string Key = a_lKey.ToString();
		if (a_TableName.Equals("Commander"))
		{
			long xxint = 0L;
			GetInt(Key, out xxint);
			Key = CSPlayer.Instance.GetCMD_TID(xxint).ToString();
		}
		else if (a_TableName.Equals("CommanderTID"))
		{
			a_TableName = "Commander";
		}
		// The Commander remapping runs before this check. A non-positive key returns null whatever
		// the table.
		if (a_TableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
		{
			return null;
		}
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			return cSVTable.GetStringData(Key, a_sFieldName);
		}
		return null;
	}

	/// <summary>
	/// Bad arguments or a missing table give 0 here, whereas GetCSVIntData gives
	/// GlobalVar.ErrorValue.
	/// </summary>
	public long GetIntData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if (a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
		{
			return 0L;
		}
		CSVStream cSVTable = GetCSVTable(a_sTableName);
		if (cSVTable != null)
		{
			return cSVTable.GetIntData(a_lKey.ToString(), a_sFieldName);
		}
		return 0L;
	}

	public float GetfloatData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if (a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
		{
			return 0f;
		}
		CSVStream cSVTable = GetCSVTable(a_sTableName);
		if (cSVTable != null)
		{
			return cSVTable.GetfloatData(a_lKey.ToString(), a_sFieldName);
		}
		return 0f;
	}

	public double GetDoubleData(string a_sTableName, string a_sFieldName, long a_lKey)
	{
		if (a_sTableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
		{
			return 0.0;
		}
		CSVStream cSVTable = GetCSVTable(a_sTableName);
		if (cSVTable != null)
		{
			return cSVTable.GetDoubleData(a_lKey.ToString(), a_sFieldName);
		}
		return 0.0;
	}

	public List<long> GetColumnKeyList(string a_TableName)
	{
		List<long> list = new List<long>();
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				// Keys that are non-numeric or not positive are skipped, and duplicates are
				// dropped.
				long.TryParse(keyList[i], out result);
				if (result > 0 && !list.Contains(result))
				{
					list.Add(result);
				}
			}
		}
		return list;
	}

	public List<long> GetColumnSameList(string a_TableName, string a_ColumnName, string a_strData)
	{
		CSVStream cSVTable = GetCSVTable(a_TableName);
		List<long> list = new List<long>();
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				string stringData = cSVTable.GetStringData(text, a_ColumnName);
				// Spaces are removed from the cell but not from a_strData, so "1 2" in the table
				// matches "12". A key that does not parse is listed as 0.
				stringData = stringData.Replace(" ", string.Empty);
				if (stringData == a_strData)
				{
					long.TryParse(text, out result);
					list.Add(result);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the first positive numeric key whose column equals a_Value in key-list order, or 0
	/// when there is no match.
	/// </summary>
	public long GetColumnSameKey(string a_TableName, string a_ColumnName, long a_Value)
	{
		long result = 0L;
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			long result2 = 0L;
			string text = string.Empty;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				text = keyList[i];
				long.TryParse(text, out result2);
				if (result2 > 0)
				{
					long intData = cSVTable.GetIntData(text, a_ColumnName);
					if (intData == a_Value)
					{
						result = result2;
						break;
					}
				}
			}
		}
		return result;
	}

	private void Init_EasyNationList()
	{
		CSVStream cSVTable = GetCSVTable("Nation");
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				long intData = cSVTable.GetIntData(text, "NAT_MODE_CLASS");
				if (intData != 0)
				{
					continue;
				}
				long.TryParse(text, out result);
				// Only rows whose NAT_MODE_CLASS is 0 and whose key lies in the range 100 to 9999
				// are registered. Keys 99 and 10000 are both left out.
				if (result >= 100 && result < 10000)
				{
					TSingleton<CSDicDataManager>.Instance.Init_EasyNation(result);
				}
			}
		}
	}

	private void Init_MessageSystemNameSettings()
	{
		CSVStream cSVTable = GetCSVTable("MessageSystem");
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				result = cSVTable.GetLongData(text, "MESGS_NUMBER");
				TSingleton<CSDicDataManager>.Instance.Init_MessageSystemNameSettings(result, text);
			}
		}
	}

	private void Init_FabricationItemSettings()
	{
		CSVStream cSVTable = GetCSVTable("Item");
		if (cSVTable != null)
		{
			long result = 0L;
			long intData = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				intData = cSVTable.GetIntData(text, "ITEM_MNF_POSSIBLE");
				if (intData > 0)
				{
					long.TryParse(text, out result);
					TSingleton<CSDicDataManager>.Instance.Init_FabricationItemSettings(result);
				}
			}
		}
	}

	public void Init_UIOpenListSettings()
	{
		CSVStream cSVTable = GetCSVTable("UIOpenList");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string a_UIOpenListName = keyList[i];
				TSingleton<CSDicDataManager>.Instance.Init_UIOpenListNameSettings(a_UIOpenListName);
			}
		}
	}

	public void Init_ConstellationSettings()
	{
		CSVStream cSVTable = GetCSVTable("StarEffect");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				long lKey = cSVTable.GetLongData(keyList[i], "STAR_EFFECT_GID");
				TSingleton<CSDicDataManager>.Instance.Init_ConstellationGIDSettings(lKey);
			}
		}
	}

	public void InitSoundSettings()
	{
		CSVStream cSVTable = GetCSVTable("Sound");
		if (cSVTable == null)
		{
			return;
		}
		List<string> keyList = cSVTable.GetKeyList();
		int i = 0;
		for (int count = keyList.Count; i < count; i++)
		{
			string text = keyList[i];
			string stringData = cSVTable.GetStringData(text, "RES_SOUND_PREFAB_CONTROL");
			long intData = cSVTable.GetIntData(text, "RES_SOUND_TYPE");
			long intData2 = cSVTable.GetIntData(text, "RES_SOUND_ACTIONTYPE");
			// Sounds of type 4 are registered under a suffixed name chosen by action type. For
			// example, "Door" with action type 1 becomes "Door_Open", and with 2 becomes
			// "Door_Close". Other action types keep the plain name.
			if (intData == 4)
			{
				if (intData2 == 1)
				{
					stringData += "_Open";
				}
				else if (intData2 == 2)
				{
					stringData += "_Close";
				}
			}
			long result = 0L;
			// Rows with an empty-marked prefab name or a non-numeric key are not registered.
			if (!instance.IsEmptyData(stringData) && long.TryParse(text, out result))
			{
				TSingleton<CSDicDataManager>.Instance.SetSoundIndex(stringData, result);
			}
		}
	}

	private void InitSpecialMissionSettings()
	{
		CSVStream cSVTable = GetCSVTable("SpecialMission");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string text = keyList[i];
				List<long> columnSameList = GetColumnSameList("SpecialMissionReturn", "SR_MISSION_GID", text);
				// GetColumnSameList always returns a list, so a mission with no matching return
				// rows is registered with an empty list. long.Parse throws on a non-numeric
				// mission key.
				if (columnSameList != null)
				{
					TSingleton<CSDicDataManager>.Instance.SetSpecialMission(long.Parse(text), columnSameList);
				}
			}
		}
	}

	private void InitTooltipSettings()
	{
		CSVStream cSVTable = GetCSVTable("Tooltip");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string stringData = cSVTable.GetStringData(keyList[i], "TTIP_PREFAB");
				// Each prefab is registered once. Later rows that share a prefab are skipped once
				// it is known.
				if (TSingleton<CSDicDataManager>.Instance.IsTooltipSameKEY(stringData))
				{
					continue;
				}
				List<long> columnSameList = GetColumnSameList("Tooltip", "TTIP_PREFAB", stringData);
				if (columnSameList != null && columnSameList.Count > 0)
				{
					Dictionary<string, long> dictionary = new Dictionary<string, long>();
					for (int j = 0; j < columnSameList.Count; j++)
					{
						string stringData2 = cSVTable.GetStringData(columnSameList[j].ToString(), "TTIP_CONTROL");
						// Within one prefab, the first row for each control name wins, and
						// empty-marked control names are ignored.
						if (!IsEmptyData(stringData2) && !dictionary.ContainsKey(stringData2))
						{
							dictionary.Add(stringData2, columnSameList[j]);
						}
					}
					TSingleton<CSDicDataManager>.Instance.SetTooltipControl(stringData, dictionary);
				}
			}
		}
	}

	private void InitQuestMessageSettings()
	{
		CSVStream cSVTable = Instance.GetCSVTable("QuestMessage");
		if (cSVTable != null)
		{
			// Groups row ids by QUEST_MSG_GID. Ids are unique within a group and keep key-list
			// order. Non-numeric keys are skipped.
			Dictionary<long, List<long>> dictionary = new Dictionary<long, List<long>>();
			long num = 0L;
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				num = cSVTable.GetIntData(keyList[i], "QUEST_MSG_GID");
				if (dictionary.ContainsKey(num))
				{
					if (long.TryParse(keyList[i], out result) && !dictionary[num].Contains(result))
					{
						dictionary[num].Add(result);
					}
				}
				else if (long.TryParse(keyList[i], out result))
				{
					List<long> list = new List<long>();
					list.Add(result);
					dictionary.Add(num, list);
				}
			}
			TSingleton<CSDicDataManager>.Instance.SetInitQuestMessageGID(dictionary);
		}
	}

	private void InitReplaySettings()
	{
		CSVStream cSVTable = Instance.GetCSVTable("Replay");
		if (cSVTable != null)
		{
			List<long> list = new List<long>();
			long num = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				long intData = cSVTable.GetIntData(keyList[i], "REPLAY_TYPE");
				// Only rows with REPLAY_TYPE 30 or 31 take part.
				if ((intData == 30 || intData == 31) && long.TryParse(keyList[i], out num) && !list.Contains(num))
				{
					list.Add(num);
				}
			}
			Dictionary<long, Dictionary<long, List<long>>> dictionary = new Dictionary<long, Dictionary<long, List<long>>>();
			long num2 = 0L;
			long num3 = 0L;
			// The sort makes each episode-and-chapter list ascending by replay id.
			list.Sort();
			for (int j = 0; j < list.Count; j++)
			{
				num2 = cSVTable.GetIntData(list[j].ToString(), "REPLAY_EPISODE_TYPE");
				num3 = cSVTable.GetIntData(list[j].ToString(), "REPLAY_CHAPTER_TYPE");
				// Rows without a positive episode and chapter are left out of the map.
				if (num2 <= 0 || num3 <= 0)
				{
					continue;
				}
				if (dictionary.ContainsKey(num2))
				{
					if (dictionary[num2].ContainsKey(num3))
					{
						if (!dictionary[num2][num3].Contains(list[j]))
						{
							dictionary[num2][num3].Add(list[j]);
						}
						continue;
					}
					List<long> list2 = new List<long>();
					list2.Add(list[j]);
					dictionary[num2].Add(num3, list2);
				}
				else
				{
					List<long> list2 = new List<long>();
					list2.Add(list[j]);
					Dictionary<long, List<long>> dictionary2 = new Dictionary<long, List<long>>();
					dictionary2.Add(num3, list2);
					dictionary.Add(num2, dictionary2);
				}
			}
			TSingleton<CSDicDataManager>.Instance.SetInitReplayTID(dictionary);
		}
	}

	public bool IsEmptyData(string a_Data)
	{
		bool result = false;
		// Null, "", "-" and any text containing "]-[-]" all count as no data.
		if (string.IsNullOrEmpty(a_Data) || a_Data.Equals("-") || a_Data.Contains("]-[-]"))
		{
			result = true;
		}
		return result;
	}

	public string GetRemoveTableSpecialString(string a_OriginSTR)
	{
		// The dot followed by a space is removed first, then any dot left over. For example, "A·
		// B·C" becomes "ABC".
		string text = a_OriginSTR.Replace("· ", string.Empty);
		text = text.Replace("·", string.Empty);
		return text;
	}

	private void Init_DicEnumAEBuffField()
	{
		// Cleared first because Add throws on a repeated field.
		_dicEnumAEBuffField.Clear();
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PATK, 100008L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PATK, 100009L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CRI, 100010L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDEF, 100011L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PDEF, 100012L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CATK, 100013L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDOD, 100014L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDOD, 100015L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TATK, 100016L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TATK, 100017L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDEF, 100018L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TDEF, 100019L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_SPD, 100020L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CURE, 100021L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_GRD, 100022L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDMG_COR, 100023L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDMG_COR, 100024L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_HIT, 100025L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_ASPE, 100026L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_REF_ASPE, 100027L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_LEN, 100028L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_ITEM_PRO, 100029L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_EXP_PRO, 100030L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PPASS, 100036L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TPASS, 100037L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCRI, 100038L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCATK, 100039L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_ACT, 100040L);
		_dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_MAX_FORCE, 100041L);
	}

	public long GetEnumAEFiled(BTLBuff.AE_Field field)
	{
		if (_dicEnumAEBuffField.ContainsKey(field))
		{
			return _dicEnumAEBuffField[field];
		}
		// Fields without a mapping, including every field while the map is still empty, give
		// GlobalVar.NonSelectedValue.
		return GlobalVar.NonSelectedValue;
	}
}
