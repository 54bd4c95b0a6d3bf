/*
 * Support code for table-driven text. It has two IComparer sorters and CSVStream, which holds one
 * parsed CSV table as row key to cell list plus a column-name-to-index map. MultiLangManager swaps
 * Korean strings and fonts by the GlobalConfig language area. StringManager resolves a UI control
 * name to a string ID in the "StringUI" table, then to text in the "String" table. It expands
 * @...@ placeholders through MakeString, then ParseCommand, then GetValue, drawing values from CSV
 * rows and player data and evaluating arithmetic with RPNParser.
 */
using System;
using Object = System.Object;
using ScriptNameType = UIManager2.ScriptNameType;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;


namespace LanvoTra{
	/// <summary>
	/// Orders boxed longs ascending, or descending when IsUPDir is true. A failed unboxing, such as
	/// a boxed int or null, is caught and treated as equal.
	/// </summary>
	public class LongComparerClass : IComparer {
		public bool IsUPDir = false;

		int IComparer.Compare( Object xObject, Object yObject) 
		{
			try
			{
				long xlong = (long)xObject;
				long ylong = (long)yObject;

				int returnval;
				if(xlong>ylong)
				{
					returnval = 1;
				}
				else if(xlong<ylong)
				{
					returnval = (-1);
				}
				else
				{
					returnval = 0;
				}

				if(IsUPDir)
				{
					// Negation flips the order: 3 vs 5 gives -1, and with IsUPDir it gives 1, so 5
					// sorts first.
					returnval = 0 - returnval;
				}

				return returnval;
			}
			catch
			{
				System.Console.WriteLine("Exception SortTable Compare\n");
				return 0;
			}
		}
	}

	/// <summary>
	/// Compares objects by one comma-separated field of their ToString text, chosen by SortColumn.
	/// It uses culture-sensitive String.Compare, negated when IsReverse is set.
	/// </summary>
	public class ComparerClass : IComparer
	{
		int _sortColumn;
		bool _isReverse;

		public int SortColumn
		{
			get
			{
				return _sortColumn;
			}

			set
			{
				_sortColumn = value;
			}
		}

		public bool IsReverse
		{
			get
			{
				return _isReverse;
			}

			set
			{
				_isReverse = value;
			}
		}

		int IComparer.Compare( Object xObject, Object yObject ) 
		{
			Object x = xObject;
			Object y = yObject;

			string[] splitX = x.ToString().Split(','); 
			string[] splitY = y.ToString().Split(','); 

			// A row too short for the column compares equal. With SortColumn 2, "a,b" vs "c,d"
			// returns 0.
			if(SortColumn >= splitX.Length || SortColumn >= splitY.Length)
				return 0;

			if(splitX[SortColumn]==null || splitY[SortColumn]==null)
			{
				throw new InvalidOperationException("Logfile cannot be read-only");
			}

			if(IsReverse)
			{
				return -String.Compare(splitX[SortColumn], splitY[SortColumn]);
			}
			else
				return String.Compare(splitX[SortColumn], splitY[SortColumn]);
		}

		/// <summary>
		/// Null, empty or unparsable text gives 0.
		/// </summary>
		private long GetInt(string str)
		{
			if(str == null)
			{
				return 0;
			}
			
			if(str.Length < 1)
			{
				return 0;
			}
			
			try
			{
				long xxxlong = System.Convert.ToInt64(str);
				return xxxlong;
			}
			catch
			{
				return 0;
			}      
		}      
	}


	// CSV를 읽어들여서 해당 정보를 내부에서 들고 있도록 한다.
	// (readonly) 라인 별 정보
	public class CSVStream
	{
		private string _fileName;
		private StreamReader _fileReader;

		private int _columnCount;
		private int _rowCount;

		// StringTable 적용할 파일 이름.
		string namerow;
		//<데이터가 들어갈 리스트, key데이터리스트 모음> 자체는 생성시에 고정적으로 할당 된다.
		Dictionary<string, List<string> > _dicStreamTable = new Dictionary<string, List<string> >();

		/// <summary>
		/// Keys in insertion order, because Dictionary enumeration order is not guaranteed.
		/// GetKeyList hands out this list itself, not a copy.
		/// </summary>
		List<string> _tablekeyList = new List<string>();

		// <변수명, 변수 순서>
		Dictionary<string, int> _dicColumnVarTable = new Dictionary<string, int>();

		// Key를 추가해 두고, 딕셔너리에도 넣는다.
		public void Add_DicStreamTable(string key ,List<string> listValue)
		{
			_dicStreamTable.Add(key, listValue);
			_tablekeyList.Add(key);
		}
		
		public int Get_DicStreamTableCount()
		{
			return _dicStreamTable.Count;
		}

		public List<string> GetKeyList()
		{
			return _tablekeyList;
		}


		public int ColumnCount
		{
			get{return _columnCount;}
			set{_columnCount = value;}
		}

		public int RowCount
		{
			get{return _rowCount;}
			set{_rowCount = value;}
		}

