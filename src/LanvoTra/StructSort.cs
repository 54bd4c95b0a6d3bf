using System.Collections.Generic;
using System.Linq;

namespace LanvoTra
{
	/// <summary>
	/// A key and up to three sort values.
	/// </summary>
	public struct LongSortingData
	{
		public long KeyValue;
		public long Key1;
		public long Key2;
		public long Key3;
	}

	/// <summary>
	/// Collects keys with their sort values and orders them by Key1, then Key2, then Key3. Each
	/// flag says ascending for its value; the default is descending. Equal entries keep the order
	/// they were added in.
	/// </summary>
	public class StructSort
	{
		List<LongSortingData> m_List = new List<LongSortingData>();

		public void AddData(long a_KeyValue, long a_Key1, long a_Key2 = 0, long a_Key3 = 0)
		{
			m_List.Add(new LongSortingData { KeyValue = a_KeyValue, Key1 = a_Key1, Key2 = a_Key2, Key3 = a_Key3 });
		}

		public void Sort(bool a_IsAscending1 = false, bool a_IsAscending2 = false, bool a_IsAscending3 = false)
		{
			IOrderedEnumerable<LongSortingData> sorted = a_IsAscending1 ? m_List.OrderBy(d => d.Key1) : m_List.OrderByDescending(d => d.Key1);
			sorted = a_IsAscending2 ? sorted.ThenBy(d => d.Key2) : sorted.ThenByDescending(d => d.Key2);
			m_List = (a_IsAscending3 ? sorted.ThenBy(d => d.Key3) : sorted.ThenByDescending(d => d.Key3)).ToList();
		}

		public int GetSize()
		{
			return m_List.Count;
		}

		public void GetData(int a_Index, ref LongSortingData a_Data)
		{
			a_Data = m_List[a_Index];
		}

		public void Reset()
		{
			m_List.Clear();
		}
	}
}
