using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanvoTra
{
	/// <summary>
	/// One cell of a grid table: VarName and KeyValue are handed to the cell's controls, par1..par3
	/// are their parameters.
	/// </summary>
	public class SortingData2
	{
		public long VarName;
		public long KeyValue;
		public long par1;
		public long par2;
		public long par3;
		public SortingDataType stype;
		public string data;
	}

	/// <summary>
	/// Rows of cells for NGUIGridBuilder. A fixed-height table keeps every cell of its rows and
	/// only blanks them; otherwise a row holds the cells added to it.
	/// </summary>
	public class SortTable2
	{
		public List<List<SortingData2>> m_RowList = new List<List<SortingData2>>();
		int m_ColumnLimit = 1;
		bool m_IsFixedHeight = false;

		public void InitRowColumn(int a_RowCount, int a_ColumnLimit, bool a_IsFixedHeight)
		{
			m_ColumnLimit = a_ColumnLimit;
			m_IsFixedHeight = a_IsFixedHeight;
			UpdateRowCount(a_RowCount);
		}

		public void UpdateRowCount(int a_RowCount)
		{
			while (m_RowList.Count < a_RowCount)
			{
				List<SortingData2> row = new List<SortingData2>();
				for (int i = 0; m_IsFixedHeight && i < m_ColumnLimit; i++)
					row.Add(new SortingData2());
				m_RowList.Add(row);
			}
		}

		public void Reset()
		{
			m_RowList.Clear();
		}

		public void ResetWithOutDelete()
		{
			for (int i = 0; i < m_RowList.Count; i++)
				for (int j = 0; j < m_RowList[i].Count; j++)
					m_RowList[i][j] = new SortingData2();
		}

		public bool ResetData(int a_Row, int a_Column)
		{
			if (!IsData(a_Row, a_Column))
				return false;
			m_RowList[a_Row][a_Column] = new SortingData2();
			return true;
		}

		/// <summary>
		/// Rows up to a_Row are added, and blank cells fill the row up to a_Column. Returns the
		/// cell's index.
		/// </summary>
		public int AddData(int a_Row, int a_Column, SortingData2 a_Data)
		{
			UpdateRowCount(a_Row + 1);
			List<SortingData2> row = m_RowList[a_Row];
			while (row.Count < a_Column)
				row.Add(new SortingData2());
			if (row.Count == a_Column)
				row.Add(a_Data);
			else
				row[a_Column] = a_Data;
			return a_Row * m_ColumnLimit + a_Column;
		}

		/// <summary>
		/// A missing cell returns false with an empty SortingData2.
		/// </summary>
		public bool GetData(int a_Row, int a_Column, out SortingData2 a_Data)
		{
			if (IsData(a_Row, a_Column))
			{
				a_Data = m_RowList[a_Row][a_Column];
				return true;
			}
			a_Data = new SortingData2();
			return false;
		}

		public void UpdateData(int a_Row, int a_Column, string a_Data)
		{
			if (IsData(a_Row, a_Column))
				m_RowList[a_Row][a_Column].data = a_Data;
		}

		public int GetRowSize()
		{
			return m_RowList.Count;
		}

		/// <summary>
		/// The first place in the rows that has no cell yet. When every row is full it returns
		/// false with the first cell of the next row.
		/// </summary>
		public bool GetFirstEmptyData(out int a_Row, out int a_Column)
		{
			for (a_Row = 0; a_Row < m_RowList.Count; a_Row++)
			{
				if (m_RowList[a_Row].Count < m_ColumnLimit)
				{
					a_Column = m_RowList[a_Row].Count;
					return true;
				}
			}
			a_Column = 0;
			return false;
		}

		public void GetAddableRowAndColumn(out int a_Row, out int a_Column)
		{
			GetFirstEmptyData(out a_Row, out a_Column);
		}

		public bool GetDataByKeyName(out int a_Row, out int a_Column, long a_KeyName)
		{
			return Find(out a_Row, out a_Column, d => d.VarName == a_KeyName);
		}

		public bool GetDataByKeyValue(out int a_Row, out int a_Column, long a_KeyValue)
		{
			return Find(out a_Row, out a_Column, d => d.KeyValue == a_KeyValue);
		}

		/// <summary>
		/// Orders the rows by the KeyValue of their cell in a_Column; rows without that cell count
		/// as 0. Equal rows keep their order.
		/// </summary>
		public void Sort(int a_Column, SortType a_SortType)
		{
			System.Func<List<SortingData2>, long> key = r => a_Column < r.Count ? r[a_Column].KeyValue : 0;
			m_RowList = (a_SortType == SortType.Ascending ? m_RowList.OrderBy(key) : m_RowList.OrderByDescending(key)).ToList();
		}

		public void PrintData()
		{
			if (!CSUtils.IsDebug())
				return;
			for (int i = 0; i < m_RowList.Count; i++)
				Debug.Log("SortTable2 row " + i + " : " + string.Join(", ", m_RowList[i].Select(d => d.VarName + "/" + d.KeyValue)));
		}

		bool IsData(int a_Row, int a_Column)
		{
			return a_Row >= 0 && a_Row < m_RowList.Count && a_Column >= 0 && a_Column < m_RowList[a_Row].Count;
		}

		bool Find(out int a_Row, out int a_Column, System.Predicate<SortingData2> a_Match)
		{
			for (a_Row = 0; a_Row < m_RowList.Count; a_Row++)
			{
				a_Column = m_RowList[a_Row].FindIndex(a_Match);
				if (a_Column >= 0)
					return true;
			}
			a_Column = 0;
			return false;
		}
	}
}