		public string FileName
		{
			get{return _fileName;}
			set{_fileName = value;}
		}

		public StreamReader FileReader
		{
			get{ return _fileReader; }
			set{_fileReader = value;}
		}

		// Table 변수명 등록
		public bool AddColumnVar(string str, int value)// 컬럼 번호
		{
			if(_dicColumnVarTable.ContainsKey(str))
			{
				return false;
			}

			_dicColumnVarTable.Add(str, value);
			return true;
		}

		// 리스트 Index를 받아옴
		int GetColumnIntVar(string str)
		{
			if(_dicColumnVarTable.ContainsKey(str))
			{
				return _dicColumnVarTable[str];
			}

			return (-1);
		}

		/// <summary>
		/// Convert.ToInt64 gives 0 for null. Bad text such as "12a", or overflow such as 20 digits,
		/// is caught and also gives 0. GetLong below is the same.
		/// </summary>
		public static long GetInt(string str)
		{
			try
			{
				return System.Convert.ToInt64(str);
			}
			catch
			{
				return 0;
			}
		}

		public static long GetLong(string str)
		{
			try
			{
				return System.Convert.ToInt64(str);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Unparsable text gives 0. The tables' dotted decimals are read the same in every culture.
		/// </summary>
		public static float GetFloat(string str)
		{
			try
			{
				return (float)System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Same as GetFloat without narrowing to float.
		/// </summary>
		public static double GetDouble(string str)
		{
			try
			{
				return System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
				return 0;
			}
		}

		// 라인을 센다.
		public int GetCount()
		{
			return RowCount;
		}

		// List를 찾는다. 해당 리스트가 없다면 null 리턴 & 컬럼번호가 없다면 null 리턴
		public string GetStringData(string key, string varName)
		{
			if(_dicStreamTable.ContainsKey(key))
			{
				List<string> value = _dicStreamTable[key];

				int index = GetColumnIntVar(varName);
				if(value.Count <= index || index < 0)
				{
					return null;
				}

				switch((int)GlobalConfig.Instance.MyLanguageArea)
				{
				
				case 0: // default
					return value[index];
				
				default: // foreignlangage
					// 일본 또는 다른 언어라면....?
					if(varName == "STR_STRING_KR")
					{
						string strjp = MultiLangManager.Instance.GetString(value[index]);
						return strjp;
					}
					else if(varName == "LOCAL_STRING_VALUE")
					{
						string strjp = MultiLangManager.Instance.GetLocalString(value[index]);
						return strjp;
					}
					else
					{
						return value[index];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// -1 for a missing row or column, 0 for an unparsable cell. A cell holding "-1" looks the
		/// same as a missing one. GetLongData below behaves identically.
		/// </summary>
		public long GetIntData(string key, string varName)
		{
			string strValue = GetStringData(key, varName);
			if(strValue != null)
			{
				return GetInt(strValue);
			}

			return (-1);
		}

		public long GetLongData(string key, string varName)
		{
			string strValue = GetStringData(key, varName);
			if(strValue != null)
			{
				return GetInt(strValue);
			}

			return (-1);
		}

		public float GetfloatData(string key, string varName)
		{
			string strValue = GetStringData(key, varName);
			if(strValue != null)
			{
				return GetFloat(strValue);
			}

			return (-1.0f);
		}

		public double GetDoubleData(string key, string varName)
		{
			string strValue = GetStringData(key, varName);
			if(strValue != null)
			{
				return GetDouble(strValue);
			}

			return (-1.0f);
		}

		// 초기화.
		public bool Init(string str)
		{
			_dicStreamTable.Clear();
			_tablekeyList.Clear();
			_dicColumnVarTable.Clear();

			FileName = str;

			return true;
		}
	}

	// 를 담당하는 MultiLangManager
	// 다국어 변환이나 잘못된 값이 들어왔을 경우, 예외처리 가능하도록 한다
	public class MultiLangManager
	{
		/// <summary>
		/// Created on first Instance access. OnCreated runs only then, which is also where the font
		/// manager is initialised.
		/// </summary>
		static MultiLangManager instance;


		public List<string> m_foreignFileList = new List<string> ();

		public static MultiLangManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new MultiLangManager();
					instance.OnCreated();
				}

				return instance;
			}
		}


		void OnCreated()
		{
			m_foreignFileList.Clear();
			m_foreignFileList.Add("StringJP");
			m_foreignFileList.Add("LocalStringJP");

			TSingleton<CSFontManager>.Instance.Init();
		}

		public void Init()
		{

		}

		// 중국, Euro 언어를 추가하려면 여기에 추가하면 될 것 같습니다.
		public string GetString(string kor)
		{
			switch(GlobalConfig.Instance.MyLanguageArea)
			{
			case LanguageArea.KOREAN : 
				return kor;

			case LanguageArea.JAPAN : 
				string strjp = CSVDataParser.Instance.GetCSVData("StringJP", "FOREIGNLANGUAGE",kor);
				if(strjp != null)
				{
					return strjp;
				}
				break;

			default :
				return kor;
			}

			return kor;
		}

		/// <summary>
		/// Same as GetString but reads the LocalStringJP table.
		/// </summary>
		public string GetLocalString(string kor)
		{
			switch(GlobalConfig.Instance.MyLanguageArea)
			{
			case LanguageArea.KOREAN : 
				return kor;

			case LanguageArea.JAPAN : 
				string strjp = CSVDataParser.Instance.GetCSVData("LocalStringJP", "FOREIGNLANGUAGE",kor);
				if(strjp != null)
				{
					return strjp;
				}
				break;

			default :
				return kor;
			}

			return kor;
		}


		/// <summary>
		/// Every area other than JAPAN maps to "korean". GetDefaultFont and both GetFont overloads
		/// repeat this mapping, so a new language must be added in all four.
		/// </summary>
		public string GetLanguageStr(LanguageArea area)
		{
			string language = string.Empty;
			
			switch(area)
			{
			case LanguageArea.KOREAN :
				language = "korean";
				break;
				
			case LanguageArea.JAPAN :
				language = "japanese";
				break;
				
			default :
				language = "korean";
				break;
			}
			return language;
		}

		public Font GetDefaultFont()
		{
			Font retFont = null;
			string language = string.Empty;

			switch(GlobalConfig.Instance.MyLanguageArea)
			{
			case LanguageArea.KOREAN :
				language = "korean";
				break;
				
			case LanguageArea.JAPAN :
				language = "japanese";
				break;
				
			default :
				language = "korean";
				break;
			}

			retFont = TSingleton<CSFontManager>.Instance.GetDefaultFont(language);

			return retFont;
		}

		/// <summary>
		/// Uses the current GlobalConfig area; the overload below takes the area as a parameter.
		/// </summary>
		public UnityEngine.Font GetFont(string standardFontName)
		{
			UnityEngine.Font retFont = null;
			string language = string.Empty;
			switch(GlobalConfig.Instance.MyLanguageArea)
			{
			case LanguageArea.KOREAN :
				language = "korean";
				break;

			case LanguageArea.JAPAN :
				language = "japanese";
				break;

			default :
				language = "korean";
				break;
			}

			retFont = TSingleton<CSFontManager>.Instance.GetFont(language, standardFontName);

			return retFont;
		}

		public UnityEngine.Font GetFont(LanguageArea area, string standardFontName)
		{
			UnityEngine.Font retFont = null;
			string language = string.Empty;
			switch(area)
			{
			case LanguageArea.KOREAN :
				language = "korean";
				break;
				
			case LanguageArea.JAPAN :
				language = "japanese";
				break;
				
			default :
				language = "korean";
				break;
			}
			
			retFont = TSingleton<CSFontManager>.Instance.GetFont(language, standardFontName);
			
			return retFont;

		}


	}


	// 를 담당하는 StringManager 클래스
	// CSVDataStream 을 불러와서 StringTable 을 찾음
	public class StringManager
	{
		/// <summary>
		/// "String" table, keyed by string ID, with text in STR_STRING_KR. The UI table is
		/// "StringUI", mapping control names to string IDs in UST_STR.
		/// </summary>
		CSVStream m_StringTable;
		CSVStream m_UIStringTable;

		static StringManager instance;

		
		/// <summary>
		/// Scratch buffers reused on every MakeString call. The four below are for ParseCommand.
		/// </summary>
		System.Text.StringBuilder _strdataB = new System.Text.StringBuilder();
		System.Text.StringBuilder _strdataResultB = new System.Text.StringBuilder();
		System.Text.StringBuilder _strdataVarB = new System.Text.StringBuilder();
		System.Text.StringBuilder _strdataResultParseB = new System.Text.StringBuilder();

		System.Text.StringBuilder _parseFnNameB = new System.Text.StringBuilder();
		System.Text.StringBuilder _parseVarStringB = new System.Text.StringBuilder();
		System.Text.StringBuilder _parseVarB = new System.Text.StringBuilder();
		System.Text.StringBuilder _parseResultB = new System.Text.StringBuilder();

		
		/// <summary>
		/// Empties the buffers and drops their capacity, so each call starts from empty buffers
		/// rather than keeping the largest ever seen.
		/// </summary>
		void Reset_StringB_StrData()
		{
			_strdataB.Length = 0;
			_strdataB.Capacity = 0;
			
			_strdataResultB.Length = 0;
			_strdataResultB.Capacity = 0;
			
			_strdataVarB.Length = 0;
			_strdataVarB.Capacity = 0;
			
			_strdataResultParseB.Length = 0;
			_strdataResultParseB.Capacity = 0;
		}
		
		void Reset_StringB_Parse()
		{
			_parseFnNameB.Length = 0;
			_parseFnNameB.Capacity = 0;
			
			_parseVarStringB.Length = 0;
			_parseVarStringB.Capacity = 0;
			
			_parseVarB.Length = 0;
			_parseVarB.Capacity = 0;
			
			_parseResultB.Length = 0;
			_parseResultB.Capacity = 0;
		}

		public static StringManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new StringManager();
				}

				return instance;
			}
		}

		/// <summary>
		/// Must run after CSVDataParser has loaded both tables. Methods that read m_UIStringTable
		/// without a null check depend on this.
		/// </summary>
		public void Init()
		{
			// UIStringTable 만들고
			m_StringTable = CSVDataParser.Instance.GetCSVTable("String");
			m_UIStringTable = CSVDataParser.Instance.GetCSVTable("StringUI");

		}

		/// <summary>
		/// Two lookups: control name to UST_STR string ID, then string ID to STR_STRING_KR text,
		/// which CSVStream already translates for the current area.
		/// </summary>
		public string GetOriginStringFromUITable( string controlName )
		{
			string stringID = m_UIStringTable.GetStringData( controlName , "UST_STR" );
			if( stringID == null )
				return null;

			string originString = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

			return originString;
		}

		public string GetOriginStringFromStringTable( int stringID )
		{
			return GetOriginStringFromStringTable( stringID.ToString() );
		}

		public string GetOriginStringFromStringTable( string stringID )
		{
			if( m_StringTable == null || stringID == null)
				return null;
			
			return m_StringTable.GetStringData( stringID, "STR_STRING_KR" );
		}

		public string GetStringByID(string stringID)
		{
			if( m_StringTable == null || stringID == null)
				return null;

			return m_StringTable.GetStringData( stringID, "STR_STRING_KR" );
		}

		/// <summary>
		/// Treats the given table field as a string ID. A null or empty ID yields null through
		/// GetStringData.
		/// </summary>
		public string GetStringFromCSVTable( string tableName , string fieldName , long key )
		{
			string stringid = CSVDataParser.Instance.GetCSVData( tableName , fieldName , key );
			return Instance.GetStringData(stringid, "STR_STRING_KR");
		}

		public string GetString_KR( int stringID )
		{
			return GetString_KR( stringID.ToString() );
		}
		// UST_STR 문자열로 문자를 뽑아오는 함수
		public string GetString_KR( string strID)
		{
			if(m_StringTable == null || strID == null)
				return null;

			return m_StringTable.GetStringData(strID, "STR_STRING_KR");
		}

		// 항목이 추가되어 있고 없는 항목이 있더라도 에러 없이 넘어갈 수 있도록
		public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType, BitWindow window, bool IsRecursive)
		{
			// 0. UI 테이블에서 Index를 참고하여 StringTable Index를 찾는다.
			string stringID = m_UIStringTable.GetStringData(controlName , "UST_STR");
			if(stringID == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}

			string stringData = m_StringTable.GetStringData(stringID, "STR_STRING_KR");

			// 스트링테이블에 있는 문자열 정보를 분석해야한다.
			string str = MakeString(stringData, xxxpar, KeyVarName, KeyValue, out resultType);

			// 선 처리된 스트링 값이 CMG를 포함하고 있을 경우, 한번 더 재귀호출을 해준다
			if(IsRecursive && str != null && str.Contains("@"))
			{
				KeyValue = window.VarkeyValue;
				return MakeString(str, xxxpar, KeyVarName, KeyValue, out resultType);
			}

			return str;
		}

		public string GetStringFromUITable(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType, BitWindow window)
		{
			return GetStringFromUITable( controlName , xxxpar, KeyVarName, KeyValue , out resultType , window , true);
		}

		public string MakeString( string stringdataa , List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType )
		{
			if(stringdataa == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}

			Reset_StringB_StrData();


			_strdataB.Append(stringdataa);

			int charStartNum = 0;			  // @ 시작 숫자
			int charSecondNum = (_strdataB.ToString()).IndexOf('@', charStartNum);  // 다음 시작@ 위치
			
			resultType = ScriptNameType.StringName;
			
			int multiCount = 0;
			
			while(charStartNum < _strdataB.Length)  // 문자열 전체 길이가 첫글자 시작 문자열보다 크당
			{
				if(charSecondNum == -1) // 2번째 문자열이 다시 검색되지 않는다면 // 단일 문자열이라면   //단일 문자열에서도 &가 발생할 수 있기 때문에
				{
					_strdataResultB.Append((_strdataB.ToString()).Substring(charStartNum ,_strdataB.Length - charStartNum));  //
					break;
				}
				
				
				int charEndNum = 0;

				// 다음 문자열 시작에 가장 가까운 @를 찾는다
				charEndNum = (_strdataB.ToString()).IndexOf('@' , charSecondNum + 1);
				// An opening '@' with no closing one is copied literally along with the rest of
				// the string.
				if(charEndNum == -1) // 두번째 시작 문자열이 마지막 문자열이라면
				{
					_strdataResultB.Append((_strdataB.ToString()).Substring(charStartNum ,_strdataB.ToString().Length - charStartNum));
					break;
				}
				
				_strdataResultB.Append((_strdataB.ToString()).Substring(charStartNum ,charSecondNum - charStartNum));
				
				_strdataVarB.Length = 0;

				_strdataVarB.Append((_strdataB.ToString()).Substring(charSecondNum +1, charEndNum - charSecondNum -1));
				
				long keyValue = KeyValue;
				
				if((_strdataVarB.ToString()).Contains("xxx"))
				{
					if(xxxpar != null)
					{
						if(xxxpar.Count > multiCount)
						{
							keyValue = xxxpar[multiCount];
							multiCount++;
						}
						
					}
				}
				
				
				
				// CMG 가 아닌 순수 문자라면 혹은 xxx라면
				if( (_strdataVarB.ToString()) == "xxx")
				{
					resultType = ScriptNameType.StringName;
					_strdataResultB.Append( keyValue );
				}
				else	// CMG 이거나, 분석해야하는 항목이라면
				{
					if(ParseCommand( ref _strdataVarB, KeyVarName, keyValue, ref _strdataResultParseB ) == ScriptNameType.ImageName)
					{
						resultType = ScriptNameType.ImageName;
						return 	_strdataResultParseB.ToString();
					}
					else
					{
						resultType = ScriptNameType.StringName;
						_strdataResultB.Append( _strdataResultParseB );
					}
				}
				
				charStartNum = charEndNum + 1;
				charSecondNum = (_strdataB.ToString()).IndexOf('@' , charStartNum);  // 다음 시작@ 위치
				
			}
			
			
			return _strdataResultB.ToString();
		}

		/// <summary>
		/// Expands commands of the form NAME[inner], where NAME is exactly three letters before
		/// '['. Each is rebuilt as "NAME[inner]" and resolved by GetValue, while text around the
		/// commands is copied. If the joined result is not a plain integer, it is evaluated as
		/// arithmetic, so "VAL[...]+5" with value 10 becomes "10+5" and is then computed.
		/// Evaluation errors are swallowed and leave the text as it was.
		/// </summary>
		ScriptNameType ParseCommand( ref System.Text.StringBuilder stringdataB, long KeyVarName, long KeyValue , ref System.Text.StringBuilder strresultB )
		{
			
			strresultB.Length = 0;
			
			int FNsize = 3;
			int startpos = 0;
			int GLOpos = (stringdataB.ToString()).IndexOf('[', startpos);

			Reset_StringB_Parse();
			
			if(GLOpos - FNsize >= 0)
			{
				// Takes the three command letters plus the '[' itself, e.g. "VAL[".
				_parseFnNameB.Append( (stringdataB.ToString()).Substring(GLOpos - FNsize ,FNsize + 1) );
			}
			
			ScriptNameType scriptresultType = ScriptNameType.StringName;
			while(startpos < stringdataB.Length)
			{
				if(GLOpos == -1)
				{
					strresultB.Append( (stringdataB.ToString()).Substring(startpos , stringdataB.Length - startpos) );
					break;
				}
				
				int GLCendpos = 0;
				
				GLCendpos = (stringdataB.ToString()).IndexOf(']', GLOpos + 1);
				if(GLCendpos == -1)
				{
					strresultB.Append( (stringdataB.ToString()).Substring(startpos , stringdataB.Length - startpos) );
					break;
				}
				
				// Only text before the command letters is copied; the letters themselves belong to
				// the command.
				if(GLOpos - startpos - FNsize > 0)
				{
					// 앞 문자열 대입
					strresultB.Append( (stringdataB.ToString()).Substring(startpos , GLOpos - startpos - FNsize));
				}
				
				// [ ] 사이에 있는 문자열 가져온다.
				_parseVarB.Length = 0;
				_parseVarB.Append( (stringdataB.ToString()).Substring(GLOpos + 1 , GLCendpos - GLOpos - 1) );
				
				_parseVarStringB.Length = 0;
				_parseVarStringB.Append( _parseFnNameB );
				_parseVarStringB.Append( _parseVarB );
				_parseVarStringB.Append( "]" );
				
				if(GetValue(ref _parseVarStringB, KeyVarName, KeyValue , ref _parseResultB , ref _parseVarB) == ScriptNameType.ImageName)
				{
					scriptresultType = ScriptNameType.ImageName;
					strresultB.Append( (_parseResultB) );
					return scriptresultType;
				}
				
				scriptresultType = ScriptNameType.StringName;
				
				if((_parseResultB.ToString()) == null)
				{
					strresultB.Length = 0;
					return scriptresultType;
				}
				
				strresultB.Append( _parseResultB );
				
				startpos = GLCendpos + 1;
				GLOpos = (stringdataB.ToString()).IndexOf('[', startpos);
				if(GLOpos - FNsize >= 0)
				{
					_parseFnNameB.Length = 0;
					_parseFnNameB.Append( (stringdataB.ToString()).Substring(GLOpos - FNsize ,FNsize + 1) );
				}
			}
			
			
			try
			{
				long xx = System.Convert.ToInt64(strresultB.ToString());
				return scriptresultType;
			}
			catch
			{

			}

			// 숫자가 아니라면 수식으로 계산한다.
			try
			{
				long xxx;

				if(!GetInt((strresultB.ToString()), out xxx))
				{
					// The whole contents are replaced by the evaluated result.
					strresultB.Replace(strresultB.ToString(), RPNParser.EvaluateExpression(strresultB.ToString()));
				}
			}
			catch
			{

			}

			return scriptresultType; 
		}

		
		/// <summary>
		/// Dispatches on the text before '['. GLO reads player data by the enum of the inner name.
		/// CMG returns the inner text as an image name. FUN handles FUN_STR_MYNAME. Any other name
		/// is parsed as [Table:Column:Key], where Key is resolved by GetScriptKeyValue or, in the
		/// form [Table:Column:T2:C2:K], by first reading column C2 of row K in table T2 and using
		/// that number as the key.
		/// </summary>
		ScriptNameType GetValue( ref System.Text.StringBuilder commandB, long KeyVarName, long KeyValue , ref System.Text.StringBuilder strParseresultB , ref System.Text.StringBuilder realvarB)
		{
			
			int charSecondNum = 0;
			string commandName = GetBeforeString(commandB.ToString(), '[', out charSecondNum);
			
			strParseresultB.Length = 0;
			
			if(charSecondNum == -1)   // ] 가 없다
				return ScriptNameType.StringName;
			
			if(commandName == "GLO")
			{
				// 현재 메뉴에서의 유저 정보에 따라서 
				long resultValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue , GetEnum(realvarB.ToString()));
				if(resultValue == GlobalVar.ErrorValue)
				{
					return ScriptNameType.StringName;
				}
				else
				{
					// 음수값일경우
					if(resultValue < 0)
					{
						
						// A negative value is written as "(0-3)" for -3, so the later arithmetic
						// pass reads it as a subtraction.
						strParseresultB.Append("(0");
						strParseresultB.Append( resultValue );
						strParseresultB.Append(")");
					}
					else
					{
						strParseresultB.Append( resultValue );
					}
					
					
					return ScriptNameType.StringName;
				}
			}
			else if(commandName == "CMG")
			{
				strParseresultB.Append( realvarB.ToString() );
				return ScriptNameType.ImageName;
			}
			else if(commandName == "FUN")
			{
				long resultValue = 0;
				
				if(realvarB.ToString() == "FUN_STR_MYNAME")
				{
					strParseresultB.Append( FUN_STR_MYNAME() );
					return ScriptNameType.StringName;
				}
				
				if(resultValue == GlobalVar.ErrorValue)
				{
					return ScriptNameType.StringName;
				}
				else
				{
					strParseresultB.Append( resultValue );					
					return 	ScriptNameType.StringName;
				}
				
				
			}
			
			// 세세한 부분 파싱
			string lastinputstring = commandB.ToString().Substring( 0 , commandB.Length);
			
			string usedlastinputstring = lastinputstring.Substring(charSecondNum+1, lastinputstring.Length - charSecondNum - 1);
			
			string valueName = GetBeforeString(usedlastinputstring, ':', out charSecondNum);
			usedlastinputstring = usedlastinputstring.Substring(charSecondNum+1, usedlastinputstring.Length - charSecondNum - 1);
			
			
			
			string csvVarName = GetBeforeString(usedlastinputstring, ':', out charSecondNum);
			usedlastinputstring = usedlastinputstring.Substring(charSecondNum+1, usedlastinputstring.Length - charSecondNum - 1);
			
			string csvGetName = GetBeforeString(usedlastinputstring, ']', out charSecondNum);
			
			
			long csvStringKey;
			
			// Indirect key, e.g. "[T:C:T2:C2:xxx]". The row KeyValue in T2 is read at column C2,
			// and its integer value becomes the row key into T.
			if(csvGetName.Contains(":"))
			{
				// 테이블 변수
				string csvTableName = GetBeforeString(csvGetName, ':', out charSecondNum);
				string csvTableVarName = csvGetName.Substring(charSecondNum+1, csvGetName.Length - charSecondNum - 1);
				
				string csvKeyName = GetBeforeString(csvTableVarName, ':', out charSecondNum);
				string csvReedKeyName = csvTableVarName.Substring(charSecondNum+1, csvTableVarName.Length - charSecondNum - 1);
				
				long tableKey;
				long csvKeyValue;
				
				if(GetScriptKeyValue(csvReedKeyName, KeyVarName , KeyValue, out csvKeyValue) == GlobalVar.ErrorValue)
				{
					return ScriptNameType.StringName;
				}
				
				// 값 받아오기 - 해당 값으로 받아온다.
				string foreignvalue =  CSVDataParser.Instance.GetCSVData(csvTableName, csvKeyName , csvKeyValue);
				
				if(!GetInt(foreignvalue, out tableKey))
				{
					return ScriptNameType.StringName;
				}
				
				csvStringKey = tableKey;
				
			}
			else	// 퀘스트 테이블이 기준이 되는 것이 아니라
			{
				
				if(GetScriptKeyValue(csvGetName, KeyVarName, KeyValue , out csvStringKey) == GlobalVar.ErrorValue)
				{
					return ScriptNameType.StringName;
				}
				
			}
			
			string data;
			
			data = CSVDataParser.Instance.GetCSVData(valueName, csvVarName , csvStringKey);
			
			if(data == null)
			{
				return ScriptNameType.StringName;
			}

			if(commandName == "VAL")
			{
				long valuereturn;
				
				// This GetInt rejects text with a leading zero such as "05", leaving 0; "0" alone
				// is accepted.
				GetInt(data, out valuereturn);
				
				
				// 음수값일경우
				if(valuereturn < 0)
				{
					
					strParseresultB.Append("(0");
					strParseresultB.Append( valuereturn );
					strParseresultB.Append(")");
				}
				else
				{
					strParseresultB.Append( valuereturn );
				}
			}
			else if(commandName == "STR")
			{
				
				// 플레이어 이름이나 길드의 이름이라면 스트링 파일에 있지 않고 테이블에 따로 저장되므로 바로 반환해준다.
				if(valueName == "User" || valueName == "GuildName")
				{
					strParseresultB.Append( data );
				}
				else
				{
					strParseresultB.Append( GetStringData(data, "STR_STRING_KR") );
				}
			}
			else if(commandName == "PIC")
			{
				strParseresultB.Append(data);
				return ScriptNameType.ImageName;
			}
			return ScriptNameType.StringName;
		}
		
