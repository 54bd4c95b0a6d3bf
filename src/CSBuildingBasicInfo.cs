/// <summary>
/// Loads two CSV tables through CSVDataParser into one shared instance. The first is a map of
/// building rows keyed by TID. The second is a reverse index: each value in the six BLD_C_INFO_ADD
/// columns maps to the BLD_C_INFO values of the rows that hold it. Init fills both, and until it
/// runs every lookup finds nothing. The getters return null for absent keys and otherwise hand back
/// the cached objects and lists themselves.
/// </summary>
public class CSBuildingBasicInfo
{
	static CSBuildingBasicInfo instance;
	private System.Collections.IDictionaryEnumerator enumerator;
	private System.Collections.DictionaryEntry dentry;

	//TID, CSBuildingBasic
	private System.Collections.Generic.Dictionary<long, CSBuildingBasic> _buildingBasic = new System.Collections.Generic.Dictionary<long, CSBuildingBasic>();

	/// <summary>
	/// Keyed by a BLD_C_INFO_ADDn value; each list holds the BLD_C_INFO of every row naming that
	/// value, once per column it appears in.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long> > _buildingConstructInfo = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long> >();

	public CSBuildingBasicInfo()
	{

	}

	/// <summary>
	/// The instance is created on first access; the public constructor can still make separate
	/// instances whose tables stay empty until their own Init.
	/// </summary>
	public static CSBuildingBasicInfo Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new CSBuildingBasicInfo();
			}
			return instance;
		}
	}

	/// <summary>
	/// Nothing guards a second call: it logs an overlap error for every TID already stored and
	/// appends each index to the lists again.
	/// </summary>
	public void Init()
	{
		Init_BuildingBasic();
		Init_BuildingConstructInfo();
	}

	/// <summary>
	/// Returns null for an unknown TID rather than throwing.
	/// </summary>
	public CSBuildingBasic GetBuildingBasic(long a_TID)
	{
		if(_buildingBasic.ContainsKey(a_TID))
		{
			return _buildingBasic[a_TID];
		}

		return null;
	}

	private void AddBuildingBasic(long a_TID, CSBuildingBasic a_buildingBasic)
	{
		if(_buildingBasic != null)
		{
			if(_buildingBasic.ContainsKey(a_TID))
			{
				// On a duplicate TID the first row stays stored and the later one is dropped after
				// logging.
				UnityEngine.Debug.LogError("AddBuildingBasic Overlapped TID =" + a_TID);
			}
			else
			{
				_buildingBasic.Add(a_TID, a_buildingBasic);
			}
		}
	}

	/// <summary>
	/// Exposes the live dictionary, so callers that change it change the data every later lookup
	/// sees.
	/// </summary>
	public System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long> > BuildingConstructInfo
	{
		get
		{
			return _buildingConstructInfo;
		}
	}

	/// <summary>
	/// Builds the reverse index row by row. For example, a row with BLD_C_INFO 10, ADD1 5 and ADD2
	/// 7 gives [5]={10} and [7]={10}. A later row with BLD_C_INFO 11 and ADD1 5 makes [5]={10,11}.
	/// </summary>
	void Init_BuildingConstructInfo()
	{
		long bldIdx = 0;
		LanvoTra.CSVStream buildingConstructInfo = CSVDataParser.Instance.GetCSVTable("BuildingConstructInfo");
		System.Collections.Generic.List<long> lstTID = null;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		long tID = 0;
		System.Collections.Generic.List< string > listKeys = buildingConstructInfo.GetKeyList();
		for(int iKeys = 0, countListKeys = listKeys.Count; iKeys < countListKeys; ++iKeys)
		{
			string key = listKeys[iKeys];

			bldIdx = buildingConstructInfo.GetIntData( key , "BLD_C_INFO" );

			// Reads columns BLD_C_INFO_ADD1 through BLD_C_INFO_ADD6. Whatever GetIntData returns
			// for each of them becomes a key, so repeated values within a row add the same index
			// more than once.
			for(int i = 1; i < 7; ++i)
			{
				tID = buildingConstructInfo.GetIntData( key , sb.AppendFormat("BLD_C_INFO_ADD{0}", i).ToString() );
				// The first row to name a value creates its list, and later rows append to it in
				// key-list order.
				if(_buildingConstructInfo.TryGetValue(tID, out lstTID))
				{
					lstTID.Add(bldIdx);
				}
				else
				{
					lstTID = new System.Collections.Generic.List<long>();
					lstTID.Add(bldIdx);
					_buildingConstructInfo.Add(tID, lstTID);
				}
				// Clears the builder so the next name is formed afresh. Without this the second
				// column would be read as BLD_C_INFO_ADD1BLD_C_INFO_ADD2.
				sb.Length = 0;
			}
		}

		listKeys = null;
		buildingConstructInfo = null;
	}

	/// <summary>
	/// Copies every column of each BuildingBasic row into a new CSBuildingBasic. The model and icon
	/// columns are read as strings and the rest as integers.
	/// </summary>
	void Init_BuildingBasic()
	{
		LanvoTra.CSVStream buildingBasic = CSVDataParser.Instance.GetCSVTable("BuildingBasic");
		CSBuildingBasic cBuildingBasic = null;
		System.Collections.Generic.List< string > listKeys = buildingBasic.GetKeyList();
		for(int iKeys = 0, countListKeys = listKeys.Count; iKeys < countListKeys; ++iKeys)
		{
			string key = listKeys[iKeys];
			cBuildingBasic = new CSBuildingBasic();

			// The stored key comes from the BLD_BASIC_ID column, not from the CSV row key.
			cBuildingBasic.TID = 		buildingBasic.GetIntData(key, "BLD_BASIC_ID");
			cBuildingBasic.BLD_BASIC_3D_MODEL = buildingBasic.GetStringData(key, "BLD_BASIC_3D_MODEL");
			cBuildingBasic.BLD_BASIC_GID = buildingBasic.GetIntData(key, "BLD_BASIC_GID");
			cBuildingBasic.BLD_INIT_CREATE = buildingBasic.GetIntData(key, "BLD_INIT_CREATE");
			cBuildingBasic.BLD_STORE_SHOW = 			buildingBasic.GetIntData(key, "BLD_STORE_SHOW");
			cBuildingBasic.BLD_BASIC_ISMOVE = 			buildingBasic.GetIntData(key, "BLD_BASIC_ISMOVE");
      cBuildingBasic.BLD_BASIC_NAME = buildingBasic.GetIntData(key, "BLD_BASIC_NAME");
			cBuildingBasic.BLD_BASIC_REPEAT_NUM = 		buildingBasic.GetIntData(key, "BLD_BASIC_REPEAT_NUM");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_1 =	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_1");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_1_VAL_1=	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_1_VAL_1");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_1_VAL_2=	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_1_VAL_2");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_2=	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_2");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_2_VAL_1=	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_2_VAL_1");
			cBuildingBasic.BLD_BASIC_RESTRIC_TYPE_2_VAL_2=	buildingBasic.GetIntData(key, "BLD_BASIC_RESTRIC_TYPE_2_VAL_2");
			cBuildingBasic.BLD_BASIC_CREQ_SILVER =		buildingBasic.GetIntData(key, "BLD_BASIC_CREQ_SILVER");
			cBuildingBasic.BLD_BASIC_CREQ_GOLD = 		buildingBasic.GetIntData(key, "BLD_BASIC_CREQ_GOLD");
			cBuildingBasic.BLD_BASIC_CREQ_HONOR = 		buildingBasic.GetIntData(key, "BLD_BASIC_CREQ_HONOR");
			cBuildingBasic.BLD_BASIC_CREQ_ITEMID = 		buildingBasic.GetIntData(key, "BLD_BASIC_CREQ_ITEMID");
			cBuildingBasic.BLD_BASIC_CREQ_ITEMNUM = 	buildingBasic.GetIntData(key, "BLD_BASIC_CREQ_ITEMNUM");
			cBuildingBasic.BLD_BASIC_UREQ_SILVER = 		buildingBasic.GetIntData(key, "BLD_BASIC_UREQ_SILVER");
			cBuildingBasic.BLD_BASIC_UREQ_GOLD = 		buildingBasic.GetIntData(key, "BLD_BASIC_UREQ_GOLD");
			cBuildingBasic.BLD_BASIC_UREQ_HONOR = 		buildingBasic.GetIntData(key, "BLD_BASIC_UREQ_HONOR");
			cBuildingBasic.BLD_BASIC_UREQ_ITEMID = 		buildingBasic.GetIntData(key, "BLD_BASIC_UREQ_ITEMID");
			cBuildingBasic.BLD_BASIC_UREQ_ITEMNUM = 	buildingBasic.GetIntData(key, "BLD_BASIC_UREQ_ITEMNUM");
			cBuildingBasic.BLD_BASIC_ISREMOVAL = 		buildingBasic.GetIntData(key, "BLD_BASIC_ISREMOVAL");

			cBuildingBasic.BLD_BASIC_ICON = buildingBasic.GetStringData(key, "BLD_BASIC_ICON");

			cBuildingBasic.BLD_BASIC_SUMMON_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_SUMMON_EFFECT");
			cBuildingBasic.BLD_BASIC_SUMMON_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_SUMMON_SOUND");
			cBuildingBasic.BLD_BASIC_SUMMON_LANDING_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_SUMMON_LANDING_EFFECT");
			cBuildingBasic.BLD_BASIC_SUMMON_LANDING_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_SUMMON_LANDING_SOUND");
			cBuildingBasic.BLD_BASIC_SELECT_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_SELECT_EFFECT");
			cBuildingBasic.BLD_BASIC_SELECT_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_SELECT_SOUND");
			cBuildingBasic.BLD_BASIC_REMOVE_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_REMOVE_EFFECT");
			cBuildingBasic.BLD_BASIC_REMOVE_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_REMOVE_SOUND");
			cBuildingBasic.BLD_BASIC_UPGRADE_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_UPGRADE_EFFECT");
			cBuildingBasic.BLD_BASIC_UPGRADE_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_UPGRADE_SOUND");
			cBuildingBasic.BLD_BASIC_MOVE_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_MOVE_EFFECT");
			cBuildingBasic.BLD_BASIC_MOVE_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_MOVE_SOUND");
			cBuildingBasic.BLD_BASIC_LANDING_EFFECT = buildingBasic.GetIntData(key, "BLD_BASIC_LANDING_EFFECT");
			cBuildingBasic.BLD_BASIC_LANDING_SOUND = buildingBasic.GetIntData(key, "BLD_BASIC_LANDING_SOUND");

			// Adding goes through AddBuildingBasic so that a repeated ID is logged instead of
			// throwing from Dictionary.Add.
			AddBuildingBasic(cBuildingBasic.TID, cBuildingBasic);
		}

		listKeys = null;
		buildingBasic = null;
	}

	/// <summary>
	/// Returns the same list object stored in the index, or null when no row named this value.
	/// </summary>
	public System.Collections.Generic.List<long> GetBuildingConstructInfo(long a_buildingIndex)
	{
		if(_buildingConstructInfo.ContainsKey(a_buildingIndex))
		{
			return _buildingConstructInfo[a_buildingIndex];
		}

		return null;
	}
}
