using System.Collections.Generic;
using System.Linq;

namespace LanvoTra
{
	/// <summary>
	/// Kind of a sort cell; the callers only carry it.
	/// </summary>
	public enum SortingDataType
	{
	}

	/// <summary>
	/// One cell of a SortTable: its text plus the keys and parameters it was added with.
	/// </summary>
	public class SortingData
	{
		public string data;
		public long VarName;
		public long KeyValue;
		public long par3;
		public long par4;
		public long par5;
		public SortingDataType stype;
		public bool IsHavingData;
	}

	/// <summary>
	/// Rows of SortingData cells; a row grows with blank cells up to the column it is given.
	/// </summary>
	public class SortTable
	{
		List<List<SortingData>> m_RowList = new List<List<SortingData>>();

		public int AddData(int a_Row, int a_Column, string a_Data, long a_VarName, long a_KeyValue, SortingDataType a_Type, bool a_IsHavingData)
		{
			return AddData(a_Row, a_Column, a_Data, a_VarName, a_KeyValue, 0L, 0L, 0L, a_Type, a_IsHavingData);
		}

		/// <summary>
		/// Returns the number of rows after the cell is set.
		/// </summary>
		public int AddData(int a_Row, int a_Column, string a_Data, long a_VarName, long a_KeyValue, long a_Par3, long a_Par4, long a_Par5, SortingDataType a_Type, bool a_IsHavingData)
		{
			while (m_RowList.Count <= a_Row)
				m_RowList.Add(new List<SortingData>());
			List<SortingData> row = m_RowList[a_Row];
			while (row.Count <= a_Column)
				row.Add(new SortingData());
			row[a_Column] = new SortingData { data = a_Data, VarName = a_VarName, KeyValue = a_KeyValue, par3 = a_Par3, par4 = a_Par4, par5 = a_Par5, stype = a_Type, IsHavingData = a_IsHavingData };
			return m_RowList.Count;
		}

		public bool GetData(int a_Row, int a_Column, out SortingData a_Data)
		{
			if (a_Row < m_RowList.Count && a_Column < m_RowList[a_Row].Count)
			{
				a_Data = m_RowList[a_Row][a_Column];
				return true;
			}
			a_Data = new SortingData();
			return false;
		}

		public void UpdateData(int a_Row, int a_Column, string a_Data)
		{
			SortingData data;
			if (GetData(a_Row, a_Column, out data))
				data.data = a_Data;
		}

		public void UpdateSortingDataType(int a_Row, int a_Column, SortingDataType a_Type)
		{
			SortingData data;
			if (GetData(a_Row, a_Column, out data))
				data.stype = a_Type;
		}

		public void UpdateDataPar3(int a_Row, int a_Column, long a_Par3)
		{
			SortingData data;
			if (GetData(a_Row, a_Column, out data))
				data.par3 = a_Par3;
		}

		public int GetRowSize()
		{
			return m_RowList.Count;
		}

		public void Reset()
		{
			m_RowList.Clear();
		}

		/// <summary>
		/// Orders the rows by the text of their cell in a_Column (ordinal); equal rows keep their
		/// order.
		/// </summary>
		public void Sort(int a_Column, SortType a_SortType)
		{
			System.Func<List<SortingData>, string> key = r => a_Column < r.Count ? r[a_Column].data ?? string.Empty : string.Empty;
			m_RowList = (a_SortType == SortType.SortType_Ascending ? m_RowList.OrderBy(key, System.StringComparer.Ordinal) : m_RowList.OrderByDescending(key, System.StringComparer.Ordinal)).ToList();
		}
	}
}