		/// <summary>
		/// Resolves a key reference and returns it, also through the out parameter. A literal
		/// integer is used as is. "xxx" or anything containing "PASSEDVAL" gives KeyValue, as does
		/// a name whose enum equals a nonzero KeyVarName. Any other name is read from player 0's
		/// data. GlobalVar.ErrorValue from that read is passed back to signal failure.
		/// </summary>
		long GetScriptKeyValue(string varName, long KeyVarName, long KeyValue , out long scriptKeyValue)
		{
			// (키값 = 00000) 맞는지?
			if(GetInt(varName, out scriptKeyValue))
			{
			}
			// xxx 이거나 PASSEDVAL이라면
			else if(varName == "xxx" || varName.Contains("PASSEDVAL"))
			{
				scriptKeyValue = KeyValue;
				return scriptKeyValue;
			}
			else
			{
				if(KeyVarName != 0)
				{
					if(KeyVarName == CSVDataParser.Instance.GetEnum(varName))
					{
						scriptKeyValue = KeyValue;
					}
					else
					{
						// 스크립트 변수이기 때문에, CSPlayer 변수를 읽어온다.
						scriptKeyValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue , CSVDataParser.Instance.GetEnum(varName));
						
						if(scriptKeyValue == GlobalVar.ErrorValue)
						{
							return GlobalVar.ErrorValue;
						}
					}
				}
				else
				{
					// 스크립트 변수이기 때문에, CSPlayer 변수를 읽어온다.
					scriptKeyValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(KeyValue , GetEnum(varName));
					if(scriptKeyValue == GlobalVar.ErrorValue)
					{
						return GlobalVar.ErrorValue;
					}
				}
			}
			return scriptKeyValue;
		}
		
