using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
#if UNITY_EDITOR
#endif

public class CSVDataHelper
{
	static private CSVDataHelper instance;
	const int MaxTempleLevel = 100;
	/** 건설가능여부 체크할 주요 건물(신전 건설단계별로 테이블에 세팅되어 있는 건물) */
	private List<long>[] m_TempleConstructionInfo = new List<long>[MaxTempleLevel];
	private Dictionary<long,List<long>> m_DicBuildingLVList = new Dictionary<long, List<long>> ();

	public static CSVDataHelper Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSVDataHelper();
			}
			return instance;
		}
	}

	private void InitBuildingLVList ()
	{
		CSVStream buildingConstructCSV = CSVDataParser.Instance.GetCSVTable("BuildingConstructInfo");
		StringBuilder ltSB = new StringBuilder ();
		long templeLV = 0;
		long buildingTID = 0;
		List<string> keyList = buildingConstructCSV.GetKeyList();
		for (int i = 0, max = keyList.Count; i < max; i++)
		{
			string k = keyList[i];
			
			templeLV = buildingConstructCSV.GetIntData( k, "BLD_C_INFO" );
			for( int index = 1; index < 7; index++ )
			{
				buildingTID = buildingConstructCSV.GetIntData( k, ltSB.AppendFormat("BLD_C_INFO_ADD{0}", index).ToString() );
				if( buildingTID > 0 )
				{
					AddBuildingTempleLV( buildingTID, templeLV );
				}
				ltSB.Length = 0;
			}
		}
	}

	private void AddBuildingTempleLV( long a_BuildingTID, long a_TempleLV )
	{
		if( a_BuildingTID > 0 && a_TempleLV > 0 )
		{
			long a_BuildingGID = CSVDataParser.Instance.GetIntData("BuildingBasic", "BLD_BASIC_GID", a_BuildingTID);

			if( m_DicBuildingLVList.ContainsKey(a_BuildingGID) == true)
			{
				m_DicBuildingLVList[a_BuildingGID].Add( a_TempleLV );
			}
			else
			{
				List<long> ltBuildingLV = new List<long>();
				ltBuildingLV.Add( a_TempleLV );
				m_DicBuildingLVList.Add( a_BuildingGID, ltBuildingLV );
			}
		}
	}

	public long GetNextBuildingTempleLV(long a_BuildingGID, long a_TempleLV)
	{
		if( a_BuildingGID > 0 && a_TempleLV > 0 && m_DicBuildingLVList.ContainsKey(a_BuildingGID) == true )
		{
			m_DicBuildingLVList[a_BuildingGID].Sort();
			for( int i = 0; i < m_DicBuildingLVList[a_BuildingGID].Count; i++ )
			{
				long nextTempleLV = m_DicBuildingLVList[a_BuildingGID][i];
				if( a_TempleLV < nextTempleLV)
				{
					return nextTempleLV;
				}
			}
		}
		return 0;
	}

	public void Init ()
	{
	}

	private void InitBuildingConstrucable()
	{
		for (int i = 0; i < MaxTempleLevel; i++)
		{
			m_TempleConstructionInfo[i] = new List<long>();
		}

		CSVStream buildingCTable = CSVDataParser.Instance.GetCSVTable("BuildingConstructInfo");
		List<string> keyList = buildingCTable.GetKeyList();
		for(int k = 0, max = keyList.Count; k < max; k++)
		{
			string key = keyList[k];
			long templeTID = CSVStream.GetInt(key);

			if (templeTID < 1 || templeTID >= MaxTempleLevel) 
			{
				if (CSUtils.IsDebug ())
					Debug.LogError ("BuildingBasic data error" + templeTID);
				break;
			}
			
			m_TempleConstructionInfo[templeTID - 1].Clear();
			for(int col = 1; col <= 6; col++)
			{
				long constBuildingTid = buildingCTable.GetIntData(key, "BLD_C_INFO_ADD" + col);
				if (constBuildingTid > 0)
				{
					m_TempleConstructionInfo[templeTID - 1].Add(constBuildingTid);
				}
			}
		}
		
		keyList = null;
		buildingCTable = null;
	}

	
	/// <summary>
	/// templeLevel[입력변수] 번째 신전에서 건설가능한 건물리스트 기준으로
	/// reqBuildingTID[입력변수]번 건물이 건설가능한지 판단합니다.
	/// </summary>
	/// <param name="templeLevel"> 그 신전 번째에서 건설가능한지 판단 </param>
	/// <param name="reqBuildingTID"> 특정 건물 TID </param>
	/// <param name="reqBuildingCurCount"> 건설할 건물의 현재 건설된 용량 </param>
	/// <returns> 건설가능 판단 </returns>
	public bool IsConstrucableThisBuilding(int templeLevel, int reqBuildingTID, int reqBuildingCurCount)
	{
		if (templeLevel < 1 || templeLevel >= MaxTempleLevel)
		{
			return false;
		}
		int constructCount = GetConstructableCount(templeLevel, reqBuildingTID);
		
		if (constructCount > reqBuildingCurCount)
		{
			return true;
		}
		
		return false;
	}

	/// <param name="templeLevel"> 맥시멈 건설 가능한 신전 레벨. </param>
	public int GetConstructableCount(int templeLevel, int reqBuildingTID)
	{
		if (templeLevel < 1 || templeLevel >= MaxTempleLevel)
		{
			return 0;
		}
		
		int sum = 0;
		
		for (int i = 0; i <= templeLevel -1 ; i++)
		{
			for(int j = 0, max = m_TempleConstructionInfo[i].Count; j < max; j++)
			{
				if (m_TempleConstructionInfo[i][j] == reqBuildingTID)
				{
					sum++;
				}
			}
		}
		
		return sum;
	}	
	
	IDictionaryEnumerator enumerator;
	DictionaryEntry dentry;

	public long Get_FIN_PC_BLD_LV(long a_TID)
	{
		Nation myNation = CSPlayer.Instance.GetPlayerInfo( 0 ).GetMyNation();

		if(myNation == null)
			return 0;

		long templeLevel = 0;
		long buildingTID = 0;

		enumerator = myNation.m_BuildingInfoDataHT.GetEnumerator();
		while ( enumerator.MoveNext() )
		{
			dentry = (DictionaryEntry)enumerator.Current;
			UserBuilding building = (UserBuilding)dentry.Value;
			building.GetData( 602L, out buildingTID );
			if (a_TID == buildingTID)
			{
				building.GetData( 604L, out templeLevel );
				break;
			}
		} 

		return templeLevel;
	}
}
