/*
 * Loads tab-separated text tables from Unity TextAssets into named CSVStream tables and answers
 * lookups against them. OnInitialize gathers .txt asset names from the Resources folder on disk
 * and caches each loaded asset in m_DicTextAsset; SetTextAssetBundle can add or replace cached
 * assets from an AssetBundle. Init then parses every cached asset through OnLoadDataParser, builds
 * lookup maps (message numbers, enum IDs, atlas names, UI paths) and pushes per-table settings
 * into CSDicDataManager. Init runs once per instance behind IsInit, while ResetCSVData rebuilds
 * only the enum and message maps and the sub data from tables already parsed. Lookup methods map
 * "Commander" keys from a commander UID to a template ID through CSPlayer, and treat
 * "CommanderTID" as the Commander table read by template ID directly.
 */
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

	/// <summary>
	/// Set only after every Init step has finished; once true, Init does nothing, and ResetCSVData
	/// never clears it.
	/// </summary>
	private bool IsInit;

	/// <summary>
	/// Keyed by asset name without extension; parsing an asset whose name is already present
	/// replaces the earlier table.
	/// </summary>
	private Dictionary<string, CSVStream> _dicCSVDataTable = new Dictionary<string, CSVStream>();

	/// <summary>
	/// Maps each MSGS_NUM value to its MsgSystem row key; cleared and rebuilt by
	/// MakeMsgSystemByInt.
	/// </summary>
	private Dictionary<long, string> _msgSystemByInt = new Dictionary<long, string>();

	/// <summary>
	/// Maps each ENUM_CID value to its EnumList row key; cleared and rebuilt by MakeEnumListByInt.
	/// </summary>
	private Dictionary<long, string> _EnumListByInt = new Dictionary<long, string>();

	public List<TextAsset> SpecialDataList = new List<TextAsset>();

	public List<TextAsset> NormalDataList = new List<TextAsset>();

	/// <summary>
	/// Source for OnLoadDataParser; a later asset registered under the same name replaces the
	/// earlier one.
	/// </summary>
	private Dictionary<string, TextAsset> m_DicTextAsset = new Dictionary<string, TextAsset>();

	/// <summary>
	/// Used both as a Resources load prefix and, after Application.dataPath + "/Resources/", as a
	/// folder to scan on disk.
	/// </summary>
	private readonly string m_TextAssetPath = "External/Etc/TxtData/";

	/// <summary>
	/// The three arrays are filled by Init_EnumArray; their sizes match the number of slots
	/// assigned there (5, 5 and 12).
	/// </summary>
	private long[] _enum_Compe_TaIDArray = new long[5];

	private long[] _enum_Compe_STTaIDArray = new long[5];

	private long[] _enum_Fin_Pos_CmdArray = new long[12];

	/// <summary>
	/// Both keys and paths are stored lower-cased so GetUINamePath can match names
	/// case-insensitively.
	/// </summary>
	private Dictionary<string, string> _uIInformation = new Dictionary<string, string>();

	private Dictionary<string, string> m_DicAtlasName = new Dictionary<string, string>();

	/// <summary>
	/// Filled with fixed IDs by Init_DicEnumAEBuffField and read by GetEnumAEFiled.
	/// </summary>
	private Dictionary<BTLBuff.AE_Field, long> _dicEnumAEBuffField = new Dictionary<BTLBuff.AE_Field, long>();

	/// <summary>
	/// Created lazily on first access; every static caller shares this one object and its tables.
	/// </summary>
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
		// Names come from files on disk, while the assets themselves load through the resource
		// manager by extensionless path.
		List<string> textAssetNames = GetTextAssetNames(m_TextAssetPath);
		for (int i = 0; i < textAssetNames.Count; i++)
		{
			// GetTextAsset checks the cache first, so an asset already registered under the same
			// name (for example by SetTextAssetBundle) wins over a Resources load.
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
		List<string> textAssetNames = new List<string>();
		if (!string.IsNullOrEmpty(a_Path))
		{
			// Directory.GetFiles throws DirectoryNotFoundException when this folder is absent, and
			// without a SearchOption it searches only the top level, not subfolders.
			string[] files = Directory.GetFiles(Application.dataPath + "/Resources/" + a_Path, "*.txt");
			if (files.Length != 0)
			{
				for (int i = 0; i < files.Length; i++)
				{
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(files[i]);
					textAssetNames.Add(fileNameWithoutExtension);
				}
			}
		}
		return textAssetNames;
	}

	private string GetTextAssetPath(string a_Name)
	{
		string textAssetPath = m_TextAssetPath + a_Name;
		return textAssetPath;
	}

	/// <summary>
	/// Registers every TextAsset in the bundle under its asset name, replacing cached entries; they
	/// become tables only when OnLoadDataParser next runs, and Init runs it once.
	/// </summary>
	public void SetTextAssetBundle(AssetBundle a_Asset)
	{
		if (a_Asset != null)
		{
			TextAsset[] textAssets = a_Asset.LoadAllAssets<TextAsset>();
			if (textAssets != null)
			{
				for (int i = 0; i < textAssets.Length; i++)
				{
					SetTextAsset(textAssets[i].name, textAssets[i]);
				}
			}
		}
	}

	/// <summary>
	/// Returns the cached asset if present, otherwise loads it from m_TextAssetPath + a_Name; the
	/// result is not cached here, callers do that through SetTextAsset.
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

	/// <summary>
	/// Null assets are ignored, so a failed load leaves any earlier entry for that name in place.
	/// </summary>
	private void SetTextAsset(string a_Name, TextAsset a_Asset)
	{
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
	/// Later steps read tables from _dicCSVDataTable, so OnLoadDataParser must stay first; with no
	/// cached assets it returns early, the other steps find no tables, and IsInit still becomes
	/// true.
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
			// If any step throws, this line is not reached and the next Init call repeats every
			// step.
			IsInit = true;
		}
	}

	/// <summary>
	/// Returns the MsgSystem row key whose MSGS_NUM equals msgs_id, or null when none does.
	/// </summary>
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
	/// Does not re-read any text; it rebuilds the maps from the tables parsed earlier,
	/// re-initialises CSStipendInfo and empties both TextAsset lists.
	/// </summary>
	public void ResetCSVData()
	{
		MakeMsgSystemByInt();
		MakeEnumListByInt();
		Init_SubCSVData();
		CSStipendInfo.Instance.Init();
		CelarTxtData();
	}

	/// <summary>
	/// Init_DicEnumAEBuffField clears its dictionary first, so this can run again through
	/// ResetCSVData without duplicate-key errors.
	/// </summary>
	private void Init_SubCSVData()
	{
		Init_EnumArray();
		Init_DicEnumAEBuffField();
		CSVDataSearch.Instance.Init();
	}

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

	/// <summary>
	/// Bounds-checked: index 0 returns the first stored ID, while -1 or 5 returns
	/// GlobalVar.ErrorValue; the next two getters follow the same rule for their arrays.
	/// </summary>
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

	/// <summary>
	/// The first value seen for a key is kept and the map is never cleared, so calling this again
	/// keeps earlier names.
	/// </summary>
	private void Init_AtlasName()
	{
		CSVStream cSVTable = Instance.GetCSVTable("AtlasInfo");
		if (cSVTable != null)
		{
			string atlasKey = string.Empty;
			string atlasName = string.Empty;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				atlasKey = keyList[i];
				if (!m_DicAtlasName.ContainsKey(atlasKey))
				{
					atlasName = cSVTable.GetStringData(atlasKey, "ATLAS_NAME");
					m_DicAtlasName.Add(atlasKey, atlasName);
				}
			}
		}
	}

	/// <summary>
	/// Returns an empty string, not null, for a null or empty name or one with no AtlasInfo row.
	/// </summary>
	public string GetAtlasName(string a_Name)
	{
		string result = string.Empty;
		if (!string.IsNullOrEmpty(a_Name) && m_DicAtlasName.ContainsKey(a_Name))
		{
			result = m_DicAtlasName[a_Name];
		}
		return result;
	}

	/// <summary>
	/// Keys are lower-cased before the duplicate check, so rows "Main" and "MAIN" collapse to one
	/// entry and the first row's PATH is kept.
	/// </summary>
	private void Init_UIInfomation()
	{
		CSVStream cSVTable = Instance.GetCSVTable("UI");
		if (cSVTable != null)
		{
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string uiName = keyList[i];
				if (!_uIInformation.ContainsKey(uiName.ToLower()))
				{
					string uiPath = cSVTable.GetStringData(uiName, "PATH");
					_uIInformation.Add(uiName.ToLower(), uiPath.ToLower());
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
		string key = a_UIName.ToLower();
		if (_uIInformation.ContainsKey(key))
		{
			return _uIInformation[key];
		}
		return string.Empty;
	}

	/// <summary>
	/// Cleared first so a rebuild from ResetCSVData starts empty.
	/// </summary>
	private void MakeEnumListByInt()
	{
		_EnumListByInt.Clear();
		CSVStream cSVTable = GetCSVTable("EnumList");
		if (cSVTable != null)
		{
			long enumCID = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string enumName = keyList[i];
				enumCID = cSVTable.GetIntData(enumName, "ENUM_CID");
				// Dictionary.Add throws when two rows share an ENUM_CID, which stops the rebuild
				// at that row.
				_EnumListByInt.Add(enumCID, enumName);
				if (enumName.Contains("_OLD"))
				{
					// Drops the last four characters to get the base row, e.g. "FOO_OLD" gives
					// "FOO"; in debug builds a log line is written when the _OLD ID is not the
					// base ID plus InventoryBase._OLD_VAR_DIFF.
					string baseEnumName = enumName.Substring(0, enumName.Length - "_OLD".Length);
					long baseEnumCID = cSVTable.GetIntData(baseEnumName, "ENUM_CID");
					if (baseEnumCID + InventoryBase._OLD_VAR_DIFF != enumCID && CSUtils.IsDebug())
					{
						Debug.Log("CriticalError _OLD 변수와 10000 차이가 안남. " + enumName);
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
			long msgsNum = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string msgsID = keyList[i];
				msgsNum = cSVTable.GetIntData(msgsID, "MSGS_NUM");
				// As with the enum map, a repeated MSGS_NUM makes Add throw.
				_msgSystemByInt.Add(msgsNum, msgsID);
			}
		}
	}

	/// <summary>
	/// For each cached asset, the first non-empty line becomes the column header and every later
	/// non-empty line becomes a row keyed by its first tab field; the parsed table then replaces
	/// any table with the same name.
	/// </summary>
	public void OnLoadDataParser()
	{
		if (m_DicTextAsset.Count <= 0)
		{
			return;
		}
		TextAsset textAsset = null;
		CSVStream cSVStream = null;
		string tableName = null;
		string fileText = null;
		string[] lines = null;
		string[] cells = null;
		string cell = null;
		Dictionary<string, TextAsset>.Enumerator enumerator = m_DicTextAsset.GetEnumerator();
		while (enumerator.MoveNext())
		{
			textAsset = enumerator.Current.Value;
			if (textAsset == null)
			{
				continue;
			}
			tableName = enumerator.Current.Key;
			cSVStream = new CSVStream();
			cSVStream.Init(tableName);
			// Strips the UTF-8 byte order mark that Encoding.GetString keeps as a leading
			// character, so the first header name does not start with it.
			string byteOrderMark = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
			fileText = System.Text.Encoding.UTF8.GetString(textAsset.bytes);
			if (fileText.Contains(byteOrderMark))
			{
				fileText = fileText.Remove(0, byteOrderMark.Length);
			}
			// Lines split on \n only; a trailing \r is removed per cell below.
			lines = fileText.Split('\n');
			int lineCount = 0;
			bool isHeaderLine = true;
			cSVStream.ColumnCount = 0;
			cSVStream.RowCount = 0;
			for (int i = 0; i < lines.Length; i++)
			{
				// Regex.Unescape turns backslash escapes written as text into characters, so an
				// escaped \t inside a line becomes a real tab and splits there; malformed escapes
				// throw ArgumentException, which is not caught here.
				string line = Regex.Unescape(lines[i]);
				if (string.IsNullOrEmpty(line))
				{
					continue;
				}
				lineCount++;
				List<string> rowValues = new List<string>();
				cells = line.Split('\t');
				int columnIndex = 0;
				// Empty cells are skipped without advancing columnIndex, so later values shift
				// left, e.g. "1\t\tX" yields row values ["1", "X"].
				for (int j = 0; j < cells.Length; j++)
				{
					if (!cells[j].Equals(string.Empty))
					{
						cell = cells[j];
						if (cells[j].Contains("\r"))
						{
							cell = cells[j].Substring(0, cells[j].Length - "\r".Length);
						}
						if (isHeaderLine)
						{
							// Header cells get indexes from 0, including the key column, so header
							// indexes line up with positions in rowValues, whose first item is the
							// key cell itself; a repeated header name is reported in debug builds.
							if (!cSVStream.AddColumnVar(cell, columnIndex) && CSUtils.IsDebug())
							{
								Debug.Log("이미 있는 키값을 넣으려고 했음. CSVStream에다가. " + cell + "파일 이름 :  " + tableName);
							}
						}
						else
						{
							rowValues.Add(cell);
						}
						columnIndex++;
					}
				}
				if (isHeaderLine)
				{
					isHeaderLine = false;
					continue;
				}
				try
				{
					// The row key is the raw first field, not the cleaned cell, so a one-cell line
					// keeps its trailing \r; any exception from the add is swallowed and that row
					// is dropped while parsing continues.
					cSVStream.Add_DicStreamTable(cells[0], rowValues);
				}
				catch
				{
				}
				// Overwritten on every data row, so after the loop ColumnCount holds the value
				// count of the last data row.
				cSVStream.ColumnCount = rowValues.Count;
			}
			cSVStream.RowCount = cSVStream.Get_DicStreamTableCount();
			if (_dicCSVDataTable.ContainsKey(tableName))
			{
				_dicCSVDataTable[tableName] = cSVStream;
			}
			else
			{
				_dicCSVDataTable.Add(tableName, cSVStream);
			}
		}
		// Runs once after all tables are stored.
		StringManager.Instance.Init();
	}

	/// <summary>
	/// Returns null for a null or empty name or a table that was never parsed.
	/// </summary>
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

	/// <summary>
	/// "User" and "GuildName" are not parsed tables: the key is converted with CSVStream.GetInt and
	/// answered by CSUsersInfo or GuildManager.
	/// </summary>
	public string GetCSVData(string a_TableName, string FieldName, string Key)
	{
		if (a_TableName == null)
		{
			return null;
		}
		if (a_TableName == "User")
		{
			return CSUsersInfo.Instance.GetPlayerName(FieldName, CSVStream.GetInt(Key));
		}
		if (a_TableName == "GuildName")
		{
			return GuildManager.Instance.GetGuildName(FieldName, CSVStream.GetInt(Key));
		}
		if (a_TableName.Equals("Commander"))
		{
			// A key that GetInt rejects, such as "abc" or "012", leaves the UID at 0, and the
			// template ID for UID 0 is what gets looked up.
			long commanderUID = 0L;
			GetInt(Key, out commanderUID);
			Key = CSPlayer.Instance.GetCMD_TID(commanderUID).ToString();
		}
		else if (a_TableName.Equals("CommanderTID"))
		{
			// A "CommanderTID" key is already a template ID, e.g. ("CommanderTID", field, "1001")
			// reads row "1001" of Commander.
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

	/// <summary>
	/// Same Commander redirects as GetCSVData, but without the User and GuildName cases; a missing
	/// table returns GlobalVar.ErrorValue.
	/// </summary>
	public long GetCSVIntData(string tableName, string FieldName, string Key)
	{
		if (tableName.Equals("Commander"))
		{
			long commanderUID = 0L;
			GetInt(Key, out commanderUID);
			Key = CSPlayer.Instance.GetCMD_TID(commanderUID).ToString();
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
	/// any failure, parsedValue stays 0.
	/// </summary>
	private bool GetInt(string str, out long parsedValue)
	{
		parsedValue = 0L;
		if (str.Length > 1 && str.StartsWith("0"))
		{
			return false;
		}
		try
		{
			// Convert.ToInt64 throws FormatException or OverflowException for non-numeric or
			// out-of-range text; both are caught and reported as false.
			parsedValue = Convert.ToInt64(str);
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Returns the ENUM_CID of the EnumList row named str; 0 and -1 are treated as not found and
	/// logged as an error in debug builds, but are still returned to the caller.
	/// </summary>
	public long GetEnum(string str)
	{
		CSVStream cSVTable = GetCSVTable("EnumList");
		if (cSVTable == null && CSUtils.IsDebug())
		{
			Debug.Log("Cannot open EnumList file");
		}
		long enumCID = cSVTable.GetIntData(str, "ENUM_CID");
		if (0 == enumCID || -1 == enumCID)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("CriticalError That is not in EnumList " + str);
			}
		}
		return enumCID;
	}

	/// <summary>
	/// Reads an integer string ID from the table and resolves it through StringManager by its
	/// decimal text, so a failed lookup passes GlobalVar.ErrorValue's text on.
	/// </summary>
	public string GetKoreanName(string tableName, string FieldName, long key)
	{
		long stringID = Instance.GetCSVIntData(tableName, FieldName, key);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	public string GetKoreanName(string tableName, string FieldName, string key)
	{
		long stringID = Instance.GetCSVIntData(tableName, FieldName, key);
		return StringManager.Instance.GetStringByID(stringID.ToString());
	}

	/// <summary>
	/// The Commander redirect happens before validation, but validation tests the original a_lKey,
	/// so a key of 0 or below always returns null.
	/// </summary>
	public string GetStringData(string a_TableName, string a_sFieldName, long a_lKey)
	{
		string Key = a_lKey.ToString();
		if (a_TableName.Equals("Commander"))
		{
			long commanderUID = 0L;
			GetInt(Key, out commanderUID);
			Key = CSPlayer.Instance.GetCMD_TID(commanderUID).ToString();
		}
		else if (a_TableName.Equals("CommanderTID"))
		{
			a_TableName = "Commander";
		}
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
	/// Unlike GetCSVIntData, there is no Commander redirect here, and blank names, a key of 0 or
	/// below, or a missing table return 0 rather than GlobalVar.ErrorValue.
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

	/// <summary>
	/// Same guard and fallback as GetIntData, with 0f as the fallback.
	/// </summary>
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

	/// <summary>
	/// Same guard and fallback as GetIntData, with 0.0 as the fallback.
	/// </summary>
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

	/// <summary>
	/// Returns row keys, not column values: each key is parsed as long, and failed parses (which
	/// TryParse reports as 0), non-positive values and repeats are dropped while table order is
	/// kept.
	/// </summary>
	public List<long> GetColumnKeyList(string a_TableName)
	{
		List<long> columnKeyList = new List<long>();
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				long.TryParse(keyList[i], out result);
				if (result > 0 && !columnKeyList.Contains(result))
				{
					columnKeyList.Add(result);
				}
			}
		}
		return columnKeyList;
	}

	/// <summary>
	/// Spaces are removed from the cell but not from a_strData, so a cell "1 2" matches "12"; a
	/// matching non-numeric row key is added as 0, and the list is empty, never null, when nothing
	/// matches.
	/// </summary>
	public List<long> GetColumnSameList(string a_TableName, string a_ColumnName, string a_strData)
	{
		CSVStream cSVTable = GetCSVTable(a_TableName);
		List<long> columnSameList = new List<long>();
		if (cSVTable != null)
		{
			long result = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string rowKey = keyList[i];
				string columnData = cSVTable.GetStringData(rowKey, a_ColumnName);
				columnData = columnData.Replace(" ", string.Empty);
				if (columnData == a_strData)
				{
					long.TryParse(rowKey, out result);
					columnSameList.Add(result);
				}
			}
		}
		return columnSameList;
	}

	/// <summary>
	/// Returns the first positive numeric row key whose integer column equals a_Value, scanning in
	/// table order, or 0 when none matches.
	/// </summary>
	public long GetColumnSameKey(string a_TableName, string a_ColumnName, long a_Value)
	{
		long result = 0L;
		CSVStream cSVTable = GetCSVTable(a_TableName);
		if (cSVTable != null)
		{
			long keyID = 0L;
			string rowKey = string.Empty;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				rowKey = keyList[i];
				long.TryParse(rowKey, out keyID);
				if (keyID > 0)
				{
					long columnValue = cSVTable.GetIntData(rowKey, a_ColumnName);
					if (columnValue == a_Value)
					{
						result = keyID;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Registers only rows whose NAT_MODE_CLASS is 0 and whose numeric key lies in [100, 10000);
	/// e.g. 99 is skipped and 100 is registered, and a non-numeric key parses to 0 and is skipped.
	/// </summary>
	private void Init_EasyNationList()
	{
		CSVStream cSVTable = GetCSVTable("Nation");
		if (cSVTable != null)
		{
			long nationID = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string rowKey = keyList[i];
				long modeClass = cSVTable.GetIntData(rowKey, "NAT_MODE_CLASS");
				if (modeClass != 0)
				{
					continue;
				}
				long.TryParse(rowKey, out nationID);
				if (nationID >= 100 && nationID < 10000)
				{
					TSingleton<CSDicDataManager>.Instance.Init_EasyNation(nationID);
				}
			}
		}
	}

	/// <summary>
	/// Reads the MessageSystem table, not MsgSystem, using the MESGS_NUMBER column; every row is
	/// passed on without filtering.
	/// </summary>
	private void Init_MessageSystemNameSettings()
	{
		CSVStream cSVTable = GetCSVTable("MessageSystem");
		if (cSVTable != null)
		{
			long msgsNumber = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string msgsName = keyList[i];
				msgsNumber = cSVTable.GetLongData(msgsName, "MESGS_NUMBER");
				TSingleton<CSDicDataManager>.Instance.Init_MessageSystemNameSettings(msgsNumber, msgsName);
			}
		}
	}

	/// <summary>
	/// Only items with ITEM_MNF_POSSIBLE above 0 are registered; a non-numeric row key is passed on
	/// as 0.
	/// </summary>
	private void Init_FabricationItemSettings()
	{
		CSVStream cSVTable = GetCSVTable("Item");
		if (cSVTable != null)
		{
			long itemTID = 0L;
			long mnfPossible = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			int i = 0;
			for (int count = keyList.Count; i < count; i++)
			{
				string itemKey = keyList[i];
				mnfPossible = cSVTable.GetIntData(itemKey, "ITEM_MNF_POSSIBLE");
				if (mnfPossible > 0)
				{
					long.TryParse(itemKey, out itemTID);
					TSingleton<CSDicDataManager>.Instance.Init_FabricationItemSettings(itemTID);
				}
			}
		}
	}

	/// <summary>
	/// Init does not call this method.
	/// </summary>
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

	/// <summary>
	/// Passes each row's STAR_EFFECT_GID on as read, so a GID shared by several rows is passed once
	/// per row.
	/// </summary>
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
			string soundKey = keyList[i];
			string prefabName = cSVTable.GetStringData(soundKey, "RES_SOUND_PREFAB_CONTROL");
			long soundType = cSVTable.GetIntData(soundKey, "RES_SOUND_TYPE");
			long actionType = cSVTable.GetIntData(soundKey, "RES_SOUND_ACTIONTYPE");
			// Type 4 prefabs get a suffix by action type, e.g. "Popup" with action 1 becomes
			// "Popup_Open" and with action 2 "Popup_Close"; other actions keep the bare name.
			if (soundType == 4)
			{
				if (actionType == 1)
				{
					prefabName += "_Open";
				}
				else if (actionType == 2)
				{
					prefabName += "_Close";
				}
			}
			long soundIndex = 0L;
			// Rows with an empty or "-" prefab name or a non-numeric key are not registered.
			if (!instance.IsEmptyData(prefabName) && long.TryParse(soundKey, out soundIndex))
			{
				TSingleton<CSDicDataManager>.Instance.SetSoundIndex(prefabName, soundIndex);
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
				string missionKey = keyList[i];
				// Scans the whole SpecialMissionReturn table once per mission; the list is never
				// null, so every mission is registered, even with an empty list, and long.Parse
				// throws on a non-numeric mission key.
				List<long> columnSameList = GetColumnSameList("SpecialMissionReturn", "SR_MISSION_GID", missionKey);
				if (columnSameList != null)
				{
					TSingleton<CSDicDataManager>.Instance.SetSpecialMission(long.Parse(missionKey), columnSameList);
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
				string prefabName = cSVTable.GetStringData(keyList[i], "TTIP_PREFAB");
				// Prefabs that CSDicDataManager already reports are skipped, which avoids
				// rebuilding the same prefab's control map for each of its rows.
				if (TSingleton<CSDicDataManager>.Instance.IsTooltipSameKEY(prefabName))
				{
					continue;
				}
				List<long> columnSameList = GetColumnSameList("Tooltip", "TTIP_PREFAB", prefabName);
				if (columnSameList != null && columnSameList.Count > 0)
				{
					Dictionary<string, long> tooltipIDByControl = new Dictionary<string, long>();
					for (int j = 0; j < columnSameList.Count; j++)
					{
						string controlName = cSVTable.GetStringData(columnSameList[j].ToString(), "TTIP_CONTROL");
						// Each control name maps to the first row ID that has it; empty or "-"
						// control names are left out.
						if (!IsEmptyData(controlName) && !tooltipIDByControl.ContainsKey(controlName))
						{
							tooltipIDByControl.Add(controlName, columnSameList[j]);
						}
					}
					TSingleton<CSDicDataManager>.Instance.SetTooltipControl(prefabName, tooltipIDByControl);
				}
			}
		}
	}

	/// <summary>
	/// Groups QuestMessage row IDs by QUEST_MSG_GID in table order without repeats, e.g. rows 1 and
	/// 2 with GID 7 and row 3 with GID 8 give {7: [1, 2], 8: [3]}; non-numeric row keys are
	/// skipped.
	/// </summary>
	private void InitQuestMessageSettings()
	{
		CSVStream cSVTable = Instance.GetCSVTable("QuestMessage");
		if (cSVTable != null)
		{
			Dictionary<long, List<long>> questMsgIDsByGID = new Dictionary<long, List<long>>();
			long questMsgGID = 0L;
			long questMsgID = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				questMsgGID = cSVTable.GetIntData(keyList[i], "QUEST_MSG_GID");
				if (questMsgIDsByGID.ContainsKey(questMsgGID))
				{
					if (long.TryParse(keyList[i], out questMsgID) && !questMsgIDsByGID[questMsgGID].Contains(questMsgID))
					{
						questMsgIDsByGID[questMsgGID].Add(questMsgID);
					}
				}
				else if (long.TryParse(keyList[i], out questMsgID))
				{
					List<long> questMsgIDs = new List<long>();
					questMsgIDs.Add(questMsgID);
					questMsgIDsByGID.Add(questMsgGID, questMsgIDs);
				}
			}
			TSingleton<CSDicDataManager>.Instance.SetInitQuestMessageGID(questMsgIDsByGID);
		}
	}

	/// <summary>
	/// First pass collects unique numeric IDs with REPLAY_TYPE 30 or 31; the second nests them by
	/// episode then chapter, e.g. IDs 5 and 3 both with episode 1 and chapter 2 give {1: {2: [3,
	/// 5]}}.
	/// </summary>
	private void InitReplaySettings()
	{
		CSVStream cSVTable = Instance.GetCSVTable("Replay");
		if (cSVTable != null)
		{
			List<long> replayIDs = new List<long>();
			long replayID = 0L;
			List<string> keyList = cSVTable.GetKeyList();
			for (int i = 0; i < keyList.Count; i++)
			{
				long replayType = cSVTable.GetIntData(keyList[i], "REPLAY_TYPE");
				if ((replayType == 30 || replayType == 31) && long.TryParse(keyList[i], out replayID) && !replayIDs.Contains(replayID))
				{
					replayIDs.Add(replayID);
				}
			}
			Dictionary<long, Dictionary<long, List<long>>> replayIDsByEpisode = new Dictionary<long, Dictionary<long, List<long>>>();
			long episodeType = 0L;
			long chapterType = 0L;
			// Sorting first makes every chapter list ascending regardless of row order in the
			// file.
			replayIDs.Sort();
			for (int j = 0; j < replayIDs.Count; j++)
			{
				episodeType = cSVTable.GetIntData(replayIDs[j].ToString(), "REPLAY_EPISODE_TYPE");
				chapterType = cSVTable.GetIntData(replayIDs[j].ToString(), "REPLAY_CHAPTER_TYPE");
				// Rows without a positive episode and chapter are left out of the map.
				if (episodeType <= 0 || chapterType <= 0)
				{
					continue;
				}
				if (replayIDsByEpisode.ContainsKey(episodeType))
				{
					if (replayIDsByEpisode[episodeType].ContainsKey(chapterType))
					{
						if (!replayIDsByEpisode[episodeType][chapterType].Contains(replayIDs[j]))
						{
							replayIDsByEpisode[episodeType][chapterType].Add(replayIDs[j]);
						}
						continue;
					}
					List<long> chapterReplayIDs = new List<long>();
					chapterReplayIDs.Add(replayIDs[j]);
					replayIDsByEpisode[episodeType].Add(chapterType, chapterReplayIDs);
				}
				else
				{
					List<long> chapterReplayIDs = new List<long>();
					chapterReplayIDs.Add(replayIDs[j]);
					Dictionary<long, List<long>> replayIDsByChapter = new Dictionary<long, List<long>>();
					replayIDsByChapter.Add(chapterType, chapterReplayIDs);
					replayIDsByEpisode.Add(episodeType, replayIDsByChapter);
				}
			}
			TSingleton<CSDicDataManager>.Instance.SetInitReplayTID(replayIDsByEpisode);
		}
	}

	/// <summary>
	/// Treats null, "", "-" and any text containing "]-[-]" as an empty table value.
	/// </summary>
	public bool IsEmptyData(string a_Data)
	{
		bool result = false;
		if (string.IsNullOrEmpty(a_Data) || a_Data.Equals("-") || a_Data.Contains("]-[-]"))
		{
			result = true;
		}
		return result;
	}

	public string GetRemoveTableSpecialString(string a_OriginSTR)
	{
		// Removing the dot followed by a space first keeps that space from surviving: "A· B"
		// becomes "AB", whereas removing only bare dots would give "A B".
		string cleanString = a_OriginSTR.Replace("· ", string.Empty);
		cleanString = cleanString.Replace("·", string.Empty);
		return cleanString;
	}

	private void Init_DicEnumAEBuffField()
	{
		// Cleared before the Adds because Dictionary.Add throws on a key that is already present,
		// and this runs again on every ResetCSVData.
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

	/// <summary>
	/// Unmapped fields return GlobalVar.NonSelectedValue, not the GlobalVar.ErrorValue used by the
	/// array getters.
	/// </summary>
	public long GetEnumAEFiled(BTLBuff.AE_Field field)
	{
		if (_dicEnumAEBuffField.ContainsKey(field))
		{
			return _dicEnumAEBuffField[field];
		}
		return GlobalVar.NonSelectedValue;
	}
}