		public string GetStringData(string key, string varName)
		{
			if( string.IsNullOrEmpty(key) || string.IsNullOrEmpty(varName) )
			{
				return null;
			}

			string strValue = m_StringTable.GetStringData(key, varName);
			return strValue;
		}
		
		/// <summary>
		/// Leading zeros are refused, so "0" gives true with 0 while "012" gives false. str must
		/// not be null, because Length is read outside the try.
		/// </summary>
		bool GetInt(string str, out long xxint)
		{
			xxint = 0;
			if(str.Length > 1 && str.StartsWith("0"))
			{
				return false;
			}
			
			try
			{
				xxint = System.Convert.ToInt64(str);
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns the text before the first separator and its index: "VAL[x]" with '[' gives "VAL"
		/// and 3. Returns null and -1 when absent.
		/// </summary>
		string GetBeforeString(string inputstring, char separator , out int firstOccur)
		{
			int charStartNum = 0;
			firstOccur = inputstring.IndexOf(separator , charStartNum);
			
			if(firstOccur == -1)  // 찾는 문자열이 없다면
				return null;
			
			return inputstring.Substring(charStartNum , firstOccur);
		}
		
		
		
		long GetEnum(string str)
		{
			return CSVDataParser.Instance.GetEnum(str);
		}
		
		
		// StringA와 StringB 사이의 값을 반환합니다.
		public string GetSubString( char start, char end, string OriginStr)
		{
			int charStartNum = 0;
			int firstOccur = OriginStr.IndexOf(start , charStartNum);
			
			if(firstOccur < 0)  // 찾는 문자열이 없다면
				return null;
			
			int charSecondNum = OriginStr.IndexOf( end , firstOccur );
			
			if(charSecondNum < 0)  // 찾는 문자열이 없다면
				return null;
			
			string result = OriginStr.Substring( firstOccur , charSecondNum - firstOccur + 1 );
			
			
			return result;
		}
		
		// 해당 형식의 문자열 경우 값을 지운다 syntax : {}, [], <>
		public string GetDeleteString(char start, char end , string OriginStr)
		{
			if( OriginStr == null || OriginStr.Length == 0)
			{
				return string.Empty;
			}
			
			string resultStr = OriginStr;
			int runcnt = 0;
			while(GetDeleteString(start, end , OriginStr, out resultStr))
			{
				runcnt++;
				OriginStr = resultStr;
				
				if(runcnt > 50)
				{
					break;
				}
			}
			
			return resultStr;
		}
		
		bool GetDeleteString(char start, char end , string OriginStr , out string resultStr)
		{
			
			
			int origionlen = OriginStr.Length;
			
			int endbracketPos = OriginStr.IndexOf( end );
			if(endbracketPos < 0)
			{
				resultStr = OriginStr;
				return false;
			}
			
			// Searches backward from the first end character, so the nearest opener wins. If no
			// opener precedes that end character, removal stops even when later pairs exist, as in
			// "}{a}".
			int startbracketPos = OriginStr.LastIndexOf( start, endbracketPos );
			if(startbracketPos < 0)
			{
				resultStr = OriginStr;
				return false;
			}
			
			
			resultStr = OriginStr.Remove(startbracketPos, endbracketPos - startbracketPos + 1);
			
			
			return true;
		}

		/// <summary>
		/// Height is the label height times the number of non-empty "{N}" rows, plus the vertical
		/// margins. Width is the widest row after stripping {...} markup, measured as summed glyph
		/// advances, plus the horizontal margins. Empty TarDesc returns the bare label height and
		/// width 0.
		/// </summary>
		public void GetParsingStrLength(string TarDesc, BitLabel lbl, out float width, out float height)
		{
			height = lbl.Position.height;
			width = 0.0f;
		
			if(string.IsNullOrEmpty(TarDesc))
			{
				Debug.LogError("TarDesc is null");
				return;
			}
			
			if(lbl.Skin == null)
			{
				Debug.LogError("skin is null");
			}

			string[] separater = new string[]{ "{N}" };

			string[] rowlist = TarDesc.Split(separater, StringSplitOptions.RemoveEmptyEntries);
			if(rowlist != null)
			{
				height *= rowlist.Length;

				float tempwidth = 0;
				
				for(int i = 0 ; i < rowlist.Length ; i++)
				{
					tempwidth = 0;

					string resultStr = this.GetDeleteString('{', '}', rowlist[i]);
					
					if(resultStr != null)
					{
						{
							foreach(char ch in resultStr)
							{
								CharacterInfo Charinfo;
								if(lbl.Style.font.GetCharacterInfo(ch, out Charinfo, lbl.Style.fontSize, lbl.Style.fontStyle))
								{
									tempwidth += Charinfo.advance;
								}
								else
								{
									// Glyphs not yet in the font texture are requested and
									// measured again. A glyph still missing adds no width.
									lbl.Style.font.RequestCharactersInTexture(ch.ToString(), lbl.Style.fontSize, lbl.Style.fontStyle);
									
									if(lbl.Style.font.GetCharacterInfo(ch, out Charinfo, lbl.Style.fontSize, lbl.Style.fontStyle))
									{
										tempwidth += Charinfo.advance;
									}
								}
							}
							
							width = Mathf.Max(width, tempwidth);
						}
					}
				}

				width += lbl.Style.margin.left + lbl.Style.margin.right;
				height += lbl.Style.margin.top + lbl.Style.margin.bottom;
			}

		}
		
		// UI 테이블 검색 함수
		// 항목이 추가되어 있고 없는 항목이 있더라도 에러 없이 넘어갈 수 있도록
		public string GetStringFromUITable2(string controlName, List<long> xxxpar, long KeyVarName, long KeyValue, out ScriptNameType resultType)
		{
			if(m_UIStringTable == null || m_StringTable == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}
			
			// 0. UI 테이블에서 Index를 참고하여 StringTable Index를 찾는다.
			string stringID = m_UIStringTable.GetStringData(controlName , "UST_STR");
			
			if(stringID == null)
			{
				resultType = ScriptNameType.StringName;
				return null;
			}
			
			// 진짜 테이블 문자열
			string stringData = m_StringTable.GetStringData(stringID, "STR_STRING_KR");
			
			// 스트링테이블에 있는 문자열 정보를 분석해야한다.
			string str = MakeString(stringData, xxxpar, KeyVarName, KeyValue, out resultType);
			
			return str;
		}
		
		public string MakeStrikeString( string origin )
		{
			string makestr = "[s]{0}[/s]";

			// origin is passed as an argument, so braces inside it are not read as format items.
			makestr = string.Format(makestr, origin);

			return makestr;
		}
		
		// 게임 내 함수
		
		string FUN_STR_MYNAME( )
		{
			long myAID = CSPlayer.Instance.GetMyAID();
			return CSUsersInfo.Instance.GetPlayerName( myAID);
		}
		
	}
}
