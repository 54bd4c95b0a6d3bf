
/// <summary>
/// Finds a building's cool time from its level in two steps. BldBase gives the building's table
/// name and column prefix, and that table is then read at the row for the level.
/// </summary>
public class CSBulidingCoolTime 
{
	static CSBulidingCoolTime instance;
	public CSBulidingCoolTime()
	{
	}
	
	public static CSBulidingCoolTime Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new CSBulidingCoolTime();
			}
			return instance;
		}
	}

	public long GetCoolTime(long BuildingID, int BuildingLV)
	{
		string szFileName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", BuildingID );
		// A prefix of ABC reads the column ABC_GET_TIME.
		string szColumn = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_COLNAME", BuildingID ) + "_GET_TIME";
		long CoolTime = CSVDataParser.Instance.GetCSVIntData(szFileName, szColumn, BuildingLV);
		return CoolTime;
	}
}
