/*
 * Builds two name lookups from tables that CSVDataParser has already loaded: billing product IDs
 * to Billing row keys, and Korean item names to Item row keys for rows whose ITEM_TRADE_AVAILABLE
 * is 0. Init fills both. It must run after StringManager.Init, because item names come from
 * StringManager.GetString_KR and a row whose name comes back null or empty is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class CSVDataSearch
{
	static CSVDataSearch _instance;

	/// <summary>
	/// Each value is a boxed long when one item has that name, or a List&lt;long&gt; when several
	/// do, so readers must test the runtime type.
	/// </summary>
	Hashtable m_CSVDataItemTable = new Hashtable();
	Dictionary<string, long> m_CSVDataBillingTable = new Dictionary<string, long>();

	// 검색할 수 있는 Table을 작성하여 둔다.
	public static CSVDataSearch Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new CSVDataSearch();
			}

			return _instance;
		}
	}

	public void Init()
	{
		InitItemTable();
		InitBillingTxt();
	}

	void InitBillingTxt()
	{
		m_CSVDataBillingTable.Clear();
		CSVStream tableIter = CSVDataParser.Instance.GetCSVTable("Billing");
		if(tableIter != null)
		{
			List<string> keyIter = tableIter.GetKeyList();
			for(int i=0; i<keyIter.Count; i++)
			{
				string keyStr = keyIter[i];

				long key;
				// A key that fails to parse stays 0, and the lookup below then uses key 0.
				long.TryParse(keyStr, out key);

				string res = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", key);

				// Indexer assignment, so when two rows share a product ID the later row's key
				// wins.
				m_CSVDataBillingTable[res] = key;
			}

			keyIter = null;
			tableIter = null;
		}
	}

	public long GetBillingID(string productName)
	{
		if(m_CSVDataBillingTable.ContainsKey(productName))
		{
			return m_CSVDataBillingTable[productName];
		}

		// -1 means the product name was never loaded.
		return -1;
	}

	void InitItemTable()
	{
		m_CSVDataItemTable.Clear();
		CSVStream tableIter = CSVDataParser.Instance.GetCSVTable("Item");
		if(tableIter != null)
		{
			List<string> keyIter = tableIter.GetKeyList();
			for(int i=0, iMax = keyIter.Count; i<iMax; i++)
			{
				string keyStr = keyIter[i];

				long key = CSVStream.GetInt(keyStr);

				long res = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TRADE_AVAILABLE", key);
				if(res == 0)
				{
					string nameStr = StringManager.Instance.GetString_KR(tableIter.GetStringData(keyStr, "ITEM_STRING"));

					if(string.IsNullOrEmpty(nameStr))
					{
						continue;
					}

					// 해당 이름이 없을 경우, 추가한다
					if(!(m_CSVDataItemTable.ContainsKey(nameStr)))
					{
						m_CSVDataItemTable.Add(nameStr, key);
					}
					// 해당 이름이 있을 경우
					else
					{
						// 기존 값에 더하여 리스트를 만든다.
						if( m_CSVDataItemTable[nameStr].GetType() == typeof(long) )
						{
							long orgKey = (long)m_CSVDataItemTable[nameStr];

							m_CSVDataItemTable.Remove(nameStr);

							List<long> newListKey = new List<long>();

							newListKey.Add(orgKey);
							newListKey.Add(key);

							m_CSVDataItemTable.Add(nameStr, newListKey);
						}
						// 이미 리스트가 만들어져 있다면 리스트에 추가한다.
						else if( m_CSVDataItemTable[nameStr].GetType() == typeof(List<long>) )
						{
							((List<long>)m_CSVDataItemTable[nameStr]).Add(key);
						}

					}
				}
			}
			keyIter = null;
			tableIter = null;
		}
	}

	/// <summary>
	/// Returns the keys of items whose name contains ItemName, up to 20 keys (not 20 names).
	/// ItemCnt starts at 1, so adding the 20th key makes it 21 and stops the search. Hashtable
	/// order is unspecified, so which 20 are returned is not fixed.
	/// </summary>
	public List<long> SearchItemNameByItemList(string ItemName)
	{
		List<long> searchList = new List<long>();

		int ItemCnt = 1;

		// 해당되는 리스트가 있다면 검색해서 리턴한다.
		foreach(System.Collections.DictionaryEntry dicElem in m_CSVDataItemTable)
		{
			if(ItemCnt > 20)
				break;

			string itemText = dicElem.Key.ToString();

			// 해당 문자열을 포함하고 있는지?
			if(itemText.Contains(ItemName))
			{
				// 단일 항목이라면
				if( dicElem.Value.GetType() == typeof(long) )
				{
					searchList.Add( (long)dicElem.Value );	// 리스트에 넣고            

					ItemCnt++;
				}
				// 여러 항목으로 이루어져 있다면
				else
				{
					List<long> listE = (List<long>)dicElem.Value;	// IEnumerator에서 값을 받아와서

					for(int i=0;i<listE.Count; ++i)
					{
						if(ItemCnt > 20)
							break;

						searchList.Add(listE[i]);

						ItemCnt++;
					}
				}
			}
		}

		return searchList;
	}
}
