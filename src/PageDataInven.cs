/*
 * Pages rows held in a SortTable. Callers add cells with AddData, may sort by a column and set
 * MaxPageCount, then ask GetItemList(RequestPageType) for the first, previous, next or current
 * page, or the whole list. Each request first moves CurPageNumber, which is 1-based, then reads
 * column 0 of the rows on that page. A page holds OnePageItemCount rows, 100 by default.
 */
using LanvoTra;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageDataInven
{
	private int _maxPageCount;
	private int _onePageItemCount = 100;
	private int _curPageNumber = 1;
	private SortTable m_SortData = new SortTable();
	public enum RequestPageType
	{
		RPType_First,
		RPType_Before,
		RPType_After,
		RPType_Refresh,
		RPType_AllList
	}
	public int OnePageItemCount
	{
		get
		{
			return this._onePageItemCount;
		}
		set
		{
			this._onePageItemCount = value;
		}
	}
	/// <summary>
	/// Not derived from the row count here; callers must set it, since moving to the next page and
	/// refreshing both check against it.
	/// </summary>
	public int MaxPageCount
	{
		get
		{
			return this._maxPageCount;
		}
		set
		{
			this._maxPageCount = value;
		}
	}
	public int CurPageNumber
	{
		get
		{
			return this._curPageNumber;
		}
		set
		{
			this._curPageNumber = value;
		}
	}
	private bool GetSortData(int row, int column, out SortingData data)
	{
		// Negative indexes get a fresh SortingData and false without reaching the table; callers
		// in this class ignore the result and add the item anyway.
		if (row < 0 || column < 0)
		{
			SortingData sortingData = new SortingData();
			data = sortingData;
			return false;
		}
		return this.m_SortData.GetData(row, column, out data);
	}
	private void UpdateData(int row, int column, string strdata)
	{
		this.m_SortData.UpdateData(row, column, strdata);
	}
	private void UpdateSortingDataType(int row, int column, SortingDataType stype)
	{
		this.m_SortData.UpdateSortingDataType(row, column, stype);
	}
	private void UpdateDataPar3(int row, int column, long par3)
	{
		this.m_SortData.UpdateDataPar3(row, column, par3);
	}
	private int GetSortDataSize()
	{
		return this.m_SortData.GetRowSize();
	}
	public int GetRowSize()
	{
		return this.m_SortData.GetRowSize();
	}
	private int GetLastRow()
	{
		return this.m_SortData.GetRowSize() - 1;
	}
	public void ClearData()
	{
		this.m_SortData.Reset();
	}
	public void SortData(int column)
	{
		this.m_SortData.Sort(column, SortType.SortType_Ascending);
	}
	public int AddData(int row, int column, string data, long KeyValue, SortingDataType stype, bool IsHavingData)
	{
		// Both overloads pass 0 as the table's fourth argument, ahead of KeyValue.
		return this.m_SortData.AddData(row, column, data, 0L, KeyValue, stype, IsHavingData);
	}
	public int AddData(int row, int column, string data, long KeyValue, long par3, long par4, long par5, SortingDataType stype, bool IsHavingData)
	{
		return this.m_SortData.AddData(row, column, data, 0L, KeyValue, par3, par4, par5, stype, IsHavingData);
	}
	private List<SortingData> GetItemAllList()
	{
		int num = 0;
		List<SortingData> list = new List<SortingData>();
		int lastRow = this.GetLastRow();
		// Covers row 0 through the last row; an empty table gives a last row of -1 and so an empty
		// list.
		for (int i = num; i <= lastRow; i++)
		{
			SortingData item;
			this.GetSortData(i, 0, out item);
			list.Add(item);
		}
		return list;
	}
	private List<SortingData> GetItemList(int PageNumber)
	{
		// The range comes from CurPageNumber, which the callers set just before. Page 3 with 100
		// per page reads rows 200 to 299, cut off at the last row; a page starting past the end
		// gives an empty list.
		int num = (this.CurPageNumber - 1) * this.OnePageItemCount;
		List<SortingData> list = new List<SortingData>();
		int num2 = Mathf.Min(this.GetLastRow(), num + this.OnePageItemCount - 1);
		for (int i = num; i <= num2; i++)
		{
			SortingData item;
			this.GetSortData(i, 0, out item);
			list.Add(item);
		}
		return list;
	}
	private List<SortingData> GetItemListFirst()
	{
		this.CurPageNumber = 1;
		return this.GetItemList(this.CurPageNumber);
	}
	private List<SortingData> GetItemListBefore()
	{
		this.CurPageNumber = Mathf.Max(1, this.CurPageNumber - 1);
		return this.GetItemList(this.CurPageNumber);
	}
	private List<SortingData> GetItemListNext()
	{
		this.CurPageNumber = Mathf.Min(this.MaxPageCount, this.CurPageNumber + 1);
		return this.GetItemList(this.CurPageNumber);
	}
	private List<SortingData> GetItemListCurrent()
	{
		// An out-of-range page, including any page when MaxPageCount is 0, resets to page 1 rather
		// than being clamped.
		if (this.CurPageNumber < 1 || this.CurPageNumber > this.MaxPageCount)
		{
			this.CurPageNumber = 1;
		}
		return this.GetItemList(this.CurPageNumber);
	}
	public List<SortingData> GetItemList(PageDataInven.RequestPageType type)
	{
		if (type == PageDataInven.RequestPageType.RPType_First)
		{
			return this.GetItemListFirst();
		}
		if (type == PageDataInven.RequestPageType.RPType_Before)
		{
			return this.GetItemListBefore();
		}
		if (type == PageDataInven.RequestPageType.RPType_After)
		{
			return this.GetItemListNext();
		}
		if (type == PageDataInven.RequestPageType.RPType_Refresh)
		{
			return this.GetItemListCurrent();
		}
		if (type == PageDataInven.RequestPageType.RPType_AllList)
		{
			return this.GetItemAllList();
		}
		// Values outside the five enum members return null.
		return null;
	}
}
