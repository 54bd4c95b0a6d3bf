/*
 * Gathers ISorting items built from object lists and sorts them. By default it sorts on data
 * fields through CSSortingComparer; in stable mode it sorts on key alone. The keys can then be
 * read out in sorted order.
 */
using System.Collections.Generic;
using System.Linq;

public class CSSortingController
{
    protected CSSortingComparer m_Comparer = new CSSortingComparer();
    protected List<ISorting> m_SortingList = new List<ISorting>();
    
    /// <summary>
    /// 첫번째 인자값은 반드시 long인 key값을 넣어주세요.
    /// </summary>
    public void AddSortingData<T>(List<object> a_ObjList) where T : ISorting, new()
    {
        ISorting data = new T();
        data.Init(a_ObjList);
        m_SortingList.Add(data);
    }

    /// <summary>
    /// a_Reverse 는 false가 내림차순, true가 오름차순이다.
    /// stable 이 true면 key 기준의 안정 정렬을 사용한다.
    /// </summary>
    public void OnSortingData(bool a_Reverse, bool stable = false)
    {
        m_Comparer.m_Reverse = a_Reverse;
        if (!stable)
        {
            // List.Sort is not stable, so items that tie on every field may swap places.
            m_SortingList.Sort(m_Comparer);
        }
        else
        {
            // OrderBy keeps equal keys in insertion order but ignores the data fields. It also
            // replaces m_SortingList, so a list fetched earlier from GetSortingDataList does not
            // see this sort.
            if (a_Reverse)
                m_SortingList = m_SortingList.OrderBy(i => i.GetKey()).ToList();
            else
                m_SortingList = m_SortingList.OrderByDescending(i => i.GetKey()).ToList();
        }
    }
    
    public List<long> GetKeyList()
    {
        List<long> list = new List<long>();
        for (int i = 0; i < m_SortingList.Count; ++i)
            list.Add(m_SortingList[i].GetKey());
        
        return list;
    }
    
    public List<ISorting> GetSortingDataList()
    {
        return m_SortingList;
    }
}
